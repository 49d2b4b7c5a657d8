/*
 * Drives the menu from boot through player commands and checks printed screens, saved PlayerPrefs
 * and live components such as InputField, Button and MessageMessenger. Saved settings carry from
 * one Run to the next within a test, since Driven deletes the prefs file only when the test object
 * is built, so a test can set preferences before booting. intro plays the title animation, clicks
 * the title and waits for the main panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Driven
{
    static readonly string[] intro = { "wait 2", "click title", "wait 0.6" };

    [Fact]
    public void BootAppliesTheSavedFullScreenAndOpensTheMenu()
    {
        // With no saved setting the screen is 1280x720 windowed; the saved full-screen flag is
        // applied at the next boot as 1920x1080.
        Assert.StartsWith("scene Menu, screen 1280x720 windowed", Screen(Run("wait 0.1", "show"))[0]);
        PlayerPrefs.SetInt("full screen", 1);
        Assert.StartsWith("scene Menu, screen 1920x1080 full screen", Screen(Run("wait 0.1", "show"))[0]);
    }

    [Fact]
    public void IntroRunsOnItsOwnAndAClickOnTheTitleBringsTheMainPanel()
    {
        PlayerPrefs.SetInt("master", 50);
        PlayerPrefs.SetInt("music", 40);
        // Two and a half seconds in, with no click, the logo, game name and title are up with the
        // drum, and neither curtain nor main panel has appeared.
        string[] before = Screen(Run("wait 2.5", "show"));
        Assert.Contains(before, l => l.StartsWith("sprite logo #FFFFFFFF at (6.91, 0.00)"));
        Assert.Contains(before, l => l.StartsWith("sprite seven element game #FFFFFFFF"));
        Assert.Contains(before, l => l.StartsWith("sprite title"));
        Assert.DoesNotContain(before, l => l.Contains("curtain") || l.Contains("main panel"));
        Assert.Contains(before, l => l.StartsWith("sound drum"));
        string[] after = Screen(Run(intro.Append("show").ToArray()));
        Assert.Contains("text \"PLAY\" #000000FF at (0.00, 1.50) canvas/main panel/play", after);
        Assert.DoesNotContain(after, l => l.Contains("cover") || l.Contains("sprite title"));
        // Menu music volume is master times music: 50% × 40% = 0.20.
        Assert.Contains("sound menu music volume 0.20 menu music", after);
    }

    [Fact]
    public void ButtonsOpenCloseAndSwitchPanels()
    {
        string[] play = Screen(Run(intro.Concat(new[] { "click play", "show" }).ToArray()));
        Assert.Contains(play, l => l.EndsWith("canvas/play panel/go"));
        Assert.DoesNotContain(play, l => l.Contains("main panel"));
        string output = Run(intro.Concat(new[] { "click settings", "click rules", "show", "click rules", "show", "click settings panel/back", "show" }).ToArray());
        string[] shows = Shows(output);
        Assert.Contains("canvas/settings panel/rules panel", shows[0]);
        Assert.DoesNotContain("rules panel", shows[1]);
        Assert.Contains("canvas/main panel/play", shows[2]);
        Assert.DoesNotContain("settings panel", shows[2]);
    }

    [Fact]
    public void CountButtonsMoveTheHighlight()
    {
        // The highlight sits 1.5 units apart per count: x -1.50 for two players, 0 for three, 1.50
        // for four.
        string[] four = Screen(Run(intro.Concat(new[] { "click play", "click 4 players", "show" }).ToArray()));
        Assert.Contains(four, l => l.StartsWith("sprite highlight #FFFFFFFF at (1.50, 2.50)"));
        Assert.Equal(4, Part<MessageMessenger>("messenger").pcount);
        Run(intro.Concat(new[] { "click play", "click 4 players", "click 2 players" }).ToArray());
        Assert.Equal(-1.5f, GameObject.Find("highlight").transform.position.x, 3);
    }

    [Fact]
    public void KeypadTypesAndDeletesAndBadInputDisablesGo()
    {
        // A minus after a digit is invalid: the warning shows, Go is disabled and its glow is
        // absent; deleting the minus restores all three.
        string[] bad = Screen(Run(intro.Concat(new[] { "click play", "click keypad/1", "click keypad/-", "show" }).ToArray()));
        Assert.Contains("input \"1-\" canvas/play panel/seed", bad);
        Assert.Contains(bad, l => l.StartsWith("text \"Invalid seed or code\""));
        Assert.Contains("button disabled canvas/play panel/go", bad);
        Assert.DoesNotContain(bad, l => l.StartsWith("image"));
        string[] good = Screen(Run(intro.Concat(new[] { "click play", "click keypad/1", "click keypad/-", "click keypad/<", "show" }).ToArray()));
        Assert.Contains("input \"1\" canvas/play panel/seed", good);
        Assert.DoesNotContain(good, l => l.Contains("Invalid"));
        Assert.Contains("button can be pressed canvas/play panel/go", good);
        Assert.Contains(good, l => l.StartsWith("image") && l.EndsWith("go/glow"));
    }

    [Fact]
    public void SettingsAreAppliedAndSaved()
    {
        string output = Run(intro.Concat(new[] { "click settings", "click full screen", "slide master 50", "slide SFX 30", "show",
            "click full screen", "show" }).ToArray());
        // With two shows, [^2] is the one with full screen on; Shows drops the "scene " prefix, so
        // the line starts at "Menu".
        string[] on = Shows(output)[^2].Split('\n');
        Assert.StartsWith("Menu, screen 1920x1080 full screen", on[0]);
        Assert.Contains("text \"50\" #000000FF at (3.00, 1.50) canvas/settings panel/master/value", on);
        // Volumes multiply: music at 50% master × 100% music is 0.50, a click at 50% × 30% SFX is
        // 0.15; music was never slid yet reads 100.
        Assert.Contains("sound menu music volume 0.50 menu music", on);
        Assert.Contains(on, l => l.StartsWith("sound click volume 0.15"));
        Assert.Contains("toggle off canvas/settings panel/full screen", Screen(output));
        Assert.Equal(0, PlayerPrefs.GetInt("full screen"));
        Assert.Equal(50, PlayerPrefs.GetInt("master"));
        Assert.Equal(30, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(100, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void QuitLeavesFullScreenBlacksTheCameraAndEnds()
    {
        PlayerPrefs.SetInt("full screen", 1);
        Run(intro.Concat(new[] { "click quit", "wait 0.1" }).ToArray());
        Assert.True(Host.HasQuit);
        Assert.False(UnityEngine.Screen.fullScreen);
        Assert.Equal(Color.black, Camera.main.backgroundColor);
    }

    [Fact]
    public void GoOpensTheGameWithTheCountAndSeed()
    {
        // Three players give scores P1 to P3 and no P4; the messenger keeps the typed seed into
        // the game scene.
        string[] game = Screen(Run(Start("4242", 3).Append("show").ToArray()));
        Assert.StartsWith("scene Offline", game[0]);
        Assert.Contains(game, l => l.StartsWith("text \"P3: 0\""));
        Assert.DoesNotContain(game, l => l.StartsWith("text \"P4"));
        Assert.Equal("4242", Part<MessageMessenger>("messenger").seed);
    }

    [Fact]
    public void EveryPressLeavesAMarkAndAClickInBothScenes()
    {
        // Both the menu and the game scene answer a press on the camera with a click mark and a
        // full-volume click; the last Run leaves the host in Offline.
        foreach (string[] commands in new[] { intro, Start("") })
        {
            string[] shown = Screen(Run(commands.Append("click Main Camera").Append("show").ToArray()));
            Assert.Contains(shown, l => l.StartsWith("sprite click mark") && l.Contains("Main Camera/click effect(Clone)"));
            Assert.Contains(shown, l => l.StartsWith("sound click volume 1.00"));
        }
        Assert.Equal("Offline", Host.Scene);
    }

    [Fact]
    public void CamerasKeepA16By9Picture()
    {
        // A 1000x1000 window gets a 16:9 band on both cameras: 1000 × 9/16 = 562.5 px, 0.563 of
        // the height, with (1 - 0.5625) / 2 = 0.219 below it. Returning to 1280x720 after a wide
        // size restores the full rect.
        string[] square = Screen(Run("wait 0.1", "resize 1000 1000", "show"));
        Assert.Equal(2, square.Count(l => l.StartsWith("camera rect (0.000, 0.219, 1.000, 0.563)")));
        string[] wide = Screen(Run("wait 0.1", "resize 2000 800", "resize 1280 720", "show"));
        Assert.Equal(2, wide.Count(l => l.StartsWith("camera rect (0.000, 0.000, 1.000, 1.000)")));
    }

    /// <summary>
    /// Cases: empty; a code with each digit 1 to 7 four times; a code with five 1s and three 5s; a
    /// code holding an 8; a negative integer; an 11-digit number; letters.
    /// </summary>
    [Theory]
    [InlineData("", true)]
    [InlineData("1234567123456712345671234567", true)]
    [InlineData("1111122223333444455566667777", false)]
    [InlineData("8234567123456712345671234561", false)]
    [InlineData("-42", true)]
    [InlineData("99999999999", false)]
    [InlineData("12a", false)]
    public void CheckSeedTakesEmptyCodesAndIntegersOnly(string seed, bool good)
    {
        Run(intro.Append("click play").ToArray());
        // The field starts empty, so writing x first makes every case, the empty one included, a
        // change of text.
        Part<InputField>("seed").text = "x";
        Part<InputField>("seed").text = seed;
        Assert.Equal(good, Part<Button>("go").interactable);
        Assert.Equal(!good, GameObject.Find("warning") != null);
        // A rejected seed leaves the messenger's seed empty.
        Assert.Equal(good ? seed : "", Part<MessageMessenger>("messenger").seed);
    }

    [Fact]
    public void KeypadDeleteOnEmptyTextLeavesItEmpty()
    {
        Run(intro.Concat(new[] { "click play", "click keypad/<" }).ToArray());
        Assert.Equal("", Part<InputField>("seed").text);
    }

    [Fact]
    public void PlayerCountOutsideTwoToFourChangesNothing()
    {
        Run(intro.Concat(new[] { "click play", "click 3 players" }).ToArray());
        var messenger = Part<MessageMessenger>("messenger");
        // Counts 1 and 5 are ignored: the count stays 3 and the highlight stays at x 0.
        messenger.PlayerCount(1);
        messenger.PlayerCount(5);
        Assert.Equal(3, messenger.pcount);
        Assert.Equal(0f, GameObject.Find("highlight").transform.position.x, 3);
    }
}
