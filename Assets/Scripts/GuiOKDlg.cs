/*
 * Shows a message window in the middle of the screen with one button, and the button destroys this
 * game object. Start measures the button and the message with the skin, then grows the dialog
 * height to fit them. This happens only if a skin is assigned. OnGUI draws the window only while
 * fShow is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiOKDlg : MonoBehaviour {

    // Public
    public string strMessage;
    public GUISkin dlgSkin;
    public Vector2 dlgSize;
    public Vector2 dlgMinSize;
    public Vector2 dlgMargin;
    public Vector2 btnMargin;
    public bool fShow;

    // Private
    private Vector2 btnSizeOK;
    private GUIContent contents;
    private static string szButton = "Click Here to Continue";

    // Use this for initialization
    void Start () {
        if (dlgSkin) {
            btnSizeOK = dlgSkin.button.CalcSize(new GUIContent(szButton));
            contents = new GUIContent(strMessage);
            float heightMsg = dlgSkin.label.CalcHeight(contents, dlgSize.x - 3.0f * dlgMargin.x);
            // The height is the larger of dlgMinSize.y and the wrapped message height plus three
            // vertical margins plus the button height; the width stays as dlgSize.x.
            dlgSize.y = Mathf.Max(dlgMinSize.y, heightMsg + 3.0f * dlgMargin.y + btnSizeOK.y);
        }
    }

    void OnGUI() {
        GUI.skin = dlgSkin;
  
        if (fShow) {
            Rect r = new Rect(0.5f*(Screen.width - dlgSize.x), 0.5f*(Screen.height - dlgSize.y), dlgSize.x, dlgSize.y);
            // DoWindow is the window callback, so its rectangles are relative to the window's
            // top-left corner.
            GUI.Window(0, r, DoWindow, "");
       
        }
    }

    void DoWindow(int windowID) {

        // For example, a dialog 300 wide, a button 100 wide and a margin of 10 give xBtn 95 and a
        // button rect 120 wide.
        float xBtn = 0.5f* (dlgSize.x - btnSizeOK.x - btnMargin.x);
        float yBtn = dlgSize.y - btnSizeOK.y - btnMargin.y - dlgMargin.y;
        Rect rButton = new Rect(xBtn, yBtn, btnSizeOK.x + 2.0f*btnMargin.x, btnSizeOK.y + 2.0f*btnMargin.y);
        if (GUI.Button(rButton, szButton)) {
            // Destroying the whole game object removes the dialog for good; resetting fShow would
            // only hide it.
            Destroy(gameObject);
        }

        Rect rLabel = new Rect(dlgMargin.x,
            dlgMargin.y,
            dlgSize.x - 2.0f * dlgMargin.x,
            dlgSize.y - 2.0f * dlgMargin.y);

        GUI.Label(rLabel, strMessage);
    }
}
