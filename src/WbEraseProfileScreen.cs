/*
 * Lists the four stored profiles and deletes one after a confirmation popup. On each visit,
 * renderMe first reads the profiles one after another, waiting on isWritingtoNAND between reads,
 * and keeps the name, birth date string and clinic name of every profile in use. A pressed profile
 * button opens the popup. After a yes, the profile is overwritten with an empty one, then its four
 * savegame slots, 0 to 3, are overwritten with empty savegames one write at a time. When the last
 * write is done the screen fades out to PROFIL_AUSWAEHLEN, and leaving resets the screen state so
 * the next visit reads the profiles again.
 */
using System;
using UnityEngine;

public class WbEraseProfileScreen : WbMainMenuScreen
{
    private Rect rosaCardRect;
    private Rect profileButton1Rect;
    private Rect profileButton2Rect;
    private Rect profileButton3Rect;
    private Rect profileButton4Rect;

    /// <summary>
    /// Indexed by profile number 0–3; entries stay empty for profiles not in use.
    /// </summary>
    private string[] profileDescsName;
    private string[] profileDescsDate;
    private string[] profileDescsClinicname;
    private WbMainMenu.screens[] profilesNextScreen;

    /// <summary>
    /// Drives the loading and deletion steps; profile buttons react only in inMenu while the screen
    /// state is GO.
    /// </summary>
    private screenStates screenState;

    /// <summary>
    /// Profile whose read is in progress during preloading; reaching 4 ends preloading.
    /// </summary>
    private int preloadingProfileNum;

    /// <summary>
    /// Only profiles marked true get a button.
    /// </summary>
    private bool[] profileInUse;


    /// <summary>
    /// Profile chosen for deletion; it is kept across the popup, the profile write and the slot
    /// writes.
    /// </summary>
    private int curDeletingProfileId;
    /// <summary>
    /// Slot currently being overwritten, 0 to 3.
    /// </summary>
    private int curDeletingSlotId;

    private enum screenStates
    {
        inInit,
        inPreloading,
        inMenu,
        inConfirmDeletion,
        inDeletingProfile,
        inDeletingSlots,
    }

    public WbEraseProfileScreen()
    {
        
    }

    // The used profiles on the rosa card, at the places of the choose screen
    public override void Awake()
    {
        base.Awake();
        headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_DELETEPROFILE");
        profileDescsName = new string[4];
        profileDescsDate = new string[4];
        profileDescsClinicname = new string[4];
        profilesNextScreen = new WbMainMenu.screens[4];
        // Four entries each, one per profile, matching the four button rects.
        profileInUse = new bool[4];

        rosaCardRect = new Rect(290, 80, 700, 460);
        profileButton1Rect = new Rect(330, 110, 300, 150);
        profileButton2Rect = new Rect(650, 110, 300, 150);
        profileButton3Rect = new Rect(330, 280, 300, 150);
        profileButton4Rect = new Rect(650, 280, 300, 150);
    }

    public override void wbUpdate()
    {
        base.wbUpdate();

        if (state != states.OFF)
        {
            if (state == states.ON)
            {
                if (fading == 1)
                {
                    fading = 0;
                    state = states.GO;
                }
            }
            else if (state == states.GO)
            {
				
            }
            else if (state == states.OUT)
            {
                if (fading == 1)
                {
                    fading = 0;
                    state = states.OFF;
                    GetComponent<WbMainMenu>().switchToScreen(nextScreen, goBack);
					
					// Setting inInit here makes the next visit reload all profiles, so a profile
					// deleted just now no longer appears.
					screenState = screenStates.inInit;
                    goBack = false;
                }
            }
        }
    }

    public override void renderMe()
    {
        if (state == states.OFF)
        {
            return;
        }
		
        base.renderMe();

        // The loading and deletion steps run from renderMe, once per GUI call, not from wbUpdate.
        if (screenState == screenStates.inInit)
        {
			
            //Preload the profile data
            preloadingProfileNum = 0;
            // Starts the read of profile 0; the inPreloading branch takes over from here.
            WbDataAccessManager.getInstance().loadStringFromProfile(0);
            screenState = screenStates.inPreloading;
        }
        else if (screenState == screenStates.inPreloading)
        {
            // Waits while isWritingtoNAND reports busy, then takes getLastLoadedString as the
            // result of the read started last.
            if (!WbDataAccessManager.getInstance().isWritingtoNAND())
            {
                String inString = WbDataAccessManager.getInstance().getLastLoadedString();

                // Create a profile to work with the content
                WbGamerProfile profile = new WbGamerProfile();
                profile.deserializeProfileFromString(inString);

                // Set the button data of this profile
                if (profile.isProfileInUse())
                {
                    profileInUse[preloadingProfileNum] = true;
                    profileDescsName[preloadingProfileNum] = profile.getPlayerName();
                    profileDescsDate[preloadingProfileNum] = profile.getBirthDateString();
                    profileDescsClinicname[preloadingProfileNum] = profile.getClinicName();
                    profilesNextScreen[preloadingProfileNum] = WbMainMenu.screens.OFF;
                }
                else
                {
                    profileInUse[preloadingProfileNum] = false;
                    profileDescsName[preloadingProfileNum] = "";
                    profileDescsDate[preloadingProfileNum] = "";
                    profileDescsClinicname[preloadingProfileNum] = "";
                    profilesNextScreen[preloadingProfileNum] = WbMainMenu.screens.OFF;
                }

                // Set preloading to next profile
                preloadingProfileNum = preloadingProfileNum + 1;

                // Determine if more profiles have to be loaded
                if (preloadingProfileNum == 4)
                {
                    // After the fourth read (profiles 0–3) the menu becomes active.
                    screenState = screenStates.inMenu;
                }
                else
                {
                    // Starts the next read only now, so only one read is outstanding at a time;
                    // its result is picked up in a later call of this branch.
                    WbDataAccessManager.getInstance().loadStringFromProfile(preloadingProfileNum);
                }

            }
        }
        else if (screenState == screenStates.inConfirmDeletion)
        {
            updateConfirmDeletion();
        }
        else if (screenState == screenStates.inDeletingProfile)
        {
            updateDeletingProfile();
        }
        else if (screenState == screenStates.inDeletingSlots)
        {
            updateDeletingSlots();
        }

        GUI.BeginGroup(contentRect);
        GUI.Label(rosaCardRect, "", guiStyleProvider.rosaCardStyle);

        // A profile not in use draws nothing, leaving its place on the card empty.
        if (profileInUse[0])
        {
            // The three labels share the button's rect and are drawn after it, so they appear on
            // top of the button.
            if (WbGuiComponents.WbButton(profileButton1Rect, state == states.GO && screenState == screenStates.inMenu, false, guiStyleProvider.profileButtonStyle, 20)[1])
            {
                startConfirmDeletion(0);
            }
            GUI.Label(profileButton1Rect, profileDescsName[0], guiStyleProvider.profileButtonUpperTextStyle);
            GUI.Label(profileButton1Rect, profileDescsDate[0], guiStyleProvider.profileButtonMiddleTextStyle);
            GUI.Label(profileButton1Rect, profileDescsClinicname[0], guiStyleProvider.profileButtonLowerTextStyle);
        }

        if (profileInUse[1])
        {
            if (WbGuiComponents.WbButton(profileButton2Rect, state == states.GO && screenState == screenStates.inMenu, false, guiStyleProvider.profileButtonStyle, 20)[1])
            {
                startConfirmDeletion(1);
            }
            GUI.Label(profileButton2Rect, profileDescsName[1], guiStyleProvider.profileButtonUpperTextStyle);
            GUI.Label(profileButton2Rect, profileDescsDate[1], guiStyleProvider.profileButtonMiddleTextStyle);
            GUI.Label(profileButton2Rect, profileDescsClinicname[1], guiStyleProvider.profileButtonLowerTextStyle);
        }

        if (profileInUse[2])
        {
            if (WbGuiComponents.WbButton(profileButton3Rect, state == states.GO && screenState == screenStates.inMenu, false, guiStyleProvider.profileButtonStyle, 20)[1])
            {
                startConfirmDeletion(2);
            }
            GUI.Label(profileButton3Rect, profileDescsName[2], guiStyleProvider.profileButtonUpperTextStyle);
            GUI.Label(profileButton3Rect, profileDescsDate[2], guiStyleProvider.profileButtonMiddleTextStyle);
            GUI.Label(profileButton3Rect, profileDescsClinicname[2], guiStyleProvider.profileButtonLowerTextStyle);
        }

        if (profileInUse[3])
        {
            if (WbGuiComponents.WbButton(profileButton4Rect, state == states.GO && screenState == screenStates.inMenu, false, guiStyleProvider.profileButtonStyle, 20)[1])
            {
                startConfirmDeletion(3);
            }
            GUI.Label(profileButton4Rect, profileDescsName[3], guiStyleProvider.profileButtonUpperTextStyle);
            GUI.Label(profileButton4Rect, profileDescsDate[3], guiStyleProvider.profileButtonMiddleTextStyle);
            GUI.Label(profileButton4Rect, profileDescsClinicname[3], guiStyleProvider.profileButtonLowerTextStyle);
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Starts the deleting process by deleting the profile first
    /// </summary>
    /// <param name="profileId"></param>
    private void startDeletingProfile(int profileId)
    {
        // Clean up profile
        WbGamerProfile profile = new WbGamerProfile();
        // A fresh profile carrying only the slot id is written over the stored one; its other
        // fields are whatever a new WbGamerProfile holds.
        profile.setSlotId(profileId);
        WbDataAccessManager.getInstance().saveStringToProfile(profileId, profile.serializeProfileToString()); 
        curDeletingProfileId = profileId;
        screenState = screenStates.inDeletingProfile;
    }

    /// <summary>
    /// deletes a profile, if write operation is finished switch to profile deleting sloats
    /// </summary>
    private void updateDeletingProfile()
    {
        // Slot deletion starts only after the profile write is finished, so at most one write runs
        // at a time.
        if (!WbDataAccessManager.getInstance().isWritingtoNAND())
        {
            startDeletingSlots();
        }
    }

    /// <summary>
    /// Starts deleting sloats and sets current slot index to 0
    /// </summary>
    private void startDeletingSlots()
    {
        String emptyString = WbSavegameUtil.getEmptySavegameString();
        // Writes the first of the profile's four slots; updateDeletingSlots continues with 1, 2
        // and 3.
        WbDataAccessManager.getInstance().saveStringToSlot(curDeletingProfileId, 0, emptyString);
        curDeletingSlotId = 0;
        screenState = screenStates.inDeletingSlots;
    }

    /// <summary>
    /// Deletes slot by slot, if done returns to the profile selection
    /// </summary>
    private void updateDeletingSlots()
    {
        if (!WbDataAccessManager.getInstance().isWritingtoNAND())
        {
            // Slot 0 is written by startDeletingSlots, and each finished write raises the index
            // and writes the next slot: 1, 2, then 3. Once the write of slot 3 is finished the
            // index is 3, and the screen leaves.
            if (curDeletingSlotId == 3)
            {
                nextScreen = WbMainMenu.screens.PROFIL_AUSWAEHLEN;
                state = states.OUT;
                return;
            }

            curDeletingSlotId++;
            String emptyString = WbSavegameUtil.getEmptySavegameString();
            WbDataAccessManager.getInstance().saveStringToSlot(curDeletingProfileId, curDeletingSlotId, emptyString);
        }
    }

    /// <summary>
    /// Start confirmation for deleting a profile, show pop up
    /// </summary>
    /// <param name="profileId"></param>
    private void startConfirmDeletion(int profileId)
    {
        // Ask to delete profile
        WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("NAND_TITLE_CONFIRMATION"),
                            WbTextProvider.getText("NAND_CONFIRM_PROFILE_DELETION"),
                            WbPopup.buttonsToShow.TWO,
                            WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
        // Stored before the state changes, so updateConfirmDeletion knows which profile the answer
        // belongs to.
        curDeletingProfileId = profileId;
        screenState = screenStates.inConfirmDeletion;
    }

    /// <summary>
    /// Takes result of confirmation question
    /// </summary>
    private void updateConfirmDeletion()
    {
        // Waits until the popup is no longer shown, then reads its answer.
        if (!WbGuiManager.getInstance().isPopUpShown())
        {
            if (WbGuiManager.getInstance().getPopUpValue())  // is confirmed
            {
                startDeletingProfile(curDeletingProfileId);
            }
            else // is not confirmed
            {
                // Declining returns to the menu with nothing written.
                screenState = screenStates.inMenu;
            }
        }
    }
}
