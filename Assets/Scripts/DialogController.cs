using UnityEngine;

/// <summary>
/// Opens the puzzle screen's dialogs: an error with an OK button alone, and the exit dialog,
/// whose buttons the game controller answers.
/// </summary>
public class DialogController
{
    public static void ShowErrorDialog(string szMessage)
    {
        // An empty Cancel caption leaves OK as the only button; OK only closes the dialog.
        GUIUtils.OKCancelDialog(szMessage, "OK", "", null, null, null);
    }

    public static void ShowExitDialog()
    {
        DlgExitPuzzle dlg = (DlgExitPuzzle)Object.FindObjectOfType(typeof(DlgExitPuzzle));
        dlg.ExitDialogInit(Globals.controller.gameObject, "ExitToMainMenu", "RestartPuzzle", "ContinuePlaying");
    }
}
