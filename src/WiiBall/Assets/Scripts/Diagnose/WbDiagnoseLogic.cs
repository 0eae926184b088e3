/*
 * Runs the diagnosis mini-game for one pet as a state machine driven through the WbAction
 * callbacks. executeAction advances gameState one step per call through Initializing, Instruction,
 * Preparation, Running, Reporting, Termination and Finish. Once the loading fade is done,
 * sceneSetup places the camera and pet, attaches per-species hotspot colliders to the pet's bones,
 * draws six candidate ailments and builds the list of owned instruments. While Running,
 * gameLogicRunning reads controller input: the nunchuk ring menu picks an instrument through
 * changeInstrument, and holding acknowledge over an enabled hotspot for more than two seconds runs
 * checkAilments, which moves the six ailment bars. Picking an ailment in the overlay either ends
 * the game healed or spends a retry; Termination waits for the fade again, sceneRestore undoes the
 * scene changes, and onActionStop reports the result.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Body regions the player can point at. full is the whole-body hotspot (petHotspots[5]); for head
/// to bum the petHotspots index is the enum value minus one (head 1 to slot 0, bum 5 to slot 4).
/// invalid means no enabled hotspot is under the pointer.
/// </summary>
public enum WbDiagnoseSpots { invalid = -1, full = 0, head, belly, back, leg, bum };

/// <summary>
/// A WbAction: its state methods only advance when their conditions hold, so executeAction must be
/// called repeatedly between onActionStart and onActionStop. sourceGameObject has to be the WbPet
/// being diagnosed.
/// </summary>
public class WbDiagnoseLogic : WbAction
{
	
	
	/// <summary>
	/// sceneSetup has finished without throwing; preparation only initialises game logic and enters
	/// Running after this is true.
	/// </summary>
	bool sceneComposed = false;
	/// <summary>
	/// Set just before sceneSetup runs. If it is already true while sceneComposed is still false,
	/// the previous setup attempt did not complete.
	/// </summary>
	bool sceneStartLoad = false;
	/// <summary>
	/// Shared by preparation and termination, each of which switches the GUI to STATIC_LOADING once
	/// while this is false. running and reporting set it back to false before entering Termination
	/// so the loading screen is shown again.
	/// </summary>
	bool guiManagerInitialized = false;
	/// <summary>
	/// Makes termination call sceneRestore only once, even though termination runs on every tick
	/// until the fade completes.
	/// </summary>
	bool sceneRestored = false;
	bool gameLogicInitialized = false;
	
    /// <summary>
    /// Static so other classes can see that a diagnosis is in progress without an instance; true
    /// from onActionStart until onActionStop.
    /// </summary>
    public static bool diagnoseActive = false;
	
	/// <summary>
	/// Indexed directly by playSound and stopSound: slot 5 loops while a hotspot is held, 6 plays
	/// after a check whose result tag is not Diag_NoFind, and 7 plays after one that is.
	/// onActionStop removes every entry.
	/// </summary>
	public WbAudioController[] audioController = null;		/// Audio Controller interface
	public WbDiagnoseGui gui;
	private WbPet therapyPet;
    private WbCamMain sceneCam = null;
    private WbCursor cursor;
	public string mgBgMusic = null;
    private WbMessageConsole msgCon = null;
	
	/// <summary>
	/// Ordered phases run by executeAction. Each phase method moves to the next one itself, and
	/// Finish stops the action.
	/// </summary>
	public enum DiagnoseStates
	{
	  Initializing,
	  Instruction,
	  Preparation,
	  Running,
	  Reporting,
	  Termination,
	  Finish
	};
	
	private DiagnoseStates gameState = DiagnoseStates.Initializing;
	
    /// <summary>
    /// Holds the five hotspot collider objects that sceneSetup reparents onto the pet, so
    /// sceneRestore and onActionStop can destroy them. Keys are fixed strings, so the dictionary
    /// must be cleared before sceneSetup runs again, because Add throws on a duplicate key.
    /// </summary>
    private Dictionary<string, GameObject> mgPrefabComponent = new Dictionary<string, GameObject>();	// verwendete Prefabs
	
	/// <summary>
	/// True while the pause menu opened by the abort button is up; running() then waits for a menu
	/// choice and does not call gameLogicRunning.
	/// </summary>
	private bool  gamePaused = false;
	/// <summary>
	/// True while the retry prompt after a wrong diagnosis is up; it reuses the pause menu's exit
	/// and continue results.
	/// </summary>
	private bool  playerAsking = false;
	
	/// <summary>
	/// Static so getTargetCam can hand it out without an instance; sceneRestore destroys the object
	/// and nulls this reference.
	/// </summary>
	private static GameObject camTarget;
    /// <summary>
    /// Subtracted from targetDistance in setInstrumentPosition, so a larger value places the
    /// instrument closer to the camera.
    /// </summary>
    public float instrumentDistanceFromCamera;
	
	/// <summary>
	/// World-unit reach of the instrument across the full pointer range; sceneSetup sets 143 on
	/// 16:9 and 95 otherwise. With the pointer at the right edge the normalised offset is 0.5, so
	/// the instrument moves 71.5 units on 16:9.
	/// </summary>
	public float xMoveValue;
	/// <summary>
	/// Vertical reach; sceneSetup sets it to 84, so a pointer at a vertical edge moves the
	/// instrument 42 units.
	/// </summary>
	public float yMoveValue;
	
	/// <summary>
	/// Ring-menu slot under the stick, 1-based so slot n selects instrumentsID[n-1]; -1 means
	/// nothing is focused.
	/// </summary>
	private int buttonWithFocus = -1;
	/// <summary>
	/// Slot last applied by changeInstrument, in the same 1-based scheme; -1 means no instrument.
	/// Every instrumentsID[oldInstrument-1] lookup depends on it being at least 1.
	/// </summary>
	private int oldInstrument = -1;
	/// <summary>
	/// Stick direction in degrees in [0, 360), with 0 pointing right; checkNunchukButton turns it
	/// into buttonWithFocus.
	/// </summary>
	private float currentNunchukAngle;
		
	/// <summary>
	/// Bar level for each of the six candidate ailments, in the same order as ailmentsID; each
	/// starts at 0.5 and moves in steps of 0.05.
	/// </summary>
	private float[] ailmentsValues;
	/// <summary>
	/// Six ailment ids shown in the selection overlay; the pet's real ailment is among them.
	/// </summary>
	private string[] ailmentsID;
	/// <summary>
	/// Indexes into instrumentenIDs of the usable instruments in ascending order, one per ring-menu
	/// slot.
	/// </summary>
	private int[] instrumentsID;
    /// <summary>
    /// The 3D tool that follows the pointer; it stays null for the cursor-based tools (x-ray,
    /// scale, microscope, ultrasound, infrared) and when no tool is selected.
    /// </summary>
    private GameObject instrument = null;
    /// <summary>
    /// Text id for the speech bubble; it holds Diag_Idle until an instrument is chosen.
    /// </summary>
    private string instrumentTextID;
	
	/// <summary>
	/// Cursor textures: the cross is used for instrument ids 3, 6, 10 and 11 and the scale cursor
	/// for id 5. The Aktive variants are swapped in each frame while a hotspot is under the
	/// pointer.
	/// </summary>
	public Texture2D kreuzCursor;
	public Texture2D waageCursor;
	
	public Texture2D kreuzCursorAktive;
	public Texture2D waageCursorAktive;
	
	/// <summary>
	/// Result passed to WbActCreatePet.diagFinished in onActionStop; it is true only when the
	/// correct ailment was picked.
	/// </summary>
	private bool animalHealed = false;

	/// <summary>
	/// Instrument and region combinations already evaluated. Keys are the instrument prefix plus
	/// the region, such as Stet_Belly, or just Scale or IR for the whole-body tools. A present key
	/// blocks a second evaluation and shows the minimap spot as finished; gameLogicReset clears it.
	/// </summary>
	private Dictionary<string, bool> diagHotSpotsChecked = new Dictionary<string,bool>();

	/// <summary>
	/// Scratch references for finding and reparenting objects during setup and restore; they are
	/// set back to null afterwards.
	/// </summary>
	private GameObject tmpGameObject = null;
	private GameObject destGameObject = null;	
	/// <summary>
	/// Six hotspots: 0 head, 1 belly, 2 back, 3 legs, 4 bum, 5 the pet's whole body. It is filled
	/// in sceneSetup and set to null in sceneRestore.
	/// </summary>
	private WbHotspotCollider[] petHotspots = null;
	
	/// <summary>
	/// Ping-pong value in [0, 1] that opens and closes the two hooftester halves; fadingDirection
	/// true means it is rising.
	/// </summary>
	private float fading = 0.0f;
	private bool  fadingDirection = false;
	
    public float xOffset;
    public float yOffset;
	
	/// <summary>
	/// Collider rig for the current species, chosen in sceneSetup; the four path strings below name
	/// the bones that the individual hotspot objects are parented to.
	/// </summary>
	private GameObject loadPetCollider;			//haupt dingens
	private string headColliderPosition;
	private string bumColliderPosition;
	private string bellyColliderPosition;
	private string backColliderPosition;
	
	/// <summary>
	/// Seconds the acknowledge button has been held over a hotspot; more than 2 triggers one check.
	/// </summary>
	private float aknowledgeTime = 0;
	
	/// <summary>
	/// Smoothed roll of the instrument from the controller's sideways acceleration.
	/// Mathf.SmoothDamp keeps its velocity in yVelocity through the ref argument, so both must
	/// persist between frames.
	/// </summary>
	private float angle = 0;
	private float yVelocity = 0; // nicht fixen!
	
	/// <summary>
	/// Wrong answers still allowed, loaded from the DIAGNOSE_TRIALS balance value; tutorial runs
	/// never decrement it.
	/// </summary>
	private int retrys = 0;
	/// <summary>
	/// Armed when the button is released or leaves the hotspot, and disarmed after a check, so one
	/// continuous hold evaluates at most once.
	/// </summary>
	private bool isNotChecked = false;
	/// <summary>
	/// Both hooftester half fields refer to the same found child object: one is used for tinting
	/// and the other for rotation.
	/// </summary>
	private GameObject secondRenderer;
	private GameObject secondTransform;
	
	private GameObject thirdRenderer;
	private GameObject thirdTransform;
	
	/// <summary>
	/// Scene objects assigned in the inspector: the camera target and one hotspot collider rig per
	/// species.
	/// </summary>
	public GameObject goDiagCamTarget;
	public GameObject goPetRabbitCollider;
	public GameObject goPetCatCollider;
	public GameObject goPetDogCollider;
	public GameObject goPetPigCollider;
	public GameObject goPetFoalCollider;
	public GameObject goPetHorseCollider;
		
	/// <summary>
	/// Ready-placed 3D instruments that are switched on with SetActiveRecursively when selected and
	/// off when replaced; sceneRestore clears the _MainTex of most of them.
	/// </summary>
	public GameObject goMouthopener;
	public GameObject goEndoscope;
	public GameObject goHooftester;
	public GameObject goPetridish;
	public GameObject goInjection;
	public GameObject goOthoscop;
	public GameObject goThermometer;
	public GameObject goStethoscope;
	public GameObject goRubberglove;
	public GameObject goMagnifyingglas;
	
	
	
	/// <summary>
	/// Scene x-ray object, hidden during the diagnosis and shown again in sceneRestore; its path
	/// depends on the species group.
	/// </summary>
	GameObject xRay;

	/// <summary>
	/// Row 0 marks owned standard instruments and row 1 marks owned premium versions; column i uses
	/// the same index as instrumentenIDs.
	/// </summary>
	bool[,] instrumentsAvailable = new bool[2,15];
	
	/// <summary>
	/// Objects destroyed and nulled in onActionStop.
	/// </summary>
	public GameObject[] externalObjects;
	/// <summary>
	/// Passed to cursor.setOffset whenever a tool cursor texture is applied.
	/// </summary>
	private Vector2 cursorOffset;
	/// <summary>
	/// True while loop sound 5 is playing, so it is started only once per hold.
	/// </summary>
	bool soundActive = false;
	
	/// <summary>
	/// Instrument name for each instrumentsAvailable column, used to ask the ailment data how
	/// useful an instrument is.
	/// </summary>
	string[] instrumentenIDs;
	
	/// <summary>
	/// Tint for the instrument while it is over an enabled hotspot; otherwise it is set to a 0.75
	/// grey.
	/// </summary>
	public Color highlightColor;
	
	/// <summary>
	/// Original radius of the pet's SphereCollider, which sceneSetup shrinks to 0.0001 and
	/// sceneRestore puts back.
	/// </summary>
	private float sphereColliderRadius;
	
		/// <summary>
		/// Camera-to-pet distance for the species, set in sceneSetup (130 for rabbit up to 330 for
		/// horse) and exposed through getDistance.
		/// </summary>
		private static float targetDistance = 130f;
		
	// Instrumentennamen der Abhaengigkeitsliste (Index wie instrumentsAvailable) und der Text, bevor ein Instrument gewaehlt ist
	public void Awake()
	{
		// Index i here must match column i of instrumentsAvailable and the values stored in
		// instrumentsID; checkAilments builds its own key prefixes separately, such as Scale and
		// IR without an underscore.
		instrumentenIDs = new string[] {"Glass", "Glove", "Stet", "Xray", "Thermo", "Scale", "Micro", "Oto", "Blood", "Petri", "Sonic", "IR", "Hoof", "Endo", "MOD"};
		instrumentTextID = "Diag_Idle";
	}
	
	// DIAG STUFF --------------------------------------------------------------------------

	// Scene Setup-----------------------------------------------------------------------

	private void sceneSetup()
    {
		
		// The cursor stays hidden during setup; preparation shows it again when the state switches
		// to Running.
		cursor = WbCursor.getInstance();
        cursor.showCursor(false);

        // Reuses the inspector object as the static camera target and renames it so it can be
        // found by name.
        camTarget = goDiagCamTarget;
        camTarget.name = "Diag_Cam_Target";
        
		
		// Rabbit, cat, dog and pig share one table position; foal and every other type, which here
		// is the horse, use the large-animal area at different heights.
		if(therapyPet.pet == WbPetType.Rabbit || therapyPet.pet == WbPetType.Cat || therapyPet.pet == WbPetType.Dog || therapyPet.pet == WbPetType.Pig)
		{
	        camTarget.transform.localPosition = new Vector3(396,20.0f+84.8129f,581);
	        camTarget.transform.localEulerAngles= new Vector3(25f, 180.0f, 0.0f);
		}else if(therapyPet.pet == WbPetType.Foal){
			camTarget.transform.localPosition = new Vector3(-1329.87f,75.0f,662.2449f);
	        camTarget.transform.localEulerAngles= new Vector3(10f, 270.0f, 0.0f);	
				
		}else{
			camTarget.transform.localPosition = new Vector3(-1329.117f,100.0f,640.9717f);
	        camTarget.transform.localEulerAngles= new Vector3(10f, 270.0f, 0.0f);				
	
		}
		
		
		
		// Per species this sets the camera distance, the collider rig and the bone paths, all
		// rooted at the pet object's own name. Belly and back hang on the same Spine1 bone; for
		// pig, foal and horse the bum hangs on Spine itself rather than a tail bone.
		switch(therapyPet.pet)
		{
			case WbPetType.Rabbit:
			targetDistance = 130f;
			loadPetCollider = goPetRabbitCollider;
			headColliderPosition = therapyPet.name + "/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2/Bip_rabbit_Neck/Bip_rabbit_Head";
			bumColliderPosition = therapyPet.name + "/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Tail";
			bellyColliderPosition = therapyPet.name + "/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1";
			backColliderPosition = therapyPet.name + "/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1";
			break;
			
			case WbPetType.Cat:
			targetDistance = 150f;
			loadPetCollider = goPetCatCollider;
			headColliderPosition = therapyPet.name + "/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2/Bip_cat_Spine3/Bip_cat_Neck/Bip_cat_Neck1/Bip_cat_Neck2/Bip_cat_Head";
			bumColliderPosition = therapyPet.name + "/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Tail";
			bellyColliderPosition = therapyPet.name + "/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1";
			backColliderPosition = therapyPet.name + "/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1";
			break;
			
			case WbPetType.Dog:
			targetDistance = 150f;
			loadPetCollider = goPetDogCollider;
			headColliderPosition = therapyPet.name + "/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck/bip_dog1_Neck1/bip_dog1_Neck2/bip_dog1_Head";
			bumColliderPosition = therapyPet.name + "/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Tail";
			bellyColliderPosition = therapyPet.name + "/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1";
			backColliderPosition = therapyPet.name + "/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1";
			break;
			
			case WbPetType.Pig:
			targetDistance = 170f;
			loadPetCollider = goPetPigCollider;
			headColliderPosition = therapyPet.name + "/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1/bip_pig_Spine2/bip_pig_Spine3/bip_pig_Neck/bip_pig_Neck1/bip_pig_Head";
			bumColliderPosition = therapyPet.name + "/bip_pig/bip_pig_Pelvis/bip_pig_Spine";
			bellyColliderPosition = therapyPet.name + "/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1";
			backColliderPosition = therapyPet.name + "/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1";
			break;
			
			case WbPetType.Foal:
			targetDistance = 280f;
			loadPetCollider = goPetFoalCollider;
			headColliderPosition = therapyPet.name + "/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck/Bip_foal_Neck1/Bip_foal_Neck2/Bip_foal_Neck3/Bip_foal_Neck4/Bip_foal_Head";
			bumColliderPosition = therapyPet.name + "/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine";
			bellyColliderPosition = therapyPet.name + "/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1";
			backColliderPosition = therapyPet.name + "/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1";
			break;
			
			case WbPetType.Horse:
			targetDistance = 330f;
			loadPetCollider = goPetHorseCollider;
			headColliderPosition = therapyPet.name + "/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_Neck1/Bip_horse_Neck2/Bip_horse_Neck3/Bip_horse_Neck4/Bip_horse_Head";
			bumColliderPosition = therapyPet.name + "/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine";
			bellyColliderPosition = therapyPet.name + "/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1";
			backColliderPosition = therapyPet.name + "/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1";
			break;
		}
		
		// Widescreen gets a wider horizontal reach so the instrument can follow the pointer to the
		// screen edges.
		if (WiiConsoleSettings.aspectRatio == WiiConsoleSettings.AspectRatio.RatioWidescreen16to9)
		{
			xMoveValue = 143;	
		}
		else
		{
			xMoveValue = 95;	
		}
		
		yMoveValue = 84;
		
		// Swaps in the diagnosis camera logic before the camera transform is set below.
		sceneCam = WbCamMain.getInstance();
        sceneCam.setCamLogic(new WbCamDiagLogic());
		
		
		
		
		// Small animals get a fixed overhead view; large animals get a near clip plane of 60 and a
		// camera placed exactly on camTarget. sceneRestore resets the near plane to 0.3 in both
		// cases.
		if(therapyPet.pet == WbPetType.Rabbit || therapyPet.pet == WbPetType.Cat || therapyPet.pet == WbPetType.Dog || therapyPet.pet == WbPetType.Pig)
		{
	        sceneCam.transform.localPosition = new Vector3(338.8847f,0.0f + 185.5243f,676.4317f);
	        sceneCam.transform.localEulerAngles = new Vector3(40, 180, 0);
			sceneCam.transform.localScale = new Vector3(1f,1f,1f);
			 //test
	        therapyPet.transform.localPosition = new Vector3(396,20.0f+84.8129f,581);
	        therapyPet.transform.eulerAngles = new Vector3(0f, 90.0f, 0.0f);
			
			// GameObject.Find returns null when nothing matches, which is why the x-ray is only
			// hidden when found.
			xRay = GameObject.Find("Obj_Scl_Xray");
		}
		else
		{
			//test
			sceneCam.camera.nearClipPlane = 60f;
            sceneCam.transform.localPosition = camTarget.transform.localPosition;
            sceneCam.transform.localEulerAngles = new Vector3(10, 270f, 0);
			sceneCam.transform.localScale = new Vector3(1f,1f,1f);
			 //test
	        therapyPet.transform.localPosition = new Vector3(-1329.117f,  50.0f+-25.96854f, 694.8518f);
	        therapyPet.transform.eulerAngles = new Vector3(0f,  180.0f, 0.0f);
			xRay = GameObject.Find("Obj_Bcl_Bcl/Obj_Bcl_Xray");
		}
		
		if(xRay){
			xRay.active=false;
		}
        // The rigidbody is removed so physics cannot move the pet while it is examined;
        // sceneRestore adds a new one and configures it.
        therapyPet.setPetState(WbPetState.Therapy);
        Destroy(therapyPet.rigidbody);
		
		// Runs only when the species switch chose a rig. The animation is stopped while colliders
		// are attached to bones and played again at the end.
		if(loadPetCollider != null)
		{
			therapyPet.animation.Stop();
			
            // Six hotspot slots, laid out as described at the field.
            petHotspots = new WbHotspotCollider[6];
			
			// The rig is renamed, activated and zeroed under the pet so that its local position,
			// rotation and scale match the pet exactly.
			loadPetCollider.name = "AnimalCollider";
			loadPetCollider.SetActiveRecursively(true);
			loadPetCollider.transform.parent = therapyPet.transform;
			loadPetCollider.transform.localPosition = new Vector3();
			loadPetCollider.transform.localEulerAngles = new Vector3();
			loadPetCollider.transform.localScale = new Vector3(1f,1f,1f);
			
			// The pet's root object itself becomes the whole-body hotspot; the lookup is by name,
			// so the name must be unique in the scene.
			destGameObject = GameObject.Find(therapyPet.name);
			destGameObject.AddComponent("WbHotspotCollider");
			petHotspots[5] = (WbHotspotCollider)destGameObject.GetComponent("WbHotspotCollider");
			
            // GameObject.Find only sees active objects. If kopf, hintern, bauch, ruecken or pfoten
            // is missing, Find returns null and the following GetComponent call throws, leaving
            // sceneComposed false.
            tmpGameObject = GameObject.Find("kopf");
			petHotspots[0] = (WbHotspotCollider)tmpGameObject.GetComponent("WbHotspotCollider");
			destGameObject = GameObject.Find(headColliderPosition);
			// Parenting to the bone makes the collider follow the animated head.
			tmpGameObject.transform.parent = destGameObject.transform;
			
			// Registered so sceneRestore and onActionStop destroy it along with the other hotspot
			// objects.
			mgPrefabComponent.Add("PetHeadCollider", tmpGameObject);			

            tmpGameObject = GameObject.Find("hintern");
			petHotspots[4] = (WbHotspotCollider)tmpGameObject.GetComponent("WbHotspotCollider");
			destGameObject = GameObject.Find(bumColliderPosition);
			tmpGameObject.transform.parent = destGameObject.transform;
			
			mgPrefabComponent.Add("PetBumCollider",tmpGameObject);
			
			tmpGameObject = GameObject.Find("bauch");
			petHotspots[1] = (WbHotspotCollider)tmpGameObject.GetComponent("WbHotspotCollider");
			destGameObject = GameObject.Find(bellyColliderPosition);
			tmpGameObject.transform.parent = destGameObject.transform;
			
			mgPrefabComponent.Add("PetBellyCollider",tmpGameObject);
			
			tmpGameObject = GameObject.Find("ruecken");
			petHotspots[2] = (WbHotspotCollider)tmpGameObject.GetComponent("WbHotspotCollider");
			destGameObject = GameObject.Find(backColliderPosition);
			tmpGameObject.transform.parent = destGameObject.transform;
			
			mgPrefabComponent.Add("PetBackCollider",tmpGameObject);
			
            // The leg hotspot is not reparented; it stays where it already is.
            tmpGameObject = GameObject.Find("pfoten");
			petHotspots[3] = (WbHotspotCollider)tmpGameObject.GetComponent("WbHotspotCollider");
			
			mgPrefabComponent.Add("PetLegCollider",tmpGameObject);
			
			tmpGameObject = null;
			destGameObject = null;
			
		
			// Every hotspot starts off; changeInstrument enables only the regions the chosen tool
			// can examine.
			petHotspots[5].disableHotspot();
            petHotspots[0].enable = false;
            petHotspots[1].enable = false;
            petHotspots[2].enable = false;
            petHotspots[3].enable = false;
            petHotspots[4].enable = false;
			
			therapyPet.animation.Play();
		}
		
		// The pet's own sphere collider is shrunk to almost nothing, with the radius saved for
		// restore, and clicking and highlighting are switched off for the diagnosis.
		sphereColliderRadius = ((SphereCollider)therapyPet.GetComponent("SphereCollider")).radius;
		((SphereCollider)therapyPet.GetComponent("SphereCollider")).radius = 0.0001f;
		
		therapyPet.isClickable = false;
		therapyPet.isHighlightable = false;
		
		// addPetAilment returns the id it actually registered. On a mismatch the error is logged
		// and the pet takes the returned id, so every later lookup uses a registered ailment.
		string resultAilmentId = WbAilmentProvider.currentProvider.addPetAilment(therapyPet.pet,therapyPet.getAilmentId());
		if (resultAilmentId != therapyPet.getAilmentId())
		{
			WbMessageConsole.printMessage("Tier Krankheit vom AilmentProvider: " + therapyPet.getAilmentId() + " konnte nicht geladen werden!!!", WbMessageType.Error);
			therapyPet.setAilmentId(resultAilmentId);	
		}
		
		// get ids for the ailments in the drop down menu: one for therapyPet, 5 others... incl. therapyPet ailment
		ailmentsID = WbAilmentProvider.getRandomAilment(therapyPet.pet, 6, therapyPet.getAilmentId());
		
		// All six bars start at the midpoint. Each positive result adds 0.05, so ten of them take
		// a bar from 0.5 to 1.0.
		ailmentsValues = new float[6];
		ailmentsValues[0] = 0.5f;
		ailmentsValues[1] = 0.5f;
		ailmentsValues[2] = 0.5f;
		ailmentsValues[3] = 0.5f;
		ailmentsValues[4] = 0.5f;
		ailmentsValues[5] = 0.5f;
		
		// assign ids to gui - ail1 ist therapyPet ailment
		
		gui.setAilmentIds(ailmentsID);
		
		// At this point instrumentTextID is still Diag_Idle from Awake.
		gui.setBubbleText(WbTextProvider.getText(instrumentTextID));
		gui.setMiniMapHotspotBG();
  
		// A fresh matrix, so ownership from an earlier diagnosis does not carry over before
		// checkAndAssignInstruments fills it.
		instrumentsAvailable = new bool[2,15];
		
		for(int j = 0; j < 2; j++)
		{
			for(int i = 0; i < 15; i++)
			{
				instrumentsAvailable[j,i] = false;
			}
		}
		checkAndAssignInstruments(WbContentProvider.getContentData(WbContentType.Instrument));
		
		// A clinicDays value of 0 is stored as -1; any other value is stored as is. The ailment's
		// price becomes the cost.
		if(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), "clinicDays") == 0)
		{
			therapyPet.setDaysToStay(-1);
		}else{
			therapyPet.setDaysToStay(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), "clinicDays"));
		}
		therapyPet.setAilmentCosts(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), "price"));
		// The balance value is truncated to an int; for example, 3 allows two retry prompts before
		// the third wrong answer ends the game.
		retrys = (int)WbBalanceDataProvider.getBalanceValue("DIAGNOSE_TRIALS");
		
	}

	// Reset scene ---------------------------------------------------------------------
	private void sceneRestore()
    {
		
		// Destroys the reparented hotspot objects (Unity destroys them at the end of the frame),
		// then clears the dictionary so the next sceneSetup can Add the same keys.
		foreach(KeyValuePair<string, GameObject> value in mgPrefabComponent)
		{
			string msg = "GameObject ( " + value.Value.name + " ) wird zerstoert.";
			WbMessageConsole.printMessage(msg, WbMessageType.Info);
			
			Destroy(value.Value);
		}
		
		mgPrefabComponent.Clear();
		
		// Undoes the near clip plane that sceneSetup raises to 60 for large animals.
		sceneCam.camera.nearClipPlane = 0.3f;
		
		if(xRay)
		{
			xRay.active = true;
		}
		
		// Nulls the static reference so getTargetCam no longer returns the destroyed object.
		Destroy(camTarget);
		camTarget = null;
		secondRenderer = null;
		secondTransform = null;
		// Unregisters the ailment that sceneSetup added to the provider.
		WbAilmentProvider.currentProvider.removePetAilment(therapyPet.pet, therapyPet.getAilmentId());
		
		// Clears the main texture on each instrument material.
		goMouthopener.renderer.material.SetTexture("_MainTex", null);
		goEndoscope.renderer.material.SetTexture("_MainTex", null);
		goPetridish.renderer.material.SetTexture("_MainTex", null);
		goInjection.renderer.material.SetTexture("_MainTex", null);
		goOthoscop.renderer.material.SetTexture("_MainTex", null);
		goThermometer.renderer.material.SetTexture("_MainTex", null);
		goStethoscope.renderer.material.SetTexture("_MainTex", null);
		goRubberglove.renderer.material.SetTexture("_MainTex", null);
		goMagnifyingglas.renderer.material.SetTexture("_MainTex", null);
		
		if(secondRenderer != null && thirdRenderer != null)
		{	
			secondRenderer.renderer.material.SetTexture("_MainTex", null);
			thirdRenderer.renderer.material.SetTexture("_MainTex", null);
		}
		//test
		therapyPet.isClickable = true;
		therapyPet.isHighlightable = true;
		petHotspots[5].enableHotspot();
		
		// The pet again gets a Rigidbody in place of the one destroyed in setup, then loses the
		// WbHotspotCollider added there. The rigidbody is configured as kinematic with gravity and
		// frozen rotation, and the saved collider radius is restored first.
		destGameObject = GameObject.Find(therapyPet.name);
		destGameObject.AddComponent("Rigidbody");
		Destroy(destGameObject.GetComponent("WbHotspotCollider")); 
		destGameObject = null;
		
		((SphereCollider)therapyPet.GetComponent("SphereCollider")).radius = sphereColliderRadius;
		therapyPet.rigidbody.useGravity = true;
		therapyPet.rigidbody.isKinematic = true;
		therapyPet.rigidbody.freezeRotation = true;
		// After this, calls that index petHotspots must not run until sceneSetup fills it again.
		petHotspots = null;
	}
	
	// some control methods for gameLogic
	
	// Game Logic initialization ------------------------------------------------------
	private void gameLogicInitializing()
    {
	}
	
	// Game Logic reset for second change (start game again) -------------------------------
	private void gameLogicReset()
    {
		// Draws the six candidates again for the retry, with the pet's ailment among them.
		ailmentsID = WbAilmentProvider.getRandomAilment(therapyPet.pet, 6, therapyPet.getAilmentId());
		
		// Each bar is reset both locally and in the GUI, because updateGUIAilments would otherwise
		// only push them after the next check.
		ailmentsValues[0] = 0.5f;
		gui.setAilmentValue(0, 0.5f);
		ailmentsValues[1] = 0.5f;
		gui.setAilmentValue(1, 0.5f);
		ailmentsValues[2] = 0.5f;
		gui.setAilmentValue(2, 0.5f);
		ailmentsValues[3] = 0.5f;
		gui.setAilmentValue(3, 0.5f);
		ailmentsValues[4] = 0.5f;
		gui.setAilmentValue(4, 0.5f);
		ailmentsValues[5] = 0.5f;
		gui.setAilmentValue(5, 0.5f);
		
		gui.setAilmentIds(ailmentsID);
		gui.setBubbleText(WbTextProvider.getText(instrumentTextID));
		// Clearing the checked set lets every instrument and region combination be evaluated and
		// scored again.
		diagHotSpotsChecked.Clear();
		
		//test
		petHotspots[5].disableHotspot();
        // Turns off all hotspots, minimap spots and the active tool, returning to the
        // no-instrument state of a fresh start.
        petHotspots[0].enable = false;
        petHotspots[1].enable = false;
        petHotspots[2].enable = false;
        petHotspots[3].enable = false;
        petHotspots[4].enable = false;
		
		gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
		gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
		gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
		gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
		gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
		gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
		
		
		if(instrument != null)
		{
			instrument.SetActiveRecursively(false);
			instrument = null;
		}
		
		// Both back to -1, so the next ring selection always switches tools, and the cursor branch
		// at the end of gameLogicRunning is skipped until then.
		buttonWithFocus = -1;
		
		oldInstrument = -1;
	}
	// Game Logic callback --------------------------------------------------------------
	private bool gameLogicRunning()
    {
		gui.setNunchukAktive(isNunchukAktiv());
		
		// RINGGO means the ring menu is open: the stick focuses a slot, acknowledge applies it and
		// the camera-transform button closes the menu without a change.
		if(gui.getGUIGameState() == WbDiagnoseGui.WbMgGameState.RINGGO)
		{
			checkNunchukButton();
			gui.setButtonFocus(buttonWithFocus);
			
			if(WbInputProvider.currentProvider.getAcknowledgeButtonDown())
			{
				WbGlobalSounds.play(GlobalGuiSounds.acceptButtonClicked);
				
				gui.closeRingMenu();
				changeInstrument();
			}

			if(WbInputProvider.currentProvider.getCamTransformActiveButtonDown())
			{
				WbGlobalSounds.play(GlobalGuiSounds.discardButtonClicked);
				
				buttonWithFocus = -1;
				gui.closeRingMenu();
			}
		}
		else if(gui.getGUIGameState() == WbDiagnoseGui.WbMgGameState.OVERLAYGO)
		{
			// OVERLAYGO is the ailment selection; -1 means no entry is hovered. A correct pick
			// ends healed at once. A wrong pick costs a retry outside the tutorial: with retrys at
			// 2 it drops to 1 and asks again, and at 1 it drops to 0 and the game ends unhealed.
			if(WbInputProvider.currentProvider.getAcknowledgeButtonDown() && gui.getSelectedHoverAilment() != -1)
			{
				WbGlobalSounds.play(GlobalGuiSounds.standartButtonClicked);
				if(ailmentsID[gui.getSelectedHoverAilment()] ==  therapyPet.getAilmentId())
				{
					gui.gameExit();
					animalHealed = true;
					return false;
				}
								if(!WbCampaign.isTutorial)
				{
					retrys--;
				}

                if (retrys > 0)
                {
					gui.askForRetry();
					gameLogicPaused();
					playerAsking = true;
                }
                else
                {
					gui.gameExit();
					animalHealed = false;
					return false;
                }
			}
		}
		else if(WbInputProvider.currentProvider.getAcknowledgeButton())
		{
			// Starts the looping sound once per hold; soundActive is cleared when the hold ends.
			if(activeHotSpot() != WbDiagnoseSpots.invalid && !soundActive)
			{
				playSound(5);
				soundActive = true;
			}
		   if(activeHotSpot() != WbDiagnoseSpots.invalid)
		   {
               // The GUI marker follows the 3D tool; the hooftester uses its first half's position
               // because the root object is only the pivot.
               if (instrument != null)
               {
                  	if(instrumentsID[oldInstrument-1] == 12)		//cl_tools_hooftester_01
					{
						gui.setInstrumentPos(sceneCam.camera.WorldToScreenPoint(secondTransform.transform.position));
					}else{
						gui.setInstrumentPos(sceneCam.camera.WorldToScreenPoint(instrument.transform.position));
					}
               }
               else
               {
                    gui.deactiviatePos();
                }
				
				gui.setHeartState(true);
				gui.setElementAktiv(true); 
				
				// Holding accumulates frame time; at 60 fps roughly 121 frames exceed the 2
				// seconds, after which one check runs and isNotChecked blocks repeats until the
				// hold ends.
				aknowledgeTime+= Time.deltaTime;
				
				if(aknowledgeTime > 2 && isNotChecked)
				{
					checkAilments();
					updateGUIAilments();
					isNotChecked = false;
				}
			}
			else
			{
				stopSound(5);
				soundActive = false;
				
				gui.setHeartState(false);
				gui.setElementAktiv(false);
				
				aknowledgeTime = 0;
				isNotChecked = true;
			}
		}
		else
		{
			stopSound(5);
			soundActive = false;
			
			gui.setHeartState(false);
			gui.setElementAktiv(false);
			
			aknowledgeTime = 0;
			isNotChecked = true;
		}
		
		// With a 3D tool active, the system cursor stays hidden unless the GUI has changed it. The
		// tool is tinted by hotspot contact and moved to the pointer every frame.
		if (instrument != null)
		{
			if (cursor.isCursorVisible() && !gui.isCursorChanged()) {
				cursor.showCursor(false);
			}
			
			changeFading();
			
			if(activeHotSpot() != WbDiagnoseSpots.invalid)
			{
				// The hooftester tints its two halves; the other tools tint their own renderer.
				if(instrumentsID[oldInstrument-1] == 12)		//cl_tools_hooftester_01
				{
					secondRenderer.renderer.material.color = highlightColor;
					thirdRenderer.renderer.material.color = highlightColor;
				}else{
					instrument.renderer.material.color = highlightColor;
				}
				
			}else{
				if(instrumentsID[oldInstrument-1] == 12)		//cl_tools_hooftester_01
				{
					secondRenderer.renderer.material.color = new Color(0.75f, 0.75f, 0.75f, 1f);
					thirdRenderer.renderer.material.color = new Color(0.75f, 0.75f, 0.75f, 1f);
				}else{
					instrument.renderer.material.color = new Color(0.75f, 0.75f, 0.75f, 1f);
				}
			}
			
			setInstrumentPosition();
		}
		else if (oldInstrument > 0 && !gui.cursorChanged) {
			if (activeHotSpot() != WbDiagnoseSpots.invalid) {
				if (instrumentsID[oldInstrument-1] == 5) {
					cursor.resetCursor();
					cursor.setCursor(waageCursorAktive);
					cursor.setOffset(cursorOffset);
				}
				// wir wollen das Röntgen auch mit dem Kreuz - Klaber
				else if (instrumentsID[oldInstrument-1] == 11 || instrumentsID[oldInstrument-1] == 10 || instrumentsID[oldInstrument-1] == 6 || instrumentsID[oldInstrument-1] == 3) {
					cursor.resetCursor();
					cursor.setOffset(cursorOffset);
					cursor.setCursor(kreuzCursorAktive);
				}
			}
			else {
				if(instrumentsID[oldInstrument-1] == 5){		//Waage
					cursor.resetCursor();
					cursor.setCursor(waageCursor);
					cursor.setOffset(cursorOffset);
				}
				// wir wollen das Röntgen auch mit dem Kreuz - Klaber
				else if(instrumentsID[oldInstrument-1] == 11 || instrumentsID[oldInstrument-1] == 10 || instrumentsID[oldInstrument-1] == 6 || instrumentsID[oldInstrument-1] == 3){
					cursor.resetCursor();
					cursor.setOffset(cursorOffset);
					cursor.setCursor(kreuzCursor);
				}
			}
		}
        // true keeps the Running state going.
        return true;
    }
	
	// Game Logic called on continue -----------------------------------------------
	
	private void gameLogicContinue()
    {

	}
	
	// Game Logic called on pause -----------------------------------------------------
	
	private void gameLogicPaused()
    {
	}
	
	// WbAction methods ---------------------------------------------------------------
	public override void executeAction()
    {
		// Runs only the current phase's method; that method decides when gameState moves on, and
		// Finish ends the action through stopAction.
		switch(gameState)
		{
			case DiagnoseStates.Initializing:
			{
				initializing();
			} break;
			
			case DiagnoseStates.Instruction:
			{
				instruction();
			} break;
			
			case DiagnoseStates.Preparation:
			{
				preparation();
			} break;
			
			case DiagnoseStates.Running:
			{
				running();
			} break;
			
			case DiagnoseStates.Reporting:
			{
				reporting();
			} break;
			
			case DiagnoseStates.Termination:
			{
				termination();
			} break;
			
			case DiagnoseStates.Finish:
			{
				stopAction();
			} break;
		}

	}
	
	/// <summary>
	/// Records the pet from sourceGameObject, raises the global flag and switches the GUI to
	/// DIAGNOSE, which initializing() waits for. It then loads the hotspot scene for the pet's
	/// species; other pet types load nothing.
	/// </summary>
	public override void onActionStart()
    {
		WbGuiManager.getInstance().hideLoadingLogo();
		
		gameState = DiagnoseStates.Initializing;
		WbMessageConsole.printMessage("Diagnose Initialisiert", WbMessageType.Info);
		
		// Global action states - will be reset in onActionStop
		diagnoseActive = true;
		
		therapyPet = ((WbPet)sourceGameObject);
        gui.setAnimalValues(therapyPet);
		WbGuiManager.getInstance().setDiagnoseGui(gui);
		WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.DIAGNOSE);
		
		switch(therapyPet.pet)
		{
			case WbPetType.Dog:
			  WbSceneLoader.loadScene("dog_hotspots");
			  break;
			  
			case WbPetType.Cat:
			  WbSceneLoader.loadScene("cat_hotspots");
			  break;
			
			case WbPetType.Rabbit:
			  WbSceneLoader.loadScene("rabbit_hotspots");
			  break;
			
			case WbPetType.Pig:
			  WbSceneLoader.loadScene("pig_hotspots");
			  break;
			
			case WbPetType.Foal:
			  WbSceneLoader.loadScene("foal_hotspots");
			  break;
			
			case WbPetType.Horse:
			  WbSceneLoader.loadScene("horse_hotspots");
			  break;
		}
		
	}
	
	/// <summary>
	/// Teardown for every way the action can end: it resets the cursor, removes the audio
	/// controllers, destroys external objects and any hotspot objects still registered, clears the
	/// global flag and reports animalHealed.
	/// </summary>
	public override void onActionStop()
    {
        WbMessageConsole.printMessage("Diagnose onActionStop", WbMessageType.Info);
		
        WbCursor.getInstance().resetCursor();
		
		for(int i = 0; i < audioController.Length; i++)
		{
			audioController[i].removeAudioController();
		}
		
		for(int i = 0; i < externalObjects.Length; i++)
        {
			GameObject.Destroy(externalObjects[i]);
			externalObjects[i] = null;
		}
		
		// When sceneRestore has already run this dictionary is empty, so this only destroys
		// objects if the action stops without a restore.
		foreach(KeyValuePair<string, GameObject> value in mgPrefabComponent)
		{
			string msg = "GameObject ( " + value.Value.name + " ) wird zerstoert.";
			WbMessageConsole.printMessage(msg, WbMessageType.Info);
			
			GameObject.Destroy(value.Value);
		}
		
		mgPrefabComponent.Clear();
		
		// Reset main action states
		diagnoseActive = false;
		WbActCreatePet.diagFinished(animalHealed);
		
		// The hotspot texture's GameObject and the component itself are both destroyed.
		if (gui.getHotspotTexture() != null) {
			GameObject.Destroy(gui.getHotspotTexture().gameObject);
			GameObject.Destroy(gui.getHotspotTexture());
		}
	}

	public override void onActionPause()
    {
	}

	public override void onActionResume()
    {
	}
	
	// WbMiniGame state machine methods -------------------------------------

	private void initializing()
    {
		// Stays in Initializing until the GUI manager reports DIAGNOSE, then clears the scene
		// flags for a new setup.
		if(WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.DIAGNOSE)
		{
			sceneComposed = false;
			sceneStartLoad = false;
			
			gameState = DiagnoseStates.Instruction;
			WbMessageConsole.printMessage("Diagnose Instruction", WbMessageType.Info);
		}
		
	}
	
	private void instruction()
    {
		// Cancelling on the instruction screen deletes the pet, skips the scene entirely and
		// queues an abort dialog. The dialog uses the current customer's type, or Girl when there
		// is no current customer.
		if(gui.isGameCanceled())
		{
			gameState = DiagnoseStates.Finish;
			WbGameObjectManager.deleteGameObject((WbPet)sourceGameObject);
			therapyPet = null;
			sourceGameObject = null;
			WbMessageConsole.printMessage("Diagnose Aborted", WbMessageType.Info);
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.OFF);
			
			WbActShowDialog actShowDialogAbort;
			if(WbGameLogicManager.getInstance().getCurrentCustomer() != null)
			{
				actShowDialogAbort = new WbActShowDialog(WbGameLogicManager.getInstance().createAbortDialog(WbGameLogicManager.getInstance().getCurrentCustomer().customerType));
			}else{
				actShowDialogAbort = new WbActShowDialog(WbGameLogicManager.getInstance().createAbortDialog(WbCustomerType.Girl));
			}
			
			WbGameLogicManager.getInstance().addAction(actShowDialogAbort, 1);
		}
		else if(gui.isGameStarted())
		{
			gameState = DiagnoseStates.Preparation;
			WbMessageConsole.printMessage("Diagnose Prepatation", WbMessageType.Info);
		}
	}
	
	private void preparation()
    {
		// Runs on every tick until Running; each block is guarded so it happens only once.
		if(!guiManagerInitialized)
		{
			// GUI auf loading umschalten
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STATIC_LOADING);
			guiManagerInitialized = true;
		}
		
		// erst ausfaden
		if (!sceneComposed && WbGuiManager.getInstance().getPreloader() != null && WbGuiManager.getInstance().getPreloader().fadingInComplete())
		{
			WbGuiManager.getInstance().getPreloader().setFadeTime(0.5f);
			// Reaching here with sceneStartLoad already set means an earlier setup attempt did not
			// finish, since sceneComposed is still false.
			if(sceneStartLoad)
			{
				// wirft keine Exception, manchmal kommt es zu einem zugriff auf ein null objekt aber keine exception wird gehandelt!?
				// Workaround - zurueckkehren zum Spiel
				WbMessageConsole.printMessage("Fehler beim Laden der Szene", WbMessageType.Error);
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
				gameState = DiagnoseStates.Finish;
			}
			
			// Turned off for the diagnosis; termination turns it back on.
			WbVet.getInstance().enableTA(false);
			
			// Set before sceneSetup so that, if setup throws, the next tick finds sceneStartLoad
			// true with sceneComposed false.
			sceneStartLoad = true;
			WbMessageConsole.printMessage("Starte Scene Setup", WbMessageType.Info);
            sceneSetup();
			// wenns dann noch funktioniert ist alles super...
			
           	sceneComposed = true;
		}
		
		// danach game logik initialisieren
		if(!gameLogicInitialized && sceneComposed)
		{
			gameLogicInitializing();
			gameLogicInitialized = true;
			WbGuiManager.getInstance().setDiagnoseGui(gui);
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.DIAGNOSE);
			gui.idleGui();
			WbMessageConsole.printMessage("Diagnose Logik Initialisiert", WbMessageType.Info);
			WbAudioBgController.getInstance().playMusic(mgBgMusic, 3.0f);
		}
		
		// Can happen in the same tick as the block above once the GUI manager reports DIAGNOSE;
		// the cursor hidden during setup is shown again.
		if(gameLogicInitialized && sceneComposed && WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.DIAGNOSE)
		{
			gameState = DiagnoseStates.Running;
			gui.showInGameGui();
			WbMessageConsole.printMessage("Diagnose Running", WbMessageType.Info);
			// cursor soll automatisch nach start der minigame logik wieder eingeschaltet werden
			cursor.showCursor(true);
		}	
	}
	
	private void running()
    {
		// The abort button opens the pause menu unless the retry prompt is showing, this is the
		// tutorial, or the menu is already open.
		if(WbInputProvider.currentProvider.getAbortButtonDown() && !playerAsking && !WbCampaign.isTutorial && !gamePaused)
		{
			gui.showPauseMenu();
			gameLogicPaused();
			
			gamePaused = true;
		}
		// Exit from the pause menu ends unhealed and resets guiManagerInitialized so termination
		// shows the loading screen; continue resumes.
		if( gamePaused)
		{
			if(gui.isPauseMenuExit())
			{
				guiManagerInitialized = false;
				gameState = DiagnoseStates.Termination;
				cursor.resetCursor();
				animalHealed = false;
			}
			else if(gui.isPauseMenuContinue())
			{
				gameLogicContinue();
				gamePaused = false;
				gui.resetPauseMenu();
			}
		}
		else if(playerAsking)
		{
			if(gui.isPauseMenuExit())
			{
				guiManagerInitialized = false;
				gameState = DiagnoseStates.Termination;
				cursor.resetCursor();
				animalHealed = false;
			}
			else if(gui.isPauseMenuContinue())
			{
				gameLogicReset();
				playerAsking = false;
				gui.resetPauseMenu();
			}
		}
		else {
			// Game decided: unhealed goes straight to Termination; healed goes to Reporting with
			// the ailment's diagnosis text on the end screen. The cursor is reset in both cases.
			if ( !gameLogicRunning() ) {
			
			    // Wenn Spiel zu Ende oder Pause
				if(!animalHealed)
				{
					guiManagerInitialized = false;
					gameState = DiagnoseStates.Termination;	
				}
				else {
					gameState = DiagnoseStates.Reporting;
					WbMessageConsole.printMessage("Diagnose Reporting", WbMessageType.Info);
					gui.setEndscreenBubbleText(WbTextProvider.getText(WbAilmentProvider.getStringContent(therapyPet.pet, therapyPet.getAilmentId(), "diagnosisTextID")));
	
				}
				//reset the cursor for other stuff
				cursor.resetCursor();
			}
		}
	}
	
	/// <summary>
	/// Waits for the player to leave the end screen, then re-arms the loading switch for
	/// termination.
	/// </summary>
	private void reporting()
    {
		if(gui.isGameExit())
		{
			guiManagerInitialized = false;
			gameState = DiagnoseStates.Termination;
		}
	}
	
	/// <summary>
	/// Shows the loading screen once, then, after its fade-in completes, restores the scene a
	/// single time, re-enables what preparation turned off, resumes the ambient sound and finishes.
	/// </summary>
	private void termination()
    {
		if(!guiManagerInitialized)
		{
			// Scene beenden
			// GUI auf loading umschalten
			WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STATIC_LOADING);
			guiManagerInitialized = true;
		}
			
		if(!sceneRestored && WbGuiManager.getInstance().getPreloader() != null && WbGuiManager.getInstance().getPreloader().fadingInComplete())
		{
			WbGuiManager.getInstance().getPreloader().setFadeTime(0.5f);
			sceneRestore();
		
			// reset sceneComposed und sceneStartLoad wird unten beim nächsten Aufruf von Init gemacht; außerdem kann dann alles aufgeräumt werden
			sceneRestored = true;
		
			WbVet.getInstance().enableTA(true);
			WbWeatherSystem.getInstance().continueAtmoSound();
		
			gameState = DiagnoseStates.Finish;
		}
	}
	
	/// <summary>
	/// Stops each audio controller.
	/// </summary>
	protected void stopAllSounds()
	{
		for(int i = 0; i < audioController.Length; i++)
		{
			audioController[i].stop();
		}
	}
	
	/// <summary>
	/// pauseSounds and resumeSounds act on every sound through the global audio provider, not just
	/// this action's controllers.
	/// </summary>
	protected void pauseSounds()
	{
		WbAudioProvider.getInstance().blockAllSounds();
	}
	
	protected void resumeSounds()
	{
		WbAudioProvider.getInstance().resumeAllSounds();
	}
	
	/// <summary>
	/// index must be a valid slot of audioController; gameLogricRunning and checkAilments use 5, 6
	/// and 7.
	/// </summary>
	public void playSound(int index)
	{
		audioController[index].play();
	}
	
	public void stopSound(int index)
	{
		audioController[index].stop();
	}
	
		/// <summary>
		/// Only Bought content is considered. Standard versions set row 0 and count toward the ring
		/// menu; premium versions set row 1 only. Names not listed are ignored.
		/// </summary>
		private void checkAndAssignInstruments(List<WbContentData> instruments)
	{	
		int count = 0;
		int actIndex = 0;
		int k = 0;
		
		foreach(WbContentData content in instruments)
		{
			if(content.getAvailability() == WbContentAvailability.Bought)
			{
				switch(content.name)
				{
					case "clinic_tools/Obj_Bcl_Tools_Endoscope":
					instrumentsAvailable[0,13] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Bcl_Tools_Hooftester":
					instrumentsAvailable[0,12] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Bcl_Tools_Mouthopener":
					instrumentsAvailable[0,14] = true;
					count++;
					break;
					
					case "house_small_clinic/Obj_Scl_Scale":
					instrumentsAvailable[0,5] = true;
					count++;
					break;
					
					case "house_small_clinic/Obj_Scl_Xray":
					instrumentsAvailable[0,3] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Infrared":
					instrumentsAvailable[0,11] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Injection":
					instrumentsAvailable[0,8] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Magnifyingglas":
					instrumentsAvailable[0,0] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Microscope":
					instrumentsAvailable[0,6] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Otoscope":
					instrumentsAvailable[0,7] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Petridish":
					instrumentsAvailable[0,9] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Rubbergloves":
					instrumentsAvailable[0,1] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Stethoscope":
					instrumentsAvailable[0,2] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Thermometer":
					instrumentsAvailable[0,4] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Ultrasound":
					instrumentsAvailable[0,10] = true;
					count++;
					break;
					
					case "clinic_tools/Obj_Bcl_Tools_Endoscope_Premium":
					instrumentsAvailable[1,13] = true;
					break;
					
					case "clinic_tools/Obj_Bcl_Tools_Hooftester_Premium":
					instrumentsAvailable[1,12] = true;
					break;
					
					case "clinic_tools/Obj_Bcl_Tools_Mouthopener_Premium":
					instrumentsAvailable[1,14] = true;
					break;
					
					case "house_small_clinic/Obj_Scl_Scale_Premium":
					instrumentsAvailable[1,5] = true;
					break;
					
					case "house_small_clinic/Obj_Scl_Xray_Premium":
					instrumentsAvailable[1,3] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Infrared_Premium":
					instrumentsAvailable[1,11] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Injection_Premium":
					instrumentsAvailable[1,8] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Magnifyingglas_Premium":
					instrumentsAvailable[1,0] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Microscope_Premium":
					instrumentsAvailable[1,6] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Otoscope_Premium":
					instrumentsAvailable[1,7] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Petridish_Premium":
					instrumentsAvailable[1,9] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Rubbergloves_Premium":
					instrumentsAvailable[1,1] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Stethoscope_Premium":
					instrumentsAvailable[1,2] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Thermometer_Premium":
					instrumentsAvailable[1,4] = true;
					break;
					
					case "clinic_tools/Obj_Scl_Tools_Ultrasound_Premium":
					instrumentsAvailable[1,10] = true;
					break;
				}
			}
		}
		
		// Wenn ein Tier mehr als 8 Doktorwerkzeuge braucht muss es versucht werden die unwichtigsten zu entfernen
		// Diese Prozedur versucht Werkzeuge wie den Scanner, den Gabelschluessel oder ein Werkzeug was bereits benutzt worden ist zu entfernen; sind mehr als 14 Tools im Inventar gehts was schief.
		if(count > 8)
		{
			
			// Walks from index 14 down to 0, removing owned standard tools, and their premium
			// flag, whose usefulness for the pet's ailment is 0, until count is 8. For example,
			// with 10 owned and zero values at 14 and 12, both are removed and the loop stops. If
			// too few qualify, count stays above 8.
			for(int i = 14 ; i >= 0 && count>8; i-- )
			{	
				if(instrumentsAvailable[0,i] &&  WbAilmentProvider.getInstrumentHapit(therapyPet.getAilmentId(),instrumentenIDs[i]) == 0 ) {
					instrumentsAvailable[0,i]= false;
					instrumentsAvailable[1,i]= false;
					count--;
				}
			}
		}
		
		// Die Instrumente die verfuegbar sind in eine Liste schreiben fuer die Auswahl
		instrumentsID = new int[count];
		// Ascending order makes ring slot n map to instrumentsID[n-1]; owned ids 0, 2 and 5 give
		// {0, 2, 5}, so slot 3 is the scale. A premium flag without the standard version never
		// adds a slot.
		for(int i = 0; i < 15; i++)
		{
			if(instrumentsAvailable[0,i] == true)
			{
				instrumentsID[actIndex] = i;
				actIndex++;
			}
		}
			
		// The GUI receives the whole matrix, premium row included, plus the slot count.
		gui.setInstruments(instrumentsAvailable, count);
	}
		
    public static GameObject getTargetCam()
    {
        return camTarget;
    }
	
	public static float getDistance()
	{
		return targetDistance;
	}
	
	/// <summary>
	/// The stick counts only when neither camera button is held and it is pushed to at least 0.9 of
	/// full deflection, so small movements never move the ring focus.
	/// </summary>
	public bool isNunchukAktiv()
	{
		if(WbInputProvider.currentProvider.getCamRotationActiveButton() || WbInputProvider.currentProvider.getCamTransformActiveButton())
		{
			return false;
		}
		
		if(WbInputProvider.currentProvider.getControllerAnalogStickPosition().x == 0 && WbInputProvider.currentProvider.getControllerAnalogStickPosition().y == 0)
		{
			return false;
		}
		
		if(WbInputProvider.currentProvider.getControllerAnalogStickPosition().magnitude < 0.9)
		{
			return false;
		}
		
		return true;
	}
	
	public void checkNunchukButton()
	{
		if(!isNunchukAktiv())
		{
			return;
		}
		
		// Atan2 with x first measures from stick-up; subtracting 90 and wrapping makes 0 point
		// right: the stick straight up gives 0 - 90 = -90, which wraps to 270.
		currentNunchukAngle = Mathf.Atan2(WbInputProvider.currentProvider.getControllerAnalogStickPosition().x, WbInputProvider.currentProvider.getControllerAnalogStickPosition().y) / Mathf.PI * 180.0f;
		currentNunchukAngle-=90;
		if(currentNunchukAngle < 0)
		{
			currentNunchukAngle += 360;
		}
		buttonWithFocus=0;
		
		// Slot 1 is centred on 0 degrees and spans one step across the wrap; each later slot spans
		// one full step. With a 45 degree step, 100 degrees goes 77.5, 32.5, -12.5, giving slot 3,
		// while 350 or exactly 0 gives slot 1.
		if((currentNunchukAngle < 360-(WbDiagnoseGui.AngleStep/2)) && currentNunchukAngle != 0)
		{
			while(currentNunchukAngle > 0)
			{
				if(buttonWithFocus == 0)
				{
					currentNunchukAngle-=(WbDiagnoseGui.AngleStep/2);
				}
				else
				{
					currentNunchukAngle-= WbDiagnoseGui.AngleStep;
				}
				buttonWithFocus++;
			}
		}
		else
		{
			buttonWithFocus = 1;
		}
	}
	
	/// <summary>
	/// Builds the data key from the current tool and the hotspot under the pointer, and evaluates
	/// it only the first time. Each of the six candidates' values moves its bar; then the minimap
	/// marks the region finished, the bubble shows the result text and a result sound plays.
	/// </summary>
	public void checkAilments()
	{
        if(oldInstrument > 0 )
        {
            string var = "";

			// welches Instrument ? 
			switch(instrumentsID[oldInstrument-1])
			{
				case 0:
				var = "Glass_";
				break;
				case 1:
				var = "Glove_";
				break;
				case 2:
				var = "Stet_";
				break;
				case 3:
				var = "Xray_";
				break;
				case 4:
				var = "Thermo_";
				break;
				case 5:
				var = "Scale";
				break;
				case 6:
				var = "Micro_";
				break;
				case 7:
				var = "Oto_";
				break;
				case 8:
				var = "Blood_";
				break;
				case 9:
				var = "Petri_";
				break;
				case 10:
				var = "Sonic_";
				break;
				case 11:
				var = "IR";
				break;
				case 12:
				var = "Hoof_";
				break;
				case 13:
				var = "Endo_";
				break;
				case 14:
				var = "MOD_";
				break;
			}
			
			// welcher hotspot?
			switch(activeHotSpot())
			{
				// Whole-body tools add no region, which gives keys such as Scale and IR; with no
				// hotspot under the pointer nothing is checked.
				case WbDiagnoseSpots.head:
				var += "Head";
				break;
				case WbDiagnoseSpots.belly:
				var += "Belly";
				break;
				case WbDiagnoseSpots.back:
				var += "Back";
				break;
				case WbDiagnoseSpots.leg:
				var += "Leg";
				break;
				case WbDiagnoseSpots.bum:
				var += "Bum";
				break;
				case WbDiagnoseSpots.full:
				break;
                default:
                    return;
			}
			// wenn wir die hotspotkombin noch nicht geprüft haben
			if(!diagHotSpotsChecked.ContainsKey(var))
			{
                WbMessageConsole.printMessage("Diagnose: Checkkey --> " + var, WbMessageType.Info);
                	
				// Premium instrument ? -> 2 Werte im array [number],-1,1 oder [number],0,0 -> premium when 0off 1on
				bool premium = checkPremiumInstrument(instrumentsID[oldInstrument-1]);

				// The values are looked up for the pet's ailment and key in the same order as
				// ailmentsID, so result i moves bar i.
				checkAilmentReturnValue(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), var, ailmentsID[0]), 0, premium);
				checkAilmentReturnValue(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), var, ailmentsID[1]), 1, premium);
				checkAilmentReturnValue(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), var, ailmentsID[2]), 2, premium);
				checkAilmentReturnValue(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), var, ailmentsID[3]), 3, premium);
				checkAilmentReturnValue(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), var, ailmentsID[4]), 4, premium);
				checkAilmentReturnValue(WbAilmentProvider.getIntContent(therapyPet.pet, therapyPet.getAilmentId(), var, ailmentsID[5]), 5, premium);
				diagHotSpotsChecked.Add(var,true);
				gui.setMiniMapHotspot(therapyPet.pet, activeHotSpot(), WbHotspotMiniMapState.finish);
				gui.setBubbleText(WbTextProvider.getText(WbAilmentProvider.getStringContent(therapyPet.pet, therapyPet.getAilmentId(), var, "resultTagID")));
				
				if(WbAilmentProvider.getStringContent(therapyPet.pet, therapyPet.getAilmentId(), var, "resultTagID") == "Diag_NoFind")
				{
					playSound(7);	
				}
				else
				{
					playSound(6);
				}
			}
        }
	}
	
	/// <summary>
	/// 1 raises the bar by 0.05; -1 lowers it only when the premium version is owned; any other
	/// value leaves it alone. A -1 with a standard tool keeps 0.5, while the premium tool takes it
	/// to 0.45.
	/// </summary>
	public void checkAilmentReturnValue(int value, int index, bool premium)
	{
		if(value == -1 && premium != false)
		{
			ailmentsValues[index] -= 0.05f;
		}
		else if(value == 1)
		{
			ailmentsValues[index] += 0.05f;
		}
	}
	
	/// <summary>
	/// True when the premium version of the instrument at this index is owned.
	/// </summary>
	public bool checkPremiumInstrument(int instrumentID)
	{
		return instrumentsAvailable[1,instrumentID];
	}
	
	/// <summary>
	/// Pushes all six bar levels to the GUI after a check.
	/// </summary>
	public void updateGUIAilments()
	{
		gui.setAilmentValue(0,ailmentsValues[0]);
		gui.setAilmentValue(1,ailmentsValues[1]);
		gui.setAilmentValue(2,ailmentsValues[2]);
		gui.setAilmentValue(3,ailmentsValues[3]);
		gui.setAilmentValue(4,ailmentsValues[4]);
		gui.setAilmentValue(5,ailmentsValues[5]);
	}
	
	/// <summary>
	/// Applies the focused ring slot. Reselecting the current slot returns early, so tool state is
	/// kept. Otherwise the old 3D tool is deactivated, the thermometer or scale GUI element is
	/// hidden, and the new tool's cursor, hotspots and minimap states are set.
	/// </summary>
	public void changeInstrument()
	{
		if(oldInstrument == buttonWithFocus)
		{
			return;
		}
		
		// Wenn das Instrument gewechselt wird muss das alte gelöscht werden und diag bereich deaktiviert werden
		if(instrument != null && oldInstrument != buttonWithFocus)
		{
			instrument.SetActiveRecursively(false);
			instrument = null;
		}
		if(oldInstrument!=-1)
		{
			if(instrumentsID[oldInstrument-1] == 4 || instrumentsID[oldInstrument-1] == 5)		//cl_thermo_zoom && scale_tool
			{
				gui.hideElement();

			}
			
		}
		
		// Every case enables only the hotspots the tool can examine and sets the matching minimap
		// spots to finished when their key is in diagHotSpotsChecked, possible when it is not, and
		// disabled for regions the tool cannot use.
		switch(instrumentsID[buttonWithFocus-1])
		{
			case 0:		//Lupe
				instrument = goMagnifyingglas;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Glass";
				
                cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = true;
                petHotspots[2].enable = true;
                petHotspots[3].enable = true;
                petHotspots[4].enable = true;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Glass_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glass_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glass_Back"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glass_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glass_Bum"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.possible);
				}
			break;
			case 1:		//Gummihandschuhe
				instrument = goRubberglove;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Glove";
				
                cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = true;
                petHotspots[2].enable = true;
                petHotspots[3].enable = true;
                petHotspots[4].enable = true;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Glove_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glove_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glove_Back"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glove_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Glove_Bum"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.possible);
				}
			break;
			case 2:		//Stetoskop
				instrument = goStethoscope;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Stet";
				
                cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = false;
                petHotspots[1].enable = true;
                petHotspots[2].enable = true;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Stet_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Stet_Back"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			// Cursor-based tool: instrument stays null and the cross cursor is shown instead, so
			// the end of gameLogicRunning swaps its texture on hotspot contact.
			case 3:		//Röntgen
				instrumentTextID="Diag_Xray";

				cursor.resetCursor();
				cursor.setCursor(kreuzCursor);
				cursor.showCursor(true);
				cursor.setOffset(cursorOffset);
				
				gui.setCursorFlagShown(true);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = true;
                petHotspots[2].enable = true;
                petHotspots[3].enable = true;
                petHotspots[4].enable = true;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Xray_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Xray_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Xray_Back"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Xray_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Xray_Bum"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.possible);
				}
			break;
			case 4:		//Termometer
			
				instrument = goThermometer;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Thermo";
				
                cursor.showCursor(false);
				gui.setTempElement(true);
				gui.setCursorFlagShown(false);
				
				// The thermometer gauge end point comes from the bum result tag: 1 for
				// Diag_High_Thermo, otherwise 0.
				if(WbAilmentProvider.getStringContent(therapyPet.pet, therapyPet.getAilmentId(), "Thermo_Bum", "resultTagID") == "Diag_High_Thermo")
				{
					gui.setElementEndPoint(1);
				}else{
					gui.setElementEndPoint(0);
				}
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = false;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = true;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Thermo_Bum"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.possible);
				}
			break;
			case 5:		//Waage
				instrumentTextID="Diag_Scale";
				
				cursor.resetCursor();
				cursor.setCursor(waageCursor);
				cursor.showCursor(true);
				cursor.setOffset(cursorOffset);
				
				gui.setGewichtElement(true);
				gui.setCursorFlagShown(true);
				
				
				// The scale gauge ends at -1 for Diag_Under_Scale, 1 for Diag_Over_Scale and 0
				// otherwise. The scale and infrared use only the whole-body hotspot.
				if(WbAilmentProvider.getStringContent(therapyPet.pet, therapyPet.getAilmentId(), "Scale", "resultTagID") == "Diag_Under_Scale")
				{
					gui.setElementEndPoint(-1);
				}
				else if(WbAilmentProvider.getStringContent(therapyPet.pet, therapyPet.getAilmentId(), "Scale", "resultTagID") == "Diag_Over_Scale")
				{
					gui.setElementEndPoint(1);
				}
				else
				{
					gui.setElementEndPoint(0);
				}
				
				//test
				petHotspots[5].enableHotspot();
                petHotspots[0].enable = false;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				if(diagHotSpotsChecked.ContainsKey("Scale"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			case 6:		//Microskop
				instrumentTextID="Diag_Micro";
				
				cursor.resetCursor();
				cursor.setCursor(kreuzCursor);
				cursor.showCursor(true);
				cursor.setOffset(cursorOffset);
                
				gui.setCursorFlagShown(true);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = true;
                petHotspots[2].enable = true;
                petHotspots[3].enable = true;
                petHotspots[4].enable = true;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Micro_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Micro_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Micro_Back"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Micro_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Micro_Bum"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.possible);
				}
			break;
			case 7:		//Ohrenscanner
				instrument = goOthoscop;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Oto";
				
                cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Oto_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			case 8:		//Spirtze
				instrument = goInjection;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Blood";
				
                cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = false;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = true;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Blood_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			case 9:		//Petridish
				instrument = goPetridish;
				instrument.SetActiveRecursively(true);
			    cursor.showCursor(false);
				instrumentTextID="Diag_Petri";
				
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = true;
                petHotspots[2].enable = true;
                petHotspots[3].enable = true;
                petHotspots[4].enable = true;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Petri_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Petri_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Petri_Back"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Petri_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Petri_Bum"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.possible);
				}
			break;
			case 10:		//Ultraschall
				instrumentTextID="Diag_Sonic";
				
				cursor.resetCursor();
				cursor.setCursor(kreuzCursor);//schallkopf ist zu klein
				cursor.showCursor(true);
				cursor.setOffset(cursorOffset);

				gui.setCursorFlagShown(true);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = true;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Sonic_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				if(diagHotSpotsChecked.ContainsKey("Sonic_Belly"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			case 11:		//Infrarotlampe

				instrumentTextID="Diag_IR";
				
				cursor.resetCursor();
				cursor.setCursor(kreuzCursor);
				cursor.showCursor(true);
				cursor.setOffset(cursorOffset);
				
				gui.setCursorFlagShown(true);
			
				//test
				petHotspots[5].enableHotspot();
                petHotspots[0].enable = false;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				if(diagHotSpotsChecked.ContainsKey("IR"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.possible);
				};
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			case 12:		//Hufschlüssel 
				instrument = goHooftester;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_Hoof";
				
				// ziemlich komisch die beiden braucht man glaube ich gleichzeitig
				gui.setCursorFlagShown(false);
				// The two hooftester halves are looked up as children of the activated tool;
				// setInstrumentPosition and the tinting in gameLogicRunning use them every frame.
				secondRenderer = GameObject.Find("Obj_Diag_Tools_Hooftester/cl_tools_hooftester1");
				secondTransform = GameObject.Find("Obj_Diag_Tools_Hooftester/cl_tools_hooftester1");
				thirdRenderer = GameObject.Find("Obj_Diag_Tools_Hooftester/cl_tools_hooftester2");
				thirdTransform = GameObject.Find("Obj_Diag_Tools_Hooftester/cl_tools_hooftester2");
				
                cursor.showCursor(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = false;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = true;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Hoof_Leg"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			case 13:		//Endoskop

				instrumentTextID="Diag_Endo";
				instrument = goEndoscope;
				instrument.SetActiveRecursively(true);
				cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("Endo_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			
			case 14:		//Mundoeffner
				instrument = goMouthopener;
				instrument.SetActiveRecursively(true);
				instrumentTextID="Diag_MOD";
				
                cursor.showCursor(false);
				gui.setCursorFlagShown(false);
				
				//test
				petHotspots[5].disableHotspot();
                petHotspots[0].enable = true;
                petHotspots[1].enable = false;
                petHotspots[2].enable = false;
                petHotspots[3].enable = false;
                petHotspots[4].enable = false;
				
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.full, WbHotspotMiniMapState.disabled);
				if(diagHotSpotsChecked.ContainsKey("MOD_Head"))
				{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.finish);
				}else{
					gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.head, WbHotspotMiniMapState.possible);
				}
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.belly, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.back, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.leg, WbHotspotMiniMapState.disabled);
				gui.setMiniMapHotspot(therapyPet.pet, WbDiagnoseSpots.bum, WbHotspotMiniMapState.disabled);
			break;
			// default --> nichts-tun modus

			default:
				// Slots whose instrument id is not listed show the idle text and the default
				// cursor.
				gui.setCursorFlagShown(true);
				instrumentTextID="Diag_Idle";
				cursor.resetCursor();
                cursor.showCursor(true);
				break;
		}
		
		//hier der aktuellen button als "instrument" markieren
		oldInstrument = buttonWithFocus;
		
		if( instrument != null )
		{
			setInstrumentPosition();
		}
		
		gui.setBubbleText(WbTextProvider.getText(instrumentTextID));

    }
	
	
	/// <summary>
	/// The pointer is normalised to [-0.5, 0.5] on each axis (on a 640-pixel screen, x = 480 gives
	/// 0.25, or 35.75 units on 16:9). The tool is placed back from camTarget along its forward
	/// axis, turned to face it, offset by the pointer, and rolled by the smoothed acceleration.
	/// </summary>
	public void setInstrumentPosition()
	{
		float sceneTransformX = 0;
		float sceneTransformY = 0;
		
		Vector2 vec = WbInputProvider.currentProvider.getControllerPointerPosition();
		sceneTransformX = (Mathf.Clamp(vec.x, 0, (float)Screen.width)/Screen.width - 0.5f);
		sceneTransformY = (0.5f - Mathf.Clamp(WbInputProvider.currentProvider.getControllerPointerPosition().y, 0, (float)Screen.height)/Screen.height);
		
		if(instrumentsID[oldInstrument-1] == 12)		//cl_tools_hooftester_01
		{
			//testing
			instrument.transform.localPosition = camTarget.transform.localPosition + -camTarget.transform.forward * (targetDistance - instrumentDistanceFromCamera);
			instrument.transform.LookAt(camTarget.transform.position);
			instrument.transform.Rotate(Vector3.forward, 90.0f);
			instrument.transform.Rotate(Vector3.up, 85.0f);
			
			instrument.transform.localPosition += -instrument.transform.up * (sceneTransformX * xMoveValue);
			instrument.transform.localPosition += -instrument.transform.forward * (sceneTransformY * yMoveValue);

			// Sideways acceleration is clamped to ±0.7 and scaled by -200, so the roll target is
			// at most ±140 degrees, reached with a 0.3 second smoothing time.
			angle = Mathf.SmoothDamp(angle, Mathf.Clamp(WbInputProvider.currentProvider.getControllerAcclearation().x, -0.7f, 0.7f) * (-200), ref yVelocity, 0.3f);
			instrument.transform.Rotate(Vector3.right, angle);
			
			// The two halves open in opposite directions between 0 and 10 degrees as fading moves
			// between 0 and 1.
			secondTransform.transform.localEulerAngles = new Vector3(Mathf.Lerp(0, 10, fading) , secondTransform.transform.localEulerAngles.y, secondTransform.transform.localEulerAngles.z);
			thirdTransform.transform.localEulerAngles = new Vector3(Mathf.Lerp(10, 0, fading),  thirdTransform.transform.localEulerAngles.y, thirdTransform.transform.localEulerAngles.z);

		}else{
			
			//testing
			instrument.transform.localPosition = camTarget.transform.localPosition + -camTarget.transform.forward * (targetDistance - instrumentDistanceFromCamera);
			instrument.transform.LookAt(camTarget.transform.position);
			instrument.transform.Rotate(Vector3.forward, 90.0f);
			instrument.transform.Rotate(Vector3.up, 85.0f);
			
	        instrument.transform.localPosition += -instrument.transform.up * (sceneTransformX * xMoveValue);
	        instrument.transform.localPosition += -instrument.transform.forward * (sceneTransformY * yMoveValue);

			angle = Mathf.SmoothDamp(angle, Mathf.Clamp(WbInputProvider.currentProvider.getControllerAcclearation().x, -0.7f, 0.7f) * (-200), ref yVelocity, 0.3f);
			instrument.transform.Rotate(Vector3.right, angle);
		}
		
		Screen.showCursor = true;
		
	}
	
	//returns the hotspot for the minigame the player is currently pointing at
	public WbDiagnoseSpots activeHotSpot()
	{
		if(petHotspots[5].enable && petHotspots[5].actualState != WbHotspotState.Exit)
		{
			return WbDiagnoseSpots.full;
		}else if(petHotspots[0].enable && petHotspots[0].actualState != WbHotspotState.Exit) {
			return WbDiagnoseSpots.head;
		} else if(petHotspots[1].enable && petHotspots[1].actualState != WbHotspotState.Exit) {
			return WbDiagnoseSpots.belly;
		}else if(petHotspots[2].enable && petHotspots[2].actualState != WbHotspotState.Exit) {
			return WbDiagnoseSpots.back;
		} else if(petHotspots[3].enable && petHotspots[3].actualState != WbHotspotState.Exit) {
			return WbDiagnoseSpots.leg;
		} else if(petHotspots[4].enable && petHotspots[4].actualState != WbHotspotState.Exit) {
			return WbDiagnoseSpots.bum;
		} 
		return WbDiagnoseSpots.invalid;
	}
	
	/// <summary>
	/// Only the hooftester animates. fading rises and falls by elapsed time, clamped at 0 and 1, so
	/// one open-close cycle takes about two seconds.
	/// </summary>
	private void changeFading()
	{
		if(instrumentsID[oldInstrument-1] != 12)		//cl_tools_hooftester_01
		{	
			return;
		}
		
		if(fadingDirection)
		{
			fading += Time.deltaTime;
			if(fading > 1)
			{
				fading = 1;
				fadingDirection = false;
			}
		}else{
			fading -= Time.deltaTime;
			if(fading < 0)
			{
				fading = 0;
				fadingDirection = true;
			}
		}
	}
	
	/// <summary>
	/// Passes the abort setting straight to the GUI.
	/// </summary>
	public void disableAbort(bool value)
	{
		gui.disableAbort(value);
	}
}
