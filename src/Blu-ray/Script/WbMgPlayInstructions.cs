/*
 * Runs a pet minigame where the player repeats a growing sequence of commands with motion
 * controller gestures before a timer runs out. createSequence draws random action ids 1 to 6,
 * keeping the rolls 3 and 4 together, and a copy is handed to the GUI. While the fire button is
 * held, checking buffers controller and nunchuk samples; on release it tests them with the
 * detector for the current action and starts the matching or the failure animation.
 * gameLogicRunning drives the state machine each frame: a correct move waits for its clip, scores
 * 55 and advances, and a finished sequence scores 300 and builds a longer one. Three wrong moves
 * or an expired timer end the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgPlayInstructions : WbMgPetMaster 
{
	private enum States
	{
		Countdown,
		Showing,
		Checking,
		SequenceIncorrect,
		SequenceCorrect,
		RightAnimationPlaying,
		WrongAnimationPlaying,
		RollLeft,
		RollRight,
		Particle
	}
	
	public enum WbMgPlayInstructionsPetType
	{
		Dog,
		Pig
	};
	
	/**
	 * Zeitsteuerung
	 */
	public float playTime;
	
	/// <summary>
	/// Selects the sideways movement windows for the roll clips in sceneSetup.
	/// </summary>
	public WbMgPlayInstructionsPetType petType;
	
	/**
	 * Alle Actions in einer Sequenz werden hier abgelegt.
	 */
	private List<int> actionSequence = new List<int>();
	
	/// <summary>
	/// List handed to the GUI; copyActionList only appends to it and only gameLogicReset clears it.
	/// </summary>
	private List<int> actionSequenceCopy = new List<int>();
	
	/**
	 * Kopien der Accelerations
	 */
	private List<Vector3> acceleration = new List<Vector3>();
	
	/// <summary>
	/// Filled in step with acceleration and vertOrient while fire is held, so down and stand can
	/// index it with acceleration's count.
	/// </summary>
	private List<Vector3> nunchukAcceleration = new List<Vector3>();
	
	private List<Vector3> vertOrient = new List<Vector3>();
	
	private States state;
	
	/// <summary>
	/// Index in actionSequence of the action the player must perform next.
	/// </summary>
	private int checkPointCount;
	
	/// <summary>
	/// The game ends when this reaches 3.
	/// </summary>
	private int wrongActions;
	
	/// <summary>
	/// True from button release until rightAction or wrongAction handles the result.
	/// </summary>
	private bool isChecking = false;
	
	private bool isRunning = true;
	
	private string playStringTime;

	private bool isTimeOn = false;
	
	public GameObject particle;
	
	private float particleTime = 0f;
	
	private int randomAction;
	
	/// <summary>
	/// Roll partner that did not fit into the previous sequence; 0 means none.
	/// </summary>
	private int nextAction = 0;
	
	/// <summary>
	/// Length of the current correct clip; time counts up to it before idle is set again.
	/// </summary>
	private float animTime = 0f;
	
	private float time = 0f;
	
	private bool particles = false;
	
	private bool wrongParticles = false;
	
	/// <summary>
	/// False while a correct clip plays; RightAnimationPlaying only scores once it is true again.
	/// </summary>
	private bool idle = true;
	
	public GameObject wrongParticle;
	
	/// <summary>
	/// Ensures the switch from Countdown to Checking happens once per countdown.
	/// </summary>
	private bool stateInitialized;
	
	private bool isCountdownStarted = false;
	
	/// <summary>
	/// Clip times in seconds bounding the sideways slide during each roll, set per pet type.
	/// </summary>
	private float moveLeftEndTime = 0f;
	
	private float moveLeftStartTime = 0f;
	
	private float moveRightEndTime = 0f;
	
	private float moveRightStartTime = 0f;

	/**************************************************************************************************************
	*	GameLogicFuctions
	**************************************************************************************************************/
	protected override void gameLogicReset()
	{	
		gui.resetGuiFading();
		playTime = 45f;
		
		checkPointCount = 0;
		wrongActions = 0;
		isChecking = false;
		isRunning = true;
		isTimeOn = false;
		particleTime = 0f;
		nextAction = 0;
		animTime = 0f;
		time = 0f;
		particles = false;
		idle = true;
		mgPoints = 0;
		gui.setPoints((int)mgPoints);
		
		actionSequenceCopy.Clear();
		
		// Puts the pet back at its game position, rotation and unit scale before a new round.
		selectedAnimal.transform.localPosition = destGamePosition;
		selectedAnimal.transform.localEulerAngles = destGameRotation;
		selectedAnimal.transform.localScale = new Vector3(1f, 1f, 1f);
		
		(gui as WbMgPlayInstructionsGui).reset();
		
		// Builds the first one-action sequence; isCountdownStarted is cleared afterwards so the
		// next gameLogicRunning call restarts the countdown.
		gameLogicInitializing();
		
		isCountdownStarted = false;
	}
	
	protected override void sceneSetup()
	{
		base.sceneSetup();
		
		switch(petType)
		{
			case WbMgPlayInstructionsPetType.Dog:
				// The dog slides in different windows per direction; the pig uses 1.2 to 2 seconds
				// for both rolls.
				moveLeftEndTime = 1.76f;
				moveLeftStartTime = 1.2f;
				moveRightEndTime = 2.04f;
				moveRightStartTime = 1.48f;
			break;
		
			case WbMgPlayInstructionsPetType.Pig:
				moveLeftEndTime = 2f;
				moveLeftStartTime = 1.2f;
				moveRightEndTime = 2f;
				moveRightStartTime = 1.2f;
				break;
		}
		
		cursor.showCursor(false);
		
		// Layer 1 with WrapMode.Once makes each trick play a single time over the base-layer
		// animations.
		selectedAnimal.animation["sit_up"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["sit_up"].layer = 1;
		selectedAnimal.animation["false"].wrapMode= WrapMode.Once;
		selectedAnimal.animation["false"].layer = 1;
		
		selectedAnimal.animation["play_roll_over_left"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["play_roll_over_left"].layer = 1;
		selectedAnimal.animation["play_roll_over_right"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["play_roll_over_right"].layer = 1;
		selectedAnimal.animation["hubby"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["hubby"].layer = 1;
		selectedAnimal.animation["pfoetchen"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["pfoetchen"].layer = 1;
		selectedAnimal.animation["lay_up"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["lay_up"].layer = 1;
		
		// The success effect is placed 65 units above the pet.
		particle.transform.position = selectedAnimal.transform.position + new Vector3(0, 65, 0);
		particle.transform.eulerAngles = new Vector3(0, 130, 0);
		
		particle.name = "Mg_PlayInstructions_Particles";
		wrongParticle.name = "Mg_PlayInstructions_WrongParticles";
	}
	
	protected override void gameLogicInitializing()
	{
		// Every game starts with a one-action sequence; each completed round adds one action.
		createSequence(1);
		(gui as WbMgPlayInstructionsGui).setActionList(actionSequenceCopy);
		
		state = States.Countdown;
		gui.setTime(ConvertTimeToString((int)(playTime * 60)));
		
		WbMessageConsole.printMessage("MG-Spielen wechselt in Status Checking.", WbMessageType.Info);
	}
	
	
	protected override bool gameLogicRunning()
	{
		if(!isCountdownStarted)
		{
			isCountdownStarted = true;
			gui.countdownStart();
		
			stateInitialized = false;
		}
		
		// On the first frame the GUI reports the game running, the countdown ends and input
		// checking starts.
		if(gui.isGameRunning() && stateInitialized == false)
		{
			gui.resetCountdown();	
			state = States.Checking;
			stateInitialized = true;
		}

		// During the countdown neither the timer nor input is processed.
		if(state == States.Countdown)
		{
			return true;
		}
		
		if(!isTimeOn)
		{
			isTimeOn = true;
		}
		
		switch (state) 
		{
			case States.Checking:
				checking();
				break;
			
			case States.SequenceCorrect:
				sequenceCorrect();
				break;
			
			case States.RightAnimationPlaying:
				// idle turns true only once the clip's length has passed, so rightAction runs
				// after the animation finishes.
				if(idle)
				{
					rightAction();
				}
				break;
			
			case States.WrongAnimationPlaying:
				// A failed move leaves idle true, so wrongAction runs on the next frame without
				// waiting for the false clip.
				if(idle)
				{
					wrongAction();
				}
				break;
			
			case States.RollLeft:
				moveLeft();
				break;
			
			case States.RollRight:
				moveRight();
				break;
			
			default:
				break;
		}
		
		// Each effect emits for 2 seconds after its flag is set, following the pet; both use the
		// one particleTime.
		if(particles || wrongParticles)
		{
			particleTime += Time.deltaTime;
			
			if(particles)
			{
				if(particleTime < 2)
				{
					particle.particleEmitter.emit = true;
					particle.transform.position = selectedAnimal.transform.position + new Vector3(0, 65, 0);
				}
				else
				{
					particle.particleEmitter.emit = false;
					particles = false;
					particleTime = 0f;
				}
			}
			
			if(wrongParticles)
			{
				if(particleTime < 2)
				{
					wrongParticle.particleEmitter.emit = true;
					wrongParticle.transform.position = selectedAnimal.transform.position + new Vector3(0, 65, 0);
				}
				else
				{
					wrongParticle.particleEmitter.emit = false;
					wrongParticles = false;
					particleTime = 0f;
				}
			}
		}

		// The game timer pauses while a correct trick or roll plays; time counts up to animTime
		// instead and then frees the pet.
		if(state != States.RightAnimationPlaying && state != States.RollLeft && state != States.RollRight)
		{
			playTime -= Time.deltaTime;
		}
		else
		{
			time += Time.deltaTime;
			
			if(time >= animTime)
			{
				idle = true;
				time = 0f;
			}
		}
		
		playStringTime =  ConvertTimeToString((int)(playTime * 60));
		gui.setTime(playStringTime);
		
		// A timer below zero or a third wrong move stops the game and its effects; returning false
		// ends the running phase.
		if(playTime < 0 || wrongActions == 3)
		{
			isRunning = false;
			isTimeOn = false;
			wrongParticle.particleEmitter.emit = false;
			wrongParticles = false;
			particle.particleEmitter.emit = false;
			particles = false;
			WbMessageConsole.printMessage("MG-Spielen verloren.", WbMessageType.Info);
		}
		
		return isRunning;
	}
	
	protected override void gameLogicPaused()
	{
		// Speed 0 freezes every animation state so a trick resumes where it stopped.
		foreach (AnimationState animS in selectedAnimal.animation)
		{
			animS.speed = 0;
		}
		
		cursor.showCursor(true);
	}
	
	protected override void gameLogicContinue()
	{
		foreach (AnimationState animS in selectedAnimal.animation)
		{
			animS.speed = 1;
		}
		
		cursor.showCursor(false);
	}
	
	private void createSequence(int countObjects)
	{
		actionSequence.Clear();
		
		// A count below 1 falls back to a single action.
		if (countObjects < 1)
		{
			WbMessageConsole.printMessage("Anzahl fuer Sequenz Ungï¿½ltig => Default = 1", WbMessageType.Warning);
			countObjects = 1;
		}

		while (actionSequence.Count < countObjects) 
		{
			// Unity's integer Random.Range excludes the upper bound, so ids are 1 to 6.
			randomAction = Random.Range(1, 7);
			
			// A roll partner carried over from the previous call takes the first slot.
			if(nextAction != 0)
			{
				actionSequence.Add(nextAction);
				nextAction = 0;
			}
			else
			{
				actionSequence.Add(randomAction);
				// Rolls come in pairs, 3 then 4 or 4 then 3. If the partner would exceed
				// countObjects it is carried in nextAction: count 1 with a draw of 3 gives [3],
				// and the next, two-action sequence starts with 4.
				if(randomAction == 3)
				{
					if((countObjects - actionSequence.Count) == 0)
					{
						nextAction = 4; 
					}
					else
					{
						actionSequence.Add(4);
					}
				}
				else if (randomAction == 4)
				{
					if((countObjects - actionSequence.Count) == 0)
					{
						nextAction = 3;
					}
					else
					{
						actionSequence.Add(3);
					}
				}
			}
		}
		
		copyActionList();
		
		WbMessageConsole.printMessage("Sequenz Erzeugt", WbMessageType.Info);
	}
	
	private void checking()
	{		
		// Press clears the buffers, each held frame adds one sample to all three lists, and
		// release arms the evaluation below.
		if(WbInputProvider.currentProvider.getFireButtonDown())
		{
			isChecking = false;
			acceleration.Clear();
			vertOrient.Clear();
			nunchukAcceleration.Clear();
		}
		else if (WbInputProvider.currentProvider.getFireButton())
		{
			nunchukAcceleration.Add(WbInputProvider.currentProvider.getNunchukAcceleration());
			acceleration.Add(WbInputProvider.currentProvider.getControllerAcclearation());
			vertOrient.Add(WbInputProvider.currentProvider.getControllerVerticalOrientation());
		}
		else if (WbInputProvider.currentProvider.getFireButtonUp())
		{
			isChecking = true;
		}
		
		// The state leaves Checking right away, so each release is judged once.
		if(isChecking)
		{	
			// Ids map to detectors: 1 sit, 2 down, 3 rollLeft, 4 rollRight, 5 stand, 6 givePaw. A
			// match stores the clip length in animTime and clears idle; rolls go to their own
			// states so the pet can slide.
			switch (actionSequence[checkPointCount]) 
			{
				case 1:
					if(sit())
					{
						idle = false;
						animTime = selectedAnimal.animation["sit_up"].length;
						selectedAnimal.animation.CrossFade("sit_up", 0.3f);
						playSound(10);
						state = States.RightAnimationPlaying;
					}
					else
					{
						// A failed move plays the false clip, sound 3 and the wrong-particle
						// effect.
						selectedAnimal.animation.CrossFade("false", 0.3f);
						playSound(3);
						state = States.WrongAnimationPlaying;
						wrongParticles = true;
					}
					break;
				
				case 2:
					if(down())
					{
						idle = false;
						animTime = selectedAnimal.animation["lay_up"].length;
						selectedAnimal.animation.CrossFade("lay_up", 0.3f);
						playSound(6);
						state = States.RightAnimationPlaying;
					}
					else
					{
						selectedAnimal.animation.CrossFade("false", 0.3f);
						playSound(3);
						state = States.WrongAnimationPlaying;
						wrongParticles = true;
					}
					break;
				
				case 3:
					if(rollLeft())
					{
						idle = false;
						animTime = selectedAnimal.animation["play_roll_over_left"].length;
						selectedAnimal.animation.CrossFade("play_roll_over_left", 0.3f);
						playSound(8);
						state = States.RollLeft;
					}
					else
					{
						selectedAnimal.animation.CrossFade("false", 0.3f);
						playSound(3);
						state = States.WrongAnimationPlaying;
						wrongParticles = true;
					}
					break;
				
				case 4:
					if(rollRight())
					{
						idle = false;
						animTime = selectedAnimal.animation["play_roll_over_right"].length;
						selectedAnimal.animation.CrossFade("play_roll_over_right", 0.3f);
						playSound(9);
						state = States.RollRight;
					}
					else
					{
						selectedAnimal.animation.CrossFade("false", 0.3f);
						playSound(3);
						state = States.WrongAnimationPlaying;
						wrongParticles = true;
					}
					break;
				
				case 5:
					if(stand())
					{
						idle = false;
						animTime = selectedAnimal.animation["hubby"].length;
						playSound(5);
						selectedAnimal.animation.CrossFade("hubby", 0.3f);
						state = States.RightAnimationPlaying;
					}
					else
					{
						selectedAnimal.animation.CrossFade("false", 0.3f);
						playSound(3);
						state = States.WrongAnimationPlaying;
						wrongParticles = true;
					}
					break;
				
				case 6:
					if(givePaw())
					{
						idle = false;	
						animTime = selectedAnimal.animation["pfoetchen"].length;
						selectedAnimal.animation.CrossFade("pfoetchen", 0.3f);
						playSound(7); 
						state =  States.RightAnimationPlaying;
					}
					else
					{
						selectedAnimal.animation.CrossFade("false", 0.3f);
						playSound(3);
						state = States.WrongAnimationPlaying;
						wrongParticles = true;
					}
					break;
			}
		}
	}
	
	private void moveLeft()
	{
		// Moves the pet 80 units per second along its local x while the clip time lies inside the
		// window, then hands over to RightAnimationPlaying, where the same timer waits out the
		// rest of the clip.
		if(selectedAnimal.animation["play_roll_over_left"].time > moveLeftStartTime && selectedAnimal.animation["play_roll_over_left"].time < moveLeftEndTime)
		{
			selectedAnimal.transform.Translate(80 * Time.deltaTime, 0, 0);
		}
		else if(selectedAnimal.animation["play_roll_over_left"].time > moveLeftEndTime)
		{
			state = States.RightAnimationPlaying;
		}
	}
	
	private void moveRight()
	{
		if(selectedAnimal.animation["play_roll_over_right"].time > moveRightStartTime && selectedAnimal.animation["play_roll_over_right"].time < moveRightEndTime)
		{
			// Same as moveLeft with the opposite direction and the right-roll window.
			selectedAnimal.transform.Translate(-80 * Time.deltaTime, 0, 0);
		}
		else if(selectedAnimal.animation["play_roll_over_right"].time > moveRightEndTime)
		{

			state = States.RightAnimationPlaying;
		}
	}
	
	private void rightAction()
	{
		isChecking = false;
		// Each correct move scores 55 and shrinks the GUI's first icon.
		mgPoints += 55;
		gui.setPoints((int) mgPoints);
		playSound(4);
		gui.addArcardePoint(55, new Vector2(Screen.width/2f, 250));
		(gui as WbMgPlayInstructionsGui).actionCorrect();
		checkPointCount++;
		// After the last action the game waits in SequenceCorrect for the GUI.
		if(checkPointCount == actionSequence.Count)
		{
			state = States.SequenceCorrect;
			WbMessageConsole.printMessage("MG-Spielen wechselt in Status Sequenz Korrekt.", WbMessageType.Info);
		}
		else
		{
			state = States.Checking;
		}
	}
	
	private void wrongAction()
	{
		// Rumbles and counts the mistake; checkPointCount is not advanced, so the same action must
		// be retried.
		WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.StandartRumble);
		isChecking = false;
		wrongActions++;
		state = States.Checking;
	}

	
	public void sequenceCorrect()
	{	
		// May wait several frames until the GUI reports an empty list; completing a 3-action round
		// earns 3 x 55 + 300 = 465.
		if((gui as WbMgPlayInstructionsGui).readyForNewList())
		{
			mgPoints += 300;
			gui.addArcardePoint(300, new Vector2(Screen.width/2f, 250));
			gui.setPoints((int) mgPoints);
			// The argument is evaluated before createSequence clears actionSequence, so it is the
			// finished round's length plus one.
			createSequence(actionSequence.Count + 1);
			(gui as WbMgPlayInstructionsGui).setActionList(actionSequenceCopy);
			checkPointCount = 0;
			WbMessageConsole.printMessage("MG-Spielen neue Sequence mit " + actionSequence.Count + " Elementen erzeugt." , WbMessageType.Info);
			particles = true;
			state = States.Checking;
			WbMessageConsole.printMessage("MG-Spielen wechselt in Status Checking.", WbMessageType.Info);
		}
	}
	
	private bool sit()
	{
		// Needs three consecutive orientation samples with y above 0.9 and x below 0.4; any other
		// sample restarts the run.
		int count = 0;
		foreach (Vector3 v in vertOrient) 
		{	
			if(v.y > 0.9 && v.x < 0.4)
			{
				count++;
				
				if(count == 3)
				{
					return true;
				}
			}
			else
			{
				count = 0;
			}			
		}
		return false;
	}
	 
	
	private bool down()
	{
		// upMax tracks the lowest y and downMax the highest, both starting at 0, so only negative
		// minima and positive maxima register.
		float upMax = 0;
		float downMax = 0;
		int downID = 0;
		int upID = 0;
		
		float upMaxNunchuk = 0;
		float downMaxNunchuk = 0;
		int downIDNunchuk = 0;
		int upIDNunchuk = 0;
		
		for(int i = 0; i < acceleration.Count; ++i)
		{
			if(acceleration[i].y < upMax)
			{
				downID = i;
				upMax = acceleration[i].y;
			}
			
			if(acceleration[i].y > downMax)
			{
				upID = i;
				downMax = acceleration[i].y;
			}
			
			if(nunchukAcceleration[i].y < upMaxNunchuk)
			{
				downIDNunchuk = i;
				upMaxNunchuk = nunchukAcceleration[i].y;
			}
			
			if(nunchukAcceleration[i].y > downMaxNunchuk)
			{
				upIDNunchuk = i;
				downMaxNunchuk = nunchukAcceleration[i].y;
			}
		}
		
		// Matches when y spans at least 0.5 with the highest sample before the lowest, on both
		// devices; y samples 0.3, 0.1, -0.4 span 0.7 with the peak at 0 before the low at 2.
		if((upMax - downMax) <= -0.5 && upID < downID && (upMaxNunchuk - downMaxNunchuk) <= -0.5 && upIDNunchuk < downIDNunchuk)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private bool rollLeft()
	{
		// Same extreme tracking as down, on the x axis of the controller only.
		float upMax = 0;
		float downMax = 0;
		int downID = 0;
		int upID = 0;
			
		for(int i = 0; i < acceleration.Count; ++i)
		{
			if(acceleration[i].x < upMax)
			{
				downID = i;
				upMax = acceleration[i].x;
			}
			
			if(acceleration[i].x > downMax)
			{
				upID = i;
				downMax = acceleration[i].x;
			}
		}
		
		// Needs an x span of at least 0.7 with the lowest sample first; samples -0.4, 0.1, 0.5
		// span 0.9 with the low at 0 and the high at 2, so this is true and rollRight false.
		if((downMax - upMax) >= 0.7f && upID > downID)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private bool rollRight()
	{
		float upMax = 0;
		float downMax = 0;
		int downID = 0;
		int upID = 0;
			
		for(int i = 0; i < acceleration.Count; ++i)
		{
			if(acceleration[i].x < upMax)
			{
				downID = i;
				upMax = acceleration[i].x;
			}
			
			if(acceleration[i].x > downMax)
			{
				upID = i;
				downMax = acceleration[i].x;
			}
		}
		
		// Mirror of rollLeft: the highest x sample must come before the lowest.
		if((upMax - downMax) <= -0.7f && upID < downID)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private bool stand()
	{
		float upMax = 0;
		float downMax = 0;
		int downID = 0;
		int upID = 0;
		
		float upMaxNunchuk = 0;
		float downMaxNunchuk = 0;
		int downIDNunchuk = 0;
		int upIDNunchuk = 0;
		
		for(int i = 0; i < acceleration.Count; ++i)
		{
			if(acceleration[i].y < upMax)
			{
				downID = i;
				upMax = acceleration[i].y;
			}
			
			if(acceleration[i].y > downMax)
			{
				upID = i;
				downMax = acceleration[i].y;
			}
			
			if(nunchukAcceleration[i].y < upMaxNunchuk)
			{
				downIDNunchuk = i;
				upMaxNunchuk = nunchukAcceleration[i].y;
			}
			
			if(nunchukAcceleration[i].y > downMaxNunchuk)
			{
				upIDNunchuk = i;
				downMaxNunchuk = nunchukAcceleration[i].y;
			}
		}
		
		// Mirror of down: y spans at least 0.5 on both devices with the lowest sample before the
		// highest.
		if((downMax - upMax) >= 0.5 && downID < upID && (downMaxNunchuk - upMaxNunchuk) >= 0.5 && downIDNunchuk < upIDNunchuk)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private bool givePaw()
	{
		// Needs three consecutive samples with y below 0.4 and x above 0.8.
		int count = 0;
		foreach (Vector3 v in vertOrient) 
		{			
			if(v.y < 0.4 && v.x > 0.8)
			{
				count++;
				
				if(count == 3)
				{
					return true;
				}
			}
			else
			{
				count = 0;
			}
		}
		return false;
	}
	
	protected override void sceneRestore()
	{
		WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);
		
		(gui as WbMgPlayInstructionsGui).reset();
		
		// Destroys every object registered in mgPrefabComponent and empties it before the base
		// restore runs.
		foreach (KeyValuePair<string, GameObject> kvp in mgPrefabComponent) 
		{
			WbMessageConsole.printMessage("GameObject ( " + kvp.Value.name + " ) wird zerstoert.", WbMessageType.Info);
			GameObject.Destroy(kvp.Value);
		}
		mgPrefabComponent.Clear();
		
		base.sceneRestore();
	}
	
	private void copyActionList()
	{
		// Appends without clearing, so the copy holds every action added since the last reset.
		foreach (int i in actionSequence) 
		{
			actionSequenceCopy.Add(i);
		}
	}
}
