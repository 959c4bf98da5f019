/*
 * Draws two stacked credit labels in the bottom-left corner and a version label in the
 * bottom-right corner, all in one style. Start measures sample strings once, and OnGUI uses those
 * sizes to place the labels against the screen edges on each GUI pass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MainMenuScript : MonoBehaviour {

    public GUIStyle menuStyle;
    public Vector2 marginSize;

    private Vector2 urlSize;
    private Vector2 versionSize;

	// Use this for initialization
	void Start () {
      urlSize = menuStyle.CalcSize(new GUIContent("http://www.puzzle-studio.example"));
      versionSize = menuStyle.CalcSize(new GUIContent("X.Y.Z"));
	}
	
	// Update is called once per frame
	void Update () {
	 
	}

    void OnGUI() {
        Rect r = new Rect(marginSize.x, Screen.height - marginSize.y - urlSize.y, 200, 40);
        GUI.Label(r, "Jane Example", menuStyle);
        // The second left label reuses the 200x40 rect, moved down by one measured line height.
        r.y = r.y + urlSize.y;
        GUI.Label(r, "http://www.puzzle-studio.example", menuStyle);
        r = new Rect(Screen.width - versionSize.x - marginSize.x, Screen.height - marginSize.y - urlSize.y, 100, 40);
        GUI.Label(r, "1.1.2", menuStyle);
    }
}
