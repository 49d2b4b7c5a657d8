// The scenes Unity would load, built in code: only what the scripts look up, find, raycast or wire,
// in the child order the code reads. Art and sound are blank placeholders (named sprites and clips).
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder below creates its scene's objects directly in code; Register hands one builder per
/// scene name to Host.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order of these seven colours fixes the index shared by the tile faces, the clear sounds
    /// and the removed-tile sprites; removed tile 9 uses colours[9 % 7], "red tile".
    /// </summary>
    static readonly string[] colours = { "white", "blue", "red", "green", "brown", "black", "yellow" };

    public static void Register()
    {
        Host.Register("Boot", () => Obj("boot").AddComponent<BeginningLoad>());
        Host.Register("Menu", Menu);
        Host.Register("Offline", Offline);
    }

    static void Menu()
    {
        Camera cam = Common(new Color(0.1f, 0.1f, 0.15f));
        Transform hold = Holder();
        var music = Obj("menu music");
        Sound(music, "menu music", 120, true);
        music.AddComponent<BgmPlayer>();
        var messenger = Obj("messenger");
        var canvas = Obj("canvas", null, 0, 0, 0, true);
        // Scaling the canvas to 0.01 lets UI children use pixel-like offsets: the play button at
        // local y 150 sits at world y 1.5.
        canvas.transform.localScale = Vector3.one * 0.01f;
        GameObject mainPanel = Obj("main panel", canvas.transform, 0, 0, 0, true), playPanel = Obj("play panel", canvas.transform, 0, 0, 0, true);
        GameObject settings = Obj("settings panel", canvas.transform, 0, 0, 0, true), goodbye = Obj("goodbye", canvas.transform, 0, 0, 0, true);

        // The intro: opening, logo (ring, burst, drum, shake), the fade-in and the title.
        var drum = Obj("drum", hold);
        Sound(drum, "drum", 1.5f);
        drum.AddComponent<OneShotSounds>();
        GameObject title = Obj("title", null, -3.5f, 0), subtitle = Obj("subtitle", null, 6.91f, -2), logo = Obj("logo", null, 20, 0);
        Art(title, "title");
        // SomeUIStuff, like every script here, gets its serialized fields by name through Set; the
        // title unlocks the main panel.
        Set(title.AddComponent<SomeUIStuff>(), "duan", new[] { 0.2f, 1f, 2.4f, 0.6f, 0.4f }, "tounlock", new[] { mainPanel });
        Art(subtitle, "seven element game");
        Set(subtitle.AddComponent<SomeUIStuff>(), "sevenelementgame", new[] { 0.6f, 0.3f });
        Art(logo, "logo");
        // The logo gets the camera's shake, its own ring and burst templates under the hidden
        // holder, the subtitle and title to unlock, and the drum.
        Set(logo.AddComponent<LogoSlam>(), "wait", 0.2f, "effpos", new Vector3(6.91f, 0, -1), "mcam", cam.GetComponent<CameraShake>(),
            "aura", Ring(hold), "expl", Burst(hold), "tounlock", new[] { subtitle, title }, "taiko", drum);
        var opening = Obj("opening", null, 0, 5);
        Art(opening, "curtain");
        // The tounlock fields chain the intro: opening unlocks logo, logo unlocks subtitle and
        // title, and title unlocks the main panel.
        Set(opening.AddComponent<OpeningOpen>(), "tounlock", new[] { logo });
        // These are hidden once their scripts are set up, so of the intro only the opening is
        // active when the scene starts.
        foreach (GameObject g in new[] { title, subtitle, logo, playPanel, settings, goodbye }) g.SetActive(false);

        // Main panel: play, settings, quit, and last the cover that SomeUIStuff fades out.
        Move("play", mainPanel, 150, "PLAY", playPanel);
        Move("settings", mainPanel, 0, "SETTINGS", settings);
        Button quit = Btn("quit", mainPanel.transform, 0, -150, "QUIT");
        // Quit's "on" list holds the goodbye panel and the main camera's object.
        quit.onClick.AddListener(UI(quit.gameObject, "on", new[] { goodbye, cam.gameObject }).QuitGame);
        var cover = Obj("cover", mainPanel.transform, 0, 0, 0, true);
        // Art returns the SpriteRenderer, so the cover field receives the renderer, not the cover
        // object.
        Set(mainPanel.AddComponent<SomeUIStuff>(), "cover", Art(cover, "cover"));
        // The main panel and its cover start hidden until the title unlocks the panel.
        mainPanel.SetActive(false);
        cover.SetActive(false);
        goodbye.AddComponent<Text>().text = "Thanks for playing";
        UI(goodbye, "totype", "quit");

        // Play panel: player count, seed field with its warning, keypad, Go and back.
        var highlight = Obj("highlight", playPanel.transform, -150, 250, 0, true);
        Art(highlight, "highlight");
        var counts = new GameObject[3];
        // Player-count buttons sit at x = -450 + 150n: 2 at -150, 3 at 0, 4 at 150; counts[n - 2]
        // keeps them in that order, and the highlight starts at (-150, 250), over the 2 button.
        for (int n = 2; n <= 4; n++)
        {
            Button b = Btn(n + " players", playPanel.transform, -450 + 150 * n, 250, n.ToString());
            b.onClick.AddListener(UI(b.gameObject, "playercount", n, "messenger", messenger).TwoThreeFour);
            counts[n - 2] = b.gameObject;
        }
        InputField field = Obj("seed", playPanel.transform, 0, 150, 0, true).AddComponent<InputField>();
        var warning = Obj("warning", playPanel.transform, 0, 90, 0, true);
        warning.AddComponent<Text>().text = "Invalid seed or code";
        warning.GetComponent<Text>().color = new Color(0.8f, 0.1f, 0.1f);
        warning.AddComponent<InvalidSeedEffects>();
        warning.SetActive(false);
        var keypad = Obj("keypad", playPanel.transform, 0, -50, 0, true);
        string keys = "1234567890-<";
        for (int k = 0; k < keys.Length; k++)
        {
            // Twelve keys in three columns: x = -100 + (k % 3) * 100 and y = 100 - (k / 3) * 70,
            // so "-" (k = 10) lands at (0, -110) and "<" (k = 11) at (100, -110); each key's
            // UICompilation gets its character as totype and the seed field as sdcd.
            Button b = Btn(keys[k].ToString(), keypad.transform, -100 + k % 3 * 100, 100 - k / 3 * 70, keys[k].ToString());
            b.onClick.AddListener(UI(b.gameObject, "totype", keys[k].ToString(), "sdcd", field).KeypadType);
        }
        Button go = Btn("go", playPanel.transform, 300, -250, "GO");
        Obj("glow", go.transform, 0, 0, 0, true).AddComponent<Image>();
        go.gameObject.AddComponent<GoButton>();
        go.onClick.AddListener(UI(go.gameObject).OfflineGo);
        Move("back", playPanel, -250, "BACK", mainPanel);
        // The messenger is wired only after every object it refers to exists: the highlight, the
        // count buttons, the seed field, the warning and Go.
        MessageMessenger mm = Set(messenger.AddComponent<MessageMessenger>(), "hep", highlight, "players", counts, "sdcd", field, "invalid", warning, "gobutton", go);
        // Any change of the seed field's text runs CheckSeed; the new text handed to the listener
        // is ignored.
        field.onValueChanged.AddListener(_ => mm.CheckSeed());

        // Settings panel: full screen, the three volumes, the rules that a button switches, back.
        var full = Obj("full screen", settings.transform, 0, 250, 0, true);
        full.AddComponent<Text>().text = "FULL SCREEN";
        Toggle toggle = full.AddComponent<Toggle>();
        toggle.onValueChanged.AddListener(UI(full, "flscrtog", toggle).ToggleFullScreen);
        string[] volumes = { "master", "music", "SFX" };
        for (int i = 0; i < 3; i++)
        {
            var g = Obj(volumes[i], settings.transform, 0, 150 - 100 * i, 0, true);
            Slider slider = g.AddComponent<Slider>();
            slider.maxValue = 100;
            // Each volume row gets its slider, a value Text 300 units to its right, and its key,
            // "master", "music" or "SFX".
            UICompilation ui = UI(g, "volslide", slider, "voltext", Obj("value", g.transform, 300, 0, 0, true).AddComponent<Text>(), "volkey", volumes[i]);
            // The listener drops the slider's new value and calls SliderChange with no argument.
            slider.onValueChanged.AddListener(_ => ui.SliderChange());
        }
        var rules = Obj("rules panel", settings.transform, 0, -300, 0, true);
        rules.AddComponent<Text>().text = "Flip, swap or move tiles: three or more of a colour clear.";
        Button help = Btn("rules", settings.transform, 0, -180, "HOW TO PLAY");
        help.onClick.AddListener(UI(help.gameObject, "on", new[] { rules }).SwitchActivate);
        rules.SetActive(false);
        Move("back", settings, -400, "BACK", mainPanel);
    }

    static void Offline()
    {
        Common(new Color(0.12f, 0.12f, 0.12f));
        Transform hold = Holder();
        // One face sprite per colour, in colours order; the same array goes to the piece template
        // and to ChiManager.
        Sprite[] faces = colours.Select(c => new Sprite(c + " tile")).ToArray();
        var bgm = Obj("bgm player");
        Sound(bgm, "game music", 150, true);
        Set(bgm.AddComponent<OfflineBgm>(), "fingrv", new AudioClip("final groove", 150));
        var manager = Obj("manager");
        ChiManager chi = manager.AddComponent<ChiManager>();
        manager.AddComponent<DumbRand>();
        // The game-over sound does not start by itself with the scene.
        Sound(manager, "game over", 3).playOnAwake = false;
        var clear = Obj("clear sound", manager.transform);
        clear.AddComponent<AudioSource>();
        Set(clear.AddComponent<TulSoundEffects>(), "clips", colours.Select(c => new AudioClip(c + " clear", 2)).ToArray());

        // Effects: strike flash, shards built by the generator from its 18 points and a cube.
        var strike = Obj("strike", hold);
        Art(strike, "flash");
        strike.AddComponent<Light>();
        Sound(strike, "strike", 0.8f);
        strike.AddComponent<ExplosionCircle>();
        var shards = Obj("shards", hold);
        shards.AddComponent<ShardMaster>();
        // Seven pivots under the shards object, each with a Rigidbody, a Light and a trail.
        for (int i = 0; i < 7; i++)
        {
            var pivot = Obj("pivot " + i, shards.transform);
            pivot.AddComponent<Rigidbody>();
            pivot.AddComponent<Light>();
            pivot.AddComponent<TrailRenderer>();
        }
        var cube = Obj("cube", hold);
        // Layer 2 is Unity's built-in Ignore Raycast layer, so default raycasts skip the cube.
        cube.layer = 2;
        cube.AddComponent<MeshFilter>(); cube.AddComponent<MeshCollider>(); cube.AddComponent<Rigidbody>(); cube.AddComponent<MeshRenderer>(); cube.AddComponent<ShardThings>();
        var generator = Obj("shard generator");
        Set(generator.AddComponent<ShardGenerator>(), "cube", cube, "shardparent", shards.transform);
        Vector3 centre = new Vector3(-0.116f, 0.175f, 0);
        for (int i = 0; i < 18; i++)
        {
            // Point i takes angle a = 90 - (i % 7) * 360/7 degrees and b half a step less: points
            // 0 to 6 lie on the unit rim clockwise from the top, 8 is the centre, 7, 11, 14 and 17
            // lie at radius 0.9 at angle b, and the rest lie halfway between the centre and a rim
            // point.
            float a = (90 - i % 7 * 360f / 7) * Mathf.PI / 180, b = a - Mathf.PI / 7;
            Vector3 rim = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0), edge = new Vector3(Mathf.Cos(b), Mathf.Sin(b), 0) * 0.9f;
            // For i = 7, a = 90 and b is about 64.29 degrees, giving (0.39, 0.81); for i = 9, a is
            // about -12.86 degrees, the rim point (0.975, -0.223) and the midpoint (0.430,
            // -0.024).
            Vector3 p = i < 7 ? rim : i == 8 ? centre : i == 7 || i == 11 || i == 14 || i == 17 ? edge : (centre + rim) / 2;
            Obj("point " + i, generator.transform, p.x, p.y);
        }

        // Templates the manager clones: tile, selection marks, cell, player label, texts, banner.
        var piece = Obj("piece", hold);
        piece.AddComponent<MeshFilter>(); piece.AddComponent<MeshCollider>(); piece.AddComponent<TrailRenderer>();
        Obj("colour", piece.transform);
        Art(Obj("back", piece.transform), "tile back");
        // The piece's children come in the order colour, back, face; the face sits 0.01 further
        // along z and has a renderer with no sprite yet.
        Obj("face", piece.transform, 0, 0, 0.01f).AddComponent<SpriteRenderer>();
        // The piece template gets the faces, its own ring and burst, the shards, the manager and
        // the strike effect.
        Set(piece.AddComponent<PieceThings>(), "tul", faces, "aura", Ring(hold), "expl", Burst(hold), "shrd", shards, "mng", chi, "strike", strike);
        var shine = Obj("shine", hold);
        Art(shine, "shine");
        var rip = Obj("rip", hold);
        // The ripple parent is flagged isparent; its drip child, also a RippleEffect, keeps the
        // default and starts hidden.
        Set(rip.AddComponent<RippleEffect>(), "isparent", true);
        var drip = Obj("drip", rip.transform);
        Art(drip, "ripple");
        drip.AddComponent<RippleEffect>();
        drip.SetActive(false);
        var cell = Obj("cell", hold);
        cell.AddComponent<BoxCollider>();
        Set(cell.AddComponent<BottomThings>(), "mng", chi);
        var player = Obj("player", hold);
        Label(player, "");
        // The turn marker sits 1.4 left of the player label and the out mark 1.6 right of it,
        // hidden at start.
        var marker = Obj("marker", player.transform, -1.4f, 0);
        Art(marker, "turn marker");
        Art(Obj("tint", marker.transform), "tint");
        marker.AddComponent<TintEffect>();
        var outMark = Obj("out", player.transform, 1.6f, 0);
        Art(outMark, "out mark");
        outMark.SetActive(false);
        var text = Obj("text effect", hold);
        Label(text, "");
        Sound(text, "foul", 1).playOnAwake = false;
        text.AddComponent<TextEffect>();
        Obj("glow", text.transform).AddComponent<Light>();
        var banner = Obj("turn banner", hold, 0, 0, -3);
        Art(banner, "banner");
        Sound(banner, "turn", 1.2f);
        banner.AddComponent<SfxSettingApplier>();
        banner.AddComponent<TurnChangeEffect>();
        Label(Obj("text", banner.transform), "");

        // What stands on the screen: removed tiles, moves, the add-move button, end screen, board,
        // numbers, the wall behind the board and the main-menu button.
        var removed = Obj("removed", null, 5.5f, 4.2f);
        for (int k = 0; k < 28; k++)
        {
            // 28 removed-tile slots in four rows of seven, named "0" to "27": slot 9 sits at (1,
            // -0.5) in the group and shows colours[2], "red tile"; all start hidden.
            var r = Obj(k.ToString(), removed.transform, k % 7 * 0.5f, -(k / 7) * 0.5f);
            Art(r, colours[k % 7] + " tile");
            r.SetActive(false);
        }
        TextMesh moves = Label(Obj("moves", null, 5.5f, 1.5f), "MOVES: 4");
        var add = Obj("add move", null, 6.5f, 0);
        Art(add, "add move button");
        // A 2.4 by 0.8 box collider gives the sprite-only button a shape to be hit on.
        add.AddComponent<BoxCollider>().size = new Vector3(2.4f, 0.8f, 0.2f);
        Label(Obj("count", add.transform, 0.9f, 0), "(2)");
        Label(Obj("label", add.transform, -0.9f, 0), "+1 MOVE");
        Hidden(add, "hover");
        Hidden(add, "used");
        Set(add.AddComponent<AddMoveButton>(), "mng", chi);
        var end = Obj("end screen", null, 0, 0, -5);
        var over = Obj("game over", end.transform);
        Art(over, "banner");
        over.AddComponent<TurnChangeEffect>();
        Label(Obj("text", over.transform), "GAME OVER");
        over.SetActive(false);
        SpriteRenderer dark = Art(Obj("darkness", end.transform, 0, 0, 1), "darkness");
        dark.color = new Color(0, 0, 0, 0);
        dark.gameObject.SetActive(false);
        var entire = Obj("entire", end.transform);
        for (int k = 0; k < 8; k++) Label(Obj((k < 4 ? "line " : "rank ") + (k % 4 + 1), entire.transform, k < 4 ? -1 : -3, 2 - k % 4), "").gameObject.SetActive(false);
        // GetChild(k) relies on those eight labels being the first children of entire, so children
        // 4 to 7 are the ranks; the seed label added next becomes child 8.
        for (int k = 4; k < 8; k++)
        {
            entire.transform.GetChild(k).gameObject.AddComponent<FirstPlaceEffect>();
            var star = Obj("star", entire.transform.GetChild(k));
            Art(star, "star");
            star.AddComponent<StarThings>();
            star.SetActive(false);
        }
        TextMesh seed = Label(Obj("seed", entire.transform, 3, 2), "");
        entire.SetActive(false);
        // The end screen gets the game-over banner, the darkness renderer (fully transparent and
        // hidden), the results group and the seed text.
        Set(end.AddComponent<EndScreen>(), "ggbanner", over, "darkness", dark, "entire", entire, "sdcd", seed);
        var dot = Obj("dot", hold);
        Art(dot, "dot");
        var line = Obj("line", hold);
        Art(line, "line");
        // With the factor 4 the radii are 2.76, 4.096 and 4.5; t3 and t4 lie 17.891 degrees either
        // side of 270.
        Set(Obj("board").AddComponent<BoardDrawer>(), "dot", dot, "line", line, "r1", 0.69f * 4, "r2", 1.024f * 4, "r3", 1.125f * 4, "t1", 90f, "t2", 270f, "t3", 252.109f, "t4", 287.891f);
        Set(Obj("numbers").AddComponent<BoardNumberCreator>(), "ttt", Label(Obj("number", hold), "").gameObject);
        var wall = Obj("wall", null, -8, -4.5f, 5);
        BoxCollider behind = wall.AddComponent<BoxCollider>();
        behind.size = new Vector3(40, 30, 1);
        // The collider is offset by (8, 4.5, 0) from the wall at (-8, -4.5, 5), so the 40 by 30
        // box is centred on (0, 0, 5), behind the board.
        behind.center = new Vector3(8, 4.5f, 0);
        Set(wall.AddComponent<WallThings>(), "mng", chi);
        var menu = Obj("main menu", null, 6.5f, -3.8f);
        Art(menu, "menu button");
        menu.AddComponent<BoxCollider>().size = new Vector3(2.4f, 0.8f, 0.2f);
        Label(Obj("label", menu.transform), "MAIN MENU");
        Obj("frame", menu.transform);
        Hidden(menu, "hover");
        Hidden(menu, "cover");
        menu.AddComponent<MainMenuButton>();
        // ChiManager is filled last, once every template and display exists; the lights, ripples
        // and cells parents are created here as empty root objects, and uicam gets the EndScreen
        // component.
        Set(chi, "piece", piece, "shine", shine, "lightparent", Obj("lights"), "rip", rip, "ripparent", Obj("ripples"), "btm", cell, "btmparent", Obj("cells"),
            "tul", faces, "displayrmvd", removed, "dsplmove", moves, "player", player, "texteffect", text, "tceffect", banner, "addmove", add, "uicam", end.GetComponent<EndScreen>());
    }

    /// <summary>Both playing scenes: the main camera (shake, click sound; child 0 a second camera,
    /// last child the click-sound template), the click-mark template and the resolution handler.</summary>
    static Camera Common(Color background)
    {
        // The main camera sits at z -10 and carries the MainCamera tag, which is what Camera.main
        // looks up.
        var main = Obj("Main Camera", null, 0, 0, -10);
        main.tag = "MainCamera";
        Camera cam = main.AddComponent<Camera>();
        cam.backgroundColor = background;
        main.AddComponent<CameraShake>();
        main.AddComponent<ClickSoundGenerator>();
        Camera ui = Obj("UI Camera", main.transform).AddComponent<Camera>();
        var click = Obj("click sound", main.transform);
        Sound(click, "click", 0.15f);
        click.AddComponent<OneShotSounds>();
        click.SetActive(false);
        Art(Obj("click effect", null, 0, 100), "click mark").gameObject.AddComponent<ClickEffect>();
        Set(Obj("resolution").AddComponent<ResolutionHandler>(), "cams", new[] { cam, ui });
        return cam;
    }

    static Transform Holder()
    {
        var hold = Obj("templates");
        // Only the holder is hidden; templates under it keep their own active flag, so they stay
        // out of play while copies placed under an active parent can be live.
        hold.SetActive(false);
        return hold.transform;
    }

    static GameObject Ring(Transform hold)
    {
        var ring = Obj("ring", hold);
        Art(ring, "ring");
        ring.AddComponent<CircleParticle>();
        return ring;
    }

    static GameObject Burst(Transform hold)
    {
        var burst = Obj("burst", hold);
        burst.AddComponent<Light>();
        burst.AddComponent<ExplosionIWithTrail>();
        var spark = Obj("spark", burst.transform);
        Art(spark, "spark");
        spark.AddComponent<TrailRenderer>();
        spark.AddComponent<ExplosionIWithTrail>();
        spark.SetActive(false);
        return burst;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool rect = false)
    {
        var g = new GameObject(name);
        // The RectTransform is added first and replaces the Transform, so the parenting and
        // positions below apply to it.
        if (rect) g.AddComponent<RectTransform>();
        // Parenting keeps the world position, so the local position is set afterwards to make x, y
        // and z relative to the parent.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        // Scale is reset because keeping the world scale under the 0.01 canvas would leave a child
        // at scale 100.
        g.transform.localScale = Vector3.one;
        return g;
    }

    /// <summary>
    /// The child and its sprite share the given name, and the child starts hidden.
    /// </summary>
    static void Hidden(GameObject parent, string name)
    {
        var g = Obj(name, parent.transform);
        Art(g, name);
        g.SetActive(false);
    }

    static SpriteRenderer Art(GameObject g, string sprite)
    {
        SpriteRenderer r = g.AddComponent<SpriteRenderer>();
        r.sprite = new Sprite(sprite);
        return r;
    }

    static TextMesh Label(GameObject g, string text)
    {
        TextMesh t = g.AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    static AudioSource Sound(GameObject g, string clip, float length, bool loop = false)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        a.clip = new AudioClip(clip, length);
        a.loop = loop;
        return a;
    }

    static Button Btn(string name, Transform parent, float x, float y, string label)
    {
        var g = Obj(name, parent, x, y, 0, true);
        g.AddComponent<Text>().text = label;
        return g.AddComponent<Button>();
    }

    /// <summary>A button that shows another panel and hides its own.</summary>
    static void Move(string name, GameObject panel, float y, string label, GameObject to)
    {
        Button b = Btn(name, panel.transform, 0, y, label);
        // Activate is added before Deactivate, so the target panel is shown before this panel is
        // hidden.
        UICompilation ui = UI(b.gameObject, "on", new[] { to }, "off", new[] { panel });
        b.onClick.AddListener(ui.Activate);
        b.onClick.AddListener(ui.Deactivate);
    }

    static UICompilation UI(GameObject g, params object[] fields) => Set(g.AddComponent<UICompilation>(), fields);

    /// <summary>Fills serialized fields by name, as the scene file would.</summary>
    static T Set<T>(T target, params object[] fields)
    {
        // Fields come in name-value pairs and are looked up by exact name, private ones included;
        // an unknown name makes GetField return null and SetValue then throws, and each value must
        // be assignable to its field's type.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        return target;
    }
}
