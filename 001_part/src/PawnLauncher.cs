using UnityEngine;

/// <summary>
/// Launches a level's pawns from its square, off the edge of the board, in its direction.
/// </summary>
public class PawnLauncher : Piece
{
    public GameObject prefabPawn;

    Vector3 dir;
    int cPawn;
    PieceColor color;               // of the pawns of the even slots
    PieceColor color2;              // of the pawns of the odd slots

    public void PlaceOnBoard(int xIn, int yIn, Vector3 direction, int cPawnIn, PieceColor colorIn, PieceColor colorIn2)
    {
        dir = direction;
        cPawn = cPawnIn;
        color = colorIn;
        color2 = colorIn2;
        MoveTo(xIn, yIn);
    }
}
