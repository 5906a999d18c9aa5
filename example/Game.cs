// The start, in Unity's place: loads SampleScene, runs the frames and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        Console.WriteLine(Load());
        // Runs until input ends or Application.isPlaying turns false, as the stub's
        // Application.Quit makes it; the screen for each command is printed, unknown-command
        // replies included.
        for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
    }

    public static string Load()
    {
        // The builder has to be registered before the frame runs. LoadScene only records the name,
        // and Engine.Frame then destroys the old scene, clears the timers, calls this builder and
        // starts the new scripts.
        SceneManager.builders["SampleScene"] = SampleScene.Build;
        SceneManager.LoadScene("SampleScene");
        Engine.Frame();
        return Screen();
    }

    public static string Run(string command)
    {
        var word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var single = word.Length == 1 ? word[0] : "";
        // A button command is one word, Type.Method. Any other input leaves the type unmatched or
        // gives a part count other than 2, so method stays null. GetMethod only finds public
        // instance methods declared on MenuControl or Leaderboard itself.
        var button = single.Split('.');
        var type = new[] { typeof(MenuControl), typeof(Leaderboard) }.FirstOrDefault(t => t.Name == button[0]);
        var method = button.Length == 2 ? type?.GetMethod(button[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
        if (single == "tap")
        {
            Input.touch = true;
            Engine.Frame();
        }
        else if (word.Length == 2 && word[0] == "key" && Enum.TryParse(word[1], out KeyCode key) && key != KeyCode.None)
        {
            Input.key = key;
            Engine.Frame();
        }
        else if (word.Length == 2 && word[0] == "wait" && double.TryParse(word[1], CultureInfo.InvariantCulture, out var seconds))
        {
            // Seconds become whole frames of 0.02 s, so wait 3.9 runs 195 frames; a wait of 0 or
            // less runs no frame but still returns the screen.
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Engine.Frame();
        }
        else if (single == "hit")
        {
            // The collision is reported before the frame, so OnCollisionEnter2D runs ahead of that
            // frame's Update; with no player, the frame still runs.
            if (Player.rb != null) Engine.Collide(Player.rb.gameObject);
            Engine.Frame();
        }
        else if (method != null)
        {
            // A UI button: the touch lands in one frame, its click calls the method, and a frame follows.
            Run("tap");
            // Looks at the first MonoBehaviour of every scene object, inactive ones included, and
            // calls the method on the first one of the button's type; First throws if there is
            // none.
            method.Invoke(Engine.scene.Select(g => g.GetComponent<MonoBehaviour>()).First(type.IsInstanceOfType), null);
            Engine.Frame();
        }
        else return "unknown command: " + command;
        return Screen();
    }

    // The active objects that a player sees, with their texts and positions, and whether the music plays.
    static string Screen() => string.Join(" | ", Engine.scene.Where(g => g.activeSelf && g.tag != "GameController").Select(g => g.name
        + (g.GetComponent<Text>() is Text t ? $" \"{t.text}\"" : "")
        + (g.GetComponent<BGScroll>() != null || g.GetComponent<Rigidbody2D>() != null ? " " + (Vector2)g.transform.position : "")
        + (g.GetComponent<AudioSource>() is AudioSource a ? (a.isPlaying ? " plays" : " paused") : "")));
}
