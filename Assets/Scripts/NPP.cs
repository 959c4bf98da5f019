using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A chess piece of one colour. It captures a pawn of the other colour that reaches a square it
/// can move to by its kind's rule: a King one square any way, a Rook along its row or column, a
/// Bishop diagonally, a Queen either way; checkers and other chess pieces block the way.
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

    public bool CanMoveTo(int xTo, int yTo)
    {
        int dx = xTo - x;
        int dy = yTo - y;
        int cStep = Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dy));
        bool fStraight = (dx == 0 || dy == 0);
        bool fDiagonal = (Mathf.Abs(dx) == Mathf.Abs(dy));

        if (cStep == 0)
            return false;
        switch (kind)
        {
            case PieceType.King: return cStep == 1;
            case PieceType.Rook: if (!fStraight) return false; break;
            case PieceType.Bishop: if (!fDiagonal) return false; break;
            default: if (!fStraight && !fDiagonal) return false; break;
        }

        foreach (Vector2 pass in SquaresPassed(xTo, yTo))
        {
            if (At(typeof(Checker), (int)pass.x, (int)pass.y) != null || At(typeof(NPP), (int)pass.x, (int)pass.y) != null)
                return false;
        }
        return true;
    }

    // The squares between the piece and the target, in order from the piece
    List<Vector2> SquaresPassed(int xTo, int yTo)
    {
        int dx = xTo - x;
        int dy = yTo - y;
        int cStep = Mathf.Max(Mathf.Abs(dx), Mathf.Abs(dy));
        List<Vector2> squares = new List<Vector2>();

        for (int i = 1; i < cStep; i++)
            squares.Add(new Vector2(x + i * dx / cStep, y + i * dy / cStep));
        return squares;
    }

    /// <summary>
    /// A pawn of the colour reached the square: the first chess piece of the other colour that
    /// can move there goes to capture it. Returns whether the pawn is captured.
    /// </summary>
    public static bool CapturePawn(PieceColor colorPawn, int xPawn, int yPawn)
    {
        foreach (NPP npp in All(typeof(NPP)))
        {
            if (npp.color != colorPawn && npp.CanMoveTo(xPawn, yPawn))
                return npp.MoveToCapture(xPawn, yPawn);
        }
        return false;
    }

    // On its way the piece is itself captured by a piece of its other colour that can move to a
    // square it passes short of the pawn's; then the pawn is spared and the capturer stands there.
    bool MoveToCapture(int xTo, int yTo)
    {
        foreach (Vector2 pass in SquaresPassed(xTo, yTo))
        {
            int xPass = (int)pass.x;
            int yPass = (int)pass.y;
            foreach (NPP npp in All(typeof(NPP)))
            {
                if (npp.color != color && npp.CanMoveTo(xPass, yPass))
                {
                    Instantiate(Globals.board.prefabParticleBurstNPP, Globals.board.PosFromXY(xPass, yPass), Quaternion.identity);
                    Remove();
                    npp.MoveTo(xPass, yPass);
                    return false;
                }
            }
        }
        MoveTo(xTo, yTo);
        return true;
    }
}
