/*
 * Collects a player name, a birth date and a clinic name, then writes them as a new profile into
 * the slot given by setProfile. The values arrive in the public fields playerName, date,
 * dateString and clinicName. Each change button sets the WbTastaturScreen component on the same
 * object to one input type, clears its input and fades out toward the TASTATUR screen. wbUpdate
 * turns the current values into the three labels that renderMe draws. After OK it waits for the
 * profile write to finish, then fades out to PROFIL_AUSWAEHLEN.
 */
using UnityEngine;

public class WbCreateProfileScreen : WbMainMenuScreen
{
    private Rect rosaCardRect;
    private Rect nameButtonRect;
    private Rect dateButtonRect;
    private Rect clinicButtonRect;
    private Rect nameFieldRect;
    private Rect dateFieldRect;
    private Rect clinicFieldRect;
    private Rect agreeButtonRect;

    private string playerNameLabel;
    private string dateLabel;
    private string clinicNameLabel;
    private string fieldNameString;
    private string fieldClinicString;
    private string fieldBirthdayString;
    private string changeButtonString;
    private string okButtonString;
 
    /// <summary>
    /// Profile number used both as the storage index for saveStringToProfile and as the slot id
    /// written into the new profile.
    /// </summary>
    private int profil;

    public string playerName;
    public int[] date;
    /// <summary>
    /// Must be non-empty, together with playerName and clinicName, before profileDataComplete
    /// enables the OK button.
    /// </summary>
    public string dateString;
    public string clinicName;

    /// <summary>
    /// inMenu lets the buttons react; inSaving disables every button until the profile write has
    /// finished.
    /// </summary>
    private screenStates screenState;

    /// <summary>
    /// Set once the labels are built, so they are computed only once per ON phase. It is cleared on
    /// the step to GO and when the screen switches away, so the next ON phase rereads the public
    /// fields.
    /// </summary>
    private bool updated;

    private enum screenStates
    {
        inMenu,
        inSaving,
    }

    public WbCreateProfileScreen()
    {
        
    }

    // Name, birthday and clinic name, each with a change button, and the OK button below
    public override void Awake()
    {
        base.Awake();
        headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_CREATEPROFILE");
        fieldNameString = WbTextProvider.getText("01_MAINMENUE_LABEL_NAME");
        fieldBirthdayString = WbTextProvider.getText("01_MAINMENUE_LABEL_BIRTHDAY");
        fieldClinicString = WbTextProvider.getText("01_MAINMENUE_LABEL_CLINICNAME");
        changeButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_CHANGE");
        okButtonString = WbTextProvider.getText("01_MAINMENUE_BUTTON_OK");

        rosaCardRect = new Rect(290, 80, 700, 460);
        nameFieldRect = new Rect(330, 120, 400, 60);
        nameButtonRect = new Rect(750, 120, 200, 60);
        dateFieldRect = new Rect(330, 220, 400, 60);
        dateButtonRect = new Rect(750, 220, 200, 60);
        clinicFieldRect = new Rect(330, 320, 400, 60);
        clinicButtonRect = new Rect(750, 320, 200, 60);
        agreeButtonRect = new Rect(490, 460, 300, 60);
        // Starts with every string empty and date null, so OK stays disabled until all three
        // values have been entered.
        resetProfileData();
    }
	
    public override void wbUpdate()
    {
        base.wbUpdate();
    
		if (state != states.OFF) {
	        if (state == states.ON)
	        {
	            // An empty field shows its caption text instead of a value; for example, an empty
	            // playerName shows the text for 01_MAINMENUE_LABEL_NAME.
	            if (!updated)
	            {
	                if (playerName == "")
	                {
	                    playerNameLabel = fieldNameString;
	                }
	                else
	                {
	                    playerNameLabel = playerName;
	                }
	
	                if (clinicName == "")
	                {
	                    clinicNameLabel = fieldClinicString;
	                }
	                else
	                {
	                    clinicNameLabel = clinicName;
	                }
	
	                if (dateString == "")
	                {
	                    dateLabel = fieldBirthdayString;
	                }
	                else
	                {
	                    dateLabel = dateString;
	                }
	
	                updated = true;
	            }
	            // fading is reset to 0 on every state step, so the next phase waits for its own
	            // fade to reach 1.
	            if (fading == 1)
	            {
	                fading = 0;
	                state = states.GO;
	                updated = false;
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
	                updated = false;
	                // The switch happens only after the fade-out completes; goBack is cleared
	                // afterwards so it applies to this one switch only.
	                GetComponent<WbMainMenu>().switchToScreen(nextScreen, goBack);
	                goBack = false;
	                
	            }
	        }
			
	        // Checked in every state except OFF. While isWritingtoNAND still reports busy, the
	        // screen stays as it is and all buttons remain disabled.
	        if (screenState == screenStates.inSaving)
	        {
	            if (!WbDataAccessManager.getInstance().isWritingtoNAND())
	            {
	                state = states.OUT;
	                nextScreen = WbMainMenu.screens.PROFIL_AUSWAEHLEN;
	                screenState = screenStates.inMenu;
	            }
	        }
		}
    }

    public override void renderMe()
    {
		if (state != states.OFF) {
	        base.renderMe();
	
	        GUI.BeginGroup(contentRect);
	
	
	        GUI.Label(rosaCardRect, "", guiStyleProvider.rosaCardStyle);
	
	        GUI.Label(nameFieldRect, playerNameLabel, guiStyleProvider.valueBack);
	        GUI.Label(dateFieldRect, dateLabel, guiStyleProvider.valueBack);
	        GUI.Label(clinicFieldRect, clinicNameLabel, guiStyleProvider.valueBack);
	
			
	        // The action runs when element 1 of WbButton's result is true, and the button is
	        // enabled only in inMenu. The input type is set before resetInputData and the
	        // fade-out, so the keyboard screen is prepared before it opens.
	        if (WbGuiComponents.WbButton(nameButtonRect, (screenState == screenStates.inMenu), false, guiStyleProvider.normalButtonStyle, 10, changeButtonString)[1])
	        {
	            GetComponent<WbTastaturScreen>().setType(WbTastaturScreen.inputType.NAME);
	            GetComponent<WbTastaturScreen>().resetInputData();
	            nextScreen = WbMainMenu.screens.TASTATUR;
	            state = states.OUT;
	        }
	
	        if (WbGuiComponents.WbButton(dateButtonRect, (screenState == screenStates.inMenu), false, guiStyleProvider.normalButtonStyle, 10, changeButtonString)[1])
	        {
	            GetComponent<WbTastaturScreen>().setType(WbTastaturScreen.inputType.DATE);
	            GetComponent<WbTastaturScreen>().resetInputData();
	            nextScreen = WbMainMenu.screens.TASTATUR;
	            state = states.OUT;
	        }
	
	        if (WbGuiComponents.WbButton(clinicButtonRect, (screenState == screenStates.inMenu), false, guiStyleProvider.normalButtonStyle, 10, changeButtonString)[1])
	        {
	            GetComponent<WbTastaturScreen>().setType(WbTastaturScreen.inputType.CLINIC);
	            GetComponent<WbTastaturScreen>().resetInputData();
	            nextScreen = WbMainMenu.screens.TASTATUR;
	            state = states.OUT;
	        }
			
	
	        // Enabled only when all three strings are non-empty and no save is in progress.
	        if (WbGuiComponents.WbButton(agreeButtonRect, (profileDataComplete()&&screenState == screenStates.inMenu) ? true : false, false, guiStyleProvider.normalMitRandButtonStyle, 10, okButtonString, "", WbButtonType.acceptButton)[1])
	        {
	            WbGamerProfile profile = new WbGamerProfile();
	            profile.setClinicName(clinicName);
	            profile.setPlayerName(playerName);
	            // Packs eight digits into the vector: x from digits 0–1, y from digits 2–3, z from
	            // digits 4–7. For example, 0,5,1,2,2,0,0,1 gives (5, 12, 2001); date must hold at
	            // least eight entries here.
	            profile.setBirthDate(new Vector3(date[0] * 10 + date[1], date[2] * 10 + date[3], date[4] * 1000 + date[5] * 100 + date[6] * 10 + date[7]));
	            profile.setProfileInUse(true);
	            // The stored slot id is the number given to setProfile, the same index the string
	            // is saved under just below.
	            profile.setSlotId(profil);
	
	            // Save
	            WbDataAccessManager.getInstance().saveStringToProfile(profil, profile.serializeProfileToString());
	
	            // Show screen state saving
	            screenState = screenStates.inSaving;
	        }
	        GUI.EndGroup();
		}
    }

    /// <summary>
    /// Must be called before OK is pressed, since the stored number decides where the profile is
    /// saved.
    /// </summary>
    public void setProfile(int profil)
    {
        this.profil = profil;
    }

    public void resetProfileData()
    {
		playerName = "";
		clinicName = "";
		date = null;
		dateString = "";
    }

    /// <summary>
    /// True only when the name, clinic and date strings all differ from the empty string.
    /// </summary>
    public bool profileDataComplete()
    {
		if((playerName != "")&&(clinicName != "")&&(dateString != ""))
			return true;
		else
			return false;
    }
}
