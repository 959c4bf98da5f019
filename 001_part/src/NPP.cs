using UnityEngine;

/// <summary>
/// A chess piece (king, queen, rook or bishop) of one colour on the board.
/// </summary>
public class NPP : Piece
{
    public PieceType kind;
    public PieceColor color;

    public void PlaceOnBoard(PieceType kindIn, PieceColor colorIn, int xIn, int yIn)
    {
        kind = kindIn;
        color = colorIn;
        MoveTo(xIn, yIn);
    }
}
