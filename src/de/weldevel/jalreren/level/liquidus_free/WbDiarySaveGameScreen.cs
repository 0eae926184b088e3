/*
 * Shows four save slots of the current gamer profile and writes the current game into the slot the
 * player picks. On reaching GO, the slots are read one after another through WbDataAccessManager,
 * each polled until the manager is no longer busy, and each slot's description and emptiness are
 * stored. A click on an empty slot serialises the game and starts writing at once. A filled slot
 * first asks for overwrite confirmation in a popup and is written only on a yes. When writing
 * ends, the screen fades out back to MAIN with goBack set, and reaching OFF resets the sub-state
 * so the next opening reads the slots again.
 */
using UnityEngine;

using System;

public class WbDiarySaveGameScreen : WbDiaryScreen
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
	private screenStates screenState;
	private enum screenStates
	{
		inInit,
		inPreloading,
		inMenu,
		inSavingConfirmation,
		inSaving
	}
	private int preloadingSlotNum;
	private string[] slotDescs;
	/// <summary>
	/// Decides for each slot whether saving needs the overwrite popup.
	/// </summary>
	private bool[] slotEmpty;
	/// <summary>
	/// Holds the slot waiting for the popup answer, which updateSavingConfirmation reads.
	/// </summary>
	private int curSaveSlotId;
	
	public WbDiarySaveGameScreen ()
	{
	}

	// Vier Slots auf der Rosa-Karte: Beschreibung des Spielstands und sein Speichern-Button
	public override void Awake ()
	{
		base.Awake ();
		headerText = WbTextProvider.getText ("05_DIARY_BUTTON_SAVEGAME");
		slotDescs = new string[4];
		slotEmpty = new bool[4];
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
			if (state == states.IN) {
				if (fading == 1) {
					fading = 0;
					state = states.GO;
				}
            }
            else if (state == states.GO)
            {
				if (screenState == screenStates.inInit) {
					preloadingSlotNum = 0;
					WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), 0);
					screenState = screenStates.inPreloading;
				} else if (screenState == screenStates.inPreloading) {
					if (!WbDataAccessManager.getInstance ().isWritingtoNAND ()) {
						String savegame = WbDataAccessManager.getInstance ().getLastLoadedString ();
						slotDescs [preloadingSlotNum] = WbSavegameUtil.getSavegameDescription (savegame);
						slotEmpty [preloadingSlotNum] = WbSavegameUtil.isSavegameEmpty (savegame);
						preloadingSlotNum++;
						// A counter of 4 means slots 0 to 3 are read and the menu is enabled.
						if (preloadingSlotNum == 4) {
							screenState = screenStates.inMenu;
						} else {
							WbDataAccessManager.getInstance ().loadStringFromSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), preloadingSlotNum);
						}
					}
				} else if (screenState == screenStates.inSaving) {
					updateSaving ();
				} else if (screenState == screenStates.inSavingConfirmation) {
					updateSavingConfirmation ();
				}
			}
            else if (state == states.OUT)
            {
				if (fading == 1) {
					fading = 0;
					state = states.OFF;
					((WbDiary)this.GetComponent (typeof(WbDiary))).switchToScreen (nextScreen, goBack);
					screenState = screenStates.inInit;
					goBack = false;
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
        GUI.Label(file1FieldRect, slotDescs[0], guiStyleProvider.valueBack);
        GUI.Label(file2FieldRect, slotDescs[1], guiStyleProvider.valueBack);
        GUI.Label(file3FieldRect, slotDescs[2], guiStyleProvider.valueBack);
        GUI.Label(file4FieldRect, slotDescs[3], guiStyleProvider.valueBack);
		// The buttons get true as their second argument only in inMenu, and false while a save is
		// being confirmed or written.
		if (WbGuiComponents.WbButton (file1ButtonRect, screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("05_DIARY_BUTTON_SAVE"))[1])
        {
			if (slotEmpty [0]) {
				startSaving (0);
			} else {
				startSavingConfirmation (0);
            }
        }
        if (WbGuiComponents.WbButton(file2ButtonRect, screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText("05_DIARY_BUTTON_SAVE"))[1])
        {
			if (slotEmpty [1]) {
				startSaving (1);
			} else {
				startSavingConfirmation (1);
			}
		}
		if (WbGuiComponents.WbButton (file3ButtonRect, screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("05_DIARY_BUTTON_SAVE"))[1])
        {
			if (slotEmpty [2]) {
				startSaving (2);
			} else {
				startSavingConfirmation (2);
			}
		}
		if (WbGuiComponents.WbButton (file4ButtonRect, screenState == screenStates.inMenu, false, guiStyleProvider.normalButtonStyle, 10, WbTextProvider.getText ("05_DIARY_BUTTON_SAVE"))[1])
        {
			if (slotEmpty [3]) {
				startSaving (3);
			} else {
				startSavingConfirmation (3);
			}
        }
        GUI.EndGroup();
	}

	private void startSaving (int slotId)
	{
		// WbGameObjectManager serialises the whole game state to an XML string.
		String outputString = WbGameObjectManager.saveGameInXmlString ();
		// Writes under the profile's slot id at slot index slotId, and updateSaving polls for
		// completion.
		WbDataAccessManager.getInstance ().saveStringToSlot (WbGamerProfile.getCurrentProfile ().getSlotId (), slotId, outputString);
		screenState = screenStates.inSaving;
	}

	private void updateSaving ()
	{
		// Once the data access manager is no longer writing, the screen fades out to MAIN.
		if (!WbDataAccessManager.getInstance ().isWritingtoNAND ()) {
			nextScreen = WbMainMenu.screens.MAIN;
			state = states.OUT;
			// goBack is passed on to switchToScreen when the fade-out finishes.
			goBack = true;
		}
	}
	
	private void startSavingConfirmation (int slotId)
	{
		// The popup has two buttons, and its answer is read in updateSavingConfirmation once it is
		// gone.
		WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("NAND_TITLE_CONFIRMATION"), WbTextProvider.getText ("NAND_CONFIRM_SAVE_OVERWRITE"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
		curSaveSlotId = slotId;
		screenState = screenStates.inSavingConfirmation;
	}

	private void updateSavingConfirmation ()
	{
		// Nothing happens while the popup is shown. Afterwards a yes starts saving the remembered
		// slot and a no returns to the slot list.
		if (!WbGuiManager.getInstance ().isPopUpShown ()) {
			if (WbGuiManager.getInstance ().getPopUpValue ()) {
				startSaving (curSaveSlotId);
			} else {
				screenState = screenStates.inMenu;
			}
		}
	}

}
