using UnityEngine;

/// <summary>
/// A checker blocks its square. Given two squares it stands on the first and, while the puzzle
/// plays, moves to the other one each interval of scaled time; a pawn on the square it moves onto
/// is lost.
/// </summary>
public class Checker : Piece
{
    // The moves fall just before the pawns reach the squares' centres, so that the pawn on the
    // square that a checker moves onto is the one about to reach it, and a pawn that reaches a
    // square just after its checker left passes.
    const float FIRST_MOVE = 0.9f;

    int xFirst, yFirst, xSecond, ySecond;
    int cMove = 0;
    float timePlayed = 0;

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

    void Update()
    {
        if ((xFirst == xSecond && yFirst == ySecond) || !Globals.controller.IsPlaying())
            return;

        timePlayed += Time.deltaTime;
        if (timePlayed < FIRST_MOVE + cMove * PawnLauncher.SLOT_INTERVAL)
            return;

        cMove++;
        if (cMove % 2 == 1)
            MoveTo(xSecond, ySecond);
        else
            MoveTo(xFirst, yFirst);

        foreach (Pawn pawn in All(typeof(Pawn)))
        {
            int xPawn, yPawn;
            Globals.board.XYFromPosition(pawn.transform.position, out xPawn, out yPawn);
            if (xPawn == x && yPawn == y)
                pawn.Lose();
        }
    }
}
