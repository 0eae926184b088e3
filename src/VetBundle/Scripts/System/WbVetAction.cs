/*
 * Base for scripted vet actions. It adds extra animation clips to the vet and suspends normal game
 * logic, random gameplay, the GUI and ambient sound while the action runs. It then calls the
 * subclass's executeVetAction each frame until the subclass sets ending. From then on, each frame
 * runs a fade to black, resets the vet and camera, fades back in and stops the action.
 * onActionStop notifies all registered observers and restores the game-logic and random-gameplay
 * settings saved at start.
 */
using UnityEngine;

public abstract class WbVetAction : WbAction {   
    public int actionLengthInHours = 3;
    public AnimationClip[] additionalClips;
    public string idleAnimationName = "idle02";
    public string vetActionBgMusic;

    /// <summary>
    /// Snapshots taken in onActionStart so onActionStop can put the game logic and random gameplay
    /// back the way they were.
    /// </summary>
    private bool isGameLogicRunning = true;
    private bool isRandomGamePlayRunning = true;
    
    protected string currentAnimation = "";
    
    protected bool ending;
    private bool sceneRestoreFinished;

    //Fade Variables
    private bool fadeIn = true;
    private Texture2D blackTexture;
    private float alpha = 0.0f;
    /// <summary>
    /// Separate SmoothDamp velocities for the fade out and the fade in, so the second fade starts
    /// from zero velocity.
    /// </summary>
    private float alphaVelocity1;
    private float alphaVelocity2;
    
	public WbVetActionType vetActionType;

	public abstract void onVetActionStart();
	public abstract void onVetActionStop();
	public abstract void executeVetAction();

	/// <summary>
	/// Static, so observers registered here are notified by every vet action of every subclass.
	/// </summary>
	private static System.Collections.Generic.List<WbVetActionObserver> observer = new System.Collections.Generic.List<WbVetActionObserver>();

    public override void onActionStart() {
        WbGuiManager.getInstance().hideLoadingLogo();
        WbCursor.getInstance().showCursor(false);
        currentAnimation = idleAnimationName;
        //clips hinzufuegen
        foreach (AnimationClip clip in additionalClips) {            
            WbVet.getInstance().animation.AddClip(clip,clip.name);
            // Each extra clip is added under its own name on layer 0. Subclasses then refer to the
            // clips by index in additionalClips.
            WbVet.getInstance().animation[clip.name].layer = 0;
        }             
        isGameLogicRunning = WbGameLogicManager.getInstance().isGameLogicRunning();
        isRandomGamePlayRunning = WbGameLogicManager.getInstance().getRandomGamePlay();
        WbGameLogicManager.getInstance().stopGameLogic();
        WbGameLogicManager.getInstance().setRandomGamePlay(false);
        WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.OFF);

		onVetActionStart();
        WbAudioBgController.getInstance().playMusic(vetActionBgMusic,3.0f);
		WbWeatherSystem.getInstance().prohibitAtmoSound();
        
		//Fade
		if (blackTexture == null) {
            blackTexture = WbGameLogicManager.getInstance().blackTexture;
		}
	}

    public override void onActionStop() {
        WbCursor.getInstance().showCursor(true);
		// Observers are told which action type finished before the subclass's own stop logic runs.
		foreach (WbVetActionObserver actionObserver in observer) { actionObserver.actionPlayed(vetActionType); }

		onVetActionStop();
        // Game logic is restarted or kept stopped to match the state saved in onActionStart.
        if (isGameLogicRunning) { WbGameLogicManager.getInstance().startGameLogic(); }  
        else { WbGameLogicManager.getInstance().stopGameLogic(); }    
        WbGameLogicManager.getInstance().setRandomGamePlay(isRandomGamePlayRunning);      
        WbWeatherSystem.getInstance().continueAtmoSound();
    }
    
    protected void sceneRestore () {
        if (sceneRestoreFinished) { return; }
        
        // Phase one eases alpha toward 1 with a 0.25 second smoothing time until the screen is
        // practically black (above 0.99).
        if (fadeIn && alpha < 0.99f) {
            alpha = Mathf.SmoothDamp(alpha, 1.0f, ref alphaVelocity1, 0.25f);
        } 
        
        // While the screen is black, the extra clips are removed, idle is played and the camera is
        // placed. The target is set 150 units above the vet, and the main camera is set back along
        // the target's forward axis by the target's distance, looking at the target.
        if (alpha > 0.99f && fadeIn) {
			//animations entfernen
			WbVet.getInstance().animation.Stop();
			foreach (AnimationClip clip in additionalClips) {
                WbVet.getInstance().animation.RemoveClip(clip.name);
            }	
            //idle spielen
			WbVet.getInstance().animation.Play(idleAnimationName);
            //kamera stellen
            WbCamTarget.getInstance().transform.position = WbVet.getInstance().transform.position + new Vector3(0,150,0);
            WbCamMain.getInstance().transform.position = WbCamTarget.getInstance().transform.position + (-WbCamTarget.getInstance().transform.forward.normalized * WbCamTarget.getInstance().getDistance());
            WbCamMain.getInstance().transform.LookAt (WbCamTarget.getInstance().transform.position);
            WbCamMain.getInstance().setCamLogic(new WbCamGameLogic());

            fadeIn = false;
        }
        
        if (!fadeIn && alpha > 0.01f) {
            alpha = Mathf.SmoothDamp(alpha, 0.0f, ref alphaVelocity2, 0.25f);
        }     
        WbCamMain.getInstance().showTexture(blackTexture,alpha);
        
        // Once the fade-in is nearly finished, the overlay is removed, the game menu is shown and
        // the action is stopped. sceneRestoreFinished makes later calls return at once.
        if (!fadeIn && alpha < 0.01f) {
            WbCamMain.getInstance().showTexture(null,0);
           	WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
            stopAction();    
            sceneRestoreFinished = true; 
        }
    }

    public override void executeAction () {   
        // executeVetAction runs until a subclass sets ending. From then on, every frame drives
        // sceneRestore.
        if (!ending) { executeVetAction(); } else { sceneRestore(); } 
    }
    
    //wird zur zeit noch nicht verwendet
    public override void onActionPause() { }
    public override void onActionResume() { }

	public static void registerVetActionObserver(WbVetActionObserver observer) {
		// Registering the same observer twice has no effect. Remove does nothing for an observer
		// that isn't registered.
		if (!WbVetAction.observer.Contains(observer)) {
			WbVetAction.observer.Add(observer);
		}
	}
	
	public static void removeVetActionObserver(WbVetActionObserver observer) {
		WbVetAction.observer.Remove(observer);
	}
}
