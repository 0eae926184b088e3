/*
 * Drives the results panel shown after the diagnosis minigame as a small state machine. Start lays
 * out every rectangle once, scaled from an 800x480 layout to the GUI manager's aspect ratio, and
 * parks the animated copies (the act... rects) in their collapsed or off-screen positions. Once
 * showResultScreen is called, each wbUpdate moves the fading counter from 0 to 1 and eases the
 * current part into place, then resets it and moves to the next state. renderMe draws from those
 * same rects every GUI pass, so position and size changes in wbUpdate show up directly. The parent
 * polls isGameExit after the NEXT button's slide-out has finished.
 */
using UnityEngine;

/// <summary>
/// end gui for results of diagnosis minigame
/// </summary>
public class WbDiagEndScreen : WbBaseBehaviour {
	
	public GUIStyle btnClosedStyle;
	public GUIStyle iluWholeBG;
	public GUIStyle iluIluBG;
	public GUIStyle iluIluHeadlineBG;
	public GUIStyle iluIluHeadline;
	public GUIStyle animalIcon;
	public GUIStyle iluPanel;
	public GUIStyle iluPanelBubble;
	public GUIStyle iluPanelProf;
	public GUIStyle darkenBackground;
	public GUIStyle iluTextStyle;
	public GUIStyle scrollKreuz;
	public GUIStyle scrollUpKreuz;
	public GUIStyle scrollDownKreuz;
	
	// arrays for animal surprises
	public Texture2D[] animalIcons;
	
	// variables and enums for state and render behaviour
	public enum states {DARKEN_BACKGROUND, RESULT_IN, PROF, BUBBLE, BUTTONS, RESULT_OUT, UNDARKEN_BACKGROUND, IDLE};
	/// <summary>
	/// Order of the reveal: darken, slide panel in, professor, bubble with illustration, button,
	/// then IDLE until the button starts RESULT_OUT.
	/// </summary>
	private states state = states.DARKEN_BACKGROUND;
	
	// RECTS
	Rect iluBtnRect;
	Rect actIluBtnRect;
	
	Rect visibleProfRect;
	Rect actProfRect;
	
	Rect bubbleRect;
	Rect actBubbleRect;
	
	Rect iluRect;
	Rect actIluRect;
	
	Rect iluBGRect;
	Rect iluPanelRect;
	Rect illustrationBGRect;
	Rect illustrationRect;
	public Rect illustrationHeadlineBG;
	public Rect illustrationHeadline;
	Rect visibleTextRect;
	
	Rect actIllustrationBGRect;
	Rect actIllustrationRect;
	public Rect actIllustrationHeadlineBG;
	public Rect actIllustrationHeadline;
	
	private string actBubbleHeader = "";
	
	// Helper variables
	private float fading;
	private WbGuiManager guiManager;
	private bool resultVisible = false;
	private bool gameExit = false;
	
	// icon and bubble texts
	private string bubbleHeader = "";
	private string bubbleText = "";
	
	// textscrollbox for bubble text
	public WbTextScrollBox textScrollBox;
	
	/// <summary>
	/// layout of the end screen in gui pixels, like the instruction pages of the start screen, the text in the bubble; animated parts start closed
	/// </summary>
	public void Start() {
		guiManager = WbGuiManager.getInstance();
		// Scale factors from the 800x480 layout; with aspectRatio 1600x960 both are 2, so
		// iluBGRect becomes (200, 80, 1200, 760).
		float x = guiManager.aspectRatio.x / 800.0f;
		float y = guiManager.aspectRatio.y / 480.0f;
		
		iluRect = new Rect(0, 0, guiManager.aspectRatio.x, guiManager.aspectRatio.y);
		// The panel group starts one full width to the right, outside the visible area, and
		// RESULT_IN moves it to iluRect.x.
		actIluRect = new Rect(guiManager.aspectRatio.x, 0, iluRect.width, iluRect.height);
		iluBGRect = new Rect(100 * x, 40 * y, 600 * x, 380 * y);
		iluPanelRect = new Rect(180 * x, 50 * y, 440 * x, 340 * y);
		visibleProfRect = new Rect(180 * x, 50 * y, 50 * x, 50 * y);
		// Starts 300 pixels down inside the small visibleProfRect group, so it is clipped away
		// until PROF eases y to 0.
		actProfRect = new Rect(0, 300, visibleProfRect.width, visibleProfRect.height);
		bubbleRect = new Rect(260 * x, 50 * y, 360 * x, 70 * y);
		// Zero height at the bubble's vertical centre, so BUBBLE can grow it outward in both
		// directions.
		actBubbleRect = new Rect(bubbleRect.x, bubbleRect.y + bubbleRect.height / 2, bubbleRect.width, 0);
		illustrationBGRect = new Rect(200 * x, 140 * y, 400 * x, 250 * y);
		illustrationRect = new Rect(215 * x, 150 * y, 370 * x, 230 * y);
		actIllustrationBGRect = new Rect(illustrationBGRect.x + illustrationBGRect.width / 2, illustrationBGRect.y + illustrationBGRect.height / 2, 0, 0);
		actIllustrationRect = new Rect(illustrationRect.x + illustrationRect.width / 2, illustrationRect.y + illustrationRect.height / 2, 0, 0);
		// These two rects are public, so their x, width and height come from outside this class;
		// only y is animated, from -100 down to the set value.
		actIllustrationHeadlineBG = new Rect(illustrationHeadlineBG.x, -100, illustrationHeadlineBG.width, illustrationHeadlineBG.height);
		actIllustrationHeadline = new Rect(illustrationHeadline.x, -100, illustrationHeadline.width, illustrationHeadline.height);
		visibleTextRect = new Rect(270 * x, 55 * y, 340 * x, 60 * y);
		iluBtnRect = new Rect(410 * x, 393 * y, 280 * x, 56 * y);
		// Zero-size rect at the button's centre, so BUTTONS grows it outward from there.
		actIluBtnRect = new Rect(iluBtnRect.x + iluBtnRect.width / 2, iluBtnRect.y + iluBtnRect.height / 2, 0, 0);
	}
	
	public override void wbUpdate() {
		// Until showResultScreen sets this, no state advances and fading stays 0.
		if (resultVisible) {
			switch (state) {
				case states.DARKEN_BACKGROUND:
					// At rate 2 the darkening takes about half a second; renderBackground uses
					// fading as the alpha during this state.
					fading += Time.deltaTime * 2;
					// Here fading is only reset, not clamped, because the next state starts again
					// from 0.
					if (fading > 1) {
						fading = 0;
						state = states.RESULT_IN;
						WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
					}
					break;
				case states.RESULT_IN:
					fading += Time.deltaTime * 2;
					// Clamping to exactly 1 is what lets the equality test below fire on the last
					// frame of the transition.
					if (fading > 1) {
						fading = 1;
					}
					// The group's x comes from WbGuiComponents.brrr given the screen width in GUI
					// units, the target iluRect.x and the progress.
					actIluRect.x = WbGuiComponents.brrr(Screen.width / guiManager.aspectRatioStretchFactor, iluRect.x, fading);
					if (fading == 1) {
						fading = 0;
						state = states.PROF;
					}
					break;
				case states.PROF:
					fading += Time.deltaTime * 3;
					if (fading > 1) {
						fading = 1;
					}
					// Slides the professor up from 300 to 0 within its clipping group over about a
					// third of a second.
					actProfRect.y = Mathf.SmoothStep(300, 0, fading);
					if (fading == 1) {
						fading = 0;
						state = states.BUBBLE;
					}
					break;
				case states.BUBBLE:
					fading += Time.deltaTime * 3;
					if (fading > 1) {
						fading = 1;
					}
					// The bubble, the illustration and its frame all grow from their centres to
					// full size, and the headline drops in, all on one shared progress value.
					actBubbleRect.y = Mathf.SmoothStep(bubbleRect.y + bubbleRect.height / 2, bubbleRect.y, fading);
					actBubbleRect.height = Mathf.SmoothStep(0, bubbleRect.height, fading);
					actIllustrationBGRect.x = Mathf.SmoothStep(illustrationBGRect.x + illustrationBGRect.width / 2, illustrationBGRect.x, fading);
					actIllustrationBGRect.y = Mathf.SmoothStep(illustrationBGRect.y + illustrationBGRect.height / 2, illustrationBGRect.y, fading);
					actIllustrationBGRect.width = Mathf.SmoothStep(0, illustrationBGRect.width, fading);
					actIllustrationBGRect.height = Mathf.SmoothStep(0, illustrationBGRect.height, fading);
					actIllustrationRect.x = Mathf.SmoothStep(illustrationRect.x + illustrationRect.width / 2, illustrationRect.x, fading);
					actIllustrationRect.y = Mathf.SmoothStep(illustrationRect.y + illustrationRect.height / 2, illustrationRect.y, fading);
					actIllustrationRect.width = Mathf.SmoothStep(0, illustrationRect.width, fading);
					actIllustrationRect.height = Mathf.SmoothStep(0, illustrationRect.height, fading);
					
					actIllustrationHeadlineBG.y = Mathf.SmoothStep(-100, illustrationHeadlineBG.y, fading);
					actIllustrationHeadline.y = Mathf.SmoothStep(-100, illustrationHeadline.y, fading);
					if (fading == 1) {
						fading = 0;
						state = states.BUTTONS;
						// The scroll box only gets its rect and text once the bubble is fully
						// open.
						textScrollBox.setData(visibleTextRect, bubbleText);
					}
					break;
				case states.BUTTONS:
					fading += Time.deltaTime * 3;
					if (fading > 1) {
						fading = 1;
					}
					actIluBtnRect.x = Mathf.SmoothStep(iluBtnRect.x + iluBtnRect.width / 2, iluBtnRect.x, fading);
					actIluBtnRect.y = Mathf.SmoothStep(iluBtnRect.y + iluBtnRect.height / 2, iluBtnRect.y, fading);
					actIluBtnRect.width = Mathf.SmoothStep(0, iluBtnRect.width , fading);
					actIluBtnRect.height = Mathf.SmoothStep(0, iluBtnRect.height, fading);
					if (fading == 1) {
						fading = 0;
						state = states.IDLE;
					}
					break;
				case states.IDLE:
					// headline typeout
					if (actBubbleHeader.Length < bubbleHeader.Length) {
						// Adds one character per wbUpdate call; a 12-character header is complete
						// after 12 updates in IDLE.
						actBubbleHeader = actBubbleHeader.Insert(actBubbleHeader.Length, bubbleHeader.Substring(actBubbleHeader.Length, 1));
					}
					break;
				case states.RESULT_OUT:
					fading += Time.deltaTime * 2;
					if (fading > 1) {
						fading = 1;
					}
					// Slides the panel to the left by one screen width in GUI units; once fading
					// reaches 1, gameExit is set on every later update.
					actIluRect.x = Mathf.SmoothStep(iluRect.x, -Screen.width / guiManager.aspectRatioStretchFactor, fading);
					if (fading == 1) {
						gameExit = true;
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// renders gui stuff and end screen interface if active
	/// </summary>
	public void renderMe() {
		renderBackground();
		// Every panel part is drawn inside this group, so moving actIluRect.x slides the whole
		// panel at once.
		GUI.BeginGroup(actIluRect);
		renderInterface();
		textScrollBox.renderMe();
		renderEndscreenButtons();
		GUI.EndGroup();
	}
	
	// renders background in diagnosis colours
	private void renderBackground() {
		if (state == states.DARKEN_BACKGROUND || state == states.UNDARKEN_BACKGROUND) {
			// The global alpha is raised for the darkening overlay only and reset to 1 so later
			// drawing is fully opaque.
			WbGuiManager.setGlobalAlphaValue(fading);
			Rect screenRect = new Rect(0, 0, Screen.width / guiManager.aspectRatioStretchFactor, Screen.height);
			GUI.Label(screenRect, "", darkenBackground);
			WbGuiManager.setGlobalAlphaValue(1);
		} else {
			Rect screenRect = new Rect(0, 0, Screen.width / guiManager.aspectRatioStretchFactor, Screen.height);
			GUI.Label(screenRect, "", darkenBackground);
		}
	}
	
	// renders end screen button
	private void renderEndscreenButtons() {
		if (state == states.IDLE || state == states.RESULT_OUT) {
			// Only in IDLE is the button active; in RESULT_OUT it is still drawn while it slides
			// out with the panel.
			bool[] hasButtonBeenClicked = WbGuiComponents.WbButton(actIluBtnRect, state == states.IDLE, false, btnClosedStyle, 4, WbTextProvider.getText("DIAG_INFO_NEXT"));
			// Element 1 of the returned array triggers the exit slide and its sound.
			if (hasButtonBeenClicked[1]) {
				state = states.RESULT_OUT;
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			}
		} else {
			// While growing in, the button is drawn disabled and without a label.
			WbGuiComponents.WbButton(actIluBtnRect, false, false, btnClosedStyle, 4, "");
		}
	}
					
	/// <summary>
	/// renders endscreen interface
	/// </summary>
	private void renderInterface() {
		GUI.Label(iluBGRect, "", iluWholeBG);
		GUI.Label(actBubbleRect, "", iluPanelBubble);
		GUI.Label(iluPanelRect, "", iluPanel);
		GUI.Label(actIllustrationBGRect, "", iluIluBG);
		GUI.Label(actIllustrationRect, "", animalIcon);
		GUI.Label(actIllustrationHeadlineBG, "", iluIluHeadlineBG);
		GUI.Label(actIllustrationHeadline, actBubbleHeader, iluIluHeadline);
		// This group clips the professor image to visibleProfRect, hiding the part of actProfRect
		// that is still below it.
		GUI.BeginGroup(visibleProfRect);
		GUI.Label(actProfRect, "", iluPanelProf);
		GUI.EndGroup();
	}

	// returns if endscreen wants to exit
	public bool isGameExit() {
		// Becomes true only once the RESULT_OUT slide is complete.
		return gameExit;
	}
	
	/// <summary>
	/// call this for displaying the endscreen
	/// </summary>
	public void showResultScreen() {
		// Starts the reveal from DARKEN_BACKGROUND; this only works on the first call, because the
		// state is never reset here.
		resultVisible = true;
	}
	
	public void setAnimalIcon(WbPetType animalType) {
		// The enum value is the index, so animalIcons must be ordered like WbPetType and long
		// enough for every value passed in.
		animalIcon.normal.background = animalIcons[(int)animalType];
	}
	
	public void setBubbleText(string text) {
		bubbleText = text;
	}
	
	public void setBubbleHeaderText(string text) {
		// The header gets a localised prefix; IDLE types it out one character per update, so it
		// should be set before the reveal reaches IDLE.
		bubbleHeader = WbTextProvider.getText("DIAG_END_THERAPY_NAME") + " " + text;
	}
	
}
