// The example: the host's part that Unity does for the game. It loads scene 0, runs frames of 0.02 s and
// reads commands from standard input, one a line, for the waits, clicks, keys and contacts of a player;
// `look` prints the screen to standard output. The player log goes to standard error.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // The loop stops at the end of standard input, where ReadLine gives null, or after a
        // command has made the game call Application.Quit, because quit is checked before each
        // read.
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
            Execute(line, Console.Out);
    }

    /// <summary>Registers the scenes in build order, once, and loads scene 0.</summary>
    public static void Start()
    {
        // Registering only while no scene is registered lets Start run again to return to scene 0
        // without appending the four scenes a second time.
        if (SceneManager.sceneCountInBuildSettings == 0)
            Scenes.Register();
        SceneManager.LoadScene(0);
    }

    public static void Execute(string line, TextWriter screen)
    {
        // Runs of spaces give no empty words, so a blank or all-space line has no words and ends
        // at the empty case with no output.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number;
        int argument;
        KeyCode key;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "":
                return;
            // Run plays seconds / 0.02 frames, rounded: "wait 1" plays 50 frames, "wait 0.005"
            // rounds 0.25 to none, and a negative time plays none.
            case "wait" when words.Length == 2 && Number(words[1], out number):
                PlayerLoop.Run(number);
                return;
            case "click" when words.Length == 3:
                Deliver(words[1], words[2], null, screen);
                return;
            case "click" when words.Length == 4 && int.TryParse(words[3], out argument):
                Deliver(words[1], words[2], argument, screen);
                return;
            // The key is held for exactly one frame, so GetKeyDown reports it during that frame's
            // updates, and it is released before the next command.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out key):
                Input.keys.Add(key);
                PlayerLoop.Frame();
                Input.keys.Remove(key);
                return;
            case "axis" when words.Length == 3 && Number(words[2], out number):
                Input.axes[words[1]] = number;
                return;
            // words[1] receives the message and words[2] is the other object, whose Collider goes
            // with it; for hit, the collider is wrapped in a Collision for OnCollisionEnter.
            case "enter" or "exit" or "hit" when words.Length == 3:
                GameObject other = Find(words[2], screen);
                if (other == null)
                    return;
                Collider collider = other.GetComponent<Collider>();
                if (words[0] == "hit")
                    Deliver(words[1], "OnCollisionEnter", new Collision(collider), screen);
                else
                    Deliver(words[1], words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider, screen);
                return;
            case "look" when words.Length == 1:
                Look(screen);
                return;
        }
        screen.WriteLine("unknown command: " + line);
    }

    private static bool Number(string word, out float number)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    private static GameObject Find(string name, TextWriter screen)
    {
        // Only active objects of the loaded scene are searched, so an inactive canvas, or an
        // object under an inactive level root, is reported as not found.
        GameObject found = GameObject.Find(name);
        if (found == null)
            screen.WriteLine("no active object named " + name);
        return found;
    }

    /// <summary>A click or a contact: the message goes to the object within one frame.</summary>
    private static void Deliver(string name, string method, object argument, TextWriter screen)
    {
        GameObject target = Find(name, screen);
        if (target == null)
            return;
        target.SendMessage(method, argument);
        // The frame after the message lets Update react to it and, at its end, carries out any
        // scene load that the handler asked for with Application.LoadLevel.
        PlayerLoop.Frame();
    }

    private static void Look(TextWriter screen)
    {
        // Each list follows the order in which the objects were made and leaves out inactive ones;
        // numbers are written invariantly, so a time scale of one half prints as 0.5.
        screen.WriteLine("scene: " + Application.loadedLevelName);
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
            screen.WriteLine("canvas: " + canvas.gameObject.name);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            screen.WriteLine("text " + text.gameObject.name + ": " + text.text);
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
            screen.WriteLine(FormattableString.Invariant($"slider {slider.gameObject.name}: {slider.value}"));
        screen.WriteLine(FormattableString.Invariant($"time scale: {Time.timeScale}"));
        foreach (CarController car in UnityEngine.Object.FindObjectsOfType<CarController>())
            screen.WriteLine(FormattableString.Invariant($"car: steering {car.steering}, acceleration {car.acceleration}"));
    }
}
