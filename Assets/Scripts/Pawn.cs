using UnityEngine;

/// <summary>
/// A pawn that a launcher sent out. It moves square by square at a steady pace of scaled time, so
/// pause and speed act on it, and meets the board's rules at each square's centre. Two pawns that
/// meet, on one square or head on between two, are both lost.
/// </summary>
public class Pawn : Piece
{
    const float MEET_DISTANCE = 3.0f;	// half a square: pawns nearer than that have met

    public PieceColor color;
    public Vector3 dir;
    float fraction = 0;				// of the way from square x, y to the next one
    bool fOut = false;				// safe in a goal, or lost

    public void Launch(int xIn, int yIn, Vector3 dirIn, PieceColor colorIn)
    {
        dir = dirIn;
        color = colorIn;
        MoveTo(xIn, yIn);
    }

    void Update()
    {
        if (fOut)
        {
            // a pawn that fell off the board goes once it is out of sight
            if (transform.position.y < -30)
                Destroy(gameObject);
            return;
        }

        fraction += Time.deltaTime / PawnLauncher.SLOT_INTERVAL;
        if (fraction >= 1)
        {
            fraction -= 1;
            MoveTo(x + (int)dir.x, y + (int)dir.z);
            ReachSquare();
            if (fOut)
                return;
        }
        transform.position = Globals.board.PosFromXY(x, y) + dir * (Globals.board.UNITS_PER_SQUARE * fraction);

        foreach (Pawn other in All(typeof(Pawn)))
        {
            if (other != this && !other.fOut && Vector3.Distance(other.transform.position, transform.position) < MEET_DISTANCE)
            {
                other.Lose();
                Lose();
                return;
            }
        }
    }

    void ReachSquare()
    {
        Board board = Globals.board;
        if (board.IsOffTheBoard(x, y))
        {
            Goal goal = (Goal)At(typeof(Goal), x, y);
            if (goal != null && goal.Takes(color))
            {
                fOut = true;
                Remove();
                board.IncrementSafePawn();
            }
            else
            {
                // falls off the edge, as PawnPhysics lets a body fall
                fOut = true;
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
                board.DecrementPawn();
            }
            return;
        }

        if (At(typeof(Checker), x, y) != null || At(typeof(NPP), x, y) != null)
        {
            Lose();
            return;
        }

        Key key = (Key)At(typeof(Key), x, y);
        if (key != null)
        {
            key.Remove();
            board.DecrementKey();
        }

        // green arrows turn every pawn, white and black ones the pawns of their colour
        Arrow arrow = board.GetArrowAtPos(x, y);
        if (arrow != null && (arrow.type == Arrow.ArrowType.green
            || (arrow.type == Arrow.ArrowType.white && color == PieceColor.White)
            || (arrow.type == Arrow.ArrowType.black && color == PieceColor.Black)))
        {
            dir = arrow.dir;
        }

        if (NPP.CapturePawn(color, x, y))
            Lose();
    }

    public void Lose()
    {
        if (fOut)
            return;
        fOut = true;
        Remove();
        Globals.board.DecrementPawn();
    }
}
