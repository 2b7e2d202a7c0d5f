// The example's start: loads the scene, then reads commands from standard input, one a line:
// "tap NAME", "wait SECONDS" and "show".
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The scene is built once; every command below acts on it and on the engine's shared clock.
GameScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Splits into at most two trimmed words, so "tap  Rabbit1 " gives tap and Rabbit1, and any
    // later spaces stay in the name.
    var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    if (words.Length == 0) continue;
    // Echoes a command only when input comes from a file or pipe, so a transcript shows each
    // command before its output.
    if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
    // A bad number or an exception from a script is printed below and the loop goes on; wait reads
    // seconds with a dot in any culture and runs them as whole 0.02 s frames, e.g. "wait 0.5" runs
    // 25.
    try
    {
        if (words[0] == "tap" && words.Length == 2)
        {
            var why = GameScene.Tap(words[1]);
            if (why != null) Console.WriteLine(why);
        }
        else if (words[0] == "wait" && words.Length == 2) Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "show") Show();
        else Console.WriteLine("commands: tap NAME, wait SECONDS, show");
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
}

static void Show()
{
    // Prints the current page, then every active root outside the Canvas and every active object
    // inside that page, indenting those that have a parent.
    var page = GameController.main.GetCurrentVisiblePage();
    Console.WriteLine("page: " + Describe(GameScene.Find(page)));
    foreach (var go in Engine.Objects.Where(go => go.activeInHierarchy && go.name != "Canvas" && go.name != page))
        if (!Under(go.transform, "Canvas") || Under(go.transform, page))
            Console.WriteLine((go.transform.parent == null ? "" : "  ") + Describe(go));
    var banner = Admob.Instance.bannerView;
    Console.WriteLine("banner: " + (banner == null ? "none" : (banner.Shown ? "shown" : "hidden") + " (" + banner.Size + ")"));
}

// True when any ancestor, not only the direct parent, has the name.
static bool Under(Transform t, string name) => t.parent != null && (t.parent.gameObject.name == name || Under(t.parent, name));

static string Describe(GameObject go)
{
    var s = new StringBuilder(go.name + " " + ((RectTransform)go.transform).anchoredPosition);
    var animator = go.GetComponent<Animator>();
    if (animator != null) foreach (var flag in animator.BoolsOn) s.Append(' ').Append(flag);
    var image = go.GetComponent<Image>();
    // An override sprite, when set, is the one shown, so it wins over sprite.
    var sprite = image == null ? null : image.overrideSprite != null ? image.overrideSprite : image.sprite;
    if (sprite != null) s.Append(" sprite=").Append(sprite.name);
    var text = go.GetComponent<Text>();
    if (text != null) s.Append(" text=\"" + text.text + "\" alpha=" + text.color.a.ToString("0.00", CultureInfo.InvariantCulture));
    var source = go.GetComponent<AudioSource>();
    if (source != null && source.isPlaying) s.Append(" playing=").Append(source.clip.name);
    var renderer = go.GetComponent<Renderer>();
    if (renderer != null) s.Append(" sorting=" + renderer.sortingLayerName + "/" + renderer.sortingOrder);
    var button = go.GetComponent<Button>();
    if (button != null && !button.interactable) s.Append(" locked");
    return s.ToString();
}
