// The host's part that Unity would do: it starts at the "Boot" scene, runs the frames and takes the
// player's mouse as typed commands, one a line, until the input ends or the application quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Start runs first, so the "Boot" scene exists and has had a frame before the first
        // command is read.
        Start();
        // The loop checks Host.HasQuit before each read, so no further line is consumed once the
        // game has quit; a null from ReadLine, at end of input, also ends it.
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>A fresh world with the scenes registered, started at "Boot".</summary>
    public static void Start()
    {
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Host.Frame();
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so "  wait   2 " splits into "wait" and "2"; a blank line
        // gives no words and is ignored.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The words after the command are rejoined with single spaces, so a path with spaces
        // survives: "click canvas/play panel/2 players" gives the path "canvas/play panel/2
        // players".
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click": Click(rest, null); break;
            // The last word is the value and the words between the command and it form the path:
            // "slide canvas/settings panel/music 40" sets that slider to 40.
            case "slide": Click(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words.Last())); break;
            case "wait": Host.Run(Number(rest)); break;
            // Width and height are parsed as floats and cut to whole pixels, so "resize 800.7 600"
            // gives 800x600; the full-screen flag is kept.
            case "resize": Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), Screen.fullScreen); Host.Frame(); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: click PATH | slide PATH VALUE | wait SECONDS | resize WIDTH HEIGHT | show"); break;
        }
    }

    /// <summary>
    /// The invariant culture reads "0.5" with a point as the decimal separator, whatever the
    /// machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Presses over the object for one frame and releases the next; a Button fires, a Toggle
    /// flips and a Slider takes the value it was dragged to.</summary>
    static void Click(string path, float? value)
    {
        GameObject g = GameObject.Find(path);
        if (g == null) { Console.WriteLine("nothing to click at " + path); return; }
        Camera cam = Camera.main;
        // Without a main camera the press lands at the screen centre, (640, 360) on a 1280x720
        // screen.
        Host.Press(cam == null ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0) : cam.WorldToScreenPoint(g.transform.position));
        Host.Frame();
        Host.Release();
        // Component effects apply only if the object is still active after the press frame.
        if (g.activeInHierarchy)
        {
            Button button = g.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
            Toggle toggle = g.GetComponent<Toggle>();
            // A toggle flips without checking interactable, and a slider changes only when slide
            // supplied a value.
            if (toggle != null) toggle.isOn = !toggle.isOn;
            Slider slider = g.GetComponent<Slider>();
            if (slider != null && value != null) slider.value = value.Value;
        }
        Host.Frame();
    }

    /// <summary>Prints the screen as text, object by object in the order of the hierarchy.</summary>
    static void Show()
    {
        Console.WriteLine($"scene {Host.Scene}, screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}");
        // Roots are the active transforms without a parent, so an inactive root and everything
        // below it are left out.
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
            Show(root.transform, root.name);
    }

    static void Show(Transform t, string path)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string at = FormattableString.Invariant($"at ({t.position.x:0.00}, {t.position.y:0.00}) {path}");
        // Components the object lacks come back null and fall to the discard arm, so they print
        // nothing; the array's order sets the order of one object's lines.
        foreach (Component c in new Component[] { t.GetComponent<Camera>(), t.GetComponent<TextMesh>(), t.GetComponent<Text>(), t.GetComponent<SpriteRenderer>(),
            t.GetComponent<Image>(), t.GetComponent<Toggle>(), t.GetComponent<Slider>(), t.GetComponent<Button>(), t.GetComponent<InputField>(), t.GetComponent<AudioSource>() })
        {
            string s = c switch
            {
                Camera cam => $"camera rect {cam.rect} background {cam.backgroundColor} {path}",
                TextMesh m => $"text \"{m.text.Replace("\n", "\\n")}\" {m.color} {at}",
                Text x => $"text \"{x.text}\" {x.color} {at}",
                SpriteRenderer r when r.sprite != null => $"sprite {r.sprite.name} {r.color} {at}",
                Image i => $"image {i.color} {at}",
                Toggle o => $"toggle {(o.isOn ? "on" : "off")} {path}",
                Slider l => $"slider {l.value} {path}",
                Button b => $"button {(b.interactable ? "can be pressed" : "disabled")} {path}",
                InputField f => $"input \"{f.text}\" {path}",
                AudioSource a when a.isPlaying => FormattableString.Invariant($"sound {a.clip.name} volume {a.volume:0.00} {path}"),
                _ => null
            };
            if (s != null) Console.WriteLine(s);
        }
        // Child paths join names with "/", the form GameObject.Find takes, so a printed path can
        // be passed to click.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
