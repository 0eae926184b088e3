/*
 * Runs a memory-and-stroking minigame on an animal rig. Translucent spheres are attached to bones,
 * and a random sequence of them is faded in one at a time. The player must then hold the fire
 * button on each sphere in that order while shaking the controller to fill a status bar. Each
 * frame, gameLogicRunning first waits for the GUI countdown, then dispatches on petStates
 * (Showing, then Checking, then SequenceCorrect, then Showing again) and counts petTime down until
 * it ends the game. Sphere input, the cursor lock from setMouseState and selectedPetPoint are
 * shared state: a sphere can select itself only while point input is on, and locking the mouse
 * turns that input off so the selection holds for the whole stroke. Each finished sequence is
 * replaced by a new random one with one more entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgPetPet : WbMgPetMaster
{
	 
	/// <summary>
	/// Chooses which rig's bone paths sceneSetup fills into bipedNames and which head bone carries
	/// the particles.
	/// </summary>
	public WbPetType petType;
	/// <summary>
	/// Fade rate used by showSequence; a sphere fades in and fades out over 1/stepAlpha seconds
	/// each, 0.125 s with the default of 8.
	/// </summary>
	public float stepAlpha = 8;
	/// <summary>
	/// Seconds for showing a whole sequence; each entry gets showIntervall divided by the sequence
	/// length, so 3 s over 3 entries gives each sphere a 1 s slot.
	/// </summary>
	public float showIntervall = 3;
	/// <summary>
	/// Remaining play time, reduced by Time.deltaTime on every running frame; the game ends once it
	/// drops below 0, and gameLogicReset puts it back to 60 whatever the inspector holds.
	/// </summary>
	public float petTime = 60;
	/// <summary>
	/// Index of the sphere the player is on, or -1 for none; it is changed only through
	/// setActivePoint.
	/// </summary>
	int selectedPetPoint = -1;
	/// <summary>
	/// Returned by gameLogicRunning; becomes false when time runs out or SequenceIncorrect runs.
	/// </summary>
	bool isRunning = true;
	/// <summary>
	/// Status bar tuning: idleSubValue drains per second while not stroking, falseSubValue is taken
	/// once per press on a wrong sphere, stdAddValue fills per second scaled by controller
	/// acceleration, and minAccMagni is the acceleration below which a held stroke does nothing.
	/// </summary>
	public float idleSubValue = 1;
	public float falseSubValue = 25;
	public float stdAddValue = 50;
	public float minAccMagni = 0.4f;
	/// <summary>
	/// Score per filled bar, followed by the bonus for a finished sequence; with the extra 40 from
	/// SequenceCorrect, a finished sequence of n entries earns n*100 + 650 + 40 points, which is
	/// 790 for the first one.
	/// </summary>
	private float statusFullPoints = 100;
	private float sequenceCorrectPoints = 650;
	
	/// <summary>
	/// Holds only the collider of the most recently created sphere.
	/// </summary>
	private SphereCollider sphereCollider;
	/// <summary>
	/// Number of pet points, set from pointInformation.Length in sceneSetup; sequence entries are
	/// drawn from 0 to petFoalCount-1.
	/// </summary>
	private int petFoalCount = 0;
	/// <summary>
	/// Sphere indices the player must stroke in order; the same index may appear more than once.
	/// </summary>
	private List<int> petFoalSequence = new List<int>();
	/// <summary>
	/// True while showSequence still has spheres left to fade.
	/// </summary>
	private bool drawSequence = false;
	public float yArcarde = 100;
	/// <summary>
	/// Per-point settings; entry i is bound to bone path bipedNames[i], so its order must match the
	/// order of the bone paths in sceneSetup.
	/// </summary>
	public WbPetInformation[] pointInformation;
	/// <summary>
	/// Head bone that the three particle objects are parented to.
	/// </summary>
	private Transform particelPoint;
	public Vector3 particleOffset;
	private int petPointLayer;
	/// <summary>
	/// Game phases dispatched in gameLogicRunning; End has no case there, so after time runs out
	/// the switch does nothing.
	/// </summary>
	private enum WbMgPetPetStates
	{
		Showing,
		Checking,
		SequenceIncorrect,
		SequenceCorrect,  
		// Ende
		End  
	};
	private string petStringTime;
	/// <summary>
	/// Time spent in the current sphere's display slot; any overshoot at the end of a slot carries
	/// into the next one.
	/// </summary>
	private float showTime = 0;
	/// <summary>
	/// Position in petFoalSequence of the next sphere to show.
	/// </summary>
	private int showPointCount = 0;
	/// <summary>
	/// Sphere being faded right now, or null between slots.
	/// </summary>
	private GameObject currentShowPoint = null;
	/// <summary>
	/// Position in petFoalSequence of the sphere whose bar the player must fill next.
	/// </summary>
	private int checkPointCount = 0;
	private WbMgPetPetStates petStates = WbMgPetPetStates.Showing;
	/// <summary>
	/// Set on the press that starts a stroke; cleared when the bar fills, on a wrong press, or on
	/// pause.
	/// </summary>
	private bool isChecking = false;
	/// <summary>
	/// Mirrors the last value passed to setMouseState, so that method acts only on a change.
	/// </summary>
	private bool isMouseSet = false;
	/// <summary>
	/// Mirrors whether the spheres currently receive input, so setInputEvents can skip repeated
	/// calls.
	/// </summary>
	private bool arePointsActive = false;
  	/// <summary>
  	/// Set by gameLogicRunning when the bar reaches 96 percent and consumed by Checking in the same
  	/// frame.
  	/// </summary>
  	private bool isStateFull = false;
	public Texture2D streichelTexture;
	public GUIStyle style;
	private WbMgStatusBarLogic statusBar;
	private bool isCountdownFinished = false;
	private bool isCountdownStarted = false;
    private string[] bipedNames;
	
    public GameObject goCamOrtho;	
	public GameObject goPetPet;	
	public GameObject goPetWrong;
	public GameObject goPetSequenze;
	public GameObject goFoalBg;	
	
	/// <summary>
	/// Seconds each particle burst has been emitting; a burst stops after 2 s.
	/// </summary>
	private float  particleTime=0.0f;
	private float  wrongParticleTime=0.0f;
	private float  sequenzeParticleTime=0.0f;
	bool particles=false;
	bool wrongParticles=false;
	bool sequenzeParticles=false;
	
	private WbMgPetPoint[] petPoints;
	private string petHeadPath;
	/// <summary>
	/// Horizontal cursor wobble while stroking: sinVal advances with the acceleration, and
	/// cursorOffset is eased from oldCursorOffset using currentVelocity as SmoothDampAngle's state.
	/// </summary>
	private float cursorOffset;
	private float oldCursorOffset;
	private float sinVal;
	private float currentVelocity;
	private bool idlePlaying = false;
	/// <summary>
	/// Seconds of weak stroking since sound 5 was last started; the sound is stopped once this
	/// passes one second.
	/// </summary>
	private float petSoundStopTime = 0;
	
	/// <summary>
	/// Binds one sphere per pointInformation entry to its bone for the chosen animal, sets up the
	/// camera and reaction clips, and parents the particle objects to the head bone.
	/// </summary>
	protected override void sceneSetup(){
	base.sceneSetup();
		
		    // Sized like pointInformation; the switch fills indices 0 to 4 for most animals but
		    // only 0 to 3 for Dog and Rabbit.
		    bipedNames = new string[pointInformation.Length];

		
		switch(petType){
		case WbPetType.Foal:
        bipedNames[0] = "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_L_Thigh/Bip_foal_L_Calf/Bip_foal_L_Foot";
        bipedNames[1] = "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_L_Thigh";
        bipedNames[2] = "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck";
        bipedNames[3] = "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck/Bip_foal_Neck1/Bip_foal_Neck2";
        bipedNames[4] = "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck/Bip_foal_Neck1/Bip_foal_Neck2/Bip_foal_Neck3/Bip_foal_Neck4/Bip_foal_Head/Bip_foal_Ponytail1";
			petHeadPath="Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck/Bip_foal_Neck1/Bip_foal_Neck2/Bip_foal_Neck3/Bip_foal_Neck4/Bip_foal_Head";
			break;
		case WbPetType.Horse:
		bipedNames[0] = "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_L_Thigh/Bip_horse_L_Calf/Bip_horse_L_Foot";
        bipedNames[1] = "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_L_Thigh";
        bipedNames[2] = "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck";
        bipedNames[3] = "Mg_Pet/Bip_horse/Bip_horse_Pelvis";
        bipedNames[4] = "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_Neck1/Bip_horse_Neck2/Bip_horse_Neck3/Bip_horse_Neck4/Bip_horse_Head/Bip_horse_Ponytail1";
			petHeadPath="Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_Neck1/Bip_horse_Neck2/Bip_horse_Neck3/Bip_horse_Neck4/Bip_horse_Head";
			break;
		case WbPetType.Dog:
		bipedNames[0] = "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_L_Thigh/bip_dog1_L_Calf/bip_dog1_L_Foot";
        bipedNames[1] = "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_L_Thigh";
        bipedNames[2] = "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck";
        bipedNames[3] = "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck/bip_dog1_Neck1/bip_dog1_Neck2/bip_dog1_Head/bip_dog1_Ponytail1";
			petHeadPath="Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck/bip_dog1_Neck1/bip_dog1_Neck2/bip_dog1_Head";
			break;
		case WbPetType.Pig:
		bipedNames[0] = "Mg_Pet/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_L_Thigh/bip_pig_L_Calf/bip_pig_L_Foot";
        bipedNames[1] = "Mg_Pet/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_L_Thigh";
        bipedNames[2] = "Mg_Pet/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1/bip_pig_Spine2/bip_pig_Spine3/bip_pig_Neck";
        bipedNames[3] = "Mg_Pet/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1/bip_pig_Spine2";
        bipedNames[4] = "Mg_Pet/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1/bip_pig_Spine2/bip_pig_Spine3/bip_pig_Neck/bip_pig_Neck1/bip_pig_Head/bip_pig_Ponytail1";
			petHeadPath="Mg_Pet/bip_pig/bip_pig_Pelvis/bip_pig_Spine/bip_pig_Spine1/bip_pig_Spine2/bip_pig_Spine3/bip_pig_Neck/bip_pig_Neck1/bip_pig_Head";
			break;
		case WbPetType.Cat:
		bipedNames[0] = "Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_L_Thigh/Bip_cat_L_Calf/Bip_cat_L_Foot";
        bipedNames[1] = "Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_L_Thigh";
        bipedNames[2] = "Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2/Bip_cat_Spine3/Bip_cat_Neck";
		bipedNames[3] = "Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2";
        bipedNames[4] = "Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2/Bip_cat_Spine3/Bip_cat_Neck/Bip_cat_Neck1/Bip_cat_Neck2/Bip_cat_Head/Bip_cat_Ponytail1";
			petHeadPath="Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2/Bip_cat_Spine3/Bip_cat_Neck/Bip_cat_Neck1/Bip_cat_Neck2/Bip_cat_Head";
			break;
		case WbPetType.Rabbit:
		bipedNames[0] = "Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_L_Thigh";
        bipedNames[1] = "Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2/Bip_rabbit_Neck";
        bipedNames[2] = "Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2";
        bipedNames[3] = "Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2/Bip_rabbit_Neck/Bip_rabbit_Head/Bip_rabbit_Ponytail1";
			petHeadPath="Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2/Bip_rabbit_Neck/Bip_rabbit_Head";
			break;
		default:
			break;
		}
		
		goCamOrtho.name="Mg_PetPet_Cam_Ortho";
		goCamOrtho.transform.localPosition=camPosition;
		goCamOrtho.transform.localEulerAngles=camRotation;
		goCamOrtho.active=true;
		
		// !!! Animationen einstellen !!!
		selectedAnimal.animation["false"].wrapMode = WrapMode.Once;
		// Layer 1 lets the one-shot reaction clips play over the idle clip, which stays on the
		// default layer 0.
		selectedAnimal.animation["false"].layer = 1;
		selectedAnimal.animation["pet"].wrapMode = WrapMode.Once;			
		selectedAnimal.animation["pet"].layer = 1;
		
		
		
    petPoints = new WbMgPetPoint[pointInformation.Length];
    // Spheres go on the Overlay layer.
    petPointLayer = LayerMask.NameToLayer("Overlay");
		
		for(int i=0; i < pointInformation.Length; i++){
			// Point i follows bone i, so the sphere created next is parented to that bone.
			pointInformation[i].transformation = GameObject.Find(bipedNames[i]).transform;
			WbMessageConsole.printMessage("Erzeuge PetPunkt"+i.ToString(),WbMessageType.Info);
        	createPetSpherePoint("PetPunkt", i, pointInformation[i], petPointLayer);
		}
		
		// Every later loop over the spheres and every random sequence entry relies on this count.
		petFoalCount = pointInformation.Length;
		
		particelPoint=GameObject.Find(petHeadPath).transform;
		
		
		// All three particle objects share the same offset from the head bone.
		goPetPet.name="Mg_PetPet_Particle";
		goPetPet.transform.parent=particelPoint;
		goPetPet.transform.localPosition=particleOffset;
		
		goPetWrong.name="Mg_Pet_WrongParticle";
		goPetWrong.transform.parent=particelPoint;
		goPetWrong.transform.localPosition=particleOffset;
		
		goPetSequenze.name="Mg_Pet_SequenzeParticle";
		goPetSequenze.transform.parent=particelPoint;
		goPetSequenze.transform.localPosition=particleOffset;
		
		goFoalBg.name="Mg_PetPet_Flower_Background";
		goFoalBg.SetActiveRecursively(true);
		
		statusBar = new WbMgStatusBarLogic();
		
		selectedAnimal.animation.Play("idle");
		
	}
	
    /// <summary>
    /// Hides every sphere by setting its alpha to 0, then starts a one-entry sequence in the
    /// Showing phase.
    /// </summary>
    protected override void gameLogicInitializing(){
		for(int i=0; i < petFoalCount; i++){
        mgPrefabComponent["PetPunkt"+i].renderer.material.color = WbMgMaster.SetAlphaValue(mgPrefabComponent["PetPunkt"+i].renderer.material.color , 0.0f);
		}
		
		statusBar.reset();
		
		// Initialisieren der Sequenz
		createSequence(1);
		initializingDrawSequence();
	
		// Setzen des Zustandes auf Showing
		petStates = WbMgPetPetStates.Showing;
		
		// The time text uses petTime times 60, truncated to an int, the same conversion the
		// running loop uses.
		gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime * 60)));
		idlePlaying=false;
		
		WbMessageConsole.printMessage("MG-Streicheln wechselt in Status Showing.",WbMessageType.Info);

	}
	
    /// <summary>
    /// Runs gameLogicInitializing first, then clears the countdown, time, score, selection,
    /// particles and flags so the next run starts again from the countdown.
    /// </summary>
    protected override void gameLogicReset(){
		gameLogicInitializing();
		
		gui.resetGuiFading();
		isCountdownFinished = false;
		isCountdownStarted = false;
		gui.resetCountdown();
		petTime = 60;
		mgPoints = 0;
		isRunning = true;
		isStateFull = false;

		checkPointCount = 0;
		// Passing -1 is always accepted; it clears the selection and restores the cursor.
		setActivePoint(-1);
		
		particleTime=0.0f;
		wrongParticleTime=0.0f;
		sequenzeParticleTime=0.0f;
		
		goPetPet.particleEmitter.emit=false;
		goPetWrong.particleEmitter.emit=false;
		goPetSequenze.particleEmitter.emit=false;
		
		gui.setPoints((int)mgPoints);
		
		wrongParticles=false;  
		particles=false;
		
		WbCursor.getInstance().showCursor(false);
	}
	
	
    protected override void gameLogicPaused(){
		// setMouseState(false) turns point input back on if the mouse was locked, so
		// setInputEvents(false) has to come after it to leave the points inactive during the
		// pause.
		setMouseState(false);
		isChecking = false;
		setActivePoint(-1);
		setInputEvents(false);
		
		goPetPet.particleEmitter.emit=false;
		goPetWrong.particleEmitter.emit=false;
		goPetSequenze.particleEmitter.emit=false;
		
		particles=false;  
		wrongParticles=false;
		sequenzeParticles=false;
		
		// Freezes every clip in place; gameLogicContinue sets the speed back to 1.
		foreach(AnimationState state in selectedAnimal.animation){
			state.speed=0;
		}
	}
	
    protected override void gameLogicContinue(){
		foreach(AnimationState state in selectedAnimal.animation){
			state.speed=1;
		}
		setInputEvents(true);

	}
	
	
	bool stateInitialized = false;
	
    /// <summary>
    /// Returns true while the game should keep going and false once it ends.
    /// </summary>
    protected override bool gameLogicRunning(){
		// Countdown
		if(!isCountdownStarted){
			isCountdownStarted = true;
			gui.countdownStart();
			stateInitialized = false;
		}
		if(gui.isGameRunning() && !stateInitialized){
			gui.resetCountdown();
			isCountdownFinished = true;
			stateInitialized = true;
			setInputEvents(true);
		}
		if(!isCountdownFinished){
			return true;
		}
		
		// StatusBar
		statusBar.Damping();
    	// The bar counts as full at 96 percent or more, not only at 100.
    	if(statusBar.getProcent() >= 96 ){
    		isStateFull = true;
			WbMessageConsole.printMessage("Status Leiste voll",WbMessageType.Info);
    	}
			
        switch(petStates){
		case WbMgPetPetStates.Showing:
			Showing();
			break;
		case WbMgPetPetStates.Checking:
			Checking();
			break;
		case WbMgPetPetStates.SequenceIncorrect:
			SequenceIncorrect();
			break;
		case WbMgPetPetStates.SequenceCorrect:
			SequenceCorrect();
			break;
		default:			
			break;
		}
		
		if(!selectedAnimal.animation.IsPlaying("false") && !selectedAnimal.animation.IsPlaying("pet") && !idlePlaying){
			idlePlaying=true;
		}

	    ((WbMgPetPetGui)gui).setStatus(statusBar.getProcent());	
		
		// Each flag makes its emitter run for 2 s of accumulated frame time, then stops it and
		// clears the timer; setting the flag again during a burst does not restart those 2 s.
		if(particles){
			particleTime+=Time.deltaTime;
			if(particleTime < 2.0f){
				goPetPet.particleEmitter.emit=true;
			}else{
				goPetPet.particleEmitter.emit=false;
				particles = false;
				particleTime=0.0f;
			}
		}
		
		if(wrongParticles){
			wrongParticleTime+=Time.deltaTime;
			if(wrongParticleTime < 2.0f){
				goPetWrong.particleEmitter.emit=true;
			}else{
				goPetWrong.particleEmitter.emit=false;
				wrongParticles = false;
				wrongParticleTime=0.0f;
			}
		}
		
		if(sequenzeParticles){
			sequenzeParticleTime+=Time.deltaTime;
			if(sequenzeParticleTime < 2.0f){
				goPetSequenze.particleEmitter.emit=true;
			}else{
				goPetSequenze.particleEmitter.emit=false;
				sequenzeParticles = false;
				sequenzeParticleTime=0.0f;
			}
		}
		
		// Time is up: input off, cursor restored, particles stopped, any visible sphere hidden,
		// state set to End, and false is returned.
		if(petTime < 0){
			WbMessageConsole.printMessage("MG-Streicheln Zeit abgelaufen.",WbMessageType.Info);
			setInputEvents(false);
			cursor.disableCursor(false);
			cursor.resetCursor();
			goPetPet.particleEmitter.emit=false;
			goPetWrong.particleEmitter.emit=false;
			goPetSequenze.particleEmitter.emit=false;
			petStates = WbMgPetPetStates.End;
			if(currentShowPoint != null){
				currentShowPoint.renderer.material.color = WbMgMaster.SetAlphaValue(currentShowPoint.renderer.material.color, 0);
			}
			isRunning = false;
			
		}else{
			petTime -= Time.deltaTime;
			petStringTime= WbMgMaster.ConvertTimeToString((int)(petTime*60));
			gui.setTime(petStringTime);
		}	
		return isRunning;
	}
	
    /// <summary>
    /// Destroys every sphere from createPetSpherePoint and empties mgPrefabComponent before the
    /// base restore runs.
    /// </summary>
    protected override void sceneRestore(){
		goFoalBg.SetActiveRecursively(false);
		
		WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);
		foreach(KeyValuePair<string, GameObject> KEY in mgPrefabComponent){
			WbMessageConsole.printMessage("GameObject ( "+ KEY.Value.name +" ) wird zerstoert.", WbMessageType.Info);
			Destroy(KEY.Value);
		}
		mgPrefabComponent.Clear();
		base.sceneRestore();
	}
	
	/// <summary>
	/// Stores the sphere under the key name+nr, for example "PetPunkt2"; gameLogicInitializing and
	/// nextShowingPoint look spheres up by that same key.
	/// </summary>
	private void createPetSpherePoint(string name, int nr,WbPetInformation info, int petPointLayer){
		mgPrefabComponent.Add(name + nr.ToString(), GameObject.CreatePrimitive(PrimitiveType.Sphere));
		mgPrefabComponent[name + nr.ToString()].name = "Mg_PetPet_" +name + nr.ToString();
		mgPrefabComponent[name + nr.ToString()].layer = petPointLayer;
		// A transparent shader is needed so the alpha changes in showSequence actually show.
		mgPrefabComponent[name + nr.ToString()].renderer.material = new Material(Shader.Find("Transparent/Diffuse"));
		mgPrefabComponent[name + nr.ToString()].renderer.material.color = info.pointColor;
		mgPrefabComponent[name + nr.ToString()].renderer.castShadows = false;
		mgPrefabComponent[name + nr.ToString()].renderer.receiveShadows = false;
		// Parented to the bone, so the sphere follows the animation.
		mgPrefabComponent[name + nr.ToString()].transform.parent = info.transformation;
		mgPrefabComponent[name + nr.ToString()].transform.localPosition = info.localTransformation;
		mgPrefabComponent[name + nr.ToString()].transform.localEulerAngles=new Vector3(0, 0, 0);
		mgPrefabComponent[name + nr.ToString()].transform.localScale = info.pointSize;
		// The point component is also kept in petPoints[nr] and starts with its input switched
		// off.
		mgPrefabComponent[name + nr.ToString()].AddComponent("WbMgPetPoint");
        petPoints[nr] = (WbMgPetPoint)mgPrefabComponent[name + nr.ToString()].GetComponent("WbMgPetPoint");
		petPoints[nr].SetPointNumber(((short) (nr)));
        ((WbMgPetPoint)mgPrefabComponent[name + nr.ToString()].GetComponent("WbMgPetPoint")).SetParentObject(this);
		((WbMgPetPoint)mgPrefabComponent[name + nr.ToString()].GetComponent("WbMgPetPoint")).inputEvents(false);
		sphereCollider = (SphereCollider)mgPrefabComponent[name + nr.ToString()].collider;
		// The collider is a trigger whose radius comes from info, separate from the visual
		// pointSize.
		sphereCollider.isTrigger = true;	
        sphereCollider.center = new Vector3(0f, 0f, 0f);
        sphereCollider.radius = info.colliderRadius;							
	}
	
   	/// <summary>
   	/// Rebuilds the sequence from scratch. Integer Random.Range excludes its upper bound, so
   	/// entries run from 0 to petFoalCount-1 and may repeat; a count of 3 could give 2, 2, 0.
   	/// </summary>
   	private void createSequence(int countObjects){
		// Erzeuge eine Sequenz die an die Stufe angepasst wird
		petFoalSequence.Clear();
		// Counts below 1 are raised to 1.
		if(countObjects < 1){
			WbMessageConsole.printMessage("Anzahl fuer Sequenz Ungültig => Default = 1",WbMessageType.Warning);
			countObjects = 1;
		}
		while(petFoalSequence.Count != countObjects){
			petFoalSequence.Add(Random.Range(0,petFoalCount));
		}
		WbMessageConsole.printMessage("Sequenz Erzeugt",WbMessageType.Info);
	}

   	/// <summary>
   	/// Restarts showing from the first entry with no sphere active; showSequence continues from
   	/// this state.
   	/// </summary>
   	private void initializingDrawSequence(){
		showPointCount = 0;
		currentShowPoint = null;
		showTime = 0;
		drawSequence = true;
	}

   	/// <summary>
   	/// Returns the sphere for the entry at showPointCount and advances the counter; showSequence
   	/// checks that showPointCount is below Count first.
   	/// </summary>
   	private GameObject nextShowingPoint(){
		return mgPrefabComponent["PetPunkt"+petFoalSequence[showPointCount++]];
	}

    private void setInputEvents(bool state){
        // Does nothing when the points are already in the requested state, so callers may call
        // this every frame.
        if(arePointsActive == state){
            return;
        }
		for(int i=0; i < petFoalCount; i++){
			petPoints[i].inputEvents(state);
		}
        arePointsActive = state;

	}
	
    /// <summary>
    /// Releases every point once a bar has been filled.
    /// </summary>
    private void resetAllPoints(){
        for(int i=0; i < petFoalCount; i++){
                petPoints[i].releasePoint();
            }
        }

    /// <summary>
    /// Locking the cursor (true) turns point input off so the selected sphere cannot change during
    /// a stroke; unlocking turns point input back on.
    /// </summary>
    private void setMouseState(bool state){

        if(isMouseSet == state){
            return;
        }
        cursor.disableCursor(state);
        isMouseSet = state;
        setInputEvents(!state);
        
    }
	
    /// <summary>
    /// Fades the current sphere in, holds it, and fades it out within a slot of showIntervall/Count
    /// seconds, returning false once every entry has been shown. With defaults 3 and 8 and three
    /// entries, each 1 s slot fades in from 0 to 0.125 s, holds until 0.875 s and fades out by 1 s.
    /// From 12 entries on, a slot is no longer than two fades, so the hold phase is skipped.
    /// </summary>
    private bool showSequence(){
		
		if(showPointCount > petFoalSequence.Count){
			return false;
		}
		
		// Between slots the next sphere is fetched; if every entry has been used, showing is done.
		if(currentShowPoint == null){
			if(showPointCount < petFoalSequence.Count){
				currentShowPoint = nextShowingPoint();
			}else{
				return false;
			}
		}
		
        if(showTime < (1f/stepAlpha)){
            currentShowPoint.renderer.material.color = 
            WbMgMaster.SetAlphaValue( currentShowPoint.renderer.material.color
                                                  , stepAlpha * Time.deltaTime);
            Color col = currentShowPoint.renderer.material.color;
            // Keeps alpha from going above 1.
            if(col.a > 1){
                currentShowPoint.renderer.material.color = 
                WbMgMaster.SetAlphaValue(currentShowPoint.renderer.material.color, 1);
            }
        }else if(showTime < (showIntervall/petFoalSequence.Count - 1f/stepAlpha)){
                currentShowPoint.renderer.material.color = 
                WbMgMaster.SetAlphaValue(currentShowPoint.renderer.material.color, 1);
        }else if(showTime < (showIntervall/petFoalSequence.Count)){
            currentShowPoint.renderer.material.color = 
            WbMgMaster.SetAlphaValue(currentShowPoint.renderer.material.color, -stepAlpha * Time.deltaTime);
            // Keeps alpha from going below 0.
            if(currentShowPoint.renderer.material.color.a < 0){
                currentShowPoint.renderer.material.color = 
                WbMgMaster.SetAlphaValue(currentShowPoint.renderer.material.color, 0);
            }
        }else{
            // The slot is over: subtracting its length instead of zeroing keeps the overshoot so
            // later slots do not drift, and the next call fetches the next sphere.
            showTime -= (showIntervall/petFoalSequence.Count);
            currentShowPoint.renderer.material.color = 
            WbMgMaster.SetAlphaValue(currentShowPoint.renderer.material.color, 0);
            currentShowPoint = null;	
        }

        showTime += Time.deltaTime;
        return true;

	}

    /// <summary>
    /// A new point is taken only when none is active, while -1 always clears the selection; the
    /// cursor shows streichelTexture while a point is selected.
    /// </summary>
    public void setActivePoint(int point){
        if(selectedPetPoint == -1 || point == -1){
         	selectedPetPoint = point;
        }else{
            WbMessageConsole.printMessage("Aktive Punkt wird ueberschrieben.",WbMessageType.Warning);
        }
        // Setze Cursor wenn es sich um einen gültigen Punkt handelt
        if(selectedPetPoint == -1){
            cursor.resetCursor();
        }else{
        cursor.setCursor(streichelTexture);
       }
   }
	
    /// <summary>
    /// Keeps point input off while the sequence plays, and switches to Checking on the frame
    /// showSequence reports that it is done.
    /// </summary>
    private void Showing(){
        if(arePointsActive){
            setInputEvents(false);
        }
  		if(drawSequence){
  			drawSequence = showSequence();
  		}
  		if(!drawSequence){
  			petStates = WbMgPetPetStates.Checking;
  			WbMessageConsole.printMessage("MG-Streicheln wechselt in Status Checking.",WbMessageType.Info);
  		}
    }
    private void Checking(){
        // Point input comes back after showing, unless a stroke is already running.
        if(!arePointsActive && !isChecking){
            setInputEvents(true);
        }
        // With no point selected or the button not held, the bar drains by idleSubValue per second
        // (1 per second by default) and the stroke sound stops; releasing the button also clears
        // the selection and unlocks the mouse.
        if(selectedPetPoint == -1 || !WbInputProvider.currentProvider.getFireButton()){
        	stopSound(5);
        	statusBar.decrease(idleSubValue * Time.deltaTime);
        	if(WbInputProvider.currentProvider.getFireButtonUp()){
                setActivePoint(-1);
                setMouseState(false);
				
        	}
			return;
        }
		
        // A stroke starts only on the frame the button goes down.
        if(WbInputProvider.currentProvider.getFireButton() && WbInputProvider.currentProvider.getFireButtonDown()){
            isChecking = true;
        }
		
        if(isChecking && !isStateFull){
   	        // Locking the mouse also disables point input, so the selection stays fixed for the
   	        // stroke.
   	        if(!isMouseSet){
	            setMouseState(true);
	        }
	
	        // The held sphere must be the next expected entry of the sequence.
	        if(selectedPetPoint == petFoalSequence[checkPointCount]){
	        	
	        	if(WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > minAccMagni){
					
	        		oldCursorOffset=cursorOffset;
	        		// Mathf.Sin takes radians, so the target offset swings between -15 and 15;
	        		// SmoothDampAngle with 0.02 s of smoothing eases toward it from the previous
	        		// offset.
	        		cursorOffset = Mathf.Sin(sinVal/2)*15;
	        		cursorOffset=Mathf.SmoothDampAngle(oldCursorOffset,cursorOffset,ref currentVelocity,0.02f);
	        		
	        		cursor.setOffset(new Vector2(cursorOffset, 0));
	        		
	        		// sinVal grows by ten times the acceleration per second and wraps to 0 after
	        		// 360.
	        		sinVal+=(WbInputProvider.currentProvider.getControllerAcclerationVectorLength()*10)*Time.deltaTime;
	        		
	        		if(sinVal>360.0f){
	        			sinVal=0.0f;
	        		}
	        		// Only motion above 1.5 fills the bar, by stdAddValue times deltaTime times
	        		// acceleration, e.g. 50 × 0.02 × 2 = 2 per frame; between minAccMagni and 1.5
	        		// only the cursor wobbles.
	        		if(WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > 1.5f){
		        		statusBar.increase(stdAddValue*Time.deltaTime*WbInputProvider.currentProvider.getControllerAcclerationVectorLength());
		        		playSound(5);
		        		petSoundStopTime=0;
	        		}else{
						petSoundStopTime+=Time.deltaTime;
						if(petSoundStopTime > 1.0f){
							stopSound(5);
						}
	        		}
				}
	       	}else{
				// A wrong sphere is punished only on the press frame; the "false" clip is not
				// restarted while it is still running, but the penalty applies on every wrong
				// press.
				if(WbInputProvider.currentProvider.getFireButtonDown()){
					if(!selectedAnimal.animation.IsPlaying("false")){
						selectedAnimal.animation.CrossFade("false", 0.3f);
						stopSound(4);
						playSound(3);
						WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.StandartRumble);
		            
					}
				 idlePlaying = false;
             	 wrongParticles=true;
            	 statusBar.decrease(falseSubValue);
	             setMouseState(false);
	             // Ends the stroke, so the player must press again to start a new one.
	             isChecking = false;
		 		}
	       	}
       }
        
        // Bar full: move on to the next expected entry, clear the bar and its GUI, award
        // statusFullPoints and release all points.
        if(isStateFull){
			stopSound(5);
			checkPointCount++;
			statusBar.reset();
			((WbMgPetPetGui)gui).setStatus(0);
			setMouseState(false);
			isStateFull = false;
			isChecking = false;
			mgPoints += (int) statusFullPoints;
			gui.setPoints((int)mgPoints);
			resetAllPoints();
			playSound(6);
			
			// Nur wenn noch nicht alle Punkte bei der Sequence gesammelt wurden
			// wird der Partikel abgespielt. Alle wenn das Status fehlt wird er nur
			// abgespielt
			if(checkPointCount != petFoalSequence.Count){ 	
				particles=true;
			}
        }
		
        // All entries are filled: award sequenceCorrectPoints and switch to SequenceCorrect, which
        // runs on the next frame.
        if(checkPointCount == petFoalSequence.Count){
            petStates = WbMgPetPetStates.SequenceCorrect;
			WbMessageConsole.printMessage("MG-Streicheln wechselt in Status Sequenze Korrekt.",WbMessageType.Info);
            checkPointCount = 0;
            mgPoints += (int) sequenceCorrectPoints;
			gui.setPoints((int)mgPoints);

        }
    }
    /// <summary>
    /// gameLogicRunning returns isRunning after the dispatch, so the game ends in the same frame
    /// this runs.
    /// </summary>
    public void SequenceIncorrect(){
		isRunning = false;
		WbMessageConsole.printMessage("MG-Streicheln wird Beendet.",WbMessageType.Info);
    }
    /// <summary>
    /// Runs for one frame after a finished sequence. It plays the pet reaction, draws a fresh
    /// random sequence one entry longer (the old one is not extended) and adds 40 points. It then
    /// returns to Showing with the display state reset.
    /// </summary>
    public void SequenceCorrect(){
		selectedAnimal.animation.CrossFade("pet");
		idlePlaying = false;
		stopSound(5);
		playSound(4);
		sequenzeParticles=true;
		createSequence(petFoalSequence.Count+1);
		WbMessageConsole.printMessage("MG-Streicheln neue Sequence mit "+petFoalSequence.Count+" Elementen erzeugt.",WbMessageType.Info);
        setActivePoint(-1);
		setMouseState(false);
		mgPoints += 40;
		gui.setPoints((int)mgPoints);
		petStates = WbMgPetPetStates.Showing;
		WbMessageConsole.printMessage("MG-Streicheln wechselt in Status Showing.",WbMessageType.Info);
        initializingDrawSequence();
    }

   
    

}
