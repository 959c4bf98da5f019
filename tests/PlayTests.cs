/*
 * Plays levels end to end through Game: each test opens a level, lays arrows by clicking squares
 * and pressing turn keys, presses play, waits a set number of seconds and then reads the pawns and
 * the board's safe, lost and key counts. The waits are tuned to each level's timing, so a changed
 * pawn pace or launch spacing shifts what the asserts see.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests
{
    // Lays an arrow from the selected pool and turns it with an arrow key; a new arrow points right.
    static void Lay(int x, int y, string turn = null)
    {
        Game.Do("click " + Game.Square(x, y), "wait 0.3");
        // Without a turn key the arrow keeps its rightward heading.
        if (turn != null)
            Game.Do("key " + turn);
    }

    static void Play(float seconds)
    {
        Game.Do("click play", "wait " + seconds);
    }

    static List<Pawn> Pawns(PieceColor color)
    {
        // Built anew from the live pieces on each call, so it sees pawns launched or removed since
        // the last call.
        return Piece.All(typeof(Pawn)).ConvertAll(p => (Pawn)p).FindAll(p => p.color == color);
    }

    static void AssertCounts(string safe, string lost)
    {
        // These counts come back as text, so they are compared as strings, unlike the integer key
        // count.
        Assert.Equal(safe, Globals.board.GetSafeCount());
        Assert.Equal(lost, Globals.board.GetLostCount());
    }

    [Fact]
    public void Tutorial1ThePawnsWalkIntoTheGoalAndOKOpensTutorial2()
    {
        Game.Open(1);
        Play(13);
        AssertCounts("4", "0");
        Assert.Contains("Puzzle solved!", Game.Do("show"));
        Assert.True(Puzzles.IsSolved(1));
        Game.Do("click OK", "wait 0.1");
        Assert.Equal("Tutorial 2: Arrows", GameObject.Find("guiTitle").guiText.text);
    }

    [Fact]
    public void Tutorial2ThePawnsWalkOffTheBoardOrFollowTwoArrowsToTheGoal()
    {
        Game.Open(2);
        Play(14);
        AssertCounts("0", "4");

        // Rewind zeroes both counts; the arrow at (3,4) turns the pawns down and the one at (3,3),
        // left pointing right, sends them on to the goal.
        Game.Do("click rewind");
        AssertCounts("0", "0");
        Lay(3, 4, "SelectDown");
        Lay(3, 3);
        Game.Do("click rewind");
        Play(14);
        AssertCounts("4", "0");
    }

    [Fact]
    public void CheckersStopPawnsAndMovingOnesBlockSomeOfTheTime()
    {
        Game.Open(3);
        Play(9);
        AssertCounts("0", "4");

        // Tutorial 9: the black pawns reach (4, 3) when its checker is there, the white ones
        // reach (4, 5) when its checker is away.
        Game.Open(9);
        Play(6.5f);
        // At 6.5 s both black pawns are past column 4, at least one white pawn is still short of
        // it, and two pawns are lost.
        Assert.Equal(2, Pawns(PieceColor.Black).Count);
        Assert.All(Pawns(PieceColor.Black), p => Assert.True(p.x > 4));
        Assert.Contains(Pawns(PieceColor.White), p => p.x < 4);
        Assert.Equal("2", Globals.board.GetLostCount());
    }

    [Fact]
    public void Tutorial4TheLidKeepsThePawnsOutUntilBothKeysAreTaken()
    {
        Game.Open(4);
        Lay(1, 4, "SelectDown");
        Lay(1, 3);
        Play(14);
        Assert.Equal(1, Globals.board.GetKeyCount());
        AssertCounts("0", "4");

        Game.Open(4);
        // Each pair turns the pawns and then points them right again: down at (3,4) to (3,3), up
        // at (5,3) to (5,5), down at (7,5) to (7,3). That path takes both keys, so no key is left
        // and all four pawns are safe.
        Lay(3, 4, "SelectDown");
        Lay(3, 3);
        Lay(5, 3, "SelectUp");
        Lay(5, 5);
        Lay(7, 5, "SelectDown");
        Lay(7, 3);
        Play(18);
        Assert.Equal(0, Globals.board.GetKeyCount());
        AssertCounts("4", "0");
    }

    [Fact]
    public void Tutorial5PawnsFollowArrowsOfTheirColourAndPawnsThatMeetAreLost()
    {
        Game.Open(5);
        Play(5);
        AssertCounts("0", "2");

        Game.Open(5);
        // The Jump key between the pairs switches the selected pool, so these two arrows are white
        // and the next two black.
        Lay(1, 4, "SelectUp");                      // white
        Lay(6, 3, "SelectLeft");
        Game.Do("key Jump");
        Lay(6, 4, "SelectDown");                    // black
        Lay(1, 6);
        Play(4.5f);
        // Pawns ignore the other colour's arrows: a white pawn stands on the black arrow at (1,6),
        // and a black pawn is at (6,2), below the white arrow at (6,3).
        Assert.Contains(Pawns(PieceColor.White), p => p.x == 1 && p.y == 6);
        Assert.Contains(Pawns(PieceColor.Black), p => p.x == 6 && p.y == 2);
        Assert.Equal("0", Globals.board.GetLostCount());
    }

    [Fact]
    public void Tutorial6ADarkGoalTakesBlackPawnsOnlyAndALightOneWhitePawnsOnly()
    {
        Game.Open(6);
        Lay(2, 3, "SelectDown");                    // white, to the dark goal
        Lay(2, 2, "SelectLeft");
        Play(19);
        AssertCounts("0", "8");

        Game.Open(6);
        Lay(2, 3, "SelectUp");                      // white, to the light goal
        Lay(2, 4, "SelectLeft");
        Game.Do("key Jump");
        Lay(3, 3, "SelectDown");                    // black, to the dark goal
        Lay(3, 2, "SelectLeft");
        Play(19);
        AssertCounts("8", "0");
    }

    [Fact]
    public void Tutorial7And8ChessPiecesCaptureAndAreCaptured()
    {
        Game.Open(7);
        Play(3.5f);
        Assert.NotEqual("0", Globals.board.GetLostCount());
        Assert.Equal(27, GameObject.Find("King White").transform.position.z);   // on the pawns' row

        // beside the black king, away from the white one
        Game.Open(7);
        Lay(1, 4, "SelectUp");
        Lay(1, 6);
        Lay(7, 6, "SelectDown");
        Lay(7, 3);
        Play(22);
        AssertCounts("8", "0");

        // the white rook that goes for a pawn on the lower edge is taken by the black king
        Game.Open(8);
        Lay(7, 4, "SelectDown");
        Lay(7, 0, "SelectLeft");
        Lay(0, 0, "SelectUp");
        Lay(0, 3, "SelectLeft");
        Play(9);
        Assert.Null(GameObject.Find("Rook White"));
        Assert.Equal(new Vector3(27, 0, 21), GameObject.Find("King Black").transform.position);
        Game.Do("wait 13");
        AssertCounts("6", "0");
    }

    [Fact]
    public void PauseStopsThePawnsSpeedThreeTriplesTheirPaceAndRewindPutsAllBack()
    {
        Game.Open(1);
        Play(2);
        Game.Do("click pause");
        Vector3 pos = Pawns(PieceColor.White)[0].transform.position;
        Game.Do("wait 2");
        Assert.Equal(pos, Pawns(PieceColor.White)[0].transform.position);

        Game.Do("click rewind");
        Assert.Empty(Pawns(PieceColor.White));
        // Slider 0 sets the speed to 3. One second of play brings the first white pawn to x 15,
        // rounded to whole units, and two seconds launch all four white pawns, as six seconds at
        // normal pace do in the launcher test below.
        Game.Do("slider 0 3");
        Play(1);
        Assert.Equal(15, Pawns(PieceColor.White)[0].transform.position.x, 0);
        Game.Do("wait 1");
        Assert.Equal(4, Pawns(PieceColor.White).Count);

        Game.Open(4);
        Lay(3, 4, "SelectDown");
        Play(6);
        Assert.Equal(1, Globals.board.GetKeyCount());
        Game.Do("click rewind");
        AssertCounts("0", "0");
        Assert.Equal(2, Globals.board.GetKeyCount());
        Assert.Equal(2, Piece.All(typeof(Key)).Count);
    }

    [Fact]
    public void SolvingTheLastUnsolvedPuzzleSaysEveryPuzzleIsSolvedAndPickAPuzzleMarksIt()
    {
        // Levels 101 to 114 are 14 of the 15 puzzles, leaving level 100, which Play opens as
        // Puzzle 1; solving it brings the every-puzzle message and 15 solved marks.
        Game.Menu();
        for (int i = 101; i < 115; i++)
            Puzzles.SetIsSolved(i, true);
        Game.Do("click Play");
        Lay(1, 4, "SelectDown");
        Lay(1, 1);
        Lay(3, 1, "SelectUp");
        Lay(3, 6);
        Lay(5, 6, "SelectDown");
        Lay(5, 1);
        Lay(7, 1, "SelectUp");
        Lay(7, 4);
        Play(30);
        AssertCounts("5", "0");
        Assert.Contains("you have solved every puzzle", Game.Do("show"));
        Game.Do("click Main Menu", "click Pick A Level");
        Assert.Equal(15, GUI.LastFrame.FindAll(d => d.caption == "solved").Count);
    }

    [Fact]
    public void LaunchersSpaceTheirColoursAndStopAtTheirCount()
    {
        // Level 107 launches white first: one white and no black at 0.5 s, three white and two
        // black 4 s later.
        Game.Open(107);
        Play(0.5f);
        Assert.Single(Pawns(PieceColor.White));
        Assert.Empty(Pawns(PieceColor.Black));
        Game.Do("wait 4");
        Assert.Equal(3, Pawns(PieceColor.White).Count);
        Assert.Equal(2, Pawns(PieceColor.Black).Count);

        Game.Open(1);
        Play(6);
        Assert.Equal(4, Pawns(PieceColor.White).Count);
    }

    [Fact]
    public void ChessPiecesMoveByTheirKindsRulePastNoCheckerOrPiece()
    {
        Game.Open(100);
        // The piece at (2,7) is tested as a rook, then its kind is changed in place. As a rook it
        // is blocked by the checker at (2,2) and the rook at (6,7), and barred from the diagonal
        // step to (3,6).
        NPP rook = (NPP)Piece.At(typeof(NPP), 2, 7);
        Assert.True(rook.CanMoveTo(2, 3));
        Assert.False(rook.CanMoveTo(2, 1));         // the checker at (2, 2)
        Assert.True(rook.CanMoveTo(5, 7));
        Assert.False(rook.CanMoveTo(7, 7));         // the rook at (6, 7)
        Assert.False(rook.CanMoveTo(3, 6));
        rook.kind = PieceType.Bishop;
        Assert.True(rook.CanMoveTo(0, 5));
        Assert.False(rook.CanMoveTo(2, 5));
        rook.kind = PieceType.Queen;
        Assert.True(rook.CanMoveTo(0, 5) && rook.CanMoveTo(2, 3));
        // As a king it takes the one diagonal step to (3,6) but not the two squares to (2,5).
        rook.kind = PieceType.King;
        Assert.True(rook.CanMoveTo(3, 6));
        Assert.False(rook.CanMoveTo(2, 5));
    }
}
