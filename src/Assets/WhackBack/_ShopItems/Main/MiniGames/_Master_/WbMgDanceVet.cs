/*
 * Runs a dance mini-game in which icons scroll down the screen and the player moves the nunchuk,
 * the remote or both to match them while the vet dances. A fixed script in actionsLists is used up
 * one entry per spawn step by createIcon and makeAction. Each entry feeds one of three icon lists,
 * and the GUI is handed the same list instances. Each Dancing frame reads the controllers through
 * getAction, then checkNunchuk, checkRemote and checkBoth score icons that reach the hit area and
 * move the rest down at velocity. checkCombos looks back over the used script for fixed patterns
 * and arms a bonus that playNextAnimation pays out on the next correct hit. The phase runs
 * Countdown, Dancing, Exit, and the round ends when petTime drops below zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class WbMgDanceVet : WbMgVetMaster {
	
	
	/// <summary>
	/// Current phase; gameLogicRunning dispatches on it every frame, and only countdown and the
	/// timer move it forward.
	/// </summary>
	private WbMgDanceVetStates mgStates;
	
	/// <summary>
	/// Returned by gameLogicRunning after the switch; exitMg clears it and gameLogicReset sets it
	/// again.
	/// </summary>
	private bool isRunning = true;


	/// <summary>
	/// Nunchuk icons in spawn order; since all icons fall at the same speed, lower indexes are
	/// further down the screen.
	/// </summary>
	private List<WbMgPlayHorse01Item> nunList;
	/// <summary>
	/// Fetched from the GUI on each initialization; hit tests compare icon y against its top (y)
	/// and bottom (y + height).
	/// </summary>
	private Rect hitAreaRect;
	/// <summary>
	/// Tests use half of it, integer 40, as the offset from an icon's position to its upper and
	/// lower edge.
	/// </summary>
	private int nunchukItemHeight = 80;
	/// <summary>
	/// Index into nunList and remList of the next icon that can still be scored; advanced when an
	/// icon is judged or retired, decremented whenever an icon is removed.
	/// </summary>
	private int nextRem, nextNun;
	/// <summary>
	/// Horizontal positions written to every icon on each move, replacing the x given at creation.
	/// </summary>
	private float nunchukX, remoteX, bothX;
	
	private List<WbMgPlayHorse01Item> remList;
	private int remoteItemHeight = 80;
	
	private List<WbMgPlayHorse01Item> bothList;
	
	// Mini-Game-Variables
	public float petTime = 60.0f;
	/// <summary>
	/// Acceleration magnitudes that getAction must strictly exceed before it counts a nunchuk or
	/// remote movement.
	/// </summary>
	public float nunchukSensitivity, wiimoteSensitivity;
	/// <summary>
	/// Points for each correctly timed icon, before any combo bonus.
	/// </summary>
	private int pointsRightMovement = 28;
	/// <summary>
	/// Nunchuk and remote icons are only judged once their y reaches this value, so icons near the
	/// top cannot be hit or missed early.
	/// </summary>
	private float controllerCheckBorder = 200.0f;
	
	// Vet Animations
	
	private int curAction;
	private int pointsCorrectCombo;
	/// <summary>
	/// distance is the spawn spacing in pixels and velocity the fall speed in pixels per second;
	/// with 80 and 220 an entry is used about every 0.36 s and icons fall 80 px apart, one icon
	/// height.
	/// </summary>
	public float distance = 80, velocity = 220;
	/// <summary>
	/// Script used in order: 0 spawns nothing, 1 a nunchuk icon, 2 a remote icon, 3 an icon for
	/// both; checkCombos reads it backwards.
	/// </summary>
	public int[] actionsLists;
	/// <summary>
	/// Number of script entries already used, so the newest used entry sits at tmpActionCount - 1.
	/// </summary>
	private int tmpActionCount;
	/// <summary>
	/// Pixels travelled since the last spawn; createIcon runs the combo check at half of distance
	/// and the next spawn at the full distance.
	/// </summary>
	private float velocityTime;
	/// <summary>
	/// Seconds the twirl particles have been emitting; they are switched off after one second.
	/// </summary>
	private float twirlTime;
	
	/// <summary>
	/// Set by checkCombos to the combo's number; playNextAnimation only tells 5 apart from the
	/// rest.
	/// </summary>
	private int animationNumber;
	private bool comboAktivated;
	/// <summary>
	/// Keeps checkCombos to one run per spawn interval.
	/// </summary>
	private bool checkedCombo;
	
	// Music
	private string currentDanceMusic;
	public string danceMusic1;
	public string danceMusic2;
	public string danceMusic3;
	public string danceMusic4;
	
	// Particel
	public GameObject danceParticel;
	public GameObject twirlParticel;


	
	private string petStringTime;
	
	private bool isCountdownStarted = false;
	
	/// <summary>
	/// Stream handed back when pausing; an earlier one is stopped and deleted before being
	/// replaced, and gameLogicContinue resumes it.
	/// </summary>
	private WbSoundStream pausedStream;


	// ##########################################################################
	// # Master Interfaces
	// ##########################################################################


	protected override void sceneSetup() {
		base.sceneSetup();
		
		

		WbCursor.getInstance().disableCursor(true);
		currentVet.enableTA(true);
		
		currentVet.transform.localPosition = destGamePosition;
		currentVet.transform.localEulerAngles = destGameRotation;
		currentVet.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		

		
		// Idle loops on layer 0 while the one-shot moves sit on layer 1, so a cross-faded move
		// plays over the idle and the idle shows again when it ends.
		currentVet.animation["dance_idle"].wrapMode = WrapMode.Loop;
		currentVet.animation["dance_idle"].layer = 0;
		
		currentVet.animation["dance_rotation"].wrapMode = WrapMode.Once;
		currentVet.animation["dance_rotation"].layer = 1;
		
		currentVet.animation["dance_clap"].wrapMode = WrapMode.Once;
		currentVet.animation["dance_clap"].layer = 1;
		
		currentVet.animation["dance_forward"].wrapMode = WrapMode.Once;
		currentVet.animation["dance_forward"].layer = 1;
		
		currentVet.animation["dance_handsforward"].wrapMode = WrapMode.Once;
		currentVet.animation["dance_handsforward"].layer = 1;
		
		currentVet.animation["dance_handsup"].wrapMode = WrapMode.Once;
		currentVet.animation["dance_handsup"].layer = 1;
		
		currentVet.changeDressToSport();
	}
	
	
	// Pause-Methoden
	protected override void gameLogicInitializing () {
		// Fresh lists are made on every initialization and passed to the GUI again, so after a
		// reset the GUI still draws the lists this class fills.
		nunList = new List<WbMgPlayHorse01Item>();
		remList = new List<WbMgPlayHorse01Item>();

		bothList = new List<WbMgPlayHorse01Item>();

		( (WbMgDanceVetGui) gui ).setNunchuk(nunList);
		( (WbMgDanceVetGui) gui ).setRemote(remList);
		( (WbMgDanceVetGui) gui ).setBoth(bothList);

		mgStates = WbMgDanceVetStates.Countdown;
		
		// The value shown is petTime times 60, truncated; e.g. 60 s gives 3600.
		petStringTime = ConvertTimeToString((int)(petTime*60));
		gui.setTime(petStringTime);
		
		hitAreaRect = ( (WbMgDanceVetGui) gui).getHitAreaRect();
		
		nunchukX = 31;
		remoteX = 90;
		bothX = 32;
		
		tmpActionCount = 0;
		animationNumber = 0;
		comboAktivated = false;
		checkedCombo = false;
		velocityTime = 0;
		nextNun = 0;
		nextRem = 0;
		
		// Uses the first script entry at once, so the first icon exists before the spawn timer has
		// covered a full distance.
		makeAction();
	}

	protected override void gameLogicReset() {
		// Restored before gameLogicInitializing, which formats it for the display.
		petTime = 60.0f;
		gameLogicInitializing();
		WbCursor.getInstance().disableCursor(true);
		this.gui.resetGuiFading();
		isCountdownStarted = false;		
		this.gui.resetCountdown();
		mgPoints = 0;
		isRunning = true;
		twirlTime = 0;
		
		gui.setPoints((int)mgPoints);
	}
	
	protected override void gameLogicPaused() {
		
		// Freezes each clip with speed zero instead of stopping it, so gameLogicContinue can
		// resume at speed 1.
		foreach(AnimationState state in currentVet.animation) {				
			state.speed = 0.0f;
		}
		
		WbCursor.getInstance().showCursor(true);
		
		danceParticel.particleEmitter.emit = false;
	
	
		if(pausedStream != null) {
			pausedStream.stop();
			WbAudioProvider.getInstance().deleteStream(pausedStream);
			pausedStream = null;
		}
	
		pausedStream = WbAudioBgController.getInstance().pauseCurrentMusicStartOther(mgBgMusic,1.0f);
		
	}
	
	protected override void gameLogicContinue() {
		foreach(AnimationState state in currentVet.animation) {				
			state.speed = 1.0f;
		}
		
		WbCursor.getInstance().showCursor(false);
		danceParticel.particleEmitter.emit = true;


		if(pausedStream != null) {
			WbAudioBgController.getInstance().countinueStoppedStream(pausedStream,1.0f);
			pausedStream = null;
		}
		
	}
	
	/// <summary>
	/// Advances one frame; Exit returns false, and Countdown returns before the twirl and timer
	/// code, so petTime does not run down during the countdown.
	/// </summary>
	protected override bool gameLogicRunning () {

		switch(mgStates) {
		case WbMgDanceVetStates.Countdown :
			countdown();
			return true;
			
		case WbMgDanceVetStates.Dancing :
			// createIcon runs first so a spawn or armed combo is in place before the controllers
			// are read and icons judged against this frame's action.
			createIcon();
			this.curAction = getAction();
			checkNunchuk();
			checkRemote();
			checkBoth();
			break;
			
		
			
		case WbMgDanceVetStates.Exit :
			exitMg();
			return false;
		}
		
		// Man muss schnell genug drehen, sonnst bleibt der Partikel nach dem Drehen noch bestehen
		if(this.twirlParticel.particleEmitter.emit) {
			twirlTime += Time.deltaTime;
			if( twirlTime > 1.0f) {
				twirlTime = 0;
				this.twirlParticel.particleEmitter.emit = false;
			}
		}

		// On timeout the phase becomes Exit, so exitMg runs on the next frame; the time is clamped
		// to 0 for display.
		if(petTime < 0.0) {
			WbMessageConsole.printMessage("MG-Dance Zeit abgelaufen.",WbMessageType.Info);
			WbAudioBgController.getInstance().playMusic(mgBgMusic,1.0f);
			mgStates = WbMgDanceVetStates.Exit;
			petTime = 0;
		} else {
			petTime -= Time.deltaTime;
		}
		
		petStringTime = ConvertTimeToString((int)(petTime*60));

		gui.setPoints((int)mgPoints);
		gui.setTime(petStringTime);

		return isRunning;
	}
	
	protected override void sceneRestore () {
		
		currentVet.changeDressToAllday(false);
		
		WbMessageConsole.printMessage("MiniGame sceneRestore()",WbMessageType.Info);
		
		// Destroys each prefab instance held in mgPrefabComponent and empties the map before the
		// base restore runs.
		foreach(KeyValuePair<string, GameObject> obj in mgPrefabComponent) {
			WbMessageConsole.printMessage("GameObject ( "+obj.Value.name+" ) wird zerstoert.",WbMessageType.Info);
			Destroy(obj.Value);
		}
		mgPrefabComponent.Clear();
		
		if(pausedStream != null) {
			pausedStream.stop();
			WbAudioProvider.getInstance().deleteStream(pausedStream);
			pausedStream = null;
		}
		
		base.sceneRestore();
	}
	
	// ##########################################################################
	// # Methods
	// ##########################################################################

	private void exitMg() {
		// Re-enables the cursor, returns the vet to idle02 and stops both particle systems.
		this.cursor.disableCursor(false);
		this.cursor.resetCursor();
		this.currentVet.animation.CrossFade("idle02",0.5f);
	
		danceParticel.particleEmitter.emit = false;
		twirlParticel.particleEmitter.emit = false;
		
		isRunning = false;
	}
	
	void makeNunchuk() {
		WbMgPlayHorse01Item newItem = new WbMgPlayHorse01Item();
		// Icons start at y 0 and fall as y grows until they pass Screen.height; this x only lasts
		// until the first move.
		newItem.setPosition(new Vector2(Screen.width - 30,0));
		newItem.setState(WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL);
		nunList.Add(newItem);
	}
	
	void makeRemote() {
		WbMgPlayHorse01Item newItem = new WbMgPlayHorse01Item();
		newItem.setPosition(new Vector2(Screen.width,0));
		newItem.setState(WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL);
		remList.Add(newItem);
	}
	
void makeBoth() {
		WbMgPlayHorse01Item newItem = new WbMgPlayHorse01Item();
		newItem.setPosition(new Vector2(Screen.width, 0));              
		newItem.setState(WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL);
		bothList.Add(newItem);
	}
	
	void makeAction() {
		// Past the end of the script nothing more spawns and tmpActionCount stops growing.
		if(tmpActionCount >= this.actionsLists.Length) return;
		
		
		
		// Values other than 0 to 3 spawn nothing but still use up their entry.
		switch(this.actionsLists[tmpActionCount++]) {
		case 0 :
			break;
			
		case 1 :
			makeNunchuk();
			break;
			
		case 2 :
			makeRemote();
			break;
			
		case 3 :
			makeBoth();
			break;
		}
	}
	/// <summary>
	/// Looks back from index tmpActionCount - 2 for fixed patterns and arms comboAktivated with a
	/// bonus. Read oldest first, they are 1,2,1,0 or 2,1,2,0 for 80 points (preceded by a 0 once
	/// eight entries are used), 0,2,1,2,1,3 for 100, 0,1,1,2,1,2 for 150 and 0,2,2,3,1,1 for 175.
	/// </summary>
	void checkCombos() {
		int counter = 2;
		// Fewer than five used entries cannot hold the shortest pattern; comboAktivated then keeps
		// its previous value.
		if(tmpActionCount < counter + 3) return;
		
		
		// With five to seven entries only the four-entry patterns fit; e.g. script 1,2,1,0,x after
		// five entries gives [3]=0, [2]=1, [1]=2, [0]=1 and matches. A miss here also returns
		// without clearing comboAktivated.
		if(tmpActionCount < counter + 6) {
			if((this.actionsLists[tmpActionCount - (counter + 1)] == 1 && this.actionsLists[tmpActionCount - (counter + 2)] == 2 && this.actionsLists[tmpActionCount - (counter + 3)] == 1 && this.actionsLists[tmpActionCount - counter] == 0 )
				|| (this.actionsLists[tmpActionCount - counter] == 0 && this.actionsLists[tmpActionCount - (counter + 1)] == 2 && this.actionsLists[tmpActionCount - (counter + 2)] == 1 && this.actionsLists[tmpActionCount - (counter + 3)] == 2 )
				) 
			{
				animationNumber = 2;
				this.pointsCorrectCombo = 80;
				comboAktivated = true;
				return;
			}
			return;
		}
		
		// From eight entries on, the 80-point patterns also need a 0 before them, and the patterns
		// below reach back to index tmpActionCount - 8.
		if((this.actionsLists[tmpActionCount - (counter + 1)] == 1 && this.actionsLists[tmpActionCount - (counter + 2)] == 2 && this.actionsLists[tmpActionCount - (counter + 3)] == 1 && this.actionsLists[tmpActionCount - (counter + 4)] == 0 && this.actionsLists[tmpActionCount - counter] == 0 )
			|| (this.actionsLists[tmpActionCount - counter] == 0 && this.actionsLists[tmpActionCount - (counter + 1)] == 2 && this.actionsLists[tmpActionCount - (counter + 2)] == 1 && this.actionsLists[tmpActionCount - (counter + 3)] == 2 && this.actionsLists[tmpActionCount - (counter + 4)] == 0)) {
			animationNumber = 2;
			this.pointsCorrectCombo = 80;
			comboAktivated = true;
			return;
		}
		
		if(this.actionsLists[tmpActionCount - (counter + 1)] == 3 && this.actionsLists[tmpActionCount - (counter + 2)] == 1 && this.actionsLists[tmpActionCount - (counter + 3)] == 2 && this.actionsLists[tmpActionCount - (counter + 4)] == 1
			&& this.actionsLists[tmpActionCount - (counter + 5)] == 2 && this.actionsLists[tmpActionCount - (counter + 6)] == 0) {
			
			animationNumber = 3;
			this.pointsCorrectCombo = 100;
			comboAktivated = true;
			return;
		}
		
		if(this.actionsLists[tmpActionCount - (counter + 1)] == 2 && this.actionsLists[tmpActionCount - (counter + 2)] == 1 && this.actionsLists[tmpActionCount - (counter + 3)] == 2 && this.actionsLists[tmpActionCount - (counter + 4)] == 1
			&& this.actionsLists[tmpActionCount - (counter + 5)] == 1 && this.actionsLists[tmpActionCount - (counter + 6)] == 0) {
			
			animationNumber = 4;
			this.pointsCorrectCombo = 150;
			comboAktivated = true;
			return;
		}
		
		if(this.actionsLists[tmpActionCount - (counter + 1)] == 1 && this.actionsLists[tmpActionCount - (counter + 2)] == 1 && this.actionsLists[tmpActionCount - (counter + 3)] == 3 && this.actionsLists[tmpActionCount - (counter + 4)] == 2
			&& this.actionsLists[tmpActionCount - (counter + 5)] == 2 && this.actionsLists[tmpActionCount - (counter + 6)] == 0) {
			
			// Only this pattern sets 5, the one number that makes playNextAnimation play the
			// rotation.
			animationNumber = 5;
			this.pointsCorrectCombo = 175;
			comboAktivated = true;
			return;
		}
		// Reached only when eight or more entries are used and no pattern matched.
		comboAktivated = false;
	}
	
	void createIcon() {
		// Same per-frame step the icons fall, so spawn spacing in pixels equals icon spacing on
		// screen.
		velocityTime += velocity * Time.deltaTime;
		
		if(velocityTime > this.distance/2 && !checkedCombo) {
			checkCombos();
			checkedCombo = true;
		}
		
		if(velocityTime > this.distance) {
			
			makeAction();
			
			// Subtracting keeps the remainder, so spawns stay distance apart at any frame rate; at
			// most one entry is used per frame.
			velocityTime -=distance;
			checkedCombo = false;
		}
	}
	
	/// <summary>
	/// Judges only the icon at nextNun and only during a nunchuk-only action (1): right if its 80
	/// px span overlaps the hit area, wrong if it is still wholly above it, with y at least
	/// controllerCheckBorder in both cases.
	/// </summary>
	void checkNunchuk() {
		for(int i = 0; i < nunList.Count; i++) {
			if(curAction == 1 && i == nextNun && nunList[i].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {
				
				if(nunList[i].getPosition().y + nunchukItemHeight/2 > hitAreaRect.y) {
					if(nunList[i].getPosition().y - nunchukItemHeight/2 < hitAreaRect.y + hitAreaRect.height) {
						if(nunList[i].getPosition().y >= controllerCheckBorder) {
							mgPoints += pointsRightMovement;
							playNextAnimation();
							nunList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT);
							( (WbMgDanceVetGui) gui).setNunchukHitState(WbMgDanceVetGui.WbMgPlayHorse01HitState.Right);
						}
					}
				}
				if(nunList[i].getPosition().y + nunchukItemHeight/2 <= hitAreaRect.y) {
					if(nunList[i].getPosition().y >= controllerCheckBorder) {
						nunList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.WRONG);
						( (WbMgDanceVetGui) gui).setNunchukHitState(WbMgDanceVetGui.WbMgPlayHorse01HitState.Wrong);
					}
				}
			}
			// Once the icon's upper edge passes the hit area's bottom it is retired and nextNun
			// moves on, whether it was hit, missed or never judged.
			if(nunList[i].getPosition().y - nunchukItemHeight/2 >= hitAreaRect.y + hitAreaRect.height
				&& nunList[i].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE && i == nextNun) {
				
					++nextNun;
					nunList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE);
			}
			
			// Removing an icon shifts later icons down one index, hence the decrement.
			if(nunList[i].getPosition().y > Screen.height) {
				nunList.Remove(nunList[i]);
				--nextNun;
			} else  {
				nunList[i].setPosition(new Vector2(this.nunchukX,
					nunList[i].getPosition().y + velocity * Time.deltaTime));
				nunList[i].addDistance(velocity * Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// A remote action (2) only needs the icon at nextRem to have y at least controllerCheckBorder,
	/// not to be inside the hit area: with hitAreaRect.y at 300, an icon at 270 is right (270 + 40
	/// &gt; 300) and one at 250 wrong; either way nextRem advances at once.
	/// </summary>
	void checkRemote() {
		for(int i = 0; i < remList.Count; i++) {
			if(curAction == 2 && i == nextRem && remList[i].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {
				
				if(remList[i].getPosition().y >= controllerCheckBorder) {
					if(remList[i].getPosition().y + remoteItemHeight/2 > hitAreaRect.y) {
						
						mgPoints += pointsRightMovement;
						playNextAnimation();
						remList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT);
						( (WbMgDanceVetGui) gui).setRemoteHitState(WbMgDanceVetGui.WbMgPlayHorse01HitState.Right);
						++nextRem;
					} else {
						remList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.WRONG);
						( (WbMgDanceVetGui) gui).setRemoteHitState(WbMgDanceVetGui.WbMgPlayHorse01HitState.Wrong);
						++nextRem;
					}
				}
			}
			// Retires icons leaving the hit area; only unjudged NORMAL ones advance nextRem here,
			// since judged ones already did.
			if(remList[i].getPosition().y >= hitAreaRect.y + hitAreaRect.height && remList[i].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE) {
				if(remList[i].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {
					++nextRem;
				}
				remList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE);
			}
			
			if(remList[i].getPosition().y > Screen.height) {
				remList.Remove(remList[i]);
				--nextRem;
			} else {
				remList[i].setPosition(new Vector2(this.remoteX,
					remList[i].getPosition().y + velocity * Time.deltaTime));
				remList[i].addDistance(velocity * Time.deltaTime);
			}
		}
	}
	
/// <summary>
/// Scores every NORMAL icon inside a window around the hit area while both controllers move (action
/// 3); there is no next index, no wrong state and no controllerCheckBorder test, and both GUI
/// indicators show a hit.
/// </summary>
void checkBoth() {
	
	for(int i = 0 ; i < bothList.Count; i++)  {
		// E.g. for a hit area at y 300 with height 100, an icon counts when 250 < y < 390.
		if(bothList[i].getPosition().y > hitAreaRect.y - hitAreaRect.height * 0.5f
		&& bothList[i].getPosition().y - 40 < hitAreaRect.y + hitAreaRect.height * 0.5f
		&& curAction == 3 && bothList[i].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {
			
		
		
		
			mgPoints += pointsRightMovement;
			playNextAnimation();
			bothList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT);
			( (WbMgDanceVetGui) gui).setNunchukHitState(WbMgDanceVetGui.WbMgPlayHorse01HitState.Right);
			( (WbMgDanceVetGui) gui).setRemoteHitState(WbMgDanceVetGui.WbMgPlayHorse01HitState.Right);
		
		}
		
		
		
		if(bothList[i].getPosition().y > Screen.height) {
			bothList.Remove(bothList[i]);
		} else {
			bothList[i].setPosition(new Vector2(this.bothX,
				bothList[i].getPosition().y + velocity * Time.deltaTime));
			bothList[i].addDistance(velocity * Time.deltaTime);
		}
	}
}
	/// <summary>
	/// Both over threshold gives 3, nunchuk alone 1, remote alone 2, neither 0; a magnitude equal
	/// to the sensitivity does not count.
	/// </summary>
	int getAction() {
		
		if(WbInputProvider.currentProvider.getNunchukAcceleration().magnitude > nunchukSensitivity) {
			if(WbInputProvider.currentProvider.getControllerAcclearation().magnitude > wiimoteSensitivity) {
				return 3;
			}
		}

		if(WbInputProvider.currentProvider.getNunchukAcceleration().magnitude > nunchukSensitivity) {
			return 1;
		}

		if(WbInputProvider.currentProvider.getControllerAcclearation().magnitude > wiimoteSensitivity) {
			return 2;
		} else {
			return 0;
		}	
	}
	
	/// <summary>
	/// Starts the GUI countdown on the first call only, then waits each frame until the GUI reports
	/// the game running before switching to Dancing with idle, music and particles.
	/// </summary>
	void countdown() {
		
		if(!isCountdownStarted) {
			isCountdownStarted = true;
			gui.countdownStart();
		}
		
		if(gui.isGameRunning()) {
			gui.resetCountdown();
			mgStates = WbMgDanceVetStates.Dancing;
			
			currentVet.animation.CrossFade("dance_idle");
			
			currentDanceMusic = selectDanceMusic();
			WbAudioBgController.getInstance().playMusic(currentDanceMusic,1.0f,false);
			danceParticel.particleEmitter.emit = true;
			
		}
		
		
	}
	string selectDanceMusic() {
		
		// Integer Range excludes the upper bound, so 0 to 3 are drawn with equal odds.
		int ran = UnityEngine.Random.Range(0, 4);

		switch(ran) {
		case 0 :
			return this.danceMusic1;
		case 1 :
			return this.danceMusic2;
		case 2 :
			return this.danceMusic3;
		case 3 :
			return this.danceMusic4;
		default :
			return this.danceMusic4;
		}
	}
	
	/// <summary>
	/// Does nothing unless a combo is armed, so a plain correct hit only scores
	/// pointsRightMovement. When armed, combo 5 plays the rotation with twirl particles, stopped
	/// after a second by gameLogicRunning, and any other combo plays one of four moves at random;
	/// the bonus is then added, shown at screen centre, and the combo disarmed.
	/// </summary>
	void playNextAnimation() {
		if(comboAktivated) {
			if(animationNumber == 5) {
				this.currentVet.animation.CrossFade("dance_rotation");
				this.twirlParticel.particleEmitter.emit = true;
			} else {
				animationNumber = UnityEngine.Random.Range(0, 4);
				
				switch(animationNumber) {
				case 0 :
					this.currentVet.animation.CrossFade("dance_clap");
					break;
				case 1 :
					this.currentVet.animation.CrossFade("dance_forward");
					break;
				case 2 :
					this.currentVet.animation.CrossFade("dance_handsforward");
					break;
				case 3 :
					this.currentVet.animation.CrossFade("dance_handsup");
					break;
				default :
					this.currentVet.animation.CrossFade("dance_clap");
					break;
				}
			}
			
			this.gui.addArcardePoint(pointsCorrectCombo,new Vector2(Screen.width/2f,Screen.height/2f));
			this.mgPoints += pointsCorrectCombo;
			animationNumber = 0;	
			comboAktivated = false;
		}
	}
	
	/// <summary>
	/// Phases in order: Countdown until the GUI starts the game, Dancing until petTime runs out,
	/// then Exit.
	/// </summary>
	private enum WbMgDanceVetStates {
		Countdown,
		Dancing,
		Exit
	}
}
