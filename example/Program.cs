using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the game from standard input, one line a step: "Left|Right|Up|Down N" holds that direction
/// for N frames, "X", "Z", "Space", "1" or "4" presses that key for one frame, "wait N" runs N frames.
/// After each line it prints the scene index, the HUD and the player's position; any other line is
/// answered with "unknown line: " and the line.
/// </summary>
public static class Game
{
    private static readonly string[] Forms = { "Left", "Right", "Up", "Down", "X", "Z", "Space", "1", "4", "wait" };

    public static string Do(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Status();
        if (!Array.Exists(Forms, f => f == words[0]) || !int.TryParse(words.Length > 1 ? words[1] : "1", out int frames)) return "unknown line: " + line.Trim();
        string axis = words[0] == "Left" || words[0] == "Right" ? "Horizontal" : words[0] == "Up" || words[0] == "Down" ? "Vertical" : null;
        if (axis != null) Input.SetAxis(axis, words[0] == "Left" || words[0] == "Down" ? -1 : 1);
        else if (words[0] != "wait")
            Input.Press(words[0] == "1" ? KeyCode.Alpha1 : words[0] == "4" ? KeyCode.Alpha4 : Enum.Parse<KeyCode>(words[0]));
        for (int i = 0; i < frames; i++) Engine.Step();
        if (axis != null) Input.SetAxis(axis, 0);
        return Status();
    }

    public static string Status()
    {
        var status = "scene " + SceneManager.GetActiveScene().buildIndex;
        if (Dungeon.Player) status += " | " + string.Join(" | ", Array.ConvertAll(Dungeon.Hud, t => t.text)) + " | player " + Dungeon.Player.transform.position;
        return status;
    }

    static void Main()
    {
        Dungeon.Start();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(Do(line));
    }
}
