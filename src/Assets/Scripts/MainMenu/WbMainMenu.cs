/*
 * Runs the main menu: it fades the background in, slides the headers and buttons between a visible
 * layout and a hidden one, animates three figures above the big buttons, and hands control to a
 * sub-screen component. wbUpdate moves a state machine through IN, then GO, then OUT (after
 * fadeOut) and moves the Rects each frame; renderMe draws them, and renderButtons reads button
 * results in the same pass. A button result calls switchToScreen, which sets actScreen and
 * screenToRender. When actScreen is OFF the menu buttons are shown. Any other value slides the
 * layout away and draws screenToRender on top. The fading field is shared: it is the background
 * alpha during IN and OUT and the timer that ends both phases.
 */
using System;
using UnityEngine;

public class WbMainMenu : WbGuiStateBase
{
	/// <summary>
	/// Animation phases per figure, used by updateAnimations. FORWARD steps frames 0 to 9, WAITING
	/// holds frame 9 for one second, BACKWARD steps back to 0, IDLE waits, and IDLE2 plays frames
	/// 10 to 12.
	/// </summary>
	public enum animationstates
	{
		FORWARD,
		BACKWARD,
		IDLE,
		IDLE2,
		WAITING
	}

	/// <summary>
	/// Sub-screens that switchToScreen can open. OFF means no sub-screen is open. MAIN has no case
	/// in switchToScreen.
	/// </summary>
	public enum screens
	{
		OFF,
		SZENARIO,
		PROFIL_AUSWAEHLEN,
		PROFIL_LOESCHEN,
		PROFIL_ERSTELLEN,
		TASTATUR,
		EINSTELLUNGEN,
		SPIEL_LADEN,
		SPIEL_SPEICHERN,
		MITWIRKENDE,
		FREIES_SPIEL,
		MAIN
	}

	/// <summary>
	/// Menu phases handled in wbUpdate. START and SCREEN have no branch there, and Start sets IN
	/// directly.
	/// </summary>
	public enum states
	{
		START,
		IN,
		GO,
		SCREEN,
		OUT
	}

	public GUIStyle backGroundStyle;

	public GUIStyle blackBackGroundStyle;

	public GUIStyle bigHeaderStyle;

	public GUIStyle smallHeaderStyle;

	public GUIStyle clinicNameStyle;

	/// <summary>
	/// Indexed by the int value of WbTextProvider.getLanguage(), so it needs one entry for each
	/// language value.
	/// </summary>
	public GUIStyle[] mtkLogo;

	public GUIStyle bigButton;

	public GUIStyle smallButton;

	/// <summary>
	/// Frame styles indexed by dogAniIndex, which updateAnimations keeps between 0 and 12 whenever
	/// a frame is drawn. Each of the three figure arrays therefore needs at least 13 entries.
	/// </summary>
	public GUIStyle[] dogFocusAnimation;

	public GUIStyle[] pigFocusAnimation;

	public GUIStyle[] rabbitFocusAnimation;

	/// <summary>
	/// The button and figure Rects below are relative to this group, because renderButtons draws
	/// them between GUI.BeginGroup(groupRect) and EndGroup. Start centres them using its width.
	/// </summary>
	public Rect groupRect = new Rect(323f, 273f, 663f, 373f);

	/// <summary>
	/// Start replaces x. In GO and OUT, wbUpdate derives y from the matching big button, so only
	/// the size and the starting y come from here.
	/// </summary>
	private Rect dogRect = new Rect(604f, 137f, 120f, 120f);

	private Rect pigRect = new Rect(429f, 407f, 156f, 156f);

	private Rect rabbitRect = new Rect(604f, 562f, 120f, 120f);

	private Rect bigHeaderRect = new Rect(0f, 0f, 1280f, 186f);

	private Rect bigHeaderLogoRect = new Rect(831f, 36f, 413f, 114f);

	private Rect clinicNameRect = new Rect(0f, 151f, 1280f, 63f);

	/// <summary>
	/// y equals minus its height, so the small header starts fully above the top edge.
	/// </summary>
	private Rect smallHeaderRect = new Rect(0f, -121f, 1280f, 121f);

	private Rect smallHeaderLogoRect = new Rect(0f, 0f, 150f, 90f);

	private Rect backgroundRect = new Rect(0f, 0f, 1280f, 720f);

	/// <summary>
	/// Start replaces the x of each button, and wbUpdate animates y.
	/// </summary>
	private Rect buttonSzenarioRect = new Rect(0f, 289f, 503f, 60f);

	private Rect buttonFreiesSpielRect = new Rect(0f, 248f, 660f, 60f);

	private Rect buttonSpielLadenRect = new Rect(0f, 289f, 381f, 60f);

	private Rect buttonProfilRect = new Rect(0f, 427f, 212f, 52f);

	private Rect buttonTutorialRect = new Rect(0f, 427f, 212f, 52f);

	private Rect buttonSettingsRect = new Rect(0f, 427f, 212f, 52f);

	private string szenarioButtonString;

	private string freiesSpielButtonString;

	private string spielLadenButtonString;

	private string profileButtonString;

	private string tutorialButtonString;

	private string settingsButtonString;

	/// <summary>
	/// Holds the two flags returned by the last WbGuiComponents.WbButton call. renderButtons uses
	/// element 1 to trigger a screen switch and element 0 to restart a figure's forward animation.
	/// </summary>
	private bool[] buttonState = new bool[2];

	/// <summary>
	/// Progress from 0 to 1 shared by IN and OUT. It is the background alpha in renderMe and the
	/// timer that ends each phase.
	/// </summary>
	protected float fading;

	private WbMainMenu.states state;

	/// <summary>
	/// Starts at FORWARD, the enum default, so each figure plays its forward animation once when
	/// updateAnimations first runs in GO.
	/// </summary>
	private WbMainMenu.animationstates dogState;

	private WbMainMenu.animationstates pigState;

	private WbMainMenu.animationstates rabbitState;

	private int dogAniIndex;

	private int pigAniIndex;

	private int rabbitAniIndex;

	private float dogTime;

	private float pigTime;

	private float rabbitTime;

	/// <summary>
	/// Hold time left in WAITING. FORWARD and IDLE2 set it back to 1 second on every update.
	/// </summary>
	private float dogTimeOut;

	private float pigTimeOut;

	private float rabbitTimeOut;

	/// <summary>
	/// Countdown used in IDLE. It starts at 0, so the first IDLE pass goes straight to IDLE2. After
	/// that, a new wait of 5 to 10 seconds is drawn whenever the value is negative.
	/// </summary>
	private float dogBlinkWaitTime;

	private float pigBlinkWaitTime;

	private float rabbitBlinkWaitTime;

	/// <summary>
	/// OFF means the menu's own buttons are active. Any other value means screenToRender is drawn
	/// and the menu layout is moved out of view.
	/// </summary>
	private WbMainMenu.screens actScreen;

	private WbMainMenuScreen screenToRender;

	/// <summary>
	/// Velocity state that Mathf.SmoothDamp carries between frames. Each damped y needs its own
	/// value kept across updates, so these are fields rather than locals.
	/// </summary>
	private float yBigHeaderVelocity;

	private float ySmallHeaderVelocity;

	private float ySmallButtonVelocity;

	private float[] yBigButtonVelocity = new float[3];

	/// <summary>
	/// Reads the button labels from WbTextProvider and lays out x positions inside groupRect. With
	/// width 663: Szenario x = 40, free game x = (663 − 660) / 2 = 1.5, load game x = 663 − 40 −
	/// 381 = 242. Each figure is centred over its button, e.g. dog x = 40 + (503 − 120) / 2 =
	/// 231.5. The small buttons form a row with 24 px gaps around the centred tutorial button:
	/// tutorial 225.5, profile −10.5, settings 461.5.
	/// </summary>
	public override void Start()
	{
		this.state = WbMainMenu.states.IN;
		this.szenarioButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_SZENARIO");
		this.freiesSpielButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_FREEGAME");
		this.spielLadenButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_LOADGAME");
		this.profileButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_PROFILE");
		this.tutorialButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_TUTORIAL");
		this.settingsButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_SETTINGS");
		float width = this.groupRect.width;
		this.buttonSzenarioRect.x = 40f;
		this.buttonFreiesSpielRect.x = (width - this.buttonFreiesSpielRect.width) / 2f;
		this.buttonSpielLadenRect.x = width - 40f - this.buttonSpielLadenRect.width;
		this.dogRect.x = this.buttonSzenarioRect.x + (this.buttonSzenarioRect.width - this.dogRect.width) / 2f;
		this.pigRect.x = this.buttonFreiesSpielRect.x + (this.buttonFreiesSpielRect.width - this.pigRect.width) / 2f;
		this.rabbitRect.x = this.buttonSpielLadenRect.x + (this.buttonSpielLadenRect.width - this.rabbitRect.width) / 2f;
		this.buttonTutorialRect.x = (width - this.buttonTutorialRect.width) / 2f;
		this.buttonProfilRect.x = this.buttonTutorialRect.x - 24f - this.buttonProfilRect.width;
		this.buttonSettingsRect.x = this.buttonTutorialRect.x + this.buttonTutorialRect.width + 24f;
		base.Start();
	}

	public override void wbUpdate()
	{
		// IN raises fading by 2 per second, so the background fade takes 0.5 s. The checks run
		// before the increment, so leaving IN happens on the frame after fading is clamped to 1,
		// and it waits while a popup is shown.
		if (this.state == WbMainMenu.states.IN)
		{
			// When saving is enabled and no profile has been chosen, the menu opens the profile
			// chooser at once. The return skips the fading increment that follows.
			if (!WbGuiManager.getInstance().isPopUpShown() && this.fading == 1f && !WbDataAccessManager.getInstance().noSaveMode && !WbGameManager.getInstance().isProfileAlreadyChoosen())
			{
				this.state = WbMainMenu.states.GO;
				this.fading = 0f;
				this.switchToScreen(WbMainMenu.screens.PROFIL_AUSWAEHLEN, false);
				WbErrorManager.enableHomeButton = true;
				return;
			}
			// Otherwise it enters GO once the fade is complete and no popup is open.
			if (!WbGuiManager.getInstance().isPopUpShown() && this.fading == 1f)
			{
				this.state = WbMainMenu.states.GO;
				this.fading = 0f;
			}
			this.fading += Time.deltaTime * 2f;
			if (this.fading > 1f)
			{
				this.fading = 1f;
			}
		}
		else if (this.state == WbMainMenu.states.GO)
		{
			// With no sub-screen open, the layout eases into place. The big header moves down to y
			// 0 and the small header hides at −121. The big buttons move to 289, 248 and 289 with
			// damping times 0.2, 0.25 and 0.3 s, so they arrive staggered. The small row moves to
			// 427.
			if (this.actScreen == WbMainMenu.screens.OFF)
			{
				this.bigHeaderRect.y = Mathf.SmoothDamp(this.bigHeaderRect.y, 0f, ref this.yBigHeaderVelocity, 0.2f);
				this.smallHeaderRect.y = Mathf.SmoothDamp(this.smallHeaderRect.y, -121f, ref this.ySmallHeaderVelocity, 0.2f);
				// Logos, clinic name and figures are not damped themselves. They are pinned at
				// fixed offsets from their header or button, so they move with it.
				this.bigHeaderLogoRect.y = this.bigHeaderRect.y + 36f;
				this.smallHeaderLogoRect.y = this.smallHeaderRect.y + 29f;
				this.clinicNameRect.y = this.bigHeaderRect.y + 115f;
				this.buttonSzenarioRect.y = Mathf.SmoothDamp(this.buttonSzenarioRect.y, 289f, ref this.yBigButtonVelocity[0], 0.2f);
				this.dogRect.y = this.buttonSzenarioRect.y - 161f;
				this.buttonFreiesSpielRect.y = Mathf.SmoothDamp(this.buttonFreiesSpielRect.y, 248f, ref this.yBigButtonVelocity[1], 0.25f);
				this.pigRect.y = this.buttonFreiesSpielRect.y - 182f;
				this.buttonSpielLadenRect.y = Mathf.SmoothDamp(this.buttonSpielLadenRect.y, 289f, ref this.yBigButtonVelocity[2], 0.3f);
				this.rabbitRect.y = this.buttonSpielLadenRect.y - 127f;
				this.buttonProfilRect.y = Mathf.SmoothDamp(this.buttonProfilRect.y, 427f, ref this.ySmallButtonVelocity, 0.2f);
				this.buttonTutorialRect.y = this.buttonProfilRect.y;
				this.buttonSettingsRect.y = this.buttonProfilRect.y;
			}
			else
			{
				// With a sub-screen open, everything moves away. The big header rises by its own
				// height, the small header comes down to 0, the big buttons go above the top to
				// −300, and the small row drops to Screen.height.
				this.bigHeaderRect.y = Mathf.SmoothDamp(this.bigHeaderRect.y, -186f, ref this.yBigHeaderVelocity, 0.2f);
				this.smallHeaderRect.y = Mathf.SmoothDamp(this.smallHeaderRect.y, 0f, ref this.ySmallHeaderVelocity, 0.2f);
				this.bigHeaderLogoRect.y = this.bigHeaderRect.y + 36f;
				this.smallHeaderLogoRect.y = this.smallHeaderRect.y + 29f;
				this.clinicNameRect.y = this.bigHeaderRect.y + 115f;
				this.buttonSzenarioRect.y = Mathf.SmoothDamp(this.buttonSzenarioRect.y, -300f, ref this.yBigButtonVelocity[0], 0.2f);
				this.dogRect.y = this.buttonSzenarioRect.y - 161f;
				this.buttonFreiesSpielRect.y = Mathf.SmoothDamp(this.buttonFreiesSpielRect.y, -300f, ref this.yBigButtonVelocity[1], 0.2f);
				this.pigRect.y = this.buttonFreiesSpielRect.y - 182f;
				this.buttonSpielLadenRect.y = Mathf.SmoothDamp(this.buttonSpielLadenRect.y, -300f, ref this.yBigButtonVelocity[2], 0.25f);
				this.rabbitRect.y = this.buttonSpielLadenRect.y - 127f;
				this.buttonProfilRect.y = Mathf.SmoothDamp(this.buttonProfilRect.y, Screen.height, ref this.ySmallButtonVelocity, 0.3f);
				this.buttonTutorialRect.y = this.buttonProfilRect.y;
				this.buttonSettingsRect.y = this.buttonProfilRect.y;
			}
			// Figure animations advance only in GO, so during IN and OUT each figure stays on its
			// current frame.
			this.updateAnimations();
		}
		else if (this.state == WbMainMenu.states.OUT)
		{
			// OUT fades at 1 per second, so it takes one second. As in IN, completion is reported
			// on the frame after fading reaches 1, and fading is then reset to 0.
			if (this.fading == 1f)
			{
				this.fading = 0f;
				WbGuiManager.getInstance().fadingComplete();
			}
			else
			{
				this.fading += Time.deltaTime;
				if (this.fading > 1f)
				{
					this.fading = 1f;
				}
				// Both headers go to their hidden positions here. In GO, one of the two headers is
				// always shown.
				this.bigHeaderRect.y = Mathf.SmoothDamp(this.bigHeaderRect.y, -186f, ref this.yBigHeaderVelocity, 0.2f);
				this.smallHeaderRect.y = Mathf.SmoothDamp(this.smallHeaderRect.y, -121f, ref this.ySmallHeaderVelocity, 0.2f);
				this.buttonSzenarioRect.y = Mathf.SmoothDamp(this.buttonSzenarioRect.y, -300f, ref this.yBigButtonVelocity[0], 0.2f);
				this.bigHeaderLogoRect.y = this.bigHeaderRect.y + 36f;
				this.smallHeaderLogoRect.y = this.smallHeaderRect.y + 29f;
				this.clinicNameRect.y = this.bigHeaderRect.y + 115f;
				this.dogRect.y = this.buttonSzenarioRect.y - 161f;
				this.buttonFreiesSpielRect.y = Mathf.SmoothDamp(this.buttonFreiesSpielRect.y, -300f, ref this.yBigButtonVelocity[1], 0.2f);
				this.pigRect.y = this.buttonFreiesSpielRect.y - 182f;
				this.buttonSpielLadenRect.y = Mathf.SmoothDamp(this.buttonSpielLadenRect.y, -300f, ref this.yBigButtonVelocity[2], 0.25f);
				this.rabbitRect.y = this.buttonSpielLadenRect.y - 127f;
				this.buttonProfilRect.y = Mathf.SmoothDamp(this.buttonProfilRect.y, Screen.height, ref this.ySmallButtonVelocity, 0.3f);
				this.buttonTutorialRect.y = this.buttonProfilRect.y;
				this.buttonSettingsRect.y = this.buttonProfilRect.y;
			}
		}
	}

	/// <summary>
	/// Runs the same five-phase machine for dog, pig and rabbit, each with its own index, timer and
	/// countdowns. A frame step happens whenever a figure's timer reaches 0.071428575 s, about 14
	/// steps per second. Timers are set to 0 rather than reduced, so leftover time is dropped.
	/// Trace from FORWARD at index 0: frames 1 to 9, WAITING holds 9 for 1 s, BACKWARD runs 8 to 0,
	/// then IDLE, and IDLE2 plays 10, 11 and 12 before returning to 0 and IDLE.
	/// </summary>
	private void updateAnimations()
	{
		if (this.dogState == WbMainMenu.animationstates.FORWARD)
		{
			// An index of 10 or more means FORWARD was requested during the IDLE2 frames.
			// Restarting from 0 lets FORWARD step through 1 to 9.
			if (this.dogAniIndex >= 10)
			{
				this.dogAniIndex = 0;
			}
			this.dogTime += Time.deltaTime;
			// While renderButtons keeps setting FORWARD on each pass, the index stays clamped at
			// 9, and this reset stops WAITING from timing out.
			this.dogTimeOut = 1f;
			if (this.dogTime >= 0.071428575f)
			{
				this.dogTime = 0f;
				this.dogAniIndex++;
				if (this.dogAniIndex >= 9)
				{
					this.dogAniIndex = 9;
					this.dogState = WbMainMenu.animationstates.WAITING;
				}
			}
		}
		else if (this.dogState == WbMainMenu.animationstates.WAITING)
		{
			this.dogTimeOut -= Time.deltaTime;
			if (this.dogTimeOut < 0f)
			{
				this.dogTimeOut = 1f;
				this.dogState = WbMainMenu.animationstates.BACKWARD;
			}
		}
		else if (this.dogState == WbMainMenu.animationstates.BACKWARD)
		{
			this.dogTime += Time.deltaTime;
			if (this.dogTime >= 0.071428575f)
			{
				this.dogTime = 0f;
				this.dogAniIndex--;
				// Reaching 0 ends the cycle in IDLE, which then schedules IDLE2.
				if (this.dogAniIndex <= 0)
				{
					this.dogAniIndex = 0;
					this.dogState = WbMainMenu.animationstates.IDLE;
				}
			}
		}
		else if (this.dogState == WbMainMenu.animationstates.IDLE)
		{
			// A negative countdown means none is running, so a new wait of 5 to 10 seconds is
			// drawn. Otherwise it counts down and starts IDLE2 at frame 10 once the value drops
			// below 0.
			if (this.dogBlinkWaitTime < 0f)
			{
				this.dogBlinkWaitTime = UnityEngine.Random.Range(0f, 5f) + 5f;
			}
			else
			{
				this.dogBlinkWaitTime -= Time.deltaTime;
				if (this.dogBlinkWaitTime < 0f)
				{
					this.dogState = WbMainMenu.animationstates.IDLE2;
					this.dogAniIndex = 10;
				}
			}
		}
		else if (this.dogState == WbMainMenu.animationstates.IDLE2)
		{
			this.dogTime += Time.deltaTime;
			this.dogTimeOut = 1f;
			if (this.dogTime >= 0.071428575f)
			{
				this.dogTime = 0f;
				this.dogAniIndex++;
				// Frame 13 is never drawn, because the index wraps to 0 in the same update.
				if (this.dogAniIndex == 13)
				{
					this.dogAniIndex = 0;
					this.dogState = WbMainMenu.animationstates.IDLE;
				}
			}
		}
		// Pig uses the same machine as the dog above.
		if (this.pigState == WbMainMenu.animationstates.FORWARD)
		{
			if (this.pigAniIndex >= 10)
			{
				this.pigAniIndex = 0;
			}
			this.pigTime += Time.deltaTime;
			this.pigTimeOut = 1f;
			if (this.pigTime >= 0.071428575f)
			{
				this.pigTime = 0f;
				this.pigAniIndex++;
				if (this.pigAniIndex >= 9)
				{
					this.pigAniIndex = 9;
					this.pigState = WbMainMenu.animationstates.WAITING;
				}
			}
		}
		else if (this.pigState == WbMainMenu.animationstates.WAITING)
		{
			this.pigTimeOut -= Time.deltaTime;
			if (this.pigTimeOut < 0f)
			{
				this.pigTimeOut = 1f;
				this.pigState = WbMainMenu.animationstates.BACKWARD;
			}
		}
		else if (this.pigState == WbMainMenu.animationstates.BACKWARD)
		{
			this.pigTime += Time.deltaTime;
			if (this.pigTime >= 0.071428575f)
			{
				this.pigTime = 0f;
				this.pigAniIndex--;
				if (this.pigAniIndex <= 0)
				{
					this.pigAniIndex = 0;
					this.pigState = WbMainMenu.animationstates.IDLE;
				}
			}
		}
		else if (this.pigState == WbMainMenu.animationstates.IDLE)
		{
			if (this.pigBlinkWaitTime < 0f)
			{
				this.pigBlinkWaitTime = UnityEngine.Random.Range(0f, 5f) + 5f;
			}
			else
			{
				this.pigBlinkWaitTime -= Time.deltaTime;
				if (this.pigBlinkWaitTime < 0f)
				{
					this.pigState = WbMainMenu.animationstates.IDLE2;
					this.pigAniIndex = 10;
				}
			}
		}
		else if (this.pigState == WbMainMenu.animationstates.IDLE2)
		{
			this.pigTime += Time.deltaTime;
			this.pigTimeOut = 1f;
			if (this.pigTime >= 0.071428575f)
			{
				this.pigTime = 0f;
				this.pigAniIndex++;
				if (this.pigAniIndex == 13)
				{
					this.pigAniIndex = 0;
					this.pigState = WbMainMenu.animationstates.IDLE;
				}
			}
		}
		// Rabbit uses the same machine. It only gets a FORWARD request while its button is drawn,
		// which is when noSaveMode is off.
		if (this.rabbitState == WbMainMenu.animationstates.FORWARD)
		{
			if (this.rabbitAniIndex >= 10)
			{
				this.rabbitAniIndex = 0;
			}
			this.rabbitTime += Time.deltaTime;
			this.rabbitTimeOut = 1f;
			if (this.rabbitTime >= 0.071428575f)
			{
				this.rabbitTime = 0f;
				this.rabbitAniIndex++;
				if (this.rabbitAniIndex >= 9)
				{
					this.rabbitAniIndex = 9;
					this.rabbitState = WbMainMenu.animationstates.WAITING;
				}
			}
		}
		else if (this.rabbitState == WbMainMenu.animationstates.WAITING)
		{
			this.rabbitTimeOut -= Time.deltaTime;
			if (this.rabbitTimeOut < 0f)
			{
				this.rabbitTimeOut = 1f;
				this.rabbitState = WbMainMenu.animationstates.BACKWARD;
			}
		}
		else if (this.rabbitState == WbMainMenu.animationstates.BACKWARD)
		{
			this.rabbitTime += Time.deltaTime;
			if (this.rabbitTime >= 0.071428575f)
			{
				this.rabbitTime = 0f;
				this.rabbitAniIndex--;
				if (this.rabbitAniIndex <= 0)
				{
					this.rabbitAniIndex = 0;
					this.rabbitState = WbMainMenu.animationstates.IDLE;
				}
			}
		}
		else if (this.rabbitState == WbMainMenu.animationstates.IDLE)
		{
			if (this.rabbitBlinkWaitTime < 0f)
			{
				this.rabbitBlinkWaitTime = UnityEngine.Random.Range(0f, 5f) + 5f;
			}
			else
			{
				this.rabbitBlinkWaitTime -= Time.deltaTime;
				if (this.rabbitBlinkWaitTime < 0f)
				{
					this.rabbitState = WbMainMenu.animationstates.IDLE2;
					this.rabbitAniIndex = 10;
				}
			}
		}
		else if (this.rabbitState == WbMainMenu.animationstates.IDLE2)
		{
			this.rabbitTime += Time.deltaTime;
			this.rabbitTimeOut = 1f;
			if (this.rabbitTime >= 0.071428575f)
			{
				this.rabbitTime = 0f;
				this.rabbitAniIndex++;
				if (this.rabbitAniIndex == 13)
				{
					this.rabbitAniIndex = 0;
					this.rabbitState = WbMainMenu.animationstates.IDLE;
				}
			}
		}
	}

	/// <summary>
	/// Draws back to front: the black base, then the background, then the headers, then the
	/// buttons, and last the open sub-screen so it covers the menu. During IN and OUT the
	/// background alpha comes from fading and is reset to 1 afterwards, so later labels are drawn
	/// opaque.
	/// </summary>
	public override void renderMe()
	{
		GUI.Label(this.backgroundRect, string.Empty, this.blackBackGroundStyle);
		if (this.state == WbMainMenu.states.IN)
		{
			WbGuiManager.setGlobalAlphaValue(this.fading);
			GUI.Label(this.backgroundRect, string.Empty, this.backGroundStyle);
			WbGuiManager.setGlobalAlphaValue(1f);
		}
		else if (this.state == WbMainMenu.states.OUT)
		{
			WbGuiManager.setGlobalAlphaValue(1f - this.fading);
			GUI.Label(this.backgroundRect, string.Empty, this.backGroundStyle);
			WbGuiManager.setGlobalAlphaValue(1f);
		}
		else
		{
			GUI.Label(this.backgroundRect, string.Empty, this.backGroundStyle);
		}
		// The two headers are drawn in opposite orders. With no sub-screen the big header ends up
		// on top of the small one; otherwise the small header does. The clinic name from the
		// current profile appears only in the first case.
		if (this.actScreen == WbMainMenu.screens.OFF)
		{
			GUI.Label(this.smallHeaderRect, string.Empty, this.smallHeaderStyle);
			GUI.Label(this.smallHeaderLogoRect, string.Empty, this.mtkLogo[(int)WbTextProvider.getLanguage()]);
			GUI.Label(this.bigHeaderRect, string.Empty, this.bigHeaderStyle);
			GUI.Label(this.clinicNameRect, WbGamerProfile.getCurrentProfile().getClinicName(), this.clinicNameStyle);
			GUI.Label(this.bigHeaderLogoRect, string.Empty, this.mtkLogo[(int)WbTextProvider.getLanguage()]);
		}
		else
		{
			GUI.Label(this.bigHeaderRect, string.Empty, this.bigHeaderStyle);
			GUI.Label(this.clinicNameRect, string.Empty, this.clinicNameStyle);
			GUI.Label(this.bigHeaderLogoRect, string.Empty, this.mtkLogo[(int)WbTextProvider.getLanguage()]);
			GUI.Label(this.smallHeaderRect, string.Empty, this.smallHeaderStyle);
			GUI.Label(this.smallHeaderLogoRect, string.Empty, this.mtkLogo[(int)WbTextProvider.getLanguage()]);
		}
		this.renderButtons();
		if (this.actScreen != WbMainMenu.screens.OFF)
		{
			this.screenToRender.renderMe();
		}
	}

	/// <summary>
	/// Draws each button inside groupRect and acts on its returned flags in the same pass. Each
	/// button gets true as its second argument only while state is GO and actScreen is OFF. Each
	/// figure label is drawn right after its button, using the frame chosen by updateAnimations.
	/// </summary>
	public void renderButtons()
	{
		GUI.BeginGroup(this.groupRect);
		this.buttonState = WbGuiComponents.WbButton(this.buttonSzenarioRect, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.bigButton, 20, this.szenarioButtonString);
		if (this.buttonState[1])
		{
			this.switchToScreen(WbMainMenu.screens.SZENARIO, false);
		}
		if (this.buttonState[0])
		{
			this.dogState = WbMainMenu.animationstates.FORWARD;
		}
		GUI.Label(this.dogRect, string.Empty, this.dogFocusAnimation[this.dogAniIndex]);
		this.buttonState = WbGuiComponents.WbButton(this.buttonFreiesSpielRect, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.bigButton, 20, this.freiesSpielButtonString);
		if (this.buttonState[1])
		{
			this.switchToScreen(WbMainMenu.screens.FREIES_SPIEL, false);
		}
		if (this.buttonState[0])
		{
			this.pigState = WbMainMenu.animationstates.FORWARD;
		}
		GUI.Label(this.pigRect, string.Empty, this.pigFocusAnimation[this.pigAniIndex]);
		// In noSaveMode the load-game button and the rabbit figure are left out, and so is the
		// profile button below.
		if (!WbDataAccessManager.getInstance().noSaveMode)
		{
			this.buttonState = WbGuiComponents.WbButton(this.buttonSpielLadenRect, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.bigButton, 20, this.spielLadenButtonString);
			if (this.buttonState[1])
			{
				this.switchToScreen(WbMainMenu.screens.SPIEL_LADEN, false);
			}
			if (this.buttonState[0])
			{
				this.rabbitState = WbMainMenu.animationstates.FORWARD;
			}
			GUI.Label(this.rabbitRect, string.Empty, this.rabbitFocusAnimation[this.rabbitAniIndex]);
		}
		if (!WbDataAccessManager.getInstance().noSaveMode)
		{
			if (WbGuiComponents.WbButton(this.buttonProfilRect, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.smallButton, 5, this.profileButtonString)[1])
			{
				this.switchToScreen(WbMainMenu.screens.PROFIL_AUSWAEHLEN, false);
			}
		}
		if (WbGuiComponents.WbButton(this.buttonTutorialRect, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.smallButton, 5, this.tutorialButtonString)[1])
		{
			// The tutorial button starts a scenario directly through WbGameManager instead of
			// opening a sub-screen.
			WbGameManager.getInstance().loadScenario(9, WbServerity.Easy);
		}
		if (WbGuiComponents.WbButton(this.buttonSettingsRect, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.smallButton, 5, this.settingsButtonString)[1])
		{
			this.switchToScreen(WbMainMenu.screens.EINSTELLUNGEN, false);
		}
		// In debugVersion only, an extra button 45 px below the tutorial button loads the text of
		// debugSaveGame as a savegame.
		if (WbGameManager.getInstance().debugVersion)
		{
			Rect r = new Rect(this.buttonTutorialRect.x, this.buttonTutorialRect.y + 45f, this.buttonTutorialRect.width, this.buttonTutorialRect.height);
			if (WbGuiComponents.WbButton(r, this.state == WbMainMenu.states.GO && this.actScreen == WbMainMenu.screens.OFF, false, this.smallButton, 5, "Debug Game")[1])
			{
				WbGameManager.getInstance().loadSavegame(WbGameManager.getInstance().debugSaveGame.text);
			}
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Starts OUT for the menu and, if a sub-screen is open, its own slide-out. wbUpdate later
	/// reports the end of OUT through fadingComplete. Always returns false.
	/// </summary>
	public override bool fadeOut()
	{
		if (this.actScreen != WbMainMenu.screens.OFF)
		{
			this.screenToRender.fadeOut();
		}
		this.state = WbMainMenu.states.OUT;
		return false;
	}

	/// <summary>
	/// Maps a screens value to the matching component on this GameObject, makes it current and
	/// starts its IN phase. fromScreen is read before actScreen changes, so the new screen can
	/// return to it. With backwards true, the target keeps its stored back screen rather than
	/// pointing at the screen just left. Example: pressing Szenario from the menu opens SZENARIO
	/// with back screen OFF.
	/// </summary>
	public void switchToScreen(WbMainMenu.screens screen, bool backwards)
	{
		WbMainMenu.screens fromScreen = this.actScreen;
		switch (screen)
		{
		case WbMainMenu.screens.SZENARIO:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbSzenarioScreen));
			this.actScreen = WbMainMenu.screens.SZENARIO;
			break;
		case WbMainMenu.screens.PROFIL_AUSWAEHLEN:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbChooseProfileScreen));
			this.actScreen = WbMainMenu.screens.PROFIL_AUSWAEHLEN;
			break;
		case WbMainMenu.screens.PROFIL_LOESCHEN:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbEraseProfileScreen));
			this.actScreen = WbMainMenu.screens.PROFIL_LOESCHEN;
			break;
		case WbMainMenu.screens.PROFIL_ERSTELLEN:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbCreateProfileScreen));
			this.actScreen = WbMainMenu.screens.PROFIL_ERSTELLEN;
			break;
		case WbMainMenu.screens.EINSTELLUNGEN:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbSettingsScreen));
			this.actScreen = WbMainMenu.screens.EINSTELLUNGEN;
			break;
		case WbMainMenu.screens.SPIEL_LADEN:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbLoadGameScreen));
			this.actScreen = WbMainMenu.screens.SPIEL_LADEN;
			break;
		case WbMainMenu.screens.MITWIRKENDE:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbCreditsScreen));
			this.actScreen = WbMainMenu.screens.MITWIRKENDE;
			break;
		case WbMainMenu.screens.FREIES_SPIEL:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbFreeGameScreen));
			this.actScreen = WbMainMenu.screens.FREIES_SPIEL;
			break;
		case WbMainMenu.screens.TASTATUR:
			this.screenToRender = (WbMainMenuScreen)base.GetComponent(typeof(WbTastaturScreen));
			this.actScreen = WbMainMenu.screens.TASTATUR;
			break;
		case WbMainMenu.screens.OFF:
			this.screenToRender = null;
			this.actScreen = WbMainMenu.screens.OFF;
			break;
		}
		// OFF clears screenToRender, so nothing is started. Values with no case, such as MAIN,
		// leave both fields as they were.
		if (this.screenToRender != null)
		{
			this.screenToRender.startRendering();
			if (!backwards)
			{
				this.screenToRender.setBackScreen(fromScreen);
			}
		}
	}
}
