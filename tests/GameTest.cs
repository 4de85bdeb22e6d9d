using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test on a fresh scene and PlayerPrefs file, driven by the start's typed commands.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// GetTempFileName creates the file empty; Dispose deletes it after each test.
    /// </summary>
    protected readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        // xUnit makes a new instance for each test, so each test gets its own fresh scene.
        Scene.Build(prefs);
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    protected static GameModel Model => GameModel.getInstance();
    protected static GUIModel Gui => GUIModel.getInstance();
    protected static GameHistory History => GameHistory.getInstance();
    protected static Vector3 Player => Model.transform.position;

    /// <summary>Starts again with these PlayerPrefs lines.</summary>
    protected void Restart(params string[] lines)
    {
        File.WriteAllLines(prefs, lines);
        // The lines are written first so the build that follows sees them.
        Scene.Build(prefs);
    }

    /// <summary>Runs the commands as typed at the start; returns what they printed.</summary>
    protected static string Play(params string[] commands)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            commands.ToList().ForEach(Program.Run);
        }
        finally
        {
            // Restored in finally, so a failing command does not leave the console captured for
            // later tests.
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>Whether the last frame drew a control of this style or text.</summary>
    protected static bool Shown(string styleOrText)
    {
        return Engine.Controls.Any(c => c.Style == styleOrText || c.Text == styleOrText);
    }

    /// <summary>Plays and crashes into an obstacle after landing; the fail screen is up.</summary>
    protected static string Crash()
    {
        return Play("tap 400 1000", "wait 4", "put Obstacle");
    }
}
