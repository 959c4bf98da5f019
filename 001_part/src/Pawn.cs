using UnityEngine;

/// <summary>
/// A pawn that a launcher sent onto the board.
/// </summary>
public class Pawn : Piece
{
    public PieceColor color;
    public Vector3 dir;
}
