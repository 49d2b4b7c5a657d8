/*
 * Plays games through player commands on the fixed Code, so each tile's colour is known ahead,
 * then checks printed show screens, HUD texts and live objects. Flip, Move and Game build command
 * lists that are flattened in order onto the start sequence, and Shows indexes the screens in the
 * order the show commands occur. Some tests then reach straight into the scene that the last Run
 * left behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Driven
{
    /// <summary>Cell k holds digit k (1 white, 2 blue, 3 red, 4 green, 5 brown, 6 black, 7 yellow):
    /// white 2, 9, 10 meet; blue 12, 13 meet cell 3; green 5, 6 meet the empty centre.</summary>
    const string Code = "4132445111622664637372775553";

    /// <summary>
    /// The first click on a tile only selects it and the second flips it; the one-second wait lets
    /// the flip finish before the next command.
    /// </summary>
    static string[] Flip(params int[] tiles) => tiles.SelectMany(t => new[] { $"click manager/{t}", $"click manager/{t}", "wait 1" }).ToArray();
    static string[] Move(int tile, int cell) => new[] { $"click manager/{tile}", $"click cells/{cell}", "wait 1" };
    static string[] Game(int players, params string[][] steps) => Start(Code, players).Concat(steps.SelectMany(s => s)).ToArray();
    static string[] Show => new[] { "show" };
    /// <summary>
    /// Each tile's first child is named with a zero-based colour number, so a child named 3 reads
    /// as digit 4, green, matching Code's digits.
    /// </summary>
    static string Layout() => string.Concat(Enumerable.Range(1, 28).Select(k => int.Parse(GameObject.Find("manager/" + k).transform.GetChild(0).name) + 1));

    [Fact]
    public void DealsTheCodeExactlyTheSameSeedAlikeAndAnEmptySeedAtRandom()
    {
        // Nothing has been clicked, so every tile is still face down; both scores are 0, with four
        // moves and two extra moves in hand.
        string[] shown = Screen(Run(Start(Code).Append("show").ToArray()));
        Assert.Equal(Code, Layout());
        Assert.Equal(29, shown.Count(l => l.StartsWith("sprite dot")));
        Assert.Equal(63, shown.Count(l => l.StartsWith("sprite line")));
        Assert.Equal(28, shown.Count(l => l.EndsWith("number(Clone)")));
        Assert.Equal(28, shown.Count(l => l.StartsWith("sprite tile back")));
        foreach (string text in new[] { "P1: 0", "P2: 0", "MOVES: 4", "(2)", "<i>PLAYER 1's TURN</i>" }) Assert.Contains(shown, l => l.StartsWith($"text \"{text}\""));
        Assert.Contains("sound game music volume 1.00 bgm player", shown);
        Run(Start("-77"));
        string seeded = Layout();
        Run(Start("-77"));
        Assert.Equal(seeded, Layout());
        // An empty seed deals at random, so two deals differ, yet each of the seven colours still
        // fills exactly four of the 28 tiles.
        Run(Start(""));
        string random = Layout();
        Run(Start(""));
        Assert.NotEqual(random, Layout());
        Assert.All("1234567", c => Assert.Equal(4, random.Count(d => d == c)));
    }

    [Fact]
    public void AClickSelectsASecondFlipsAndThreeOfAColourClear()
    {
        // Tiles 9, 10 and 2 are white and meet; shows[0] follows the first click alone, and the
        // flip of the third white clears all three for +3.
        string[] shows = Shows(Run(Game(2, new[] { "click manager/9", "show", "click manager/9", "wait 1", "show" }, Flip(10), new[] { "click manager/2", "click manager/2", "wait 0.7", "show" })));
        Assert.Contains("sprite shine #FFFFFFFF at (3.10, 3.26) lights/9", shows[0]);
        Assert.Contains("ripples/9/", shows[0]);
        Assert.Contains("sprite white tile #FFFFFFFF at (3.10, 3.26) manager/9/face", shows[1]);
        Assert.DoesNotContain("shine", shows[1]);
        Assert.Contains("text \"P1: 3\"", shows[2]);
        Assert.Contains("text \"+3\"", shows[2]);
        Assert.Contains("sound white clear", shows[2]);
        // Cleared tiles stack in a column at x 5.50, half a unit apart.
        foreach (string row in new[] { "4.20) removed/0", "3.70) removed/7", "3.20) removed/14" }) Assert.Contains("sprite white tile #FFFFFFFF at (5.50, " + row, shows[2]);
        Assert.DoesNotContain("manager/2/", shows[2]);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ShardMaster>().Length);
    }

    [Fact]
    public void AFaceUpTileSwapsWithAFaceUpNeighbourAndMatchesClear()
    {
        // The four flips spend player 1's four moves, so the swap is player 2's: blue tile 4 goes
        // to cell 3 beside blues 12 and 13, and red tile 3 takes its old place at (1.20, -2.49).
        string[] shows = Shows(Run(Game(2, Flip(12, 13, 3, 4), new[] { "click manager/4", "show", "click manager/3", "wait 1", "show" })));
        Assert.Contains("sprite shine #FFFFFFFF at (2.69, -0.61) lights/3", shows[0]);
        Assert.DoesNotContain("lights/14", shows[0]);
        Assert.Contains("sprite red tile #FFFFFFFF at (1.20, -2.49) manager/3/face", shows[1]);
        Assert.Contains("text \"P2: 3\"", shows[1]);
        Assert.DoesNotContain("manager/4/", shows[1]);
    }

    [Fact]
    public void AFaceUpTileMovesToAnEmptyNeighbourAndMatchesClear()
    {
        // Tile 1 is the third green; once selected it lights the empty centre but not cell 2, and
        // moving there clears it with greens 5 and 6.
        string[] shows = Shows(Run(Game(2, Flip(5, 6, 1), new[] { "click manager/1", "show", "click cells/0", "wait 1", "show" })));
        Assert.Contains("sprite shine #FFFFFFFF at (0.00, 0.00) lights/0", shows[0]);
        Assert.DoesNotContain("lights/2", shows[0]);
        Assert.Contains("text \"P1: 3\"", shows[1]);
        Assert.DoesNotContain("green tile #FFFFFFFF at (-0", shows[1]);
    }

    [Fact]
    public void AClickOnTheWallDropsTheSelection()
    {
        // After the wall drops the selection, the next click on tile 9 is a first click again and
        // selects it instead of flipping it.
        string[] shows = Shows(Run(Game(2, new[] { "click manager/9", "show", "click wall", "show", "click manager/9" }, Show)));
        Assert.Contains("lights/9", shows[0]);
        Assert.DoesNotContain("lights/9", shows[1]);
        Assert.DoesNotContain("ripples/9/", shows[1]);
        Assert.Contains("lights/9", shows[2]);
        Assert.DoesNotContain("manager/9/face", shows[2]);
    }

    [Fact]
    public void AnExtraMoveCostsAPointAtMostTwiceATurn()
    {
        // Each extra move costs a point and adds one move; only two are allowed a turn, so of the
        // last two clicks only one counts: MOVES 6, P1 -2.
        string[] shows = Shows(Run(Game(2, new[] { "click add move", "wait 0.2", "show", "click add move", "click add move", "wait 0.2", "show" })));
        foreach (string text in new[] { "(1)", "MOVES: 5", "P1: -1", "-1" }) Assert.Contains($"text \"{text}\"", shows[0]);
        foreach (string text in new[] { "(0)", "MOVES: 6", "P1: -2" }) Assert.Contains($"text \"{text}\"", shows[1]);
        Assert.Contains("sprite used #FFFFFFFF at (6.50, 0.00) add move/used", shows[1]);
    }

    [Fact]
    public void TurnsPassAndAPlayerOutByAFoulIsSkipped()
    {
        // Player 2 buys two moves (-2) and shuttles tile 3 between cells 0 and 3 until a foul (-3)
        // leaves them greyed out at -5. The next two rounds of four flips are player 3's and
        // player 1's, and then player 3 plays again, so player 2 is skipped.
        string output = Run(Game(3, Flip(3, 12, 11, 19), Show, new[] { "click add move", "click add move" },
            Move(3, 0), Move(3, 3), Move(3, 0), Move(3, 3), Move(3, 0), Move(3, 3), Show, Flip(8, 15, 18, 22), Show, Flip(24, 28, 16, 27), Show));
        string[] shows = Shows(output);
        Assert.Contains("text \"<i>PLAYER 2's TURN</i>\"", shows[0]);
        Assert.Contains(shows[0].Split('\n'), l => l.StartsWith("sprite turn marker") && l.Contains(", 3.50)"));
        Assert.Contains("text \"P2: -5\" #808080FF", shows[1]);
        Assert.Contains("text \"FOUL\" #B00009FF", shows[1]);
        Assert.Contains("sound foul", shows[1]);
        // Rows step down one unit a player: the turn marker is at y 3.50 for player 2 and 2.50 for
        // player 3, and the out mark sits on player 2's row.
        Assert.Contains("sprite out mark #FFFFFFFF at (-7.34, 3.50)", shows[1]);
        Assert.Contains("text \"<i>PLAYER 3's TURN</i>\"", shows[1]);
        Assert.Contains("text \"<i>PLAYER 1's TURN</i>\"", shows[2]);
        Assert.Contains("text \"<i>PLAYER 3's TURN</i>\"", shows[3]);
        Assert.Contains(shows[3].Split('\n'), l => l.StartsWith("sprite turn marker") && l.Contains(", 2.50)"));
    }

    [Fact]
    public void WithOnePlayerLeftTheGameEndsAndRanksShow()
    {
        // Player 2 goes out by the same sequence, which leaves one player, so the game ends; the
        // end screen is checked after a further three-second wait.
        string output = Run(Game(2, Flip(3, 12, 11, 19), new[] { "click add move", "click add move" },
            Move(3, 0), Move(3, 3), Move(3, 0), Move(3, 3), Move(3, 0), Move(3, 3), Show, new[] { "wait 3", "show", "wait 2", "show" }));
        string[] shows = Shows(output);
        Assert.Contains("text \"GAME OVER\"", shows[0]);
        Assert.Contains("sound game over", shows[0]);
        string[] end = shows[1].Split('\n');
        Assert.Contains(end, l => l.StartsWith("sprite darkness #00000080"));
        Assert.Contains("text \"Player 1: <b>0</b>\" #FFFFFFFF at (-1.00, 2.00) end screen/entire/line 1", end);
        Assert.Contains("text \"Player 2: <i>out</i>\" #FFFFFFFF at (-1.00, 1.00) end screen/entire/line 2", end);
        Assert.Contains("text \"1st\" #FFFF00FF at (-3.00, 2.00) end screen/entire/rank 1", end);
        Assert.Contains("text \"2nd\" #005E49FF at (-3.00, 1.00) end screen/entire/rank 2", end);
        // The 28-digit code prints as two lines of 14 digits.
        Assert.Contains("text \"Seed/Code:\\n41324451116226\\n64637372775553\" #FFFFFFFF at (3.00, 2.00) end screen/entire/seed", end);
        Assert.Contains(end, l => l.StartsWith("sprite star") && l.Contains("rank 1/star(Clone)"));
        Assert.DoesNotContain(end, l => l.Contains("rank 2/star"));
        Assert.Contains("sound final groove", shows[1]);
        string Tint(string show) => show.Split('\n').First(l => l.StartsWith("sprite tint"));
        Assert.Equal(Tint(shows[1]), Tint(shows[2]));
    }

    [Fact]
    public void TheMainMenuButtonOpensAFreshMenu()
    {
        string[] menu = Screen(Run(Start(Code, 3).Concat(new[] { "click main menu", "wait 2", "click title", "wait 0.6", "click play", "show" }).ToArray()));
        Assert.StartsWith("scene Menu", menu[0]);
        Assert.Contains("input \"\" canvas/play panel/seed", menu);
        Assert.Contains(menu, l => l.StartsWith("sprite highlight #FFFFFFFF at (-1.50, 2.50)"));
        Assert.Equal(2, Part<MessageMessenger>("messenger").pcount);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MessageMessenger>());
    }

    [Fact]
    public void ThreeTilesScoreThreeTheLastOfAColourScoresOneAloneAndFourScoreFive()
    {
        // Tile 8 is the fourth white; after 9, 10 and 2 clear, player 2 moves it into emptied cell
        // 9 and scores 1 for it alone. Player 2's last three flips are browns 27, 25 and 7, and
        // player 1's flip of brown 26 makes four that clear for +5, taking P1 from 3 to 8.
        string[] shows = Shows(Run(Game(2, Flip(9, 10, 2), Show, Flip(8), Show, Move(8, 9), Show, Flip(27, 25, 7), Flip(26), Show)));
        Assert.Contains("text \"P1: 3\"", shows[0]);
        Assert.Contains("manager/8/face", shows[1]);
        Assert.Contains("text \"P1: 3\"", shows[1]);
        Assert.Contains("text \"P2: 1\"", shows[2]);
        Assert.DoesNotContain("manager/8/", shows[2]);
        Assert.Contains("text \"P1: 8\"", shows[3]);
        Assert.Contains("text \"+5\"", shows[3]);
    }

    [Fact]
    public void AFoulCostsThreeAndAtMinusSevenThePlayerIsOut()
    {
        // Four back-and-forth moves of tile 3 are a foul: -3, still in. On the next turn player 2
        // buys a move (-1) and fouls again, greyed out at -7, and player 3 plays.
        string[] shows = Shows(Run(Game(3, Flip(3, 12, 11, 19), Move(3, 0), Move(3, 3), Move(3, 0), Move(3, 3), Show,
            Flip(8, 15, 18, 22), Flip(24, 28, 16, 27), new[] { "click add move" }, Move(3, 0), Move(3, 3), Move(3, 0), Move(3, 3), Move(3, 0), Show)));
        Assert.Contains("text \"P2: -3\" #FFFFFFFF", shows[0]);
        Assert.Contains("text \"-3\" #B00009FF", shows[0]);
        Assert.Contains("text \"P2: -7\" #808080FF", shows[1]);
        Assert.Contains("text \"-3\" #B00009FF", shows[1]);
        Assert.Contains("text \"<i>PLAYER 3's TURN</i>\"", shows[1]);
    }

    [Fact]
    public void TiedPlayersShareARankAndTheEndScreenListsByRank()
    {
        // Player 1 clears the whites and flips 12; player 2 flips 13, 3 and 4 and swaps. The swap
        // is clicked with no wait, so piecesleft can be set before the wait lets it clear and end
        // the game.
        Run(Game(3, Flip(9, 10, 2, 12), Flip(13, 3, 4), new[] { "click manager/4", "click manager/3" }));
        // The tiles that the swap clears are the last ones on the board.
        typeof(ChiManager).GetField("piecesleft", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(Part<ChiManager>("manager"), 3);
        Program.Run("wait 4");
        Assert.Equal("Player 1: <b>3</b>", Part<TextMesh>("line 1").text);
        Assert.Equal("Player 2: <b>3</b>", Part<TextMesh>("line 2").text);
        Assert.Equal("Player 3: <b>0</b>", Part<TextMesh>("line 3").text);
        // The tied players both rank 1st and the next rank is 3rd; rank 3 uses #005E49, the colour
        // of 2nd place in the two-player end screen.
        Assert.Equal(new[] { "1st", "1st", "3rd" }, new[] { 1, 2, 3 }.Select(k => Part<TextMesh>("rank " + k).text));
        Assert.Equal(new Color32(0, 94, 73, 255), (Color32)Part<TextMesh>("rank 3").color);
        Assert.Null(GameObject.Find("line 4"));
    }

    [Fact]
    public void ASwapClearsOnlyWhenBothHalvesHaveReported()
    {
        // The swap is still under way when RemovePieces is called: 1 alone scores nothing, 2
        // scores the three tiles, and letting the swap finish adds nothing more.
        Run(Game(2, Flip(12, 13, 3, 4), new[] { "click manager/4", "click manager/3" }));
        var chi = Part<ChiManager>("manager");
        chi.RemovePieces(1);
        Assert.Equal("P2: 0", Scores()[1]);
        chi.RemovePieces(2);
        Assert.Equal("P2: 3", Scores()[1]);
        Program.Run("wait 1");
        Assert.Equal("P2: 3", Scores()[1]);
    }

    /// <summary>
    /// Score texts start with P; the turn banner starts with '&lt;' and so is left out.
    /// </summary>
    static string[] Scores() => UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => t.text).Where(t => t.StartsWith("P") && t.Contains(": ")).ToArray();
}
