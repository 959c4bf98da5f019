/*
 * Options screen with sound and music volume sliders saved in PlayerPrefs, plus a button that
 * resets all puzzle progress after confirmation. On level load it creates a test sound object and
 * a test music object from prefabs, sets their volumes from the stored prefs and starts the music.
 * OnGUI applies slider changes to those sources at once, but Update replays the test sound only
 * after the mouse is released. The reset goes through the shared OK/Cancel dialog, which calls
 * ClickedOK back on this object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameOptionsScript : MonoBehaviour {
    public GUISkin optionsSkin;
    public Vector2 marginSize;
    public Vector2 optionAreaSize;
    public Vector2 buttonSize;

	public Texture2D texSoundLow;
	public Texture2D texSoundHigh;
	public Texture2D texMusicLow;
	public Texture2D texMusicHigh;

	public GameObject prefabSndTest; // Sound source for testing sound vol
	GameObject sndTest;

	public GameObject prefabMusicTest;
	GameObject musicTest;

	// Remember when the user changes the sound slider and play the test sound in Update()
	// once the mouse button is released. At that point OnGUI() has already updated the
	// slider, so the sound plays at the volume the user expects.

	bool fPlaySoundWhenMouseReleased;

	public float labelWidth = 20; // in pixels

    GUILayoutOption fixedWidthLabel;

	/// <summary>
	/// The null checks reuse test objects this component already created instead of making new
	/// ones.
	/// </summary>
	void OnLevelWasLoaded () {
		fPlaySoundWhenMouseReleased = false;

		// The 0.7 default matches the one passed to SliderWithPref in OnGUI, so a missing key
		// gives the same volume in both places.
		float
			vol = PlayerPrefs.GetFloat("Sound Volume", 0.7f);

		if (sndTest == null) {
			sndTest = (GameObject)Instantiate(prefabSndTest);
		}
		AudioSource snd = (AudioSource)sndTest.GetComponent(typeof(AudioSource));
		// ignoreListenerVolume makes the test sources play at the slider value regardless of the
		// listener's global volume.
		snd.ignoreListenerVolume = true;
		snd.volume = vol;

		float
			mvol = PlayerPrefs.GetFloat("Music Volume", 0.7f);
		if (musicTest == null) {
			musicTest = (GameObject)Instantiate(prefabMusicTest);
		}
		
		snd = (AudioSource)musicTest.GetComponent(typeof(AudioSource));
		snd.ignoreListenerVolume = true;
		snd.volume = mvol;
		snd.Play();
	}


    void OnGUI() {
        GUI.skin = optionsSkin;

        GUILayoutOption labelWidthOption    = GUILayout.Width(labelWidth);
		// Both icon columns use the low-sound texture's width, so all four icons are drawn at one
		// width.
		GUILayoutOption imgWidthOption      = GUILayout.Width(texSoundLow.width);
		float vol;
		bool fChanged;

        Rect optionsWindow = new Rect(
            Screen.width / 2 - optionAreaSize.x / 2,
            Screen.height / 2 - optionAreaSize.y / 2,
            optionAreaSize.x, optionAreaSize.y
            );
        GUILayout.BeginArea(optionsWindow);
		
        GUILayout.BeginHorizontal();
        GUILayout.Label("Sound Volume", labelWidthOption);
		GUILayout.Label(texSoundLow, imgWidthOption);
		vol = GUIUtils.SliderWithPref("Sound Volume", 0.7f,
			0f, 1f, out fChanged);
		// Only the volume changes here; playback waits for Update so that a drag does not restart
		// the sound every frame.
		if (fChanged && sndTest != null) {
			AudioSource snd = (AudioSource)sndTest.GetComponent(typeof(AudioSource));
			snd.volume = vol;
			fPlaySoundWhenMouseReleased = true;
		}
		GUILayout.Label(texSoundHigh, imgWidthOption);
		GUILayout.EndHorizontal();
	

        // Empty horizontal groups act as spacers between rows.
        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Music Volume", labelWidthOption);
		GUILayout.Label(texMusicLow, imgWidthOption);
		float mvol = GUIUtils.SliderWithPref(
			"Music Volume", 0.7f, 0f, 1f, out fChanged);
		// The music keeps playing; only its volume follows the slider.
		if (fChanged && musicTest != null) {
			AudioSource snd = (AudioSource)musicTest.GetComponent(typeof(AudioSource));
			snd.volume = mvol;
		}
		GUILayout.Label(texMusicHigh, imgWidthOption);
		GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Restart Puzzles", labelWidthOption);
        if (GUILayout.Button("Mark All Unsolved")) {
			// "ClickedOK" must match the method name below, since the dialog delivers it with
			// SendMessage; Cancel sends nothing.
			GUIUtils.OKCancelDialog(
				"Are you sure you want to mark all the puzzles unsolved? You will have to solve them all from scratch.",
				"OK",
				"Cancel",
				gameObject,
				"ClickedOK",
				null);
        }
        GUILayout.EndHorizontal();

        GUILayout.EndArea();

        Rect r = new Rect((Screen.width - buttonSize.x) / 2,
			Screen.height - marginSize.y - buttonSize.y,
			buttonSize.x, buttonSize.y);
		if (GUI.Button(r, "Back to Main Menu")) {
            Application.LoadLevel("MainMenu");
        }
    }

	/// <summary>
	/// Reached by name from the confirmation dialog, only when OK is pressed.
	/// </summary>
	void ClickedOK() {
		Puzzles.ResetAll();
	}

	void Update() {
		// While the "Select" input is held the flag keeps waiting; the sound plays on the first
		// frame after release.
		if (fPlaySoundWhenMouseReleased && !Input.GetButton("Select")) {
			fPlaySoundWhenMouseReleased = false;
			AudioSource snd = (AudioSource)sndTest.GetComponent(typeof(AudioSource));
			snd.Play();
		}
	}
}
