using UnityEngine;

/// <summary>
/// A goal off the edge of the board. It takes the pawns of its colour, or of either colour when
/// its colour is None; a goal with a lid takes none while a key is left on the board.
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

    public bool Takes(PieceColor colorPawn)
    {
        return (color == PieceColor.None || color == colorPawn)
            && (!fLid || Globals.board.GetKeyCount() == 0);
    }
}
