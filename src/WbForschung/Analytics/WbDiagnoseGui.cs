/*
 * Drives the on-screen interface of a pet diagnosis minigame with Unity's immediate-mode GUI.
 * wbUpdate advances several frame-based state machines: the top-level gui state, the in-game
 * layout phase, the thermometer/scale element and the heart effect. renderMe then draws whatever
 * the current rects hold. Most animation runs through a shared progress value, `fading`, which
 * climbs from 0 by Time.deltaTime times a per-phase speed, is clamped at 1 and is reset to 0 when
 * one phase hands over to the next. Other components push data in through setters and poll results
 * through getters such as isPauseMenuExit. setInstruments must run before the GAME state is
 * updated or drawn, because it builds the ring button arrays those paths index.
 */
using System;
using UnityEngine;

public partial class WbDiagnoseGui:WbGuiStateBase{
	
	/// <summary>
	/// Phases of the display below the minimap. It slides in (FADEIN), rests with its marker easing
	/// back to the middle (IDLE), moves its marker toward endPoint (AKTIV), slides out (FADEOUT),
	/// or is not drawn at all (DISABLED).
	/// </summary>
	public enum WbMgElementState{
		FADEIN,
		IDLE,
		AKTIV,
		FADEOUT,
		DISABLED
	}
	
	/// <summary>
	/// Phases of the in-game layout. The usual start runs FADEIN, PROF, BUBBLE and then ALLCLOSED.
	/// From ALLCLOSED either the ring (RINGOPENING to RINGCLOSING) or the overview overlay
	/// (OVERLAYOPENING to OVERLAYCLOSING) opens, and each returns to ALLCLOSED. FADEOUT leads to
	/// the popup or the result screen.
	/// </summary>
	public enum WbMgGameState{
		FADEIN,
    	PROF,
    	BUBBLE,
		BUBBLECONTENT,
    	ALLCLOSED,
    	RINGOPENING,
    	RINGGO,
		RINGCHECKCLOSING,
    	RINGCLOSING,
    	OVERLAYOPENING,
    	OVERLAYGO,
		OVERLAYCLOSING,
		FADEOUT
	}
	
	/// <summary>
	/// Top-level mode. IDLE makes wbUpdate return at once, and renderMe draws nothing of its own in
	/// PAUSEMENU.
	/// </summary>
	public enum WbMgGuiState{
		GAMESTART,
		IDLE,
		GAME,
		PAUSEMENU,
		RESULT
	}
	
	public enum WbMgPauseAnimState{
		DARKEN,
		IN,
		BUTTONS,
		IDLE,
		OUT_EXIT,
		OUT_CONTINUE,
		UNDARKEN
	}

	public WbDiagStartScreen startScreen;
	public WbDiagEndScreen endScreen;
	public WbDiagnoseLogic gameLogic;
	
	/// <summary>
	/// Starts as GAMESTART, the enum's first member, so the start screen is drawn until another
	/// state is set.
	/// </summary>
	protected WbMgGuiState guiState;
	/// <summary>
	/// The ring is drawn around ringCenterCurrent, which is lerped between the left-edge center and
	/// the screen center as the ring opens and closes.
	/// </summary>
	private Vector2 ringCenterSmall;
	private Vector2 ringCenterBig;
	private Vector2 ringCenterCurrent;
	
	public Texture2D smalIconBG;
	public Texture2D bigIconBg;
	
	
	/// <summary>
	/// setInstruments picks from these by instrument index, or by 15 + index when both rows are
	/// set, so each array needs at least 30 entries.
	/// </summary>
	public Texture2D[] smallIconsComplete;
	public Texture2D[] bigIconsComplete; 

	

	
	/// <summary>
	/// One icon per ring button in ring order, filled by setInstruments for the current session.
	/// </summary>
	private Texture2D[] smallIcons;
	private Texture2D[] bigIcons;

	public GUIStyle buttonStyle;
	public GUIStyle textPanelStyle;
	public GUIStyle textPanelProf;
	public GUIStyle diagTextStyle;
	public GUIStyle shapePetStyle;
	public GUIStyle shapeOverviewStyle;
	public GUIStyle alimentDisplayBGStyle;
	public GUIStyle alimentDisplayElementStyle;
	public GUIStyle alimentRollOverStyle;
	public GUIStyle alimentTextStyle;
	public GUIStyle ailmentHeartA;
	public GUIStyle ailmentHeartB;
	public GUIStyle ailmentHeartC;
	public GUIStyle ailmentHeartD;
	public GUIStyle hotspotMiniMapBG;
	public GUIStyle hotspotMiniMapFull;
	public GUIStyle hotspotMiniMapHead;
	public GUIStyle hotspotMiniMapBack;
	public GUIStyle hotspotMiniMapBelly;
	public GUIStyle hotspotMiniMapLeg;
	public GUIStyle hotspotMiniMapBum;
	public GUIStyle waageAnzeige;
	public GUIStyle tmpAnzeige;
	public GUIStyle hoverElement;

    //pauseAnimation
    protected WbMgPauseAnimState pauseState;

    //gameState
	protected WbMgGameState gameState;
	
	/// <summary>
	/// textPanelRect is the resting layout; textPanelRectAct is the animated copy that is actually
	/// drawn.
	/// </summary>
	private Rect textPanelRect;
	private Rect textPanelRectAct;
	private Rect textPanelElementRect;
	/// <summary>
	/// Clip rect for the professor image; actProfRect slides inside it, so a y of 300 puts the
	/// image out of view.
	/// </summary>
	public Rect visibleProfRect;
	private Rect actProfRect;
	private Rect bubbleRect;
	private Rect actBubbleRect;
	private Rect miniMapHotspotRect;

	public Rect actMiniMapHotspotRect; //setter
	public Rect visibleTextRect;
	private Rect heartRect;
	

	/// <summary>
	/// Each Small/Big/Act triple works the same way: Act is what gets drawn, and the overlay phases
	/// lerp it between the Small and Big layouts.
	/// </summary>
	private Rect shapePetRectSmall;
	private Rect shapePetRectBig;
	private Rect shapePetRectAct;
	
	private Rect shapeOverviewRectSmall;
	private Rect shapeOverviewRectBig;
	private Rect shapeOverviewRectAct;
	/// <summary>
	/// Padded frame around the overview; only the two overlay phases set it.
	/// </summary>
	private Rect shapeHoverOverviewRect;
	
	private Rect[] ailmentBGRectSmall;
    private Rect[] ailmentBGRectBig;
    private Rect[] ailmentBGRectAct;
	
	/// <summary>
	/// Group rects clip the filled bar element; their width is the background width times the
	/// ailment value.
	/// </summary>
	private Rect[] ailmentGroupRectSmall;
    private Rect[] ailmentGroupRectBig;
    private Rect[] ailmentGroupRectAct;
	private Rect[] ailmentTextRect;
	private Rect[] ailmentRolloverRect;
	/// <summary>
	/// Hit areas for checkHover, one per row of the enlarged overlay.
	/// </summary>
	private Rect[] ailmentHoverRect;
	
	private Rect showElementRect;
	private Rect actShowElementRect;
	private Rect hoverRect;
	private Rect elementRect;
	
	/// <summary>
	/// Row under the pointer in the open overlay, or -1 for none; the old value detects changes so
	/// the rollover sound plays once per new row.
	/// </summary>
	private int selectHoverAilment = -1;
	private int oldSelectHoverAilment = -1;
	
	private string[] ailmentTextNames;
	
	private string animalName = "Oskar";
	
	private WbGuiManager guiManager = null;
    
	private bool pauseMenuExit = false;
    private bool pauseMenuContinue = false;

    private bool askingUser = false;

    /// <summary>
    /// Progress of the current gameState phase, from 0 to 1.
    /// </summary>
    private float fading = 0;
	/// <summary>
	/// Separate progress for the element display, so that display can animate while a gameState
	/// phase runs.
	/// </summary>
	private float fadingElement =0;
	/// <summary>
	/// Per-button SmoothDamp velocities for the focused ring layout, sized in initRingMenu.
	/// </summary>
	private float[] yVelocity;
	private float[] xVelocity;
	private Rect[] buttonRects;
	/// <summary>
	/// Ring focus as a 1-based button number. RINGGO uses the focused layout only when the value is
	/// above 0.
	/// </summary>
	private int buttonWithFocus = 0;
	
	private float currentAngle = 0;
	private float angleStep;
	private float radius;
	private float radiusSmall;
	private float radiusBig;
	private float[] ailmentValue;

    /// <summary>
    /// Seconds without the nunchuk before an open ring starts to close.
    /// </summary>
    public float ringMaxIdleTime = 5f;
    private float ringIdleTime = 0f;
    /// <summary>
    /// Seconds the pointer may stay off the open overlay before it closes.
    /// </summary>
    public float overlayMaxIdleTime = 1f;
	
    private float overlayIdleTime = 0f;
	
	private bool isNunchukAktive = false;
	
	public GUIStyle debugStyle;
	public Rect debugRect;
	
	/// <summary>
	/// Static copy of the button spacing in degrees, written by initRingMenu.
	/// </summary>
	public static float AngleStep;
	
	/// <summary>
	/// Set by gameExit; when FADEOUT ends it selects the result screen instead of a popup.
	/// </summary>
	private bool gameWillExitFlag = false;
	private WbMgElementState elementState = WbMgElementState.DISABLED;
	
	
	private bool textVisible = false;
	
	private float heart1Value = 0f;
	private float heart2Value = 0f;
	private float heart3Value = 0f;
	private float heart4Value = 0f;
	
	/// <summary>
	/// Seconds since the heart effect started; it staggers the four heart alphas.
	/// </summary>
	private float heartTime = 0f;
	private bool heartActive;
	
	/// <summary>
	/// Instrument position in GUI coordinates, written by setInstrumentPos; the hearts are placed
	/// above it while instrument3D is true.
	/// </summary>
	private Vector3 instrument3DPosition = new Vector3();
	
	private bool instrument3D = true;
	
	/// <summary>
	/// Target x of the element marker in AKTIV: 30, 80 or 130, set by setElementEndPoint.
	/// </summary>
	private int endPoint = 0;
	
	
	/// <summary>
	/// Last value passed to setElementAktiv, so only changes restart the marker animation.
	/// </summary>
	private bool elementRunning = false;
	
	private WbHotspotProvider hotspots = null;
	// Reference to the singleton instance
    private static WbDiagnoseGui instance;
	
	/// <summary>
	/// True while the pointer is over the overview and the cursor has been swapped; it makes each
	/// swap happen once per enter and once per leave.
	/// </summary>
	public bool cursorChanged = false;
	
	private bool waageFlag = false;
	
	/// <summary>
	/// Remembers that the element was visible when a pause began, so resetPauseMenu can fade it
	/// back in.
	/// </summary>
	private bool elementAktiv = false;
	
	private bool cursorShown = true;
	
	private WbCursor cursor;
	/// <summary>
	/// Cursor that was active before the overview swapped it, restored when the pointer leaves.
	/// </summary>
	private Texture backupCursor;
	
	public WbTextScrollBox textScrollBox = null;
  
    //get instance
    public static WbDiagnoseGui getInstance() {
      
      // Throws until Awake has stored an instance.
      if (instance == null) {
        throw new WbException("Komponente WbDiagnoseGui existiert noch nicht");
      }

      return instance;
    }
	
	//singleton, the hotspot provider of the pet registers with it
	public void Awake()
	{
		// Stored in Awake so getInstance works for other components once this one has woken.
		instance = this;
	}
	
	//layout of the game gui; the diagnose logic hands the gui to the gui manager (setDiagnoseGui), so it does not register itself
	public override void Start()
	{
		guiManager = WbGuiManager.getInstance();
		cursor = WbCursor.getInstance();
		float w = guiManager.aspectRatio.x;
		float h = guiManager.aspectRatio.y;
		
		//text panel with bubble at the bottom, the professor beside it, minimap top right
		textPanelRect = new Rect(visibleProfRect.x + visibleProfRect.width, h - 170, 700, 160);
		// The panel starts 100 below the bottom edge and FADEIN raises it to textPanelRect.y.
		textPanelRectAct = new Rect(textPanelRect.x, h + 100, textPanelRect.width, textPanelRect.height);
		textPanelElementRect = new Rect(0, 0, textPanelRect.width, textPanelRect.height);
		bubbleRect = new Rect(0, 0, textPanelRect.width, textPanelRect.height);
		// The bubble starts collapsed to zero height at its vertical middle, and the BUBBLE phase
		// opens it outward.
		actBubbleRect = new Rect(bubbleRect.x, bubbleRect.y + bubbleRect.height/2, bubbleRect.width, 0);
		// The professor starts 300 down inside its clip rect, out of sight until the PROF phase.
		actProfRect = new Rect(0, 300, visibleProfRect.width, visibleProfRect.height);
		miniMapHotspotRect = new Rect(w - 220, 20, 200, 150);
		// The minimap starts above the screen at y -150.
		actMiniMapHotspotRect = new Rect(miniMapHotspotRect.x, -150, miniMapHotspotRect.width, miniMapHotspotRect.height);
		heartRect = new Rect(0, 0, 108, 64);
		
		//instrument ring: small at the left edge, big in the middle while choosing
		ringCenterSmall = new Vector2(90, h/2);
		ringCenterBig = new Vector2(w/2, h/2);
		ringCenterCurrent = ringCenterSmall;
		radiusSmall = 50;
		radiusBig = 200;
		radius = radiusSmall;
		
		//overview panel with the six ailment bars top left, big in the middle while the pointer rests on it
		shapePetRectSmall = new Rect(20, 10, 220, 40);
		shapePetRectBig = new Rect(w/2 - 260, 40, 520, 50);
		shapeOverviewRectSmall = new Rect(20, 50, 220, 140);
		shapeOverviewRectBig = new Rect(w/2 - 260, 90, 520, 420);
		shapePetRectAct = shapePetRectSmall;
		shapeOverviewRectAct = shapeOverviewRectSmall;
		
		ailmentValue = new float[6];
		ailmentBGRectSmall = new Rect[6];
		ailmentBGRectBig = new Rect[6];
		ailmentBGRectAct = new Rect[6];
		ailmentGroupRectSmall = new Rect[6];
		ailmentGroupRectBig = new Rect[6];
		ailmentGroupRectAct = new Rect[6];
		ailmentTextRect = new Rect[6];
		ailmentRolloverRect = new Rect[6];
		ailmentHoverRect = new Rect[6];
		for (int i = 0; i < 6; i++)
		{
			// Small bars stack 20 apart from y 60, so bar 5 sits at y 160; big bars stack 65 apart
			// from y 110, so bar 5 sits at y 435.
			ailmentBGRectSmall[i] = new Rect(30, 60 + i*20, 200, 14);
			ailmentBGRectBig[i] = new Rect(w/2 - 240, 110 + i*65, 260, 40);
			ailmentBGRectAct[i] = ailmentBGRectSmall[i];
			ailmentGroupRectSmall[i] = ailmentBGRectSmall[i];
			ailmentGroupRectBig[i] = ailmentBGRectBig[i];
			ailmentGroupRectAct[i] = ailmentBGRectAct[i];
			ailmentTextRect[i] = new Rect(w/2 + 30, 110 + i*65, 210, 40);
			ailmentRolloverRect[i] = new Rect(w/2 - 250, 105 + i*65, 500, 50);
			ailmentHoverRect[i] = ailmentRolloverRect[i];
			// setAilmentValue writes into the rect arrays built above, so this call must come
			// after them; every bar starts half full.
			setAilmentValue(i, 0.5f);
		}
		
		//thermometer and scale display below the minimap
		showElementRect = new Rect(w - 220, 190, 200, 60);
		// The element display starts above the screen at y -50.
		actShowElementRect = new Rect(showElementRect.x, -50, showElementRect.width, showElementRect.height);
		elementRect = new Rect(0, 0, 200, 60);
		hoverRect = new Rect(80, 0, 20, 60);
	}
	
	// Update is called once per frame
	public override void wbUpdate () {
		
		// IDLE skips all timing, so no animation advances and no input is polled.
		if(guiState == WbDiagnoseGui.WbMgGuiState.IDLE)
				return;
		
		switch(guiState){
		case WbMgGuiState.GAME:
			switch(gameState){
			case WbMgGameState.FADEIN:
				
				// Speed 1, so the slide-in lasts about one second.
				fading = fading + Time.deltaTime ;
				if(fading > 1.0f)
					fading = 1.0f;
				
				ringCenterCurrent.y = ringCenterSmall.y;
				// The ring slides in from x -100 to its small center.
				ringCenterCurrent.x = WbGuiComponents.brrr(-100,ringCenterSmall.x,fading);
				radius = radiusSmall;
				// The start angle runs from 0 to 180 degrees, so the ring turns while it arrives.
				currentAngle = WbGuiComponents.brrr(0,180,fading)* Mathf.Deg2Rad;
				// Buttons are spaced evenly; with 6 buttons they sit 60 degrees apart.
				angleStep = 360f/buttonRects.Length;
				for (int i = 0;i<buttonRects.Length;i++)
				{
						
					
					buttonRects[i].width = 32;
					buttonRects[i].height = 32;
					
					// Each rect is centered on the point at radius and angle. GUI y grows
					// downward, so increasing angles run clockwise on screen.
					buttonRects[i].x =ringCenterCurrent.x-buttonRects[i].width/2 + radius* Mathf.Cos(currentAngle);
					buttonRects[i].y =ringCenterCurrent.y-buttonRects[i].height/2 + radius* Mathf.Sin(currentAngle);
					
					currentAngle += angleStep* Mathf.Deg2Rad;
				}
				
				// Rect is a struct, so the small layout is copied and only the copy's y is
				// animated.
				shapePetRectAct=shapePetRectSmall;
				shapePetRectAct.y = WbGuiComponents.brrr(-100,shapePetRectSmall.y,fading);
				
				shapeOverviewRectAct = shapeOverviewRectSmall;
				shapeOverviewRectAct.y = WbGuiComponents.brrr(-500,shapeOverviewRectSmall.y,fading);
				
				for (int i = 0; i<ailmentGroupRectAct.Length;i++)
				{
					ailmentBGRectAct[i] = ailmentBGRectSmall[i];
					ailmentBGRectAct[i].y = WbGuiComponents.brrr(-500,ailmentBGRectSmall[i].y,fading);
					
					ailmentGroupRectAct[i] = ailmentGroupRectSmall[i];
					// The group rect follows its background bar's y so the filled part stays on
					// top of the bar.
					ailmentGroupRectAct[i].y = WbGuiComponents.brrr(-500,ailmentBGRectSmall[i].y,fading);
				}
				
				textPanelRectAct.y = WbGuiComponents.brrr(Screen.height+100,textPanelRect.y,fading);
				
				actMiniMapHotspotRect.y = WbGuiComponents.brrr(-150,miniMapHotspotRect.y,fading);
				
				// The exact comparison holds because fading is clamped to exactly 1.0f above.
				if(fading == 1.0f)
				{
					fading = 0;
					gameState = WbMgGameState.PROF;
				}
				break;
			case WbMgGameState.PROF:
				// Speed 3, so the professor rises from 300 to 0 in about a third of a second.
				fading = fading + Time.deltaTime * 3;
				if(fading > 1.0f)
					fading = 1.0f;
				
				actProfRect.y = Mathf.SmoothStep(300,0,fading);
				
				if(fading == 1.0f)
				{
					fading = 0;
					gameState = WbMgGameState.BUBBLE;
				}
				break;
			case WbMgGameState.BUBBLE:
				fading = fading + Time.deltaTime * 3;
				if(fading > 1.0f)
					fading = 1.0f;
				
				// The bubble opens from its middle: y goes from center to top while height goes
				// from 0 to full. With height 160, y starts 80 lower.
				actBubbleRect.y = Mathf.SmoothStep(bubbleRect.y + bubbleRect.height/2,bubbleRect.y,fading);
				actBubbleRect.height = Mathf.SmoothStep(0,bubbleRect.height,fading);
				
				if(fading == 1.0f)
				{
					fading = 0;
					// The text is shown only once the bubble is fully open.
					textVisible = true;
					gameState = WbMgGameState.ALLCLOSED;
				}
				break;
			case WbMgGameState.ALLCLOSED:
				// The nunchuk takes priority over hovering the overview.
				if(isNunchukAktive)
				{
					
					gameState = WbMgGameState.RINGOPENING;			
					gameLogic.playSound(2);
				}
				else if(shapeOverviewRectAct.Contains(guiManager.mousePositionToRender))
				{
					// Hover dwell: the timer rises at twice real time, so after about 0.5 s of
					// continuous hover the overlay opens; leaving the overview resets it.
					overlayIdleTime += 2 * Time.deltaTime;
					
					if(overlayIdleTime > 1f)
					{
						gameState = WbMgGameState.OVERLAYOPENING;
						overlayIdleTime = 0;
						gameLogic.playSound(4);
					}
				}
				else
				{
					overlayIdleTime = 0;
				}
				break;
			case WbMgGameState.RINGOPENING:
				fading = fading + 2* Time.deltaTime;
				if(fading > 1.0f)
					fading = 1;
				
				// Opening moves the ring to the screen center, grows the radius from 50 to 200 and
				// the buttons from 32 to 64, and turns the start angle from 180 to 360 degrees.
				ringCenterCurrent.x = Mathf.Lerp(ringCenterSmall.x,ringCenterBig.x,fading);
				ringCenterCurrent.y = Mathf.Lerp(ringCenterSmall.y,ringCenterBig.y,fading);
				radius = Mathf.Lerp(radiusSmall,radiusBig,fading);
				currentAngle = Mathf.Lerp(180,360,fading)* Mathf.Deg2Rad;
				angleStep = 360f/buttonRects.Length;
				for (int i = 0;i<buttonRects.Length;i++)
				{
						
					
					buttonRects[i].width = Mathf.Lerp(32,64,fading);
					buttonRects[i].height = Mathf.Lerp(32,64,fading);
					
					buttonRects[i].x =ringCenterCurrent.x-buttonRects[i].width/2 + radius* Mathf.Cos(currentAngle);
					buttonRects[i].y =ringCenterCurrent.y-buttonRects[i].height/2 + radius* Mathf.Sin(currentAngle);
					
					currentAngle += angleStep* Mathf.Deg2Rad;
				}
				
				if(fading == 1.0f)
				{
					fading = 0;
					gameState = WbMgGameState.RINGGO;	
					// Resetting here makes the RINGGO timeout count from the moment the ring is
					// fully open.
					ringIdleTime = 0;				
				}
				break;
			case WbMgGameState.RINGGO:
				// Focused layout with n buttons and focus f: button f-1 is drawn at 128 px at
				// angle (f-1)*360/n, and the rest follow at steps of 360/(n+2). The first step is
				// skipped, so the focused button has a double gap on both sides. For n=6 and f=3
				// the focused button sits at 120 degrees and the others at 210, 255, 300, 345 and
				// 30.
				if(buttonWithFocus > 0)
				{
					angleStep = 360f/(buttonRects.Length+2);
					currentAngle = ((buttonWithFocus-1)*(360f/buttonRects.Length)) * Mathf.Deg2Rad;
					int actElement = 0;
					for (int i = 0;i<buttonRects.Length;i++)
					{
						// The modulo walks the buttons in order starting from the focused one and
						// wraps past the last.
						actElement = (i+buttonWithFocus-1) % buttonRects.Length;
						if(i == 0)
						{
							buttonRects[actElement].width = 128;
							buttonRects[actElement].height = 128;
							
							buttonRects[actElement].x = ringCenterCurrent.x-buttonRects[actElement].width/2 + radius* Mathf.Cos(currentAngle);
							buttonRects[actElement].y = ringCenterCurrent.y-buttonRects[actElement].height/2 + radius* Mathf.Sin(currentAngle);
							
							currentAngle += angleStep* Mathf.Deg2Rad;
							
						}
						else
						{
						currentAngle += angleStep* Mathf.Deg2Rad;
						buttonRects[actElement].width = 64;
							buttonRects[actElement].height = 64;
							
							
							// Non-focused buttons ease toward their new slots over about 0.1 s,
							// using per-button velocities.
							buttonRects[actElement].x = Mathf.SmoothDamp(buttonRects[actElement].x,ringCenterCurrent.x-buttonRects[actElement].width/2 + radius* Mathf.Cos(currentAngle),ref xVelocity[actElement],0.1f);
							buttonRects[actElement].y = Mathf.SmoothDamp(buttonRects[actElement].y,ringCenterCurrent.y-buttonRects[actElement].height/2 + radius* Mathf.Sin(currentAngle),ref yVelocity[actElement],0.1f);
						}
					}
				}
				else
				{
					// Without focus, all buttons settle at even spacing starting from 0 degrees.
					currentAngle = 0;
					angleStep = 360f/buttonRects.Length;
					for (int i = 0;i<buttonRects.Length;i++)
					{
							
						
						buttonRects[i].width = 64;
						buttonRects[i].height = 64;
						
						buttonRects[i].x =  Mathf.SmoothDamp(buttonRects[i].x,ringCenterCurrent.x-buttonRects[i].width/2 + radius* Mathf.Cos(currentAngle),ref xVelocity[i],0.1f);
						buttonRects[i].y = Mathf.SmoothDamp(buttonRects[i].y,ringCenterCurrent.y-buttonRects[i].height/2 + radius* Mathf.Sin(currentAngle),ref yVelocity[i],0.1f);
						
						
						currentAngle += angleStep* Mathf.Deg2Rad;
					}
				}
					
				
				// The idle timer runs only while the nunchuk is off; after ringMaxIdleTime (5 s by
				// default) closing is checked.
				if(isNunchukAktive)
				{
					ringIdleTime = 0;
				}
				else
				{
					ringIdleTime+=Time.deltaTime;
					if(ringIdleTime>ringMaxIdleTime)
					{
						gameState = WbMgGameState.RINGCHECKCLOSING;
						
					}
				}
				
				break;	
			case WbMgGameState.RINGCHECKCLOSING:
				// With no focus the ring closes at once. The return also skips the element, heart
				// and cursor updates for this frame.
				if(buttonWithFocus == 0)
				{
					gameLogic.playSound(0);
					gameState = WbMgGameState.RINGCLOSING;
					return;
				}
				
				// Speed 5, and the phase ends once fading passes 0.8, after about 0.16 s.
				fading = fading + 5 * Time.deltaTime;
				if(fading > 1.0f)
					fading = 1;
				
				currentAngle = 0;
				angleStep = 360f/buttonRects.Length;
				for (int i = 0;i<buttonRects.Length;i++)
				{
					if((i+1) == buttonWithFocus)
					{
						// The focused button shrinks from 128 back toward 64.
						buttonRects[i].width = Mathf.Lerp(128,64,fading);
						buttonRects[i].height = Mathf.Lerp(128,64,fading);
					}
					else
					{
						buttonRects[i].width = 64;
						buttonRects[i].height = 64;
					}
					
					// Lerping from the current position with a growing t pulls every button back
					// to even spacing.
					buttonRects[i].x = Mathf.Lerp(buttonRects[i].x,ringCenterCurrent.x-buttonRects[i].width/2 + radius* Mathf.Cos(currentAngle),fading);
					buttonRects[i].y = Mathf.Lerp(buttonRects[i].y,ringCenterCurrent.y-buttonRects[i].height/2 + radius* Mathf.Sin(currentAngle),fading);
					
					currentAngle += angleStep* Mathf.Deg2Rad;
				}
				
				if(fading > 0.8f)
				{
					fading = 0;
					gameState = WbMgGameState.RINGCLOSING;
					gameLogic.playSound(0);
					// Focus is cleared so the closing ring draws small icons only.
					buttonWithFocus = 0;
				}
				
				break;
			case WbMgGameState.RINGCLOSING:
				fading = fading + 2* Time.deltaTime;
				if(fading > 1.0f)
					fading = 1;
				
				// The exact reverse of RINGOPENING: back to the left edge, radius 200 to 50,
				// buttons 64 to 32.
				ringCenterCurrent.x = Mathf.Lerp(ringCenterBig.x,ringCenterSmall.x,fading);
				ringCenterCurrent.y = Mathf.Lerp(ringCenterBig.y,ringCenterSmall.y,fading);
				radius = Mathf.Lerp(radiusBig,radiusSmall,fading);
				currentAngle = Mathf.Lerp(360,180,fading)* Mathf.Deg2Rad;
				angleStep = 360f/buttonRects.Length;
				for (int i = 0;i<buttonRects.Length;i++)
				{
						
					
					buttonRects[i].width = Mathf.Lerp(64,32,fading);
					buttonRects[i].height = Mathf.Lerp(64,32,fading);
					
					buttonRects[i].x =ringCenterCurrent.x-buttonRects[i].width/2 + radius* Mathf.Cos(currentAngle);
					buttonRects[i].y =ringCenterCurrent.y-buttonRects[i].height/2 + radius* Mathf.Sin(currentAngle);
					
					currentAngle += angleStep* Mathf.Deg2Rad;
				}
				
				if(fading == 1.0f)
				{
					fading = 0;
					gameState = WbMgGameState.ALLCLOSED;					
				}
				break;
			case WbMgGameState.OVERLAYOPENING:
				fading = fading + 2* Time.deltaTime;
				if(fading > 1.0f)
					fading = 1;
				
				// The overlay grows from the Small to the Big layout in about 0.5 s.
				shapePetRectAct.x = Mathf.Lerp(shapePetRectSmall.x,shapePetRectBig.x,fading);
				shapePetRectAct.y = Mathf.Lerp(shapePetRectSmall.y,shapePetRectBig.y,fading);
				shapePetRectAct.width = Mathf.Lerp(shapePetRectSmall.width,shapePetRectBig.width,fading);
				shapePetRectAct.height = Mathf.Lerp(shapePetRectSmall.height,shapePetRectBig.height,fading);
				
				shapeOverviewRectAct.x = Mathf.Lerp(shapeOverviewRectSmall.x,shapeOverviewRectBig.x,fading);
				shapeOverviewRectAct.y = Mathf.Lerp(shapeOverviewRectSmall.y,shapeOverviewRectBig.y,fading);
				shapeOverviewRectAct.width = Mathf.Lerp(shapeOverviewRectSmall.width,shapeOverviewRectBig.width,fading);
				shapeOverviewRectAct.height = Mathf.Lerp(shapeOverviewRectSmall.height,shapeOverviewRectBig.height,fading);
				
				// The hover frame is padded 10 to the left and top and 20 wider. It is 28 taller
				// when small and 50 taller when big, and is anchored on the pet title rect so it
				// covers the title too.
				shapeHoverOverviewRect.x = Mathf.Lerp(shapeOverviewRectSmall.x - 10,shapeOverviewRectBig.x -10,fading);
				shapeHoverOverviewRect.y = Mathf.Lerp(shapePetRectSmall.y - 10,shapePetRectBig.y-10,fading);
				shapeHoverOverviewRect.width = Mathf.Lerp(shapeOverviewRectSmall.width + 20,shapeOverviewRectBig.width + 20,fading);
				shapeHoverOverviewRect.height = Mathf.Lerp(shapeOverviewRectSmall.height +28,shapeOverviewRectBig.height +50,fading);
				
				for (int i = 0;i<ailmentGroupRectAct.Length;i++)
				{
					ailmentBGRectAct[i].x = Mathf.Lerp(ailmentBGRectSmall[i].x ,ailmentBGRectBig[i].x ,fading);
					ailmentBGRectAct[i].y = Mathf.Lerp(ailmentBGRectSmall[i].y ,ailmentBGRectBig[i].y ,fading);
					ailmentBGRectAct[i].width = Mathf.Lerp(ailmentBGRectSmall[i].width ,ailmentBGRectBig[i].width ,fading);
					ailmentBGRectAct[i].height = Mathf.Lerp(ailmentBGRectSmall[i].height ,ailmentBGRectBig[i].height ,fading);
					
					// The group rects lerp between their own small and big widths, which already
					// carry the ailment value from setAilmentValue.
					ailmentGroupRectAct[i].x = Mathf.Lerp(ailmentGroupRectSmall[i].x ,ailmentGroupRectBig[i].x ,fading);
					ailmentGroupRectAct[i].y = Mathf.Lerp(ailmentGroupRectSmall[i].y ,ailmentGroupRectBig[i].y ,fading);
					ailmentGroupRectAct[i].width = Mathf.Lerp(ailmentGroupRectSmall[i].width ,ailmentGroupRectBig[i].width ,fading);
					ailmentGroupRectAct[i].height = Mathf.Lerp(ailmentGroupRectSmall[i].height ,ailmentGroupRectBig[i].height ,fading);
				}
				
				if(fading == 1.0f)
				{
					fading = 0;
					gameState = WbMgGameState.OVERLAYGO;
					overlayIdleTime = 0;
				}
				
				break;
			case WbMgGameState.OVERLAYGO:
				if(shapeOverviewRectAct.Contains(guiManager.mousePositionToRender))
				{
					oldSelectHoverAilment = selectHoverAilment;
					// The hovered row is recomputed every frame, and the rollover sound plays only
					// when it changes.
					checkHover();
					
					if(oldSelectHoverAilment != selectHoverAilment)
					{
						WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
					}
					
					overlayIdleTime = 0;
				}
				else
				{
					// Away from the overview the idle timer grows and the hover is cleared; past
					// overlayMaxIdleTime the overlay closes.
					overlayIdleTime += Time.deltaTime;
					selectHoverAilment = -1;
					oldSelectHoverAilment = -1;
				}	
				
				if(overlayIdleTime > overlayMaxIdleTime)
				{
					gameState = WbMgGameState.OVERLAYCLOSING;
					gameLogic.playSound(3);
				}
				
				break;
				
			case WbMgGameState.OVERLAYCLOSING:
				fading = fading + 2* Time.deltaTime;
				if(fading > 1.0f)
					fading = 1;
				
				shapePetRectAct.x = Mathf.Lerp(shapePetRectBig.x,shapePetRectSmall.x,fading);
				shapePetRectAct.y = Mathf.Lerp(shapePetRectBig.y,shapePetRectSmall.y,fading);
				shapePetRectAct.width = Mathf.Lerp(shapePetRectBig.width,shapePetRectSmall.width,fading);
				shapePetRectAct.height = Mathf.Lerp(shapePetRectBig.height,shapePetRectSmall.height,fading);
				
				shapeOverviewRectAct.x = Mathf.Lerp(shapeOverviewRectBig.x,shapeOverviewRectSmall.x,fading);
				shapeOverviewRectAct.y = Mathf.Lerp(shapeOverviewRectBig.y,shapeOverviewRectSmall.y,fading);
				shapeOverviewRectAct.width = Mathf.Lerp(shapeOverviewRectBig.width,shapeOverviewRectSmall.width,fading);
				shapeOverviewRectAct.height = Mathf.Lerp(shapeOverviewRectBig.height,shapeOverviewRectSmall.height,fading);
				
				shapeHoverOverviewRect.x = Mathf.Lerp(shapeOverviewRectBig.x - 10,shapeOverviewRectSmall.x -10,fading);
				shapeHoverOverviewRect.y = Mathf.Lerp(shapePetRectBig.y - 10,shapePetRectSmall.y-10,fading);
				shapeHoverOverviewRect.width = Mathf.Lerp(shapeOverviewRectBig.width + 20,shapeOverviewRectSmall.width + 20,fading);
				shapeHoverOverviewRect.height = Mathf.Lerp(shapeOverviewRectBig.height +50,shapeOverviewRectSmall.height +28,fading);
				
				for (int i = 0;i<ailmentGroupRectAct.Length;i++)
				{
					ailmentBGRectAct[i].x = Mathf.Lerp(ailmentBGRectBig[i].x ,ailmentBGRectSmall[i].x ,fading);
					ailmentBGRectAct[i].y = Mathf.Lerp(ailmentBGRectBig[i].y ,ailmentBGRectSmall[i].y ,fading);
					ailmentBGRectAct[i].width = Mathf.Lerp(ailmentBGRectBig[i].width ,ailmentBGRectSmall[i].width ,fading);
					ailmentBGRectAct[i].height = Mathf.Lerp(ailmentBGRectBig[i].height ,ailmentBGRectSmall[i].height ,fading);
					
					ailmentGroupRectAct[i].x = Mathf.Lerp(ailmentGroupRectBig[i].x ,ailmentGroupRectSmall[i].x ,fading);
					ailmentGroupRectAct[i].y = Mathf.Lerp(ailmentGroupRectBig[i].y ,ailmentGroupRectSmall[i].y ,fading);
					ailmentGroupRectAct[i].width = Mathf.Lerp(ailmentGroupRectBig[i].width ,ailmentGroupRectSmall[i].width ,fading);
					ailmentGroupRectAct[i].height = Mathf.Lerp(ailmentGroupRectBig[i].height ,ailmentGroupRectSmall[i].height ,fading);
				}
				
				if(fading == 1.0f)
				{
					fading = 0;
					gameState = WbMgGameState.ALLCLOSED;
				}
				
				break;
			case WbMgGameState.FADEOUT:
				fading = fading + 2* Time.deltaTime;
				if(fading > 1.0f)
					fading = 1;
				
				// Lerping from the current value each frame, with t reaching only 0.5, eases
				// toward -100 without always landing there. FADEIN later rewrites these positions
				// from the Small layouts.
				ringCenterCurrent.x = Mathf.Lerp(ringCenterCurrent.x,-100,fading/2);
				currentAngle = Mathf.Lerp(180,0,fading)* Mathf.Deg2Rad;
				angleStep = 360f/buttonRects.Length;
				for (int i = 0;i<buttonRects.Length;i++)
				{
					
					buttonRects[i].x =ringCenterCurrent.x-buttonRects[i].width/2 + radius* Mathf.Cos(currentAngle);
					buttonRects[i].y =ringCenterCurrent.y-buttonRects[i].height/2 + radius* Mathf.Sin(currentAngle);
					
					currentAngle += angleStep* Mathf.Deg2Rad;
				}
				
				shapePetRectAct.y = Mathf.Lerp(shapePetRectAct.y,-100,fading/2);
				
				shapeOverviewRectAct.y = Mathf.Lerp(shapeOverviewRectAct.y,-500,fading/2);
				
				for (int i = 0;i<ailmentGroupRectAct.Length;i++)
				{
					ailmentBGRectAct[i].y = Mathf.Lerp(ailmentBGRectAct[i].y,-500,fading/2);
					
					ailmentGroupRectAct[i].y = Mathf.Lerp(ailmentGroupRectAct[i].y,-500,fading/2);
				}
				
				actProfRect.y = Mathf.SmoothStep(0,300,fading);
				// The professor's clip rect itself slides from 276 down to 576 and is put back to
				// 276 at the end, so the next PROF phase starts from there.
				visibleProfRect.y = Mathf.SmoothStep(276,576,fading);
				actMiniMapHotspotRect.y = Mathf.SmoothStep(miniMapHotspotRect.y,-150,fading);
				textPanelRectAct.y = Mathf.Lerp(textPanelRectAct.y,Screen.height+100,fading/2);
				
				
				if(fading == 1.0f)
				{
					// This resets the text, the collapsed bubble, the ring focus and the cursor so
					// a later FADEIN starts from the opening layout.
					visibleProfRect.y = 276;
					textVisible = false;
					actBubbleRect.y = bubbleRect.y + bubbleRect.height/2;
					actBubbleRect.height = 0;
					buttonWithFocus = 0;
					cursor.resetCursor();
					cursor.showCursor(true);
					
					// On exit the result screen is shown and the bubble text is cleared. Otherwise
					// a popup opens: a one-button retry in the tutorial, a two-button retry, or
					// the two-button pause question.
					if(gameWillExitFlag)
					{
						guiState = WbMgGuiState.RESULT;
						endScreen.showResultScreen();
						textScrollBox.setData(visibleTextRect,"");
					}
					else
					{
						if((askingUser) && WbCampaign.isTutorial)
						{
							guiManager.showPopUp(WbTextProvider.getText("DIAG_TUT_RETRY_HEADER"),
													WbTextProvider.getText("DIAG_TUT_RETRY_TEXT"),
													WbPopup.buttonsToShow.ONE,
													WbPopup.characterToShow.PROFESSOR,
													WbPopup.itemToShow.NONE);
						}
						else if(askingUser)
							{
							guiManager.showPopUp(WbTextProvider.getText("DIAG_RETRY_HEADER"),
													WbTextProvider.getText("DIAG_RETRY_TEXT"),
													WbPopup.buttonsToShow.TWO,
													WbPopup.characterToShow.PROFESSOR,
													WbPopup.itemToShow.NONE);
							}
							else
							{
							guiManager.showPopUp(WbTextProvider.getText("DIAG_PAUSE_HEADER"),
													WbTextProvider.getText("DIAG_PAUSE_TEXT"),
													WbPopup.buttonsToShow.TWO,
													WbPopup.characterToShow.PROFESSOR,
													WbPopup.itemToShow.NONE);
							}
						guiState = WbMgGuiState.PAUSEMENU;
					}
					textVisible = false;
					fading = 0;
				}
				break;
			}//gameState
			
			// The element machine runs every GAME frame, independent of gameState.
			switch(elementState)
			{
			case WbMgElementState.DISABLED:
				break;
			case WbMgElementState.FADEIN:
				fadingElement = fadingElement + Time.deltaTime*2;
				
				if(fadingElement > 1.0f)
					fadingElement = 1f;
				
				// Speed 2, so the display slides down from y -50 in about 0.5 s.
				actShowElementRect.y = WbGuiComponents.brrr(-50,showElementRect.y,fadingElement);
				
				if(fadingElement == 1.0f)
				{
					fadingElement = 0;
					elementState = WbMgElementState.IDLE;
				}
				break;
			case WbMgElementState.IDLE:
				
				// IDLE eases the marker back to x 80. When fadingElement reaches 1, SmoothStep
				// returns exactly 80, so this branch stops.
				if(hoverRect.x != 80f)
				{
					
									
					fadingElement =  fadingElement + 0.5f * Time.deltaTime;
					if(fadingElement > 1.0f)
						fadingElement = 1f;
					
					
					hoverRect.x = Mathf.SmoothStep(hoverRect.x,80,fadingElement);
					
					
					if(fadingElement == 1.0f)
					{
						fadingElement = 0;
					}
				}
				
				break;
			case WbMgElementState.AKTIV:
				
				// Speed 0.1, so the marker takes about 10 s to reach endPoint and then drops back
				// to IDLE, which returns it to 80.
				fadingElement = fadingElement + 0.1f * Time.deltaTime;
				if(fadingElement > 1.0f)
					fadingElement = 1f;
				
				hoverRect.x = Mathf.SmoothStep(hoverRect.x,endPoint,fadingElement);
				
					if(fadingElement == 1.0f)
					{
						fadingElement = 0;
						elementState = WbMgElementState.IDLE;
					}
				break;
			case WbMgElementState.FADEOUT:
				fadingElement = fadingElement + Time.deltaTime*2;
				
				if(fadingElement > 1.0f)
					fadingElement = 1f;
				
				actShowElementRect.y = WbGuiComponents.brrr(showElementRect.y,-50,fadingElement);
				
				if(fadingElement == 1.0f)
				{
					fadingElement = 0;
					elementState = WbMgElementState.DISABLED;
				}
				break;	
			}//elementState	
			
			// The four heart alphas are staggered by 0.5 s. Lerp clamps t, so at heartTime 1.2
			// they are 1, 0.7, 0.2 and 0.
			if(heartActive)
			{
				heartTime+= Time.deltaTime;
				
				// The hearts sit 40 px above the instrument, or directly above the pointer after
				// deactiviatePos.
				if(instrument3D)
				{
					heartRect.x = instrument3DPosition.x - heartRect.width/2;
					heartRect.y = instrument3DPosition.y - heartRect.height -40;
				}else{
					heartRect.x = guiManager.mousePositionToRender.x - heartRect.width/2;
					heartRect.y = guiManager.mousePositionToRender.y - heartRect.height;
				}
				
				heart1Value = Mathf.Lerp(0,1,heartTime);
				heart2Value = Mathf.Lerp(0,1,heartTime-0.5f);
				heart3Value = Mathf.Lerp(0,1,heartTime-1.0f);
				heart4Value = Mathf.Lerp(0,1,heartTime-1.5f);
				
			}
			
			//cursor check
			if (shapeOverviewRectAct.Contains (guiManager.mousePositionToRender) && !cursorChanged)
			{
				if(cursorShown)
				{
					backupCursor = cursor.getCursor();
					cursor.resetCursor();
					cursor.showCursor(true);
				}else{
					cursor.resetCursor();
				}
				
				cursorChanged = true;
			}else if (!shapeOverviewRectAct.Contains (guiManager.mousePositionToRender) && cursorChanged)
			{
				if(!cursorShown)
				{
					cursor.showCursor(false);
					
				}else{
					cursor.setCursor(backupCursor);
				}
				cursorChanged = false;
			}
			
			break;//case WbMgGuiState.GAME:
		case WbMgGuiState.PAUSEMENU:
            // Acts only once the popup has closed. A true value restarts the game for either retry
            // popup but means exit for the pause popup; a false value means exit for retry and
            // continue for pause.
            if (!guiManager.isPopUpShown()) {
				
				if(askingUser && WbCampaign.isTutorial)
				{
					if (guiManager.getPopUpValue()) {
                        
						guiState = WbMgGuiState.GAME;
                        gameState = WbMgGameState.FADEIN;
                        WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
                        // These flags are polled through isPauseMenuContinue and isPauseMenuExit;
                        // showPauseMenu clears both, and resetPauseMenu clears continue.
                        pauseMenuContinue = true;
					}
				}
				else if (askingUser)
               {
					if(guiManager.getPopUpValue())
					{
						
						guiState = WbMgGuiState.GAME;
                        gameState = WbMgGameState.FADEIN;
                        WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
                        pauseMenuContinue = true;
					}
					else
					{
						 pauseMenuExit = true;
					}
				}else{
					if(guiManager.getPopUpValue())
					{
						pauseMenuExit = true;
					}else{
						
						guiState = WbMgGuiState.GAME;
                        gameState = WbMgGameState.FADEIN;
                        WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
                        pauseMenuContinue = true;
					}
				}
            }
            break;//case WbMgGuiState.PAUSEMENU:
		}
	}// Update()
	
	public override void renderMe()
	{
		switch(guiState)
		{
		case WbDiagnoseGui.WbMgGuiState.GAMESTART:
			startScreen.renderMe();
			break;
		case WbDiagnoseGui.WbMgGuiState.GAME:
			renderTextPanel();
			renderMiniMap();
			renderRingMenu();
			renderOverviewPanel();
			renderHeart();
			renderElement();
			break;
		case WbDiagnoseGui.WbMgGuiState.PAUSEMENU:
			break;
		case WbDiagnoseGui.WbMgGuiState.RESULT:
			endScreen.renderMe();
			break;
		}
	}
	
	public void renderRingMenu()
	{
		// Each button draws two labels, background then icon, by swapping buttonStyle's
		// background, so the shared style is rewritten every frame. Button i+1 gets the big
		// textures when it has focus.
		for (int i = 0;i<buttonRects.Length;i++)
			{
				if(buttonWithFocus == (i+1))
				{
					buttonStyle.normal.background = bigIconBg;
				}else{
					buttonStyle.normal.background = smalIconBG;
				}
				
				GUI.Label(buttonRects[i],"",buttonStyle);
				
				if(buttonWithFocus == (i+1))
				{
					buttonStyle.normal.background = bigIcons[i];
				}else{
					buttonStyle.normal.background = smallIcons[i];
				}
				
				GUI.Label(buttonRects[i],"",buttonStyle);
			
				
			}
	}
	
	public void renderTextPanel()
	{
		// Inside the group, rects are relative to textPanelRectAct, so the bubble, panel and text
		// move with it.
		GUI.BeginGroup(textPanelRectAct);
			GUI.Label(actBubbleRect,"",startScreen.iluPanelBubble);
			GUI.Label(textPanelElementRect,"",textPanelStyle);
			if(textVisible)
			{
				textScrollBox.renderMe();
			}
		GUI.EndGroup();
		
		// The professor is clipped to visibleProfRect.
		GUI.BeginGroup(visibleProfRect);			
			GUI.Label(actProfRect,"",textPanelProf);
		GUI.EndGroup();
	}
	
	public void renderMiniMap()
	{
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapBG);
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapFull);
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapHead);
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapBack);
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapBelly);
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapLeg);
		GUI.Label(actMiniMapHotspotRect,"",hotspotMiniMapBum);
	}
	
	public void renderOverviewPanel()
	{
		// The animal name appears only while the overlay is fully open.
		if(gameState == WbMgGameState.OVERLAYGO){
			GUI.Label(shapePetRectAct, animalName ,shapePetStyle);
		}else{
			GUI.Label(shapePetRectAct, "" ,shapePetStyle);
		}
			
			
			// The empty area draws only the style's background behind the bars.
			GUILayout.BeginArea(shapeOverviewRectAct,shapeOverviewStyle);
			
			
			GUILayout.EndArea();
			
			if(gameState == WbMgGameState.OVERLAYGO)
			{
				if(selectHoverAilment != -1)
				{
					// The rollover highlight is drawn before the bars so it lies beneath them.
					GUI.Label(ailmentRolloverRect[selectHoverAilment],"",alimentRollOverStyle);
				}
			}
			
			for (int i = 0; i<6;i++)
			{
				GUI.Label(ailmentBGRectAct[i],"",alimentDisplayBGStyle);
				// The group clips the full-width element to the filled fraction. A 200 px small
				// bar at value 0.5 shows 100 px.
				GUI.BeginGroup(ailmentGroupRectAct[i]);
					Rect actRect = new Rect(0,0,ailmentBGRectAct[i].width,ailmentBGRectAct[i].height);
					GUI.Label(actRect,"",alimentDisplayElementStyle);				
				GUI.EndGroup();
				if(gameState == WbMgGameState.OVERLAYGO){
	// ailmentTextNames needs at least 6 entries from setAilmentIds before the overlay opens.
	GUI.Label(ailmentTextRect[i],ailmentTextNames[i],alimentTextStyle);						
	}
}
	}
	
	private void renderHeart()
	{
		// Hearts are drawn for 2.5 s after activation; the last one reaches full alpha at 2.5 s.
		if (heartTime < 2.5f && heartActive){
		GUI.BeginGroup(heartRect);
		// Each heart gets its own global alpha, which is reset to 1 afterwards so later GUI draws
		// are unaffected.
		WbGuiManager.setGlobalAlphaValue(heart1Value);
		Rect HRect = new Rect(0,32,32,32);
		GUI.Label (HRect,"",ailmentHeartA);
		WbGuiManager.setGlobalAlphaValue(heart2Value);
		HRect = new Rect(18,5,36,36);
		GUI.Label (HRect,"",ailmentHeartB);
		WbGuiManager.setGlobalAlphaValue(heart3Value);
		HRect = new Rect(52,5,39,39);
		GUI.Label (HRect,"",ailmentHeartC);
		WbGuiManager.setGlobalAlphaValue(heart4Value);
		HRect = new Rect(76,32,32,32);
		GUI.Label (HRect,"",ailmentHeartD);
		WbGuiManager.setGlobalAlphaValue(1.0f);
		GUI.EndGroup();
		}
	}
	
	private void renderElement()
	{
		if(elementState == WbMgElementState.DISABLED)
			return;
		
		GUI.BeginGroup(actShowElementRect);
			if(waageFlag)
			{
				GUI.Label(elementRect,"",waageAnzeige);
			}else{
				GUI.Label(elementRect,"",tmpAnzeige);
			}
		// The marker is drawn in group coordinates inside the 200 px display, at x 30, 80 or 130.
		GUI.Label(hoverRect,"",hoverElement);
		GUI.EndGroup();
	}
	
	public void showResult()
	{
		guiState = WbMgGuiState.RESULT;
		endScreen.showResultScreen();
	}
	
	public void showStartMenu()
	{
		guiState = WbMgGuiState.GAMESTART;
	}
	
	public void showPauseMenu()
	{
		// The popup is not shown here; FADEOUT opens it when it finishes. An element that is
		// showing is faded out and remembered in elementAktiv.
		pauseMenuContinue = false;
        pauseMenuExit = false;
		   gameState = WbMgGameState.FADEOUT;
		if(elementState != WbMgElementState.DISABLED)
			{
				elementAktiv = true;
				elementState = WbMgElementState.FADEOUT;
			}
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
	}
	public void askForRetry()
	{
        // Set before the fade-out so its end picks a retry popup instead of the pause popup.
        askingUser = true;

		showPauseMenu();
		
	}
	
	public void setNunchukAktive(bool nunchukState)
	{
		isNunchukAktive = nunchukState;
	}
	
	public void setButtonFocus(int buttonNr)
	{
		// Focus is accepted only while the ring is open. Changes play a sound; outside RINGGO the
		// focus becomes -1.
		if(gameState == WbMgGameState.RINGGO)
		{
			if(buttonWithFocus != buttonNr)
			{
				gameLogic.playSound(1);
				buttonWithFocus = buttonNr;
			}
		}else{
			buttonWithFocus = -1;	
		}
	}
	
	public void setHeartState(bool state)
	{
		// Only a change of state restarts the sequence, so repeated true calls keep the running
		// animation.
		if(heartActive != state)
		{
			heartActive = state;
			heartTime = 0;
			heart1Value = 0f;
			heart2Value = 0f;
			heart3Value = 0f;
			heart4Value = 0f;
		}
	}
	
	
	public void deactiviatePos()
	{
		// Hearts follow the pointer until setInstrumentPos is called again.
		instrument3D = false;
	}
	
	public void setTempElement(bool aktiv)
	{
		// A false argument does nothing; the display stays until hideElement is called.
		if(aktiv)
		{
			waageFlag = false;
			elementState = WbMgElementState.FADEIN;
			fadingElement = 0;
			
		};
	}
	
	public void setGewichtElement(bool aktiv)
	{
		if(aktiv)
		{
			waageFlag = true;
			
			elementState = WbMgElementState.FADEIN;
			fadingElement = 0;
			
		};
	}
	
	public void hideElement()
	{
		if(elementState != WbMgElementState.DISABLED)
		{
			elementState = WbMgElementState.FADEOUT;
			fadingElement = 0;
		}
	}
	
	public void setElementEndPoint(int state)
	{
		// -1 maps to x 30, 0 to the middle at 80, and any other value to 130.
		if(state == -1)
		{
			endPoint = 30;
		}else if(state == 0)
		{
			endPoint = 80;
		}else{
			endPoint = 130;
		}
	}
	
	public void setElementAktiv(bool aktiv)
	{
		// Ignored while the display is hidden or sliding; only IDLE and AKTIV toggle.
		if(elementState == WbMgElementState.DISABLED || elementState == WbMgElementState.FADEOUT || elementState == WbMgElementState.FADEIN)
			return;
		
		if(elementRunning != aktiv)
		{
			elementRunning = aktiv;
			fadingElement = 0;
			if(elementRunning)
			{
				elementState = WbMgElementState.AKTIV;
			}else{
				elementState = WbMgElementState.IDLE;				
			}
		}
	}
	
	public void checkHover()
	{
		// Rows are checked from the top and the first match wins; -1 remains when none contains
		// the pointer.
		selectHoverAilment = -1;
		for (int i = 0; i < 6; i++)
		{
			if(ailmentHoverRect[i].Contains(guiManager.mousePositionToRender))
			{
				selectHoverAilment = i;
				return;
			}
		}
	}
	
	public bool isCursorChanged()
	{
		return cursorChanged;
	}
	
	public int getSelectedHoverAilment()
	{
		return selectHoverAilment;
	}
	
	public Vector2 getMousePos()
	{
		return guiManager.mousePositionToRender;
	}
	
	public bool isGameStarted()
	{
		return startScreen.isGameStarted();
	}
	
	public bool isGameCanceled()
	{
		return startScreen.isGameCanceled();
	}
	
	public bool isGameExit()
	{
		return endScreen.isGameExit();
	}
	
	public WbMgGameState getGUIGameState()
	{
		return gameState;
	}
	
	public void gameExit()
	{
		hideElement();		
		// The display fades out, and FADEOUT then ends in the result screen because of
		// gameWillExitFlag.
		gameState = WbMgGameState.FADEOUT;
		gameWillExitFlag = true;
		WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
	}
	
	public void closeRingMenu()
	{
		// Only an open ring can be closed, and closing goes through RINGCHECKCLOSING so a focused
		// button shrinks first.
		if(gameState == WbMgGameState.RINGGO)
		{
			gameState = WbMgGameState.RINGCHECKCLOSING;
		}
	}
	
	public bool isPauseMenuExit() {
        return pauseMenuExit;
    }

    public bool isPauseMenuContinue() {
        return pauseMenuContinue;
    }

    public void resetPauseMenu() {
		// The element fades back in only after a plain pause, not after a retry question;
		// askingUser is then cleared for the next pause.
		if(elementAktiv && !askingUser)
			{
				elementState = WbMgElementState.FADEIN;
	}
        
		elementAktiv = false;
        pauseMenuContinue = false;
        askingUser = false;
    }

    public void idleGui() {
        guiState = WbMgGuiState.IDLE;
    }

    public void showInGameGui() {
        guiState = WbMgGuiState.GAME;
        // Entering GAME always replays the full FADEIN, PROF and BUBBLE sequence.
        gameState = WbMgGameState.FADEIN;
        WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
    }
	
	public void setAnimalValues(WbPet animal)
    {
		startScreen.setAnimalValues(animal);	
        animalName = WbTextProvider.getText(animal.getNameId());
		endScreen.setBubbleHeaderText(animalName);
		endScreen.setAnimalIcon(animal.pet);
	}
	
	public void setMiniMapHotspotBG()
	{
		// Index 0 of the hotspot textures is the minimap background.
		hotspotMiniMapBG.normal.background = (Texture2D)hotspots.hotspotTextures[0];
	}
	
	public void setAilmentIds(string[] ailmentId)
	{
		// Sized to the input; renderOverviewPanel reads indexes 0 to 5.
		ailmentTextNames = new string[ailmentId.Length];
		for (int i = 0; i < ailmentId.Length; i++)
		{
			ailmentTextNames[i] = WbTextProvider.getText(ailmentId[i]);
		}
	}
	
	public void setInstruments(bool[,] instruments,int count)
	{
		int basicRow = 0;
		int premiumRow = 1;
		int instrument = 0;
		int iconCount = 0;
		
		// count sets the ring size and must be at least the number of basic entries set in row 0.
		// A premium entry without a basic one gives no icon.
		smallIcons = new Texture2D[count];
		bigIcons = new Texture2D[count];
		
	    //läuft durch alle 15 viecher
		for (instrument = 0;instrument < 15;instrument++)
		{
			//falls für dieses tier beide diagnostiken verfügbar sind
			if(instruments[basicRow,instrument] && instruments[premiumRow,instrument])
			{
				// Both rows set uses the second block of icons: instrument 3 takes index 18.
				smallIcons[iconCount] = smallIconsComplete[15 + instrument];
				bigIcons[iconCount] = bigIconsComplete[15 + instrument];
				iconCount = iconCount + 1;
			}
            //falls tier nur als instrument verfügbar
			else if(instruments[basicRow,instrument])
			{
				smallIcons[iconCount] = smallIconsComplete[instrument];
				bigIcons[iconCount] = bigIconsComplete[instrument];
				iconCount = iconCount + 1;
			}
		}
		// The ring arrays are sized to count, the length of smallIcons.
		initRingMenu();
	}
	
	public void setMiniMapHotspot(WbPetType animal,WbDiagnoseSpots hotspot,WbHotspotMiniMapState state)
	{
		Texture2D actTexture;
		switch(state)
		{
		case WbHotspotMiniMapState.disabled:
			actTexture = null;
			break;
		case WbHotspotMiniMapState.possible:
			// Possible-state textures start at index 1 and finished ones at index 7, each offset
			// by the spot's enum value.
			actTexture = (Texture2D)hotspots.hotspotTextures[1 + (int)hotspot];
			break;
		case WbHotspotMiniMapState.finish:
			actTexture = (Texture2D)hotspots.hotspotTextures[7 + (int)hotspot];
			break;
		default:
			actTexture = null;
			break;
		}
		
		switch(hotspot)
		{
		case WbDiagnoseSpots.head:
			hotspotMiniMapHead.normal.background = actTexture;
			break;
		case WbDiagnoseSpots.belly:
			hotspotMiniMapBelly.normal.background = actTexture;
			break;
		case WbDiagnoseSpots.back:
			hotspotMiniMapBack.normal.background = actTexture;
			break;
		case WbDiagnoseSpots.leg:
			hotspotMiniMapLeg.normal.background = actTexture;
			break;
		case WbDiagnoseSpots.bum:
			hotspotMiniMapBum.normal.background = actTexture;
			break;
		case WbDiagnoseSpots.full:
			hotspotMiniMapFull.normal.background = actTexture;
			break;
		}
		
		actTexture = null;
	}
	
	public void setBubbleText(string bubbleText){
		
		// The text is drawn only while textVisible is true, which happens after the bubble has
		// opened.
		textScrollBox.setData(visibleTextRect,bubbleText);
	}
	
	public void setEndscreenBubbleText(string text)
	{
		endScreen.setBubbleText(text);
	}
	
	public void disableAbort(bool value)
	{
		startScreen.disableAbort(value);
	}
	
	public void setCursorFlagShown(bool state)
	{
		cursorShown = state;
	}
	
	//register Texture
    public void registerHotspotTexture(WbHotspotProvider hotspots) {
        this.hotspots = hotspots;
    }
	
	//get Texture
    public WbHotspotProvider getHotspotTexture() {
        return hotspots;
    }
	
	//one ring button per instrument, the ring starts closed
	private void initRingMenu()
	{
		// One rect and one pair of SmoothDamp velocities per icon; positions are computed later in
		// wbUpdate.
		buttonRects = new Rect[smallIcons.Length];
		xVelocity = new float[smallIcons.Length];
		yVelocity = new float[smallIcons.Length];
		angleStep = 360f/buttonRects.Length;
		AngleStep = angleStep;
	}
	
	//value of one of the 6 ailment bars (0..1)
	public void setAilmentValue(int ailment, float value)
	{
		// The value scales bar widths in all three layouts. At 0.25 a 200 px small bar fills 50 px
		// and a 260 px big bar fills 65 px. Call this only after Start has built the arrays.
		ailmentValue[ailment] = value;
		ailmentGroupRectSmall[ailment].width = ailmentBGRectSmall[ailment].width * value;
		ailmentGroupRectBig[ailment].width = ailmentBGRectBig[ailment].width * value;
		// The Act width is scaled from the bar's current width, so it matches whichever layout is
		// showing.
		ailmentGroupRectAct[ailment].width = ailmentBGRectAct[ailment].width * value;
	}
	
	//screen position of the 3D instrument (from WorldToScreenPoint), the hearts are shown above it
	public void setInstrumentPos(Vector3 screenPosition)
	{
		// Screen y grows upward from the bottom, so it is flipped and scaled to the GUI height,
		// and x is divided by the stretch factor. With Screen.height 1080 and aspectRatio.y 768,
		// screen y 0 becomes GUI y 768.
		instrument3DPosition = new Vector3(screenPosition.x/guiManager.aspectRatioStretchFactor, (Screen.height - screenPosition.y)*guiManager.aspectRatio.y/Screen.height, screenPosition.z);
		instrument3D = true;
	}
}//class WbDiagnoseGui
