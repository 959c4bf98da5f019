/*
 * Drives level scenes through scripted input from Game and checks the arrow pools, the board's
 * squares and the controls that the last GUI frame recorded. Each test opens a level with
 * Game.Open, or goes through the menu, then hands Game.Do commands such as click, press, move,
 * release, key and wait. It reads the results back through Globals.board, Globals.controller and
 * the sounds in Engine.printed.
 */
using UnityEngine;
using Xunit;

public class ArrowTests
{
    /// <summary>
    /// Level 2 starts its green pool at five, so one laid arrow leaves four and an arrow sent back
    /// brings the count to five again.
    /// </summary>
    static int Count(Arrow.ArrowType type) { return Globals.board.GetArrowPool(type).GetCount(); }

    static Arrow At(int x, int y) { return Globals.board.GetArrowAtPos(x, y); }

    /// <summary>
    /// Find skips destroyed objects, so this turns false once the selector has been destroyed.
    /// </summary>
    static bool HasSelector() { return GameObject.Find("Selector") != null; }

    [Fact]
    public void AClickOnASquareLaysAnArrowThatLandsSelected()
    {
        Game.Open(2);
        Game.Do("click " + Game.Square(2, 4), "wait 0.3");
        Assert.Equal(4, Count(Arrow.ArrowType.green));
        Assert.Equal(Arrow.ArrowState.selected, At(2, 4).state);
        Assert.True(HasSelector());
        Assert.Contains("play place arrow", Engine.printed);
        // The green pool's button in the last frame's GUI record, at 10, 10 and 64 pixels square.
        Assert.Equal(new Rect(10, 10, 64, 64), Game.Control("green arrows").rect);
    }

    [Fact]
    public void TheSelectorAndTheArrowKeysTurnAnArrowAndSendItBack()
    {
        Game.Open(2);
        Game.Do("click 404 492", "wait 0.3", "click 404 459");     // square (2, 2), then its up arm
        Assert.Equal(Vector3.forward, At(2, 2).dir);
        Assert.False(HasSelector());

        Game.Do("click 404 492", "key SelectLeft");
        Assert.Equal(Vector3.left, At(2, 2).dir);
        // SelectDelete sends the selected arrow back, which empties square (2, 2) and returns the
        // green count to five.
        Game.Do("click 404 492", "key SelectDelete", "wait 0.3");
        Assert.Null(At(2, 2));
        Assert.Equal(5, Count(Arrow.ArrowType.green));

        Game.Do("click 404 492", "wait 0.3", "click 374 462", "wait 0.3");   // the pick-up corner
        Assert.Null(At(2, 2));
        Assert.Equal(5, Count(Arrow.ArrowType.green));
    }

    [Fact]
    public void APlacedArrowIsSelectedAgainDraggedOrDroppedOffTheBoard()
    {
        Game.Open(2);
        Game.Do("click " + Game.Square(1, 1), "wait 0.3", "click " + Game.Square(5, 5), "wait 0.3");
        Game.Do("click " + Game.Square(1, 1), "wait 0.3");
        // Clicking the arrow at (1, 1) a second time selects it, while the arrow at (5, 5) stays
        // placed.
        Assert.Equal(Arrow.ArrowState.selected, At(1, 1).state);
        Assert.Equal(Arrow.ArrowState.placed, At(5, 5).state);

        // Dragging from (1, 1) to (3, 1) moves the arrow there, and (21, 0, 9) is the world
        // position it ends at.
        Game.Do("press " + Game.Square(1, 1), "move " + Game.Square(3, 1), "release", "wait 0.3");
        Assert.Null(At(1, 1));
        Assert.Equal(new Vector3(21, 0, 9), At(3, 1).transform.position);

        // Pixel (100, 400) is off the board, so the arrow goes back to the pool; the count is four
        // because the arrow at (5, 5) is still out.
        Game.Do("press " + Game.Square(3, 1), "move 100 400", "release", "wait 0.3");
        Assert.Null(At(3, 1));
        Assert.Equal(4, Count(Arrow.ArrowType.green));
    }

    [Fact]
    public void AClickWithThePoolEmptyShakesItAndSoundsTheAlert()
    {
        Game.Open(2);
        // Five clicks along row 0 use up all five green arrows, so the click at (6, 6) finds the
        // pool empty.
        for (int x = 0; x < 5; x++)
            Game.Do("click " + Game.Square(x, 0));
        Game.Do("click " + Game.Square(6, 6));
        Assert.Null(At(6, 6));
        Assert.Contains("play alert", Engine.printed);
        // The shake must have started at the current time, compared to one decimal place.
        Assert.Equal(Time.time, Globals.board.ShakeSelectedPoolStart(), 1);
    }

    [Fact]
    public void APoolButtonOrTheSpaceBarSelectsTheOtherPool()
    {
        Game.Open(5);
        Assert.Equal((int)Arrow.ArrowType.white, Globals.board.GetSelectedArrowPool());
        // The black pool's button makes the next arrow black, then the Jump key switches back to
        // white for the second one.
        Game.Do("click black arrows off", "click " + Game.Square(3, 3));
        Assert.Equal(Arrow.ArrowType.black, At(3, 3).type);
        Game.Do("key Jump", "click " + Game.Square(4, 3));
        Assert.Equal(Arrow.ArrowType.white, At(4, 3).type);
    }

    [Fact]
    public void AClickOnADialogButtonLaysNoArrow()
    {
        // Reaching the level through the menu brings up its dialog, and the click on the dialog's
        // button must leave all five green arrows in the pool.
        Game.Menu();
        Globals.controller.SetLevel(2);
        Application.LoadLevel("PuzzleScene");
        Game.Do("wait 0.1", "click Click Here to Continue", "wait 0.3");
        Assert.Equal(5, Count(Arrow.ArrowType.green));
    }

    [Fact]
    public void ChangedArrowsStopPlayUntilRewindAndRestartEmptiesTheBoard()
    {
        Game.Open(2);
        // An arrow is laid, play and then pause are clicked, and a second arrow is laid while
        // paused, after which play is refused.
        Game.Do("click " + Game.Square(3, 4), "click play", "click pause", "click " + Game.Square(5, 4), "click play off");
        Assert.False(Globals.controller.IsPlaying());
        Assert.Contains("After changing the arrows", Game.Do("show"));
        // After OK and rewind, play starts and both laid arrows stay on their squares.
        Game.Do("click OK", "click rewind", "click play");
        Assert.True(Globals.controller.IsPlaying());
        Assert.NotNull(At(3, 4));
        Assert.NotNull(At(5, 4));

        // Restarting the puzzle takes every arrow off the board and refills the green pool to
        // five.
        Game.Do("click exit", "click Restart The Puzzle");
        Assert.Null(At(3, 4));
        Assert.Equal(5, Count(Arrow.ArrowType.green));
    }
}
