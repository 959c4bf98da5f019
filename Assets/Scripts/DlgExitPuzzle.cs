/*
 * Modal three-choice dialog for leaving a puzzle. A caller passes ExitDialogInit a listener object
 * and three message names, which sets fShow. While fShow holds, OnGUI draws a centered window each
 * frame, and DoWindow stacks Exit, Restart and Continue buttons. Any button hides the dialog first
 * and then sends its message to the listener by name through SendMessage.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DlgExitPuzzle : MonoBehaviour {
	const float dlgMinHeight = 100;
	public string strMessage;
	
	public GUISkin dlgSkin;
	public Vector2	dlgSize;
	public Vector2	dlgMargin;
		
	public bool fShow = false;
	
	GameObject gobjListenerRef;
	
	string exitMessage;
	string restartMessage;
	string cancelMessage;
	
	// Strings
	string szButtonExit = "Exit to Main Menu";
	string szButtonRestart = "Restart The Puzzle";
	string szButtonCancel = "Continue Playing";
	
    //
	// Remembers the listener and the messages to send to it
	// for each of the buttons, then shows the dialog.
	//
    public void ExitDialogInit(GameObject gobjListener,
							   string exitMessageIn,
							   string restartMessageIn,
							   string cancelMessageIn)
	{
	
		gobjListenerRef = gobjListener;
		exitMessage		= exitMessageIn;
		restartMessage	= restartMessageIn;
		cancelMessage	= cancelMessageIn;
		
		// Only the flag is set here; the window appears on the next OnGUI pass.
		fShow = true;
	}
	
	void OnGUI() {
		if (fShow) {
			GUI.skin = dlgSkin;
			Rect r = new Rect((Screen.width - dlgSize.x) / 2,
						 (Screen.height - dlgSize.y) / 2,
						 dlgSize.x,
						 dlgSize.y);
			GUI.Window(0,
					   r,
					   DoWindow,
					   "");
		}
	}

	void DoWindow(int windowID) {
		// The button column is inset by dlgMargin on every side; with dlgSize 300×200 and margin
		// 20×20 the area is 260×160, starting at (20,20).
		Rect sarea = new Rect(
				dlgMargin.x,
				dlgMargin.y,
				dlgSize.x - 2 * dlgMargin.x,
				dlgSize.y - 2 * dlgMargin.y);
		GUILayout.BeginArea(sarea);
		if (GUILayout.Button(szButtonExit, GUILayout.ExpandWidth(true))) {
			fShow = false;
			// A missing or destroyed listener just closes the dialog without sending anything.
			if (gobjListenerRef) {
				gobjListenerRef.SendMessage (exitMessage);
			}
		}
		// Flexible spaces spread the three buttons over the full height of the inset area.
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(szButtonRestart, GUILayout.ExpandWidth(true))) {
			fShow = false;
			if (gobjListenerRef) {
				gobjListenerRef.SendMessage (restartMessage);
			}
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(szButtonCancel, GUILayout.ExpandWidth(true))) {
			fShow = false;
			if (gobjListenerRef) {
				gobjListenerRef.SendMessage (cancelMessage);
			}
		}
		GUILayout.EndArea();
	}
}
