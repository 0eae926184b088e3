/*
 * Runs an animated book-style overlay window. Start lays out target rectangles and their animated
 * act* copies, wbUpdate steps a state machine through IN, OPEN, BUBBLE, BUTTONS, GO and OUT that
 * eases those copies toward their targets, and renderMe draws them. The shared fading value runs
 * from 0 to 1 within each state and is reset to 0 at every transition. Page content comes from a
 * sibling WbBuchhaltungScreen component chosen by actScreen. The book starts the START screen once
 * the frame has opened, passes screen changes on to the current screen, and on closing returns the
 * GUI manager to GAME_MENU.
 */
using UnityEngine;

public class WbBuchhaltung : WbGuiStateBase {

	/// <summary>
	/// Values map to sibling screen components in getScreenComponent. OFF is the request to close
	/// the book, and as a backScreen it marks a page with no further back step, which hides the
	/// discard button.
	/// </summary>
	public enum screens {OFF, START, SCORE_MAIN, SMS, BEHANDELTE_TIERE, DIPLOME, PREISE, AUFGABEN, INSTRUMENTE, FUTTERBESTAND, SCORE};
	/// <summary>
	/// Phases of the window animation, stepped in this order by wbUpdate; OFF is both the initial
	/// and the final state.
	/// </summary>
	private enum states  {OFF, IN, OPEN, BUBBLE, BUTTONS, GO, OUT};
	
	public GUIStyle verdunklung;
	public GUIStyle back_rosa;
	public GUIStyle back_blau_unten;
	public GUIStyle back_blau_oben;
	public GUIStyle backButton;
	public GUIStyle breakButton;
	public GUIStyle headerBubble;
	public GUIStyle shadow;
	public GUIStyle pinkCard;
	public GUIStyle pagerButtonLinks;
	public GUIStyle pagerButtonRechts;
	public GUIStyle pagerBack;
	public GUIStyle pagerBoempelUnten;
	public GUIStyle[] animalIcons;
	public GUIStyle[] lowAnimalIcons;
	public GUIStyle pagerAnimalBackLinks;
	public GUIStyle pagerAnimalBackRechts;
	public GUIStyle pagerAnimalBackMitte;
	
	Rect fullScreenRect;
	Rect mainGroupRect;
	/// <summary>
	/// Animated copy of mainGroupRect; only its x changes, starting one panel width off the left
	/// edge.
	/// </summary>
	Rect actMainGroupRect;
	
	Rect back_rosaRect;
	Rect back_blau_untenRect;
	/// <summary>
	/// Each act* rectangle is the animated copy that is actually drawn, eased toward the layout
	/// rectangle of the same name.
	/// </summary>
	Rect actBack_blau_untenRect;
	Rect back_blau_obenRect;
	Rect actBack_blau_obenRect;
	Rect headerBubbleRect;
	Rect actHeaderBubbleRect;

	/// <summary>
	/// Area handed to the current screen's renderMe; it is the same rectangle as the pink
	/// background.
	/// </summary>
	Rect contentRect;
	
	Rect breakButtonRect;
	Rect backButtonRect;
	Rect actBreakButtonRect;
	Rect actBackButtonRect;
	
	/// <summary>
	/// Shadow under the card; during OPEN its height is derived each frame from how far the blue
	/// bars have spread.
	/// </summary>
	Rect actShadowRect;
	
	screens actScreen;
	states state = states.OFF;
	
	/// <summary>
	/// Copied from the current screen every update and shown in the header bubble.
	/// </summary>
	string actHeader = "";
	
	/// <summary>
	/// Progress from 0 to 1 of the current phase, shared by all states. The exact comparisons with
	/// 0 and 1 work because every increment is clamped to 1.
	/// </summary>
	float fading = 0.0f;
	
	/// <summary>
	/// SmoothDamp velocities for the discard button in GO; they must persist between frames for
	/// SmoothDamp to work.
	/// </summary>
	float xVelocity = 0.0f;
	float yVelocity = 0.0f;
	float widthVelocity = 0.0f;
	float heightVelocity = 0.0f;
	
	// Rahmen, Karte, Sprechblase und Buttons anlegen; das Buch faehrt von links herein
	public override void Start () {
		Vector2 aspectRatio = WbGuiManager.getInstance().aspectRatio;
		fullScreenRect = new Rect(0,0,aspectRatio.x,aspectRatio.y);
		// The 900x620 book is centred horizontally at y 96 in aspectRatio units; for example, a
		// width of 1024 gives x (1024-900)/2 = 62.
		mainGroupRect = new Rect((aspectRatio.x-900)/2,96,900,620);
		actMainGroupRect = new Rect(-mainGroupRect.width,mainGroupRect.y,mainGroupRect.width,mainGroupRect.height);
		
		back_blau_obenRect = new Rect(0,0,900,40);
		// The top bar starts at y 40 and the bottom bar at 574-40 = 534, tucked inside the pink
		// area's edges, so OPEN can spread them outward to 0 and 574.
		actBack_blau_obenRect = new Rect(0,back_blau_obenRect.height,900,40);
		back_rosaRect = new Rect(0,40,900,534);
		contentRect = back_rosaRect;
		back_blau_untenRect = new Rect(0,574,900,40);
		actBack_blau_untenRect = new Rect(0,back_blau_untenRect.y-back_blau_untenRect.height,900,40);
		// The shadow starts 2 below the top bar with zero height; OPEN sets its height.
		actShadowRect = new Rect(10,actBack_blau_obenRect.y+2,900,0);
		
		headerBubbleRect = new Rect((aspectRatio.x-500)/2,8,500,80);
		// The bubble starts fully above the screen at y -80.
		actHeaderBubbleRect = new Rect(headerBubbleRect.x,-headerBubbleRect.height,headerBubbleRect.width,headerBubbleRect.height);
		
		backButtonRect = new Rect(20,560,110,56);
		breakButtonRect = new Rect(770,560,110,56);
		// Buttons start as zero-sized points at their own centres, for example the back button at
		// (20+55, 560+28) = (75, 588), so BUTTONS can grow them outward.
		actBackButtonRect = new Rect(backButtonRect.x+backButtonRect.width/2,backButtonRect.y+backButtonRect.height/2,0,0);
		actBreakButtonRect = new Rect(breakButtonRect.x+breakButtonRect.width/2,breakButtonRect.y+breakButtonRect.height/2,0,0);
		
		// Setting IN here starts the slide-in on the next wbUpdate.
		state = states.IN;
		base.Start();
	}
			
	public override void wbUpdate () {
		// IN
		if (state == states.IN) {
			// The check comes before the increment, so OPEN begins on the frame after fading
			// reaches 1.
			if (fading == 1) {
				state = states.OPEN;
				fading = 0.0f;
			} else {
				if (fading == 0) {
					// fading is exactly 0 only on the first IN frame, so the sound plays once.
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
				}

				// At a rate of 1 per second, the slide-in takes about one second.
				fading += Time.deltaTime*1.0f;
				if (fading > 1.0f) fading = 1.0f;
				
				actMainGroupRect.x = WbGuiComponents.brrr(-mainGroupRect.width,mainGroupRect.x,fading);
			}
		// OPEN
		} else if (state == states.OPEN) {
			// IN already reset fading to 0, so OPEN needs no first-frame check; the bars spread
			// over about 2/3 s.
			fading += Time.deltaTime*1.5f;
			if (fading > 1.0f) fading = 1.0f;
			
			actBack_blau_obenRect.y = WbGuiComponents.brrr(back_blau_obenRect.height,back_blau_obenRect.y,fading);
			actBack_blau_untenRect.y = WbGuiComponents.brrr(back_blau_untenRect.y-back_blau_untenRect.height,back_blau_untenRect.y,fading);
			actShadowRect.y = actBack_blau_obenRect.y+2;
			// Pink height plus how far each bar has moved outward, minus 20. With the top bar at
			// 40 and the bottom bar at 534 it is 534+0+0-20 = 514; with them at 0 and 574 it is
			// 534+40+40-20 = 594.
			actShadowRect.height = (back_rosaRect.height)+((actBack_blau_obenRect.height)-(actBack_blau_obenRect.y))+((back_blau_untenRect.height)-((back_blau_untenRect.y)-(actBack_blau_untenRect.y)))-20;
			if (fading == 1) {
				state = states.BUBBLE;
				fading = 0.0f;
				
				// The first screen starts only once the frame is open, so START's card animates
				// into an already opened book.
				setScreen(screens.START);
			}
			
		// BUBBLE
		} else if (state == states.BUBBLE) {
			// The bubble drops in over about half a second.
			fading += Time.deltaTime*2f;
			if (fading > 1.0f) fading = 1.0f;
			
			actHeaderBubbleRect.y = WbGuiComponents.brrr(-headerBubbleRect.height,headerBubbleRect.y,fading);
			
			if (fading == 1) {
				state = states.BUTTONS;
				fading = 0.0f;
			}
			
		// BUTTONS
		} else if (state == states.BUTTONS) {
			fading += Time.deltaTime*3;
			if (fading > 1.0f) fading = 1.0f;
			
			// The back button grows out of its centre point with SmoothStep over about 1/3 s.
			actBackButtonRect.x = Mathf.SmoothStep((backButtonRect.x+backButtonRect.width/2),backButtonRect.x,fading);
			actBackButtonRect.y = Mathf.SmoothStep((backButtonRect.y+backButtonRect.height/2),backButtonRect.y,fading);
			actBackButtonRect.width = Mathf.SmoothStep(0,backButtonRect.width,fading);
			actBackButtonRect.height = Mathf.SmoothStep(0,backButtonRect.height,fading);
			
			// The discard button is held at its zero-size centre point during BUTTONS; GO decides
			// whether it appears.
			actBreakButtonRect.x = breakButtonRect.x+breakButtonRect.width/2;
			actBreakButtonRect.y = breakButtonRect.y+breakButtonRect.height/2;
			actBreakButtonRect.width = 0;
			actBreakButtonRect.height = 0;
			
			if (fading == 1) {
				state = states.GO;
				fading = 0.0f;
			}
		// GO	
		} else if (state == states.GO) {
			// GO re-checks the current screen every frame. A page whose backScreen is OFF has no
			// discard step, so the button shrinks back to its centre point; otherwise it eases
			// open with a 0.2 s smoothing time. A null screen such as OFF or SMS also takes the
			// shrinking branch.
			if (getScreenComponent(actScreen) != null && getScreenComponent(actScreen).backScreen != screens.OFF) {
				actBreakButtonRect.x = Mathf.SmoothDamp(actBreakButtonRect.x,breakButtonRect.x,ref xVelocity, 0.2f);
				actBreakButtonRect.y = Mathf.SmoothDamp(actBreakButtonRect.y,breakButtonRect.y,ref yVelocity, 0.2f);
				actBreakButtonRect.width = Mathf.SmoothDamp(actBreakButtonRect.width,breakButtonRect.width,ref widthVelocity, 0.2f);
				actBreakButtonRect.height = Mathf.SmoothDamp(actBreakButtonRect.height,breakButtonRect.height,ref heightVelocity, 0.2f);
			} else {
				actBreakButtonRect.x = Mathf.SmoothDamp(actBreakButtonRect.x,breakButtonRect.x+breakButtonRect.width/2, ref xVelocity, 0.2f);
				actBreakButtonRect.y = Mathf.SmoothDamp(actBreakButtonRect.y,breakButtonRect.y+breakButtonRect.height/2, ref yVelocity, 0.2f);
				actBreakButtonRect.width = Mathf.SmoothDamp(actBreakButtonRect.width,0, ref widthVelocity, 0.2f);
				actBreakButtonRect.height = Mathf.SmoothDamp(actBreakButtonRect.height,0, ref heightVelocity, 0.2f);
			}
			
		// OUT
		} else if (state == states.OUT) {
			
			// As in IN, the sound plays on the first frame. The window slides back off the left
			// and the bubble back above the screen over about 2/3 s, and the frame after fading
			// hits 1 hands control back to the game menu.
			if (fading == 1) {
				state = states.OFF;
				fading = 0.0f;
				
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
				
			} else {
				
				if (fading == 0) {
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
				}
				
				fading += Time.deltaTime*1.5f;
				if (fading > 1.0f) fading = 1.0f;
				
				actMainGroupRect.x = Mathf.SmoothStep(mainGroupRect.x,-mainGroupRect.width,fading);
				
				actHeaderBubbleRect.y = Mathf.SmoothStep(headerBubbleRect.y,-headerBubbleRect.height,fading);
			}
		}
	
		// Headertext nachtracken
		if (getScreenComponent(actScreen) != null) {
			actHeader = getScreenComponent(actScreen).getHeader();
		}
	}
	
	/// <summary>
	/// Draw order matters here. The dim layer comes first, then the shadow and blue bars, then the
	/// header bubble in screen coordinates. The pink card is drawn over the bars and hides them
	/// while they are still tucked inside it, and screen content and buttons go on top.
	/// </summary>
	public override void renderMe () {
		renderBackground();
		GUI.BeginGroup(actMainGroupRect);
			GUI.Label(actShadowRect,"",shadow);
			GUI.Label(actBack_blau_obenRect,"",back_blau_oben);
			GUI.Label(actBack_blau_untenRect,"",back_blau_unten);
		GUI.EndGroup();
		GUI.Label(actHeaderBubbleRect,actHeader,headerBubble);
		
		GUI.BeginGroup(actMainGroupRect);
			GUI.Label(back_rosaRect,"",back_rosa);
			if (getScreenComponent(actScreen) != null) {
				// Content is positioned inside the main group, so it moves with the sliding book.
				getScreenComponent(actScreen).renderMe(contentRect);
			}
			renderButtons();
		GUI.EndGroup();
	}
	
	/// <summary>
	/// The dim layer fades in with the slide-in and out with the slide-out through the global
	/// alpha, which is reset to 1 so later drawing is unaffected. OPEN to GO draw it opaque, and
	/// OFF draws nothing.
	/// </summary>
	void renderBackground () {
		if (state == states.IN) {
			WbGuiManager.setGlobalAlphaValue(fading);
			GUI.Label(fullScreenRect,"",verdunklung);
			WbGuiManager.setGlobalAlphaValue(1);
		} else  if (state == states.OUT) {
			WbGuiManager.setGlobalAlphaValue(1-fading);
			GUI.Label(fullScreenRect,"",verdunklung);
			WbGuiManager.setGlobalAlphaValue(1);
		} else if (state != states.OFF) {
			GUI.Label(fullScreenRect,"",verdunklung);
		}
	}
	
	/// <summary>
	/// Buttons respond only from BUTTONS onward, so nothing can be clicked while the frame is
	/// opening; element 1 of WbButton's result triggers the action.
	/// </summary>
	public void renderButtons () {
		if (state == states.BUTTONS || state == states.GO || state == states.OUT) {
			// Back goes to the current screen's backScreen; when that is OFF, switchToScreen
			// closes the book.
			if (WbGuiComponents.WbButton(actBackButtonRect,true,false,backButton,0,"","",WbButtonType.backButton)[1]) {
				switchToScreen(getScreenComponent(actScreen).getBackScreen());
			}
			// Discard closes the whole book and acts only when the current page has a back step,
			// matching the GO rule that shows the button.
			if (WbGuiComponents.WbButton(actBreakButtonRect,true,false,breakButton,0,"","",WbButtonType.discardButton)[1] && getScreenComponent(actScreen) != null && getScreenComponent(actScreen).backScreen != screens.OFF) {
				switchToScreen(screens.OFF);
			}		
		}
	}
	
	/// <summary>
	/// OFF closes the book through OUT. Any other target goes to the current screen, which plays
	/// its own OUT and then calls setScreen with the target, as WbDiplomeScreen does.
	/// </summary>
	public void switchToScreen (screens screen) {
		if (screen == screens.OFF) {
			state = states.OUT;
		} else {
			getScreenComponent(actScreen).switchScreen(screen);
		}
	}
	
	/// <summary>
	/// Makes screen the current one and restarts its IN animation; setState also resets that
	/// screen's fading.
	/// </summary>
	public void setScreen (screens screen) {
		actScreen = screen;
		getScreenComponent(actScreen).setState(WbBuchhaltungScreen.states.IN);
	}
	
	/// <summary>
	/// Finds the component for a screen on this GameObject. OFF and SMS fall to default and return
	/// null, which the null-checking callers treat as no page.
	/// </summary>
	WbBuchhaltungScreen getScreenComponent (screens screen) {
		switch(screen) {
		case screens.START:
			return ((WbMainScreen)(GetComponent(typeof(WbMainScreen))));
		case screens.SCORE_MAIN:
			return ((WbMainScoreScreen)(GetComponent(typeof(WbMainScoreScreen))));
		case screens.BEHANDELTE_TIERE:
			return ((WbBehandelteTiereScreen)(GetComponent(typeof(WbBehandelteTiereScreen))));
		case screens.DIPLOME:
			return ((WbDiplomeScreen)(GetComponent(typeof(WbDiplomeScreen))));
		case screens.PREISE:
			return ((WbPreiseScreen)(GetComponent(typeof(WbPreiseScreen))));
		case screens.AUFGABEN:
			return ((WbAufgabenScreen)(GetComponent(typeof(WbAufgabenScreen))));
		case screens.INSTRUMENTE:
			return ((WbInstrumenteScreen)(GetComponent(typeof(WbInstrumenteScreen))));
		case screens.FUTTERBESTAND:
			return ((WbFutterbestandScreen)(GetComponent(typeof(WbFutterbestandScreen))));
		case screens.SCORE:
			return ((WbScoreScreen)(GetComponent(typeof(WbScoreScreen))));
		default:
			return null;
		}
	}
}
