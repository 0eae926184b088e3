/*
 * Runs the dealer window as a chain of animation stages driven by one shared fading value from 0
 * to 1. IN slides the frame in, OPEN grows it to full height, DEALER raises the dealer picture,
 * BUBBLE opens the speech bubble and loads its text, BUTTONS grows the back and close buttons, and
 * GO types out the header. switchToScreen starts OUT, which slides the frame away and then either
 * brings in the next sub-screen by returning to IN, or leaves for the game menu. Each sub-screen
 * component draws its own content inside getContentRect and learns the menu's progress through
 * setState.
 */
using UnityEngine;

public partial class WbHaendlerMenue : WbGuiStateBase {
	
	public enum states {
		IN, OPEN, DEALER, BUBBLE, BUTTONS, GO, OUT
	}
	
	public enum screens {
		OFF, START, FOOD, BUYFOOD, BUYBOOKS, BUYINSTRUMENTS, HIREKEEPER, BUYTOYS
	}
	
	public enum directions {
		BACK, DEEPER
	}
	
	/// <summary>
	/// Current animation stage; each stage resets fading to 0 when it hands over to the next.
	/// </summary>
	private states state;
	private directions actDirection;
	private screens actScreen;
	/// <summary>
	/// Target chosen by switchToScreen; it is applied only when OUT finishes. OFF means the menu
	/// closes.
	/// </summary>
	private screens nextScreen;
	/// <summary>
	/// Stays OFF only on the first entry, which is how renderBackground tells first entry apart
	/// from moving between screens.
	/// </summary>
	private screens lastScreen;
	
	
	
	public WbTextScrollBox textBox;
	
	public GUIStyle back;
	public GUIStyle greenBack;
	public GUIStyle pinkBack;
	public GUIStyle backButton;
	public GUIStyle breakButton;
	public GUIStyle bubbleStyle;
	public GUIStyle textControllCross;
	public GUIStyle headerStyle;
	public GUIStyle textStyle;
	public GUIStyle moneyStyle;
	
	private Rect mainRect;
	private Rect actMainRect;
	private Rect contentRect;
	private Rect actContentRect;
	private Rect textBoxRect;
	private Rect haendlerRect;
	private Rect actHaendlerRect;
	private Rect bubbleRect;
	private Rect actBubbleRect;
	private Rect backButtonRect;
	private Rect actBackButtonRect;
	private Rect breakButtonRect;
	private Rect actBreakButtonRect;
	private Rect headerRect;
	private Rect moneyRect;
	
	/// <summary>
	/// Shared progress of the current stage. The stages advance at different rates: IN and OUT at
	/// 1.5 per second (about 0.67 s), OPEN at 1 per second, and DEALER, BUBBLE and BUTTONS at 3 per
	/// second.
	/// </summary>
	private float fading;
	
	private string actHeader = "";
	private string moneyString;
	private int money;
	
	
	// Window layout (GUI space 1280x720); the menu opens with the start page
	public override void Start() {
		base.Start();
		
		mainRect = new Rect(150, 30, 980, 650);
		contentRect = new Rect(25, 190, 930, 380);
		haendlerRect = new Rect(20, 10, 150, 164);
		bubbleRect = new Rect(180, 10, 640, 155);
		headerRect = new Rect(215, 20, 560, 30);
		textBoxRect = new Rect(215, 55, 590, 100);
		backButtonRect = new Rect(860, 20, 100, 60);
		breakButtonRect = new Rect(860, 95, 100, 60);
		moneyRect = new Rect(25, 0, 500, 30);
		
		// The frame starts just past the right edge in GUI units and collapsed to the 227 px
		// header height, with no content height.
		actMainRect = new Rect(Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, mainRect.y, mainRect.width, 227);
		actContentRect = new Rect(contentRect.x, contentRect.y, contentRect.width, 0);
		// The money line follows the frame's bottom edge: 227 - 43 = 184 here, and 650 - 43 = 607
		// when fully open.
		moneyRect.y = actMainRect.height - 43;
		resetValues();
		
		money = WbVet.getInstance().getMoney();
		moneyString = WbHuDButtonRad.getMoneyString(money);
		
		// actScreen still holds its default OFF here, so switchToScreen shows START directly in IN
		// instead of running OUT first.
		switchToScreen(screens.START, directions.DEEPER);
	}
	
	
	public override void wbUpdate() {
		
		// Start Animation
		if(state == states.IN) {
			// fading is still 0 only on the first IN frame, so the sound plays once per entry.
			if(fading == 0)
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
			// The stage switches on the frame after fading reached 1, and returns early, so the
			// money check is skipped for that frame.
			if(fading == 1) {
				state = states.OPEN;
				fading = 0;
				return;
			}
			
			fading += Time.deltaTime * 1.5f;
			if(fading > 1)
				fading = 1;
			
			// BACK brings the frame in from the left at -600, and DEEPER brings it in from the
			// right edge, so going deeper and going back move in opposite directions.
			if(actDirection == directions.BACK)
				actMainRect.x = WbGuiComponents.brrr(-600, mainRect.x, fading);
			if(actDirection == directions.DEEPER)
				actMainRect.x = WbGuiComponents.brrr(Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, mainRect.x, fading);
		}
		
		// Open Frame and content
		else if(state == states.OPEN) {
			fading += Time.deltaTime;
			if(fading > 1) 
				fading = 1;
			
			actMainRect.height = WbGuiComponents.brrr(227, mainRect.height, fading);
			actContentRect.height = Mathf.SmoothStep(0, contentRect.height, fading);
			moneyRect.y = actMainRect.height - 43;
			
			if(fading == 1) {
				state = states.DEALER;
				fading = 0;
				// The sub-screen enables its buttons only once the content area has fully opened.
				if(getActScreenComponent() != null)
					getActScreenComponent().setState(WbHaendlerMenueScreen.states.GO);
			}
		}
		
		// Open dealer window
		else if(state == states.DEALER) {
			fading += Time.deltaTime * 3;
			if(fading > 1)
				fading = 1;
			
			// The dealer rises from y = 174, the bottom of the green band, to its resting y of 10.
			actHaendlerRect.y = Mathf.SmoothStep(174, haendlerRect.y, fading);
			
			if(fading == 1) {
				state = states.BUBBLE;
				fading = 0;
			}
		}
		
		// Open bubble window
		else if(state == states.BUBBLE) {
			fading += Time.deltaTime  * 3;
			if(fading > 1)
				fading = 1;
			
			// The bubble grows outwards from its vertical centre: y goes from 10 + 155 / 2 = 87.5
			// to 10 while its height grows from 0 to 155.
			actBubbleRect.y = Mathf.SmoothStep(bubbleRect.y + bubbleRect.height / 2, bubbleRect.y, fading);
			actBubbleRect.height = Mathf.SmoothStep(0, bubbleRect.height, fading);
			
			if(fading == 1) {
				// The scroll box is filled only once the bubble is fully open.
				textChanged();
				state = states.BUTTONS;
				fading = 0;
			}
		}
		
		// Open buttons
		else if(state == states.BUTTONS) {
			
			fading += Time.deltaTime  * 3;
			if(fading > 1)
				fading = 1;
			
			// Each button grows from its own centre point to full size, in the same way as the
			// bubble.
			actBackButtonRect.x = Mathf.SmoothStep(backButtonRect.x + backButtonRect.width / 2, backButtonRect.x, fading);
			actBackButtonRect.y = Mathf.SmoothStep(backButtonRect.y + backButtonRect.height / 2, backButtonRect.y, fading);
			actBackButtonRect.width = Mathf.SmoothStep(0, backButtonRect.width, fading);
			actBackButtonRect.height = Mathf.SmoothStep(0, backButtonRect.height, fading);
			
			actBreakButtonRect.x = Mathf.SmoothStep(breakButtonRect.x + breakButtonRect.width / 2, breakButtonRect.x, fading);
			actBreakButtonRect.y = Mathf.SmoothStep(breakButtonRect.y + breakButtonRect.height / 2, breakButtonRect.y, fading);
			actBreakButtonRect.width = Mathf.SmoothStep(0, breakButtonRect.width, fading);
			actBreakButtonRect.height = Mathf.SmoothStep(0, breakButtonRect.height, fading);
			
			if(fading == 1) {
				state = states.GO;
				fading = 0;
			}
		}
		
		// Reveal header letter by letter
		else if(state == states.GO) {
			// Adds one character per update, so a 6-letter header is fully shown after 6 frames.
			// Inserting at Length is the same as appending.
			if(actHeader.Length < getActScreenComponent().getHeader().Length) {
				actHeader = actHeader.Insert(actHeader.Length, getActScreenComponent().getHeader().Substring(actHeader.Length, 1));
			}
		}
		
		// Quit Animtion
		else if(state == states.OUT) {
			if(fading == 0)
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			if(fading == 1) {
				// Moving to another screen: the frame collapses back to header height, the
				// sub-screens swap, and the whole chain restarts from IN. lastScreen is no longer
				// OFF, so the background does not fade again.
				if(nextScreen != screens.OFF) {
						actMainRect.height = 227;
						getActScreenComponent().setState(WbHaendlerMenueScreen.states.OFF);
						lastScreen = actScreen;
						actScreen = nextScreen;
						getActScreenComponent().setState(WbHaendlerMenueScreen.states.IN);
						nextScreen = screens.OFF;
						state = states.IN;
						fading = 0;
						actHeader = "";
						actContentRect.height = 0;
						moneyRect.y = actMainRect.height - 43;
				
						resetValues();
				}
				else {
					((WbGuiStateSounds)GetComponent(typeof(WbGuiStateSounds))).remove();
					WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
				}
				return;
			}
				
			fading += Time.deltaTime * 1.5f;
			if(fading > 1)
				fading = 1;
			
			// The exit direction mirrors the entry: BACK leaves to the right edge and DEEPER
			// leaves to -600 on the left.
			if(actDirection == directions.BACK) 
				actMainRect.x = Mathf.SmoothStep(mainRect.x, Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, fading);
			
			if(actDirection == directions.DEEPER)
				actMainRect.x = Mathf.SmoothStep(mainRect.x, - 600, fading);
		}

		// Money
		if(money != WbVet.getInstance().getMoney()) {
			money = WbVet.getInstance().getMoney();
			moneyString = WbHuDButtonRad.getMoneyString(money);
		}
	}
	
	
	public override void renderMe() {
		renderBackground();
		
		GUI.BeginGroup(actMainRect);
		
		renderHeandlerFrame();
		
		if(getActScreenComponent() != null)
			getActScreenComponent().renderMe();
		
		GUI.EndGroup();
		
	}
	
	
	private void renderBackground() {
		// The backdrop fades in only on first entry and fades out only when the menu closes.
		// Between screens it stays opaque.
		if(state == states.IN && lastScreen == screens.OFF) {
			WbGuiManager.setGlobalAlphaValue(fading);
			
			Rect backgroundRect = new Rect(0, 0, Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, Screen.height);
			GUI.Label(backgroundRect, "", back);
			
			// The global alpha is put back to 1 so that everything drawn after the backdrop is
			// fully opaque.
			WbGuiManager.setGlobalAlphaValue(1);
		}
		
		else if(state == states.OUT && nextScreen == screens.OFF) {
			WbGuiManager.setGlobalAlphaValue(1 - fading);
			
			Rect backgroundRect = new Rect(0, 0, Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, Screen.height);
			GUI.Label(backgroundRect, "", back);
			
			WbGuiManager.setGlobalAlphaValue(1);
		}
		
		else {
			Rect backgroundRect = new Rect(0, 0, Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, Screen.height);
			GUI.Label(backgroundRect, "", back);			
		}
	}
	
	private void renderHeandlerFrame() {
		// The green band covers the top 174 px, where the dealer, bubble and buttons live.
		Rect backRect1 = new Rect(0, 0, actMainRect.width, 174);
		GUI.Label(backRect1, "", greenBack);
		
		renderDealer();
		renderBubble();
		renderButtons();
		
		// The pink lower part is drawn after the dealer, so it covers any part of the dealer below
		// y = 174. This makes the dealer appear to rise from behind it.
		Rect backRect2 = new Rect(0, 174 , actMainRect.width, actMainRect.height - 174);
		GUI.Label(backRect2, "", pinkBack);
		
		renderMoney();
	}
	
	private void renderDealer() {
		if(state == states.DEALER || state == states.BUBBLE || state == states.BUTTONS || state == states.GO || state == states.OUT)
			GUI.Label(actHaendlerRect, "", getActScreenComponent().getHaendlerStyle());
	}
	
	private void renderBubble() {
		if(state == states.BUBBLE || state == states.BUTTONS || state == states.GO || state == states.OUT)
			GUI.Label(actBubbleRect, "", bubbleStyle);
		
		if(state == states.BUTTONS || state == states.GO || state == states.OUT) {
			GUI.Label(headerRect, actHeader, headerStyle);
			textBox.renderMe();
		}
	}
	
	
	private void renderButtons() {
		if(state == states.BUTTONS || state == states.GO || state == states.OUT) {
			// The back button goes to the current screen's backScreen. If that target is OFF, the
			// switch closes the menu.
			if(WbGuiComponents.WbButton(actBackButtonRect, true, false, backButton, 0, "", "", WbButtonType.backButton)[1]) {
				switchToScreen(getActScreenComponent().backScreen, directions.BACK);	
			}
			
			// The close button is hidden when backScreen is already OFF, because the back button
			// closes the menu in that case.
			if(getActScreenComponent().backScreen != screens.OFF && WbGuiComponents.WbButton(actBreakButtonRect, true, false, breakButton, 0, "", "", WbButtonType.discardButton)[1]) {
				switchToScreen(screens.OFF, directions.BACK);	
			}
		}
	}
	
	private void renderMoney() {
		GUI.Label(moneyRect, WbTextProvider.getText("00_ACCOUNT") + ": " + moneyString, moneyStyle);
	}
	
	
	public void switchToScreen(screens screen, directions direction) {
		actDirection = direction;
		fading = 0;
		// When a screen is showing, it is animated out first, and the swap to the new target
		// happens when OUT finishes.
		if(actScreen != screens.OFF) {
			state = states.OUT;
			getActScreenComponent().setState(WbHaendlerMenueScreen.states.OUT);
			nextScreen = screen;
		}
		else {
			state = states.IN;
			actScreen = screen;
			getActScreenComponent().setState(WbHaendlerMenueScreen.states.IN);
		}
	}
	
	/// <summary>
	/// Returns null for OFF and for any value not listed, such as BUYFOOD's neighbours if a
	/// component is missing from the object.
	/// </summary>
	private WbHaendlerMenueScreen getActScreenComponent() {
		switch(actScreen) {
			case screens.START: return (WbStartScreen)GetComponent(typeof(WbStartScreen));
			case screens.FOOD: return (WbFoodScreen)GetComponent(typeof(WbFoodScreen));
			case screens.BUYFOOD: return (WbBuyFoodScreen)GetComponent(typeof(WbBuyFoodScreen));
			case screens.BUYINSTRUMENTS: return (WbBuyInstrumentsScreen)GetComponent(typeof(WbBuyInstrumentsScreen));
			case screens.BUYBOOKS: return (WbBuyBooksScreen)GetComponent(typeof(WbBuyBooksScreen));
			case screens.BUYTOYS: return (WbBuyToysScreen)GetComponent(typeof(WbBuyToysScreen));
			case screens.HIREKEEPER: return (WbHireKeeperScreen)GetComponent(typeof(WbHireKeeperScreen));
		}
		return null;
	}
	
	
	public Rect getContentRect() {
		return actContentRect;
	}
	
	public Rect getMainRect() {
		return actMainRect;
	}
	
	
	public void textChanged() {
		// Puts the current screen's text into the scroll box at the fixed text area inside the
		// bubble.
		textBox.setData(textBoxRect, getActScreenComponent().getText());
	}
	
	// Dealer, bubble and buttons back to their closed start values for the next screen's animation
	private void resetValues() {
		// The dealer is lowered to y = 174, the bubble collapsed to its centre line, and the
		// buttons shrunk to zero size at their centres, for example the back button at (910, 50).
		actHaendlerRect = new Rect(haendlerRect.x, 174, haendlerRect.width, haendlerRect.height);
		actBubbleRect = new Rect(bubbleRect.x, bubbleRect.y + bubbleRect.height / 2, bubbleRect.width, 0);
		actBackButtonRect = new Rect(backButtonRect.x + backButtonRect.width / 2, backButtonRect.y + backButtonRect.height / 2, 0, 0);
		actBreakButtonRect = new Rect(breakButtonRect.x + breakButtonRect.width / 2, breakButtonRect.y + breakButtonRect.height / 2, 0, 0);
	}
}
