using UnityEngine;

/// <summary>
/// A checker blocks its square. Given two squares it stands on the first and moves between them
/// while the puzzle plays.
/// </summary>
public class Checker : Piece
{
    int xFirst, yFirst, xSecond, ySecond;

    public void PlaceOnBoard(int xIn, int yIn)
    {
        PlaceOnBoard(xIn, yIn, xIn, yIn);
    }

    public void PlaceOnBoard(int xIn, int yIn, int x2, int y2)
    {
        xFirst = xIn;
        yFirst = yIn;
        xSecond = x2;
        ySecond = y2;
        MoveTo(xIn, yIn);
    }
}
