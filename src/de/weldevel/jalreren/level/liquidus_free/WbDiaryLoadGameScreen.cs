/*
 * Shows four save slots of the current gamer profile and loads the one the player picks. When the
 * screen reaches GO, the slots are read one per step through WbDataAccessManager. Each request is
 * polled until the manager stops reporting busy, then its description is stored, and its button is
 * enabled only if the savegame is not empty. A click requests that slot again and moves to
 * inLoading. Once the string arrives the screen fades out, and only after the fade ends does it
 * switch the diary and pass the string to WbGameManager.loadSavegame. Returning to OFF resets the
 * sub-state, so every opening reads all slots anew.
 */
using UnityEngine;

using System;

public class WbDiaryLoadGameScreen : WbDiaryScreen
{
	private Rect rosaCardRect;
	private Rect file1ButtonRect;
    private Rect file2ButtonRect;
    private Rect file3ButtonRect;
    private Rect file4ButtonRect;
	private Rect file1FieldRect;
    private Rect file2FieldRect;
    private Rect file3FieldRect;
    private Rect file4FieldRect;
	/// <summary>
	/// The sub-state is used only while state is GO, and it starts as inInit, the enum's first
	/// value.
	/// </summary>
	private screenStates screenState;
	private enum screenStates
	{
		inInit,
		inPreloading,
		inMenu,
		inLoading
	}
	private int preloadingSlotNum;
	private string[] slotDescs;
	private bool[] slotEnabled;
	private bool loadGame;
	private String stringToLoad;
	
	public WbDiaryLoadGameScreen ()
	{
	}

	// Vier Slots auf der Rosa-Karte: Beschreibung des Spielstands und sein Laden-Button
	public override void Awake ()
	{
		base.Awake ();
		headerText = WbTextProvider.getText ("01_MAINMENUE_SCREENHEADER_LOADGAME");
		// Index i holds slot i, and each entry stays unset until preloading reaches that slot.
		slotDescs = new string[4];
		slotEnabled = new bool[4];
		rosaCardRect = new Rect (290, 80, 700, 460);
		file1FieldRect = new Rect (330, 110, 400, 70);
		file2FieldRect = new Rect (330, 210, 400, 70);
		file3FieldRect = new Rect (330, 310, 400, 70);
		file4FieldRect = new Rect (330, 410, 400, 70);
		file1ButtonRect = new Rect (750, 110, 200, 70);
		file2ButtonRect = new Rect (750, 210, 200, 70);
		file3ButtonRect = new Rect (750, 310, 200, 70);
		file4ButtonRect = new Rect (750, 410, 200, 70);
	}

	public override void wbUpdate ()
	{
		base.wbUpdate ();
		if (state != states.OFF) {
            if (state == states.IN)
            {
				// The base class stops fading at 1, and resetting it to 0 lets the OUT fade start
				// from the beginning and play its sound.
				if (fading == 1) {
                    fading = 0;
                    state = states.GO;
               }
            }
            else if (state == states.GO)
            {
				if (screenState == screenStates.inInit)
                {
					preloadingSlotNum = 0;
					// Requests slot index 0 under the profile's own slot id, and the result is
					// picked up in inPreloading.
					WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), 0);
					screenState = screenStates.inPreloading;
				}
                else if (screenState == screenStates.inPreloading)
                {
					// isWritingtoNAND is polled as the busy flag for the pending load, and nothing
					// is read until it clears.
					if (!WbDataAccessManager.getInstance ().isWritingtoNAND ()) {
						String savegame = WbDataAccessManager.getInstance ().getLastLoadedString ();
						slotDescs [preloadingSlotNum] = WbSavegameUtil.getSavegameDescription (savegame);
						slotEnabled [preloadingSlotNum] = !WbSavegameUtil.isSavegameEmpty (savegame);
						preloadingSlotNum++;
						// After slot 3 is read the counter becomes 4 and the menu opens; otherwise
						// the next slot is requested.
						if (preloadingSlotNum == 4) {
							screenState = screenStates.inMenu;
						} else {
							WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), preloadingSlotNum);
						}
					}
				}
                else if (screenState == screenStates.inLoading)
                {
					if (!WbDataAccessManager.getInstance ().isWritingtoNAND ()) {
						stringToLoad = WbDataAccessManager.getInstance ().getLastLoadedString ();
                        // The loaded string is held in stringToLoad until the fade-out has
                        // finished.
                        loadGame = true;
                        nextScreen = WbMainMenu.screens.OFF;
                        state = states.OUT;
                    }
                }
            }
            else if (state == states.OUT)
            {
				if (fading == 1) {
                    fading = 0;
                    state = states.OFF;
                    ((WbDiary)this.GetComponent(typeof(WbDiary))).switchToScreen(nextScreen, goBack);
					screenState = screenStates.inInit;
					goBack = false;
					// The game is loaded after switchToScreen, so the diary has already left this
					// screen.
					if (loadGame) {
						loadGame = false;
						WbGameManager.getInstance ().loadSavegame (stringToLoad);
					}
				}
			}
		}
	}
	
	public override void renderMe ()
	{
		if (state == states.OFF) {
			return;
        }
		base.renderMe ();
		GUI.BeginGroup (contentRect);
		GUI.Label (rosaCardRect, "", guiStyleProvider.rosaCardStyle);
        // Descriptions are drawn from the array on every pass, including while preloading is still
        // filling it.
        GUI.Label(file1FieldRect, slotDescs[0], guiStyleProvider.valueBack);
        GUI.Label(file2FieldRect, slotDescs[1], guiStyleProvider.valueBack);
        GUI.Label(file3FieldRect, slotDescs[2], guiStyleProvider.valueBack);
        GUI.Label(file4FieldRect, slotDescs[3], guiStyleProvider.valueBack);
		
		// Element [1] of the WbButton result triggers the load. The second argument is true only
		// for a non-empty slot once the screen is in inMenu.
		if (WbGuiComponents.WbButton (file1ButtonRect, slotEnabled [0] && screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_BUTTON_LOAD"))[1])
        {
			// Asks for the string again, and inLoading waits for it before the fade-out.
			WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), 0);
			screenState = screenStates.inLoading;
		}
		if (WbGuiComponents.WbButton (file2ButtonRect, slotEnabled [1] && screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_BUTTON_LOAD"))[1])
        {
			WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), 1);
			screenState = screenStates.inLoading;
		}
		if (WbGuiComponents.WbButton (file3ButtonRect, slotEnabled [2] && screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_BUTTON_LOAD"))[1])
        {
			WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), 2);
			screenState = screenStates.inLoading;
		}
		if (WbGuiComponents.WbButton (file4ButtonRect, slotEnabled [3] && screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("01_MAINMENUE_BUTTON_LOAD"))[1])
        {
			WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), 3);
			screenState = screenStates.inLoading;
		}
        GUI.EndGroup();
	}

}
