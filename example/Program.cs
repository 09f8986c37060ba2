// The start: does Unity's part for the game. It loads MainMenu, reads a player's commands from
// standard input, runs fixed frames of 1/30 s as they ask, and prints what the player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one game session: each command runs whole frames through Engine, and Screen reads the
/// resulting objects back as text.
/// </summary>
public class Game
{
    /// <summary>
    /// Every frame advances Time by this much times Time.timeScale, so 30 frames make one game
    /// second when unpaused.
    /// </summary>
    public const float FrameTime = 1 / 30f;

    public static void Main()
    {
        // The seed comes from the clock, so random draws differ from run to run; new Game with a
        // fixed seed repeats them.
        var game = new Game(Environment.TickCount);
        Console.WriteLine(game.Screen());
        string command;
        // Ends at the end of input or once a script calls Application.Quit; the screen is printed
        // once at the start and after every command.
        while (!Application.quit && (command = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + command);
            game.Run(command);
            Console.WriteLine(game.Screen());
        }
    }

    public Game(int seed)
    {
        // Time, Input, Application and Engine are static, so a new Game has to reset them; the
        // levels are registered before Load, which looks them up by name.
        UnityEngine.Random.InitState(seed);
        Time.time = 0;
        Time.timeScale = 1;
        Application.quit = false;
        Input.held.Clear();
        Input.released.Clear();
        Input.acceleration = new Vector3();
        Engine.levels["MainMenu"] = Scenes.MainMenu;
        Engine.levels["Scene1"] = Scenes.Scene1;
        Engine.Load("MainMenu");
    }

    public void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // The last word must parse as a number in invariant culture, so "wait 0.5" reads the same
        // under any locale; number stays 0 when it does not parse.
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        // Only a three-word command looks up a button, by the buttonName that Scenes gives it;
        // when none matches, hold falls through to "cannot read".
        var button = words.Length == 3 ? Engine.objects.Select(o => o.GetComponent<EasyButton>()).FirstOrDefault(b => b != null && b.buttonName == words[1]) : null;
        if (words.Length == 2 && words[0] == "wait" && numbered) Wait(number);
        else if (words.Length == 2 && words[0] == "click") Click(words[1]);
        else if (words.Length == 3 && words[0] == "hold" && numbered && button != null)
        {
            button.held = true;
            Wait(number);
            button.held = false;
            // One more frame lets the scripts see the button let go.
            Wait(FrameTime);
        }
        else if (words.Length == 2 && words[0] == "tilt" && numbered) Input.acceleration = new Vector3(number, 0, 0);
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key is held for one frame, then reported as released for the next, then cleared,
            // so GetKey and GetKeyUp are each true for exactly one frame.
            Input.held.Add(key);
            Wait(FrameTime);
            Input.held.Remove(key);
            Input.released.Add(key);
            Wait(FrameTime);
            Input.released.Clear();
        }
        else Console.WriteLine("cannot read: " + command);
    }

    public void Wait(float seconds)
    {
        // Seconds round to whole frames: 1 gives 30, 0.5 gives 15 and 0.01 gives none; the loop
        // stops early once the game quits.
        for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0 && !Application.quit; frames--) Engine.Frame(FrameTime);
    }

    // What a UI button does: calls the public method of that name on the scene's scripts.
    void Click(string method)
    {
        // The first behaviour in object order that declares a public parameterless method of that
        // name gets the call; inherited methods are not matched, and later matches are not called.
        foreach (var behaviour in Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>())
        {
            var found = behaviour.GetType().GetMethod(method, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (found == null) continue;
            found.Invoke(behaviour, null);
            return;
        }
        Console.WriteLine("no button calls " + method);
    }

    /// <summary>
    /// Returns the first object with that name, active or not, or null when there is none.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public string Screen()
    {
        // The header holds the level name, the game time to one decimal, and "paused" while
        // timeScale is 0.
        var lines = new[] { $"[{Engine.level}] {Time.time:F1} s" + (Time.timeScale == 0 ? ", paused" : "") }.ToList();
        // Each active direct child of Canvas becomes one panel line that lists its shown
        // descendants.
        foreach (var panel in Find("Canvas").transform.children.Where(p => p.gameObject.activeInHierarchy))
        {
            var shown = string.Join(", ", Shown(panel));
            lines.Add("  " + panel.gameObject.name + (shown == "" ? "" : ": " + shown));
        }
        var bike = Find("Bike");
        // MainMenu has no Bike, so its screen ends after the panels.
        if (bike == null) return string.Join("\n", lines);
        var cameras = new[] { "PoliceCamera", "BikeCamera", "MainCamera" }.Where(c => Find(c).activeInHierarchy);
        lines.Add($"  camera {string.Join("/", cameras)}; bike x {bike.transform.position.x:F2} z {bike.transform.position.z:F1}, {bike.GetComponent<Animation>().playing ?? "still"}"
            + (Find("BrakeLight").activeInHierarchy ? ", brake light on" : "")
            + (Find("Light1").activeInHierarchy ? ", police lights on" : "")
            + (Find("IncCar").GetComponent<TextMesh>().color.a > 0 ? ", close call!" : ""));
        float z = bike.transform.position.z;
        // Lists active cars, buses and dollars lying between the bike and 120 units ahead of it,
        // nearest first; with the bike at z -45 that is z above -45 and below 75.
        var ahead = Engine.objects.Where(o => o.activeInHierarchy && o.tag is "Car" or "Bus" or "Dollar" && o.transform.position.z > z && o.transform.position.z < z + 120)
            .OrderBy(o => o.transform.position.z).Select(o => $"{o.name} x {o.transform.position.x:F1} z {o.transform.position.z:F0}");
        lines.Add("  ahead: " + string.Join("; ", ahead));
        return string.Join("\n", lines);
    }

    static System.Collections.Generic.IEnumerable<string> Shown(Transform panel)
    {
        // Walks active descendants depth first: a Text is shown with its words only while enabled,
        // an object without a Text by its name, and the children of a disabled Text are still
        // walked.
        foreach (var child in panel.children.Where(c => c.gameObject.activeInHierarchy))
        {
            var text = child.GetComponent<Text>();
            if (text != null && text.enabled) yield return $"{child.gameObject.name} \"{text.text}\"";
            else if (text == null) yield return child.gameObject.name;
            foreach (var shown in Shown(child)) yield return shown;
        }
    }
}
