/*
 * Runs a timed riding mini-game in which the horse's tempo rises or falls depending on whether the
 * player shakes the right input device while prompt items scroll down through a hit area.
 * sceneSetup wires dust and water particles, four hoof colliders and twelve environment clones
 * into the scene. gameLogicReset rebuilds all per-round state and enters Countdown.
 * gameLogicRunning then runs every frame: it waits for the GUI countdown, then drives the gait
 * animation, camera, scrolling background, stream crossing and three prompt lists. animSpeed is
 * the shared tempo from which velocity, clip speed, scroll speed and gait all follow; when
 * playTime drops below zero the points are multiplied by 2.5 and false is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class WbMgPlayHorse01 : WbMgPetMaster {

	///////////////////////////////////////////////////////
	// CODE
	///////////////////////////////////////////////////////

	public enum States {
		/// <summary>
		/// Countdown makes gameLogicRunning return true without doing anything until the GUI
		/// reports the game running; Running lets the frame logic proceed.
		/// </summary>
		Countdown,
		Running
	}

	public GameObject particleEmitterDust;
	public GameObject hor_game_danceride;
	public GameObject hor_game_danceride_stream;
	public GameObject streamCollider;
	/// <summary>
	/// Template cloned once per hoof bone; each clone also carries the MeshParticleEmitter used for
	/// water splashes.
	/// </summary>
	public GameObject footCollider;
	public GameObject groundCollider;
	/// <summary>
	/// Must hold at least twelve prefabs, because sceneSetup instantiates indices 0 to 11.
	/// </summary>
	public GameObject[] environmentObj;
	/// <summary>
	/// Keys of objectList that are not being moved. gameLogicRunning translates an object only
	/// while its key is absent here, and adds the key once the object passes z -101526.6.
	/// sceneSetup starts with all twelve keys present.
	/// </summary>
	private List<int> notActiveObjects = new List<int>();
	private Dictionary<int, GameObject> objectList = new Dictionary<int, GameObject>();

	private bool isRunning = true;
	/// <summary>
	/// Guards the Countdown to Running switch so that resetCountdown is called only once per round.
	/// </summary>
	private bool stateInitialized = false;

	/// <summary>
	/// Remaining round time, set to 60 by gameLogicReset and reduced by deltaTime each running
	/// frame. It is multiplied by 60 before ConvertTimeToString, so 60 is passed as 3600.
	/// </summary>
	public float playTime = 0.0f;
	private States state;

	/// <summary>
	/// Gait is picked from animSpeed: Walk up to 0.9, Trab above 0.9 up to 1.4, Galop above 1.4.
	/// Jump is set while the bounce clip plays.
	/// </summary>
	private enum HorseStates {
		Idle,
		Walk,
		Trab,
		Galop,
		Jump
	}

	/// <summary>
	/// Pixel distance an item must travel before the opposite list gets a new item, which makes the
	/// two lists alternate. Twice this value gates the spawning of the jump item and the resumption
	/// of normal spawning.
	/// </summary>
	public float distance = 0.0f;
	/// <summary>
	/// getAction compares acceleration magnitudes against these thresholds.
	/// </summary>
	public float nunchukSensitivity;
	public float wiimoteSensitivity;

	private string playStringTime;
	private bool isTimeOn = false;

	/// <summary>
	/// Always recomputed as 1.6 * animSpeed. Items move velocity * deltaTime * 200 pixels per
	/// frame, so animSpeed 0.5 gives 0.8 * 200 = 160 pixels per second.
	/// </summary>
	private float velocity = 0.0f;
	/// <summary>
	/// 1 for walk, 2 for trab, 3 for galop. It sets the camera offset, and only round 3 schedules
	/// jumps.
	/// </summary>
	private int round = 0;
	/// <summary>
	/// 0 means no shake, 1 means nunchuk shake, 2 means controller shake, as returned by getAction.
	/// </summary>
	private int curAction = 0;
	private int curFootSoundIndex = 0;

	/// <summary>
	/// These lists are handed to the GUI by reference in gameLogicInitializing, so adding, removing
	/// or changing items here changes what the GUI draws.
	/// </summary>
	private List<WbMgPlayHorse01Item> nunList;
	private List<WbMgPlayHorse01Item> remList;
	private List<WbMgPlayHorse01Item> bothList;

	private bool actionDone = false;

	/// <summary>
	/// Item heights in pixels. Integer division makes the half-height 36 in the overlap tests.
	/// </summary>
	private int nunchukItemHeight = 73;
	private int remoteItemHeight = 73;
	private int pointsRightMovement = 10;
	private int pointsJump = 50;
	/// <summary>
	/// Items whose y is below this value are never scored as right or wrong.
	/// </summary>
	private float controllerCheckBorder = 150.0f;

	/// <summary>
	/// While true, items that have travelled past distance spawn the next item in the other list.
	/// It is cleared when a jump phase begins and set again once the jump item passes 2 * distance.
	/// </summary>
	private bool building = true;
	private Vector3 targetTransformCam = Vector3.zero;
	private HorseStates horseState = HorseStates.Walk;
	private float animSpeed = 0.5f;
	private Rect hitAreaRect;
	/// <summary>
	/// Allow only one spawn per alternation step; each spawn sets its own flag and clears the
	/// other.
	/// </summary>
	private bool madeRemote = false;
	private bool madeNunchuk = false;
	private float texOffset = 0.0f;
	private float objTime = 0.0f;
	/// <summary>
	/// Index of the item in each list that may currently be scored. It advances when that item
	/// leaves the hit area and is decremented when an item is removed from the list.
	/// </summary>
	private int nextRem = 0;
	private int nextNun = 0;

	/// <summary>
	/// Seconds to wait before the next jump phase: 1 to 5 after entering galop, then 10 to 20
	/// between jumps.
	/// </summary>
	private float timeToJump = 0.0f;
	private float jumpTime = 0.0f;
	private bool jumping = false;
	private bool bothCreated = false;

	/// <summary>
	/// stream moves the stream object toward the camera. jump queues the bounce clip for when the
	/// stream reaches z -400. jumped records a successful jump, which skips the river slowdown.
	/// </summary>
	private bool stream = false;
	private bool jump = false;
	private float streamTime = 0.0f;
	/// <summary>
	/// Velocity state that SmoothDamp carries between frames for the camera's y and z.
	/// </summary>
	private float yVel = 0.0f;
	private float zVel = 0.0f;
	/// <summary>
	/// Toggled each time the camera settles near its target; in galop it lowers the target by 5 to
	/// make the camera bob.
	/// </summary>
	private bool back = false;
	private bool jumped = false;

	private Vector3 localCamOffset;
	private GameObject groundplane, plane2, plane3, plane4;
	private ParticleEmitter dustEmitter;
	private ParticleAnimator dustAnimator;
	private ParticleEmitter[] waterEmitter;
	/// <summary>
	/// Holds the paused gait clip's speed so gameLogicContinue can restore it.
	/// </summary>
	private float tempSpeed = 0.0f;

	private bool isCountdownStarted = false;

	private float nunchukX;
	private float remoteX;
	private float bothX;

	///////////////////////////////////////////////////////
	// CODE
	///////////////////////////////////////////////////////
	protected override void sceneSetup() {
		base.sceneSetup();
		cursor.showCursor(false);
		// prepare animation
		base.selectedAnimal.animation["walk"].layer = 0;
		base.selectedAnimal.animation["play_trab"].layer = 0;
		base.selectedAnimal.animation["galop"].layer = 0;
		base.selectedAnimal.animation["walk"].wrapMode = WrapMode.Loop;
		base.selectedAnimal.animation["play_trab"].wrapMode = WrapMode.Loop;
		base.selectedAnimal.animation["galop"].wrapMode = WrapMode.Loop;
		// Bounce sits on layer 1 with full weight and WrapMode.Once, so it plays once over the
		// looping gait. gameLogicRunning uses IsPlaying("bounce") to tell when it has finished.
		base.selectedAnimal.animation["bounce"].layer = 1;
		base.selectedAnimal.animation["bounce"].weight = 1.0f;
		base.selectedAnimal.animation["bounce"].wrapMode = WrapMode.Once;
		
		
		// dust emitter
		particleEmitterDust.transform.parent = base.selectedAnimal.transform;
		// Local to the horse, so the dust follows it; emission stays off until the running logic
		// turns it on.
		particleEmitterDust.transform.localPosition = new Vector3(0, 10, 35);
		particleEmitterDust.name = "Mg_PlayHorse01_DustParticle";
		dustEmitter = (ParticleEmitter) particleEmitterDust.GetComponent("EllipsoidParticleEmitter");
		dustAnimator = (ParticleAnimator) particleEmitterDust.GetComponent("ParticleAnimator");
		dustEmitter.emit = false;
		
		
		hor_game_danceride.name = "Mg_PlayHorse01_Background";
		hor_game_danceride_stream.name = "Mg_PlayHorse01_Stream";
		streamCollider.transform.parent = hor_game_danceride_stream.transform;
		streamCollider.transform.localPosition = new Vector3(37100.98f, 23.33371f, -99763.11f);
		streamCollider.name = "Mg_PlayHorse01_StreamCollider";
		
		// The renderer is disabled, but the object and its collider remain active in the scene.
		groundCollider.transform.localPosition = new Vector3(37101, 10.3f, -100576);
		groundCollider.transform.localScale = new Vector3(300, 300, 536);
		groundCollider.name = "Mg_PlayHorse01_GroundCollider";
		groundCollider.renderer.enabled = false;
		
		// Clones are stored in mgPrefabComponent so sceneRestore can destroy them. GameObject.Find
		// returns null if the bone path is absent from the pet hierarchy, and .transform would
		// then throw.
		mgPrefabComponent.Add ("FootLeftBackCollider", (GameObject)Instantiate(footCollider));
		mgPrefabComponent["FootLeftBackCollider"].transform.parent = GameObject.Find("Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_L_Thigh/Bip_horse_L_Calf/Bip_horse_L_Foot/Bip_horse_L_Toe0/Bip_horse_L_Toe01/Bip_horse_L_Toe0Nub").transform;
		mgPrefabComponent["FootLeftBackCollider"].transform.localPosition = new Vector3(0.02733547f, 0.04319723f, 0.0f);
		mgPrefabComponent["FootLeftBackCollider"].transform.localScale = new Vector3(0.08f, 0.1f, 0.08f);
		mgPrefabComponent["FootLeftBackCollider"].name = "Mg_PlayHorse01_FootLeftBackCollider";
		
		mgPrefabComponent.Add ("FootRightBackCollider", (GameObject)Instantiate(footCollider));
		mgPrefabComponent["FootRightBackCollider"].transform.parent = GameObject.Find("Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_R_Thigh/Bip_horse_R_Calf/Bip_horse_R_Foot/Bip_horse_R_Toe0/Bip_horse_R_Toe01/Bip_horse_R_Toe0Nub").transform;
		mgPrefabComponent["FootRightBackCollider"].transform.localPosition = new Vector3(0.02733547f, 0.04290000f, 0.0f);
		mgPrefabComponent["FootRightBackCollider"].transform.localScale = new Vector3(0.08f, 0.1f, 0.08f);
		mgPrefabComponent["FootRightBackCollider"].name = "Mg_PlayHorse01_FootRightBackCollider";
		
		mgPrefabComponent.Add ("FootLeftFrontCollider", (GameObject)Instantiate(footCollider));
		mgPrefabComponent["FootLeftFrontCollider"].transform.parent = GameObject.Find("Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_L_Clavicle/Bip_horse_L_UpperArm/Bip_horse_L_Forearm/Bip_horse_L_Hand/Bip_horse_L_Finger0/Bip_horse_L_Finger01/Bip_horse_L_Finger0Nub").transform;
		mgPrefabComponent["FootLeftFrontCollider"].transform.localPosition = new Vector3(0.02733547f, 0.04319723f, 0.0f);
		mgPrefabComponent["FootLeftFrontCollider"].transform.localScale = new Vector3(0.08f, 0.1f, 0.08f);
		mgPrefabComponent["FootLeftFrontCollider"].name = "Mg_PlayHorse01_FootLeftFrontCollider";
		
		mgPrefabComponent.Add ("FootRightFrontCollider", (GameObject)Instantiate(footCollider));
		mgPrefabComponent["FootRightFrontCollider"].transform.parent = GameObject.Find("Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_R_Clavicle/Bip_horse_R_UpperArm/Bip_horse_R_Forearm/Bip_horse_R_Hand/Bip_horse_R_Finger0/Bip_horse_R_Finger01/Bip_horse_R_Finger0Nub").transform;
		mgPrefabComponent["FootRightFrontCollider"].transform.localPosition = new Vector3(0.02733547f, 0.04319723f, 0.0f);
		mgPrefabComponent["FootRightFrontCollider"].transform.localScale = new Vector3(0.08f, 0.1f, 0.08f);
		mgPrefabComponent["FootRightFrontCollider"].name = "Mg_PlayHorse01_FootRightFrontCollider";
		
		((WbMgFootCollider) mgPrefabComponent["FootLeftBackCollider"].GetComponent("WbMgFootCollider")).SetParentObject(this);
		((WbMgFootCollider) mgPrefabComponent["FootRightBackCollider"].GetComponent("WbMgFootCollider")).SetParentObject(this);
		((WbMgFootCollider) mgPrefabComponent["FootLeftFrontCollider"].GetComponent("WbMgFootCollider")).SetParentObject(this);
		((WbMgFootCollider) mgPrefabComponent["FootRightFrontCollider"].GetComponent("WbMgFootCollider")).SetParentObject(this);
		
		
		// Order is right front, left front, right back, left back. All four start silent and are
		// switched off again on pause.
		waterEmitter = new ParticleEmitter[4];
		waterEmitter[0] = (ParticleEmitter) mgPrefabComponent["FootRightFrontCollider"].GetComponent("MeshParticleEmitter");
		waterEmitter[1] = (ParticleEmitter) mgPrefabComponent["FootLeftFrontCollider"].GetComponent("MeshParticleEmitter");
		waterEmitter[2] = (ParticleEmitter) mgPrefabComponent["FootRightBackCollider"].GetComponent("MeshParticleEmitter");
		waterEmitter[3] = (ParticleEmitter) mgPrefabComponent["FootLeftBackCollider"].GetComponent("MeshParticleEmitter");
		
		waterEmitter[0].emit = false;
		waterEmitter[1].emit = false;
		waterEmitter[2].emit = false;
		waterEmitter[3].emit = false;
		
		// These paths go through the background's new name, so they must run after
		// hor_game_danceride is renamed above.
		groundplane = GameObject.Find("Mg_PlayHorse01_Background/foa_game_hotwire:foa_game_hotwire:out_groundplane");
		plane4 = GameObject.Find("Mg_PlayHorse01_Background/pPlane4");
		plane3 = GameObject.Find("Mg_PlayHorse01_Background/pPlane3");
		plane2 = GameObject.Find("Mg_PlayHorse01_Background/pPlane2");
		
		// Keys 0 to 11 match the environmentObj indices.
		objectList.Add(0,(GameObject)Instantiate(environmentObj[0]));
		objectList[0].name = "Mg_PlayHorse01_Veg_Flower_Camomile";
		
		objectList.Add(1,(GameObject)Instantiate(environmentObj[1]));
		objectList[1].name = "Mg_PlayHorse01_Veg_Flower_Dandelium";
		
		objectList.Add(2,(GameObject)Instantiate(environmentObj[2]));
		objectList[2].name = "Mg_PlayHorse01_Veg_Flower_Iris";
		
		objectList.Add(3,(GameObject)Instantiate(environmentObj[3]));
		objectList[3].name = "Mg_PlayHorse01_Veg_Mushroom_Cep";
		
		objectList.Add(4,(GameObject)Instantiate(environmentObj[4]));
		objectList[4].name = "Mg_PlayHorse01_Veg_Mushroom_Flyagaric";
		
		objectList.Add(5,(GameObject)Instantiate(environmentObj[5]));
		objectList[5].name = "Mg_PlayHorse01_Veg_Stingingnettle";
		
		objectList.Add(6,(GameObject)Instantiate(environmentObj[6]));
		objectList[6].name = "Mg_PlayHorse01_Stone_0";
		
		objectList.Add(7,(GameObject)Instantiate(environmentObj[7]));
		objectList[7].name = "Mg_PlayHorse01_Stone_1";
		
		objectList.Add(8,(GameObject)Instantiate(environmentObj[8]));
		objectList[8].name = "Mg_PlayHorse01_Stone_2";
		
		objectList.Add(9,(GameObject)Instantiate(environmentObj[9]));
		objectList[9].name = "Mg_PlayHorse01_Dandelium";
		
		objectList.Add(10,(GameObject)Instantiate(environmentObj[10]));
		objectList[10].name = "Mg_PlayHorse01_Mushroom_Cep";
		
		objectList.Add(11,(GameObject)Instantiate(environmentObj[11]));
		objectList[11].name = "Mg_PlayHorse01_Sunflower";
		
		// Every environment clone starts inactive, meaning gameLogicRunning does not move it.
		notActiveObjects.Add(0);
		notActiveObjects.Add(1);
		notActiveObjects.Add(2);
		notActiveObjects.Add(3);
		notActiveObjects.Add(4);
		notActiveObjects.Add(5);
		notActiveObjects.Add(6);
		notActiveObjects.Add(7);
		notActiveObjects.Add(8);
		notActiveObjects.Add(9);
		notActiveObjects.Add(10);
		notActiveObjects.Add(11);
		
	}

	protected override void gameLogicInitializing() {

		// Fresh lists are created on each call and passed to the GUI again, so the GUI never keeps
		// references to lists from a previous round.
		nunList = new List<WbMgPlayHorse01Item>();
		remList = new List<WbMgPlayHorse01Item>();
		bothList = new List<WbMgPlayHorse01Item>();

		((WbMgPlayHorse01Gui) gui).setNunchuk(nunList);
		((WbMgPlayHorse01Gui) gui).setRemote(remList);
		((WbMgPlayHorse01Gui) gui).setBoth(bothList);
		

		// Read once per initialization; every hit test this round uses this rect.
		hitAreaRect = ((WbMgPlayHorse01Gui) gui).getHitAreaRect();
		

		nunchukX = 31;
		remoteX = 90;
		bothX = 32;

		animSpeed = 0.5f;
		// Starting tempo: 1.6 * 0.5 = 0.8.
		velocity = 1.6f * animSpeed;
		actionDone = false;
		base.selectedAnimal.animation.CrossFade("idle", 0.1f);
		setSpeed();

		horseState = HorseStates.Idle;
		curAction = 0;
		// The first remote item starts the remote/nunchuk alternation; after that, each list's
		// items spawn the next item in the other list.
		makeRemote();

		curFootSoundIndex = 0;

		gui.setTime(WbMgMaster.ConvertTimeToString((int) (playTime * 60.0f)));
	}

	protected override void gameLogicReset() {
		// Reinitializes the lists and tempo first, then clears the timers and flags that
		// gameLogicInitializing does not touch.
		gameLogicInitializing();
		gui.resetGuiFading();
		isRunning = true;

		isTimeOn = false;
		playTime = 60.0f;

		cursor.showCursor(false);

		((WbMgPlayHorse01Gui) gui).reset();
			

		texOffset = 0.0f;
		objTime = 0.0f;
		nextRem = 0;
		nextNun = 0;
		jumpTime = 0.0f;
		jumping = false;
		building = true;
		bothCreated = false;

		stream = false;
		jump = false;
		streamTime = 0.0f;

		targetTransformCam = Vector3.zero;
		back = false;
		jumped = false;

		mgPoints = 0;
		madeNunchuk = false;
		madeRemote = false;
		gui.setPoints((int) mgPoints);
		selectedAnimal.animation.CrossFade("idle", 0.1f);
		setSpeed();
		horseState = HorseStates.Idle;
		// Puts the stream back at the origin, outside the -400 to -2000 range that the running
		// logic reacts to.
		hor_game_danceride_stream.transform.position = new Vector3(0, 0, 0);

		state = States.Countdown;
		isCountdownStarted = false;
	}

	protected override bool gameLogicRunning() {
		// On the first call after a reset, this starts the GUI countdown and clears
		// stateInitialized so the switch to Running can happen once.
		if(isCountdownStarted == false) {
			isCountdownStarted = true;
			gui.countdownStart();
			stateInitialized = false;
		}
		if(gui.isGameRunning() && stateInitialized == false) {
			gui.resetCountdown();
			state = States.Running;	
			stateInitialized = true;
		}

		// During Countdown nothing moves and no time is counted.
		switch(state) {
			case States.Countdown:
			return true;
		}

		if (!isTimeOn) {
			isTimeOn = true;
			selectedAnimal.animation["walk"].speed = this.animSpeed;
		}

		// Gait changes wait until any bounce has finished. The horseState checks mean each
		// crossfade fires only when the gait actually changes. Starting from 0.5, about nine hits
		// reach trab and about nineteen reach galop.
		if (!selectedAnimal.animation.IsPlaying("bounce")) {
			dustEmitter.emit = true;

			if (animSpeed <= 0.9 && horseState != HorseStates.Walk) {
				round = 1;
				selectedAnimal.animation.CrossFade("walk", 0.3f);
				horseState = HorseStates.Walk;
				dustEmitter.minEmission = 20;
				dustEmitter.maxEmission = 20;
				dustEmitter.worldVelocity = new Vector3(0, 0, -50);
				dustAnimator.sizeGrow = 5;

			} else if (animSpeed > 0.9f && animSpeed <= 1.4 && horseState != HorseStates.Trab) {
				round = 2;
				selectedAnimal.animation.CrossFade("play_trab", 0.3f);
				horseState = HorseStates.Trab;
				dustEmitter.minEmission = 25;
				dustEmitter.maxEmission = 25;
				dustEmitter.worldVelocity = new Vector3(0, 0, -180);
				dustAnimator.sizeGrow = 12;

			} else if (animSpeed > 1.4 && horseState != HorseStates.Galop) {
				// Each entry into galop re-arms the first jump with a 1 to 5 second delay.
				jumpTime = 0.0f;
				timeToJump = UnityEngine.Random.Range(1.0f, 5.0f);
				round = 3;
				selectedAnimal.animation.CrossFade("galop", 0.3f);
				horseState = HorseStates.Galop;
				dustEmitter.minEmission = 30;
				dustEmitter.maxEmission = 30;
				dustEmitter.worldVelocity = new Vector3(0, 0, -220);
				dustAnimator.sizeGrow = 15;
			}

		} else {

			dustEmitter.emit = false;

		}
		objTime += Time.deltaTime;

		// The camera only moves at trab or galop; at walk it stays where it is.
		if (round > 1) {

			moveCam();

		}

		if (round == 3) {

			jumpTime += Time.deltaTime;

			// Starts a jump phase: normal spawning stops, and a jump item and the stream follow.
			if (jumpTime > timeToJump && !jumping) {

				jumping = true;
				building = false;
				jumpTime = 0.0f;
				timeToJump = UnityEngine.Random.Range(10.0f, 20.0f);

			}

			if (jump) {

				// The bounce fires once the stream has moved past z -400, and the jump flag is
				// consumed.
				if (hor_game_danceride_stream.transform.position.z < -400) {
					
					playSound(8);
					selectedAnimal.animation.CrossFade("bounce", 0.3f);
					horseState = HorseStates.Jump;
					dustEmitter.emit = false;
					jump = false;
					
				}
			}
			// Unless the last jump item was hit, every frame the stream spends between z -620 and
			// -800 triggers a rumble and resets the tempo to 1.0 (trab).
			if (hor_game_danceride_stream.transform.position.z < -620 && hor_game_danceride_stream.transform.position.z > -800 && !jumped) {
				
				WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.HorseRiverRumble);
				animSpeed = 1.0f;
				velocity = 1.6f * animSpeed;
				setSpeed();
				dustEmitter.emit = false;
				
			}

		}

		if (stream) {

			// Moves by animSpeed squared * deltaTime * 300 per frame; at animSpeed 1.5 that is 675
			// units per second.
			hor_game_danceride_stream.transform.Translate(new Vector3(0, 0, -animSpeed * Time.deltaTime * 300 * animSpeed));

			// Dust is on outside the -580 to -800 water window and is left as it is inside it.
			if ((hor_game_danceride_stream.transform.position.z < -800 || hor_game_danceride_stream.transform.position.z > -580)) {
				dustEmitter.emit = true;
			}


			// Past z -2000 the stream is reset to the origin and the crossing ends.
			if (hor_game_danceride_stream.transform.position.z < -2000) {
				stream = false;
				hor_game_danceride_stream.transform.position = new Vector3(0, 0, 0);
				streamTime = 0.0f;

			}

		}		

		// Active environment objects scroll at the same rate as the stream.
		foreach (KeyValuePair<int, GameObject> environmentItem in objectList) {
			if (!notActiveObjects.Contains(environmentItem.Key)) {
				environmentItem.Value.transform.Translate(new Vector3(0, 0, -animSpeed * Time.deltaTime * 300 * animSpeed));
				if (environmentItem.Value.transform.position.z < -101526.6f) {
					notActiveObjects.Add(environmentItem.Key);
				}
			}
		}
		// Input is read once per frame before both lists are processed, so both checks see the
		// same action.
		curAction = getAction();
		moveBackground();
		checkNunchuk();
		checkRemote();

		if (jumping) {

			if (!bothCreated) {

				// The jump item is spawned once the higher of the two newest items, meaning the
				// one with the smaller y, has moved past 2 * distance. If either list is empty, it
				// is spawned at once.
				if (nunList.Count != 0 && remList.Count != 0) {

					if ((remList[remList.Count - 1].getPosition().y < nunList[nunList.Count - 1].getPosition().y && remList[remList.Count - 1].getPosition().y > ((distance * 2)))
					    
					    || (nunList[nunList.Count - 1].getPosition().y < remList[remList.Count - 1].getPosition().y && nunList[nunList.Count - 1].getPosition().y > ((distance * 2)))) {
						bothCreated = true;
						makeBoth();
					}

				} else {
					bothCreated = true;
					makeBoth();
				}

			} else {

				// checkBoth reads bothList[0], so it runs only after makeBoth has added that item.
				checkBoth();
			}

			streamTime += Time.deltaTime;
			
			// The stream starts once streamTime exceeds velocity / 4; at velocity 2.4 that is 0.6
			// seconds into the jump phase.
			if (streamTime > velocity / 4) {
				stream = true;
			}
		}


		playTime -= Time.deltaTime;

		playStringTime = WbMgMaster.ConvertTimeToString((int) (playTime * 60.0f));
		gui.setTime(playStringTime);
		gui.setPoints((int) mgPoints);
		// Ending bonus: for example, 400 points become 1000. isRunning becomes false, which
		// gameLogicRunning returns.
		if (playTime < 0.0f) {
			mgPoints *= 2.5f;
			gui.setPoints((int) mgPoints);
			selectedAnimal.animation.CrossFade("idle", 0.2f);
			dustEmitter.emit = false;

			isRunning = false;
			isTimeOn = false;
			WbMessageConsole.printMessage("MG-Spielen verloren.", WbMessageType.Info);
		}


		return isRunning;
	}

	protected override void gameLogicPaused() {

		dustEmitter.emit = false;

		waterEmitter[0].emit = false;
		waterEmitter[1].emit = false;
		waterEmitter[2].emit = false;
		waterEmitter[3].emit = false;


		// Saves and zeroes the speed of the current gait's clip. Idle and Jump have no case, so
		// tempSpeed keeps its earlier value.
		switch (horseState) {
			case HorseStates.Walk:
				tempSpeed = selectedAnimal.animation["walk"].speed;
				selectedAnimal.animation["walk"].speed = 0.0f;
				break;

			case HorseStates.Trab:
				tempSpeed = selectedAnimal.animation["play_trab"].speed;
				selectedAnimal.animation["play_trab"].speed = 0.0f;
				break;

			case HorseStates.Galop:
				tempSpeed = selectedAnimal.animation["galop"].speed;
				selectedAnimal.animation["galop"].speed = 0.0f;
				break;

		}

		selectedAnimal.animation["bounce"].speed = 0.0f;

		cursor.showCursor(true);
	}

	protected override void gameLogicContinue() {
		dustEmitter.emit = true;


		// Restores the saved speed to the current gait's clip; the bounce clip is always set back
		// to 1.0.
		switch (horseState) {
			case HorseStates.Walk:
				selectedAnimal.animation["walk"].speed = tempSpeed;
				break;
			
			case HorseStates.Trab:
				selectedAnimal.animation["play_trab"].speed = tempSpeed;
				break;

			case HorseStates.Galop:
				selectedAnimal.animation["galop"].speed = tempSpeed;
				break;

		}

		selectedAnimal.animation["bounce"].speed = 1.0f;

		cursor.showCursor(false);
	}

	/// <summary>
	/// Applies animSpeed to the clip of the current gait. Jump maps to the walk clip, and Idle
	/// changes nothing.
	/// </summary>
	private void setSpeed() {
		switch (horseState) {
			case HorseStates.Walk:
				selectedAnimal.animation["walk"].speed = animSpeed;
				break;

			case HorseStates.Trab:
				selectedAnimal.animation["play_trab"].speed = animSpeed;
				break;

			case HorseStates.Galop:
				selectedAnimal.animation["galop"].speed = animSpeed;
				break;

			case HorseStates.Jump:
				selectedAnimal.animation["walk"].speed = animSpeed;
				break;

		}
	}
	
	/// <summary>
	/// For each nunchuk item in turn: spawn the next remote item if due, score a shake against the
	/// current item, handle the item leaving the hit area, then move the item or remove it.
	/// </summary>
	private void checkNunchuk() {
		for (int i = 0; i < nunList.Count; i++) {


			// Alternation step: this item has travelled past distance, so one remote item is
			// spawned and the flags hand the next spawn back to the remote list.
			if (nunList[i].getDistance() > (distance) && building && !madeRemote) {
				makeRemote();
				nunList[i].setDistanceFalse();
				madeRemote = true;
				madeNunchuk = false;
			}


			// Only the current item (index nextNun) can be scored, and only on a frame where the
			// nunchuk was shaken.
			if (curAction == 1 &&  i == nextNun) {

				if (nunList[i].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {


					// The item's band (y plus or minus 36) must overlap the hit area. With a hit
					// area at y 400 and height 100, an item at y 370 gives 406 > 400 and 334 <
					// 500, so it counts.
					if (nunList[i].getPosition().y + nunchukItemHeight / 2 > hitAreaRect.y &&
					    nunList[i].getPosition().y - nunchukItemHeight / 2 < hitAreaRect.y + hitAreaRect.height) {

						if (nunList[i].getPosition().y >= controllerCheckBorder) {
							mgPoints += pointsRightMovement;
							// Tempo rises in 0.05 steps, but only while it is below 1.8.
							if (animSpeed < 1.8f) {
								animSpeed += 0.05f;
							}

							velocity = 1.6f * animSpeed;
							setSpeed();
							nunList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT);
							((WbMgPlayHorse01Gui) gui).setNunchukHitState(WbMgPlayHorse01Gui.WbMgPlayHorse01HitState.Right);
						}



					} else if (nunList[i].getPosition().y + nunchukItemHeight / 2 <= hitAreaRect.y) {

						// A shake while the item is still above the hit area marks it wrong; this
						// does not change the tempo.
						if (nunList[i].getPosition().y >= controllerCheckBorder) {
							nunList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.WRONG);
							((WbMgPlayHorse01Gui) gui).setNunchukHitState(WbMgPlayHorse01Gui.WbMgPlayHorse01HitState.Wrong);
						}
					}
				}


			}

			// Once the item is wholly below the hit area it is retired exactly once. If it was not
			// hit, the tempo drops by 0.05 (only while above 0.5), and scoring moves to the next
			// item.
			if (nunList[i].getPosition().y - nunchukItemHeight / 2 >= hitAreaRect.y + hitAreaRect.height) {
				if (nunList[i].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE) {
					if (i == nextNun) {

						if (nunList[i].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT) {
							if (animSpeed > 0.5f) {
								animSpeed -= 0.05f;
							}

							velocity = 1.6f * animSpeed;
							setSpeed();
							
						}

						nextNun += 1;
						nunList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE);
					}
				}
			}
			// Items past the bottom edge are removed. nextNun is decremented so that after the
			// list shifts it still points at the same item.
			if (nunList[i].getPosition().y > Screen.height) {
				nunList.Remove(nunList[i]);
				nextNun--;
			} else {

				// Items move toward larger y; x is set to the list's column on every frame.
				nunList[i].setPosition(new Vector2(nunchukX, nunList[i].getPosition().y + velocity * Time.deltaTime * 200.0f));
				nunList[i].addDistance(velocity * Time.deltaTime * 200.0f);
			}
		}
	}
	
	
	/// <summary>
	/// Mirror of checkNunchuk for the controller list: it spawns nunchuk items, scores action 2 and
	/// uses remoteItemHeight.
	/// </summary>
	private void checkRemote() {
		
		for (int i = 0; i < remList.Count; i++) {

			// Alternation step: spawns one nunchuk item and hands the next spawn back to this
			// list.
			if (remList[i].getDistance() > (distance) && building && !madeNunchuk) {
				makeNunchuk();
				remList[i].setDistanceFalse();
				madeNunchuk = true;
				madeRemote = false;
			}

			
			// Only the current item (index nextRem) can be scored, and only on a controller shake.
			if (curAction == 2 && i == nextRem) {
				
				if (remList[i].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {
					
					
					if (remList[i].getPosition().y + remoteItemHeight / 2 > hitAreaRect.y &&
					    remList[i].getPosition().y - remoteItemHeight / 2 < hitAreaRect.y + hitAreaRect.height) {

						if (remList[i].getPosition().y >= controllerCheckBorder) {
							mgPoints += pointsRightMovement;
							if (animSpeed < 1.8f) {
								animSpeed += 0.05f;
							}
							
							velocity = 1.6f * animSpeed;
							setSpeed();

							remList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT);
							((WbMgPlayHorse01Gui) gui).setRemoteHitState(WbMgPlayHorse01Gui.WbMgPlayHorse01HitState.Right);
						}

					} else if (remList[i].getPosition().y + remoteItemHeight / 2 <= hitAreaRect.y) {

						if (remList[i].getPosition().y >= controllerCheckBorder) {
							remList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.WRONG);
							((WbMgPlayHorse01Gui) gui).setRemoteHitState(WbMgPlayHorse01Gui.WbMgPlayHorse01HitState.Wrong);
						}
					}
				}
				
				
			}
			// Retires the current item once it is wholly below the hit area, slowing down if it
			// was missed.
			if (remList[i].getPosition().y - remoteItemHeight / 2 >= hitAreaRect.y + hitAreaRect.height) {
				if (remList[i].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE) {
					if (i == nextRem) {
						
						if (remList[i].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT) {
							if (animSpeed > 0.5f) {
								animSpeed -= 0.05f;
							}
							
							velocity = 1.6f * animSpeed;
							setSpeed();
							
						}
						
						nextRem += 1;
						remList[i].setState(WbMgPlayHorse01Item.PlayHorseItemStates.UNACTIVE);
					}
				}
			}
			// Removal decrements nextRem so the index stays on the same item after the shift.
			if (remList[i].getPosition().y > Screen.height) {
				remList.Remove(remList[i]);
				nextRem--;
			} else {
				remList[i].setPosition(new Vector2(remoteX, remList[i].getPosition().y + velocity * Time.deltaTime * 200.0f));
				remList[i].addDistance(velocity * Time.deltaTime * 200.0f);
			}
		}
	}
	
	/// <summary>
	/// Handles the single jump item at bothList[0]: scoring a jump, resuming normal spawning, and
	/// removing the item at the bottom edge.
	/// </summary>
	private void checkBoth() {
		actionDone = false;

		// The jump window is the hit area's height centred on hitAreaRect.y, widened by 40 pixels,
		// and only the first successful jump gesture while the item is NORMAL scores.
		if (bothList[0].getPosition().y > hitAreaRect.y - hitAreaRect.height * 0.5f &&
		    bothList[0].getPosition().y - 40.0f < hitAreaRect.y + hitAreaRect.height * 0.5f) {

			if (getJump()) {
				actionDone = true;
			}
			if (actionDone) {
				if (bothList[0].getState() == WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL) {
					
					// A hit gives 50 points, shows a score popup in the middle of the screen,
					// raises the tempo and queues the bounce for the stream crossing.
					mgPoints += pointsJump;
					gui.addArcardePoint(pointsJump,new Vector2(Screen.width / 2f, Screen.height / 2f));
					if (animSpeed < 1.8f) {
						animSpeed += 0.05f;
					}
					
					velocity = 1.6f * animSpeed;
					setSpeed();

					jump = true;
					jumped = true;
					bothList[0].setState(WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT);
					((WbMgPlayHorse01Gui) gui).setNunchukHitState(WbMgPlayHorse01Gui.WbMgPlayHorse01HitState.Right);
					((WbMgPlayHorse01Gui) gui).setRemoteHitState(WbMgPlayHorse01Gui.WbMgPlayHorse01HitState.Right);
				}
			}
		}

		// Once the jump item passes 2 * distance, normal spawning resumes with a remote item.
		if (bothList[0].getPosition().y > ((distance * 2)) && !building) {
			makeRemote();
			madeNunchuk = false;
			building = true;
		}
		
		// jumped is cleared only when this item was missed, so a miss exposes the next crossing to
		// the river slowdown. Clearing jumping and bothCreated ends the jump phase.
		if (bothList[0].getPosition().y > Screen.height) {
			if (bothList[0].getState() != WbMgPlayHorse01Item.PlayHorseItemStates.RIGHT) {
				jumped = false;
			}
			jumping = false;
			bothCreated = false;
			bothList.Remove(bothList[0]);
		} else {
			bothList[0].setPosition(new Vector2(bothX, bothList[0].getPosition().y + velocity * Time.deltaTime * 200.0f));
			bothList[0].addDistance(velocity * Time.deltaTime * 200.0f);

		}
	}
	
	private void moveBackground() {
		// Scroll grows with animSpeed squared; at animSpeed 1 it adds 0.22 per second, so the
		// ground texture wraps about every 4.5 seconds.
		texOffset += animSpeed * Time.deltaTime * 0.22f * animSpeed;
		// Each layer uses its own factor (1, 0.3, 4.0, 0.1) for parallax, and % 1 keeps the offset
		// within one texture width.
		groundplane.renderer.material.SetTextureOffset("_MainTex", new Vector2(-texOffset % 1.0f, 0  ));
		plane4.renderer.material.SetTextureOffset("_MainTex", new Vector2(-(texOffset * 0.3f) % 1.0f, 0  ));
		plane3.renderer.material.SetTextureOffset("_MainTex", new Vector2(-(texOffset * 4.0f) % 1.0f, 0  ));
		plane2.renderer.material.SetTextureOffset("_MainTex", new Vector2(-(texOffset * 0.1f) % 1.0f, 0  ));
	}
	

	
	/// <summary>
	/// New items start at y 0 in NORMAL state; the list's update logic then sets their column and
	/// moves them.
	/// </summary>
	private void makeNunchuk() {
		WbMgPlayHorse01Item newItem = new WbMgPlayHorse01Item();
		newItem.setPosition(new Vector2(Screen.width - 30, 0));
		newItem.setState(WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL);
		nunList.Add(newItem);
	}
	
	private void makeRemote() {
		WbMgPlayHorse01Item newItem = new WbMgPlayHorse01Item();
		newItem.setPosition(new Vector2(Screen.width, 0));
		newItem.setState(WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL);
		remList.Add(newItem);
	}
	
	private void makeBoth() {
		WbMgPlayHorse01Item newItem = new WbMgPlayHorse01Item();
		newItem.setPosition(new Vector2(Screen.width, 0));
		newItem.setState(WbMgPlayHorse01Item.PlayHorseItemStates.NORMAL);
		bothList.Add(newItem);
	}
	
	/// <summary>
	/// The nunchuk is tested first, so shaking both devices reports 1.
	/// </summary>
	private int getAction() {

		if (WbInputProvider.currentProvider.getNunchukAcceleration().magnitude > nunchukSensitivity) {
			return 1;
		}


		if (WbInputProvider.currentProvider.getControllerAcclearation().magnitude > wiimoteSensitivity) {
			return 2;
		}


		return 0;
	}
	
	/// <summary>
	/// A jump needs both devices together: a y acceleration above 1 on each, and an acceleration
	/// speed above 0.3 on each.
	/// </summary>
	private bool getJump() {

		if (Mathf.Abs(WbInputProvider.currentProvider.getControllerAcclearation().y) > 1) {

			if (Mathf.Abs(WbInputProvider.currentProvider.getNunchukAcceleration().y) > 1 &&
			    WbInputProvider.currentProvider.getNunchukAccelerationSpeed() > 0.3f && 
			    WbInputProvider.currentProvider.getControllerAcclerationSpeed() > 0.3f) {
				return true;
			}
		}
		
		return false;
	}
	
	public void splashWaterSound() {
		
		playSound(7);
		
	}
	
	public void hitGroundSound() {
		
		// Cycles the index 1, 2, 3, 0, so successive calls play sounds 4, 5, 6, 3.
		curFootSoundIndex = (curFootSoundIndex + 1) % 4;
		
		playSound(curFootSoundIndex + 3);
	}

	private void moveCam() {
		// Kamera faehrt mit dem Tempo des Pferdes zurueck und wippt im Galopp
		localCamOffset = -sceneCam.transform.forward * 40.0f * (round - 1) + Vector3.up * 10.0f * (round - 1);
		targetTransformCam = camPosition + localCamOffset;
		if (round == 3 && back) {
			targetTransformCam.y -= 5.0f;
		}

		// SmoothDamp with a 0.3 second smoothing time, so tempo changes move the camera gradually;
		// x is left as it is.
		float camY = Mathf.SmoothDamp(sceneCam.transform.localPosition.y, targetTransformCam.y, ref yVel, 0.3f);
		float camZ = Mathf.SmoothDamp(sceneCam.transform.localPosition.z, targetTransformCam.z, ref zVel, 0.3f);
		sceneCam.transform.localPosition = new Vector3(sceneCam.transform.localPosition.x, camY, camZ);

		// Flipping back each time the camera gets within 0.5 of its target makes the galop target
		// alternate, which produces the bob.
		if (Mathf.Abs(camY - targetTransformCam.y) < 0.5f) {
			back = !back;
		}
	}

	protected override void sceneRestore() {
		

		// Clears the layer textures, destroys the hoof collider clones and environment clones, and
		// empties mgPrefabComponent before the base restore runs.
		WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);

		
		// Texturen am groundplane freigeben
		groundplane.renderer.material.SetTexture("_MainTex", null);
		plane4.renderer.material.SetTexture("_MainTex", null);
		plane3.renderer.material.SetTexture("_MainTex", null);
		plane2.renderer.material.SetTexture("_MainTex", null);

		// zerstoeren der geklonten Objekte
		foreach ( KeyValuePair<string, GameObject> item in mgPrefabComponent) {
			WbMessageConsole.printMessage("GameObject ( " + item.Value.name + " ) wird zerstoert.", WbMessageType.Info);
			GameObject.Destroy(item.Value);
		}
		// zerstoeren der geklonten Objekte
		foreach ( KeyValuePair<int, GameObject> item in objectList) {
			GameObject.Destroy(item.Value);
		}
		mgPrefabComponent.Clear();

		base.sceneRestore();
	}
}
