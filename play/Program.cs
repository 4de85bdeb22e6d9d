// The start: builds the scene, then reads typed commands, one a line, and runs the frame loop. After
// each command it prints the GUI controls of the last frame, then one line of the world.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Usage = "commands: tap X Y | key W|S|Q|E|Space|Escape | tilt X | wait SECONDS | put NAME [METRES] | net on|off";

    public static void Main()
    {
        // The prefs path is relative to the working directory. A missing file loads as empty
        // prefs, so every GetInt and GetFloat gives 0 until something is set.
        Scene.Build("PlayerPrefs.txt");
        // Running one frame before the first command means every behaviour's Start and the first
        // OnGUI have run, so the first printout already shows controls.
        Engine.Step();
        Run("wait 0");
        string line;
        // The loop stops at the end of input, or once a frame has called Application.Quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Carries out one typed command and prints the frame it ends on.</summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so a blank line gives no words, FirstOrDefault gives null,
        // and the usage line is printed.
        Action command = Parse(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        if (command == null)
        {
            Console.WriteLine(Usage);
            return;
        }
        command();
        // The controls come from the OnGUI pass of the last Step; "net" runs no frame, so after it
        // the previous frame's controls are printed again.
        foreach (Control control in Engine.Controls)
        {
            Console.WriteLine(control);
        }
        Transform player = GameModel.getInstance().transform;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F2} player={1} heading={2:F0} offset={3:F2} state={4} camera={5} segments={6} text={7}",
            Time.time, player.position, player.eulerAngles.y, GameModel.getInstance().PlayerGraphics.transform.localPosition.x, State(),
            GameModel.getInstance().PlayerCamera.transform.position, string.Join(",", GameObject.FindGameObjectsWithTag("Segment").Select(s => s.name)),
            (UnityEngine.Object.FindObjectOfType(typeof(TextMesh)) as TextMesh)?.text));
    }

    static string State()
    {
        GameModel model = GameModel.getInstance();
        return model.CurrentState + (model.flyingWithBird ? ",bird" : string.Empty) + (model.KidMesh.renderer.material == model.PlayerBodyMaterialTransparent ? ",transparent" : string.Empty);
    }

    static Action Parse(string[] words)
    {
        // Every word after the first becomes a number, or NaN where it does not parse. For "put
        // Magnet 5" the numbers are [NaN, 5], which is why "put" checks only numbers[1].
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        switch (words.FirstOrDefault())
        {
            case "tap" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                return () => Frames(1, () => Engine.Tap(numbers[0], numbers[1]));
            // Enum.TryParse is case-sensitive here and also accepts a bare number, which it casts
            // to a KeyCode.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                return () => Frames(1, () => Engine.Press(key));
            case "tilt" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                return () => Frames(1, () => Input.acceleration = new Vector3(numbers[0], 0, 0));
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                // Each second is 30 frames, rounded: 0.5 gives 15 frames and 0.01 gives 0.
                return () => Frames((int)Math.Round(numbers[0] * 30), null);
            // "put Magnet" alone gives numbers [NaN] (length 1), so the copy lands at the player's
            // own position.
            case "put" when words.Length >= 2 && Scene.Prefabs.ContainsKey(words[1]) && (numbers.Length == 1 || numbers.Length == 2 && !float.IsNaN(numbers[1])):
                return () => Frames(1, () =>
                {
                    Transform at = GameModel.getInstance().transform;
                    // Instantiate makes the copy active even though the prefab is inactive, and it
                    // faces the way the player faces.
                    UnityEngine.Object.Instantiate(Scene.Prefabs[words[1]], at.position + at.forward * (numbers.Length == 2 ? numbers[1] : 0), at.rotation);
                });
            case "net" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                return () => Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            default:
                return null;
        }
    }

    /// <summary>Runs frames of 1/30 s of game time, the first after the given input.</summary>
    static void Frames(int count, Action input)
    {
        // The input is applied before the first frame, so that frame's Update sees it. With a
        // count of 0 it is applied but no frame runs.
        input?.Invoke();
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Step();
        }
    }
}
