using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A piece that stands on one square: launchers, pawns, keys, goals, checkers and chess pieces.
/// Squares off the board (-1 or sizeBoard) hold the launchers and the goals. Every piece carries
/// the tag resetsWithPuzzle, so ResetPuzzle clears them all.
/// </summary>
public class Piece : MonoBehaviour
{
    public int x;
    public int y;
    bool fRemoved = false;

    protected void MoveTo(int xIn, int yIn)
    {
        x = xIn;
        y = yIn;
        transform.position = Globals.board.PosFromXY(x, y);
    }

    // Takes the piece off the board at once; its object goes at the end of the frame.
    public void Remove()
    {
        fRemoved = true;
        Destroy(gameObject);
    }

    public static List<Piece> All(System.Type type)
    {
        List<Piece> list = new List<Piece>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("resetsWithPuzzle"))
        {
            Piece piece = (Piece)go.GetComponent(type);
            if (piece != null && !piece.fRemoved)
                list.Add(piece);
        }
        return list;
    }

    // The piece of the type on the square, or null.
    public static Piece At(System.Type type, int xAt, int yAt)
    {
        foreach (Piece piece in All(type))
        {
            if (piece.x == xAt && piece.y == yAt)
                return piece;
        }
        return null;
    }
}
