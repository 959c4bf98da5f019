/*
 * Modal message box with one or two buttons. OKCancelDialogInit stores the texts, listener and
 * message names, measures the buttons, grows the window tall enough for the wrapped message, then
 * sets fShow. OnGUI draws the centered window while fShow holds, and DoWindow places the buttons
 * along the bottom and the message above them. OK sends the continue message; Cancel sends the
 * back message only when one was given.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DlgOKCancel : MonoBehaviour {
	const float dlgMinHeight = 100;
	public string strMessage;
	
	public GUISkin dlgSkin;
	public Vector2	dlgSize;
	public Vector2	dlgMargin;
	public Vector2	btnMargin;
	
	public bool fShow = false;
	
	Vector2 btnSizeOK;
	Vector2 btnSizeCancel;
	
	GameObject gobjListenerRef;
	
	string endLevelContinueMessage;
	string endLevelBackMessage;
	
	// Strings
	string szButtonOK = "OK";
	string szButtonCancel = "Cancel";
	
    //
	// Remembers the listener and the messages to send to it
	// for OK and Cancel, sizes the dialog and shows it.
	//
    public void OKCancelDialogInit(
		string strMessageIn,
		string szButtonOKIn,
		string szButtonCancelIn,
		GameObject gobjListener,
		string endLevelContinueMessageIn,
		string endLevelBackMessageIn)
	{
		szButtonOK = szButtonOKIn;
		szButtonCancel = szButtonCancelIn;
		
		gobjListenerRef = gobjListener;
		endLevelContinueMessage = endLevelContinueMessageIn;
		endLevelBackMessage		= endLevelBackMessageIn;
		
		// Button sizes are measured here, so the window layout depends on this call coming before
		// the dialog is drawn.
		btnSizeOK = dlgSkin.button.CalcSize(new GUIContent(szButtonOK));
		// An empty Cancel text means a single-button dialog; btnSizeCancel then keeps its earlier
		// value and is not drawn.
		if (szButtonCancel != "") {
			btnSizeCancel = dlgSkin.button.CalcSize(new GUIContent(szButtonCancel));
		}
		strMessage = strMessageIn;
		GUIContent contents = new GUIContent(strMessage);
		// The wrap width subtracts three horizontal margins; e.g. with width 300 and margin 10,
		// the text wraps at 270 pixels.
		float labelHeight =
			dlgSkin.label.CalcHeight(contents, dlgSize.x - 3 * dlgMargin.x);
		// Height is label plus three vertical margins plus the OK button, but never under 100.
		// With margin 10 and a 30-pixel button, a 40-pixel label gives 100 and an 80-pixel label
		// gives 140.
		dlgSize.y = Mathf.Max(
			dlgMinHeight,
			(labelHeight + 3 * dlgMargin.y + btnSizeOK.y)); 
		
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
		// With two buttons, OK is placed around a third of the width and Cancel around two thirds;
		// alone, OK goes at half. E.g. a width of 300 gives 100 and 200, or 150.
		int xc;
		if (szButtonCancel != "") {
			xc = (int)(dlgSize.x / 3);
		} else {
			xc = (int)(dlgSize.x / 2);
		}
		// Each button starts half its measured width left of its anchor and is widened and
		// heightened by btnMargin on each side.
		Rect btnOKRect = new Rect(
			xc - btnSizeOK.x / 2,
			dlgSize.y - btnSizeOK.y - btnMargin.y - dlgMargin.y,
			btnSizeOK.x + 2 * btnMargin.x,
			btnSizeOK.y + 2 * btnMargin.y);
		if (GUI.Button(btnOKRect, szButtonOK)) {
			fShow = false;
			if (gobjListenerRef) {
				gobjListenerRef.SendMessage(endLevelContinueMessage);
			}
		}
		
		if (szButtonCancel != "") {
			Rect btnCancelRect = new Rect(
				2 * xc - btnSizeCancel.x / 2,
				dlgSize.y - btnSizeCancel.y - btnMargin.y - dlgMargin.y,
				btnSizeCancel.x + 2 * btnMargin.x,
				btnSizeCancel.y + 2 * btnMargin.y);
			if (GUI.Button(btnCancelRect, szButtonCancel)) {
				fShow = false;
				// Cancel checks the message for null because the short GUIUtils.OKCancelDialog
				// overload passes null for it.
				if (gobjListenerRef != null && endLevelBackMessage != null) {
					gobjListenerRef.SendMessage(endLevelBackMessage);
				}
			}
		}

		// The label spans the window inset by dlgMargin; the height computed at init leaves room
		// below the wrapped text for the buttons.
		Rect labelRect = new Rect(
			dlgMargin.x,
			dlgMargin.y,
			dlgSize.x - 2 * dlgMargin.x,
			dlgSize.y - 2 * dlgMargin.y);
		GUI.Label(labelRect, strMessage);
	}
	
}
