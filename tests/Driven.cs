using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example program from "Boot" with the given commands, as a player types them,
/// on saved settings of the tests' own that start empty.</summary>
public abstract class Driven
{
    protected Driven()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
        File.Delete(PlayerPrefs.FilePath);
    }

    /// <summary>Everything printed, show's screens included; a printed exception fails the test.</summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Start();
            foreach (string command in commands) Program.Run(command);
        }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    /// <summary>The intro, then play, the player count, the seed or code on the keypad, and Go.</summary>
    protected static string[] Start(string seed, int players = 2) =>
        new[] { "wait 2", "click title", "wait 0.6", "click play", $"click {players} players" }
            .Concat(seed.Select(c => "click keypad/" + c)).Append("click go").Append("wait 0.5").ToArray();

    /// <summary>Each show's screen, in the order printed.</summary>
    protected static string[] Shows(string output) => output.Split("scene ").Skip(1).ToArray();

    /// <summary>The lines of the last show.</summary>
    protected static string[] Screen(string output) =>
        output[output.LastIndexOf("scene ", StringComparison.Ordinal)..].Split('\n', StringSplitOptions.RemoveEmptyEntries);

    protected static T Part<T>(string path) => GameObject.Find(path).GetComponent<T>();
}
