/*
 * Draws a footer along the bottom edge: a clickable address at the left and a version label at the
 * right. Clicking the address asks for confirmation through the shared OK/Cancel dialog before
 * opening the web page. Both text sizes are measured once in Start with menuStyle.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiFooter : MonoBehaviour {
    public GUIStyle menuStyle;
    public Vector2	marginSize;

    Vector2 urlSize;
    Vector2 versionSize;

    public string URL = "www.puzzlemaker.example";
    string version = "Version 1.2";

	// Use this for initialization
	void Start () {
        urlSize = menuStyle.CalcSize(new GUIContent(URL));
        versionSize = menuStyle.CalcSize(new GUIContent(version));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI() {
        Rect urlRect = new Rect(marginSize.x,
                   Screen.height - marginSize.y - urlSize.y,
                   urlSize.x, urlSize.y);
        // The dialog calls ClickedOK on this object by name, only after the user presses OK.
        if (GUI.Button(urlRect, URL, menuStyle)) {
			GUIUtils.OKCancelDialog(
				"Do you wish to go to the author's website?",
				"OK",
				"Cancel",
				gameObject,
				"ClickedOK",
				null);
		}
		
        // The version label takes its vertical position from urlSize, so both texts share a top
        // edge; its box is a fixed 100×40.
        Rect verRect = new Rect(Screen.width - versionSize.x - marginSize.x,
                   Screen.height - marginSize.y - urlSize.y,
                   100, 40);
		GUI.Label(verRect, version, menuStyle);
    }
	
	public void ClickedOK() {
		Application.OpenURL("http://www.puzzlemaker.example/");
	}

}
