using UnityEngine;

/// <summary>
/// A goal off the edge of the board. A goal of colour None takes pawns of either colour; a goal
/// with a lid takes none while a key is left on the board.
/// </summary>
public class Goal : Piece
{
    public PieceColor color;
    public bool fLid;

    public void PlaceOnBoard(int xIn, int yIn, PieceColor colorIn, bool fLidIn)
    {
        color = colorIn;
        fLid = fLidIn;
        MoveTo(xIn, yIn);
    }
}
