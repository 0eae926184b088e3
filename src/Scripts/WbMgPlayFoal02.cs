using UnityEngine;
using System.Collections.Generic;

/**
 * WbMgPlayFoal02 V1.00
 * 
 * Minigame: Foal - Game II
 * 
 * 
 * (!) Following Mouse Events on available within a miniGame:
 * OnMouseDown(), OnMouseDrag(), OnMouseEnter(), OnMouseExit(), OnMouseOver(), OnMouseUp(), OnMouseUpAsButton()
 */
public partial class WbMgPlayFoal02 : WbMgPetMaster
{
	/// <summary>
	/// The state of the minigame.
	/// </summary>
	private WbMgPlayState playState;
	
	/// <summary>
	/// Get or set the game time
	/// </summary>
	public float gameTime = 60f;
	
	/// <summary>
	/// Get or set the walk speed of the foal.
	/// </summary>
	public float walkSpeed = 120f;
	
	/// <summary>
	/// Get or set the jump speed of the foal.
	/// </summary>
	public float jumpSpeed = 240f;
	
	/// <summary>
	/// Get or set the size of one field
	/// </summary>
	public int fieldSize = 50;
	
	/// <summary>
	/// The string-representation of the current game time.
	/// </summary>
	private string gameStringTime;
	
	/// <summary>
	/// The vector that represents the position of the wiimote's analog stick.
	/// </summary>
	private Vector2 nunchukPos;
	
	/// <summary>
	/// The nunchuk position on the last frame.
	/// </summary>
	private Vector2 oldNunchukPos;

	/// <summary>
	/// The walked distance.
	/// </summary>
	private float walkedDistance = 0;
	
	/// <summary>
	/// The tmp object select.
	/// </summary>
	private int tmpObjectSelect = 0;
	
	/// <summary>
	/// The object count.
	/// </summary>
	private int objectCount = 0;
	
	/// <summary>
	/// The hurdle anchor.
	/// </summary>
	private int hurdleAnchor = 0;
	
	/// <summary>
	/// The spawn area.
	/// </summary>
	private bool[,] spawnArea;
	
	/// <summary>
	/// The target position.
	/// </summary>
	private Vector3 targetPosition = new Vector3();
	
	/// <summary>
	/// The zoom time.
	/// </summary>
	private float zoomTime = 0f;
	
	/// <summary>
	/// The damping value
	/// </summary>
	public float dampingValue;
	
	/// <summary>
	/// The rotate speed.
	/// </summary>
	private float rotateSpeed = 250f;
	
	/// <summary>
	/// The direction.
	/// </summary>
	private Direction nunchukDirection;
	private Direction actDirection = Direction.Down;
	private Direction destDirection = Direction.None;
	private int rotValue = 0;
	private bool changeDirection = false;
	private int destRotValue = 0;
	private bool falseAnimPlayed = false;
	private bool falseRotationDone = false;
	
	/// <summary>
	/// The bounds.
	/// </summary>
	public float upperBound;
	public float lowerBound;
	public float leftBound;
	public float rightBound;
	
	/// <summary>
	/// The hurdle distance check.
	/// </summary>
	public float hurdleDistanceCheck;
	
	/// <summary>
	/// The correct jump movement.
	/// </summary>
	private bool correctJumpMovement = false;
	
	/// <summary>
	/// The jump points.
	/// </summary>
	private float jumpPoints = 0;
	
	/// <summary>
	/// The distance to jump.
	/// </summary>
	public float distanceToJump;
	
	/// <summary>
	/// The hurdle front collision distance;
	/// </summary>
	private float hurdleFrontCollisionDistance = 50f;
	
	/// <summary>
	/// The hurdle side collision distance.
	/// </summary>
	public float hurdleSideCollisionDistance;
	
	/// <summary>
	/// The hurdle distance.
	/// </summary>
	private float hurdleDistance;
	
	/// <summary>
	/// The rotate.
	/// </summary>
	private bool rotate;
	
	/// <summary>
	/// The rot time.
	/// </summary>
	private float rotTime = 0f;
	
	/// <summary>
	/// The false distance.
	/// </summary>
	private float falseDistance;
	
	/// <summary>
	/// The false rotation time.
	/// </summary>
	private float falseRotationTime = 0f;
	
	/// <summary>
	/// The rigid body added.
	/// </summary>
	private bool rigidbodyAdded = false;
	
	/// <summary>
	/// The is running.
	/// </summary>
	private bool isRunning;
	
	/// <summary>
	/// The is time on.
	/// </summary>
	private bool isTimeOn;
	
	/// <summary>
	/// The is countdown started.
	/// </summary>
	private bool isCountdownStarted;
	
	/// <summary>
	/// The walking rect.
	/// </summary>
	private Rect walkingRect;
	
	/// <summary>
	/// The tmp.
	/// </summary>
	private GameObject tmp;
	
	/// <summary>
	/// The lanes.
	/// </summary>
	private int lanes = 20;
	
	/// <summary>
	/// The max spawn points.
	/// </summary>
	private float maxSpawnPoints;
	
	/// <summary>
	/// The act lanes.
	/// </summary>
	private Vector2 actLanes;
	
	/// <summary>
	/// The last anchor point.
	/// </summary>
	private Vector3 lastAnchorPoint;
	
	/// <summary>
	/// The hurdle lanes.
	/// </summary>
	private Vector2 hurdleLanes;
	
	/// <summary>
	/// The spawn area.
	/// </summary>
	public Texture2D maskGrass;
	
	/// <summary>
	/// The spawn area.
	/// </summary>
	public Texture2D maskFilthyGrass;
	
	/// <summary>
	/// The spawn area.
	/// </summary>
	public Texture2D maskLehm;
	
	/// <summary>
	/// -- Prefab Items --
	/// </summary>
	
	/// <summary>
	/// Gets or sets the prefab bush
	/// </summary>
	public GameObject foa_game_area;
	
	/// <summary>
	/// Gets or sets the prefab blocks
	/// </summary>
	public GameObject block_0;
	
	/// <summary>
	/// Gets or sets the prefab golden horseshoe.
	/// </summary>
	public GameObject spawn_item_0;
	
	/// <summary>
	/// Gets or sets the prefab present.
	/// </summary>
	public GameObject spawn_item_1;
	
	/// <summary>
	/// Gets or sets the prefab bug box.
	/// </summary>
	public GameObject spawn_item_2;
	
	/// <summary>
	/// Gets or sets the prefab horseshoe.
	/// </summary>
	public GameObject spawn_item_3;
	
	/// <summary>
	/// Gets or sets the prefab poo.
	/// </summary>
	public GameObject spawn_item_4;
	
	/// <summary>
	/// Gets or sets the prefab egg.
	/// </summary>
	public GameObject spawn_item_5;

	/// <summary>
	/// Gets or sets the prefab pickup particles
	/// </summary>
	public GameObject pickupParticles;
	
	/// <summary>
	/// Store the state of the minigame.
	/// </summary>
	private bool stateInitialized = false;
	
	/// <summary>
	/// Called when the minigame is loaded.
	/// Use this function to set up all assets, prefabs and other thinks
	/// </summary>
	protected override void sceneSetup() {
		// call sceneSetup() from super class
		base.sceneSetup();
		
		//Animation-Settings
		selectedAnimal.animation["trab"].layer = 0;
		// trab loops on layer 0, while false and bounce play once on layer 1 at full weight. They
		// override the trot and then hand back to it.
		selectedAnimal.animation["trab"].wrapMode = WrapMode.Loop;
		
		selectedAnimal.animation["false"].layer = 1;
		selectedAnimal.animation["false"].weight = 1.0f;
		selectedAnimal.animation["false"].wrapMode = WrapMode.Once;
		
		selectedAnimal.animation["bounce"].layer = 1;
		selectedAnimal.animation["bounce"].weight = 1.0f;
		selectedAnimal.animation["bounce"].wrapMode = WrapMode.Once;
		
		foa_game_area.name = "Mg_PlayFoal02__Area";
		pickupParticles.name = "Mg_PlayFoal02_PickupParticles";
		
  		// Prepare Spawn-Field - Parent Layer für so Stuff
        mgPrefabComponent.Add("FoalItems",new GameObject("FoalItems"));
    	// FoalItems has no parent, so this is also its world position. walkingRect and all item
    	// positions depend on it.
    	mgPrefabComponent["FoalItems"].transform.localPosition = new Vector3(100.0f, 0.0f, -99600.0f);
		mgPrefabComponent["FoalItems"].transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		mgPrefabComponent["FoalItems"].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		mgPrefabComponent["FoalItems"].name = "Mg_PlayFoal02_FoalItems";
   		// ----
		
		//Grassmask
		tmp = GameObject.Find("Mg_PlayFoal02__Area/hotwire_groundplane");
		tmp.renderer.material.SetTexture("_Mask1", maskGrass);
		tmp.renderer.material.SetTexture("_Mask2", maskFilthyGrass);
		tmp.renderer.material.SetTexture("_Mask3", maskLehm);

		// call cursor.showCursor() explicit because gameLogicReset() its not called
		cursor.showCursor(false);
		
		//Create the Masks
		spawnArea = new bool[lanes, lanes];
	}
	
	/// <summary>
	/// This function is called each time when the player replay this minigame.
	/// Use this function to reset all game-related logic
	/// 
	/// This function is always called BEFORE the intro sequence starts
	/// </summary>
	protected override void gameLogicReset() {
		
		// Use this function to reset the game logic!
		
        //Remove all elements
        foreach(KeyValuePair<string, GameObject> element in mgPrefabComponent) {
            Object.Destroy(element.Value);
        }
		// Object.Destroy is deferred until the end of the frame, so the loop does not change the
		// dictionary while iterating. Clearing afterwards drops every key, so Add does not meet
		// old keys.
		mgPrefabComponent.Clear();
		// SPAWN keys are built from this counter, so it restarts together with the empty
		// dictionary.
		objectCount = 0;
		
  		// Prepare Spawn-Field - Parent Layer für so Stuff
        mgPrefabComponent.Add("FoalItems",new GameObject("FoalItems"));
    	mgPrefabComponent["FoalItems"].transform.localPosition = new Vector3(100.0f, 0.0f, -99600.0f);
		mgPrefabComponent["FoalItems"].transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		mgPrefabComponent["FoalItems"].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		mgPrefabComponent["FoalItems"].name = "Mg_PlayFoal02_FoalItems";
		// ----
		
        //Startup e.g. intro sequence and Countdown
        gameLogicInitializing();
		
		// Set Catchting Tiere back
		sceneCam.transform.localPosition = camPosition;
		sceneCam.transform.localEulerAngles = camRotation;

		//Default Einstellungen
		// Stop Countdown
		isCountdownStarted = false;

		// State noch nicht initialsiert
		stateInitialized = false;

		cursor.showCursor(false);
		// Startwerte, falls Spiel zurückgesetzt wird.
		isRunning = true;
		changeDirection = false;
		falseAnimPlayed = false;
		falseRotationDone = false;

		//Zoom zurücksetzen
		playState = WbMgPlayState.Zooming;
		
		// Set the score back to 0.
		mgPoints = 0;
		gui.setPoints((int) mgPoints);
	}
	
	/// <summary>
	/// Is called when the game is running.
	/// This function is only called if the player is not paused, game not over and the intro sequence is finished.
	/// </summary>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// Use this function to validate if the game should end by its game logic.
	/// Return TRUE if the gameplay should continue, FALSE to end the minigame and open the continue/replay menu
	/// </returns>
	protected override bool gameLogicRunning() {
		
		/**
		 * If the playState is
		 * 
		 * Zoom -> Animates the camera
		 * Countdown -> Wait until countdown is finished
		 * Walking -> Start the game
		 */
		switch(playState) {
		    // Zooming and Countdown return early, so the clock and the points are not updated
		    // until walking starts.
		    case WbMgPlayState.Zooming:
		        Zooming();
		        return true;
		    case WbMgPlayState.Countdown:
		        Countdown();
		        return true;
		    case WbMgPlayState.Walking:
		        walk();
				moveCam();
				checkJump();
		        break;
			case WbMgPlayState.False:
				falseMovement();
				break;
			case WbMgPlayState.Jump:
				jumpOverHurdle();
				moveCam();
				break;
		}

		if(isTimeOn == false) {
			isTimeOn = true;
		}

		// Once time is up the game ends on this frame, because isRunning is returned as false
		// below.
		if(gameTime < 0.0f) {
			isTimeOn = false;
			WbMessageConsole.printMessage("MG-Streicheln Zeit abgelaufen.", WbMessageType.Info);
			cursor.disableCursor(false);
			cursor.resetCursor();
			selectedAnimal.animation.CrossFade("idle");
			isRunning = false;
		} else {
			// update the time which is shown on the user interface
			gameTime -= Time.deltaTime;
			// The value passed is the remaining seconds times 60, so 59.5 s gives 3570.
			gameStringTime = WbMgMaster.ConvertTimeToString((int) (gameTime * 60));
			
			//Send to GUI
			gui.setTime(gameStringTime);
		}

		// update the game points which is shown on the user interface
		gui.setPoints((int) mgPoints);

		return isRunning;
	}
	
	/// <summary>
	/// This function is called each time the player continues a paused minigame.
	/// Use this function to do any action which should occur in this case.
	/// 
	/// This function is called after the player clicked CONTINUE in the pause menu
	/// </summary>
	protected override void gameLogicContinue() {
		// call cursor.showCursor() explicit because gameLogicPaused() its not called
		cursor.showCursor(false);
		
		// start any animation activity
		foreach(AnimationState anim in selectedAnimal.animation) {
			anim.speed = 1;
		}
	}
	
	/// <summary>
	/// This function is called when the player opens the pause menu.
	/// Use this function to do any action which pauses in-game activity.
	/// </summary>
	protected override void gameLogicPaused() {
		// stop any animation activity
		cursor.resetCursor();
		foreach(AnimationState anim in selectedAnimal.animation) {
			// Speed 0 freezes every animation state during the pause; gameLogicContinue sets it
			// back to 1.
			anim.speed = 0;
		}
	}
	
	/// <summary>
	/// This function is called each time the minigame is closed and all resources are cleared.
	/// Use this function to do any clearup you desire.
	/// 
	/// Any gameObjects you have placed inside the scene will be destroyed by default
	/// </summary>
	protected override void sceneRestore() {
		//Grassmask aufräumen
		WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);
		tmp = GameObject.Find("Mg_PlayFoal02__Area/hotwire_groundplane");
		tmp.renderer.material.SetTexture("_MainTex", null);
		tmp.renderer.material.SetTexture("_MainTex2", null);
		tmp.renderer.material.SetTexture("_MainTex3", null);
		tmp.renderer.material.SetTexture("_MainTex4", null);
		tmp.renderer.material.SetTexture("_Mask1", null);
		tmp.renderer.material.SetTexture("_Mask2", null);
		tmp.renderer.material.SetTexture("_Mask3", null);
		
        // Destroy all created prefab objects
        foreach(KeyValuePair<string, GameObject> element in mgPrefabComponent) {
			WbMessageConsole.printMessage("GameObject ( " + element.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            Object.Destroy(element.Value);
        }
		tmp = null;
		mgPrefabComponent.Clear();
		
		// call super class to clear the resources
		base.sceneRestore();
	}
	
	/// <summary>
	/// Creates the game area.
	/// </summary>
	private void createGameArea()
	{
		//Create Blocks
		createBlockObject();
		
		
		//Create all Spawn-Points
		for(int i = 0; i < maxSpawnPoints; i++) {
			createSpawnPoint();
		}
	}
	
	/// <summary>
	/// Gets a SpawnArea where the ressources are.
	/// </summary>
	private int getPoint(int type) {
		
		int lane, lanefinal;
		int tmptype, tmpstart, tmpend, tmpanchorstart, tmpanchorend, tmpanchor;
		
		List<int> anchors =  new List<int>();
		
		// The foal's own field and its up to four neighbours are marked taken for this draw only,
		// so no item or hurdle is placed on or next to the foal. Their earlier values are written
		// back after the draw.
		bool[] surparray = new bool[5];
		if(actLanes.x < lanes-1) {				//rechts
			surparray[0] = spawnArea[(int) actLanes.x+1, (int) actLanes.y];
			spawnArea[(int) actLanes.x+1, (int) actLanes.y] = false;
		}
		if(actLanes.y < lanes-1) {				//unten
			surparray[1] = spawnArea[(int) actLanes.x, (int) actLanes.y+1];
			spawnArea[(int) actLanes.x, (int) actLanes.y+1] = false;
		}
			// The foal's own field always exists, so it needs no range check.
			surparray[2] = spawnArea[(int) actLanes.x, (int) actLanes.y];
			spawnArea[(int) actLanes.x, (int) actLanes.y] = false;
		if(actLanes.x > 0) { 					//links
			surparray[3] = spawnArea[(int) actLanes.x-1, (int) actLanes.y];
			spawnArea[(int) actLanes.x-1, (int) actLanes.y] = false;
		}
		if(actLanes.y > 0) { 					//oben
			surparray[4] = spawnArea[(int) actLanes.x, (int) actLanes.y-1];
			spawnArea[(int) actLanes.x, (int) actLanes.y-1] = false;
		}
		
		switch(type) {
			case 0: //All
				tmpstart = 0;
				tmpend = lanes;
				tmpanchorstart = 0;
				tmpanchorend = lanes;
				break;
			case 1: //Präsente
				tmpstart = 2;
				tmpend = lanes-2;
				tmpanchorstart = 2;
				tmpanchorend = lanes-2;
				break;
			case 2: //Mist
				tmpstart = 1;
				tmpend = lanes-1;
				tmpanchorstart = 1;
				tmpanchorend = lanes-1;
				break;
			default: //All
				tmpstart = 1;
				tmpend = lanes-1;
				tmpanchorstart = 1;
				tmpanchorend = lanes-1;
				break;
		}
		
		//Random anchor
		tmpanchor = Random.Range(tmpanchorstart, tmpanchorend); //anchorpoint
		
		//all cols
		for(tmptype = tmpstart; tmptype < tmpend; tmptype++) {
			if(spawnArea[tmptype, tmpanchor]) {
				anchors.Add(tmptype);
			}
		}
		
		//final col
		lane = anchors[Random.Range(0, anchors.Count)];
		spawnArea[lane, tmpanchor] = false;
		
		// The fields are restored only after the draw. The chosen field was free, so it is never
		// one of these five and stays taken.
		if(actLanes.x < lanes-1) {				//rechts
			spawnArea[(int) actLanes.x+1, (int) actLanes.y] = surparray[0];
		}
		if(actLanes.y < lanes-1) {				//unten
			spawnArea[(int) actLanes.x, (int) actLanes.y+1] = surparray[1];
		}
			spawnArea[(int) actLanes.x, (int) actLanes.y] = surparray[2];
		if(actLanes.x > 0) {					//links
			spawnArea[(int) actLanes.x-1, (int) actLanes.y] = surparray[3];
		}
		if(actLanes.y > 0) {					//oben
			spawnArea[(int) actLanes.x, (int) actLanes.y-1] = surparray[4];
		}

		// Packs the field into one number as row times lanes plus column. With 20 lanes, row 3 and
		// column 7 give 67, and freePoint splits 67 back into column 67 % 20 = 7 and row 67 / 20 =
		// 3.
		lanefinal = tmpanchor * lanes + lane;
		
		return lanefinal;
	}
	
	private void freePoint(int spawnPointNumber) {
		// The first index is the column and the second the row, as in getPoint.
		spawnArea[spawnPointNumber % lanes, spawnPointNumber / lanes] = true;
	}
	
	private void createSpawnPoint() {
		// The int range 0 to 6 yields 0 to 5, one value per spawn item prefab.
		tmpObjectSelect = Random.Range(0, 6);
		int t = getPoint(0);
		
		// FoalItems has no parent, so its local space is offset from world space by its own
		// position. With walkingRect.x = 1200, the item lands at world x 1300 - 50 * column and
		// world z -101050 + 50 * row, the same grid actLanes reads from the foal.
		Vector3 tmpvector = new Vector3((walkingRect.x - (fieldSize * (t % lanes))), 0.0f, (walkingRect.y + (fieldSize * (t / lanes))));
		objectCount++;
		
		int points = 0;
		
		// Instantiate gewünschte Spawn-Objekte
		switch(tmpObjectSelect) {
			case 0:
				mgPrefabComponent.Add("SPAWN_" + objectCount, (GameObject) Instantiate(spawn_item_0));
				points = 225;
				tmpvector = new Vector3(tmpvector.x, 20.7f, tmpvector.z);
				break;
			case 1:
				mgPrefabComponent.Add("SPAWN_" + objectCount, (GameObject) Instantiate(spawn_item_1));
				points = 275;
				tmpvector = new Vector3(tmpvector.x, 14.35f, tmpvector.z);
				break;
			case 2:
				mgPrefabComponent.Add("SPAWN_" + objectCount, (GameObject) Instantiate(spawn_item_2));
				points = 250;
				tmpvector = new Vector3(tmpvector.x, 33f, tmpvector.z);
				break;
			case 3:
				mgPrefabComponent.Add("SPAWN_" + objectCount, (GameObject) Instantiate(spawn_item_3));
				points = 275;
				tmpvector = new Vector3(tmpvector.x, 26f, tmpvector.z);
				break;
			case 4:
				mgPrefabComponent.Add("SPAWN_" + objectCount, (GameObject) Instantiate(spawn_item_4));
				points = 250;
				tmpvector = new Vector3(tmpvector.x, 3.2f, tmpvector.z);
				break;
			case 5:
				mgPrefabComponent.Add("SPAWN_" + objectCount, (GameObject) Instantiate(spawn_item_5));
				points = 225;
				tmpvector = new Vector3(tmpvector.x, 52f, tmpvector.z);
				break;
		}
		
		mgPrefabComponent["SPAWN_" + objectCount].name = "Mg_PlayFoal02_Spawn_" + objectCount;
		mgPrefabComponent["SPAWN_" + objectCount].transform.parent = mgPrefabComponent["FoalItems"].transform;
		mgPrefabComponent["SPAWN_" + objectCount].transform.localPosition = tmpvector;
		
		WbMgPlayFoalPointObject t_Spawn = (WbMgPlayFoalPointObject) mgPrefabComponent["SPAWN_" + objectCount].GetComponent("WbMgPlayFoalPointObject");
		t_Spawn.initializePointObject(objectCount, points, t, this);
	}
	
	/// <summary>
	/// Zooms the cam.
	/// </summary>
	void Zooming() {

		// zoomTime grows by 0.5 per second, and the state changes once it passes 0.4, after about
		// 0.8 s. Each frame lerps from the current camera position, so the approach slows as the
		// camera nears the target.
		zoomTime += 0.5f * Time.deltaTime;

		float x = Mathf.Lerp(sceneCam.transform.position.x, targetPosition.x, zoomTime);
		float y = Mathf.Lerp(sceneCam.transform.position.y, targetPosition.y, zoomTime);
		float z = Mathf.Lerp(sceneCam.transform.position.z, targetPosition.z, zoomTime);

		sceneCam.transform.position = new Vector3(x, y, z);

		if(zoomTime > 0.4f) {
			playState = WbMgPlayState.Countdown;
		}

	}

	/// <summary>
	/// Countdowns the game after the zooming.
	/// </summary>
	void Countdown() {
		
		if(isCountdownStarted == false) {
			isCountdownStarted = true;
			gui.countdownStart();
			stateInitialized = false;
		}
		
		// stateInitialized makes the switch to Walking happen once per countdown.
		// isCountdownStarted, reset in gameLogicReset, makes the GUI countdown start once.
		if(gui.isGameRunning() == true && stateInitialized == false) {
			gui.resetCountdown();
			playState = WbMgPlayState.Walking;
			
			// The rigidbody is added once per scene. It is kept kinematic so it follows the
			// transform moves made here instead of physics.
			if(rigidbodyAdded == false) {
				selectedAnimal.AddComponent("Rigidbody");
				rigidbodyAdded = true;
			}
			selectedAnimal.rigidbody.isKinematic = true;
			rigidBodyAdded = true;
			
			stateInitialized = true;
		}
	}
	
	/// <summary>
	/// Main function by the foal movement.
	/// </summary>
	void walk() {

		if(!selectedAnimal.animation.IsPlaying("trab")) {
			selectedAnimal.animation.CrossFade("trab", 0.2f);
		}

		// The trot sound is requested on every frame in which neither false nor bounce plays.
		if(!selectedAnimal.animation.IsPlaying("false") && !selectedAnimal.animation.IsPlaying("bounce")) {
			playSound(4);
		}

		//keine Kollisionsabfrage eines Rigibodys notwendig da kein anderer gleichzeitig in einem FEld sein kann/soll.
		//Forward Movement
		if(!rotate) {
			selectedAnimal.transform.position += selectedAnimal.transform.forward.normalized * walkSpeed * Time.deltaTime;
			walkedDistance += walkSpeed * Time.deltaTime;
		}

		//Check Bounds
		if(checkBounds() || checkHurdleSideCollision()) {
			playState = WbMgPlayState.False;
			return;
		}

		// switch the horse by where the direction is
		nunchukDirection = getNunchuckDirection();

		//check for direction change
		if(actDirection != nunchukDirection && !rotate) {
			//if the animal is already making a left or a right rotation it shouldn't switch into an up or down direction and the other way around
			//up/down -> Down oder -> Up
			switch(nunchukDirection) {
				case Direction.Down:
					// A turn straight into the opposite direction is refused here; the foal only
					// reverses through falseMovement.
					if(actDirection != Direction.Up) {
						destRotValue = 0;
						destDirection = Direction.Down;
						changeDirection = true;
					}
					break;
				case Direction.Left:
					if(actDirection != Direction.Right) {
						destRotValue = 90;
						destDirection = Direction.Left;
						changeDirection = true;
					}
					break;
				case Direction.Up:
					if(actDirection != Direction.Down) {
						destRotValue = 180;
						destDirection = Direction.Up;
						changeDirection = true;
					}
					break;
				case Direction.Right:
					if(actDirection != Direction.Left) {
						destRotValue = 270;
						destDirection = Direction.Right;
						changeDirection = true;
					}
					break;
			}
		}

		//Update Anchor in WalkingRect
		if(walkedDistance >= fieldSize) {
			// Pulls the foal back by the overshoot so it stops exactly on the field edge. A frame
			// can carry it past the edge: 51.2 walked moves it back 1.2.
			selectedAnimal.transform.position -= selectedAnimal.transform.forward.normalized * (walkedDistance - fieldSize);

			// Integer division truncates toward zero. With fieldSize 50, x 1000 gives column (1300
			// - 1000) / 50 = 6, and z -100900 gives row -((-101050 + 100900) / 50) = 3.
			if(actLanes.x != (1300 - Mathf.RoundToInt(selectedAnimal.transform.position.x)) / fieldSize) {
				actLanes.x = (1300 - Mathf.RoundToInt(selectedAnimal.transform.position.x)) / fieldSize;
			}
			if(actLanes.y != -((-101050 - Mathf.RoundToInt(selectedAnimal.transform.position.z)) / fieldSize)) {
				actLanes.y = -((-101050 - Mathf.RoundToInt(selectedAnimal.transform.position.z)) / fieldSize);
			}
			lastAnchorPoint = selectedAnimal.transform.position;

			//Change Direction
			if(changeDirection) {
				actDirection = destDirection;
				
				rotate = true;
				
				changeDirection = false;
				nunchukDirection = Direction.None;
			}

			walkedDistance = 0f;
		}

		//rotation
		if(rotate) {
			if(rotTime > 0.2f) {
				rotate = false;
				rotValue = destRotValue;

				rotTime = 0f;
			}
			else {
				// Takes the short way round the wrap. 0 to 270 runs from 360 down to 270, and 270
				// to 0 runs from -90 up to 0, each a quarter turn.
				if(rotValue == 0 && destRotValue == 270) {
					rotValue = 360;
				}

				if(rotValue == 270 && destRotValue == 0) {
					rotValue = -90;
				}
				rotTime += Time.deltaTime;

				// rotTime * 5 reaches 1 after 0.2 s, the same limit that ends the turn above. The
				// foal does not move forward while turning.
				selectedAnimal.transform.eulerAngles = new Vector3(0, Mathf.Lerp(rotValue, destRotValue, rotTime*5), 0);
			}
		}
	}
	
	/// <summary>
	/// Checks the jump.
	/// </summary>
	void checkJump() {
		correctJumpMovement = getJumpMovement();
		
		// A hurdle turned by 90 blocks movement along x, so only rotValue 90 and 270 meet its
		// front. At 0 it blocks movement along z, met by rotValue 0 and 180.
		if(Mathf.RoundToInt(mgPrefabComponent["Block_1"].transform.localEulerAngles.y) == 90 && actLanes.y == hurdleLanes.y) {
			// The foal is in the hurdle's row and approaching along x. Between hurdleDistanceCheck
			// and distanceToJump before the hurdle, a shake starts the jump. Closer than
			// distanceToJump but within hurdleFrontCollisionDistance, the foal fails. The jump
			// window exists only while hurdleDistanceCheck exceeds distanceToJump.
			if(selectedAnimal.transform.position.x > mgPrefabComponent["Block_1"].transform.position.x - hurdleDistanceCheck && rotValue == 90) { //von links
				if(selectedAnimal.transform.position.x < mgPrefabComponent["Block_1"].transform.position.x - distanceToJump) {
					if(correctJumpMovement == true) {
						hurdleDistance = Mathf.Abs(selectedAnimal.transform.position.x - mgPrefabComponent["Block_1"].transform.position.x);
						playState = WbMgPlayState.Jump;
					}
				}
				else if(selectedAnimal.transform.position.x < mgPrefabComponent["Block_1"].transform.position.x) {
					if(selectedAnimal.transform.position.x > mgPrefabComponent["Block_1"].transform.position.x - hurdleFrontCollisionDistance) {
						playState = WbMgPlayState.False;
					}
				}
			}
			
			if(selectedAnimal.transform.position.x < mgPrefabComponent["Block_1"].transform.position.x + hurdleDistanceCheck && rotValue == 270) { //von rechts
				if(selectedAnimal.transform.position.x > mgPrefabComponent["Block_1"].transform.position.x + distanceToJump) {
					if(correctJumpMovement == true) {
						hurdleDistance = Mathf.Abs(selectedAnimal.transform.position.x - mgPrefabComponent["Block_1"].transform.position.x);
						playState = WbMgPlayState.Jump;
					}
				}
				else if(selectedAnimal.transform.position.x > mgPrefabComponent["Block_1"].transform.position.x) {
					if(selectedAnimal.transform.position.x < mgPrefabComponent["Block_1"].transform.position.x + hurdleFrontCollisionDistance) {
						playState = WbMgPlayState.False;
					}
				}
			}
		}
		else if(Mathf.RoundToInt(mgPrefabComponent["Block_1"].transform.localEulerAngles.y) == 0 && actLanes.x == hurdleLanes.x){
			if(selectedAnimal.transform.position.z > mgPrefabComponent["Block_1"].transform.position.z - hurdleDistanceCheck && rotValue == 0) { //von vorne
				if(selectedAnimal.transform.position.z < mgPrefabComponent["Block_1"].transform.position.z - distanceToJump) {
					if(correctJumpMovement == true) {
						hurdleDistance = Mathf.Abs(selectedAnimal.transform.position.z - mgPrefabComponent["Block_1"].transform.position.z);
						playState = WbMgPlayState.Jump;
					}
				}
				else if(selectedAnimal.transform.position.z < mgPrefabComponent["Block_1"].transform.position.z) {
					if(selectedAnimal.transform.position.z > mgPrefabComponent["Block_1"].transform.position.z - hurdleFrontCollisionDistance) {
						playState = WbMgPlayState.False;
					}
				}
			}
			
			if(selectedAnimal.transform.position.z < mgPrefabComponent["Block_1"].transform.position.z + hurdleDistanceCheck && rotValue == 180) { //von hinten
				if(selectedAnimal.transform.position.z > mgPrefabComponent["Block_1"].transform.position.z + distanceToJump) {
					if(correctJumpMovement == true) {
						hurdleDistance = Mathf.Abs(selectedAnimal.transform.position.z - mgPrefabComponent["Block_1"].transform.position.z);
						playState = WbMgPlayState.Jump;
					}
				}
				else if(selectedAnimal.transform.position.z > mgPrefabComponent["Block_1"].transform.position.z) {
					if(selectedAnimal.transform.position.z < mgPrefabComponent["Block_1"].transform.position.z + hurdleFrontCollisionDistance) {
						playState = WbMgPlayState.False;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Gets the jump movement.
	/// </summary>
	/// <returns>
	/// The jump movement.
	/// </returns>
	private bool getJumpMovement() {
		// Both the nunchuk and the controller must be shaken, each above magnitude 2, for a jump.
		if(WbInputProvider.currentProvider.getNunchukAcceleration().magnitude > 2) {
			if(WbInputProvider.currentProvider.getControllerAcclearation().magnitude > 2) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// false movement
	/// </summary>
	void falseMovement() {

		if(!falseAnimPlayed) {
			stopSound(4);
			playSound(3);
			selectedAnimal.animation.CrossFade("false", 0.2f);
			WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.FoalFaultRumble);
			falseAnimPlayed = true;
			// After turning round, the edge behind the foal is as far away as it had walked. With
			// 30 of 50 walked, the counter becomes 20 and reaches 50 after 30 more, back on the
			// edge it came from.
			walkedDistance = fieldSize - walkedDistance;
			destDirection = Direction.None;
			changeDirection = false;

			falseDistance = 0f;
		}

		if(!selectedAnimal.animation.IsPlaying("false") && !falseRotationDone) {
			// Half turn, so 270 becomes 90. It is done in one step once the false animation has
			// finished.
			rotValue = (rotValue + 180) % 360;

			selectedAnimal.animation.CrossFade("walk");

			switch(actDirection) {
				case Direction.Up:
					actDirection = Direction.Down;
					break;
				case Direction.Down:
					actDirection = Direction.Up;
					break;
				case Direction.Left:
					actDirection = Direction.Right;
					break;
				case Direction.Right:
					actDirection = Direction.Left;
					break;
			}
			destRotValue = rotValue;

			falseRotationTime += Time.deltaTime;
			selectedAnimal.transform.eulerAngles = new Vector3(selectedAnimal.transform.localEulerAngles.x, destRotValue, selectedAnimal.transform.localEulerAngles.z);

			falseRotationDone = true;
		}

		if(falseRotationDone) {
			//Forward Movement
			selectedAnimal.transform.position += selectedAnimal.transform.forward.normalized * walkSpeed * Time.deltaTime;
			walkedDistance += walkSpeed * Time.deltaTime;

			//Stop false move
			falseDistance += walkSpeed * Time.deltaTime;

			// The foal walks 20 units back before control returns to the player.
			if(falseDistance > 20f) {
				playState = WbMgPlayState.Walking;
				falseAnimPlayed = false;
				falseRotationDone = false;
			}
		}
	}


	/// <summary>
	/// Jumps over hurdle.
	/// </summary>
	void jumpOverHurdle() {

		// Two phases. First the foal walks toward the hurdle until it is within distanceToJump,
		// which starts the bounce animation. Then it moves at jumpSpeed until the bounce ends.
		if(hurdleDistance < distanceToJump) {
			selectedAnimal.transform.position += selectedAnimal.transform.forward.normalized * jumpSpeed * Time.deltaTime;
			walkedDistance += jumpSpeed * Time.deltaTime;
			// Keeps the field counter below one field so the edge snapping in walk() carries on
			// after the landing.
			if(walkedDistance > fieldSize) {
				walkedDistance -= fieldSize;
			}

			// Once bounce has finished, the foal counts as two fields further on in its walking
			// direction. Left lowers actLanes.x because that value falls as world x grows.
			if(!selectedAnimal.animation.IsPlaying("bounce")) {
				switch(actDirection) {
					case Direction.Up:
						actLanes.y -= 2;
						break;
					case Direction.Down:
						actLanes.y += 2;
						break;
					case Direction.Left:
						actLanes.x -= 2;
						break;
					case Direction.Right:
						actLanes.x += 2;
						break;
				}

				mgPoints += jumpPoints;
				gui.addArcardePoint((int) jumpPoints, new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(mgPrefabComponent["Block_1"].transform.position).x, Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(mgPrefabComponent["Block_1"].transform.position).y));
				
				playState = WbMgPlayState.Walking;
				// The hurdle moves only after the score popup, which is placed at the hurdle's old
				// position.
				changeBlockObjectPosition();
			}
		}
		else {
			hurdleDistance -= walkSpeed * Time.deltaTime;
			walkedDistance += walkSpeed * Time.deltaTime;
			selectedAnimal.transform.position += selectedAnimal.transform.forward.normalized * walkSpeed * Time.deltaTime;

			if(hurdleDistance < distanceToJump) {
				stopSound(4);
				playSound(5);
				selectedAnimal.animation.CrossFade("bounce", 0.2f);
			}
		}
	}
	
	/// <summary>
	/// Checks the side collision with the hurdle
	/// </summary>
	bool checkHurdleSideCollision() {
		if(Mathf.RoundToInt(mgPrefabComponent["Block_1"].transform.localEulerAngles.y) == 90) {
			//vertical
			if(Mathf.RoundToInt(selectedAnimal.transform.position.x) == Mathf.RoundToInt(mgPrefabComponent["Block_1"].transform.position.x)) {
				if(Vector3.Distance(selectedAnimal.transform.position, mgPrefabComponent["Block_1"].transform.position) < hurdleSideCollisionDistance) {
					// Walking into the hurdle's end along its length counts as a side hit. The
					// foal must be in the hurdle's column, rounded to the nearest unit.
					if(rotValue == 0) {
						if(selectedAnimal.transform.position.z < mgPrefabComponent["Block_1"].transform.position.z) {
							return true;
						}
					}
					
					if(rotValue == 180) {
						if(selectedAnimal.transform.position.z > mgPrefabComponent["Block_1"].transform.position.z) {
							return true;
						}
					}
				}
			}
		}
		else if(Mathf.RoundToInt(mgPrefabComponent["Block_1"].transform.localEulerAngles.y) == 0){
			//horizontal
			if(Mathf.RoundToInt(selectedAnimal.transform.position.z) == Mathf.RoundToInt(mgPrefabComponent["Block_1"].transform.position.z)) {
				if(Vector3.Distance(selectedAnimal.transform.position, mgPrefabComponent["Block_1"].transform.position) < hurdleSideCollisionDistance) {
					if(rotValue == 90) {
						if(selectedAnimal.transform.position.x < mgPrefabComponent["Block_1"].transform.position.x) {
							return true;
						}
					}
					
					if(rotValue == 270) {
						if(selectedAnimal.transform.position.x > mgPrefabComponent["Block_1"].transform.position.x) {
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Checks the bounds.
	/// </summary>
	/// <returns>
	/// The bounds.
	/// </returns>
	bool checkBounds() {

		// A position exactly on a bound already counts as out.
		if(selectedAnimal.transform.position.x <= leftBound || selectedAnimal.transform.position.x >= rightBound || selectedAnimal.transform.position.z >= upperBound || selectedAnimal.transform.position.z <= lowerBound) {
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Directions the by nunchuk.
	/// </summary>
	/// <returns>
	/// The by nunchuk.
	/// </returns>
	Direction getNunchuckDirection() {
		nunchukPos = WbInputProvider.currentProvider.getControllerAnalogStickPosition();

		//up & down = y
		//left & right = x
		if(nunchukPos.y > 0.7f) {
			return Direction.Up;
		}
		else if(nunchukPos.y < -0.7f) {
			return Direction.Down;
		}
		else if(nunchukPos.x > 0.7f) {
			return Direction.Right;
		}
		else if(nunchukPos.x < -0.7f) {
			return Direction.Left;
		}

		return Direction.None;
	}
	
	/// <summary>
	/// Raises the trigger object event.
	/// </summary>
	/// <param name='objNr'>
	/// Object nr.
	/// </param>
	/// <param name='pickupPoints'>
	/// Pickup points.
	/// </param>
	/// <param name='space'>
	/// Space.
	/// </param>
	public void onTriggerObject(int objNr, int pickupPoints, int space) {
		//Füge Punkte hinzu
		mgPoints += pickupPoints;
		playSound(6);
		gui.addArcardePoint(pickupPoints, new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(mgPrefabComponent["SPAWN_" + objNr].transform.position).x, Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(mgPrefabComponent["SPAWN_" + objNr].transform.position).y));

		pickupParticles.transform.position = mgPrefabComponent["SPAWN_" + objNr].transform.position;
		pickupParticles.particleEmitter.Emit();
		
		// The pickup removes both the object and its key, so objNr must still be in the dictionary
		// when this is called.
		Destroy(mgPrefabComponent["SPAWN_" + objNr]);
		mgPrefabComponent.Remove("SPAWN_" + objNr);
		
		// The new item is placed before the old field is freed, so it never lands on the field
		// just emptied.
		createSpawnPoint();
		freePoint(space);
	}
	
	/// <summary>
	/// The offset of the camera to the foal after the zoom.
	/// </summary>
	private Vector3 camOffset;
	private float camVelX = 0f;
	private float camVelZ = 0f;
	
	/// <summary>
	/// Called after the scene setup and on each replay (by gameLogicReset).
	/// Puts the foal on its start field, builds the hurdle and the items and starts the zoom.
	/// </summary>
	protected override void gameLogicInitializing() {
		gameTime = 60f;
		zoomTime = 0f;
		isRunning = true;
		isTimeOn = false;
		playState = WbMgPlayState.Zooming;
		
		// Fohlen auf das Startfeld, Blick nach unten
		selectedAnimal.transform.localPosition = destGamePosition;
		selectedAnimal.transform.eulerAngles = new Vector3(0, 0, 0);
		actDirection = Direction.Down;
		destDirection = Direction.None;
		rotValue = 0;
		destRotValue = 0;
		rotate = false;
		rotTime = 0f;
		walkedDistance = 0f;
		// Same conversion as in walk(), so the grid position matches the start field.
		actLanes.x = (1300 - Mathf.RoundToInt(selectedAnimal.transform.position.x)) / fieldSize;
		actLanes.y = -((-101050 - Mathf.RoundToInt(selectedAnimal.transform.position.z)) / fieldSize);
		
		// lanes x lanes fields, field (0,0) at x = 1300, z = -101050 like the lanes of the foal
		walkingRect = new Rect(1300 - mgPrefabComponent["FoalItems"].transform.position.x, -101050 - mgPrefabComponent["FoalItems"].transform.position.z, lanes * fieldSize, lanes * fieldSize);
		maxSpawnPoints = 8;
		jumpPoints = 300;
		// spawnArea is allocated in sceneSetup, which must run first. Every field is freed here so
		// a replay starts with an empty grid.
		for(int i = 0; i < lanes; i++) {
			for(int j = 0; j < lanes; j++) {
				spawnArea[i, j] = true;
			}
		}
		createGameArea();
		
		// the camera zooms from its start position half the way to the foal
		camOffset = (camPosition - selectedAnimal.transform.position) * 0.5f;
		targetPosition = selectedAnimal.transform.position + camOffset;
		
		gameStringTime = WbMgMaster.ConvertTimeToString((int) (gameTime * 60));
		gui.setTime(gameStringTime);
	}
	
	/// <summary>
	/// The camera follows the foal with the offset it got from the zoom.
	/// </summary>
	private void moveCam() {
		// Only x and z follow the foal; y stays where the zoom left it. camVelX and camVelZ keep
		// SmoothDamp's state between frames.
		sceneCam.transform.position = new Vector3(
			Mathf.SmoothDamp(sceneCam.transform.position.x, selectedAnimal.transform.position.x + camOffset.x, ref camVelX, dampingValue),
			sceneCam.transform.position.y,
			Mathf.SmoothDamp(sceneCam.transform.position.z, selectedAnimal.transform.position.z + camOffset.z, ref camVelZ, dampingValue));
	}
	
	/// <summary>
	/// Creates the hurdle.
	/// </summary>
	private void createBlockObject() {
		// Dictionary.Add throws on an existing key, so Block_1 must be absent. gameLogicReset
		// clears the dictionary before this runs.
		mgPrefabComponent.Add("Block_1", (GameObject) Instantiate(block_0));
		mgPrefabComponent["Block_1"].name = "Mg_PlayFoal02_Block_1";
		mgPrefabComponent["Block_1"].transform.parent = mgPrefabComponent["FoalItems"].transform;
		changeBlockObjectPosition();
	}
	
	/// <summary>
	/// Moves the hurdle to a free field and turns it along (0) or across (90) the field.
	/// </summary>
	private void changeBlockObjectPosition() {
		// The old field is freed first, so the hurdle may be placed on the same field again. On
		// the first call this frees field 0, which is free anyway after the reset.
		freePoint(hurdleAnchor);
		// Type 1 keeps the hurdle two fields from every edge of the 20 by 20 area.
		hurdleAnchor = getPoint(1);
		hurdleLanes = new Vector2(hurdleAnchor % lanes, hurdleAnchor / lanes);
		
		mgPrefabComponent["Block_1"].transform.localPosition = new Vector3(walkingRect.x - (fieldSize * hurdleLanes.x), 0.0f, walkingRect.y + (fieldSize * hurdleLanes.y));
		// At 0 the hurdle blocks movement along z and at 90 movement along x. checkJump and
		// checkHurdleSideCollision read the angle back after rounding.
		mgPrefabComponent["Block_1"].transform.localEulerAngles = new Vector3(0.0f, (Random.Range(0, 2) == 0) ? 0.0f : 90.0f, 0.0f);
	}
	
	/// <summary>
	/// The directions the foal can walk.
	/// </summary>
	private enum Direction : int {
		Left = 0,
		Up = 1,
		Right = 2,
		Down = 3,
		None = 4,
	}
	
	/// <summary>
	/// The states of the minigame.
	/// </summary>
	private enum WbMgPlayState : int {
		Zooming = 0,
		Countdown = 1,
		Walking = 2,
		Jump = 3,
		False = 4,
	}
}
