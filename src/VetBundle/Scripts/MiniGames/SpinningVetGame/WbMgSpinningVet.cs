/*
 * Runs a spinning-bike mini game as a per-frame state machine: the vet changes into sport clothes,
 * mounts the bike, waits for the GUI countdown, pedals while the player shakes the controllers,
 * then dismounts, changes back and exits. gameLogicRunning dispatches on mgStates each frame, and
 * each phase method moves mgStates on when its own timer or condition is met. Controller shakes
 * are counted per frame into points, distance and a per-second pulse that sets the pedalling
 * speed. That speed drives both the vet's spinning animation and a separate pedal object.
 * sceneSetup must run before gameLogicInitializing, because the latter uses the pedal object that
 * sceneSetup looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgSpinningVet : WbMgVetMaster
{
	/// <summary>
	/// Phases run in the order ChangeToSport, VetStepIn, Countdown, Spinning, VetStepOut,
	/// ChangeToDay, Exit, with each handler setting the next one.
	/// </summary>
	private enum WbMgSpinningVetStates {VetStepIn ,Countdown, Spinning, VetStepOut, VetSlowDown, Exit, ChangeToSport, ChangeToDay};
	private bool rotatePedal = false;	
	private float speedFactor;
	/// <summary>
	/// Phase timer shared by the dress-change and step-in/out phases. It advances 25 units per
	/// second, and each phase resets it to 0 when it hands over.
	/// </summary>
	private float waitTime = 0.0f;
	private bool nunchuk = false;
    private bool wiimote = false;
    /// <summary>
    /// Consecutive counted frames for each controller. A counted frame on one controller resets the
    /// other's count, so one controller alone scores at most errorCount frames in a row.
    /// </summary>
    private int wiimoteCnt = 0;
    private int nunchukCnt = 0;
	private int pulse = 0;
	/// <summary>
	/// Accumulates seconds. When it passes 1 it is reset, and the pulse count for that second is
	/// turned into a target speed.
	/// </summary>
	private float pulseTime = 0.0f;
	/// <summary>
	/// Velocity state that Mathf.SmoothDamp carries between frames while easing speedFactor.
	/// </summary>
	private float velSpeed = 0.0f;
	private float targetSpeedFactor;
	private string petStringTime;
	/// <summary>
	/// Remaining play time in seconds. It only counts down during the Spinning phase and is shown
	/// multiplied by 60.
	/// </summary>
	public float petTime = 30.0f;
    private float limNunchuk = 2.0f;
    private float limWiimote = 3.0f;
    /// <summary>
    /// Maximum number of consecutive frames one controller can count before the other controller
    /// has to cross its own threshold.
    /// </summary>
    public int errorCount = 2;

	private bool isRunning = true;

    private WbMgSpinningVetStates mgStates;
	private bool changedClothes = false;
	private bool isCountdownStarted = false;	
	public GameObject animatedPedals;
	private GameObject pedalen;
	private AnimationState pedaleAniState;
	private int spinningDistance;
	private bool animationplayed;
	private bool spinningSound;
	

    /**---override from WbMgMaster------------------------------------------------------*/
    protected override void sceneSetup () {
		base.sceneSetup();

		WbCursor.getInstance().disableCursor(true);
		currentVet.enableTA(true);
		currentVet.transform.localPosition = destGamePosition;
		currentVet.transform.localEulerAngles = destGameRotation;
		currentVet.transform.localScale = new Vector3(1,1,1);

		currentVet.animation["spinning"].wrapMode = WrapMode.Loop;
		currentVet.animation["spinningbike_in"].wrapMode = WrapMode.Once;
		currentVet.animation["spinningbike_out"].wrapMode = WrapMode.Once;		
		currentVet.animation["spinning"].speed = speedFactor;
		
		// The static pedal object is hidden while the animated pedals are shown; sceneRestore
		// swaps them back.
		pedalen = GameObject.Find("ter_spinbike_a_pedals_s");
		pedalen.SetActiveRecursively (false);
		animatedPedals.SetActiveRecursively (true);

		animatedPedals.animation["rotate"].speed = speedFactor;
		animatedPedals.animation["rotate"].wrapMode = WrapMode.Loop;
		// Cached so changeAndRotateSpeed can match the pedal animation's phase to the vet's legs.
		pedaleAniState =  animatedPedals.animation["rotate"];	
	}
	
    /**---override from WbMgMaster------------------------------------------------------*/
    protected override void gameLogicInitializing () {
        mgStates = WbMgSpinningVetStates.ChangeToSport;        
        speedFactor = 1.0f;
		targetSpeedFactor = 1.0f;
		rotatePedal = false;

		currentVet.animation["spinning"].speed = speedFactor;
		animatedPedals.animation["rotate"].speed = speedFactor;
		// pedalen is the object found in sceneSetup, so this throws if sceneSetup has not run
		// first.
		pedalen.transform.localEulerAngles = new Vector3(0,0,0);

		nunchuk = false;
		wiimote = false;

		changedClothes = false;
		pulseTime = 0.0f;

		wiimoteCnt = 0;
		nunchukCnt = 0;
		pulse = 0;
		
		spinningDistance = 0;
		((WbMgSpinningVetGui)gui).setSpinningDistance(spinningDistance);
	    // The seconds are scaled by 60 before conversion, so the starting value of 30 passes 1800
	    // to ConvertTimeToString.
	    petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime*60.0f));        
        gui.setTime(petStringTime);     
	}

    /**---override from WbMgMaster------------------------------------------------------*/
    protected override void gameLogicReset () {
		// Reset always restores 30 seconds, whatever value petTime was given in the inspector.
		petTime = 30.0f;
        gameLogicInitializing ();
		WbCursor.getInstance().disableCursor(true);
		gui.resetGuiFading ();
		isCountdownStarted = false;
		gui.resetCountdown ();
		mgPoints = 0;
		isRunning = true;
		gui.setPoints((int)mgPoints);
    }

    /**---override from WbMgMaster------------------------------------------------------*/
    protected override void gameLogicPaused () {
		// Freezes every vet clip and the pedals by setting their speed to 0 instead of stopping
		// them, so gameLogicContinue can resume from the same frame.
		foreach (AnimationState anim in currentVet.animation) {
			anim.speed = 0;		
		}
		animatedPedals.animation ["rotate"].speed = 0;
		WbCursor.getInstance().showCursor (true);
    }

    /**---override from WbMgMaster------------------------------------------------------*/
    protected override void gameLogicContinue () {
		foreach (AnimationState anim in currentVet.animation) {
			anim.speed = 1;		
		}
		// The loop above sets every clip to speed 1. The spinning and pedal clips are set back to
		// the current pedalling speed so they don't jump to normal speed.
		currentVet.animation ["spinning"].speed = speedFactor;
		animatedPedals.animation["rotate"].speed = speedFactor;
		WbCursor.getInstance().showCursor (false);
    }
    
    /**---override from WbMgMaster------------------------------------------------------*/
    protected override bool gameLogicRunning () {
        switch (mgStates) {
            case WbMgSpinningVetStates.ChangeToSport: changeSportDress(); return true;
            case WbMgSpinningVetStates.Countdown: countdown(); return true;
            case WbMgSpinningVetStates.VetStepIn: vetStepIn(); return true;      
            // Only the Spinning phase breaks out of the switch, so the countdown, time-out check
            // and GUI update below run only while pedalling.
            case WbMgSpinningVetStates.Spinning: spinning(); changeAndRotateSpeed(); break;   
            case WbMgSpinningVetStates.VetStepOut:  vetStepOut(); return true;    
            case WbMgSpinningVetStates.ChangeToDay: changeAllDayDress(); return true;
           	case WbMgSpinningVetStates.Exit: exitMg(); return false;
        }		
        // When time runs out the game moves to dismounting, plays sound 5, stops sound 4 (started
        // when the vet mounts) and clamps the time to 0 for display.
        if (petTime < 0) {    //zeit ueber
            WbMessageConsole.printMessage("MG-Spinning Zeit abgelaufen.", WbMessageType.Info);
            mgStates = WbMgSpinningVetStates.VetStepOut;
            
						playSound(5);
				stopSound(4);
						
            petTime = 0.0f;
        }
        else {
            petTime -= Time.deltaTime;
        }
        
        petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime*60.0f));
		((WbMgSpinningVetGui)gui).setSpinningDistance(spinningDistance);   
        gui.setTime(petStringTime);
        gui.setPoints((int)mgPoints);      
		// Stays true until exitMg clears it, and the Exit case returns false directly.
		return isRunning;
    }
    
    /**---override from WbMgMaster------------------------------------------------------*/
    protected override void sceneRestore () {
        WbMessageConsole.printMessage("MiniGame sceneRestore()",WbMessageType.Info);
        
        //Zerstoren der MG-Prefabs
        foreach (KeyValuePair<string,GameObject> component in mgPrefabComponent) {         
                WbMessageConsole.printMessage("GameObject ( " + component.Value.name + " ) wird zerstoert.",WbMessageType.Info);
                // Destroyed while enumerating. The dictionary is only cleared after the loop,
                // because changing it during enumeration would throw.
                Object.Destroy (component.Value);              
        }               
        currentVet.changeDressToAllday(false);
        mgPrefabComponent.Clear();		
		
		pedalen.SetActiveRecursively(true);
		animatedPedals.SetActiveRecursively(false);
		
        base.sceneRestore();
    }
	
	/**-neue funktionen-----------------------------------------------------*/
	private void exitMg(){
		// Re-enables the cursor and makes the next call return false through isRunning.
		cursor.disableCursor(false);
		cursor.resetCursor();
		isRunning = false;
	}
    
   private void changeSportDress (){
	        //animation
	        currentVet.animation.CrossFade("change_clothes");
		   		if(!spinningSound){
					playSound(6);
					spinningSound = true ;
					}
	        //time
	        waitTime += Time.deltaTime*25;
	        if (waitTime > 25 && !changedClothes) {
	            currentVet.changeDressToSport ();
				changedClothes = true;            
	        }
	        if(waitTime > 48) {
	            waitTime = 0.0f;   
				changedClothes = false;                   
	            currentVet.animation.CrossFade("idle02");
				playSound(3);
	            mgStates = WbMgSpinningVetStates.VetStepIn;	       
	            spinningSound = false ;               
	        }
    }

    private void vetStepIn (){
        //animation
        currentVet.animation.CrossFade("spinningbike_in");

        //zeit
        waitTime += Time.deltaTime*25;
        // 85 units at 25 per second is about 3.4 seconds of mount animation before sound 4 starts
        // and the countdown begins.
        if(waitTime > 85)  {
			//sound
			playSound(4);
				
			//naechster schritt
            waitTime = 0.0f;
			rotatePedal = true;
            mgStates = WbMgSpinningVetStates.Countdown;
        }
    }
    
    private void vetStepOut (){
	    //stop pedal ani
	    if (rotatePedal) {
	    	rotatePedal = false;
	    	animatedPedals.animation.Stop("rotate");
	    }
		
		//play step out ani
	    if (! animationplayed) {
				// The animationplayed flag starts the cross-fade once. It is cleared again when
				// the phase ends, so a later round can replay it.
				currentVet.animation.CrossFade("spinningbike_out");
				animationplayed = true;
		}	
			
		//zeit
		waitTime += Time.deltaTime*25;
		if(waitTime > 85)  {
			//naechster schritt
	        waitTime = 0.0f;
			currentVet.animation.CrossFade("idle02");
	        mgStates = WbMgSpinningVetStates.ChangeToDay;
			animationplayed=false;
		}   
    }

    private void changeAndRotateSpeed () {
		// Called every Spinning frame after spinning() has updated speedFactor, so the vet and
		// pedal clip speeds follow the smoothed value continuously.
		animatedPedals.animation["rotate"].speed = speedFactor;
		currentVet.animation["spinning"].speed = speedFactor;
        animatedPedals.animation.CrossFade("rotate");
		currentVet.animation.CrossFade("spinning");
		// Copies the vet's loop position onto the pedal clip so the pedals stay in phase with the
		// legs at any speed.
		pedaleAniState.normalizedTime = currentVet.animation["spinning"].normalizedTime ;
    }

    private void changeAllDayDress() {
	        //animation
			if(!animationplayed){
	        	currentVet.animation.CrossFade("change_clothes");
				animationplayed = true;
			}
			if(!spinningSound){
				playSound(6);
				spinningSound = true ;
				}
	        //time
	        waitTime += Time.deltaTime*25;
	        if (waitTime > 25 && !changedClothes) {
	            currentVet.changeDressToAllday(false);
				changedClothes = true;            
	        }

	        if(waitTime > 48) {
	            waitTime = 0.0f;
				changedClothes = false;
	            currentVet.animation.CrossFade("idle02");
	            mgStates = WbMgSpinningVetStates.Exit;
				animationplayed = false;
				spinningSound = false ;
	        }      
    }

    private void countdown () {
        // The GUI countdown is started only once. isCountdownStarted is cleared only by
        // gameLogicReset.
        if (!isCountdownStarted) {
            isCountdownStarted = true;
            gui.countdownStart ();
        }
        // The phase waits until the GUI reports the game as running, then clears the countdown
        // display and starts pedalling.
        if (gui.isGameRunning ()) {
            gui.resetCountdown ();
            mgStates = WbMgSpinningVetStates.Spinning;
        }
    }
	
	private void spinning(){
  	    float nunchukValue = WbInputProvider.currentProvider.getNunchukAcceleration().magnitude;
		float controllerValue = WbInputProvider.currentProvider.getControllerAcclearation().magnitude;

        // A frame counts if either acceleration magnitude exceeds its threshold (2 for the
        // nunchuk, 3 for the remote) and that controller hasn't used up its errorCount run. The
        // nunchuk is checked first. Example: after two nunchuk frames in a row, nunchuk shakes no
        // longer count until a remote shake above 3 resets nunchukCnt.
        if(nunchukValue > limNunchuk && nunchukCnt < errorCount) {
            nunchuk = true;
            nunchukCnt++;
            wiimoteCnt = 0;
            wiimote = false;          
        }
        else if(controllerValue > limWiimote && wiimoteCnt < errorCount) {
            wiimote = true;
            wiimoteCnt++;
            nunchukCnt = 0;
            nunchuk = false;            
        }
        else {
            wiimote = false;
            nunchuk = false;         
        }
        
        // Each counted frame adds 8 points, 1 m of distance and one pulse.
        if (nunchuk || wiimote) {
            mgPoints += 8;	
			spinningDistance ++;
            pulse++;            
        }
        
        pulseTime += Time.deltaTime;   

        // Once a second the pulse count picks the target speed: below 5 gives 0.6, below 10 gives
        // 1.0, below 15 gives 1.5, below 20 gives 2.0, below 30 gives 3.0, otherwise 5.0. For
        // example, 12 counted frames in that second give 1.5.
        if (pulseTime > 1.0f) { //jede Sekunde wird geprueft...
            pulseTime = 0.0f;
            if (pulse < 5) {   
                targetSpeedFactor = 0.6f;
            }
            else if (pulse < 10) {
                targetSpeedFactor = 1.0f;
            }
            else if (pulse < 15) {
                targetSpeedFactor = 1.5f;
            }
            else if (pulse < 20) {
                targetSpeedFactor = 2.0f;
            }
            else if (pulse < 30) {
                targetSpeedFactor = 3.0f;
            }	
            else if (pulse >= 30) {
                targetSpeedFactor = 5.0f;
            }            
            pulse = 0;
        }
        // Eases speedFactor toward the target with a 0.5 second smoothing time, so speed changes
        // ramp instead of jumping.
        speedFactor = Mathf.SmoothDamp(speedFactor, targetSpeedFactor, ref velSpeed, 0.5f);
	}
}
