// The host's part, which Unity plays in a real build: it loads the scene, calls Start, runs the physics steps and
// delivers the buttons read from standard input, printing after each line what the screen shows.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// Builds the scene's objects, wires one into each public field of the script and calls Start, as Unity does.
    /// </summary>
    public static script LoadScene() {
        // The script sits on its own GameObject, apart from the holders made below for its fields.
        script game = new GameObject().AddComponent<script>();
        // GetFields with no arguments returns only public fields, so the script's other state
        // keeps its own initial values.
        foreach (FieldInfo field in typeof(script).GetFields()) {
            GameObject holder = new GameObject();
            // Text and Camera fields get that component on a new holder; every other public field
            // gets the holder itself, so these three types are all the script's public fields may
            // have.
            if (field.FieldType == typeof(Text)) {
                field.SetValue(game, holder.AddComponent<Text>());
            } else if (field.FieldType == typeof(Camera)) {
                field.SetValue(game, holder.AddComponent<Camera>());
            } else {
                field.SetValue(game, holder);
            }
        }
        // The starlight object gets a Renderer so that a GetComponent<Renderer>() lookup on it
        // finds one.
        game.starlight.AddComponent<Renderer>();
        // The arrow starts at 270 degrees about z, the heading each new run is checked against.
        game.arrow.transform.eulerAngles = new Vector3(0, 0, 270);
        // The labels are named before Start so that Show and the bold marking print a word for
        // each difficulty.
        game.easytext.text = "Easy";
        game.mediumtext.text = "Medium";
        game.hardtext.text = "Hard";
        game.veryhardtext.text = "Very hard";
        // Start runs last, once every field holds its object.
        Call(game, "Start");
        return game;
    }

    /// <summary>One physics step.</summary>
    public static void Step(script game) {
        Call(game, "FixedUpdate");
    }

    private static void Call(script game, string name) {
        // Only non-public instance methods are looked up; if no such method has this name,
        // GetMethod gives null and calling Invoke on it throws.
        typeof(script).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, null);
    }

    public static void Main(string[] args) {
        // Two arguments give the screen's width and height in pixels, which must be set before
        // LoadScene because the camera and panel sizes are worked out from them; any other number
        // of arguments keeps 1920 by 1080.
        if (args.Length == 2) {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        script game = LoadScene();
        Console.WriteLine(Show(game));
        string line;
        // Reading stops at the end of input, where ReadLine returns null.
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            // DeclaredOnly keeps inherited public members from being called as buttons.
            MethodInfo button = typeof(script).GetMethod(line, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // A number is tried first, so "10" runs ten steps, while "0" or a negative count runs
            // none and just prints the state again.
            if (int.TryParse(line, out int steps)) {
                for (int i = 0; i < steps; i++) {
                    Step(game);
                }
            } else if (button != null) {
                button.Invoke(game, null);
            } else {
                // An unknown line changes nothing, but the state below is still printed.
                Console.WriteLine("error: \"" + line + "\" is neither a number of steps nor a button");
            }
            Console.WriteLine(Show(game));
        }
    }

    private static string Show(script game) {
        string shown = "";
        // Only active panels are named; at launch this gives "shown: menu".
        foreach ((string name, GameObject panel) in new[] { ("menu", game.menu), ("youlosepanel", game.youlosepanel), ("mobilepanel", game.mobilepanel), ("magi", game.magi) }) {
            shown += panel.activeSelf ? " " + name : "";
        }
        return "shown:" + shown
            + " | camera " + Number(game.maincamera.orthographicSize)
            + " | scale menu " + Number(game.menu.transform.localScale.y) + " lose " + Number(game.youlosepanel.transform.localScale.y)
            + " | score \"" + game.scoretext.text + "\""
            + " | lose \"" + game.youlosescore.text + "\" \"" + game.highscore.text + "\""
            + " |" + Label(game.easytext, game.easyhs) + Label(game.mediumtext, game.mediumhs)
            + Label(game.hardtext, game.hardhs) + Label(game.veryhardtext, game.veryhardhs)
            + " | star " + Place(game.star) + " | arrow " + Number(game.arrow.transform.eulerAngles.z)
            + " | grid " + Place(game.grid) + " | label " + Place(game.highscore.gameObject);
    }

    private static string Label(Text label, Text highscore) {
        // The chosen difficulty is wrapped in asterisks, as in "*Easy*" on a first launch.
        string name = label.fontStyle == FontStyle.Bold ? "*" + label.text + "*" : label.text;
        return " " + name + " \"" + highscore.text + "\"";
    }

    private static string Place(GameObject thing) {
        // Only x and y are printed; z is dropped.
        return Number(thing.transform.position.x) + "," + Number(thing.transform.position.y);
    }

    /// <summary>
    /// The value is rounded to three places, and "0.###" drops trailing zeros, so 4.30 prints as
    /// "4.3" and 5 as "5"; the invariant culture always gives a dot as the decimal mark.
    /// </summary>
    private static string Number(float value) {
        // Adding 0 turns a negative zero, such as the grid's y before any turn, into a plain 0.
        return (MathF.Round(value, 3) + 0f).ToString("0.###", CultureInfo.InvariantCulture);
    }
}
