/*
 * Main menu: draws the logo centered horizontally with a column of full-width buttons below it,
 * each loading a scene or quitting. Play and Tutorial first set the level on the GameController
 * found in the current scene, then load the puzzle scene.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiMainMenu : MonoBehaviour {
    public Texture2D logo;
    public GUIStyle bigBtnStyle;

    public Vector2 dlgSize;
    public Vector2 dlgPos;

    void OnGUI() {

        // Logo and menu share a top at a third of the spare height computed from dlgSize.y, not
        // the logo's height. E.g. screen 768 and dlgSize.y 360 give 136, and the menu starts one
        // logo height lower.
        Rect logoPos = new Rect((Screen.width - logo.width) / 2,
                (Screen.height - dlgSize.y) / 3,
                logo.width, logo.height);
        GUILayout.BeginArea(logoPos);
        GUILayout.Label(logo);
        GUILayout.EndArea();

        // The menu items group sits below the logo
        Rect dlgArea = new Rect(
            (Screen.width - dlgSize.x) / 2,
            (Screen.height - dlgSize.y) / 3 + logo.height,
            dlgSize.x,
            dlgSize.y);

        GUILayout.BeginArea(dlgArea);

        if (GUILayout.Button("Play", bigBtnStyle, GUILayout.ExpandWidth(true)))
        {
            // Play the current puzzle
            GameController controller = (GameController)FindObjectOfType(typeof(GameController));
            // Puzzles.GetFirstPuzzle decides which puzzle Play starts; Tutorial always uses puzzle
            // 1.
            controller.SetLevel(Puzzles.GetFirstPuzzle());
            Application.LoadLevel("PuzzleScene");
        }
        // Flexible spaces spread the six buttons over the full dlgSize height.
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Pick A Level", bigBtnStyle, GUILayout.ExpandWidth(true)))
        {
            Application.LoadLevel("JumpToLevel");
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Tutorial", bigBtnStyle, GUILayout.ExpandWidth(true)))
        {
            // Play the tutorial
            GameController controller = (GameController)FindObjectOfType(typeof(GameController));
            controller.SetLevel(1); // Initial puzzle is # 1
            Application.LoadLevel("PuzzleScene");
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Options", bigBtnStyle, GUILayout.ExpandWidth(true)))
        {
            Application.LoadLevel("Options");
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Credits", bigBtnStyle, GUILayout.ExpandWidth(true)))
        {
            Application.LoadLevel("Credits");
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Quit", bigBtnStyle, GUILayout.ExpandWidth(true)))
        {
            // Application.Quit is ignored when running in the editor.
            Application.Quit();
        }
        GUILayout.EndArea();
    }
}
