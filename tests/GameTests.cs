// Each test loads the example's scene and taps through the same tap as the typed "tap". The
// engine stand-in's statics are shared, so the tests stay in one class and run one at a time.
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Helper members wrap scene lookup, tapping and engine time, so each test reads as a script of
/// taps and waits. Every test begins by loading the scene, either directly or through
/// ToWorldSelection or ToWorld.
/// </summary>
public class GameTests
{
    /// <summary>
    /// These are the four buttons on the world selection page. The Banner test expects every one of
    /// them, BackButton included, to refuse taps while a world is opening.
    /// </summary>
    static readonly string[] WorldSelectionButtons = { "JungleButton", "IndoorButton", "IceButton", "BackButton" };
    /// <summary>
    /// Each entry lists a world's selection button, its page name, its music-off button and its
    /// home button. In WorldMusicButtons the page name also finds the object whose AudioSource
    /// plays that world's music.
    /// </summary>
    static readonly (string button, string page, string musicOff, string home)[] Worlds =
    {
        ("JungleButton", "JungleWorld", "JungleMusicOff", "JungleHome"),
        ("IndoorButton", "IndoorWorld", "IndoorMusicOff", "IndoorHome"),
        ("IceButton", "IceWorld", "IceMusicOff", "IceHome"),
    };

    /// <summary>
    /// A null result is how tests assert that a spawned clone such as "Leaves(Clone)" has been
    /// removed.
    /// </summary>
    static GameObject O(string name) => GameScene.Find(name);
    /// <summary>
    /// GameScene.Tap returns null when the tap goes through and a message otherwise, such as
    /// "JungleButton is locked". Tap asserts success, so a refused tap fails the test. Tests that
    /// expect a refusal call GameScene.Tap directly.
    /// </summary>
    static void Tap(string name) => Assert.Null(GameScene.Tap(name));
    /// <summary>
    /// All timing goes through Engine.Run. For example, Wait(4.9f) followed by Wait(0.1f) puts the
    /// clock just before and then exactly at the five-second end of loading.
    /// </summary>
    static void Wait(float seconds) => Engine.Run(seconds);
    static string Page => GameController.main.GetCurrentVisiblePage();
    /// <summary>
    /// Flag names are passed exactly as the scene's animators spell them.
    /// </summary>
    static bool Flag(string name, string flag) => O(name).GetComponent<Animator>().GetBool(flag);
    /// <summary>
    /// The cast assumes the object has a RectTransform. For an object without one it throws
    /// InvalidCastException rather than returning a position.
    /// </summary>
    static Vector2 Pos(string name) => ((RectTransform)O(name).transform).anchoredPosition;
    static AudioSource Sound(string name) => O(name).GetComponent<AudioSource>();
    /// <summary>
    /// When overrideSprite is null the Image shows its base sprite, so this returns null. Tests use
    /// that to check that a pressed or singing sprite has been cleared.
    /// </summary>
    static string Sprite(string name) => O(name).GetComponent<Image>().overrideSprite?.name;
    /// <summary>
    /// The banner is read fresh on each access, so after a banner retry this returns the
    /// replacement rather than the first view.
    /// </summary>
    static BannerView Banner => Admob.Instance.bannerView;

    /// <summary>
    /// Loading lasts five seconds. The switch from MainMenu to ModeSelection lands 0.5 s after
    /// PlayButton, as the PlayButton test pins down at 0.4 s and 0.5 s.
    /// </summary>
    static void ToWorldSelection()
    {
        GameScene.Load();
        Wait(5);
        Tap("PlayButton");
        Wait(0.5f);
    }

    /// <summary>
    /// The world page appears 2 s after the tap, because the Jungle test still sees ModeSelection
    /// at 1.9 s. The extra 0.1 s is margin. This needs ModeSelection to be visible with its buttons
    /// unlocked, or Tap fails.
    /// </summary>
    static void Enter(string worldButton)
    {
        Tap(worldButton);
        Wait(2.1f);
    }

    static void ToWorld(string worldButton)
    {
        ToWorldSelection();
        Enter(worldButton);
    }

    /// <summary>Taps and checks that the flag stays on for the given time, then goes off.</summary>
    static void Timed(string name, string flag, float seconds)
    {
        // The checks bracket the end of the animation. For seconds = 1, the flag must still be on
        // at 0.9 s and off at 1.02 s, so a timer that ends clearly early or late fails.
        Tap(name);
        Wait(seconds - 0.1f);
        Assert.True(Flag(name, flag));
        Wait(0.12f);
        Assert.False(Flag(name, flag));
    }

    /// <summary>
    /// Console.Out is restored in finally, so an assertion failing inside the action does not leave
    /// later output captured. Ad events and URL opens are checked through this returned text.
    /// </summary>
    static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Split yields one more piece than there are matches. For example, "a X b X" split on "X"
    /// gives three pieces, which counts as 2. Overlapping matches are not counted.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void Start_ShowsLoadingForFiveSeconds_ThenMainMenuWithJumpingFishAndLeaves()
    {
        GameScene.Load();
        Wait(4.9f);
        Assert.Equal("Loading", Page);
        // At 4.9 s the loading page and its fish animation must still be running.
        Assert.True(Flag("LoadingFish", "LodingfishAnimate"));
        Wait(0.1f);
        Assert.Equal("MainMenu", Page);
        Assert.False(Flag("LoadingFish", "LodingfishAnimate"));
        Assert.True(Flag("Fish", "FishAnimate") && Sound("Fish").isPlaying);
        // The fish may land at any of six positions and face either way, so the test accepts the
        // whole set.
        Assert.Contains(Pos("Fish"), new[] { new Vector2(-162, -16), new Vector2(-295, -30), new Vector2(441, -61), new Vector2(570, -188), new Vector2(-688, -423), new Vector2(622, -423) });
        Assert.Contains(O("Fish").transform.eulerAngles.y, new[] { 0f, 180f });
        Assert.True(Flag("PlayButton", "PlayAnimate"));
        Assert.NotNull(O("Leaves(Clone)"));
        // The leaves spawned on reaching the menu are gone by 2.1 s later.
        Wait(2.1f);
        Assert.Null(O("Leaves(Clone)"));
    }

    [Fact]
    public void PlayButton_ShowsPressedSpriteThenWorldSelection_BackReturnsWithNewLeaves()
    {
        GameScene.Load();
        Wait(5);
        Tap("PlayButton");
        // The pressed sprite shows at once, and the tap has already removed the leaves.
        Assert.Equal("play_pressed", Sprite("PlayButton"));
        Assert.Null(O("Leaves(Clone)"));
        Wait(0.4f);
        Assert.Equal("MainMenu", Page);
        Wait(0.1f);
        Assert.Equal("ModeSelection", Page);
        Tap("BackButton");
        Assert.Equal("MainMenu", Page);
        // Going back clears the pressed sprite, restarts the play animation and spawns fresh
        // leaves.
        Assert.Null(Sprite("PlayButton"));
        Assert.True(Flag("PlayButton", "PlayAnimate"));
        Assert.NotNull(O("Leaves(Clone)"));
    }

    [Fact]
    public void JungleWorld_OpensAfterTheOwl_HomeReturnsAndClearsNoteEffects()
    {
        ToWorldSelection();
        Tap("JungleButton");
        Assert.True(Flag("ModeOwl", "ModeselectionowlAnimate"));
        Wait(1.9f);
        Assert.Equal("ModeSelection", Page);
        Wait(0.1f);
        Assert.Equal("JungleWorld", Page);
        Assert.True(O("JungleBirds").activeSelf);
        Assert.False(Flag("ModeOwl", "ModeselectionowlAnimate"));
        // Tapping Duck spawns a note effect, so the home tap can be checked for clearing it.
        Tap("Duck");
        Tap("JungleHome");
        Assert.Equal("ModeSelection", Page);
        Assert.False(O("JungleBirds").activeSelf);
        Assert.Null(O("NoteEffect(Clone)"));
    }

    [Fact]
    public void IndoorWorld_OpensAfterTheRatRunsOff_HomeResetsTheRats()
    {
        ToWorldSelection();
        Tap("IndoorButton");
        Wait(0.1f);
        // After 0.1 s the selection rat is animating and has moved left of its resting x of 242.
        Assert.True(Flag("ModeRat", "ModeselectionratAnim") && Pos("ModeRat").x < 242);
        Wait(1.9f);
        Assert.Equal("IndoorWorld", Page);
        Assert.True(O("Xylophone").activeSelf);
        // By the time the world opens, the selection rat is back at its resting position.
        Assert.Equal(new Vector2(242, 230), Pos("ModeRat"));
        Tap("Rat");
        Wait(1);
        Tap("IndoorHome");
        Assert.Equal("ModeSelection", Page);
        // The Rat was tapped 1 s earlier and is mid-run. Home still puts it back at (-163, 98) and
        // stops its animation.
        Assert.Equal(new Vector2(-163, 98), Pos("Rat"));
        Assert.False(Flag("Rat", "RatAnimate"));
        Assert.False(O("Xylophone").activeSelf);
    }

    [Fact]
    public void IceWorld_OpensAfterTheEyeball_WithPianoWhiteBirdAndDriftingCloud()
    {
        ToWorldSelection();
        Tap("IceButton");
        Assert.True(Flag("ModeEyeball", "EyeballAnimate"));
        Wait(2);
        Assert.Equal("IceWorld", Page);
        Assert.True(O("IceBackground").activeSelf && O("Piano").activeSelf && O("WhiteBird").activeSelf);
        Assert.Equal("cloud_0", Sprite("Cloud"));
        var x = Pos("Cloud").x;
        Wait(1);
        // The cloud drifts right on its own while the world is open.
        Assert.True(Pos("Cloud").x > x);
        Tap("IceHome");
        Assert.Equal("ModeSelection", Page);
        Assert.False(O("Piano").activeSelf || O("IceBackground").activeSelf || O("WhiteBird").activeSelf);
    }

    [Fact]
    public void AnimalTaps_AnimateForTheirTime()
    {
        ToWorld("JungleButton");
        Timed("Rabbit1", "Rabbit1Animate", 0.5f);
        Timed("Rabbit2", "Rabbit2Animate", 1);
        Tap("JungleHome");
        Enter("IndoorButton");
        Timed("Teddy", "TeddyAnimate", 2.5f);
        Tap("IndoorHome");
        Enter("IceButton");
        Timed("Sheal", "ShealAnimate", 1);
        Timed("Penguin", "PenguinAnimate", 1);
        Tap("Cloud");
        // The cloud's sound starts on the tap itself. Its animation flag is then checked on at 0.4
        // s and off at 0.52 s.
        Assert.True(Sound("Cloud").isPlaying);
        Wait(0.4f);
        Assert.True(Flag("Cloud", "CloudAnimate"));
        Wait(0.12f);
        Assert.False(Flag("Cloud", "CloudAnimate"));
    }

    [Fact]
    public void Rat_SpeedsUpToTheRight_ThenGoesHomePast7700()
    {
        ToWorld("IndoorButton");
        Tap("Rat");
        Wait(1);
        var x0 = Pos("Rat").x;
        Wait(0.02f);
        var x1 = Pos("Rat").x;
        Wait(0.02f);
        // Two steps of 0.02 s are compared. The rat must move right, and the second step must be
        // longer than the first, which means it is speeding up.
        Assert.True(x1 > x0 && Pos("Rat").x - x1 > x1 - x0);
        Wait(5);
        // Six seconds after the tap the rat is home and idle. The extra 0.1 s wait shows it stays
        // there instead of starting again.
        Assert.Equal(new Vector2(-163, 98), Pos("Rat"));
        Assert.False(Flag("Rat", "RatAnimate"));
        Wait(0.1f);
        Assert.Equal(new Vector2(-163, 98), Pos("Rat"));
    }

    [Fact]
    public void Owl_FliesToItsEnd_ReappearsMirrored_FliesBackAndGoesIdle_IdlesAgainOnANewVisit()
    {
        ToWorld("JungleButton");
        var start = Pos("Owl");
        var movement = O("Owl").GetComponent<OwlMovement>();
        Tap("Owl");
        Assert.True(Sound("Owl").isPlaying);
        bool mirrored = false;
        // Frames are stepped until the owl has been seen at the mirrored point (-560, 913) and has
        // stopped flying. The 1000-frame cap ends the loop if neither happens.
        for (int i = 0; i < 1000 && (!mirrored || movement.isFlying); i++)
        {
            Engine.Frame();
            mirrored |= Pos("Owl") == new Vector2(-560, 913);
        }
        Assert.True(mirrored);
        Assert.False(movement.isFlying);
        // After flying back, the owl ends exactly where it started and shows an idle sprite.
        Assert.Equal(start, Pos("Owl"));
        Assert.Equal(new Vector2(560, 913), movement.endPosition);
        Assert.StartsWith("owl_idle", Sprite("Owl"));
        Tap("JungleHome");
        Wait(0.5f);
        Enter("JungleButton");
        var idle = Sprite("Owl");
        Wait(0.3f);
        // A sprite change within 0.3 s of re-entering shows the idle animation running again on
        // the new visit.
        Assert.NotEqual(idle, Sprite("Owl"));
        Tap("Owl");
        Wait(0.1f);
        Assert.True(movement.isFlying);
    }

    [Fact]
    public void Birds_DriftAcross_ATapSendsOneOffDiagonally_WhiteBirdAnimates()
    {
        // Before the tap, the bird drifts right at a fixed height. After it, the x and y changes
        // over 0.5 s must match to two decimal places, which is a 45° climb.
        void Bird(string name, float height)
        {
            var x = Pos(name).x;
            Wait(0.5f);
            Assert.True(Pos(name).x > x);
            Assert.Equal(height, Pos(name).y);
            Tap(name);
            Assert.True(Sound(name).isPlaying);
            var before = Pos(name);
            Wait(0.5f);
            var after = Pos(name);
            Assert.True(after.y > before.y);
            Assert.Equal(after.x - before.x, after.y - before.y, 2);
        }
        ToWorld("JungleButton");
        Bird("JungleBird", 252);
        Tap("JungleHome");
        Enter("IceButton");
        Bird("IceBird", 231);
        Assert.True(Flag("WhiteBird", "IceWorldWhiteBirdAnimate"));
    }

    [Fact]
    public void ChickHopsWithNarrowShadow_FrogJumpsThenIdles()
    {
        ToWorld("JungleButton");
        Tap("Chick");
        Assert.True(Flag("Chick", "ChickAnimate") && Sound("Chick").isPlaying);
        // During the hop the shadow is scaled to 0.8 in x. It returns to 1 once the 0.8 s hop
        // ends.
        Assert.Equal(0.8f, O("ChickShadow").transform.localScale.x, 3);
        Wait(0.8f);
        Assert.False(Flag("Chick", "ChickAnimate"));
        Assert.Equal(1f, O("ChickShadow").transform.localScale.x);
        Assert.True(Flag("Frog", "FrogAnimate"));
        Tap("Frog");
        // Jumping turns the frog's idle flag off. It comes back 0.3 s later, when the jump flag
        // clears.
        Assert.True(Flag("Frog", "FrogJumpAnimate") && !Flag("Frog", "FrogAnimate") && Sound("Frog").isPlaying);
        Wait(0.3f);
        Assert.True(!Flag("Frog", "FrogJumpAnimate") && Flag("Frog", "FrogAnimate"));
    }

    [Fact]
    public void Singers_SwapSpriteSingAndSpawnNotesThatGoAfterASecond_OthersIgnoreTaps()
    {
        ToWorldSelection();
        foreach (var (world, home, singers) in new[] { ("JungleButton", "JungleHome", new[] { "SingingRabbit", "Duck" }),
            ("IndoorButton", "IndoorHome", new[] { "Harmonica", "Bear" }), ("IceButton", "IceHome", new[] { "SingingPenguin" }) })
        {
            Enter(world);
            foreach (var singer in singers)
            {
                Tap(singer);
                // The singing sprite is the singer's name lowercased plus "_1". For example,
                // "SingingRabbit" becomes "singingrabbit_1".
                Assert.Equal(singer.ToLowerInvariant() + "_1", Sprite(singer));
                Assert.True(Sound(singer).isPlaying);
            }
            // Each singer tap spawns exactly one note effect, and all of them are gone 1.1 s
            // later.
            Assert.Equal(singers.Length, Engine.Objects.Count(go => go.name == "NoteEffect(Clone)"));
            Wait(1.1f);
            Assert.Null(O("NoteEffect(Clone)"));
            if (world == "JungleButton")
            {
                Tap("QuietFrog");
                // QuietFrog ignores taps: no sprite override, no sound and no note effect.
                Assert.True(Sprite("QuietFrog") == null && !Sound("QuietFrog").isPlaying && O("NoteEffect(Clone)") == null);
            }
            Tap(home);
        }
    }

    [Fact]
    public void MusicButton_PlaysATrackAndShowsItsNumberFadingOut()
    {
        ToWorld("JungleButton");
        Tap("MusicButton");
        var number = O("MusicNumber").GetComponent<Text>();
        Assert.Equal("1", number.text);
        Assert.True(Sound("MusicButton").isPlaying && Sound("MusicButton").clip.name == "track1");
        Wait(0.76f);
        // The number's alpha is about half at 0.76 s and close to zero at 1.56 s.
        Assert.InRange(number.color.a, 0.45f, 0.55f);
        Wait(0.8f);
        Assert.InRange(number.color.a, 0f, 0.02f);
    }

    [Fact]
    public void WorldMusicButtons_StopTheirWorldsMusic()
    {
        ToWorldSelection();
        foreach (var (button, page, musicOff, home) in Worlds)
        {
            Enter(button);
            Assert.True(Sound(page).isPlaying);
            Tap(musicOff);
            Assert.False(Sound(page).isPlaying);
            Tap(home);
        }
    }

    [Fact]
    public void Interstitial_ShowsAfterFiveMinutesInAWorld_AndIsReplacedWhenClosed()
    {
        InterstitialAd first = null;
        var output = Output(() =>
        {
            ToWorld("IndoorButton");
            first = Admob.Instance.interstitial;
            Wait(299.8f);
            // At 299.8 s the original interstitial is still in place. The next 0.2 s reaches the
            // five-minute mark.
            Assert.Same(first, Admob.Instance.interstitial);
            Wait(0.2f);
        });
        Assert.Equal(1, Count(output, "[ads] interstitial shown"));
        Assert.Equal(1, Count(output, "[ads] interstitial closed"));
        // Closing the shown ad destroys it and swaps in a new instance, which has loaded 0.1 s
        // later.
        Assert.True(first.Destroyed);
        Assert.NotSame(first, Admob.Instance.interstitial);
        Wait(0.1f);
        Assert.True(Admob.Instance.interstitial.IsLoaded());
    }

    [Fact]
    public void KeySounds_PlayTheirClipAndRemoveThemselvesWhenItEnds()
    {
        ToWorld("IceButton");
        Tap("PianoKey2");
        var source = O("KeySound(Clone)").GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.clip.name == "piano_note2");
        Wait(0.9f);
        Assert.NotNull(O("KeySound(Clone)"));
        Wait(0.12f);
        Assert.Null(O("KeySound(Clone)"));
    }

    [Fact]
    public void MoreAppsButton_OpensTheLink()
    {
        GameScene.Load();
        Wait(5);
        Assert.Contains("[OpenURL] https://example.com/more-apps", Output(() => Tap("MoreAppsButton")));
    }

    [Fact]
    public void Banner_HiddenOnLoadingAndMainMenuOnly_WorldButtonsLockedDuringTransitions()
    {
        GameScene.Load();
        Wait(0.1f);
        Assert.False(Banner.Shown);
        Wait(5);
        Tap("PlayButton");
        Wait(0.5f);
        Assert.True(Banner.Shown);
        Tap("BackButton");
        Assert.False(Banner.Shown);
        Tap("PlayButton");
        Wait(0.5f);
        foreach (var (button, page, musicOff, home) in Worlds)
        {
            Tap(button);
            foreach (var locked in WorldSelectionButtons)
                Assert.Equal(locked + " is locked", GameScene.Tap(locked));
            Wait(2.1f);
            Assert.True(Banner.Shown);
            Tap(home);
            Assert.All(WorldSelectionButtons, name => Assert.True(O(name).GetComponent<Button>().interactable));
        }
    }

    [Fact]
    public void AdRules_RepeatUntilHome_UnityAdsFallback_RetryWhenNoneReady_BannerRetryOnceForFill()
    {
        var output = Output(() =>
        {
            ToWorld("JungleButton");
            Wait(600);
            Tap("JungleHome");
            Wait(600);
        });
        // The two 600-second stretches, one in a world and one after home, must produce exactly
        // two interstitial shows between them.
        Assert.Equal(2, Count(output, "[ads] interstitial shown"));

        GameScene.Load();
        // With interstitial loading failing, InterstialAd falls back to a Unity Ads video and
        // shows it once.
        InterstitialAd.FailWith = "Internal error";
        Wait(0.1f);
        Assert.Equal(1, Count(Output(() => GameController.main.InterstialAd()), "[ads] Unity Ads video shown"));
        // With neither network ready, the call destroys the unloaded interstitial and requests a
        // replacement.
        Advertisement.Ready = false;
        var unloaded = Admob.Instance.interstitial;
        GameController.main.InterstialAd();
        Assert.True(unloaded.Destroyed);
        Assert.NotSame(unloaded, Admob.Instance.interstitial);

        GameScene.Load();
        // A "No fill" error makes the smart banner get destroyed within one frame and replaced by
        // a standard Banner size. That retry is still the live, undestroyed banner 0.1 s later, so
        // it happens only once.
        BannerView.FailWith = "Request Error: No fill";
        var smart = Banner;
        Engine.Frame();
        var retry = Banner;
        Assert.True(smart.Destroyed);
        Assert.Equal(AdSize.Banner, retry.Size);
        Wait(0.1f);
        Assert.Same(retry, Banner);
        Assert.False(retry.Destroyed);

        GameScene.Load();
        // Other banner errors keep the original SmartBanner, with no destroy and no size change.
        BannerView.FailWith = "Network error";
        Wait(0.1f);
        Assert.False(Banner.Destroyed);
        Assert.Equal(AdSize.SmartBanner, Banner.Size);
    }

    [Fact]
    public void TapDuringAnimation_RestartsItsTimer()
    {
        ToWorld("IndoorButton");
        Tap("Teddy");
        // Teddy is tapped again 2.3 s into its 2.5 s animation. Timed then requires the full 2.5 s
        // counted from the new tap, so the tap restarted the timer.
        Wait(2.3f);
        Timed("Teddy", "TeddyAnimate", 2.5f);
        Tap("IndoorHome");
        Enter("IceButton");
        foreach (var (name, flag) in new[] { ("Sheal", "ShealAnimate"), ("Penguin", "PenguinAnimate") })
        {
            Tap(name);
            Wait(0.8f);
            Timed(name, flag, 1);
        }
    }

    [Fact]
    public void Singers_AlternateSpritesAndClips_HarmonicaKeepsItsClip_SoundNotRestarted_HomeClearsNotes()
    {
        ToWorld("IndoorButton");
        Tap("Bear");
        // The bear alternates between sprite and clip _1 and _0 on each tap.
        Assert.Equal("bear_1", Sprite("Bear"));
        Assert.Equal("bear_song_1", Sound("Bear").clip.name);
        Wait(1.1f);
        Tap("Bear");
        Assert.Equal("bear_0", Sprite("Bear"));
        Assert.Equal("bear_song_0", Sound("Bear").clip.name);
        Tap("Harmonica");
        Assert.Equal("harmonica_song_0", Sound("Harmonica").clip.name);
        Wait(0.5f);
        Tap("Harmonica");
        Assert.Equal("harmonica_0", Sprite("Harmonica"));
        // A second Harmonica tap 0.5 s later swaps the sprite but keeps clip harmonica_song_0. The
        // sound is not playing 1.02 s after the first tap, which the test reads as the sound not
        // having been restarted.
        Assert.Equal("harmonica_song_0", Sound("Harmonica").clip.name);
        Wait(0.52f);
        Assert.False(Sound("Harmonica").isPlaying);
        // A note effect from the recent taps still exists, so the home tap must remove it.
        Assert.NotNull(O("NoteEffect(Clone)"));
        Tap("IndoorHome");
        Assert.Null(O("NoteEffect(Clone)"));
    }

    [Fact]
    public void MusicNumbers_CountOneToThreeThenOneAgain_ZeroWithoutTracks()
    {
        ToWorld("JungleButton");
        var number = O("MusicNumber").GetComponent<Text>();
        // Four taps show 1, 2, 3 and then 1 again, and the clip is back to track1, so the track
        // index wraps after three.
        Assert.Equal(new[] { "1", "2", "3", "1" }, Enumerable.Range(0, 4).Select(_ => { Tap("MusicButton"); return number.text; }));
        Assert.Equal("track1", Sound("MusicButton").clip.name);

        ToWorld("JungleButton");
        // With an empty clip array the number shows "0" and nothing plays.
        O("MusicButton").GetComponent<Backgroundsoundcontroller>().gameplayBackgroundaudioclip = new AudioClip[0];
        Tap("MusicButton");
        Assert.Equal("0", O("MusicNumber").GetComponent<Text>().text);
        Assert.False(Sound("MusicButton").isPlaying);
    }

    [Fact]
    public void RatStartsFromRestAfterTheModeSelectionRat_ParticlesGetTheirSorting()
    {
        GameScene.Load();
        Wait(5.1f);
        var leaves = O("Leaves(Clone)").GetComponent<Renderer>();
        // Leaves particles render on the Foreground layer at order 5. Note particles, checked
        // below, render at order 10.
        Assert.Equal(("Foreground", 5), (leaves.sortingLayerName, leaves.sortingOrder));
        Tap("PlayButton");
        Wait(0.5f);
        Enter("IndoorButton");
        var x = Pos("Rat").x;
        Tap("Rat");
        Engine.Frame();
        // The first frame after the tap moves the Rat exactly 0.2 units, so it starts from rest
        // despite the earlier selection-rat run.
        Assert.Equal(0.2f, Pos("Rat").x - x, 3);
        Tap("Harmonica");
        Engine.Frame();
        var notes = O("NoteEffect(Clone)").transform.GetChild(0).GetComponent<Renderer>();
        Assert.Equal(("Foreground", 10), (notes.sortingLayerName, notes.sortingOrder));
    }

    [Fact]
    public void Birds_ReturnToDriftingAboveTheirHeightAfterAFlight_DriftStartsAgainNearItsEnd()
    {
        void Bird(string name, Vector2 start)
        {
            Tap(name);
            Wait(4);
            var afterFlight = Pos(name);
            Wait(0.1f);
            // After 4 s the bird is above its drift height and already coming down.
            Assert.True(afterFlight.y > start.y && Pos(name).y < afterFlight.y);
            bool restarted = false;
            // Frames are stepped until x decreases, which marks the drift starting over. The
            // 2500-frame cap ends the loop if it never does. After the restart the bird sits
            // exactly at its start.
            for (int i = 0; i < 2500 && !restarted; i++)
            {
                var x = Pos(name).x;
                Engine.Frame();
                restarted = Pos(name).x < x;
            }
            Assert.Equal(start, Pos(name));
        }
        ToWorld("JungleButton");
        Bird("JungleBird", new Vector2(-1246, 252));
        Tap("JungleHome");
        Enter("IceButton");
        Bird("IceBird", new Vector2(-1640, 231));
    }
}
