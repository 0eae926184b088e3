/*
 * Draws a full-screen backdrop that fades in, holds, and fades out, and swaps which diary screen
 * component on the same GameObject is drawn on top of it. wbUpdate moves fading and state forward,
 * renderMe uses both to set the backdrop alpha, and switchToScreen picks the next screen or, given
 * OFF, starts the fade-out that returns the GUI to the game menu.
 */
using UnityEngine;

public class WbDiary : WbGuiStateBase {

	public enum states{IN, GO, SCREEN, OUT}

	private Rect backgroundRect;
	public GUIStyle back;	
	protected float fading = 0f;
	
	/// <summary>
	/// Starts as IN, the enum's zero value, so the diary fades in as soon as it is updated.
	/// </summary>
	private states state;
	private WbMainMenu.screens actScreen;
	
	private WbDiaryScreen screenToRender;
	
	public WbDiary() {}
	
	// Hintergrund ueber den ganzen GUI-Bereich (1280x720)
	public void Awake ()
	{
		backgroundRect = new Rect(0, 0, 1280, 720);
	}
	
	public override void wbUpdate ()
	{
			
			switch (state) {
			
			case states.IN:	//	blenden hintergrund ein
					if(fading == 1f)
					{
					/**
					 * naechster state
					 */
						state = states.GO;
						fading = 0;
						// Going forward to MAIN records the current actScreen as MAIN's back
						// target.
						switchToScreen(WbMainMenu.screens.MAIN, false);
					}
					else
					{
						// Scaling deltaTime by 2 makes the fade-in take about half a second;
						// clamping to exactly 1 lets the equality test above fire on the next
						// frame.
						fading += Time.deltaTime*2;
						if(fading > 1f)fading = 1f;
					}
				break;
				
			case states.GO:
			
				break;
			
			case states.OUT:
			
				if(fading == 1f)
				{
					fading = 0;
					// Hands control back to the game menu only after fading reaches 1.
					WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
				}
				else
				{
					// Runs at half the fade-in speed, so the fade-out takes about one second.
					fading += Time.deltaTime;
					if(fading > 1f)fading = 1f;
				}
				break;
			}
	}
	
	public override void renderMe ()
	{
		switch (state) {
		
			case states.IN:
			WbGuiManager.setGlobalAlphaValue(fading);
			GUI.Label(backgroundRect, "", back);
			// Alpha goes back to 1 so the screen drawn afterwards is not faded with the backdrop.
			WbGuiManager.setGlobalAlphaValue(1f);
			break;
			
		case states.OUT:
			WbGuiManager.setGlobalAlphaValue(1-fading);
			GUI.Label(backgroundRect, "", back);
			WbGuiManager.setGlobalAlphaValue(1f);
			break;
				
		default:
			
			GUI.Label(backgroundRect, "", back);
			
			break;
		
		}

		// The active screen is drawn over the backdrop in every state, including during the
		// fade-out.
		if(screenToRender != null)
		{
			screenToRender.renderMe();
		}
		
	}
	
	public void switchToScreen(WbMainMenu.screens screen, bool backwards)
	{
		// Captured before actScreen changes, so a forward switch can register the screen being
		// left as the back target.
		WbMainMenu.screens fromScreen = actScreen;
		switch (screen) {
		
			case WbMainMenu.screens.EINSTELLUNGEN:
				screenToRender = (WbDiarySettingsScreen)GetComponent(typeof(WbDiarySettingsScreen));
				actScreen = WbMainMenu.screens.EINSTELLUNGEN;
				break;
			
			case WbMainMenu.screens.SPIEL_LADEN:
				screenToRender = (WbDiaryScreen) GetComponent(typeof(WbDiaryLoadGameScreen));
				actScreen = WbMainMenu.screens.SPIEL_LADEN;
				break;
				
			case WbMainMenu.screens.MITWIRKENDE:
				screenToRender = (WbDiaryScreen) GetComponent(typeof(WbDiaryCreditsScreen));
				actScreen = WbMainMenu.screens.MITWIRKENDE;
				break;
				
			case WbMainMenu.screens.SPIEL_SPEICHERN:
				screenToRender = (WbDiaryScreen) GetComponent(typeof(WbDiarySaveGameScreen));
				actScreen = WbMainMenu.screens.SPIEL_SPEICHERN;
				break;
				
			case WbMainMenu.screens.MAIN:
				screenToRender = (WbDiaryScreen) GetComponent(typeof(WbDiaryMainScreen));
				actScreen = WbMainMenu.screens.MAIN;
				break;
				
			case WbMainMenu.screens.OFF:
				// OFF leaves screenToRender unchanged, so the old screen is still drawn during the
				// fade-out, and the check below does not restart it.
				state = states.OUT;
				break;
		}
		
		if(screenToRender != null && state != states.OUT)
		{
			screenToRender.startRendering();
			// A backwards switch keeps the target's earlier back screen, so returning does not
			// point it at the screen just left.
			if(!backwards) screenToRender.setBackScreen(fromScreen);
		}
	}
}
