// Plays the engine's part: builds the scene and runs frames from typed lines ("player": the simpler walker).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// simple is set once by Start and read by Build on every load, so a reloaded scene gets the same
/// kind of walker.
/// </summary>
public static class Program
{
    static bool simple;
    /// <summary>
    /// Build reassigns body, phone, fps and computers on every LoadScene, so these always point at
    /// the current scene's objects.
    /// </summary>
    public static GameObject body, phone;
    public static fpsController fps;
    public static computer[] computers;

    public static void Main(string[] args)
    {
        // "player" may appear anywhere in the arguments, and each typed line then prints one
        // status line until input ends.
        Start(args.Contains("player"));
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    public static void Start(bool simplePlayer)
    {
        simple = simplePlayer;
        // The build must be registered first, since LoadScene looks it up by name and a missing
        // name throws KeyNotFoundException.
        SceneManager.Register("vault", Build);
        SceneManager.LoadScene("vault");
    }

    static void Build()
    {
        body = new GameObject("player");
        // fps is reset so that a simple build does not keep an earlier scene's controller, because
        // Run takes fps != null to mean the full controller is in use.
        fps = null;
        if (simple)
            body.AddComponent<player>();
        else
        {
            body.AddComponent<CharacterController>();
            fps = body.AddComponent<fpsController>();
            fps.view = Part(body, null, 1.6f);
            fps.offLight = new Material { name = "light off" };
            fps.phoneScreen = new Material { name = "screen off" };
            fps.winnerScreen = body.AddComponent<Canvas>();
            fps.hackerScreen = body.AddComponent<Canvas>();
            // Both canvases start hidden, and Run treats an enabled hackerScreen as an open
            // password prompt.
            fps.winnerScreen.enabled = fps.hackerScreen.enabled = false;
            fps.keyInput = body.AddComponent<InputField>();
            fps.enterPassword = body.AddComponent<Text>();
        }
        // computers[1] is the vault door, and Run reads its facing.
        computers = new[] { Computer("computer", "abcd", 0, 5), Computer("vault_door", "sesame", 6, 0) };
        Thing("gold", 12, 0);
        phone = Thing("phone", -5, 0);
        // Child order matters, because Run's Look(phone, 0) reads the light and Look(phone, 2)
        // reads the screen.
        foreach (var part in new[] { "light on", "phone", "screen on" }) Part(phone, part);
    }

    static GameObject Thing(string tag, float x, float z)
    {
        var thing = new GameObject(tag) { tag = tag };
        // Height 1.6 matches the view's height, so a level ray from the view can reach these
        // objects.
        thing.transform.localPosition = new Vector3(x, 1.6f, z);
        thing.AddComponent<Collider>();
        return thing;
    }

    static GameObject Part(GameObject whole, string material, float y = 0)
    {
        var part = new GameObject();
        part.transform.parent = whole.transform;
        part.transform.localPosition = new Vector3(0, y, 0);
        if (material != null) part.AddComponent<Renderer>().material = new Material { name = material };
        return part;
    }

    static computer Computer(string name, string password, float x, float z)
    {
        // Thing tags and names the object "computer", and the next line renames only the name, so
        // both computers share the tag.
        var script = Thing("computer", x, z).AddComponent<computer>();
        script.name = name;
        script.password = password;
        script.newScreen = new Material { name = "screen unlocked" };
        // This screen becomes child 0, which Run's status reads.
        Part(script.gameObject, "screen locked");
        return script;
    }

    // At the prompt, a line is what the input field hands on when Enter ends the edit.
    public static string Run(string line)
    {
        // While the prompt is open, the whole line is handed over as typed text and no frame runs.
        if (fps != null && fps.hackerScreen.enabled)
            fps.Keyboard(fps.keyInput.text = line);
        else
        {
            // Two spaces are appended so word[1] and word[2] always exist: "w" splits to
            // ["w","",""], frames parses as 0 and one frame runs, while "w 60" runs 60.
            var word = (line.Trim() + "  ").Split(' ');
            // One token serves both as a frame count and as the mouse x, and a failed parse leaves
            // 0.
            int.TryParse(word[1], out var frames);
            float.TryParse(word[1], out var x);
            float.TryParse(word[2], out var y);
            // Axes and held keys last only this line's frames, while pressed entries are cleared
            // by RunFrame after the first frame, so "escape 110" presses once and holds for 110
            // frames.
            Input.axes.Clear();
            Input.held.Clear();
            switch (word[0])
            {
                case "w": case "s": Input.axes["Vertical"] = word[0] == "w" ? 1 : -1; break;
                case "d": case "a": Input.axes["Horizontal"] = word[0] == "d" ? 1 : -1; break;
                // A mouse line always runs one frame, taking word[1] as x and word[2] as y.
                case "mouse": (Input.axes["Mouse X"], Input.axes["Mouse Y"], frames) = (x, y, 1); break;
                case "click": Input.pressed.Add("Fire1"); break;
                case "escape": Input.held.Add("escape"); Input.pressed.Add("escape"); break;
            }
            // An unknown word such as "wait 300" runs frames with no input, and 60 frames make one
            // second.
            for (int i = 0; i < Math.Max(frames, 1); i++)
                Engine.RunFrame(1f / 60);
        }
        var status = $"at {Show(body.transform.position)}";
        if (fps?.hackerScreen.enabled == true) status += $" | {fps.enterPassword.text}";
        foreach (var c in computers) status += $" | {c.name} {(c.solved ? "solved" : "locked")}, {Look(c.gameObject, 0)}";
        status += $" | vault_door faces {Show(computers[1].transform.forward)} | phone {Look(phone, 0)}, {Look(phone, 2)}";
        if (fps != null) status += $" | winner screen {(fps.winnerScreen.enabled ? "shown" : "hidden")}";
        return status + $" | cursor {Cursor.lockState}";
    }

    static string Look(GameObject thing, int child) => thing.transform.GetChild(child).GetComponent<Renderer>().material.name;

    static string Show(Vector3 v) => $"({v.X:0.0}, {v.Y:0.0}, {v.Z:0.0})";
}
