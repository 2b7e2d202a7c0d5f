// The example host stands where the engine and the scene file would be: it builds the game's
// scene in code, fills the scripts' fields as the inspector would, and delivers taps.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's whole scene in code under three inactive roots, fills the GameController's
/// fields and wires each button to its tap handler, then activates the roots so Awake and OnEnable
/// run only after every field is set. Small helpers place an object under a parent, add an Image
/// with a Button, an Animator or an AudioSource, and combine these into world pages, keyboards and
/// singing characters. Prefab objects sit under a root that is never activated, so only their
/// clones run. Find and Tap let the host look objects up by name and press their buttons.
/// </summary>
public static class GameScene
{
    /// <summary>Builds a fresh scene and activates it: the "Loading" page shows first.</summary>
    public static void Load()
    {
        // Removes every object of any earlier scene and restarts the clock, so a second Load
        // builds on an empty engine rather than beside the old objects.
        Engine.NewScene();
        // The roots start inactive, so components added anywhere beneath them get no Awake or
        // OnEnable until the SetActive calls at the end of Load.
        var canvas = Root("Canvas");
        var controllerObject = Root("GameController");
        var admobObject = Root("Admob");
        var prefabs = Root("Prefabs"); // never activated, so the prefabs run only as clones
        // The controller's fields are filled below while its object is still inactive, as the
        // inspector would have them before the scene starts.
        var gc = controllerObject.AddComponent<GameController>();
        admobObject.AddComponent<Admob>();

        var loading = Make("Loading", canvas);
        var mainMenu = Make("MainMenu", canvas, active: false);
        var modeSelection = Make("ModeSelection", canvas, active: false);
        var jungle = World("JungleWorld", canvas);
        var indoor = World("IndoorWorld", canvas);
        var ice = World("IceWorld", canvas);

        // Prefabs
        var leaves = Make("Leaves", prefabs);
        leaves.AddComponent<ParticleSystem>();
        leaves.AddComponent<Renderer>();
        var leafParticle = leaves.AddComponent<LeafParticle>();
        leafParticle.sortingLayer = "Foreground";
        leafParticle.sortingOrder = 5;
        // The particle script sits on the child Notes, one level below the NoteEffect object that
        // the singers are given.
        var noteEffect = Make("NoteEffect", prefabs);
        var notes = Make("Notes", noteEffect);
        notes.AddComponent<ParticleSystem>();
        notes.AddComponent<Renderer>();
        var particleEffect = notes.AddComponent<ParticleEffect>();
        particleEffect.sortingLayer = "Foreground";
        particleEffect.sortingOrder = 10;
        var keySound = Make("KeySound", prefabs);
        keySound.AddComponent<AddAudioSource>();

        // Loading page, main menu and world selection
        gc.loadingpage = loading;
        gc.mainmenu = mainMenu;
        gc.modeselection = modeSelection;
        // Animated without a click handler adds no Button, so tapping LoadingFish or Fish reports
        // that there is no button.
        gc.loadingfish = Animated("LoadingFish", loading, 0, 0);
        gc.fish = Animated("Fish", mainMenu, -162, -16);
        gc.blankFishSprite = new Sprite("blank_fish");
        Sound(gc.fish, "fish_jump");
        gc.playbutton = Animated("PlayButton", mainMenu, 0, -300, gc.Playbutton);
        gc.playbuttonclick = new[] { new Sprite("play_pressed") };
        Tappable("MoreAppsButton", mainMenu, gc.MoreAppButton, 700, -400);
        gc.moreAppLink = "https://example.com/more-apps";
        gc.leafParticle = leaves;
        gc.modeselectionowl = Animated("ModeOwl", modeSelection, -500, 230);
        gc.modeselectionrat = Animated("ModeRat", modeSelection, 242, 230);
        gc.modeselectioneyeball = Animated("ModeEyeball", modeSelection, 600, 230);
        gc.jungleWorldbutton = Tappable("JungleButton", modeSelection, gc.JungleWorld, -500, 0);
        gc.indoreWorldbutton = Tappable("IndoorButton", modeSelection, gc.IndoreWorld, 0, 0);
        gc.iceWorldButton = Tappable("IceButton", modeSelection, gc.IceWorld, 500, 0);
        gc.backButtton = Tappable("BackButton", modeSelection, gc.ModeSelectionbackButton, -800, 400);
        gc.moveSpeed = gc.movespeedmodeselectionrat = 10;

        // Jungle world
        gc.gameplaymode1 = jungle;
        Tappable("JungleHome", jungle, gc.JungleWorldHomeButton, -800, 400);
        Tappable("JungleMusicOff", jungle, gc.Gameplay1musicButton, 800, 400);
        gc.rabbit1 = Animated("Rabbit1", jungle, -300, -200, gc.Rabbit1Button);
        gc.rabbit2 = Animated("Rabbit2", jungle, 300, -200, gc.Rabbit2Button);
        gc.owl = Animated("Owl", jungle, -400, 200, gc.OwlButton);
        Sound(gc.owl, "owl_hoot");
        // Both owl scripts get the controller's GameObject, not its GameController component.
        var owlAnimation = gc.owl.AddComponent<OwlAnimation>();
        owlAnimation.gamecontroller = controllerObject;
        owlAnimation.idleSequence = Sprites("owl_idle", 3);
        owlAnimation.flySequence = Sprites("owl_fly", 3);
        var owlMovement = gc.owl.AddComponent<OwlMovement>();
        owlMovement.gamecontroller = controllerObject;
        owlMovement.endPosition = new Vector2(560, 913);
        // The holder starts hidden, so its Birds script stays dormant and a tap on JungleBird
        // reports it as not active until something shows the holder.
        gc.jungleWorldBirds = Make("JungleBirds", jungle, active: false);
        var birds = gc.jungleWorldBirds.AddComponent<Birds>();
        birds.bird = Animated("JungleBird", gc.jungleWorldBirds, 0, 0, () => birds.JungleWorldBirdButton());
        Sound(birds.bird, "bird_fly");
        birds.movespeed = 10;
        // The chick's handler is a lambda over this variable, which is still null here; it reads
        // chicks only when tapped, after the lines below assign it. A method group on the null
        // reference would throw at this point.
        Chicks chicks = null;
        var chick = Animated("Chick", jungle, 47, -136, () => chicks.ChickButton());
        chicks = chick.AddComponent<Chicks>();
        chicks.chick1 = chick;
        chicks.shadow = Make("ChickShadow", jungle, 47, -200);
        chicks.chickSound = Sound(chick, "chick_peep");
        // Same deferral as the chick: frog is assigned only after the Button that calls it exists.
        Frog frog = null;
        var frogObject = Animated("Frog", jungle, 500, -350, () => frog.FrogButtonClick());
        frog = frogObject.AddComponent<Frog>();
        frog.frog = frogObject;
        frog.frogJumpSound = Sound(frogObject, "frog_jump");
        // With a null click, Tappable adds the Button but no listener.
        var music = Tappable("MusicButton", jungle, null, 800, 300).AddComponent<Backgroundsoundcontroller>();
        music.gameObject.AddComponent<AudioSource>();
        music.gameplayBackgroundaudioclip = new[] { new AudioClip("track1", 30), new AudioClip("track2", 30), new AudioClip("track3", 30) };
        music.musictext = Make("MusicNumber", jungle, 800, 250);
        music.musicnumber = music.musictext.AddComponent<Text>();
        // Every singer sits at (0, -450) on its page and shares the one NoteEffect prefab; for
        // Duck the helper makes sprites duck_0 and duck_1 and clips duck_song_0 and duck_song_1.
        Singer("SingingRabbit", jungle, GameController.Character.Rabbit, noteEffect);
        Singer("Duck", jungle, GameController.Character.Duck, noteEffect);
        Singer("QuietFrog", jungle, GameController.Character.Frog, noteEffect);

        // Indoor world
        gc.gameplaymode2 = indoor;
        Tappable("IndoorHome", indoor, gc.IndoreHomeButton, -800, 400);
        Tappable("IndoorMusicOff", indoor, gc.Gameplay2musicbutton, 800, 400);
        gc.rat = Animated("Rat", indoor, -163, 98, gc.RatButton);
        gc.teddy = Animated("Teddy", indoor, 300, -100, gc.Teddybutton);
        // The keyboard starts hidden, so its keys report as not active until it is shown.
        gc.xylophone = Keyboard("Xylophone", indoor, keySound);
        Singer("Harmonica", indoor, GameController.Character.Harmonica, noteEffect);
        Singer("Bear", indoor, GameController.Character.Bear, noteEffect);

        // Ice world
        gc.gameplaymode3 = ice;
        Tappable("IceHome", ice, gc.IceWorldHomeButton, -800, 400);
        Tappable("IceMusicOff", ice, gc.Gameplay3musicbutton, 800, 400);
        gc.gameplaymodebg = Make("IceBackground", ice, active: false);
        gc.piano = Keyboard("Piano", ice, keySound);
        gc.sheal = Animated("Sheal", ice, -300, -250, gc.ShealButton);
        gc.penguin = Animated("Penguin", ice, 300, -250, gc.PenguinButton);
        gc.cloud = Animated("Cloud", ice, 0, 0, gc.Cloudbutton);
        // The thunder clip lasts 0.5 s instead of the default 1 s.
        Sound(gc.cloud, "thunder", 0.5f);
        gc.cloudsprite = Sprites("cloud", 2);
        var iceBirds = Make("IceBirds", ice).AddComponent<IceWorldBird>();
        iceBirds.bird = Animated("IceBird", iceBirds.gameObject, 0, 0, () => iceBirds.IceWorldButtonClick());
        Sound(iceBirds.bird, "bird_fly");
        iceBirds.movespeed = 10;
        // Animated makes WhiteBird active; it is hidden again before its page is ever shown, so
        // its script, whose bird field is its own object, gets no Awake until WhiteBird is
        // activated.
        gc.iceWorldWhiteBird = Animated("WhiteBird", ice, 400, 300);
        gc.iceWorldWhiteBird.SetActive(false);
        gc.iceWorldWhiteBird.AddComponent<IceWorldWhiteBird>().bird = gc.iceWorldWhiteBird;
        Singer("SingingPenguin", ice, GameController.Character.Penguin, noteEffect);

        // The activation order is the order of Awake and OnEnable: active scripts under Canvas
        // first, then GameController, then Admob. Start runs later, on the first frame or before
        // the first tap.
        canvas.SetActive(true);
        controllerObject.SetActive(true);
        admobObject.SetActive(true);
    }

    /// <summary>Any living object by name, active or not; null when there is none.</summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(go => go.name == name);

    /// <summary>Taps the named object. Returns null when its button was clicked, else why not.</summary>
    public static string Tap(string name)
    {
        // Find also returns inactive objects, so a hidden target is reported by EventSystem.Tap as
        // not active rather than as missing.
        var target = Find(name);
        return target == null ? "no object named " + name : EventSystem.Tap(target);
    }

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The new object has only its RectTransform, so neither setting its activity nor parenting it
    /// runs any script lifecycle.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        // Every GameObject is created with a RectTransform as its transform, which is what makes
        // the cast that sets anchoredPosition valid.
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform);
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
        return go;
    }

    static GameObject Tappable(string name, GameObject parent, Action click, float x = 0, float y = 0)
    {
        var go = Make(name, parent, x, y);
        // The sprite takes the lower-cased object name, e.g. MoreAppsButton shows moreappsbutton.
        go.AddComponent<Image>().sprite = new Sprite(name.ToLowerInvariant());
        var button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return go;
    }

    static GameObject Animated(string name, GameObject parent, float x, float y, Action click = null)
    {
        // With a click handler, Tappable has already added an Image, so the next line adds one
        // only for untappable objects; either way the object ends with one Image and one Animator.
        var go = click == null ? Make(name, parent, x, y) : Tappable(name, parent, click, x, y);
        if (go.GetComponent<Image>() == null) go.AddComponent<Image>().sprite = new Sprite(name.ToLowerInvariant());
        go.AddComponent<Animator>();
        return go;
    }

    static AudioSource Sound(GameObject go, string clip, float length = 1)
    {
        // The source does not play until Play is called or its object is activated with
        // playOnAwake set.
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    /// <summary>
    /// Sprites("owl_idle", 3) gives owl_idle_0, owl_idle_1 and owl_idle_2.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + "_" + i)).ToArray();

    /// <summary>A world page, hidden at first, whose looping music plays from each activation.</summary>
    static GameObject World(string name, GameObject canvas)
    {
        var page = Make(name, canvas, active: false);
        // JungleWorld gets a 60 s clip named jungleworld_music.
        var source = Sound(page, name.ToLowerInvariant() + "_music", 60);
        source.loop = source.playOnAwake = true;
        return page;
    }

    /// <summary>A hidden instrument whose keys each spawn a sound object that plays the key's clip.</summary>
    static GameObject Keyboard(string name, GameObject parent, GameObject keySound)
    {
        var keyboard = Make(name, parent, 0, -300, active: false);
        // Keys 1 to 3 sit at x = -100, 0 and 100 (i * 100 - 200).
        for (int i = 1; i <= 3; i++)
        {
            // Declared inside the loop, so each key's lambda keeps its own clip, e.g. piano_note2
            // for PianoKey2.
            var clip = new AudioClip(name.ToLowerInvariant() + "_note" + i, 1);
            // Each tap clones the KeySound prefab as an active root with no parent, so its
            // AddAudioSource has had Awake and OnEnable before StartAudioSource is called on it.
            Tappable(name + "Key" + i, keyboard, () => UnityEngine.Object.Instantiate(keySound, new Vector3(0, 0, 0), Quaternion.identity)
                .GetComponent<AddAudioSource>().StartAudioSource(clip), i * 100 - 200, 0);
        }
        return keyboard;
    }

    static void Singer(string name, GameObject parent, GameController.Character character, GameObject noteEffect)
    {
        var singer = Make(name, parent, 0, -450).AddComponent<CharacterBehaviour>();
        singer.characterName = character;
        var lower = name.ToLowerInvariant();
        singer.sprites = Sprites(lower, 2);
        singer.clips = new[] { new AudioClip(lower + "_song_0", 1), new AudioClip(lower + "_song_1", 1) };
        singer.particleEffect = noteEffect;
    }
}
