/*
 * Runs a minigame as a WbAction whose executeAction is a per-frame state machine: Initializing,
 * Instruction, Preparation, Running, an optional EndParticle step, Reporting (which may loop back
 * to Running on restart), Termination and Finish, which calls stopAction. Preparation and
 * Termination go through the GUI manager's loading screen and wait for its preloader to finish
 * fading in before they build or restore the scene. Subclasses supply the game through the
 * abstract gameLogic... hooks and increaseAttributes. The static minigameActive flag and observer
 * list are shared by every minigame; onActionStart and onActionStop set up and tear down the GUI,
 * the game timer and the owned objects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While a minigame is still in progress some Camara settings are stored here.
/// </summary>
public abstract class WbMgMaster : WbAction {

	// Simple Boolean for Scene Preparation
	private bool sceneComposed = false;
	/// <summary>
	/// Set before sceneSetup runs, so if preparation finds it already true while the scene is not
	/// composed, loading is treated as failed.
	/// </summary>
	private bool sceneStartLoad = false;
	/// <summary>
	/// Shared by Preparation, Reporting and Termination so that each switches to the loading screen
	/// only once; each of them clears it when it moves on.
	/// </summary>
	private bool guiManagerInitialized = false;
	protected bool sceneRestored = false;
	
	// Important GameObjects
	public WbMgGuiMaster gui;
	protected WbCamMain sceneCam;
	protected WbCursor cursor;
	
	// Basic MiniGame
	protected MgStates gameState;
	private bool gameLogicInitialized = false;
	
	// TA Positions
	protected Vector3 oldRotation;
	protected Vector3 oldPosition;
	
	// Basic Pause
	private bool gamePaused = false;
	
	// Camera Positions
	public Vector3 camPosition;
	public Vector3 camRotation;
	private Vector3 oldCamPosition;
	private Vector3 oldCamRotation;
	public Vector3 camLoadPosition;
	public Vector3 camLoadRotation;
	public Vector3 destGamePosition;
	public Vector3 destGameRotation;
	
	public AnimationClip[] addedClips;
	
	// Audio
	public WbAudioController[] audioController;
	
	// MiniGame Type
	public WbMgType mgType;
	protected AnimationClip oldIdleClip;
	protected AnimationClip oldWalkClip;
	
	// Results
	private bool increaseAttributesDone = false;
	
	// MiniGame Prefabs
	protected Dictionary<string, GameObject> mgPrefabComponent = new Dictionary<string, GameObject>();
	public GameObject[] externalObjects;
	public GameObject backgroundPrefab;
	
	/// <summary>
	/// Time to wait before we scene newly loads, factor for fading out and stuff
	/// </summary>
	protected float timeToWait = 3;
	
	/// <summary>
	/// output of the MG, could be distance, score, finished levels, whatever you fancy
	/// </summary>
	protected float mgPoints = 0;
	
	/// <summary>
	/// particles that determine the mg result on finishing
	/// </summary>
	public GameObject endParticles;
	/// <summary>
	/// Seconds spent in EndParticle so far, compared against timeToWait.
	/// </summary>
	protected float endTime = 0;
	
	public string mgBgMusic;
	
	// Virtual methods
	abstract protected void gameLogicInitializing();
	abstract protected void gameLogicReset();
	abstract protected bool gameLogicRunning();
	abstract protected void gameLogicContinue();
	abstract protected void gameLogicPaused();
	abstract protected void increaseAttributes();
	
	// minigame active flag
	public static bool minigameActive = false;
	
	/// <summary>
	/// Makes sure the particle placement and emitter start happen only on the first EndParticle
	/// frame.
	/// </summary>
	private bool endEmitting = false;
	private GameObject endParticle1;
	private GameObject endParticle2;
	
	// registered observers
	private static List<WbMgObserver> observer = new List<WbMgObserver>();
	private bool endSoundPlayed = false ;
	private bool sceneResetted = false;
 
	/// <summary>
	/// the general mg class constructor
	/// </summary>
	protected WbMgMaster () {}

	/// <summary>
	/// general scene setup method, called at first
	/// </summary>
	virtual protected void sceneSetup () {
		// Kamera vorbereiten
		sceneCam = WbCamMain.getInstance();
		// Keeps the main camera's old local transform, then parks the camera at the loading
		// position; preparation moves it to camPosition afterwards.
		sceneCam.setCamLogic(new WbCamMgLogic());
		oldCamPosition = sceneCam.transform.localPosition;
		oldCamRotation = sceneCam.transform.localEulerAngles;
		sceneCam.transform.localPosition = camLoadPosition;
		sceneCam.transform.localEulerAngles = camLoadRotation;
		sceneCam.transform.localScale = new Vector3(1, 1, 1);
		
		cursor = WbCursor.getInstance();
		// The background prefab is optional and is only renamed and activated when assigned.
		if(backgroundPrefab != null)
		{
			backgroundPrefab.name = "Mg_Background_Prefab";
			backgroundPrefab.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// general restoring of scene after MG is played
	/// </summary>
	virtual protected void sceneRestore () {
		sceneCam.camera.fieldOfView = 60;
		WbCamTarget camTarg = WbCamTarget.getInstance();
		// Puts the camera target 150 units above the current human, then places the camera
		// getDistance() units behind it along its forward axis, looking at it.
		camTarg.transform.position = WbHuman.getCurrentHuman().transform.position + new Vector3(0, 150, 0);
		sceneCam.transform.position = camTarg.transform.position + -camTarg.transform.forward.normalized * camTarg.getDistance();
		sceneCam.transform.LookAt(camTarg.transform.position);
		// Hands the camera back to the normal game logic and re-enables the cursor with no offset.
		sceneCam.setCamLogic(new WbCamGameLogic());
		cursor.disableCursor(false);
		cursor.showCursor(true);
		cursor.setOffset(new Vector2(0, 0));
	
		if(backgroundPrefab != null)
		{
			backgroundPrefab.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// General execution of minigame, differentiates between mg states and calls corresponding methods
	/// </summary>
	public override void executeAction () {
		// Called from wbUpdate only while the action is playing, so each case runs once per frame
		// until it changes gameState.
		switch (gameState) {
			case MgStates.Initializing:
				initializing();
				break;
			case MgStates.Instruction:
				instruction();
				break;
			case MgStates.Preparation:
				preparation();
				break;
			case MgStates.Running:
				running();
				break;
			case MgStates.EndParticle:
				endParticle();
				break;
			case MgStates.Reporting:
				reporting();
				break;
			case MgStates.Termination:
				termination();
				break;
			case MgStates.Finish:
				stopAction();
				break;
		}
	}

	/// <summary>
	/// general method which is called when minigame is started
	/// </summary>
	public override void onActionStart () {
		// Sets up the minigame GUI and state; Initializing then waits until the GUI state is
		// actually MINIGAME.
		WbGuiManager.getInstance().hideLoadingLogo();
		gameState = MgStates.Initializing;
		WbMessageConsole.printMessage("MiniGame Initialisiert", WbMessageType.Info);
		minigameActive = true;
		WbGuiManager.getInstance().setMiniGameGui(gui);
		WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.MINIGAME);
		
		// Spielzeit anhalten
		WbTimeSystem.getInstance().setTimerState(WbTimeSystem.STATE_PAUSE);
		
		// Pauses game time for the whole minigame; onActionStop sets it back to play.
		gui.setGameType(mgType);
		
	}
	
	/// <summary>
	/// general method which is called when minigame is finished
	/// </summary>
	public override void onActionStop () {
		WbMessageConsole.printMessage("MiniGame onActionStop", WbMessageType.Info);
		WbCursor.getInstance().resetCursor();
		
		// Assumes audioController is assigned; each controller is removed before the objects it
		// may belong to are destroyed.
		for(int i = 0; i < audioController.Length; i++)
		{
			audioController[i].removeAudioController();
		}
		
		// Destroy all stored components
		foreach (KeyValuePair<string, GameObject> pair in mgPrefabComponent) {
			WbMessageConsole.printMessage("GameObject ( " + pair.Value.name + " ) wird zerstoert.", WbMessageType.Info);
			Destroy(pair.Value);
		}
		
		// External objects are destroyed and their slots nulled, and the component dictionary is
		// cleared after destroying its entries.
		for(int i = 0; i < externalObjects.Length; i++)
		{
			Destroy(externalObjects[i]);
			externalObjects[i] = null;
		}
		
		mgPrefabComponent.Clear();
		
		// The GUI is destroyed before the GUI manager is switched back to GAME_MENU.
		Destroy(gui);
		gui = null;
		// minigame over, reset variable
		minigameActive = false;
		// continue with game time
		WbTimeSystem.getInstance().setTimerState(WbTimeSystem.STATE_PLAY);
		WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
	}
	
	/// <summary>
	/// general pause method for minigame
	/// </summary>
	public override void onActionPause () {
	}
	
	/// <summary>
	/// general continuation method for a paused minigame
	/// </summary>
	public override void onActionResume () {
	}

	/// <summary>
	/// Initializes the minigame, waits for user to agree to play, than jumps into setup part
	/// </summary>
	private void initializing () {
		// The GUI manager may change state later than the setGuiState call in onActionStart, so
		// this waits until it reports MINIGAME.
		if (WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.MINIGAME) {
			sceneComposed = false;
			sceneStartLoad = false;
			gameState = MgStates.Instruction;
			WbMessageConsole.printMessage("MiniGame Instruction", WbMessageType.Info);
			if(endParticles != null)
			{
				// When endParticles is set, objects named EndParticlePlane1 and EndParticlePlane2
				// must exist, because their emitters are used without a null check.
				endParticle1 = GameObject.Find("EndParticlePlane1");
				endParticle2 = GameObject.Find("EndParticlePlane2");
				endParticle1.particleEmitter.emit = false;
				endParticle2.particleEmitter.emit = false;
				endParticles.name = "Mg_EndParticles";
			}
		}
	}

	/// <summary>
	/// state for describing the goal of the minigame
	/// </summary>
	private void instruction() {
		// Cancelling at the instruction screen goes straight to Finish, skipping Termination,
		// since the scene has not been set up yet.
		if (gui.isGameCanceled()) {
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.OFF);
			gameState = MgStates.Finish;
		} else
		if (gui.isGameStarted()) {
			gameState = MgStates.Preparation;
			WbMessageConsole.printMessage("MiniGame Prepatation", WbMessageType.Info);
		}
	}
	
	private void preparation() {
		// Switches to the loading screen once; the steps below wait across frames until the
		// preloader has faded in.
		if(guiManagerInitialized == false)
		{
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STATIC_LOADING);
			guiManagerInitialized = true;
		}
	
		// Level laden
		if ((!sceneComposed) && WbGuiManager.getInstance().getPreloader() != null && WbGuiManager.getInstance().getPreloader().fadingInComplete()) {
			WbGuiManager.getInstance().getPreloader().setFadeTime(0.5f);
			// Reached only if an earlier frame set sceneStartLoad but did not get as far as
			// setting sceneComposed.
			if (sceneStartLoad) {
				WbMessageConsole.printMessage("Fehler beim Laden der Szene", WbMessageType.Error);
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
				gameState = MgStates.Finish;
			}
			
			// Pets, the TA and the keeper are switched off while the minigame scene is shown;
			// Termination switches them back on.
			WbPet.enableAllPets(false);
			WbVet.getInstance().enableTA(false);
			
			if(WbKeeper.getInstance() != null)
			{
				Renderer renderer = (Renderer) WbKeeper.getInstance().gameObject.GetComponentInChildren(typeof(Renderer));
				if(renderer != null)
				{
					renderer.enabled = false;	
				}
				
				WbKeeper.getInstance().gameObject.SetActiveRecursively(false);
			}
			
			sceneStartLoad = true;
			WbMessageConsole.printMessage("Starte Scene Setup", WbMessageType.Info);
			sceneSetup();
			sceneComposed = true;
		}
		
		// Initial Values for Minigame
		if ((!gameLogicInitialized) && sceneComposed) {
			// Runs once, in the frame after or the same frame as scene composition; it moves the
			// camera from the load position to the game position before the subclass initialises.
			sceneCam.transform.localPosition = camPosition;
			sceneCam.transform.localEulerAngles = camRotation;
			gameLogicInitializing();
			gameLogicInitialized = true;
			WbGuiManager.getInstance().setMiniGameGui(gui);
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.MINIGAME);
			gui.idle();
			WbMessageConsole.printMessage("MiniGame Logik Initialisiert", WbMessageType.Info);
			
			WbAudioBgController.getInstance().playMusic(mgBgMusic, 1.0f);
		}
		
		// Running begins only when the GUI manager reports MINIGAME again, which ends the loading
		// screen.
		if (gameLogicInitialized && sceneComposed && WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.MINIGAME) {
			gameState = MgStates.Running;
			guiManagerInitialized = false;
			WbMessageConsole.printMessage("MiniGame Running", WbMessageType.Info);
		}
	}

	/// <summary>
	/// state for running a minigame
	/// </summary>
	private void running () {
		// Does Human lost its lifes (Continue or Exit)
		if (WbInputProvider.currentProvider.getAbortButtonDown() && gui.isGameRunning() && !gamePaused) {
			// The abort button pauses only while the GUI reports the game running and it is not
			// already paused.
			gui.showPauseMenu();
			gameLogicPaused();
			gamePaused = true;
			pauseSounds();
		}
		// While paused, the game logic is not polled; the pause menu either ends the game through
		// Termination or resumes logic and sounds.
		if (gamePaused) {
			if (gui.isPauseMenuExit()) {
				guiManagerInitialized = false;
				gameState = MgStates.Termination;
				stopAllSounds();
				cursor.resetCursor();
			} else
			if (gui.isPauseMenuContinue()) {
				resumeSounds();
				gameLogicContinue();
				gamePaused = false;
				gui.resetPauseMenu();
			}
		} else
			if (!gameLogicRunning()) {
				stopAllSounds();
				if(endParticles != null)
				{
					gameState = MgStates.EndParticle;
					WbMessageConsole.printMessage("MiniGame EndParticle", WbMessageType.Info);
				}else{
					gameState = MgStates.Reporting;
					WbMessageConsole.printMessage("MiniGame Reporting", WbMessageType.Info);
					cursor.resetCursor();
					gui.showResult();
				}
			}
	}
	
	private void endParticle()
	{
		if(!endSoundPlayed)
		{
			// Plays audio controller 2, so minigames that use endParticles need at least three
			// audio controllers.
			playSound(2);
			endSoundPlayed = true;
		}
		
		if(!endEmitting)
		{
			// Attaches the particles to the camera at a fixed local offset and rotation so they
			// appear in front of the view.
			endParticles.transform.parent = sceneCam.transform;
			endParticles.transform.localPosition = new Vector3(5.730381f, 0, 32.49866f);
			endParticles.transform.localEulerAngles = new Vector3(90, 0, 0);
			
			endParticle1.particleEmitter.emit = true;
			endParticle2.particleEmitter.emit = true;
			
			endEmitting = true;
		}
		
		endTime += Time.deltaTime;
		
		// With the default timeToWait of 3, the effect runs for about three seconds before results
		// are shown; all particle flags are reset for a later round.
		if(endTime >= timeToWait)
		{
			if(endParticles != null)
			{
				endParticle1.particleEmitter.emit = false;
				endParticle2.particleEmitter.emit = false;
			}
			endSoundPlayed = false;
			gameState = MgStates.Reporting;
			WbMessageConsole.printMessage("MiniGame Reporting", WbMessageType.Info);
			endTime = 0;
			endEmitting = false;
			cursor.resetCursor();
			gui.showResult();
		}
	}

	/// <summary>
	/// reporting the results of minigame, like increasing attributes by score
	/// </summary>
	private void reporting() {
		// increase Attributes
		if(increaseAttributesDone == false) {
			// Attributes rise only for a positive score, but observers and the highscore are
			// updated for every result, once per round.
			if(mgPoints > 0)
			{
				increaseAttributes();
			}
			increaseAttributesDone = true;
			foreach(WbMgObserver ob in observer)
			{
				ob.minigamePlayed(mgType);
			}
			// highscore handling
			WbGamerProfile.getCurrentProfile().setHighscorePoints(mgType, (int)mgPoints);
		}
		
		// A restart runs across several frames: show the loading screen, reset the logic once the
		// preloader has faded in, then return to Running when the GUI is back in MINIGAME.
		if (gui.isGameRestarted()) {
			if(guiManagerInitialized == false)
			{
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STATIC_LOADING);
				guiManagerInitialized = true;
			}
			
			if ((WbGuiManager.getInstance().getPreloader() != null)
				&& WbGuiManager.getInstance().getPreloader().fadingInComplete())
			{
				gameLogicReset();
				WbGuiManager.getInstance().setMiniGameGui(gui);
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.MINIGAME);
				sceneResetted = true;
			}
			if(sceneResetted && WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.MINIGAME)
			{
				// Clearing this lets the next round report its result again.
				increaseAttributesDone = false;
				gui.resetEndScreen();
				gui.showInGameGui();
				guiManagerInitialized = false;
				sceneResetted = false;
				gameState = MgStates.Running;
			}
		}
		// Exiting from the result screen always goes through Termination to restore the scene.
		if (gui.isGameExit()) {
			gameState = MgStates.Termination;
		}
	}
	
	/// <summary>
	/// termination and restoration of sceneäs and minigame setup
	/// </summary>
	private void termination () {
		if(guiManagerInitialized == false)
		{
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STATIC_LOADING);
			guiManagerInitialized = true;
		}
	
		// Level laden
		if ((!sceneRestored) && WbGuiManager.getInstance().getPreloader() != null
			&& WbGuiManager.getInstance().getPreloader().fadingInComplete()) {
			// Restores the scene once, after the loading screen has faded in, and brings back the
			// pets, the TA, the keeper and the weather sound.
			WbGuiManager.getInstance().getPreloader().setFadeTime(0.5f);
			sceneRestore();
			sceneRestored = true;
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.OFF);
			WbPet.enableAllPets(true);
			WbVet.getInstance().enableTA(true);
			if(WbKeeper.getInstance() != null)
			{
				WbKeeper.getInstance().gameObject.SetActiveRecursively(true);
				Renderer renderer = (Renderer) WbKeeper.getInstance().gameObject.GetComponentInChildren(typeof(Renderer));
				renderer.enabled = true;	
				renderer = null;
			}
			
			WbWeatherSystem.getInstance().continueAtmoSound();
		} 
		
		// Finish, and with it stopAction, waits until the GUI manager reports OFF.
		if (sceneRestored && WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.OFF) {
			gameState = MgStates.Finish;
		}
	}
	
	protected void stopAllSounds()
	{
		foreach(WbAudioController ac in audioController)
		{
			ac.stop();
		}
	}
	
	protected void pauseSounds()
	{
		// Only controllers that are playing are paused, while resumeSounds calls resumePausedClip
		// on every one of them.
		foreach(WbAudioController ac in audioController)
		{
			if(ac.isPlaying())
			{
				ac.pause();
			}
		}
	}
	
	protected void resumeSounds()
	{
		foreach(WbAudioController ac in audioController)
		{
			ac.resumePausedClip();
		}
	}
	
	public void playSound(int index)
	{
		// Does not restart a clip that is already playing; the index must be within
		// audioController.
		if(!audioController[index].isPlaying())
		{
			audioController[index].play();
		}
	}
	
	public void stopSound(int index)
	{
		audioController[index].stop();
	}
	
	public bool isSoundPlaying(int index)
	{
		return audioController[index].isPlaying();
	}
	
	public static Color SetAlphaValue (Color source, float alpha) {
		return new Color(source.r, source.g, source.b, alpha);
	}
	
	public static Color AddAlphaValue (Color source, float alpha) {
		// The sum is not clamped, so alpha 0.8 plus 0.5 gives 1.3.
		return new Color(source.r, source.g, source.b, source.a + alpha);
	}
	
	public static string ConvertTimeToString(int time) {
		string clockString = "";
		if (time > 0) {
			// Integer division gives whole hours; 3725 yields "01:" then 125 seconds remain,
			// giving "01:02:05"; zero or negative input gives "00:00:00".
			clockString = (Mathf.Round(time/3600) > 9 ? Mathf.Round(time/3600)+":" : "0"+Mathf.Round(time/3600)+":");
			time = time%3600;
			clockString += ((time)/ 60 > 9 ? (time)/60+":" : "0"+(time/60)+":");
			clockString += ((time)%60 > 9 ? (time)%60+"" : "0"+(time)%60);
		}
		else {
			clockString = "00:00:00";
		}
		return clockString;
	}
	
	public static void registerMgObserver(WbMgObserver observer)
	{
		// Duplicates are ignored, so each observer is notified at most once per result.
		if(!WbMgMaster.observer.Contains(observer))
		{
			WbMgMaster.observer.Add(observer);
		}
	}
	
	public static void removeMgObserver(WbMgObserver observer)
	{
		WbMgMaster.observer.Remove(observer);
	}
}
