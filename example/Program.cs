// The example host: stands in for the Unity scene (it creates and wires the objects) and for the
// player's keyboard and mouse, read as typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public static class Program
{
    /// <summary>
    /// Returned for an unknown word, a wrong word count, or a number that fails to parse.
    /// </summary>
    const string Usage = "usage: run N [AXIS] | click X Y";
    public static scriptController Head;
    public static setting_scene Menu;

    static void Main()
    {
        Load();
        // Runs until end of input; each typed line prints exactly one reply.
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
    }

    /// <summary>Loads the scene afresh.</summary>
    public static void Load()
    {
        // Every GameObject constructor adds itself to this list, so clearing it first makes a
        // reload drop the previous game's objects.
        PlayerLoop.Scene.Clear();
        var camera = Place(new GameObject("camera"), 0, 30, 18);
        camera.AddComponent<AudioSource>();

        var snake = Place(new GameObject("snake"), 0, .5f, 0);
        Head = snake.AddComponent<scriptController>();
        Head.speed = 10;
        Head.rotate = 5;
        Head.bones_distance = .5f;
        // Three tails at z -0.5, -1 and -1.5, spaced by bones_distance behind the head at 0.
        Head.Tails = Enumerable.Range(1, 3).Select(i => Place(new GameObject("tail"), 0, .5f, -.5f * i).transform).ToList();
        // Templates kept out of the scene, given the tags that Instantiate copies onto each clone.
        Head.bones = Prefab(new GameObject("bones") { tag = "snake" });
        Head.food = Prefab(new GameObject("food") { tag = "food" });
        Place(new GameObject("food") { tag = "food" }, 0, .5f, 5);
        Head.on_eat = new UnityEvent();
        Head.image = new Texture { name = "menu" };

        var menu = new GameObject("menu");
        Menu = menu.AddComponent<setting_scene>();
        Menu.snake = snake;
        Menu.camera = camera;
        Menu.arr_audio = Enumerable.Range(1, 5).Select(i => new AudioClip { name = "track " + i }).ToList();
        // Inactive objects are skipped by the player loop, so the menu's behaviour runs only once
        // it is switched on.
        menu.SetActive(false);
        Head.menu = menu;
    }

    static GameObject Place(GameObject g, float x, float y, float z)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    // A prefab is an asset, not a scene object.
    static GameObject Prefab(GameObject g)
    {
        PlayerLoop.Scene.Remove(g);
        return g;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one typed command and returns the line it prints.</summary>
    public static string Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing N makes w[1] throw IndexOutOfRangeException, and an empty line fails
            // already at w[0]; both end in Usage.
            if (w[0] == "run" && w.Length <= 3)
            {
                int frames = int.Parse(w[1]);
                // Set on every run, so steering from a previous command does not carry over when
                // AXIS is omitted.
                Input.Axes["Horizontal"] = w.Length == 3 ? F(w[2]) : 0;
                for (int i = 0; i < frames; i++) PlayerLoop.Frame();
            }
            else if (w[0] == "click" && w.Length == 3)
            {
                GUI.click = (F(w[1]), F(w[2]));
                PlayerLoop.Frame();
                // The click lasts one frame only.
                GUI.click = null;
            }
            else return Usage;
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException or OverflowException)
        {
            return Usage;
        }
        var food = PlayerLoop.Scene.Find(o => o.tag == "food");
        return $"head {Head.gameObject.transform.position} tails {Head.Tails.Count} food {food?.transform.position} gui: {string.Join(" | ", GUI.drawn).Replace('\n', ' ')}";
    }
}
