/*
 * Builds a two-room house in code, then drives it from standard input. Each line sets axes or
 * presses buttons, runs fixed 1/60 s frames through Engine.Step and prints one status line.
 * BuildLevel must run before Play, and axis values set by one line stay in the static Input.axes
 * for the next.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: it builds the level that a scene would hold and plays frames from typed input.
public static class Program
{
    public static void Main()
    {
        var player = BuildLevel();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Play(player, line));
        }
    }

    // Each script's fields are set before its Awake, as a scene does: the roots are built inactive.
    public static PlayerController BuildLevel()
    {
        // Loading the scene clears every GameObject left from an earlier call, so tests can
        // rebuild the level from scratch.
        SceneManager.LoadScene("House");
        var hall = Make("Hall", null, Vector3.zero);
        var kitchen = Make("Kitchen", null, new Vector3(0, 0, 20));
        // The rooms are still inactive, so these fields are set before the Room scripts wake at
        // SetActive(true) below.
        hall.AddComponent<Room>().startRoom = true;
        kitchen.AddComponent<Room>().speedMul = .5f;
        Trigger("Intro", hall, new Vector3(0, 0, 2), 0).AddComponent<IntroTrigger>();
        Trigger("ToKitchen", hall, new Vector3(0, 0, 6), 180).AddComponent<Door>().destination = "Kitchen,ToHall";
        Trigger("Locked", hall, new Vector3(-3, 0, 0), 90).AddComponent<Door>().locked = true;
        Trigger("ToHall", kitchen, Vector3.zero, 90).AddComponent<Door>().destination = "Hall,ToKitchen";
        Trigger("Rake", kitchen, new Vector3(3, 0, 0), 0).AddComponent<Rake>().clip = new AudioClip { name = "rake" };
        hall.SetActive(true);
        kitchen.SetActive(true);

        var body = Make("Player", null, Vector3.up * 1.6f);
        body.AddComponent<Rigidbody>();
        // The body's sphere sits at height 0.8 and trigger spheres sit at floor level, each of
        // radius 0.5, so they touch only within 0.6 horizontally (0.8² + 0.6² = 1²).
        body.AddComponent<CapsuleCollider>().center = Vector3.up * -.8f;
        body.AddComponent<AudioSource>().clip = new AudioClip { name = "home" };
        var player = body.AddComponent<PlayerController>();
        player.camera = Make("Camera", body, Vector3.zero).AddComponent<Camera>();
        player.toolQuad = Make("ToolQuad", body, Vector3.zero);
        player.toolQuad.AddComponent<Renderer>();
        player.textLabel = new GameObject("Label").AddComponent<Text>();
        player.genericMessages = new[] { "Not now.", "Nothing here.", "Quiet." };
        player.doorClip = new AudioClip { name = "door" };
        body.SetActive(true);
        return player;
    }

    static GameObject Make(string name, GameObject parent, Vector3 position)
    {
        var g = new GameObject(name);
        // Roots start inactive, so nothing under them wakes until BuildLevel activates them;
        // children start active and follow their root.
        g.SetActive(parent != null);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        return g;
    }

    static GameObject Trigger(string name, GameObject room, Vector3 position, float turn)
    {
        var g = Make(name, room, position);
        g.transform.localRotation = Quaternion.Euler(0, turn, 0);
        g.AddComponent<CapsuleCollider>();
        return g;
    }

    // A line: Axis=value holds that axis from then on, a whole number N plays N frames (else one),
    // and any other word is a button pressed in the line's first frame.
    public static string Play(PlayerController player, string line)
    {
        int frames = 1;
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var axis = word.Split('=');
            // A bare number sets the frame count, and the last one wins; an empty line plays one
            // frame.
            if (axis.Length == 2)
                Input.axes[axis[0]] = float.Parse(axis[1]);
            else if (int.TryParse(word, out int n))
                frames = n;
            else
                Input.pressed.Add(word);
        }
        // Pressed buttons are cleared after each step, so only the first frame sees them; 60
        // frames add one second to Time.time.
        for (int i = 0; i < frames; i++)
            Engine.Step(1 / 60f);
        return $"room={Room.current.name} pos={player.transform.position} tool={player.GetTool()} shown={player.toolQuad.activeSelf}" +
            $" text=\"{player.textLabel.text}\" scene={SceneManager.GetActiveScene().name} over={PlayerController.gameOverType}";
    }
}
