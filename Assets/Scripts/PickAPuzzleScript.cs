/*
 * Draws a centred window with a scrollable list of puzzles, plus a button below it that returns to
 * the main menu. Each row has a solved or unsolved icon and a name button, and pressing either one
 * gives the puzzle to the GameController and loads the puzzle scene. Start measures a long sample
 * name to fix the row height and the name width. OnGUI recomputes the window height and icon size
 * before the window callback uses them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PickAPuzzleScript : MonoBehaviour {

    public GUISkin optionsSkin;
    public GUIStyle checkboxStyle;
    public GUIStyle puzzleButtonStyle;
    public Vector2 marginSize;
    public int windowWidth;
    public Vector2 windowMargin;
    public Vector2 buttonSize;
    public Texture texSolved;
    public Texture texUnsolved;

    private float windowHeight;
    private Vector2 textureSize;
    private Vector2 puzzleButtonSize;
    private Vector2 scrollPosition;
    private GUILayoutOption fixedWidthLabel;

    // Use this for initialization
    void Start() {
        GUIContent content = new GUIContent("Puzzle 00: Use A Long And Clever Name");
        puzzleButtonSize = optionsSkin.label.CalcSize(content);
    }

    void OnGUI() {
        GUI.skin = optionsSkin;

        // Three vertical margins are used: one above the window, one between the window and the
        // back button, and one below the button.
        windowHeight = Screen.height - 3.0f * marginSize.y - buttonSize.y;

        // The icons are square and 4 pixels smaller than a row.
        textureSize.x = puzzleButtonSize.y - 4.0f;
        textureSize.y = puzzleButtonSize.y - 4.0f;

        Rect r = new Rect(Screen.width / 2 - windowWidth / 2, marginSize.y, windowWidth, windowHeight);
        GUI.Window(0, r, DoWindow, "Pick a Puzzle");

        Rect rButton = new Rect(0.5f * (Screen.width - buttonSize.x),
            Screen.height - marginSize.y - buttonSize.y,
            buttonSize.x, buttonSize.y);

        if (GUI.Button(rButton, "Back to Main Menu")) {
            Application.LoadLevel("MainMenu");
        }
    }

    void DoWindow(int windowID) {

        Rect rView = new Rect(windowMargin.x,
          windowMargin.y,
          windowWidth - 2.0f * windowMargin.x,
          windowHeight - 2.0f * windowMargin.y);

        // The content height is one row more than the puzzle count; for example, 10 puzzles with
        // 30-pixel rows give 330.
        Rect rContents = new Rect(windowMargin.x,
                windowMargin.y,
                windowWidth - 4.0f * windowMargin.x,
                (1 + Puzzles.GetCount())* puzzleButtonSize.y);

        Rect rCheckbox = new Rect(windowMargin.x,
                    windowMargin.y - 4.0f,
                    textureSize.x,
                    textureSize.y);

        Rect rButton = new Rect(windowMargin.x + textureSize.x,
                                windowMargin.y,
                                puzzleButtonSize.x,
                                puzzleButtonSize.y);

        scrollPosition = GUI.BeginScrollView(rView,
                                                scrollPosition,
                                                rContents,
                                                false,
                                                false);

        // Puzzles form a chain: start from GetFirstPuzzle and follow GetNextPuzzle until it
        // returns a negative index.
        int puz = Puzzles.GetFirstPuzzle();
        while (puz >= 0) {

            bool btnPressed = false;

            if (Puzzles.IsSolved(puz)) {
                btnPressed = GUI.Button(rCheckbox, texSolved, checkboxStyle);
            }
            else {
                btnPressed = GUI.Button(rCheckbox, texUnsolved, checkboxStyle);
            }

            // Because of short-circuiting, when the icon was pressed the name button is not drawn
            // on that pass.
            btnPressed = btnPressed || GUI.Button(rButton, Puzzles.GetPuzzleName(puz), puzzleButtonStyle);
           
            if (btnPressed) {
                GameController controller;
                // This needs a GameController to exist in the scene; with none, the cast gives
                // null and SetLevel throws.
                controller = (GameController ) FindObjectOfType(typeof(GameController));
                controller.SetLevel(puz);
                Application.LoadLevel("PuzzleScene");
            }

            // Both rectangles move down by one measured row height, so icon and name stay aligned
            // row by row.
            rButton.y += puzzleButtonSize.y;
            rCheckbox.y += puzzleButtonSize.y;
            puz = Puzzles.GetNextPuzzle(puz);
        }
        GUI.EndScrollView();
    }
}
