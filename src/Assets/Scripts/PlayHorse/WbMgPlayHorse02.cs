/*
 * Runs a gesture minigame in which the player repeats a random sequence of horse actions with a
 * motion controller and nunchuk. gameLogicRunning is called each frame and waits for the GUI
 * countdown. It then drives a state machine: Checking records sensor samples while the fire button
 * is held and, on release, tests them against the expected action. A match plays the matching
 * animation and awards points; a miss plays the wrong animation and counts an error. Finishing a
 * whole sequence pays a bonus and builds a new sequence one action longer. The round ends when the
 * timer drops below zero or after three wrong actions, and gameLogicReset restores the counters
 * and returns to the countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbMgPlayHorse02 : WbMgPetMaster {
	#region Timmer, Statemachine-Variablen
	private enum States {
		Countdown,
		Showing,
		Checking,
		SequenceIncorrect,
		SequenceCorrect,
		RightAnimationPlaying,
		WrongAnimationPlaying,
		Pirouette,
		Piaffe,
        Particle
	}

	/// <summary>
	/// Current step of the per-frame state machine. Countdown blocks all game logic until the GUI
	/// countdown ends.
	/// </summary>
	private States state;
	/// <summary>
	/// Index of the next expected action in actionSequence. It is reset to 0 for each new sequence
	/// and advanced only by rightAction.
	/// </summary>
	private int checkPointCount;
	/// <summary>
	/// Counts misses across the whole round, not per sequence; reaching 3 ends the game.
	/// </summary>
	private int wrongActions;
	/// <summary>
	/// Action codes 1 to 5; checking shows which gesture test each code selects.
	/// </summary>
	private List<int> actionSequence = new List<int>();
	private List<int> actionSequenceCopy = new List<int>();
	/// <summary>
	/// Set when the fire button is released. The evaluation it triggers moves the state out of
	/// Checking, so a gesture is judged once, and rightAction or wrongAction clears the flag again.
	/// </summary>
	private bool isChecking;
	private string playStringTime;
	private bool isTimeOn;
	/// <summary>
	/// Sample buffers, each filled with one entry per frame while the button is held, so they
	/// always have the same length. rear_up and compliment rely on this when they index the nunchuk
	/// list with the controller list's count.
	/// </summary>
	private List<Vector3> acceleration = new List<Vector3>();
	private List<Vector3> nunchukAcceleration = new List<Vector3>();
	private List<Vector3> vertOrient = new List<Vector3>();
	private bool isRunning = true;
	private float particleTime;
	private int randomAction;
    /// <summary>
    /// animTime is the length of the current right animation or movement, and time counts up
    /// against it. idle true means rightAction or wrongAction may run.
    /// </summary>
    private float animTime;
    private float time;
    private bool idle = true;
    private bool particles;
    private bool wrongParticles;
    private bool isCountdownStarted;
    #endregion

    #region Zeitkonstanten for Bewegungen
    private float timeToMakePirouette = 5; // Dauer der Pirouette in Sekunden
    private float timeToMakePiaffe = 2; // Dauer der Piaffe in Sekunden
    #endregion
    
    #region Prefab Components
    public float playTime;
    public GameObject foalBg;
    public GameObject particle;
    public GameObject wrongParticle;
    /// <summary>
    /// Ensures the switch from Countdown to Checking happens once per countdown.
    /// </summary>
    private bool stateInitialized = false;
	#endregion
	
	protected override void gameLogicReset () {
        gui.resetGuiFading();
        // Round length. playTime is reduced by Time.deltaTime each frame, so this gives 45 seconds
        // of play, not counting right animations and movements.
        playTime = 45;
		checkPointCount = 0;
		wrongActions = 0;
		isChecking = false;
		isRunning = true;
		isTimeOn = false;
		particleTime = 0;
        animTime = 0;
        time = 0;
        particles = false;
        idle = true;
		
		mgPoints = 0;
		gui.setPoints ((int)mgPoints);
		
		// SequenceCopy clearen.
		actionSequenceCopy.Clear ();	
		
		selectedAnimal.transform.localPosition = destGamePosition;
		
		selectedAnimal.transform.localEulerAngles = destGameRotation;
		
		
		selectedAnimal.transform.localScale = new Vector3 (1, 1, 1);
		
        ((WbMgPlayHorse02Gui)gui).reset ();
		
		// Zurruecksetzen des Minigames
		gameLogicInitializing ();
        // Clearing this makes the next gameLogicRunning call start the GUI countdown again.
        isCountdownStarted = false;
	}
	
	protected override void sceneSetup() {
		base.sceneSetup ();
		cursor.showCursor (false);
		// All clips go on layer 1. play_trab loops so it lasts for the whole piaffe or pirouette
		// time; the others play once, and checking uses their length as the animation time.
		selectedAnimal.animation ["play_trab"].wrapMode = WrapMode.Loop;
		selectedAnimal.animation ["play_trab"].layer = 1;
		selectedAnimal.animation ["play_trab"].speed = 0.8f;
		
		selectedAnimal.animation ["hubby"].wrapMode = WrapMode.Once;
		selectedAnimal.animation ["hubby"].layer = 1;
		
		selectedAnimal.animation ["compliment"].wrapMode = WrapMode.Once;
		selectedAnimal.animation ["compliment"].layer = 1;

		selectedAnimal.animation ["spanishsalute"].wrapMode = WrapMode.Once;
        selectedAnimal.animation ["spanishsalute"].layer = 1;

        selectedAnimal.animation ["false"].wrapMode = WrapMode.Once;
        selectedAnimal.animation ["false"].layer = 1;

        foalBg.name = "Mg_PlayHorse02_Background";

        // Setze Partikel - Boden
        particle.transform.position = selectedAnimal.transform.position + new Vector3(0, 65f, 0);
        particle.transform.eulerAngles = new Vector3(0, 130, 0);
        particle.name = "Mg_PlayHorse02_Particles";
        wrongParticle.name = "Mg_PlayHorse02_WrongParticles";
    }
	
	#region Game-Logic & Game-Functions
	
	#region Init
	protected override void gameLogicInitializing() {
		// Every round starts with a one-action sequence, and sequenceCorrect grows it by one each
		// time.
		createSequence (1);
		state = States.Countdown;
        gui.setTime(WbMgMaster.ConvertTimeToString((int)(playTime * 60)));
        WbMessageConsole.printMessage("MG-Spielen wechselt in Status Countdown.", WbMessageType.Info);
	}
	#endregion
	
	#region Runnning	
	protected override bool gameLogicRunning() {
        // On the first frame after a reset, starts the GUI countdown and arms the one-time switch
        // to Checking.
        if (!isCountdownStarted)
        {
            isCountdownStarted = true;
            gui.countdownStart();
            stateInitialized = false;
        }

        // Once the GUI reports the game running, leaves Countdown exactly once.
        if (gui.isGameRunning() && !stateInitialized) {
            gui.resetCountdown();
            state = States.Checking;

            stateInitialized = true;
        }

        // While counting down nothing else runs, so the timer, particles and loss check are
        // frozen.
        if (state == States.Countdown) { return true; }

		if (!isTimeOn) { isTimeOn = true; }
		
		// SequenceIncorrect and Particle have no case and do nothing here.
		switch (state) {
        // Checking(erzeugen der Sequenz und checken ob sie gemacht wird), SeqInc, SeqCor, RightComing, WrongComing, Pirouette, Piaffe, Particle
			case States.Checking:
				checking ();
				break;
			case States.SequenceCorrect:
				sequenceCorrect ();
				break;
			case States.RightAnimationPlaying:
                // idle turns true when the animation timer below passes animTime, so the points
                // are granted once the clip has finished.
                if (idle) { rightAction(); }
				break;
			case States.WrongAnimationPlaying:
                // The wrong path never clears idle, so wrongAction runs on the next frame while
                // the false animation is still playing.
                if (idle) { wrongAction(); }
				break;
			case States.Pirouette:
				pirouetteMove();
				break;
			case States.Piaffe:
				piaffeMove();
				break;
		}
		
        #region Particle
		// Both effects share particleTime. Each stops once the shared timer reaches 2 seconds, and
		// either one stopping zeroes it.
		if (particles || wrongParticles) {
            particleTime += Time.deltaTime;

            if (particles)
            {
                if (particleTime < 2d)
                {
                    particle.particleEmitter.emit = true; // Emitt eine Weile die karotte-Faehnchen
                    // While emitting, the emitter follows the horse 200 units above it.
                    particle.transform.position = selectedAnimal.transform.position + new Vector3(0f, 200f, 0f);
                }
                else
                {
                    particle.particleEmitter.emit = false;
                    particles = false;
                    particleTime = 0;
                }
            }

            if (wrongParticles)
            {
                if (particleTime < 2d)
                {
                    wrongParticle.particleEmitter.emit = true; // Emitt eine Weile die karotte-Faehnchen
                    wrongParticle.transform.position = selectedAnimal.transform.position + new Vector3(50f, 200f, 0f);
                }
                else
                {
                    wrongParticle.particleEmitter.emit = false;
                    wrongParticles = false;
                    particleTime = 0;
                }
            }
        }
		#endregion

        // The play timer pauses during right animations, piaffe and pirouette, but keeps running
        // during the wrong animation.
        if ((state != States.RightAnimationPlaying) && (state !=  States.Pirouette) && (state != States.Piaffe)) {
            playTime -= Time.deltaTime;  // minus 1 pro sec., Timer Runter
        } else {

            #region Timer Animation beobachten
            // Bei Animations
            time += Time.deltaTime;

            // Only right animations end here. Piaffe and pirouette finish in piaffeMove and
            // pirouetteMove, which compare the same time value.
            if (state != States.Pirouette && state != States.Piaffe && time > animTime) { // dies Fuer right/Wrong-Animationen
                idle = true;
                time = 0;
            }
            #endregion
        }
		playStringTime = WbMgMaster.ConvertTimeToString ((int)(playTime * 60));
        
        gui.setTime(playStringTime);

        // On loss, returning false ends the running phase, and both particle systems are stopped.
        if (playTime < 0 || wrongActions == 3) { // NullTimer oder 3 Falsche Aktionen = Verlonen
			isRunning = false;
			isTimeOn = false;
            WbMessageConsole.printMessage("MG-Spielen verloren.", WbMessageType.Info);

            // Falls Particle gerendert wird, beende es, weil sonnst verbleiben alte particle noch auf dem Bildschirm
            wrongParticle.particleEmitter.emit = false;
            wrongParticles = false;
            particle.particleEmitter.emit = false;
            particles = false;
		}
		
		return isRunning;
	}
	#endregion
	
	#region Paused
	protected override void gameLogicPaused() {
		// Freezes every clip by zeroing its speed; gameLogicContinue sets each one back to 1.
		foreach(AnimationState anim in selectedAnimal.animation){
			anim.speed = 0f;
		}	
		
		cursor.showCursor (true);
	}
	#endregion
	
	#region Continue
	protected override void gameLogicContinue() {
		foreach(AnimationState anim in selectedAnimal.animation){
            anim.speed = 1f;
		}	
		
		cursor.showCursor (false);
	}	
	#endregion
	#endregion


    #region GameFunctions
    private void createSequence (int countObjects) {
        
		// The sequence is rebuilt from scratch each time, so a longer sequence does not extend the
		// previous one.
		actionSequence.Clear();
		
		if (countObjects < 1) {
            WbMessageConsole.printMessage( "Anzahl fuer Sequenz Ung??ltig => Default = 1",WbMessageType.Warning );
			countObjects = 1;
		}
		while (actionSequence.Count < countObjects) {
			// Unity's integer Random.Range excludes the upper bound, so the codes are 1 to 5, one
			// for each gesture test in checking.
			randomAction = Random.Range (1, 6);    //5 Actions zufaellig erzeugen
			actionSequence.Add (randomAction);		
		}
		
        gui.setPoints((int)mgPoints);

		// Fills actionSequenceCopy, the list handed to the GUI, from actionSequence.
		copyActionList ();
        ((WbMgPlayHorse02Gui)gui).setActionList(actionSequenceCopy);
        WbMessageConsole.printMessage( "Sequenz Erzeugt", WbMessageType.Info );
    }


	private void checking() {
		// Pressing the button starts a fresh recording, holding it adds one sample per frame, and
		// releasing it triggers evaluation. A gesture is judged only on the samples between press
		// and release.
		if (WbInputProvider.currentProvider.getFireButtonDown()) {
			isChecking = false;
			acceleration.Clear();
            vertOrient.Clear();
            nunchukAcceleration.Clear();
        } else if (WbInputProvider.currentProvider.getFireButton ()) {
            nunchukAcceleration.Add(WbInputProvider.currentProvider.getNunchukAcceleration());
			acceleration.Add (WbInputProvider.currentProvider.getControllerAcclearation ());
			vertOrient.Add (WbInputProvider.currentProvider.getControllerVerticalOrientation ());
		} else if (WbInputProvider.currentProvider.getFireButtonUp()) {
			isChecking = true;
		}
		
		if (isChecking) {
			// The expected action at checkPointCount picks the test. A pass switches to that
			// action's success state; any failure plays sound 3 and the false animation, then goes
			// to WrongAnimationPlaying.
			switch (actionSequence[checkPointCount]) {
				case 1:
					if (rear_up()) {
                        idle = false;
                        // animTime takes the clip length, so RightAnimationPlaying waits for the
                        // whole clip before rightAction runs.
                        animTime = selectedAnimal.animation["hubby"].length;
						playSound (5);
						
						selectedAnimal.animation.CrossFade ("hubby", 0.3f);
						state = States.RightAnimationPlaying;
					} else {
						playSound (3);
                        selectedAnimal.animation.CrossFade("false", 0.3f);
						state = States.WrongAnimationPlaying;
                        wrongParticles = true;
					}
					break;

				case 2:
					if (compliment()) {
                        idle = false;
                        animTime = selectedAnimal.animation["compliment"].length;
						playSound (6);

						selectedAnimal.animation.CrossFade ("compliment", 0.3f);
						state = States.RightAnimationPlaying;
					} else {
						playSound (3);
                        selectedAnimal.animation.CrossFade("false", 0.3f);
						state = States.WrongAnimationPlaying;
                        wrongParticles = true;
					}
					break;

				case 3:
					if (piaffe()) {
                        idle = false;
                        // Piaffe and pirouette use fixed durations with the looping trot clip
                        // instead of a clip length; piaffeMove and pirouetteMove end them.
                        animTime = timeToMakePiaffe;
                        
                        playSound (4);

						selectedAnimal.animation.CrossFade ("play_trab", 0.3f);
						state = States.Piaffe;
					} else {
						playSound (3);
                        selectedAnimal.animation.CrossFade("false", 0.3f);
						state = States.WrongAnimationPlaying;
                        wrongParticles = true;
					}
					break;

				case 4:
					if (pirouette()) {
                        idle = false;
                        animTime = timeToMakePirouette; // 5 sec

                        playSound (4);

						selectedAnimal.animation.CrossFade ("play_trab", 0.3f);
						state = States.Pirouette;
					} else {
						playSound (3);
                        selectedAnimal.animation.CrossFade("false", 0.3f);
						state = States.WrongAnimationPlaying;
                        wrongParticles = true;
					}
					break;

				case 5:
					if (spanish()) {
                        idle = false;
                        playSound(7);

                        animTime = selectedAnimal.animation["spanishsalute"].length;
						selectedAnimal.animation.CrossFade ("spanishsalute", 0.3f);
						state = States.RightAnimationPlaying;
					} else {
						playSound (3);
                        selectedAnimal.animation.CrossFade("false", 0.3f);
						state = States.WrongAnimationPlaying;
                        wrongParticles = true;
					}
					break;
			}           
		}
	}


	/// <summary>
	/// Awards 55 points for one correct action and moves to the next. After the last action, the
	/// state waits in SequenceCorrect for the bonus.
	/// </summary>
	private void rightAction() {
		isChecking = false;
        playSound(8);

        mgPoints += 55f;
        gui.addArcardePoint(55, new Vector2(Screen.width / 2f, 250.0f));
        ((WbMgPlayHorse02Gui)gui).actionCorrect();
        gui.setPoints((int)mgPoints);
		
		checkPointCount ++;
		// Example: in a 3-action sequence, the third success makes checkPointCount 3 and ends the
		// sequence.
		if (checkPointCount == actionSequence.Count) {
			state = States.SequenceCorrect;
			
            WbMessageConsole.printMessage("MG-Spielen wechselt in Status Sequenz Korrekt.", WbMessageType.Info);
		} else
            // Falls sequenz nicht zu Ende, warte Checking
            state = States.Checking;
	}
	
	private void wrongAction() {
        WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.StandartRumble);
		
		isChecking = false;
		// checkPointCount is unchanged, so the player must retry the same action.
		wrongActions ++;
		
        state = States.Checking;
	}
	
	public void sequenceCorrect() {
        // Waits frame by frame until the GUI reports it can take a new list, then pays the
        // 300-point bonus once.
        if (((WbMgPlayHorse02Gui)gui).readyForNewList())
        {
            mgPoints += 300f;
            gui.addArcardePoint(300, new Vector2(Screen.width / 2, 250.0f));

            // Example: after a 3-action sequence is finished, the next one has 4 actions and
            // checking restarts at index 0.
            createSequence(actionSequence.Count + 1);
            gui.setPoints((int)mgPoints);
            checkPointCount = 0;
            WbMessageConsole.printMessage("MG-Spielen neue Sequence mit " + actionSequence.Count + " Elementen erzeugt.", WbMessageType.Info);
            // Starts the 2-second success particle burst handled in gameLogicRunning.
            particles = true;
            state = States.Checking;
            WbMessageConsole.printMessage("MG-Spielen wechselt in Status Checking.", WbMessageType.Info);
        }
	}
    #endregion

    #region Funktionen mit Sensorik-Eingabe für Action-Methoden
	private bool rear_up() {
		// Westen runter, Nunchuk hoch
		float minAcc = 0;  // fuer Westen
		float maxAcc = 0;  // fuer Westen
		int minIndex = 0;  // fuer Westen
		int maxIndex = 0;  // fuer Westen
        float minAcc_First = 0; // fuer Nunchuk
        float maxAcc_First = 0; // fuer Nunchuk
        int minIndex_First = 0; // fuer Nunchuk
        int maxIndex_First = 0; // fuer Nunchuk
		
		// Minima and maxima start at 0, so only values below and above 0 move them. Empty buffers
		// leave every value at 0 and fail the test.
		for (int i = 0; i < acceleration.Count; i++) { // hier alle Werte von Acceleration in dieser Zeitsp. pruefen, ob presense von Pitch- und Roll-Werten erreicht werden 
            if (acceleration[i].y < minAcc){ minIndex = i; minAcc = acceleration[i].y; } // Min Index ist wo Toggle down
			if (acceleration[i].y > maxAcc ) { maxIndex = i; maxAcc = acceleration[i].y; } // Max Index ist wo Toggle up
            if (nunchukAcceleration[i].y < minAcc_First) { minIndex_First = i; minAcc_First = nunchukAcceleration[i].y; } // Min Index_Fist ist anfang wo Nunchuk up 
            if (nunchukAcceleration[i].y > maxAcc_First) { maxIndex_First = i; maxAcc_First = nunchukAcceleration[i].y; } // Max Index ist wo Nunchuk down
		}
		
        // Both devices must swing by at least 0.5 in y, with the low point before the high point.
        // Example: controller y dips to -0.3 at sample 2 and peaks at 0.4 at sample 6, a spread of
        // 0.7 in the right order.
        if ((maxAcc - minAcc >= 0.5) && (minIndex < maxIndex) && (maxAcc_First - minAcc_First >= 0.5f) && (minIndex_First < maxIndex_First)) { return true; }
		return false;

	}
	
	private bool compliment() {
		// Nunchuk runter, Toggle hoch
		float minAcc = 0;
		float maxAcc = 0;
		int minIndex = 0;
		int maxIndex = 0;
        float minAcc_First = 0; // fuer Nunchuk
        float maxAcc_First = 0; // fuer Nunchuk
        int minIndex_First = 0; // fuer Nunchuk
        int maxIndex_First = 0; // fuer Nunchuk


		for (int i = 0; i < acceleration.Count; i++) { // hier alle Werte von Acceleration in dieser Zeitsp. pruefen, ob presense von Pitch- und Roll-Werten erreicht werden 
            if (acceleration[i].y < minAcc) { minIndex = i; minAcc = acceleration[i].y; } // Min Index ist wo Toggle down
			if (acceleration[i].y > maxAcc ) { maxIndex = i; maxAcc = acceleration[i].y; } // Max Index ist wo Toggle up
            if (nunchukAcceleration[i].y < minAcc_First) { minIndex_First = i; minAcc_First = nunchukAcceleration[i].y; } // Min Index_Fist ist anfang wo Nunchuk up 
            if (nunchukAcceleration[i].y > maxAcc_First) { maxIndex_First = i; maxAcc_First = nunchukAcceleration[i].y; } // Max Index ist wo Nunchuk down
		}
        // Mirror of rear_up: minAcc - maxAcc <= -0.5 is the same 0.5 spread, but the high point
        // must come first on both devices. Example: a peak of 0.4 at sample 1, then a dip to -0.2
        // at sample 5.
        if ((minAcc - maxAcc <= -0.5) && (maxIndex < minIndex) && (minAcc_First - maxAcc_First <= -0.5f) && (maxIndex_First < minIndex_First)) { return true; }
		return false;
	}

	private bool piaffe() {
		// Toggle gerade halten
		int count = 0;
		
		// Needs three consecutive samples with orientation y above 0.9 and x below 0.4. Any other
		// sample restarts the count, so two good samples, one bad and two good fail.
		foreach (Vector3 pos in vertOrient) {
			if (pos.y > 0.9 && pos.x < 0.4) { // Toggle gerade
				count ++;
				if (count == 3) {
					return true;
				}
			} else {
				count = 0;
			}
		}
		return false;
		
	}
    private void piaffeMove() {
        // After the fixed 2 seconds, switches to RightAnimationPlaying with idle set, so
        // rightAction awards the points on the next frame.
        if(time > animTime) {
            selectedAnimal.animation.CrossFade("idle", 0.3f, PlayMode.StopAll);
            stopSound(4);
            state = States.RightAnimationPlaying;
            idle = true;
        }
    }

	private bool pirouette() {
		// Toggle seite wechseln
		float minAcc = 0;
		float maxAcc = 0;
		int minIndex = 0;
		int maxIndex = 0;
		
		for (int i = 0; i < acceleration.Count; i++) { // hier alle Werte von Acceleration in dieser Zeitsp. pruefen, ob presense von Pitch- und Roll-Werten erreicht werden 
			
            if (acceleration[i].x < minAcc) { minIndex = i; minAcc = acceleration[i].x; } // Min Index ist wo schwung links
			if (acceleration[i].x > maxAcc ) { maxIndex = i; maxAcc = acceleration[i].x; } // Max Index ist wo schwung rechts
		}
		// Requires an x swing of at least 0.7 with the positive peak before the negative one.
		// Example: 0.5 at sample 3, then -0.3 at sample 8.
		if ((minAcc - maxAcc <= -0.7f) && maxIndex < minIndex ) { return true; }
		return false;
	}

    private void pirouetteMove() {
        if (time <= animTime) {
            // Turns the horse through one full 360-degree rotation over animTime, ending at 24
            // degrees (384 - 360). At 2.5 of 5 seconds the yaw is 204.
            selectedAnimal.transform.eulerAngles = new Vector3(0, Mathf.Lerp(384f, 24f, time / animTime), 0);
        } else {
            selectedAnimal.animation.CrossFade("idle", 0.3f, PlayMode.StopAll);
            stopSound(4);
            state = States.RightAnimationPlaying;
            idle = true;
        }
    }

	private bool spanish() {
		// Toggle gerade vorwaerts
		int count = 0;
		
		foreach(Vector3 pos in vertOrient) {
			// Same three-in-a-row rule as piaffe, with the opposite orientation: y below 0.4 and x
			// above 0.8.
			if (pos.y < 0.4 && pos.x > 0.8) { // Toggle gerade vorwaerts
				count ++;
                if (count == 3) {
					return true;
				}
			} else {
				count = 0;
			}
		}
		return false;
	}
	#endregion
	
	#region Restore
	protected override void sceneRestore() {
        WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);
		((WbMgPlayHorse02Gui)gui).reset();
		// Destroys every GameObject registered in mgPrefabComponent and empties the map before the
		// base restore runs.
		foreach (KeyValuePair<string, GameObject> item in mgPrefabComponent) {
            WbMessageConsole.printMessage("GameObject ( " + item.Value.name + " ) wird zerstoert.", WbMessageType.Info);
			Object.Destroy (item.Value);
		}
		
		mgPrefabComponent.Clear ();

		base.sceneRestore ();
	}
	
	#endregion
	
	#region Helpers
	private void copyActionList () {
		foreach (int element in actionSequence) {
			actionSequenceCopy.Add(element);
		}
	}
	#endregion
}
