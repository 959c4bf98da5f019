using UnityEngine;

/// <summary>
/// Lives across scenes from the title on. Carries the chosen level into PuzzleScene and builds its
/// board, holds the play state of the puzzle, ends a solved puzzle, and applies the volumes that
/// Options saves. Its AudioSource plays the music.
/// </summary>
public class GameController : MonoBehaviour
{
    public AudioClip clickSound;

    int iLevel = Puzzles.GetFirstPuzzle();
    float speed = 1;
    bool fPlaying = false;
    bool fStarted = false;          // play has started since the puzzle was loaded or rewound
    bool fRewindOnly = false;       // arrows changed after play started: no play until Rewind
    bool fWasPlaying = false;       // playing when SetPause(true) was last called

    void Awake()
    {
        Globals.controller = this;
        DontDestroyOnLoad(gameObject);
        audio.ignoreListenerVolume = true;
        ApplyVolumes();
    }

    void Start()
    {
        audio.Play();
    }

    void OnLevelWasLoaded()
    {
        ApplyVolumes();
        ResetPlay();
        Board board = (Board)FindObjectOfType(typeof(Board));
        if (board == null)
            return;

        // PuzzleScene
        Globals.board = board;
        board.CreateBoard(8, 8);
        if (Puzzles.IsTutorialPuzzle(iLevel))
        {
            GuiOKDlg dlg = (GuiOKDlg)FindObjectOfType(typeof(GuiOKDlg));
            dlg.strMessage = Puzzles.GetTutorialMessage(iLevel);
            dlg.fShow = true;
        }
    }

    void ApplyVolumes()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("Sound Volume", 0.7f);
        audio.volume = PlayerPrefs.GetFloat("Music Volume", 0.7f);
    }

    // The state of a fresh puzzle: not playing, time running for the arrows and the GUI.
    void ResetPlay()
    {
        fPlaying = false;
        fStarted = false;
        fRewindOnly = false;
        Time.timeScale = 1;
    }

    public void SetLevel(int i) { iLevel = i; }
    public int GetCurrentLevel() { return iLevel; }

    public bool IsPlaying() { return fPlaying; }
    public bool IsRewindable() { return fStarted; }
    public bool IsRewindOnly() { return fRewindOnly; }

    public void SetControlsRewindOnly()
    {
        if (fStarted)
            fRewindOnly = true;
    }

    /// <summary>
    /// Pauses or plays; returns whether the state changed. Pausing stops scaled time, so every
    /// piece stands still; play runs scaled time at the speed.
    /// </summary>
    public bool SetPause(bool fPause)
    {
        if (fPause)
            fWasPlaying = fPlaying;
        if (fPause != fPlaying || (!fPause && fRewindOnly))
            return false;

        fPlaying = !fPause;
        if (fPlaying)
            fStarted = true;
        Time.timeScale = fPlaying ? speed : 0;
        Globals.board.ChangedIsPlaying(fPlaying);
        return true;
    }

    public void SetSpeed(float val)
    {
        speed = val;
        if (fPlaying)
            Time.timeScale = speed;
    }

    public bool Rewind()
    {
        if (!fStarted)
            return false;
        Globals.board.ResetPuzzle(false);
        ResetPlay();
        return true;
    }

    public void DoClick()
    {
        audio.PlayOneShot(clickSound);
    }

    public void LevelWon()
    {
        Puzzles.SetIsSolved(iLevel, true);
        SetPause(true);

        string szMessage = Puzzles.AreAllPuzzlesSolved() ? "Congratulations, you have solved every puzzle!" : "Puzzle solved!";
        if (Puzzles.GetNextPuzzle(iLevel) >= 0)
        {
            GUIUtils.OKCancelDialog(szMessage + " Go on to the next puzzle?", "OK", "Main Menu",
                gameObject, "NextPuzzle", "ExitToMainMenu");
        }
        else
        {
            GUIUtils.OKCancelDialog(szMessage, "OK", "", gameObject, "ExitToMainMenu", null);
        }
    }

    // Messages of the solved dialog and of the exit dialog
    void NextPuzzle()
    {
        iLevel = Puzzles.GetNextPuzzle(iLevel);
        Application.LoadLevel("PuzzleScene");
    }

    void ExitToMainMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    // Rebuilds the puzzle as it first loaded, with every placed arrow back in its pool.
    void RestartPuzzle()
    {
        ResetPlay();
        Globals.board.CreateBoard(8, 8);
    }

    void ContinuePlaying()
    {
        if (fWasPlaying)
            SetPause(false);
    }
}
