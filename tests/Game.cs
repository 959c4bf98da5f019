using UnityEngine;
using Xunit;

// The engine stand-in holds one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's own commands, on the scenes that the start builds.
/// </summary>
public static class Game
{
    public static string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output += Shell.Run(command);
        return output;
    }

    public static void Menu()
    {
        Shell.Start("Title");
        Do("key Jump");
    }

    // Opens a level as the puzzle picker does: the controller takes it, then PuzzleScene loads.
    public static void Open(int level)
    {
        Menu();
        Globals.controller.SetLevel(level);
        Application.LoadLevel("PuzzleScene");
        Do("wait 0.1");
        if (Puzzles.IsTutorialPuzzle(level))
            Do("click Click Here to Continue");
    }

    public static Drawn Control(string caption)
    {
        return GUI.LastFrame.FindLast(d => d.caption == caption);
    }

    // The screen point (y down) of a square's centre.
    public static string Square(int x, int y)
    {
        return (260 + 72 * x) + " " + (636 - 72 * y);
    }
}
