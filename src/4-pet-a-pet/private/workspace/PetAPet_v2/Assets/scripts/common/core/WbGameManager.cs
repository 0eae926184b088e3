/*
 * Keeps one persistent manager object that first loads the helper scenes in a fixed chain and then
 * drives every switch between the start, intro, menu and game scenes. Awake registers the
 * singleton and the bundle groups. Start loads the input provider. After that, wbUpdate starts the
 * next helper scene each frame once the earlier ones have reported back through the WasLoaded
 * callbacks, and finally it loads startScene. A scene switch stores its target in sceneToLoad, may
 * wait for the GUI preloader to fade in, and then calls load; load replaces the level and starts a
 * frame count, after which onSceneLoad sets up the new scene from the stored game choice. The same
 * update pass also drains queued bundle unloads and runs a delayed asset cleanup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WbGameManager : WbBaseBehaviour
{
	public const string START_SCENE_NAME = "01_start";
	public const string INTRO_SCENE_NAME = "02_intro";
	public const string MENU_SCENE_NAME = "03_menu";
	public const string GAME_SCENE_NAME = "04_game";
	public bool debugVersion = true;
	public string buildNr = "000000";
	public bool cheatEnabled = false;
	/// <summary>
	/// Set by nandIsChecked and never cleared by this class, so it stays true for the rest of the
	/// run.
	/// </summary>
	private bool nandAlreadyChecked = false;
	private bool profileChoosen = false;
	
	public TextAsset staticSceneDescription;
	public TextAsset debugSaveGame;
	
	private bool gamePaused = false;
	private bool draw3dSceneEnabled = true;
	private bool drawGUIEnabled = true;
	
	private string startGameDescription = "";
	
	public string startScene = "";
	public string mainGuiSceneName = "";
	public string inputProviderSceneName = "";
	public string audioPlayerSceneName = "";
	public string debugConsoleSceneName = "";
	public string textProviderSceneName = "";
	/// <summary>
	/// Assigned in Awake; getInstance throws until then.
	/// </summary>
	private static WbGameManager instance;
	
	
	/// <summary>
	/// Target of the pending switch, kept from loadScene through load until onSceneLoad has handled
	/// it.
	/// </summary>
	private string sceneToLoad = "";
	/// <summary>
	/// -1 means no switch is pending; otherwise it counts the updates since load ran.
	/// </summary>
	private int sceneLoaded = -1;
	/// <summary>
	/// Becomes true once load has run for the current request, so the preloader check in wbUpdate
	/// does not load the scene a second time while the GUI stays in a loading state.
	/// </summary>
	private bool sceneLoad = false;
	
	private bool displayNonCriticalErrorMessage = false;
	
	public GUIStyle clearStyle;
	public GUIStyle homeDisabledStyle;
	
	public WbErrorManager errorManager;
	
	/// <summary>
	/// Time.time when load last started, used by onSceneLoaded to log how long the switch took.
	/// </summary>
	private float lastStartLoadingTime = -1;
	
	/// <summary>
	/// The choice fields are written by loadSandboxGame, loadScenario and loadSavegame, and are
	/// read only after the game scene arrives, in onSceneLoad and onSceneLoaded.
	/// </summary>
	WbGameManagerState choosenGameState = new WbGameManagerState();
	WbPetType choosenPetType = new WbPetType();
	int choosenScenarioNr;
	WbServerity choosenServerity = new WbServerity();
	string saveGameDescription;
	
	private string nonCriticalErrorMessage = "";
	
	/// <summary>
	/// -1 is idle, a positive value counts down one step per update, and reaching 0 triggers one
	/// cleanup.
	/// </summary>
	private int releaseUnreferencedAssetsCounter = -1;
	
	Camera[] cameras;
	
	// used properties ***********************************************************************
	bool audioProviderLoaded = false;
	/// <summary>
	/// The Loaded flags are set from outside through the WasLoaded callbacks. The IsLoading flags
	/// make sure each helper scene load is issued only once.
	/// </summary>
	bool inputProviderLoaded = false;
	bool mainGuiLoaded = false;
	bool introSceneIsLoading = false;
	bool gameObjectSceneLoaded = false;
	bool mainGuiIsLoading = false;
	bool audioPlayerIsLoading = false;
	bool wasOldSceneGameScene = false;
	bool debugConsoleLoaded = false;
	bool debugConsoleIsLoading = false;
	bool textProviderLoaded = false;
	bool textProviderIsLoading = false;
	
	/// <summary>
	/// FIFO of bundle names to unload, with one entry handled per update.
	/// </summary>
	private List<string> unloadBundles = new List<string>();
	
	
	// Methoden ***********************************************************************
	public static WbGameManager getInstance()
	{
		if (instance == null)
		{
			// Throws instead of returning null, so callers that run before Awake fail loudly.
			throw new WbException("Komponente WbGameManager existiert noch nicht");
		}
		
		return instance;
	}
	
	public void Awake()
	{
		// A second instance's Awake would overwrite this reference.
		instance = this;
		
		WbMessageConsole.printMessage("Initalisiere WbGameManager", WbMessageType.Info);
		
		// Keeps the manager and all of its flags and choices alive across the non-additive
		// Application.LoadLevel in load.
		DontDestroyOnLoad(this);
		
		// defineScenes appends to a static list, so it has to run exactly once, before any
		// WbSceneLoader.loadScene call.
		WbSceneLoader.defineScenes();
	}

	public void Start()
	{
		// First link of the boot chain; its inputProviderWasLoaded callback lets wbUpdate start
		// the audio player.
		WbSceneLoader.loadScene(inputProviderSceneName);
		// Update and OnGUI use errorManager without a null check, so they depend on this
		// assignment.
		errorManager = new WbErrorManager();
		errorManager.enableDisabledHomeIcon();
	}
	
	public void OnGUI()
	{
		// In Unity a lower GUI.depth draws on top, so these overlays cover GUI from scripts with a
		// higher depth.
		GUI.depth = -1000;
		if (displayNonCriticalErrorMessage)
		{
			Rect rect = new Rect(0, 0, Screen.width, Screen.height);
			GUI.Label(rect, nonCriticalErrorMessage, clearStyle);
		}
		
		errorManager.updateDisabledHomeIcon();
		if (errorManager.isActiveDisabledHomeIcon())
		{
			WbGuiManager.setGlobalAlphaValue(errorManager.activeDisabledHomeIconAlpha);
			Rect rect2 = new Rect(Screen.width/2, Screen.height/2, 100, 100);
			GUI.Label(rect2, "", homeDisabledStyle);
		
			// Restores full opacity so GUI drawn after the faded icon is not affected.
			WbGuiManager.setGlobalAlphaValue(1);
		}
		
	}
	
	public void Update()
	{
		errorManager.Update();
		wbUpdate();
	}
	
	public override void wbUpdate()
	{
		// Example: unloadBundle("a") on an empty queue gives ["", "a"]. On the first update the
		// empty head is only removed. On the second update "a" is unloaded, the queue becomes
		// empty, and the cleanup countdown starts.
		if ( unloadBundles.Count > 0 )
		{
			if ( unloadBundles[0] != "" )
			{
				WbMessageConsole.printMessage("Entlade Bundle: " + unloadBundles[0], WbMessageType.Info);
				AssetUtility.CleanupUnreferencedAssets();
				Application.UnloadBundles(unloadBundles[0]);
			}
			
			unloadBundles.Remove(unloadBundles[0]);
			if ( unloadBundles.Count <= 0)
			{
				// Schedules a cleanup only after the last queued bundle, not after each one.
				releaseUnreferencedAssets();
			}
		}
		
		// Counting down in the same pass in which the countdown was set means a value of 3 set
		// here reaches 0, and so the cleanup, two updates later.
		if ( releaseUnreferencedAssetsCounter > 0 )
		{
			releaseUnreferencedAssetsCounter--;
		}
		
		if ( releaseUnreferencedAssetsCounter == 0 )
		{
			AssetUtility.CleanupUnreferencedAssets();
			releaseUnreferencedAssetsCounter = -1;
		}
		
		// Boot chain: input provider, then audio player, main GUI, debug console, text provider,
		// and finally startScene. Each step waits for the callbacks of all earlier steps.
		if ( inputProviderLoaded && audioPlayerIsLoading == false)
		{
			WbSceneLoader.loadScene(audioPlayerSceneName);
			audioPlayerIsLoading = true;
		}
		
		if ( audioProviderLoaded && inputProviderLoaded && mainGuiIsLoading == false)
		{
			WbSceneLoader.loadScene(mainGuiSceneName);
			mainGuiIsLoading = true;
		}
		
		if ( audioProviderLoaded && inputProviderLoaded && mainGuiLoaded && debugConsoleIsLoading == false )
		{
			WbSceneLoader.loadScene(debugConsoleSceneName);
			debugConsoleIsLoading = true;
		}
		
		if ( audioProviderLoaded && inputProviderLoaded && mainGuiLoaded && debugConsoleLoaded && textProviderIsLoading == false )
		{
			WbSceneLoader.loadScene(textProviderSceneName);
			textProviderIsLoading = true;
		}
		
		if ( audioProviderLoaded && inputProviderLoaded && mainGuiLoaded && debugConsoleLoaded && textProviderLoaded && introSceneIsLoading == false)
		{
			// Loads without the preloader fade.
			getInstance().loadScene(startScene, false);
			introSceneIsLoading = true;
		}
		
		// Second half of a faded switch: once the preloader reports that fading in is complete
		// while the GUI is still in LOADING or STATIC_LOADING, load runs once.
		if( WbGuiManager.getInstance() != null && WbGuiManager.getInstance().getPreloader() != null)
		{
			if ( WbGuiManager.getInstance().getPreloader().fadingInComplete() == true)
			{
				if (WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.LOADING || WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.STATIC_LOADING)
				{
					if ( !sceneLoad )
					{
						load();
					}
				}
			}
		}
		
		// When load ran earlier in this same update, the count is already 1 here, so the fourth
		// increment, three updates later, fires onSceneLoad.
		if (sceneLoaded != -1 )
		{
			sceneLoaded++;
		}
		
		if (sceneLoaded >= 4)
		{
				sceneLoaded = -1;
				onSceneLoad(sceneToLoad);
				// Clearing the target marks the request as fully handled.
				sceneToLoad = "";
		}
	}
	
	public void loadScene(string sceneName, bool fade)
	{
		// The home button and the nunchuck check stay off during the switch; onSceneLoaded turns
		// them back on for the menu and game scenes.
		WbErrorManager.enableHomeButton = false;
		WbErrorManager.enableNunchuckCheck = false;
		
		sceneToLoad = sceneName;
		
		if (fade)
		{
			if ( WbGuiManager.getInstance() == null )
			{
				throw new WbException("Das faden in Szenen kann erst verwendet werden wenn der GUI-Manager initalisiert wurde.");
			}
			
			// The menu gets STATIC_LOADING, and every other target gets LOADING; both states let
			// wbUpdate call load later.
			if ( sceneName == MENU_SCENE_NAME )
			{
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STATIC_LOADING);
			}
			else
			{
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.LOADING);
			}
			
			sceneLoad = false;
		}
		else
		{
			// Without a fade, the level is replaced immediately.
			load();
		}
	}
	
	private void load()
	{
		lastStartLoadingTime = Time.time;
		
		printMemoryInfo();
		
		// Runs before LoadLevel so that Application.loadedLevelName still names the scene being
		// left.
		beforeSceneLoad(sceneToLoad, Application.loadedLevelName);
		
		WbMessageConsole.printMessage("Lade Szene " + sceneToLoad, WbMessageType.Info);
		WbMessageConsole.printMemoryToConsole("Before_" + sceneToLoad);
		
		Application.LoadLevel(sceneToLoad);
		
		// getInstance() returns this object here; the call only restarts the three-step cleanup
		// countdown.
		getInstance().releaseUnreferencedAssets();
		
		sceneLoaded = 0;
		sceneLoad = true;
	}
	
	private void beforeSceneLoad(string newSceneName, string currentSceneName)
	{
		// Remembered for onSceneLoaded, which re-enables the home button in the menu only when
		// coming from the game.
		wasOldSceneGameScene = (currentSceneName == GAME_SCENE_NAME);
		
		switch ( newSceneName )
		{
			case START_SCENE_NAME:
				
			break;
			
			case INTRO_SCENE_NAME:
				
			break;
			
			case MENU_SCENE_NAME:
				// Audio-Listener richtig setzen
				WbAudioProvider.getInstance().getAudioListener().transform.parent = WbAudioProvider.getInstance().transform;
				WbAudioProvider.getInstance().getAudioListener().transform.position = Vector3.zero;
				
				// Leaving the game for the menu also switches to menu music and deletes every
				// managed game object.
				if ( currentSceneName == GAME_SCENE_NAME )
				{
					WbAudioBgController.getInstance().playMenuMusic();
					WbGameObjectManager.deleteAllGameObjects();
				}
			break;
			
			case GAME_SCENE_NAME:
				
			break;
		}
	}
	
	private void onSceneLoad(string sceneName)
	{
		switch ( sceneName )
		{
			case START_SCENE_NAME:
				onSceneLoaded(START_SCENE_NAME);
			break;
			
			case INTRO_SCENE_NAME:
				onSceneLoaded(INTRO_SCENE_NAME);
			break;
			
			case MENU_SCENE_NAME:
				// gameobjects01 is in none of the WbSceneLoader groups, so it is loaded
				// additively, and only on the first arrival in the menu.
				if ( gameObjectSceneLoaded == false)
				{
					WbSceneLoader.loadScene("gameobjects01");
					gameObjectSceneLoaded = true;
				}
				
				WbGuiManager.getInstance().setGuiState( WbGuiManager.guiStates.MAIN_MENU );
				onSceneLoaded(MENU_SCENE_NAME);
				
			break;
			
			case GAME_SCENE_NAME:
				
				// Sandbox and scenario games build the scene from staticSceneDescription, and a
				// loaded game builds it from the saved string. Unlike the other scenes, the game
				// case does not call onSceneLoaded here; the XML load runs as a coroutine over
				// later frames.
				if ( choosenGameState == WbGameManagerState.SandboxGame || choosenGameState == WbGameManagerState.Scenario )
				{
					// The severity is set before the coroutine starts building objects.
					WbBalanceDataProvider.setServerity(choosenServerity);
					
					StartCoroutine(WbGameObjectManager.loadGameFromXmlString(staticSceneDescription.text));
				}
				else if ( choosenGameState == WbGameManagerState.LoadGame )
				{
					// A scenario savegame blocks all content, and any other savegame makes all
					// content available.
					if ( WbSavegameUtil.isScenarioSavegame(saveGameDescription) )
					{
						WbContentProvider.blockAllContent();
					}
					else
					{
						WbContentProvider.availableAllContent();
					}
					
					StartCoroutine(WbGameObjectManager.loadGameFromXmlString(saveGameDescription));
				}
			break;
		}
	}
	
	public void onSceneLoaded(string sceneName)
	{
		switch (sceneName)
		{
			case START_SCENE_NAME:
			
			break;
			
			case INTRO_SCENE_NAME:
			
			break;
				
			case MENU_SCENE_NAME:
				
				// The remote check is turned on at every arrival in the menu, and the home button
				// only after a game.
				WbErrorManager.enableWiiRemoteCheck = true;

				if ( wasOldSceneGameScene )
				{
					WbErrorManager.enableHomeButton = true;
				}
				
			break;
			
			case GAME_SCENE_NAME:
				
				if ( choosenGameState == WbGameManagerState.SandboxGame )
				{
					WbContentProvider.availableAllContent();
					
					string petPrefabPath = "";
					String bookPrefabPath = "";
					
					switch (choosenPetType)
					{
						// Example: Cat marks pen_cat/Obj_Pen_Cat_A and BookCat_0 as bought and
						// then reads that book.
						case WbPetType.Cat:
						petPrefabPath = "pen_cat/Obj_Pen_Cat_A";
						bookPrefabPath = "BookCat_0";
						break;
						
						case WbPetType.Pig:
						petPrefabPath = "pen_pig/Obj_Pen_Pig_A";
						bookPrefabPath = "BookPig_0";
						break;
						
						case WbPetType.Foal:
						petPrefabPath = "pen_foal/Obj_Pen_Foal_A";
						bookPrefabPath = "BookFoal_0";
						break;
						
						case WbPetType.Horse:
						petPrefabPath = "pen_foal/Obj_Pen_Foal_A";
						bookPrefabPath = "BookHorse_0";
						break;
						
						case WbPetType.Dog:
						petPrefabPath = "pen_dog/Obj_Pen_Dog_A";
						bookPrefabPath = "BookDog_0";
						break;
						
						case WbPetType.Rabbit:
						petPrefabPath = "pen_rabbit/Obj_Pen_Rabbit_A";
						bookPrefabPath = "BookRabbit_0";
						break;
					}
					
					WbContentProvider.buyContent(petPrefabPath, false);
					WbContentProvider.buyContent(bookPrefabPath, false);
					WbBookshelf.readBook(bookPrefabPath);
					
					if ( choosenPetType == WbPetType.Horse || choosenPetType == WbPetType.Foal )
					{
						WbContentProvider.buyContent("house/Obj_Out_House_Clinic", false);
					}
					
					WbContentProvider.buyContent("clinic_tools/Obj_Scl_Tools_Stethoscope", false);
					WbContentProvider.buyContent("clinic_tools/Obj_Scl_Tools_Rubbergloves", false);
					WbContentProvider.buyContent("clinic_tools/Obj_Scl_Tools_Magnifyingglas", false);
					
					// The start money comes from the balance value START_MONEY_FREEGAME; with
					// cheats enabled it is overwritten with 100000 straight afterwards.
					WbVet.getInstance().setMoney( Convert.ToInt32(WbBalanceDataProvider.getBalanceValue("START_MONEY_FREEGAME")) );
					
					if ( cheatEnabled )
					{
						WbVet.getInstance().setMoney(100000);
					}
					
					WbGameLogicManager.getInstance().startGameLogic();
					// The loose condition is checked in sandbox games but switched off for
					// scenarios.
					WbGameLogicManager.getInstance().setCheckLooseCondition(true);
					
					WbGuiManager.getInstance().setGuiState( WbGuiManager.guiStates.GAME_MENU);
				}
				else if ( choosenGameState == WbGameManagerState.Scenario )
				{
					WbContentProvider.blockAllContent();
					
					// Casts the activated object to WbCampaign, so the prefab at this path must
					// yield one; the mission is initialised before the game logic starts.
					WbCampaign campLogic = (WbCampaign) WbGameObjectManager.activateGameObject("gamelogic/Logic_Campaign");
					
					campLogic.initMission(choosenScenarioNr);

					WbGameLogicManager.getInstance().startGameLogic();	
					WbGameLogicManager.getInstance().setCheckLooseCondition(false);
				}
				else if ( choosenGameState == WbGameManagerState.LoadGame )
				{
					// A loaded game only needs the GUI state; content availability was already set
					// in onSceneLoad.
					WbGuiManager.getInstance().setGuiState( WbGuiManager.guiStates.GAME_MENU);
				}
				
				// For every game mode, the main camera gets the game camera logic and carries the
				// audio listener.
				WbCamMain.getInstance().setCamLogic(new WbCamGameLogic());
				WbAudioProvider.getInstance().getAudioListener().transform.parent = WbCamMain.getInstance().transform;
				
				WbErrorManager.enableHomeButton = true;
				WbErrorManager.enableNunchuckCheck = true;
			break;
		}
		
		// Example: a load that started at 12.0 s and is reported at 15.5 s logs 3.5.
		float time = Time.time - lastStartLoadingTime;
		WbMessageConsole.printMessage("Zeit zum Laden der letzten Szene: " + time + " Sek.", WbMessageType.Info);	
	}
	
	public void loadSandboxGame(WbPetType petType, WbServerity serverity)
	{
		choosenGameState = WbGameManagerState.SandboxGame;
		choosenPetType = petType;
		choosenServerity = serverity;
		
		loadScene(WbGameManager.GAME_SCENE_NAME, true);
	}
	
	public void loadScenario(int scenarioNr, WbServerity serverity)
	{
		// Before storing the choice, detaches the audio listener and clears all game objects,
		// which the sandbox path does not do here.
		WbAudioProvider.getInstance().getAudioListener().transform.parent = WbAudioProvider.getInstance().transform;
		WbAudioProvider.getInstance().getAudioListener().transform.position = Vector3.zero;
		WbGameObjectManager.deleteAllGameObjects();
		
		choosenGameState = WbGameManagerState.Scenario;
		choosenScenarioNr = scenarioNr;
		choosenServerity = serverity;		
		
		loadScene(WbGameManager.GAME_SCENE_NAME, true);
	}
	
	public void loadSavegame(string serializedScene)
	{
		WbAudioProvider.getInstance().getAudioListener().transform.parent = WbAudioProvider.getInstance().transform;
		WbAudioProvider.getInstance().getAudioListener().transform.position = Vector3.zero;
		WbGameObjectManager.deleteAllGameObjects();
		
		choosenGameState = WbGameManagerState.LoadGame;
		// Read later by onSceneLoad to choose the content rules and to feed the XML loader.
		saveGameDescription = serializedScene;
		
		loadScene(WbGameManager.GAME_SCENE_NAME, true);
	}
	
	public void releaseUnreferencedAssets()
	{
		// Resets the countdown to three, so repeated calls before it runs out delay a single
		// cleanup instead of queueing several.
		releaseUnreferencedAssetsCounter = 3;
	}
	
	void printMemoryInfo()
	{
		// Free percent is 100 × (1 − allocated/total), truncated. For example, 16,000,000
		// allocated of 64,000,000 gives 75%, and 16 MB after dividing by 1,000,000.
		WbMessageConsole.printMessage((int)(100 * (1 - (float)UnityEngine.WiiPerf.Memory1Allocated()/(float)UnityEngine.WiiPerf.Memory1Total())) + "% freier Speicher in Mem1.  Belegt: " + UnityEngine.WiiPerf.Memory1Allocated()/1000000f + " MB", WbMessageType.Info);
		WbMessageConsole.printMessage((int)(100 * (1 - (float)UnityEngine.WiiPerf.Memory2Allocated()/(float)UnityEngine.WiiPerf.Memory2Total())) + "% freier Speicher in Mem2.  Belegt: " + UnityEngine.WiiPerf.Memory2Allocated()/1000000f + " MB", WbMessageType.Info);
	}
	
	public void setGamePaused(bool paused)
	{
		if ( paused == true )
		{
			// A time scale of 0 stops time-scaled motion, but Update and OnGUI keep running.
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
		
		this.gamePaused = paused;
	}
	
	public bool getGamePaused()
	{
		return this.gamePaused;
	}
	
	public void setDrawScene(bool value)
	{
		// Returning early on an unchanged value avoids searching the scene for cameras again.
		if ( draw3dSceneEnabled == value)
		{
			return;
		}
		
		draw3dSceneEnabled = value;
		
		// Only cameras that exist at this moment are switched; cameras created later are not.
		cameras = (Camera[]) FindObjectsOfType(typeof(Camera));
		
		foreach(Camera camera in cameras)
		{
			camera.enabled = this.draw3dSceneEnabled;
		}
	}
	
	public bool getDrawScene()
	{
		return this.draw3dSceneEnabled;
	}
	
	public void setDrawGUI(bool value)
	{
		// Only stored here; callers read it through getDrawGUI.
		this.drawGUIEnabled = value;
	}
	
	public bool getDrawGUI()
	{
		return this.drawGUIEnabled;
	}
	
	public void showNonCriticalErrorMessage(string msg)
	{
		// OnGUI shows the message full screen until hideNonCriticalErrorMessage is called.
		displayNonCriticalErrorMessage = true;
		nonCriticalErrorMessage = msg;
	}
	
	public void hideNonCriticalErrorMessage()
	{
		displayNonCriticalErrorMessage = false;
		nonCriticalErrorMessage = "";
	}
	
	public void audioProviderWasLoaded()
	{
		// These callbacks advance the boot chain in wbUpdate; the flags are never cleared.
		audioProviderLoaded = true;
	}
	
	public void inputProviderWasLoaded()
	{
		inputProviderLoaded = true;
	}
	
	public void mainGuiWasLoaded()
	{
		mainGuiLoaded = true;
	}
	
	public void debugConsoleWasLoaded()
	{
		debugConsoleLoaded = true;
	}
	
	public void textProviderWasLoaded()
	{
		textProviderLoaded = true;
	}
	
	public void printToConsole(string message)
	{
		// debugVersion defaults to true.
		if ( debugVersion)
		{
			Debug.Log(message);
		}
	}
	
	public void unloadBundle(string sceneName)
	{
		// The empty head entry makes the first real bundle unload one update later and is skipped
		// without unloading anything.
		if ( unloadBundles.Count <= 0 )
		{
			unloadBundles.Add("");
		}
		unloadBundles.Add(sceneName);
	}
	
	public bool isNandAlreadyChecked()
	{
		return nandAlreadyChecked;	
	}
	
	public void nandIsChecked()
	{
		nandAlreadyChecked = true;
	}
	
	public bool isProfileAlreadyChoosen()
	{
		return profileChoosen;	
	}
	
	public void profileIsChoosen()
	{
		profileChoosen = true;
	}
	
	public WbGameManagerState getChoosenGameState()
	{
		return choosenGameState;
	}
}
