/*
 * Runs a timed chopping game as a per-frame state machine. After the GUI countdown, each frame
 * dispatches on mgStates, stirs the spoon and counts petTime down. For each vegetable the cycle is
 * Showing and KnifeToPosition, then nine rounds of Checking, Chopping and MoveKnife, then
 * MoveBoardUp, CheckMovement, MoveVegetable, MoveBoardDown and back to Showing. The animation
 * states share the 0–1 progress value fading and set it back to 0 when they hand over. exitMg ends
 * the round after four vegetables or once petTime drops below 0. Points come from chops (50),
 * board flicks (60) and a bonus of remaining seconds times 200.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class WbMgFeedVet : WbMgVetMaster {

	private enum WbMgFeedVetStates { Showing, Checking, Chopping, MoveKnife, MoveBoardUp, CheckMovement, MoveVegetable, MoveBoardDown, KnifeToPosition };
	private enum WbMgVegetables {Carrot, Celeriac, Leek, Mushroom, Onion, Paprica, Tomato };

	/// <summary>
	/// Remaining seconds: gameLogicReset sets 30, and each running frame after the countdown
	/// subtracts deltaTime.
	/// </summary>
	public float petTime;
	private string petStringTime;
	
	WbMgFeedVetStates mgStates;
	private bool isRunning;
	
	bool isCountdownFinished = false;
	bool isCountdownStarted = false;	
	/// <summary>
	/// Shared progress from 0 to 1. Each state clamps it to exactly 1.0, so the equality checks
	/// that end the states can fire.
	/// </summary>
	float fading;
	
	
	WbMgVegetable currentVegetable;
	/// <summary>
	/// Chops done on the current vegetable; chopCount-1 indexes seperateElements and
	/// knifeMovingSize.
	/// </summary>
	int chopCount;
	/// <summary>
	/// Next slot in choppingVegetables; 4 means every vegetable of the round has been used.
	/// </summary>
	int vegetableCount;
	float startMoveKnife;
	public float minAccMagni;
	bool downMovement;
	bool changeState;
	/// <summary>
	/// Push distance for the next cut piece. It starts at 1.0 per vegetable and drops 0.05 per
	/// chop, so the ninth chop pushes 0.6.
	/// </summary>
	float vegeDistance;
	
	float anglePosition;
	Vector3 destSpoonPosition;
	
	/// <summary>
	/// Velocity that SmoothDamp carries between frames for the spoon's x and z.
	/// </summary>
	float xVel;	
	float zVel;	
	
	GameObject[] choppingVegetables;	
	private bool isPlayingCookingSound;
	public GameObject goChoppingboard;
	public GameObject goKnife;
	public GameObject goSpoon;
	
	public GameObject goCarrot;
	public GameObject goCeleriac;
	public GameObject goLeek;
	public GameObject goMushroom;
	public GameObject goOnion;
	public GameObject goPaprica;
	public GameObject goTomato;
		
	protected override void sceneSetup() {
		base.sceneSetup();
		
		currentVet.transform.localPosition = destGamePosition;
		currentVet.transform.localEulerAngles = destGameRotation;
		currentVet.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		WbCursor.getInstance().disableCursor(true);
		
		goChoppingboard.name = "Mg_choppingBoard";
		goChoppingboard.SetActiveRecursively(true);
		goKnife.name = "Mg_Knife";
		goKnife.SetActiveRecursively(true);
		goSpoon.name = "Mg_Spoon";
		goSpoon.SetActiveRecursively(true);		
		
		// choppingVegetables is built here; gameLogicReset and sceneRestore loop over it, so it
		// must exist before they run.
		createChoppingSequenze(4);		
	}
	
	protected override void gameLogicReset() {
		
		// Runs first so the state, the counters and the board pose are back at their start values.
		gameLogicInitializing();
		WbCursor.getInstance().disableCursor(true);
		// Old vegetables are destroyed before the new set is built, including finished ones that
		// moveVegetable unparented.
		for(int i=0;i < choppingVegetables.Length;i++ ) {
			Destroy(choppingVegetables[i]);
			choppingVegetables[i] = null;
		}
		currentVegetable = null;
		
		createChoppingSequenze(4);		
		
		
		gui.resetGuiFading();
		isCountdownFinished = false;
		isCountdownStarted = false;
		gui.resetCountdown();
		
		petTime = 30.0f;
		mgPoints = 0;
		isRunning = true;
		gui.setPoints((int)mgPoints);
		
	}
	
	protected override void gameLogicPaused() {
		WbCursor.getInstance().showCursor(true);
	} 
	
	protected override void gameLogicContinue() {
		WbCursor.getInstance().showCursor(false);
	}

	protected override bool gameLogicRunning() {
		
		// This guard starts the cooking loop once per initialization and not on every frame.
		if(!isPlayingCookingSound) {
			playSound(WbAudioClips.MgCooking);
			isPlayingCookingSound = true;
		}
		
		// Start Countdown
		if (!isCountdownStarted) {
			isCountdownStarted = true;
			gui.countdownStart();
		}
		// Countdown auswerten
		if (gui.isGameRunning()) {
			gui.resetCountdown();
			isCountdownFinished = true;
		}
		
		
		
		// Until the countdown ends, the game stays alive but the states, the spoon and the timer
		// do not move.
		if (!isCountdownFinished) {
			return true;
		}
		
		switch(mgStates) {
			case WbMgFeedVetStates.Showing:
				showing();
				break;	
			
			case WbMgFeedVetStates.Checking:
				checking();
				break;
				
			case WbMgFeedVetStates.Chopping:
				chopping();
				break;
				
			case WbMgFeedVetStates.MoveKnife:
				moveKnife();
				break;
				
			case WbMgFeedVetStates.MoveBoardUp:
				moveBoardUp();
				break;
				
			case WbMgFeedVetStates.CheckMovement:
				checkMovement();
				break;
			
			case WbMgFeedVetStates.MoveVegetable:
				moveVegetable();
				break;
			
			case WbMgFeedVetStates.MoveBoardDown:
				moveBoardDown();
				break;
			
			case WbMgFeedVetStates.KnifeToPosition:
				moveKnifeToStartPos();
				break;
				
			default:
				break;
			
			
		}
		// The spoon stirs on every frame after the countdown, whatever the state.
		moveSpoon();
		
		// A timeout calls exitMg with petTime below 0, so no time bonus is added.
		if(petTime < 0) {
			WbMessageConsole.printMessage("MG-Feed Zeit abgelaufen.", WbMessageType.Info);
			exitMg();
		} else {
			petTime -= Time.deltaTime;
			// petTime times 60 is passed as a whole number; 12.5 s gives 750.
			petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime*60.0f));
			gui.setTime(petStringTime);
		}
		gui.setPoints((int)mgPoints);
		
		// Becomes false once exitMg has run.
		return isRunning;
	}
	
	protected override void sceneRestore() {
	
		WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);
		
		// Prefab instances and vegetables are destroyed first; then the board, knife and spoon are
		// hidden and the base restore runs.
		foreach(KeyValuePair<string, GameObject> element in mgPrefabComponent) {
			
				WbMessageConsole.printMessage("GameObject ( " + element.Value.name + " ) wird zerstoert.", WbMessageType.Info);
				Destroy(element.Value);
		}				
		for(int i=0;i < choppingVegetables.Length;i++ ) {
			Destroy(choppingVegetables[i]);
			choppingVegetables[i] = null;
		}
		
		mgPrefabComponent.Clear();
		
		goChoppingboard.SetActiveRecursively(false);
		goKnife.SetActiveRecursively(false);
		goSpoon.SetActiveRecursively(false);
		
		
		
		base.sceneRestore();
	}	
	
	private void exitMg() {	
				
		cursor.disableCursor (false);
		cursor.resetCursor();
		stopSound(WbAudioClips.MgCooking);
		// Time bonus: 12.5 s left gives 2500 points. A timeout or the hard end in showing leaves
		// petTime at or below 0, so no bonus is given.
		if (petTime > 0) {
			mgPoints += (int)(petTime * 200.0f);
		}
		
		isRunning = false;
	}
	
	private void showing(){
		// fading is 0 when a new vegetable is due; after four the round ends.
		if(fading == 0 && vegetableCount==4) {
			exitMg();
			return;
		}
		
		if(fading == 0) {
			
			currentVegetable = null;
			// Takes the next vegetable and advances vegetableCount. Without a WbMgVegetable
			// component the count is undone, so the same slot is tried again next frame.
			currentVegetable = (WbMgVegetable) choppingVegetables[vegetableCount++].GetComponent("WbMgVegetable");
			
			if(currentVegetable == null) {
				WbMessageConsole.printMessage("(1) Cooking Game: this.currentVegetable == null" , WbMessageType.Error);
				vegetableCount--;
				return;
			} 
			currentVegetable.transform.localEulerAngles = new Vector3(0,90,0);
			
			// Per-vegetable reset: push distance back to 1.0, no chops yet.
			vegeDistance= 1.0f;
			chopCount = 0;
			
		playSound(WbAudioClips.MgCarrots);
		}
		
		// The drop takes 0.5 s, with y running from 50 to 24.5; fading 0.5 after 0.25 s gives y
		// 37.25.
		fading += Time.deltaTime*2;
		if(fading > 1.0f) {
			fading = 1.0f;
		}
		
		if( currentVegetable != null) {
			currentVegetable.transform.localPosition = new Vector3(
				26.0f,
				Mathf.Lerp(50.0f, 24.5f, fading),
				-132.0f);
			
			
		} else {
			// Reached when no vegetable is set; setting petTime to 0 stops exitMg from adding a
			// bonus.
			WbMessageConsole.printMessage("(2) Cooking Game: this.currentVegetable == null" , WbMessageType.Error);
			WbMessageConsole.printMessage("(2) Game will be Ended hard." , WbMessageType.Error);
			petTime = 0;
			exitMg();
			return;
		}
		
		
		if(fading == 1.0f) {
			mgStates = WbMgFeedVetStates.KnifeToPosition;
			fading = 0.0f;
		}
	}
	private void createChoppingSequenze(int count) {
		choppingVegetables = new GameObject[count];
		for(int i=0; i < count; i++) {
			// With int bounds, Random.Range leaves out the upper one, so the selection is 0..6,
			// one value per prefab.
			choppingVegetables[i] = createVegetable(Random.Range(0,7));
		}
	}
	private GameObject createVegetable(int selection) { 
		GameObject go;
		
		if( selection < 0 || selection > 6 ) {
			selection = 0;
		}
        
		switch(selection) {
		case 0:			
			go =	(GameObject) Instantiate(goCarrot);
			break;
		case 1:
			go = (GameObject) Instantiate(goCeleriac);
			break;
		case 2:
			go = (GameObject) Instantiate(goLeek);
			break;
		case 3:
			go = (GameObject) Instantiate(goMushroom);
			break;
		case 4:
			go = (GameObject) Instantiate(goOnion);
			break;
		case 5:
			go = (GameObject) Instantiate(goPaprica);
			break;
		case 6:
			go = (GameObject) Instantiate(goTomato);
			break;
		default:
			go = (GameObject) Instantiate(goCarrot);
			break;
		}
		return go;
	}
	
	
	
	
	private void checking() {
		// A controller shake above minAccMagni counts as a chop and starts the knife moving
		// downward.
		if( WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > minAccMagni ) {
			
			playSound(WbAudioClips.MgChoppingV1);
			mgStates = WbMgFeedVetStates.Chopping;
			downMovement = true;
			mgPoints += 50;
		}
	}
	
	private void chopping() {	
		if(downMovement) {
			// The knife goes down in 0.1 s and back up in 0.1 s, with y running 37.45 → 25 →
			// 37.45.
			fading += Time.deltaTime*10;
			if(fading > 1.0f ) {
				fading = 1.0f;
				downMovement = false;
			}
		} else {
			fading -= Time.deltaTime*10;
			if(fading < 0.0f ) {
				fading = 0.0f;
				downMovement = true;
				changeState = true;
			}
		}
		
		goKnife.transform.localPosition = new Vector3(
				goKnife.transform.localPosition.x,
				Mathf.Lerp(37.45f, 25.0f, fading),
				goKnife.transform.localPosition.z);
		
		// Reached only after a full down-up stroke; startMoveKnife records x, so MoveKnife slides
		// from a fixed origin.
		if(changeState) {
			chopCount++;
			mgStates = WbMgFeedVetStates.MoveKnife;
			startMoveKnife = goKnife.transform.localPosition.x;
			changeState = false;
		} 
		
	}
	
	private void moveKnifeToStartPos() {
		fading += Time.deltaTime*5;
		if(fading > 1.0f) {
			fading = 1.0f;
		}
		
		goKnife.transform.localPosition = new Vector3(
				Mathf.Lerp(goKnife.transform.localPosition.x, currentVegetable.knifeStartPos, fading),
				goKnife.transform.localPosition.y,
				goKnife.transform.localPosition.z);
		
		
		if(fading == 1.0f) {
			mgStates = WbMgFeedVetStates.Checking;
			fading = 0;
		}
	}
	
	private void moveKnife() {
		// A 0.05 s slide that moves the knife x left from startMoveKnife by
		// knifeMovingSize[chopCount-1].
		fading += Time.deltaTime*20;
		if(fading > 1.0f) {
			fading = 1.0f;
		}
		

		
		goKnife.transform.localPosition = new Vector3(
				Mathf.Lerp(startMoveKnife, startMoveKnife - currentVegetable.knifeMovingSize[chopCount-1], fading),
				goKnife.transform.localPosition.y,
				goKnife.transform.localPosition.z);
		
		
		// The Lerp starts at the piece's current z, so each frame moves it toward +z by
		// vegeDistance times fading.
		currentVegetable.seperateElements[chopCount-1].transform.localPosition = new Vector3(
			currentVegetable.seperateElements[chopCount-1].transform.localPosition.x,
			currentVegetable.seperateElements[chopCount-1].transform.localPosition.y,
			Mathf.Lerp(currentVegetable.seperateElements[chopCount-1].transform.localPosition.z, currentVegetable.seperateElements[chopCount-1].transform.localPosition.z + vegeDistance, fading));	
		
		
		if(fading == 1.0f) {
			// Nine chops finish a vegetable, so seperateElements and knifeMovingSize need at least
			// nine entries. Parenting to the board makes the vegetable rise and tilt with it.
			if(chopCount == 9) {
				mgStates = WbMgFeedVetStates.MoveBoardUp;
				currentVegetable.transform.parent = goChoppingboard.transform;
			} else {
				mgStates = WbMgFeedVetStates.Checking;
			}				
			fading = 0.0f;
			vegeDistance -= 0.05f;
		}
	}
	
	private void moveBoardUp() {
		// Takes about 0.33 s: board y goes 21.5 → 39.5 and the z tilt goes 0 → -10 degrees, while
		// the knife rises to y 50 and moves to x 42.5.
		fading+=Time.deltaTime*3;
		if(fading > 1.0f) {
			fading = 1.0f;
		}
		
		goKnife.transform.localPosition = new Vector3(
			Mathf.Lerp(goKnife.transform.localPosition.x, 42.5f  , fading),
			Mathf.Lerp(37.45f, 50.0f, fading),
			goKnife.transform.localPosition.z);
		
		goChoppingboard.transform.localPosition = new Vector3(
			26,
			Mathf.Lerp(21.5f, 39.5f, fading),
			-132);
		
		goChoppingboard.transform.localEulerAngles = new Vector3(
			0,
			180,
			Mathf.Lerp(0, -10, fading));
		
		
		
		if(fading == 1.0f) {
			mgStates = WbMgFeedVetStates.CheckMovement;
			fading = 0.0f;
		}
	}
	
	private void checkMovement() {
		// A sideways flick with acceleration x below -2.5 starts the pour.
		if(WbInputProvider.currentProvider.getControllerAcclearation().x < -2.5f) {
			mgStates = WbMgFeedVetStates.MoveVegetable;
			playSound(WbAudioClips.MgsWusch);
			mgPoints += 60;
		}
		
	}
	
	private void moveVegetable() {
		fading += Time.deltaTime*5;
		if(fading > 1.0f) {
			fading = 1.0f;
		}
		
		// Needs ten pieces. Each Lerp starts at the piece's current world position, and at fading
		// 1 every piece lands on the pot point, which is also the centre of the spoon's circle.
		for(int i=0;i<10;i++) {
			
			currentVegetable.seperateElements[i].transform.position = new Vector3(
			Mathf.Lerp(currentVegetable.seperateElements[i].transform.position.x, -17.45f, fading),
			Mathf.Lerp(currentVegetable.seperateElements[i].transform.position.y, 24.50f, fading),
			Mathf.Lerp(currentVegetable.seperateElements[i].transform.position.z, -128.8897f, fading));
		} 
		
		goKnife.transform.localPosition = new Vector3(
			Mathf.Lerp(42.5f, 4.0f, fading),
			Mathf.Lerp(50.0f, 41.25f, fading),
			goKnife.transform.localPosition.z);
		

		if(fading == 1.0f) {
			// Unparenting keeps the pieces in the pot while the board goes down. The object stays
			// in choppingVegetables until it is destroyed.
			currentVegetable.transform.parent = null;
			mgStates = WbMgFeedVetStates.MoveBoardDown;
			playSound(WbAudioClips.MgClick);
			fading = 0.0f;
		}
	}
	
	private void moveBoardDown() {
		// Mirrors moveBoardUp; ending in Showing with fading 0 makes showing pick the next
		// vegetable.
		fading+=Time.deltaTime*3;
		if(fading > 1.0f) {
			fading = 1.0f;
		}
		
		goChoppingboard.transform.localPosition = new Vector3(
			26,
			Mathf.Lerp(39.5f, 21.5f, fading),
			-132);
		
		
		goChoppingboard.transform.localEulerAngles = new Vector3(
			0,
			180,
			Mathf.Lerp(-10, 0, fading));
		
		if(fading == 1.0f) {
			mgStates = WbMgFeedVetStates.Showing;
			fading = 0.0f;
		}
	}
	
	protected override void gameLogicInitializing() {
		mgStates = WbMgFeedVetStates.Showing;
		fading = 0.0f;
		chopCount = 0;
		vegetableCount = 0;
		changeState = false;
		// Cleared so gameLogicRunning starts the cooking sound again.
		isPlayingCookingSound = false;
		isRunning = true;
		
		goChoppingboard.transform.localPosition = new Vector3(26, 21.5f, -132);
		goChoppingboard.transform.localEulerAngles = new Vector3(0, 180, 0);
		
		gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime*60.0f)));
	}
	
	// der Loeffel ruehrt im Kreis durch den Topf
	private void moveSpoon() {
		// π radians per second gives one circle every 2 s; angle π/2 targets (-17.45, y,
		// -124.8897).
		anglePosition += Time.deltaTime * Mathf.PI;
		if(anglePosition > 2 * Mathf.PI) {
			anglePosition -= 2 * Mathf.PI;
		}
		
		destSpoonPosition = new Vector3(
			-17.45f + Mathf.Cos(anglePosition) * 4.0f,
			goSpoon.transform.position.y,
			-128.8897f + Mathf.Sin(anglePosition) * 4.0f);
		
		// SmoothDamp with 0.1 s smoothing makes x and z trail the circle point, while y stays as
		// it is.
		goSpoon.transform.position = new Vector3(
			Mathf.SmoothDamp(goSpoon.transform.position.x, destSpoonPosition.x, ref xVel, 0.1f),
			destSpoonPosition.y,
			Mathf.SmoothDamp(goSpoon.transform.position.z, destSpoonPosition.z, ref zVel, 0.1f));
	}
}
