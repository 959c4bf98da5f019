using UnityEngine;

/// <summary>
/// A key on the board. A pawn that reaches its square takes it; a goal with a lid opens once no
/// key is left.
/// </summary>
public class Key : Piece
{
    public void PlaceOnBoard(int xIn, int yIn)
    {
        MoveTo(xIn, yIn);
    }
}
