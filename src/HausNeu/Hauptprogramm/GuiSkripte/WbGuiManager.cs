/*
 * Runs the top-level immediate-mode GUI as one persistent object. It switches between GUI states,
 * each a WbGuiStateBase that draws a screen, and draws the shared mcHuepf, popup, cursor and
 * loading logo over it. setGuiState asks the current screen to fade out, and then loadGuiState
 * picks a scene name. wbUpdate loads that scene a few updates later. The state object in that
 * scene then calls registerGuiStateObject, which makes its state current and hides the loading
 * logo. Minigame and diagnose screens are handed over beforehand and swapped in without loading a
 * scene.
 */
using UnityEngine;

public class WbGuiManager : WbBaseBehaviour
{
	//Singleton
	private static WbGuiManager instance;
	
	//Modul-Anpassung für Auflösung
	public	Vector2		aspectRatio;
	
	/* GUI-States */ 
	public enum	guiStates
	{
		OFF,
		MAIN_MENU,
		GAME_MENU,
		DIAGNOSE,
		MINIGAME,
		LOADING,
		HAENDLERMENUE,
		BUCHHALTUNG,
		DIARY,
		BAUMENUE,
		SZENARIO_FINISHED,
		DIALOG,
		ABRECHNUNG,
		KEEPERMENU,
		CHANGE_CLOTH_HAIR,
		CATBOOK,
		DOGBOOK,
		HORSEBOOK,
		FOALBOOK,
		PIGBOOK,
		RABBITBOOK,
		INSTRUMENTBOOK,
		CHANGE_CLOTH_SLEEP,
		CHANGE_CLOTH_ALLDAY,
		CHANGE_CLOTH_SPORT,
		STATIC_LOADING,
		STARTUPSEQUENCE
	};

	public enum	pointedButton
	{
		/// <summary>
		/// OFF is -1, so the buttons are numbered from 0.
		/// </summary>
		OFF = -1,
		trader,
		buchhaltung,
		baumenue,
		toKeeper,
		toVet,
		KeeperMenu,
		fireKeeper
	}

	public	pointedButton	actPointedButton = pointedButton.OFF;

	/* globale GUI-Elemente */ 
	public WbCursor 		cursor;
	public WbMcHuepf		mcHuepf;
	public WbPopup			popUp;
	
	/* globale GUI-Styles */ 
	public GUIStyle			mainShadowStyle;
	public GUIStyle			mainShadowStyleFocused;
	public GUIStyle			mainShadowStyleDisabled;
	
	private	bool			popUpIsShown								= false;
	private	string			path										= "";
	/// <summary>
	/// Counts down updates before a requested scene load and is reset to 5 after each load.
	/// </summary>
	private	int				waitToLoad									= 5;
	/// <summary>
	/// Scene name of the current screen, used to unload its bundle when a STATIC_LOADING screen is
	/// replaced.
	/// </summary>
	private	string			loadedPath									= "";
	
	/// <summary>
	/// OnGUI sets this to true while the active screen draws under a shown popup, and back to false
	/// before the popup draws.
	/// </summary>
	public	static	bool	blockButtons;
	
	private	guiStates		state;
	/// <summary>
	/// The requested state. state itself changes in loadGuiState for OFF, MINIGAME and DIAGNOSE,
	/// and otherwise when the loaded scene registers its object.
	/// </summary>
	private	guiStates		newState;
	private	WbGuiStateBase	actGuiStateBase;
	/// <summary>
	/// Screens handed over through setMiniGameGui and setDiagnoseGui; loadGuiState moves them into
	/// actGuiStateBase and clears these fields.
	/// </summary>
	private	WbMgGuiMaster	actWbMgGuiMaster;
	private	WbDiagnoseGui	actWbDiagnose;
	private	Matrix4x4		guiMatrix;
	
	private	bool			ladeLogoIsShown								= false;
	private	bool			waitingForGUIStateToFadeOut					= false;
	
	public	GUIStyle		ladeLogoStyle;
	public	GUIStyle		tooltipStyle;
	private	Rect			ladeLogoRect;
	private	Rect			completeScreenRect;

	public	bool			tooltips									= false;

	private	WbInputProvider	inputProvider;
	public	float			aspectRatioStretchFactor;
	public	Vector2			mousePositionToRender;
	public	Vector2			mousePositionOnScreen;
	
	public  static  bool 	buchhaltungDirektZuTasks					= false;
	public  static	int		buchhaltungDirektZuPreis					= -1;

	// Singleton, Eingabe und die GUI-Matrix: die GUI wird in der Aufloesung aspectRatio gezeichnet und auf den Bildschirm gestreckt
	public void Awake()
	{
		instance					= this;
		DontDestroyOnLoad(this);
		
		inputProvider				= WbInputProvider.currentProvider;
		// With aspectRatio 1024x768 on a 2048x1536 screen both scale factors are 2, so drawing in
		// 1024x768 units fills the screen. aspectRatioStretchFactor keeps only the horizontal
		// factor.
		aspectRatioStretchFactor	= Screen.width / aspectRatio.x;
		guiMatrix					= Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(aspectRatioStretchFactor, Screen.height / aspectRatio.y, 1));
		completeScreenRect			= new Rect(0, 0, aspectRatio.x, aspectRatio.y);
		// The logo is 160 units square, with its corner 200 units in from the right and bottom
		// edges of the virtual screen.
		ladeLogoRect				= new Rect(aspectRatio.x - 200, aspectRatio.y - 200, 160, 160);
	}
	
	public void Start()
	{
		WbGameManager.getInstance().mainGuiWasLoaded();
	}

	public override void wbUpdate()
	{
		if (WbInputProvider.currentProvider == null) return;

		// Each release of the left button flips the tooltip setting.
		if (WbInputProvider.currentProvider.getLeftButtonUp())
		{
			toggleTooltips();
		}

		mousePositionOnScreen.x = inputProvider.getControllerPointerPosition().x;
		// Mirrored against Screen.height so that y counts from the top, as GUI coordinates do.
		mousePositionOnScreen.y = Screen.height - inputProvider.getControllerPointerPosition().y;

		// A scene requested by loadGuiState loads on the fifth following update, as waitToLoad
		// counts from 5 to 0. loadScene then clears path, and OnGUI keeps drawing in the meantime.
		if (path != "") 
		{
			waitToLoad--;
			if (waitToLoad == 0) 
			{
				waitToLoad = 5;
				loadScene();
			}
		}
	}
	
	public void OnGUI()
	{		
		// Nothing is drawn while WbGameManager has GUI drawing turned off.
		if(!WbGameManager.getInstance().getDrawGUI()) return;

		if(popUpIsShown)
		{
			blockButtons = true;
		}
		
		GUI.depth = 0;
		
		setGuiMatrixToAspecRatio();
		GUI.BeginGroup(completeScreenRect);		
		
		// ScreenToGUIPoint goes through the current GUI.matrix and group. It must therefore follow
		// the matrix setup and BeginGroup to give coordinates in the virtual resolution.
		mousePositionToRender	= GUIUtility.ScreenToGUIPoint(mousePositionOnScreen);
		
		// The call order sets the layering: screen, mcHuepf, popup, cursor, and the loading logo
		// on top.
		if (actGuiStateBase != null)	actGuiStateBase	.renderMe();
		
		mcHuepf					.renderMe();
		
		if(popUpIsShown)
		{
			blockButtons = false;
			popUp		.renderMe();
		}
		
		cursor					.renderMe();
		
		if(ladeLogoIsShown)			GUI.Label(ladeLogoRect, "", ladeLogoStyle);

		// Clears the cursor tooltip whenever WbGuiComponents.componentWithFocus is 0.
		if(WbGuiComponents.componentWithFocus == 0)	setToolip("");
		
		GUI.EndGroup();
	}

	public static	WbGuiManager	getInstance		() { return instance; }
	public			void			setGuiMatrixToAspecRatio()	{	GUI.matrix = guiMatrix; }
	
	
	/* ************ seg:	Öffentliche Funktionen: Zur Steuerung des GUI-States ************ */
	
	public bool setGuiState(guiStates state)
	{
		// Rejects the request while an earlier change still waits for its fade-out. It also
		// rejects it while the loading logo shows, unless the target is OFF.
		if ((isLoading() && state != guiStates.OFF) || waitingForGUIStateToFadeOut) 				return false;
		
		newState		= state;
		
		// mcHuepf stays only for GAME_MENU.
		if (newState != guiStates.GAME_MENU) 														mcHuepf.fadeOut();
		
		bool	fadeOutComplete = true;
		// With no current screen the switch happens at once. A screen whose fadeOut returns false
		// must later call fadingComplete to finish the switch. Both paths return true.
		if (actGuiStateBase != null) 																fadeOutComplete	= actGuiStateBase.fadeOut();
		
		if (fadeOutComplete)																		
		{
			loadGuiState();
			return true;
		}
		waitingForGUIStateToFadeOut = true;
		return true;
	}
	
	public void fadingComplete()
	{
		loadGuiState();
	}
	
	
	/* ************ seg:	Lokale Funktion: Lädt neue GUI-State Instanz ************ */
	
	private void loadGuiState()
	{
		WbMessageConsole.printMessage("Setze GUI-State auf: " + state, WbMessageType.Info);
		
		waitingForGUIStateToFadeOut		= false;
		// Releases any control that the old screen held captured.
		GUIUtility.hotControl			= 0;
		
		// Scene-loaded states show the loading logo, which also hides the cursor;
		// registerGuiStateObject hides it again.
		if (newState != guiStates.STARTUPSEQUENCE 
		 && newState != guiStates.MINIGAME 
		 && newState != guiStates.DIAGNOSE 
		 && newState != guiStates.LOADING 
		 && newState != guiStates.STATIC_LOADING 
		 && newState != guiStates.OFF)
			showLoadingLogo();
		
		
		// The outgoing screen is destroyed unless it is the minigame or diagnose screen. A
		// STATIC_LOADING screen also has its bundle unloaded by the recorded path.
		if (state != guiStates.MINIGAME && state != guiStates.DIAGNOSE && actGuiStateBase != null)
		{
			Destroy(actGuiStateBase.gameObject);
			Destroy(actGuiStateBase);
			
			if(state == guiStates.STATIC_LOADING) WbGameManager.getInstance().unloadBundle(loadedPath);
			if (loadedPath != null && loadedPath != "") loadedPath = "";
		}
		WbMessageConsole.printMemoryToConsole("Deleted_GUI_" + state);
		
		// Scene-based states only set path and leave state unchanged until their object registers.
		// OFF, MINIGAME and DIAGNOSE set state here and need no scene. Opening the menu that
		// actPointedButton points at clears the pointer.
		switch (newState)
		{
			case guiStates.MAIN_MENU:				path			= "01_mainmenu";
													actGuiStateBase = null;
													actPointedButton = pointedButton.OFF;
													break;
			case guiStates.GAME_MENU:				path			= "08_hud";
													actGuiStateBase = null;
													break;
			case guiStates.MINIGAME:				actGuiStateBase	= actWbMgGuiMaster;
													actWbMgGuiMaster= null;
													state			= newState;
													break;
			case guiStates.DIAGNOSE:				actGuiStateBase	= actWbDiagnose;
													actWbDiagnose	= null;
													state			= newState;
													break;
			case guiStates.OFF:						actGuiStateBase	= null;	
													state			= newState;
													break;
			case guiStates.LOADING:					path			= "20_dynamic_preloader";
													actGuiStateBase = null;
													break;
			case guiStates.HAENDLERMENUE:			path 			= "02_haendlermenu";
													actGuiStateBase = null;
													if(actPointedButton == pointedButton.trader) actPointedButton = pointedButton.OFF;
													break;
			case guiStates.BUCHHALTUNG:				path 			= "03_buchhaltung";
													actGuiStateBase = null;													
													if(actPointedButton == pointedButton.buchhaltung) actPointedButton = pointedButton.OFF;
													break;
			case guiStates.DIARY:					path			= "05_diary";
													actGuiStateBase = null;
													break;
			case guiStates.BAUMENUE:				path			= "04_baumenu";
													actGuiStateBase = null;	
													if(actPointedButton == pointedButton.baumenue) actPointedButton = pointedButton.OFF;
													break;
			case guiStates.SZENARIO_FINISHED:		path 			= "22_szenariobenachrichtigung";
													actGuiStateBase = null;
													break;
			case guiStates.DIALOG:					path			= "23_dialogsystem";
													actGuiStateBase = null;
													break;
			case guiStates.ABRECHNUNG:				path			= "24_abrechnungsscreen";
													actGuiStateBase = null;
													break;
			case guiStates.KEEPERMENU:				path			= "19_tpsteuerung";
													actGuiStateBase = null;
													if(actPointedButton == pointedButton.KeeperMenu) actPointedButton = pointedButton.OFF;
													break;
			case guiStates.CHANGE_CLOTH_SLEEP:		path 			= "18_kleidung_sleep";
													actGuiStateBase = null;
													break;
			case guiStates.CHANGE_CLOTH_ALLDAY:		path 			= "18_kleidung_allday";
													actGuiStateBase = null;
													break;
			case guiStates.CHANGE_CLOTH_SPORT:		path 			= "18_kleidung_sport";
													actGuiStateBase = null;
													break;
			case guiStates.CHANGE_CLOTH_HAIR:		path 			= "18_kleidung_hair";
													actGuiStateBase = null;
													break;
			case guiStates.CATBOOK:					path 			= "catBook";
													actGuiStateBase = null;
													break;
			case guiStates.DOGBOOK:					path 			= "dogBook";
													actGuiStateBase = null;
													break;
			case guiStates.PIGBOOK:					path 			= "pigBook";
													actGuiStateBase = null;
													break;
			case guiStates.HORSEBOOK:				path 			= "horseBook";
													actGuiStateBase = null;
													break;
			case guiStates.FOALBOOK:				path 			= "foalBook";
													actGuiStateBase = null;
													break;
			case guiStates.RABBITBOOK:				path 			= "rabbitBook";
													actGuiStateBase = null;
													break;
			case guiStates.INSTRUMENTBOOK:			path 			= "instrumentBook";
													actGuiStateBase = null;
													break;
			case guiStates.STATIC_LOADING:			path			= "20_static_preloader";
													actGuiStateBase = null;
													break;
			case guiStates.STARTUPSEQUENCE:			path			= "25_startupsequence";
													actGuiStateBase = null;
													break;
		}
		
		// For OFF, MINIGAME and DIAGNOSE, path keeps whatever value it had.
		loadedPath = path;
		WbMessageConsole.printMemoryToConsole("New_GUI_Loaded_" + state);
	}
	
	/// <summary>
	/// wbUpdate calls this when its countdown ends; clearing path stops the countdown.
	/// </summary>
	public void loadScene()	{ WbSceneLoader.loadScene(path); path = ""; }
	
	
	/* ************ seg:	Getter und Setter Methoden ************ */
	
	public	guiStates	getGuiState				()	{ return state; }
	
	public	void		registerGuiStateObject	(WbGuiStateBase actGuiStateBase)
	{
		this.actGuiStateBase	= actGuiStateBase;
		// The registering object decides the current state through its isGuiState.
		state					= actGuiStateBase.isGuiState;
		
		if(state == guiStates.GAME_MENU) mcHuepf.fadeIn(); else mcHuepf.fadeOut();
			   
		// Hiding the logo shows the cursor; WbGuiStateBase.Start sets it from enableCursor right
		// afterwards.
		hideLoadingLogo();
		WbMessageConsole.printMessage("WbGuiManager: Registriere GUI Komponente " + this.actGuiStateBase, WbMessageType.Info);
	}
   
	public	void		setMiniGameGui			(WbMgGuiMaster actWbMgGuiMaster)	{ this.actWbMgGuiMaster	= actWbMgGuiMaster; }
	public	void		setDiagnoseGui			(WbDiagnoseGui actWbDiagnose)		{ this.actWbDiagnose	= actWbDiagnose; 	}

	/// <summary>
	/// Sets GUI.color to white with the given alpha, which tints everything drawn after it until it
	/// is changed.
	/// </summary>
	public	static	void	setGlobalAlphaValue	(float value)						{ Color newColor = Color.white;	newColor.a = value;	GUI.color	= newColor;		}
	
	public WbPreloader	getPreloader()
	{ 
		// Only the preloader states return their object, and it must be a WbPreloader or the cast
		// throws InvalidCastException.
		if(state == guiStates.LOADING || state == guiStates.STATIC_LOADING)
			if (actGuiStateBase != null)
				return (WbPreloader) actGuiStateBase;
			
		return null;
	}

	public	GUIStyle	getTooltipStyle()														{ return tooltipStyle; }	
	
	/* ************ seg:	McHüpf-Methoden ************ */
	
	public void	activateMcHuepf		(WbMcHuepf.WbMcHuepfMessage message)						{ mcHuepf.activate(message); }
	
	public void deactivateMcHuepf	(WbMcHuepf.WbMcHuepfMessage message)						{ mcHuepf.deactivate(message); }
	
	public void deactivateMcHuepfAll()
	{
		mcHuepf.deactivate(WbMcHuepf.WbMcHuepfMessage.TASKFINISHED);
		mcHuepf.deactivate(WbMcHuepf.WbMcHuepfMessage.ONEBELL);
		mcHuepf.deactivate(WbMcHuepf.WbMcHuepfMessage.TWOBELLS);
		mcHuepf.deactivate(WbMcHuepf.WbMcHuepfMessage.THREEBELLS);
	}
	
	/* ************ seg:	Mauspfeil-Methoden ************ */
	
	public	void setToolip(string tooltipText)													{ cursor.setToolip(tooltipText); }
	
	
	/* ************ seg:	Popup-Methoden ************ */
	
	public	void showPopUp(string header, string text, WbPopup.buttonsToShow buttons, WbPopup.characterToShow character, WbPopup.itemToShow items)
	{
		// This overload labels the buttons Yes and No.
		popUp.setValues(header, text, character, items, buttons, "Yes", "No");
		popUpIsShown = true;
	}

	public	void showPopUp(string header, string text, WbPopup.buttonsToShow buttons, WbPopup.characterToShow character, WbPopup.itemToShow items, 
		string leftButtonText, string rightButtonText)
	{
		popUp.setValues(header, text, character, items, buttons, leftButtonText, rightButtonText);
		popUpIsShown = true;
	}
	
	public void	fadeOutPopUp()				{ 	popUp.fadeOut();	}
		
	public bool isPopUpShown()				{	return popUpIsShown;	}
	
	public bool getPopUpValue()				{	return popUp.wasAccepted();	}

	public void popUpFinished()				{ 	popUpIsShown = false;	}

	//Mouse tooltips on or off
	void toggleTooltips()
	{
		tooltips = !tooltips;
		
		if (tooltips)	WbGlobalSounds.play(GlobalGuiSounds.tooltipsOn);
		else			WbGlobalSounds.play(GlobalGuiSounds.tooltipsOff);
	}
	
	/* ************ seg:	Lade-Methoden ************ */
	public void showLoadingLogo()	{	ladeLogoIsShown = true; 	WbCursor.getInstance().showCursor(false);	}
	
	public void hideLoadingLogo()	{	ladeLogoIsShown = false; 	WbCursor.getInstance().showCursor(true);	}
	
	/// <summary>
	/// Loading is judged by the logo's visibility alone.
	/// </summary>
	public bool isLoading()			{	return ladeLogoIsShown;	}

	public void setPointedButton(pointedButton button)	{ actPointedButton = button;}
}
