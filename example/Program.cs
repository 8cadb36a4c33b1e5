// The Unity player's part: adds the game's scenes, loads MainMenu or the scene named, then runs
// each line of standard input ("[frames] [keys] [buttons]") and prints the scene after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Number parsing in the loop and the "0.0" formats in Print then use a dot for decimals on any
// machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
bool quit = false;
// Once the game calls Application.Quit, this flag stops both the frame loop and the reading of
// further input.
Application.quitting += () => quit = true;
Scenes.Add();
// LoadScene only marks the scene as pending; the Frame below builds it and runs its first Start
// and Update before the first print.
SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
Engine.Frame();
Print();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    // A line with no number runs one frame; with several numbers the last one wins, so "30 Space"
    // runs thirty frames with Space held.
    int frames = 1;
    var keys = new List<KeyCode>();
    var clicks = new List<Action>();
    string unknown = null;
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        // Numbers are tried first, so a word such as "32" counts frames and never reaches
        // Enum.TryParse, which would accept it as a key value.
        if (int.TryParse(word, out int count))
        {
            frames = count;
        }
        else if (Enum.TryParse(word, out KeyCode key))
        {
            keys.Add(key);
        }
        else if (Button(word) is Action click)
        {
            clicks.Add(click);
        }
        else
        {
            // Only the first unknown word is reported, and the whole line is dropped: no click,
            // key or frame runs and nothing is printed.
            unknown ??= word;
        }
    }
    if (unknown != null)
    {
        Console.WriteLine($"unknown word: {unknown} (a number of frames, a key or a button)");
        continue;
    }
    // Buttons were looked up among the behaviours live while parsing, and they fire before any
    // frame, so a scene they load is built in the first frame.
    clicks.ForEach(click => click());
    // Hold replaces the held set, so a line with no keys releases them all.
    Engine.Hold(keys.ToArray());
    for (int i = 0; i < frames && !quit; i++)
    {
        Engine.Frame();
    }
    Print();
}
if (quit)
{
    Console.WriteLine("Application.Quit: the game is closed");
}

// A button's onClick: a public method of an active behaviour, with no parameters.
static Action Button(string name)
{
    // The first live behaviour whose own class declares a public parameterless instance method of
    // that name wins; inherited methods are not matched.
    foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
    {
        MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        if (method != null)
        {
            return () => method.Invoke(behaviour, null);
        }
    }
    return null;
}

static void Print()
{
    // Lists each active object's name and world position to one decimal, followed by each live
    // TextMeshProUGUI's text in quotes.
    IEnumerable<string> shown = UnityEngine.Object.FindObjectsOfType<Transform>()
        .Select(t => $"{t.gameObject.name} ({t.position.x:0.0}, {t.position.y:0.0})")
        .Concat(UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => $"\"{t.text}\""));
    Console.WriteLine($"frame {Time.frameCount} {SceneManager.GetActiveScene().name}: {string.Join(", ", shown)}");
}
