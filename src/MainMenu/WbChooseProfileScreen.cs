/*
 * Shows four save slots and lets the player pick one, driven by an internal phase (screenState)
 * layered over the base screen's fade state. On entry, wbUpdate requests the slots one at a time
 * from WbDataAccessManager. Each frame it waits until the manager is no longer writing, then reads
 * the last loaded string and fills that slot's label and next-screen entries. Once all four slots
 * are read and the screen is in GO, renderMe lets a click start loading that slot; wbUpdate then
 * finishes the load, fades out and switches to the chosen screen.
 */
using UnityEngine;

public class WbChooseProfileScreen : WbMainMenuScreen
{
	/// <summary>
	/// inInit lasts until the first read is requested, inPreloading while slots 0 to 3 are read in
	/// turn, inMenu while buttons may be clicked, and inLoading after a click until the chosen
	/// slot's data has arrived.
	/// </summary>
	private enum screenStates{
		inInit,
		inPreloading,
		inMenu,
		inLoading	
	}
	
	private Rect rosaCardRect,profileButton1Rect,profileButton2Rect,profileButton3Rect, profileButton4Rect, eraseProfilButtonRect;
	
	private string[] profileDescsName;
	private string[] profileDescsDate;
	private string[] profileDescsClinicname;
	/// <summary>
	/// Screen to open after a slot is picked: OFF for an occupied slot, PROFIL_ERSTELLEN for an
	/// empty one.
	/// </summary>
	private WbMainMenu.screens[] profilesNextScreen;
	
	private screenStates screenState;
	private int preloadingProfileNum;
	
	/// <summary>
	/// True when at least one slot holds a profile; only then is the delete button enabled.
	/// </summary>
	private bool profileInUse;
	
	public WbChooseProfileScreen (){}
	
	// Vier Profil-Slots auf der rosa Karte, darunter der Loeschen-Button
	public override void Awake ()
	{
		base.Awake();
		headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_PROFILE");
		profileDescsName = new string[4];
		profileDescsDate = new string[4];
		profileDescsClinicname = new string[4];
		profilesNextScreen = new WbMainMenu.screens[4];
		
		rosaCardRect = new Rect(290, 80, 700, 460);
		// The slots form a 2x2 grid of 300x150 buttons with 20-pixel gaps: 330+300+20 = 650 for
		// the second column, 110+150+20 = 280 for the second row.
		profileButton1Rect = new Rect(330, 110, 300, 150);
		profileButton2Rect = new Rect(650, 110, 300, 150);
		profileButton3Rect = new Rect(330, 280, 300, 150);
		profileButton4Rect = new Rect(650, 280, 300, 150);
		// Centred under the grid: 490 + 300/2 = 640, the same x as the card's centre, 290 + 700/2.
		eraseProfilButtonRect = new Rect(490, 460, 300, 60);
	}
	
	// Update is called once per frame
	public override void wbUpdate () 
	{
		if ( state == WbMainMenuScreen.states.OFF )
		{
			return;
		}	
		base.wbUpdate();
		if(screenState == screenStates.inInit)// first time that this method is called
		{		
			// we will start loading the first profile...
			profileInUse = false;
			// A read is only requested once the data manager is idle; until then this branch
			// repeats every frame.
			if(!WbDataAccessManager.getInstance().isWritingtoNAND())
			{
				// With saving disabled, no slot is read and the screen fades straight out.
				if(WbDataAccessManager.getInstance().noSaveMode){
					state = states.OUT;
				}else{
					preloadingProfileNum = 0;
					WbDataAccessManager.getInstance().loadStringFromProfile(0);
					screenState = screenStates.inPreloading;
				}
			}
		}else if(screenState == screenStates.inPreloading){
			if(!WbDataAccessManager.getInstance().isWritingtoNAND())
			{
				// The string belongs to the read requested last, so each slot is processed before
				// the next request is made.
				string profileAsString = WbDataAccessManager.getInstance().getLastLoadedString();
				
				WbGamerProfile profile = new WbGamerProfile();
				// A throwaway profile is used so the current profile stays untouched while the
				// slots are only being listed.
				profile.deserializeProfileFromString(profileAsString);
				
				if(profile.isProfileInUse())
				{
					profileInUse = true;
					profileDescsName[preloadingProfileNum] = profile.getPlayerName();
					profileDescsDate[preloadingProfileNum] = profile.getBirthDateString();
					profileDescsClinicname[preloadingProfileNum] = profile.getClinicName();
					
					profilesNextScreen[preloadingProfileNum] = WbMainMenu.screens.OFF;
				}else{
					profileDescsName[preloadingProfileNum] = "";
					// An empty slot shows the create-profile text on its middle line and leaves
					// the other two lines blank.
					profileDescsDate[preloadingProfileNum] = WbTextProvider.getText("01_MAINMENUE_BUTTON_CREATENEWPROFILE");
					profileDescsClinicname[preloadingProfileNum] = "";
					profilesNextScreen[preloadingProfileNum] = WbMainMenu.screens.PROFIL_ERSTELLEN;
				}
				
				preloadingProfileNum++;
				// After slot 3 the count reaches 4, no further read is issued and the buttons
				// become clickable.
				if ( preloadingProfileNum == 4 )
				{
					screenState = screenStates.inMenu;
				}else{
					WbDataAccessManager.getInstance().loadStringFromProfile(preloadingProfileNum);
				}
			}
		}else if(screenState == screenStates.inLoading)
		{
			if(!WbDataAccessManager.getInstance().isWritingtoNAND())
			{
				string profileAsString = WbDataAccessManager.getInstance().getLastLoadedString();
				// For an occupied slot the loaded data becomes the current profile; for an empty
				// slot the create-profile screen clears its fields instead.
				if(nextScreen != WbMainMenu.screens.PROFIL_ERSTELLEN){
					WbGamerProfile.getCurrentProfile().deserializeProfileFromString(profileAsString);
				}else{
					// This is a new profile
					GetComponent<WbCreateProfileScreen>().resetProfileData();
				}
				state = WbMainMenuScreen.states.OUT;
			}			
		}
		// Fading is not advanced here; these branches only react once it reaches 1.
		if ( state == states.IN )
		{
			// We have to wait until everything is loaded to start on
			if ( fading == 1 )
			{
				fading = 0;
				state = WbMainMenuScreen.states.GO;
			}
		}
		else if (state == states.OUT)
		{
			if ( fading == 1 )
			{
				fading = 0;
				// The cheat flag is set only when the current profile's name, birth date and
				// clinic all equal these fixed values; any other profile clears it.
				if( WbGamerProfile.getCurrentProfile().getPlayerName() == "Jane Sample" && WbGamerProfile.getCurrentProfile().getBirthDateString() == "11.11.1111" && WbGamerProfile.getCurrentProfile().getClinicName() == "Sampleclinic" ){
					WbGameManager.getInstance().cheatEnabled = true;
				}else{
					WbGameManager.getInstance().cheatEnabled = false;
				}
				GetComponent<WbMainMenu>().switchToScreen(nextScreen,goBack);
				// Returning to inInit makes the next visit reread all four slots.
				screenState = screenStates.inInit;
				state = WbMainMenuScreen.states.OFF;
				goBack = false;
			}
		}
	}
	
	public override void renderMe ()
	{
		if ( state == WbMainMenuScreen.states.OFF )
		{
			return;
		}
		base.renderMe();
				
		if ( state != WbMainMenuScreen.states.OFF )
		{
			GUI.BeginGroup(contentRect);
		
			GUI.Label ( rosaCardRect,"" ,guiStyleProvider.rosaCardStyle);
			
			// Profil 1
			if ( WbGuiComponents.WbButton(profileButton1Rect,state == WbMainMenuScreen.states.GO && screenState == screenStates.inMenu,false,guiStyleProvider.profileButtonStyle,20)[1])
			{
				//SaveFile laden und in Profil überführen
				WbDataAccessManager.getInstance().loadStringFromProfile(0);
				// Element [1] of WbButton's result is taken as the click. Buttons only react in GO
				// and inMenu, so clicks during inLoading are ignored; the read started here is
				// completed in wbUpdate's inLoading branch.
				screenState = screenStates.inLoading;
				nextScreen = profilesNextScreen[0];
				GetComponent<WbCreateProfileScreen>().setProfile(0);
				
				WbGameManager.getInstance().profileIsChoosen();
			}
			// Three labels share the button rect and differ only by style, giving an upper, middle
			// and lower line of text.
			GUI.Label ( profileButton1Rect , profileDescsName[0] ,guiStyleProvider.profileButtonUpperTextStyle);
			GUI.Label ( profileButton1Rect , profileDescsDate[0] ,guiStyleProvider.profileButtonMiddleTextStyle);
			GUI.Label ( profileButton1Rect , profileDescsClinicname[0] ,guiStyleProvider.profileButtonLowerTextStyle);
			
			// Profil 2
			if ( WbGuiComponents.WbButton(profileButton2Rect,state == WbMainMenuScreen.states.GO && screenState == screenStates.inMenu ,false,guiStyleProvider.profileButtonStyle,20)[1])
			{
				//SaveFile laden und in Profil überführen
				WbDataAccessManager.getInstance().loadStringFromProfile(1);
				screenState = screenStates.inLoading;
				nextScreen = profilesNextScreen[1];
				GetComponent<WbCreateProfileScreen>().setProfile(1);
				
				WbGameManager.getInstance().profileIsChoosen();
			}
			GUI.Label ( profileButton2Rect , profileDescsName[1] ,guiStyleProvider.profileButtonUpperTextStyle);
			GUI.Label ( profileButton2Rect , profileDescsDate[1] ,guiStyleProvider.profileButtonMiddleTextStyle);
			GUI.Label ( profileButton2Rect , profileDescsClinicname[1] ,guiStyleProvider.profileButtonLowerTextStyle);
			
			// Profil 3
			if ( WbGuiComponents.WbButton(profileButton3Rect,state == WbMainMenuScreen.states.GO && screenState == screenStates.inMenu,false,guiStyleProvider.profileButtonStyle,20)[1])
			{
				//SaveFile laden und in Profil überführen
				WbDataAccessManager.getInstance().loadStringFromProfile(2);
				screenState = screenStates.inLoading;
				nextScreen = profilesNextScreen[2];
				GetComponent<WbCreateProfileScreen>().setProfile(2);
				
				WbGameManager.getInstance().profileIsChoosen();
			}
			GUI.Label ( profileButton3Rect , profileDescsName[2] ,guiStyleProvider.profileButtonUpperTextStyle);
			GUI.Label ( profileButton3Rect , profileDescsDate[2] ,guiStyleProvider.profileButtonMiddleTextStyle);
			GUI.Label ( profileButton3Rect , profileDescsClinicname[2] ,guiStyleProvider.profileButtonLowerTextStyle);
			
			// Profil 4
			if ( WbGuiComponents.WbButton(profileButton4Rect,state == WbMainMenuScreen.states.GO && screenState == screenStates.inMenu ,false,guiStyleProvider.profileButtonStyle,20)[1])
			{
				//SaveFile laden und in Profil überführen
				WbDataAccessManager.getInstance().loadStringFromProfile(3);
				screenState = screenStates.inLoading;
				nextScreen = profilesNextScreen[3];
				GetComponent<WbCreateProfileScreen>().setProfile(3);
				
				WbGameManager.getInstance().profileIsChoosen();
			}
			GUI.Label ( profileButton4Rect , profileDescsName[3] ,guiStyleProvider.profileButtonUpperTextStyle);
			GUI.Label ( profileButton4Rect , profileDescsDate[3] ,guiStyleProvider.profileButtonMiddleTextStyle);
			GUI.Label ( profileButton4Rect , profileDescsClinicname[3] ,guiStyleProvider.profileButtonLowerTextStyle);
			
			// Delete skips the slot load and fades straight out to PROFIL_LOESCHEN; it stays
			// disabled while no slot is in use.
			if ( WbGuiComponents.WbButton(eraseProfilButtonRect,profileInUse && state == WbMainMenuScreen.states.GO && screenState == screenStates.inMenu , false,guiStyleProvider.normalMitRandButtonStyle,20, WbTextProvider.getText("01_MAINMENUE_BUTTON_DELETEPROFILE"))[1])
			{
				nextScreen = WbMainMenu.screens.PROFIL_LOESCHEN;
				state = WbMainMenuScreen.states.OUT;
			}
			GUI.EndGroup();
		}
	}
}
