/*
 * Draws and animates a radial HUD wheel for the current character: a hub with a health bar,
 * reputation stars, a clock and money, plus four buttons that travel out of the hub along WbPath
 * polylines. WbPath turns a 0–100 progress value into a centred, growing rect. wbUpdate runs the
 * slide-in/out and open/close state machine and moves that progress forward, while renderMe draws
 * the rects wbUpdate computed and samples the mouse for the hover timers, so renderMe must run
 * during GUI drawing. Button clicks switch GUI states, swap between vet and keeper, or raise a
 * fire-keeper popup whose answer wbUpdate reads later; a character swap slides the wheel out and
 * back in with the new graphics.
 */
using UnityEngine;

/// <summary>
/// Polyline through matching xValues/yValues points in group coordinates; the 0..100 progress range
/// is split into equal parts per segment whatever each segment's length, and the rect size scales
/// from startSize to endSize.
/// </summary>
public class WbPath {
	public int[] xValues;
	public int[] yValues;
	private Vector2 startSize;
	private Vector2 endSize;
	/// <summary>
	/// Overwritten by the constructor with the point count minus one; xValues and yValues must be
	/// the same length, and states between 1 and 99 need at least two points.
	/// </summary>
	private int numberOfSegments = 3;
	
	
	public WbPath(int[] xValues, int[] yValues, Vector2 startSize, Vector2 endSize) {
		this.xValues = xValues;
		this.yValues = yValues;
		this.startSize = startSize;
		this.endSize = endSize;
		numberOfSegments = xValues.Length-1;
	}
	
	/// <summary>
	/// Writes only position and size into the passed rect and returns it, or returns it untouched
	/// when xValues is null or empty. State at or below 0 snaps to the first point and at or above
	/// 100 to the last point.
	/// </summary>
	public Rect getRect(int state, Rect rectToUse) {
		if (xValues != null && xValues.Length>0) {	
			if (state <= 0) {
				rectToUse.x = xValues[0];
				rectToUse.y = yValues[0];
			}
			else if (state >= 100) {
				rectToUse.x = xValues[numberOfSegments];
				rectToUse.y = yValues[numberOfSegments];
			}
			else {
				// Example with path 0 (points 136,110,80,60 / 273,230,185,150) at state 50:
				// stateSegment 33.33, actSegment floor(1.5)+1 = 2, stateInSegment 0.5, so x =
				// Lerp(110,80,0.5) = 95 and y = (int)207.5 = 207.
				float stateSegment = 100.0f/(numberOfSegments);
				int actSegment = (int)Mathf.Floor(state/stateSegment)+1;
				float stateInSegment = (state-(actSegment-1)*stateSegment)/stateSegment;

				rectToUse.x = (int)Mathf.Lerp(xValues[actSegment-1], xValues[actSegment], stateInSegment);
				rectToUse.y = (int)Mathf.Lerp(yValues[actSegment-1], yValues[actSegment], stateInSegment);
			}
			// Size grows linearly with state, independent of segments: 0 to 64 at state 50 gives
			// 32x32; the shift then makes the path point the centre, so 95,207 becomes 79,191.
			rectToUse.width = startSize.x + (endSize.x - startSize.x)*state/100;
			rectToUse.height = startSize.y + (endSize.y - startSize.y)*state/100;
			rectToUse.x -= rectToUse.width/2;
			rectToUse.y -= rectToUse.height/2;
		}
		return rectToUse;
	}
	
}


public class WbHuDButtonRad: WbBaseBehaviour
{
	/// <summary>
	/// Cached last values; -1 makes the first update build the money and tooltip strings.
	/// </summary>
	float health = -1;
	float reputation = -1;
	int money = -1;
	
	
	private WbTimeSystem timeSystem;
	public WbGuiStateSounds guiStateSounds;
	 
	/// <summary>
	/// main and back are indexed by the integer value of characterToShow, so they need an entry for
	/// every character type that can be shown.
	/// </summary>
	public GUIStyle[] main;
	public GUIStyle star;
	public GUIStyle lifeTexture;
	public GUIStyle hotArea;
	public GUIStyle kaufMenue;
	public GUIStyle buchhaltung;
	public GUIStyle bauMenue;
	public GUIStyle tierpfleger;
	public GUIStyle tierAertztin;
	public GUIStyle entlassen;
	public GUIStyle weiterbilden;
	public GUIStyle[] back;
	public GUIStyle timeStyle;
	public GUIStyle moneyStyle;
	
	/// <summary>
	/// These rects are group-local, drawn inside GUI.BeginGroup(actGroupRect); the tooltip
	/// positions below are screen coordinates instead.
	/// </summary>
	private Rect groupRect;
	private Rect mainRect;
	private Rect backRect;
	private Rect lifeRect;
	private Rect lifeGroupRect;
	private Rect hotRectSmall;
	private Rect hotRectBig;
	private Rect timeRect;
	private Rect moneyRect;
	private Rect[] starRects;
	
	public WbPath[] paths;

	private Vector2 healthTooltipPosition;
	private Vector2 reputationTooltipPosition;
	private Vector2[] buttonToolTipPositions;
	
	
	/// <summary>
	/// actGroupRect.x slides between -330 and groupRect.x; actBackRect grows from a zero-size rect
	/// on the hub point 136,273 up to backRect.
	/// </summary>
	private Rect actGroupRect;
	private Rect actBackRect;
	
	private Vector2 smallSize;
	private Vector2 bigSize;
	
	/// <summary>
	/// Set only by renderMe in CLOSED or OPEN, so in other states it keeps its last value; timeOut
	/// is the hover countdown.
	/// </summary>
	private bool isMouseOver;
	private float timeOut = 0;

	string healthTooltipString;
	string reputationTooltipString;
	/// <summary>
	/// Pulse amount 0..10, used by renderButtons as a percent enlargement.
	/// </summary>
	float pointedButtonValue = 0;
	
	
	/// <summary>
	/// IN and OUT slide the whole wheel, OPENING and CLOSING move the buttons along their paths,
	/// CLOSED and OPEN wait for hover, OFF skips update and drawing.
	/// </summary>
	enum states {
		IN,
		CLOSED,
		OPENING,
		OPEN,
		CLOSING,
		OUT,
		OFF
	}
	
	private states state = states.OFF;
	/// <summary>
	/// smoothedStateInPercent is the 0..100 progress fed to WbPath.getRect; fading is a 0..1 timer
	/// reset to 0 on each state change.
	/// </summary>
	private int smoothedStateInPercent;	
	private float fading;	
	
	/// <summary>
	/// One animated rect per path; buttonState is reused for each button's WbButton result.
	/// </summary>
	Rect[] actButtonRects;
	bool[] buttonState;

	private bool showHelp;
	
	private WbHumanType characterToShow;
	/// <summary>
	/// Set when the current human type changes; it makes OUT end in IN with the new type rather
	/// than in OFF.
	/// </summary>
	private bool changeCharacter;
	
	private string moneyString;

	private float fadeoutVelocity;
	
	/// <summary>
	/// Links the click that opens the fire-keeper popup in renderButtons to the answer read in
	/// wbUpdate.
	/// </summary>
	private bool fireKeeperPopupIsShown;
	
	// Layout of the wheel: the hub (money, clock, stars, health) sits bottom left at (136,273) of the group,
	// the four buttons move out of it along their paths; the wheel starts OFF and is faded in by the HUD
	public void Start ()
	{
		timeSystem = WbTimeSystem.getInstance();
		characterToShow = WbHuman.getCurrentHumanType();
		
		groupRect = new Rect(0, 380, 330, 340);
		// Starts 330 px to the left, its own width, so the wheel is off-screen until IN slides it
		// to groupRect.x.
		actGroupRect = new Rect(-330, groupRect.y, groupRect.width, groupRect.height);
		mainRect = new Rect(61, 198, 150, 150);
		backRect = new Rect(0, 40, 330, 300);
		actBackRect = new Rect(136, 273, 0, 0);
		lifeGroupRect = new Rect(96, 310, 81, 14);
		lifeRect = new Rect(0, 0, 81, 14);
		// While closed only the hub counts as hover area, while open the whole back does, so
		// moving onto the spread buttons keeps the wheel open.
		hotRectSmall = mainRect;
		hotRectBig = backRect;
		timeRect = new Rect(86, 240, 100, 24);
		moneyRect = new Rect(86, 266, 100, 24);
		
		starRects = new Rect[5];
		for (int i=0; i<starRects.Length; i++) {
			starRects[i] = new Rect(86 + i*20, 214, 18, 18);
		}
		
		paths = new WbPath[4];
		paths[0] = new WbPath(new int[] {136, 110, 80, 60}, new int[] {273, 230, 185, 150}, Vector2.zero, new Vector2(64, 64));
		paths[1] = new WbPath(new int[] {136, 135, 138, 140}, new int[] {273, 210, 150, 100}, Vector2.zero, new Vector2(64, 64));
		paths[2] = new WbPath(new int[] {136, 170, 200, 225}, new int[] {273, 220, 165, 125}, Vector2.zero, new Vector2(64, 64));
		paths[3] = new WbPath(new int[] {136, 190, 240, 265}, new int[] {273, 255, 225, 200}, Vector2.zero, new Vector2(64, 64));
		
		actButtonRects = new Rect[paths.Length];
		buttonToolTipPositions = new Vector2[paths.Length];
		for (int i=0; i<paths.Length; i++) {
			// At state 0 with a zero startSize every button is a zero-size rect on the hub point.
			actButtonRects[i] = paths[i].getRect(0, actButtonRects[i]);
			// Tooltip anchors are the last path points turned into screen coordinates with the
			// resting groupRect, 40 px above; they do not follow the slide.
			buttonToolTipPositions[i] = new Vector2(groupRect.x + paths[i].xValues[3], groupRect.y + paths[i].yValues[3] - 40);
		}
		healthTooltipPosition = new Vector2(groupRect.x + lifeGroupRect.x + 40, groupRect.y + lifeGroupRect.y - 10);
		reputationTooltipPosition = new Vector2(groupRect.x + starRects[2].x + 9, groupRect.y + starRects[2].y - 10);
		// timeOut drops by 30 per second, so 15 means half a second of hover.
		timeOut = 15;
	}

	/// <summary>
	/// Scaled by Time.deltaTime. Does nothing while OFF; otherwise checks for a character swap and
	/// popup answers, advances the state machine, then refreshes the cached display values.
	/// </summary>
	public override void wbUpdate ()
	{
		if (state == states.OFF) return;
		
		showHelp = WbGuiManager.getInstance().tooltips;
		// changeCharacter keeps this from firing again until OUT finishes and adopts the new type.
		if (characterToShow != WbHuman.getCurrentHumanType() && !changeCharacter) {
			changeCharacter = true;
			state = states.OUT;
			guiStateSounds.play(3);
		}

		// The answer is read on the first update after the popup closes; the flag is cleared
		// whether the answer was yes or no, so a declined popup does nothing.
		if (!WbGuiManager.getInstance().isPopUpShown() && fireKeeperPopupIsShown) {
			if (WbGuiManager.getInstance().getPopUpValue()) {
				fireKeeper ();
				fireKeeperPopupIsShown = false;
			}
			else {
				fireKeeperPopupIsShown = false;
			}
		}


		// One second to slide in; clamping fading to 1 lets the equality test below match.
		if (state == states.IN) {
			fading += Time.deltaTime;
			if (fading > 1)  fading = 1; 
			
			actGroupRect.x = WbGuiComponents.brrr(-330, groupRect.x, fading);
			if (fading == 1) {
				state = states.CLOSED;
				fading = 0;
			}
		}
		else if (state == states.OUT) {
			// The end check comes before the increment, so the frame in which fading reaches 1
			// still moves the wheel and the switch happens on the next update.
			if (fading == 1) {
				if (!changeCharacter) { 
					state = states.OFF;
					fading = 0;
				}
				else {
					changeCharacter = false;
					characterToShow = WbHuman.getCurrentHumanType();
					fading = 0;
					state = states.IN;
					guiStateSounds.play(2);
				}
				return;
			}
		
			fading += Time.deltaTime;
			if (fading > 1)  fading = 1; 
			
			// SmoothDamp with a 0.3 s smooth time carries fadeoutVelocity between frames, so this
			// slide eases on its own curve rather than following fading.
			actGroupRect.x = Mathf.SmoothDamp (actGroupRect.x, -330, ref fadeoutVelocity, 0.3f);
		
			// only transform the actual back, not the Main
			if (smoothedStateInPercent > 0) {
				// Runs only if the wheel was at least partly open; fading restarts at 0, so an
				// open wheel collapses from 100 to 0 during the slide, and once progress reads 0
				// this block stops.
				actBackRect.x = WbGuiComponents.brrr(backRect.x, 136, fading);
				actBackRect.y = WbGuiComponents.brrr(backRect.y, 273, fading);
				actBackRect.width = WbGuiComponents.brrr(backRect.width, 0, fading);
				actBackRect.height = WbGuiComponents.brrr(backRect.height, 0, fading);
				smoothedStateInPercent = (int) WbGuiComponents.brrr(100, 0, fading);
				for (int i=0; i<paths.Length; i++) {
					actButtonRects[i] = paths[i].getRect(smoothedStateInPercent, actButtonRects[i]);
				}
			}
		}
		else if (state == states.OPENING) {		
			// Doubled rate: opening and closing each take half a second.
			fading += Time.deltaTime*2;
			if (fading > 1)  fading = 1;
			
			// only transform the actual back, not the Main
			actBackRect.x = WbGuiComponents.brrr(136, backRect.x, fading);
			actBackRect.y = WbGuiComponents.brrr(273, backRect.y, fading);
			actBackRect.width = WbGuiComponents.brrr(0, backRect.width, fading);
			actBackRect.height = WbGuiComponents.brrr(0, backRect.height, fading);
			
			// animate percent from 0-100
			smoothedStateInPercent = (int) WbGuiComponents.brrr(0, 100, fading);
			// calc all buttons directions... 
			for (int i=0; i<paths.Length; i++) {
				actButtonRects[i] = paths[i].getRect(smoothedStateInPercent, actButtonRects[i]);
			}
			
			if (fading == 1) {
				fading = 0;
				state = states.OPEN;
			}
		}
		else if (state == states.CLOSING) {
			fading += Time.deltaTime*2;
			if (fading > 1)  fading = 1; 

			// only transform the actual back, not the Main
			actBackRect.x = WbGuiComponents.brrr(backRect.x, 136, fading);
			actBackRect.y = WbGuiComponents.brrr(backRect.y, 273, fading);
			actBackRect.width = WbGuiComponents.brrr(backRect.width, 0, fading);
			actBackRect.height = WbGuiComponents.brrr(backRect.height, 0, fading);
			
			// animate percent from 100-0
			smoothedStateInPercent = (int) WbGuiComponents.brrr(100, 0, fading);
			// calc all buttons directions... 
			for (int i=0; i<paths.Length; i++) {
				actButtonRects[i] = paths[i].getRect(smoothedStateInPercent, actButtonRects[i]);
			}
			
			if (fading == 1) {						
				fading = 0;
				state = states.CLOSED;
			}
			
		}
		else if (state == states.CLOSED) {
			// Hover must be continuous: from 15 at 30 per second it takes 0.5 s to open, and
			// leaving the hot area resets the countdown.
			if (isMouseOver) {
				timeOut -= 30*Time.deltaTime;
				if (timeOut <= 0) {
					state = states.OPENING;
					timeOut = 15;
					guiStateSounds.play(4);
				}
			}
			else {
				timeOut = 15;
			}
		}
		else if (state == states.OPEN) {
			// Mirror of the closed case: half a second away from the back starts closing, and
			// returning resets the countdown.
			if (!isMouseOver) {
				timeOut -= 30*Time.deltaTime;
				if (timeOut <= 0) {
					state = states.CLOSING;
					timeOut = 15;
					guiStateSounds.play(5);
				}
			}
			else {
				timeOut = 15;
			}
		}		

		if (WbHuman.getCurrentHuman() != null) {
			// The nested group clips the 81 px bar to this width: health 0.5 gives 40.5 px and
			// shows the left half of the bar.
			lifeGroupRect.width = 81*WbHuman.getCurrentHuman().getHealth();
		}
		
		
		
		// The money string is rebuilt only when the amount changes.
		if(money != WbVet.getInstance().getMoney())
		{
			money = WbVet.getInstance().getMoney();
			moneyString = getMoneyString(money);
		}
		
		if (WbHuman.getCurrentHuman() != null && health != WbHuman.getCurrentHuman().getHealth()) {
			health = WbHuman.getCurrentHuman().getHealth();
			// The cast truncates, so health 0.987 shows as 98.
			healthTooltipString = WbTextProvider.getText("08_HUD_TT_HEALTH") + " " + (int)(health*100) + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");
		}
			
		if (reputation != WbVet.getInstance().getReputation()) {
			reputation = WbVet.getInstance().getReputation();
			reputationTooltipString = WbTextProvider.getText("08_HUD_TT_REPUTATION") + " " + (int)(reputation*100) + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");
		}


		// A keeper who falls asleep while in control hands control back to the vet; the next
		// update sees the type change and swaps the wheel.
		if ((WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.Bought) &&
		    (WbKeeper.getInstance() != null) && !WbKeeper.getInstance().isFired() && (WbHuman.getCurrentHumanType() == WbHumanType.Keeper) &&
		    WbKeeper.getInstance().isSleeping()) {
			WbHuman.setCurrentHumanType(WbHumanType.Vet);
		}


		// pointed Buttons
		if (WbGuiManager.getInstance().actPointedButton != WbGuiManager.pointedButton.OFF) {
			// PingPong at 20 units per second between 0 and 10 completes a cycle every second; it
			// keeps its last value while no button is pointed.
			pointedButtonValue = Mathf.PingPong(Time.time * 20,10);
		}
	}
	
	/// <summary>
	/// Meant to be polled: returns true only once OFF. The first call in any other state starts OUT
	/// and plays the sound, and later calls only return false.
	/// </summary>
	public bool fadeOut() {
		if (state == states.OFF) {
			return true;
		}
		else {
			if (state != states.OUT) {
				state = states.OUT;
				guiStateSounds.play(1);
			}
			return false;
		}
	}
	
	/// <summary>
	/// Only starts from OFF; calls in any other state are ignored.
	/// </summary>
	public void fadeIn() {
		if (state == states.OFF) {
			state = states.IN;
			guiStateSounds.play(0);
		}
	}
	
	
	
	/// <summary>
	/// Hover is sampled here because Event.current exists only during GUI calls, and inside
	/// BeginGroup its mouse position is group-relative, matching the group-local hot rects.
	/// </summary>
	public void renderMe() {
		if (state == states.OFF) return;
		
		// Begingroup for fadeout
		GUI.BeginGroup(actGroupRect);
		
		if (state == states.CLOSED) {
			isMouseOver = hotRectSmall.Contains(Event.current.mousePosition) && !WbGuiManager.getInstance().isPopUpShown();
		}
			
		if (state == states.OPEN) { 
			isMouseOver = hotRectBig.Contains(Event.current.mousePosition) && !WbGuiManager.getInstance().isPopUpShown();
		}
		
		// The back is drawn at 70% alpha, and alpha is restored before the rest is drawn.
		WbGuiManager.setGlobalAlphaValue(0.7f);
		GUI.Label(actBackRect, "", back[(int) characterToShow]);
		WbGuiManager.setGlobalAlphaValue(1);
		
		GUI.Label(mainRect, "", main[(int) characterToShow]);
		
		GUI.BeginGroup(lifeGroupRect);
		GUI.Label(lifeRect, "", lifeTexture);
		GUI.EndGroup();
		
		renderStars();
		renderTime();
		renderMoney();
		
		renderButtons();
				
		GUI.EndGroup();
		
		// Tooltips are drawn after EndGroup because their anchors are screen coordinates.
		if (showHelp) {
			renderHelp();
		}
	}
	
	private void renderTime() {
			
		GUI.Label(timeRect, timeSystem.getTime(), timeStyle);
	}
	
	private void renderMoney() {
		
		GUI.Label(moneyRect, moneyString, moneyStyle);
	}
	
	

	private void renderStars() {
		// Star counts round up: reputation 0.5 gives i < 2.5 and draws three, while 0.4 draws
		// exactly two; starRects holds five.
		for (int i=0; i<(WbVet.getInstance().getReputation()*5); i++) {				
			GUI.Label(starRects[i], "", star);
		}
	}
	
	
	
	/// <summary>
	/// Help shows only in the two resting states. The keeper tooltips use the same slots as the
	/// keeper buttons, and slot 0 has none there.
	/// </summary>
	private void renderHelp() {

		if (state == states.CLOSED) {

			WbGuiComponents.WbTooltip(healthTooltipPosition, healthTooltipString, 
			                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
			
			WbGuiComponents.WbTooltip(reputationTooltipPosition, reputationTooltipString, 
			                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
			
		}
		else if (state == states.OPEN) {
			if (characterToShow == WbHumanType.Vet) {				
				WbGuiComponents.WbTooltip(buttonToolTipPositions[0], WbTextProvider.getText("09_HUD_TT_SHOPPINGMENUE"), 
				                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
				WbGuiComponents.WbTooltip(buttonToolTipPositions[1], WbTextProvider.getText("09_HUD_TT_FINANCESMENUE"), 
				                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
				WbGuiComponents.WbTooltip(buttonToolTipPositions[2], WbTextProvider.getText("09_HUD_TT_BUILDINGMENUE"), 
				                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
				// The same bought, present and not-fired test that decides whether the keeper
				// button is drawn.
				if (
					(WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.Bought) &&
					(WbKeeper.getInstance() != null) && !WbKeeper.getInstance().isFired()) {
					WbGuiComponents.WbTooltip(buttonToolTipPositions[3], WbTextProvider.getText("09_HUD_TT_TOKEEPERHUD"), 
					                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
				}
			}
			else if (characterToShow == WbHumanType.Keeper) {
				WbGuiComponents.WbTooltip(buttonToolTipPositions[1], WbTextProvider.getText("09_HUD_TT_TOVETHUD"), 
				                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
				WbGuiComponents.WbTooltip(buttonToolTipPositions[2], WbTextProvider.getText("09_HUD_TT_KEEPERMENUE"), 
				                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
				WbGuiComponents.WbTooltip(buttonToolTipPositions[3], WbTextProvider.getText("09_HUD_TT_FIREKEEPER"), 
				                          WbGuiComponents.tooltipArrowDirection.DOWN, 0);
			}
		}	
	}
	
	/// <summary>
	/// Buttons sit at their animated path rects and are clickable only when OPEN; index 1 of the
	/// WbButton result is acted on as the click. Vet mode uses slots 0–3, with slot 3 only for an
	/// available keeper; keeper mode uses slots 1, 3 and 2, leaving slot 0 empty.
	/// </summary>
	private void renderButtons() {
		int buttonColor = 0;
		Rect buttonRect = new Rect(0,0,0,0);
		if (characterToShow == WbHumanType.Vet) {
			buttonColor = 30;
			if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.trader) {
				// The pointed button grows by pointedButtonValue percent and shifts by half the
				// growth to stay centred: 64 px at value 10 becomes 70.4 px, moved 3.2 px left and
				// up.
				buttonRect.x = actButtonRects[0].x - (actButtonRects[0].width*pointedButtonValue/100/2);
				buttonRect.y = actButtonRects[0].y - (actButtonRects[0].height*pointedButtonValue/100/2);
				buttonRect.width = actButtonRects[0].width + (actButtonRects[0].width*pointedButtonValue/100);
				buttonRect.height = actButtonRects[0].height + (actButtonRects[0].height*pointedButtonValue/100);
				buttonState = WbGuiComponents.WbButton(buttonRect, 
			                                       (state == states.OPEN), 
				                                   false, 
				                                   kaufMenue, 
				                                   buttonColor);
			}
			else {
				buttonState = WbGuiComponents.WbButton(actButtonRects[0], 
			                                       (state == states.OPEN), 
				                                   false, 
				                                   kaufMenue, 
				                                   buttonColor);
			}
			// wenn Button geklcikt muss ein neue ereignis getriggered werden (=wechsle auf Kaufmenu)
			if (buttonState[1]) {
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.HAENDLERMENUE);
				
			}
			
			buttonColor = 30;
			if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.buchhaltung) {
				buttonRect.x = actButtonRects[1].x - (actButtonRects[1].width*pointedButtonValue/100/2);
				buttonRect.y = actButtonRects[1].y - (actButtonRects[1].height*pointedButtonValue/100/2);
				buttonRect.width = actButtonRects[1].width + (actButtonRects[1].width*pointedButtonValue/100);
				buttonRect.height = actButtonRects[1].height + (actButtonRects[1].height*pointedButtonValue/100);
				buttonState = WbGuiComponents.WbButton(buttonRect, 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       buchhaltung, 
				                                       buttonColor);
			}
			else {
				buttonState = WbGuiComponents.WbButton(actButtonRects[1], 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       buchhaltung, 
				                                       buttonColor);
			}
			if (buttonState[1]) {
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.BUCHHALTUNG);
			}
			
			buttonColor = 30;
			if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.baumenue) {
				buttonRect.x = actButtonRects[2].x - (actButtonRects[2].width*pointedButtonValue/100/2);
				buttonRect.y = actButtonRects[2].y - (actButtonRects[2].height*pointedButtonValue/100/2);
				buttonRect.width = actButtonRects[2].width + (actButtonRects[2].width*pointedButtonValue/100);
				buttonRect.height = actButtonRects[2].height + (actButtonRects[2].height*pointedButtonValue/100);
				buttonState = WbGuiComponents.WbButton(buttonRect, 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       bauMenue, 
				                                       buttonColor);
			}
			else {
				buttonState = WbGuiComponents.WbButton(actButtonRects[2], 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       bauMenue, 
				                                       buttonColor);
			}
			if (buttonState[1]) {
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.BAUMENUE);
			}
			
			if ((WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.Bought) &&
			    (WbKeeper.getInstance() != null) && !WbKeeper.getInstance().isFired()) {
				
				buttonColor = 30;
				if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.toKeeper) {
					buttonRect.x = actButtonRects[3].x - (actButtonRects[3].width*pointedButtonValue/100/2);
					buttonRect.y = actButtonRects[3].y - (actButtonRects[3].height*pointedButtonValue/100/2);
					buttonRect.width = actButtonRects[3].width + (actButtonRects[3].width*pointedButtonValue/100);
					buttonRect.height = actButtonRects[3].height + (actButtonRects[3].height*pointedButtonValue/100);
					buttonState = WbGuiComponents.WbButton(buttonRect, 
					                                       (state == states.OPEN), 
					                                       false, 
					                                       tierpfleger, 
					                                       buttonColor);
				}
				else {
					buttonState = WbGuiComponents.WbButton(actButtonRects[3], 
					                                       (state == states.OPEN), 
					                                       false, 
					                                       tierpfleger, 
					                                       buttonColor);
				}
				if (buttonState[1]) {
					// While the keeper sleeps the click only shows a one-button popup; otherwise
					// the type change is picked up in wbUpdate, which swaps the wheel to the
					// keeper.
					if (WbKeeper.getInstance().isSleeping()==true) {
						// Popup, dass der Tierpfleger noch schläft
						WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("09_HUD_POPUP_KEEPERSLEEPING_HEADER"),
						                                     WbTextProvider.getText("09_HUD_POPUP_KEEPERSLEEPING_TEXT"),
						                                     WbPopup.buttonsToShow.ONE, 
						                                     WbPopup.characterToShow.KEEPER,
						                                     WbPopup.itemToShow.NONE);
						
					}
					else {
						WbHuman.setCurrentHumanType(WbHumanType.Keeper);
					
						// Clearing the pointer stops the pulse once the pointed action is taken.
						if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.toKeeper) {
							WbGuiManager.getInstance().setPointedButton(WbGuiManager.pointedButton.OFF);
						}
					}
				}
			}
		}
		else if (characterToShow == WbHumanType.Keeper) {
			
			buttonColor = 30;
			if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.toVet) {
				buttonRect.x = actButtonRects[1].x - (actButtonRects[1].width*pointedButtonValue/100/2);
				buttonRect.y = actButtonRects[1].y - (actButtonRects[1].height*pointedButtonValue/100/2);
				buttonRect.width = actButtonRects[1].width + (actButtonRects[1].width*pointedButtonValue/100);
				buttonRect.height = actButtonRects[1].height + (actButtonRects[1].height*pointedButtonValue/100);
				buttonState = WbGuiComponents.WbButton(buttonRect, 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       tierAertztin, 
				                                       buttonColor);
			}
			else {
				buttonState = WbGuiComponents.WbButton(actButtonRects[1], 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       tierAertztin, 
				                                       buttonColor);
			}
			if (buttonState[1]) {
				if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.toVet) {
					WbGuiManager.getInstance().setPointedButton(WbGuiManager.pointedButton.OFF);
				}
				
				WbHuman.setCurrentHumanType(WbHumanType.Vet);
			}
			
			buttonColor = 30;
			if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.fireKeeper) {
				buttonRect.x = actButtonRects[3].x - (actButtonRects[3].width*pointedButtonValue/100/2);
				buttonRect.y = actButtonRects[3].y - (actButtonRects[3].height*pointedButtonValue/100/2);
				buttonRect.width = actButtonRects[3].width + (actButtonRects[3].width*pointedButtonValue/100);
				buttonRect.height = actButtonRects[3].height + (actButtonRects[3].height*pointedButtonValue/100);
				buttonState = WbGuiComponents.WbButton(buttonRect, 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       entlassen, 
				                                       buttonColor);
			}
			else {
				buttonState = WbGuiComponents.WbButton(actButtonRects[3], 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       entlassen, 
				                                       buttonColor);
			}
			if (buttonState[1]) {
				// Two-button confirmation; wbUpdate reads the answer after the popup closes and
				// calls fireKeeper on yes.
				WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("09_HUD_POPUP_FIREKEEPER_HEADER"),
				                                     WbTextProvider.getText("09_HUD_POPUP_FIREKEEPER_TEXT"),
				                                     WbPopup.buttonsToShow.TWO, 
				                                     WbPopup.characterToShow.KEEPER,
				                                     WbPopup.itemToShow.NONE);
				fireKeeperPopupIsShown = true;
			}
			
			buttonColor = 30;
			if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.KeeperMenu) {
				buttonRect.x = actButtonRects[2].x - (actButtonRects[2].width*pointedButtonValue/100/2);
				buttonRect.y = actButtonRects[2].y - (actButtonRects[2].height*pointedButtonValue/100/2);
				buttonRect.width = actButtonRects[2].width + (actButtonRects[2].width*pointedButtonValue/100);
				buttonRect.height = actButtonRects[2].height + (actButtonRects[2].height*pointedButtonValue/100);
				buttonState = WbGuiComponents.WbButton(buttonRect, 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       weiterbilden, 
				                                       buttonColor);
			}
			else {
				buttonState = WbGuiComponents.WbButton(actButtonRects[2], 
				                                       (state == states.OPEN), 
				                                       false, 
				                                       weiterbilden, 
				                                       buttonColor);
			}
			if (buttonState[1]) {
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.KEEPERMENU);
			}
		}
	}
	
	/// <summary>
	/// Hands control back to the vet first; the keeper is fired only if an instance exists.
	/// </summary>
	private void fireKeeper() {
		WbHuman.setCurrentHumanType(WbHumanType.Vet);
		
		if (WbKeeper.getInstance() != null) {
			WbKeeper.getInstance().fire();
		}

		if (WbGuiManager.getInstance().actPointedButton == WbGuiManager.pointedButton.fireKeeper) {
			WbGuiManager.getInstance().setPointedButton(WbGuiManager.pointedButton.OFF);
		}
		
	}
	
	/// <summary>
	/// Inserts a dot every three digits from the right and then appends the currency text: for
	/// 1234567, first 567 and then 234 are peeled off, giving 1.234.567. Values below 1000,
	/// including every negative, skip the grouping.
	/// </summary>
	public static string getMoneyString(int money){
		string moneyString = "";
		if(money<1000){
			moneyString  = "" + money + WbTextProvider.getText("00_CURRENCY_SYMBOL");
		}
		else{
			moneyString = "";
			string helperString = ""+money;
			while (helperString.Length>3)
			{
				moneyString = helperString.Substring(helperString.Length-3) + moneyString;
				helperString = helperString.Remove(helperString.Length-3);
				moneyString = "." + moneyString;
			}
			moneyString = helperString + moneyString + WbTextProvider.getText("00_CURRENCY_SYMBOL");
		}
		return moneyString;
	}
	
	/// <summary>
	/// The character the wheel is drawn for, which lags the current human type until a swap's
	/// slide-out finishes.
	/// </summary>
	public WbHumanType getCharacter() {
		return characterToShow;
	}
}
