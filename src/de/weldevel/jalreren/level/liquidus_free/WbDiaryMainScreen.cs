/*
 * Shows the diary main page with buttons for saving, loading, settings and quitting. Every button
 * is passed state == GO, and save and load are left out while the data access manager is in
 * noSaveMode. Save, load and settings set nextScreen and fade out. Quit opens a two-button popup
 * and sets quittingGame, and the GO branch resolves that once the popup closes: a yes fades out to
 * OFF and then loads the menu scene after the fade, and anything else clears the flag.
 */
using UnityEngine;


public class WbDiaryMainScreen : WbDiaryScreen
{
    public GUIStyle specialRosaBackStyle;	// style for the background image in the main menu used in the diary
	
	private Rect rosaCardRect;
	private Rect saveButtonRect;
	private Rect loadButtonRect;
	private Rect settingsButtonRect;
	private Rect quitButtonRect;
	
	/// <summary>
	/// Set by the quit button and held until the popup is answered or the scene load starts.
	/// </summary>
	private bool quittingGame = false;
	
	public WbDiaryMainScreen ()
	{
	}

	// Vier Buttons untereinander auf der Rosa-Karte: Speichern, Laden, Einstellungen, Beenden
	public override void Awake ()
	{
		base.Awake ();
		rosaCardRect = new Rect (290, 80, 700, 460);
		saveButtonRect = new Rect (490, 130, 300, 60);
		loadButtonRect = new Rect (490, 230, 300, 60);
		settingsButtonRect = new Rect (490, 330, 300, 60);
		quitButtonRect = new Rect (490, 430, 300, 60);
	}

	public override void wbUpdate ()
	{
		base.wbUpdate ();
		if (state != states.OFF) {
			if (state == states.IN) {
				if (fading == 1) {
					fading = 0;
					state = states.GO;
				}
			} else if (state == states.GO) {
				// Waits while the popup is still shown, then reads its answer once.
				if (quittingGame && !WbGuiManager.getInstance ().isPopUpShown ()) {
					if (WbGuiManager.getInstance ().getPopUpValue ()) {
						// OFF as the next screen leaves the diary with no page active before the
						// scene change.
						nextScreen = WbMainMenu.screens.OFF;
						state = states.OUT;
					} else {
						quittingGame = false;
					}
				}
			} else if (state == states.OUT) {
				if (fading == 1) {
					fading = 0;
					state = states.OFF;
					((WbDiary)this.GetComponent (typeof(WbDiary))).switchToScreen (nextScreen, goBack);
					goBack = false;
					// The scene load comes after switchToScreen, once the fade-out has completed.
					if (quittingGame) {
						quittingGame = false;
						WbGameManager.getInstance ().loadScene (WbGameManager.MENU_SCENE_NAME, true);
					}
				}
			}
		}
	}
	
	public override void renderMe ()
	{
		if (state != states.OFF) {
			base.renderMe ();
			GUI.BeginGroup (contentRect);
			GUI.Label (rosaCardRect, "", specialRosaBackStyle);
			// noSaveMode is checked first, so in that mode WbButton is not called for save or
			// load.
			if (!WbDataAccessManager.getInstance ().noSaveMode &&
				WbGuiComponents.WbButton (saveButtonRect, state == states.GO, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("05_DIARY_BUTTON_SAVEGAME"))[1]) {
				nextScreen = WbMainMenu.screens.SPIEL_SPEICHERN;
				state = states.OUT;
			}
			if (!WbDataAccessManager.getInstance ().noSaveMode &&
				WbGuiComponents.WbButton (loadButtonRect, state == states.GO, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_BUTTON_LOADGAME"))[1]) {
				nextScreen = WbMainMenu.screens.SPIEL_LADEN;
				state = states.OUT;
			}
			if (WbGuiComponents.WbButton (settingsButtonRect, state == states.GO, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_SCREENHEADER_SETTINGS"))[1]) {
				nextScreen = WbMainMenu.screens.EINSTELLUNGEN;
				state = states.OUT;
			}
			if (WbGuiComponents.WbButton (quitButtonRect, state == states.GO, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("05_DIARY_BUTTON_QUITGAME"))[1]) {
                quittingGame = true;
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("05_DIARY_POPUP_QUITGAME_HEADER"), WbTextProvider.getText ("05_DIARY_POPUP_QUITGAME_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
			}

			GUI.EndGroup ();
		}
	}
}
