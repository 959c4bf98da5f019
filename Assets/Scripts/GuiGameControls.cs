/*
 * Draws the in-puzzle HUD each frame: play/pause, rewind and exit buttons at the bottom, a speed
 * slider beside them, the stock of each arrow type down the left and the saved and lost pawn
 * counts at the top right. Button states are read from Globals.controller and counts from
 * Globals.board, and clicks are passed back to them. A change of play state ends with a DoClick
 * call on the controller. Without a controller the play buttons are drawn but do nothing.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class GuiGameControls : MonoBehaviour {
    public float	widthSpeedSlider = 40;
    public Vector2	scrnMargin;
	public float	xBtnSeparation;

    public Texture2D playBtn;
    public Texture2D playBtnDisabled;
    public Texture2D pauseBtn;
    public Texture2D restartBtn;
    public Texture2D restartBtnDisabled;
    public Texture2D exitBtn;
    public Texture2D exitBtnDisabled;
    public Texture2D speedBtnNormal;
    public Texture2D speedBtnFast;
    public Texture2D pawnSaved;
    public Texture2D pawnLost;

    public Vector2 tlArrow;
    public float arrowMargin;
    public Texture2D[] arrowTexture;
    public Texture2D[] arrowTextureDisabled;
    public GUIStyle arrowsStyle;
    public GUIStyle arrowsStyleDisabled;

    public Vector2 shakeOffsetVector;

    float scaleSliderLabels = .75f; // Scale to apply to the speedBtnNormal/speedBtnFast textures for drawing

    float shakeUntil;
    public float shakeFactor = 1;
    /// <summary>
    /// The selected pool shakes for this many seconds after the board's reported shake start.
    /// </summary>
    const float poolShakeInterval = .5f;

    void OnGUI() {

        DrawPlayControls();
        DrawArrowCounts();
        DrawPawnCounts();
    }

    void DrawPlayControls()
    {

        bool fChanged = false;

		// Play sits half the separation right of screen center and restart mirrors it on the left,
		// leaving a gap of xBtnSeparation. E.g. width 800, separation 20, 64-pixel buttons: play
		// at x 410, restart at 326, ending at 390.
		Rect playBtnRect = new Rect(
			Screen.width / 2 + xBtnSeparation / 2, Screen.height - playBtn.height - scrnMargin.y,
            playBtn.width, playBtn.height);

        Rect restartBtnRect = new Rect(
            playBtnRect.x - playBtnRect.width - xBtnSeparation, playBtnRect.y,
            playBtnRect.width, playBtnRect.height);

		float yCenter = playBtnRect.y + playBtnRect.height / 2;
		
		// The slow icon's top is a quarter of its unscaled height above the row center; e.g.
		// height 40 puts it at center minus 10, drawn 30 high.
		Rect speedBtnNormalRect = 
			new Rect(tlArrow.x, yCenter - speedBtnNormal.height / 4,
				 speedBtnNormal.width * scaleSliderLabels, speedBtnNormal.height * scaleSliderLabels);
		// The slider starts where the scaled slow icon ends, with its top at the row center; the
		// fast icon follows 5 pixels after the slider.
		Rect spdSliderRect =
			new Rect(speedBtnNormalRect.x + speedBtnNormal.width * scaleSliderLabels,  yCenter,
				widthSpeedSlider, playBtnRect.height);
		Rect speedBtnFastRect =
			new Rect(spdSliderRect.x + widthSpeedSlider + 5,  speedBtnNormalRect.y,
				speedBtnFast.width * scaleSliderLabels, speedBtnFast.height * scaleSliderLabels);
			

        // The exit button takes the restart button's size and sits in the bottom-right corner
        // inside scrnMargin.
        Rect backBtnRect = new Rect(
            Screen.width - restartBtnRect.width - scrnMargin.x, Screen.height - restartBtnRect.height - scrnMargin.y,
            restartBtnRect.width, restartBtnRect.height);

        if (Globals.controller)
        {
            // When rewinding isn't possible, a disabled-look button is still drawn and its click
            // ignored.
            if (Globals.controller.IsRewindable())
            {
                if (GUI.Button(restartBtnRect, restartBtn, arrowsStyle))
                    fChanged = Globals.controller.Rewind();
            }
            else
                GUI.Button(restartBtnRect, restartBtnDisabled, arrowsStyle);

            // Each state change returns whether it took effect, and fChanged carries that to the
            // single DoClick at the end.
            if (Globals.controller.IsPlaying())
            {
                // Pause button style
                if (GUI.Button(playBtnRect, pauseBtn, arrowsStyle))
                    fChanged = Globals.controller.SetPause(true);
            }
            else
            {
                // Play button style
                if (Globals.controller.IsRewindOnly())
                {
                    // In the rewind-only state, Play shows a disabled look and explains itself
                    // instead of starting.
                    if (GUI.Button(playBtnRect, playBtnDisabled, arrowsStyleDisabled)) {
						DialogController.ShowErrorDialog("After changing the arrows on the board, you have to rewind the puzzle before pressing Play.");
					}
                }
                else
                {
                    if (GUI.Button(playBtnRect, playBtn, arrowsStyle))
                    {
                        // IsPlaying is false on this branch, so this passes false, which
                        // un-pauses.
                        fChanged = Globals.controller.SetPause(Globals.controller.IsPlaying());
                    }
                }
            }

            GUI.Label(speedBtnNormalRect, speedBtnNormal);
            // Speed is read from the "Speed" pref (default 1, range 1 to 3) and pushed to the
            // controller every frame.
            float val = GUIUtils.SliderWithPref(spdSliderRect, "Speed", 1, 1, 3);
            Globals.controller.SetSpeed(val);
        }
        else
        {
            // No controller (e.g. in the main menu): draw the buttons but ignore clicks
            GUI.Button(restartBtnRect, restartBtn, arrowsStyle);
            GUI.Button(playBtnRect, playBtn, arrowsStyle);
            // Returning here skips the fast icon, the exit button and the final click.
            return;
        }

        GUI.Label(speedBtnFastRect, speedBtnFast);

        if (GUI.Button(backBtnRect, exitBtn, arrowsStyle)) {
			// DoExitMenu clicks itself when it pauses play.
			fChanged = !Globals.controller.IsPlaying();
			DoExitMenu();
		}

		if (fChanged) {
			Globals.controller.DoClick();
		}
  }

	/// <summary>
	/// Play is paused before the exit dialog opens, so it stays stopped while the dialog is shown.
	/// </summary>
	void DoExitMenu() {
		bool fChanged = Globals.controller.SetPause(true);
		if (fChanged) {
			Globals.controller.DoClick();
		}
		DialogController.ShowExitDialog();
	}

    /// <summary>
    /// Lists every arrow type whose total stock, used arrows included, is above zero, one row per
    /// type going down from tlArrow; types with none take no space. Clicking an icon selects that
    /// pool; the selected one uses the normal texture and the others the disabled one.
    /// </summary>
    void DrawArrowCounts() {

        int iSelected = Globals.board.GetSelectedArrowPool();
        // Every row is sized from the first arrow texture's height, whatever the type.
        float buttonSize = arrowTexture[0].height;

        Rect countsRect = new Rect(tlArrow.x, tlArrow.y, buttonSize, buttonSize);
        Rect labelRect = countsRect;
        labelRect.x += buttonSize + arrowMargin; // Moves it horizontally next to the texture
        // E.g. with 64-pixel icons the label's top is 16 pixels below the icon's top.
        labelRect.y += buttonSize / 2 - 16;

        System.Collections.IEnumerator myEnumerator = System.Enum.GetValues(typeof(Arrow.ArrowType)).GetEnumerator();
        while (myEnumerator.MoveNext())
        {
            Arrow.ArrowType arrowType = (Arrow.ArrowType)myEnumerator.Current;
            ArrowPool pool = Globals.board.GetArrowPool(arrowType);
			// The enum's integer value indexes both texture arrays and is the id the board uses
			// for selection, so the arrays follow the enum's order.
			int nArrowID = (int) arrowType;
            if (pool != null && pool.GetCountIncludingUsed() > 0)
            {
                // Each pool is told where its icon is drawn this frame.
                pool.SetRectPosition(countsRect);
                Texture2D tex;
                if (nArrowID == iSelected) {
					tex = arrowTexture[nArrowID];
				} else {
					tex = arrowTextureDisabled[nArrowID];
				}
                if (GUI.Button(countsRect, tex, arrowsStyle)) {
                    Globals.board.SetSelectedArrowPool(nArrowID);
				}

                if (pool != null) {
                    float shakeStart = Globals.board.ShakeSelectedPoolStart();
                    // Only the selected pool shakes, and only within poolShakeInterval of the
                    // start; e.g. a start at 10.0 s shakes until 10.5 s.
                    if (nArrowID == iSelected && shakeStart > Time.time - poolShakeInterval)
                    {
                        if (shakeUntil == 0) {
							shakeUntil = shakeStart + poolShakeInterval;
						}
						
						
                        // Mathf.Lerp clamps t to 0..1, so the negative half of the sine leaves the
                        // offset at zero and the label swings between zero and shakeOffsetVector.
                        arrowsStyle.contentOffset = Vec2Lerp(Vector2.zero, shakeOffsetVector,
                            Mathf.Sin(shakeFactor * Time.time));
                    }


                    // Only the count label gets the offset, since arrowsStyle is shared with the
                    // icon already drawn.
                    GUI.Label(labelRect, pool.GetCountAsString(), arrowsStyle);

                    // Restore default for whatever follows: current GUIContent & subsequent elements in the skin
                    arrowsStyle.contentOffset = Vector2.zero;
                }
                // Rows advance only for types that were drawn.
                countsRect.y += arrowMargin + buttonSize;
                labelRect.y += arrowMargin + buttonSize;
            }
        }
    }

    void DrawPawnCounts() {

        // Icons are drawn at 80% of the saved-pawn texture's height; e.g. 50 gives 40.
        float iconSize = pawnSaved.height / 1.25f; // Make it smaller than its original size
        // The column starts two icon widths from the right edge, leaving room for the icon and its
        // count; e.g. width 800 and icon 40 give x 720.
        Rect countsRect = new Rect(Screen.width - (int)(2 * iconSize), arrowMargin,
            iconSize, iconSize);
        Rect labelRect = countsRect;
        labelRect.x += iconSize + arrowMargin; // Moves it horizontally next to the texture
        labelRect.y += iconSize / 2 - 16;

        GUI.Label(countsRect, pawnSaved, arrowsStyle);
        GUI.Label(labelRect, Globals.board.GetSafeCount(), arrowsStyle);

        countsRect.y += iconSize + arrowMargin;
        labelRect.y += iconSize + arrowMargin;
        GUI.Label(countsRect, pawnLost, arrowsStyle);
        GUI.Label(labelRect, Globals.board.GetLostCount(), arrowsStyle);
    }

    /// <summary>
    /// Componentwise Mathf.Lerp, so t is clamped to 0..1 on both axes.
    /// </summary>
    Vector2 Vec2Lerp(Vector2 v1, Vector2 v2, float t)
    {
        Vector2 v = new Vector2();
        v.x = Mathf.Lerp(v1.x, v2.x, t);
        v.y = Mathf.Lerp(v1.y, v2.y, t);
        return v;
    }


}
