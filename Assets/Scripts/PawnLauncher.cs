using UnityEngine;

/// <summary>
/// Launches a level's pawns from its square, off the edge of the board, in its direction, one
/// slot a fixed interval of scaled time while the puzzle plays. Slot k launches a pawn of the
/// first colour when k is even and of the second when k is odd; a slot of colour None launches
/// nothing, so (White, None) spaces the pawns out and (None, Black) starts one slot late.
/// </summary>
public class PawnLauncher : Piece
{
    public const float SLOT_INTERVAL = 1.0f;	// seconds of scaled time, the time a pawn takes a square

    public GameObject prefabPawn;

    Vector3 dir;
    int cPawn;
    PieceColor color;               // of the pawns of the even slots
    PieceColor color2;              // of the pawns of the odd slots
    int cLaunched = 0;
    int iSlot = 0;
    float timePlayed = 0;

    public void PlaceOnBoard(int xIn, int yIn, Vector3 direction, int cPawnIn, PieceColor colorIn, PieceColor colorIn2)
    {
        dir = direction;
        cPawn = cPawnIn;
        color = colorIn;
        color2 = colorIn2;
        MoveTo(xIn, yIn);
    }

    void Update()
    {
        if (cLaunched >= cPawn || !Globals.controller.IsPlaying())
            return;

        timePlayed += Time.deltaTime;
        if (timePlayed < iSlot * SLOT_INTERVAL)
            return;

        PieceColor colorSlot = (iSlot % 2 == 0) ? color : color2;
        iSlot++;
        if (colorSlot != PieceColor.None)
        {
            GameObject goPawn = (GameObject)Instantiate(prefabPawn);
            goPawn.name = colorSlot + " Pawn";
            Pawn pawn = (Pawn)goPawn.GetComponent(typeof(Pawn));
            pawn.Launch(x, y, dir, colorSlot);
            cLaunched++;
        }
    }
}
