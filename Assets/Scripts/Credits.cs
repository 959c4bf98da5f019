/*
 * Shows a static credits screen. Start builds one multi-line text block once and measures it with
 * the skin's label style. OnGUI then centers that block horizontally a third of the way down the
 * screen, with a centered button near the bottom that loads the main menu scene.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Credits : MonoBehaviour {
    public GUISkin creditsSkin;
    public Vector2 marginSize;
    public Vector2 buttonSize;

    GUIContent contents;
    Vector2 creditsSize;

	// Use this for initialization
	void Start () {
        // The text starts with a newline, so the label's first line is blank.
        string myCredits = "";
        myCredits += "\nPawns";
        myCredits += "\nby Alex Rivers";
        myCredits += "\nFreeware";
        myCredits += "\n";
        myCredits += "\nDesigned and programmed by Alex Rivers";
        myCredits += "\nIncludes art contributed by:";
        myCredits += "\n   Sam Fielding";
        myCredits += "\n   Piotr Nowen (via TurboSquid)";
        myCredits += "\nMusic by Alex Rivers";
        myCredits += "\nSounds contributed by Luis Moreno";
        myCredits += "\n";
        myCredits += "\nSpecial thanks to Tom Harper, Neil Foster, Ray Colton,";
        myCredits += "\nK.T. Barlow, and Sam Fielding for aid and encouragement.";
        myCredits += "\n";
        myCredits += "\n** Dedicated to my wife and my children. **";
        contents = new GUIContent(myCredits);

        // The size is measured with the skin's label style but drawn with customStyles[0], so the
        // rectangle fits only if both styles lay the text out alike.
        creditsSize = creditsSkin.label.CalcSize(contents);

    }

    void OnGUI() {
        GUI.skin = creditsSkin;

        // Dividing the spare height by 3 places the block above center; e.g. on a 600-pixel-high
        // screen with 300-pixel-high text, its top is at 100.
        Rect r = new Rect((Screen.width - creditsSize.x) / 2,
                    (Screen.height - creditsSize.y) / 3,
                    creditsSize.x, creditsSize.y);
        GUI.Label(r, contents, creditsSkin.customStyles[0]);

        // marginSize.y is the gap between the button's bottom edge and the bottom of the screen.
        r = new Rect((Screen.width - buttonSize.x) / 2,
            Screen.height - marginSize.y - buttonSize.y,
            buttonSize.x, buttonSize.y);
        if (GUI.Button(r, "Back to Main Menu")) {
            Application.LoadLevel("MainMenu");
        }
    }
}
