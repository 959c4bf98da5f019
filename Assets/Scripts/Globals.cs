using UnityEngine;

/// <summary>
/// The game controller, kept across scenes, and the board of the loaded puzzle, for every script
/// to reach.
/// </summary>
public class Globals
{
    public static GameController controller;
    public static Board board;
}
