/*
 * Checks the title, the main menu's screens and the in-puzzle controls by clicking, pressing keys
 * and moving sliders through Game. It then reads the last drawn GUI frame, the shown text, the
 * engine's printed lines and quit flag, PlayerPrefs and the controller's state. Most tests begin
 * with Game.Menu, which restarts the title and skips it with Jump.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleGoesOnAfterItsTimeoutOrAtOnceOnAKeyOrAClick()
    {
        Shell.Start("Title");
        // The title moves on between 2.5 and 3.5 s: no Play button at 2.5 s, one a second later.
        Game.Do("wait 2.5");
        Assert.Null(Game.Control("Play"));
        Game.Do("wait 1");
        Assert.NotNull(Game.Control("Play"));

        Shell.Start("Title");
        Game.Do("key Jump");
        Assert.NotNull(Game.Control("Play"));
        Shell.Start("Title");
        // A click anywhere, here at 500 500, skips the title as the Jump key does.
        Game.Do("click 500 500");
        Assert.NotNull(Game.Control("Play"));
    }

    [Theory]
    [InlineData("Play", "GUIText guiTitle: Puzzle 1: Take The Long Way Home")]
    [InlineData("Tutorial", "GUIText guiTitle: Tutorial 1: Goals")]
    [InlineData("Pick A Level", "Window \"Pick a Puzzle\"")]
    [InlineData("Options", "Button \"Mark All Unsolved\"")]
    [InlineData("Credits", "Designed and programmed by")]
    public void MainMenuOpensEachScreen(string button, string shown)
    {
        Game.Menu();
        // Show runs in the same Do as the click, so the returned text holds the screen the button
        // opened.
        Assert.Contains(shown, Game.Do("click " + button, "show"));
    }

    [Fact]
    public void QuitEndsTheRunAndTheFooterLinkAsksFirst()
    {
        Game.Menu();
        // Cancel in the confirm prints no line starting with open; OK prints the open line for the
        // link.
        Game.Do("click www.puzzlemaker.example", "click Cancel");
        Assert.DoesNotContain(Engine.printed, l => l.StartsWith("open"));
        Game.Do("click www.puzzlemaker.example", "click OK");
        Assert.Contains("open http://www.puzzlemaker.example/", Engine.printed);
        Game.Do("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PickAPuzzleListsThePuzzlesWithTheirMarksAndOpensOne()
    {
        Game.Menu();
        Puzzles.SetIsSolved(103, true);
        string shown = Game.Do("click Pick A Level", "show");
        // Fifteen puzzle buttons: one marked solved, for level 103, and fourteen unsolved. Puzzle
        // 4 opens as level 103, so Puzzle n is level 99 + n.
        Assert.Equal(15, System.Text.RegularExpressions.Regex.Matches(shown, "Button \"Puzzle ").Count);
        Assert.Single(GUI.LastFrame, d => d.caption == "solved");
        Assert.Equal(14, GUI.LastFrame.FindAll(d => d.caption == "unsolved").Count);
        Assert.Contains("Puzzle 4: Opening Time", Game.Do("click Puzzle 4: Opening Time", "show"));
        Assert.Equal(103, Globals.controller.GetCurrentLevel());

        Game.Menu();
        Game.Do("click Pick A Level", "click Back to Main Menu");
        Assert.NotNull(Game.Control("Play"));
    }

    [Fact]
    public void OptionsSaveTheSlidersPlayTheTestSoundAndMarkAllUnsolved()
    {
        Game.Menu();
        // Slider 0 is the volume AudioListener takes and slider 1 the music volume saved in
        // PlayerPrefs; moving them prints the test-sound line, and both values outlast leaving and
        // reopening Options.
        Game.Do("click Options", "slider 0 0.3", "slider 1 0.4");
        Assert.Contains("play test sound", Engine.printed);
        Game.Do("click Back to Main Menu", "click Options");
        Assert.Contains("= 0.3", Game.Do("show"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Music Volume", 0));
        Game.Do("click Back to Main Menu");
        Assert.Equal(0.3f, AudioListener.volume);

        Puzzles.SetIsSolved(100, true);
        // Mark All Unsolved asks first: Cancel keeps puzzle 100 solved, OK clears it.
        Game.Do("click Options", "click Mark All Unsolved", "click Cancel");
        Assert.True(Puzzles.IsSolved(100));
        Game.Do("click Mark All Unsolved", "click OK");
        Assert.False(Puzzles.IsSolved(100));
    }

    [Fact]
    public void CreditsGoBack()
    {
        Game.Menu();
        Game.Do("click Credits", "click Back to Main Menu");
        Assert.NotNull(Game.Control("Play"));
    }

    [Fact]
    public void APuzzleOpensWithItsPiecesAndPoolsAndATutorialWithItsMessage()
    {
        Game.Menu();
        string shown = Game.Do("click Play", "show");
        // Play opens Puzzle 1 with its launcher, goal, black rook and checker at world positions,
        // a green-arrow pool button and a label of 9.
        Assert.Contains("object Pawn Launcher (-3.0, 0.0, 27.0)", shown);
        Assert.Contains("object Goal (51.0, 0.0, 27.0)", shown);
        Assert.Contains("object Rook Black (15.0, 0.0, 45.0)", shown);
        Assert.Contains("object Checker (27.0, 0.0, 33.0)", shown);
        Assert.Contains("Button \"green arrows\"", shown);
        Assert.Contains("Label \"9\"", shown);

        Game.Open(4);
        Assert.Contains("object Key (21.0, 0.0, 21.0)", Game.Do("show"));

        Game.Menu();
        // The tutorial opens with its mission message, and Click Here to Continue removes the
        // Welcome text.
        Assert.Contains("Your mission is to get the pawns into their wooden box.", Game.Do("click Tutorial", "show"));
        Assert.DoesNotContain("Welcome", Game.Do("click Click Here to Continue", "show"));
    }

    [Fact]
    public void PlayPauseRewindSpeedAndTheExitDialog()
    {
        Game.Open(1);
        Assert.NotNull(Game.Control("rewind off"));
        // In a puzzle, slider 0 sets the play speed: play gives timeScale 3 and pause 0, and
        // rewind brings back the rewind-off control and the play button.
        Game.Do("slider 0 3", "click play");
        Assert.True(Globals.controller.IsPlaying());
        Assert.Equal(3, Time.timeScale);
        Game.Do("click pause");
        Assert.Equal(0, Time.timeScale);
        Game.Do("click rewind");
        Assert.NotNull(Game.Control("rewind off"));
        Assert.NotNull(Game.Control("play"));

        // The exit dialog stops play; Continue Playing resumes it, Restart returns to the rewound
        // state and Exit goes back to the menu.
        Game.Do("click play", "click exit");
        Assert.False(Globals.controller.IsPlaying());
        Game.Do("click Continue Playing");
        Assert.True(Globals.controller.IsPlaying());
        Game.Do("click exit", "click Restart The Puzzle");
        Assert.NotNull(Game.Control("rewind off"));
        Game.Do("click exit", "click Exit to Main Menu");
        Assert.NotNull(Game.Control("Play"));
    }

    [Fact]
    public void TheScriptsThatNoSceneHoldsRunAsOnTheEngine()
    {
        Shell.Start("Extras");
        // The Extras scene runs a physics body: at 0.5 s it is between x 3 and 5 at height 0, and
        // by 2 s it has fallen below -1.
        Game.Do("wait 0.5");
        Transform body = GameObject.Find("Physics Pawn").transform;
        Assert.InRange(body.position.x, 3, 5);
        Assert.Equal(0, body.position.y);
        Game.Do("wait 1.5");
        Assert.True(body.position.y < -1);
        Assert.Equal(12, GameObject.Find("Test Moves").transform.position.x, 3);

        Assert.NotNull(Game.Control("Jane Example"));
        Assert.NotNull(Game.Control("LABELS ARE ON"));
        // Toggle Labels hides the LABELS ARE ON text, and a second click shows it again.
        Game.Do("click Toggle Labels");
        Assert.Null(Game.Control("LABELS ARE ON"));
        Game.Do("click Toggle Labels");
        Assert.NotNull(Game.Control("LABELS ARE ON"));
    }
}
