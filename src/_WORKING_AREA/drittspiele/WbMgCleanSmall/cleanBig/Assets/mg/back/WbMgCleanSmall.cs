using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logic class of clean small minigame.
/// </summary>
/// <seealso cref="WbMgPetMaster"/>
public class WbMgCleanSmall : WbMgPetMaster
{
	#region Attributes
	// Attributes
	
	/// <summary>
	/// Object of petType.
	/// </summary>
	public WbMgCleanSmallPetType petType;
	
	/// <summary>
	/// Object of time, for which pet can be cleaned.
	/// </summary>
	public float petTime;
	
	/// <summary>
	/// Object of current count from scatpoints.
	/// </summary>
	private int numberOfScat;

	/// <summary>
	/// Object of count from scatpoints.
	/// </summary>
	private int constCountOfScat;
	
	/// <summary>
	/// Object of left border,in which pet can walk.
	/// </summary>
	public float leftBorder;
	
	/// <summary>
	/// Object of right border, in which pet can walk.
	/// </summary>
	public float rightBorder;
	
	/// <summary>
	/// Object of bottom border, in which pet can walk.
	/// </summary>
	public float lowerBorder;

	/// <summary>
	/// Object of upper border, in which pet can walk.
	/// </summary>
	public float upperBorder;
	
	/// <summary>
	/// Game object of gorge.
	/// </summary>
	public GameObject goCleanGorge;
	
	/// <summary>
	/// Game object of hosepipe.
	/// </summary>
	public GameObject goCleanHosepipe; 
	
	/// <summary>
	/// Game object of water particle.
	/// </summary>
	public GameObject goParticleWater;
	
	/// <summary>
	/// The go scat.
	/// </summary>
	public GameObject goScat;

	/// <summary>
	/// The go ground collider.
	/// </summary>
	public GameObject goGroundCollider;

	/// <summary>
	/// The clean particles - when pet has been cleaned.
	/// </summary>
	public GameObject goCleanParticle;

	/// <summary>
	/// The go gorge water particle.
	/// </summary>
	public GameObject goGorgeWaterParticle;

	/// <summary>
	/// The wrong hit particle.
	/// </summary>
	public GameObject wrongParticle;
	
	/// <summary>
	/// The random scale.
	/// </summary>
	private float randomScale;

	/// <summary>
	/// The target vec.
	/// </summary>
	private Vector3 targetVec;

	/// <summary>
	/// The distance.
	/// </summary>
	private Vector3 distance;

	/// <summary>
	/// The pet string time.
	/// </summary>
	private string petStringTime;

	/// <summary>
	/// The idle played flag.
	/// </summary>
	private bool idlePlayed;

	/// <summary>
	/// The vel.
	/// </summary>
	private float vel;

	/// <summary>
	/// The dest angle value.
	/// </summary>
    private float destAngleValue;

	/// <summary>
	/// The target angle.
	/// </summary>
	private float targetAngle;

    /// <summary>
	/// The emitter.
	/// </summary>
	private ParticleEmitter emitter;

	/// <summary>
	/// The basis joint.
	/// </summary>
	private GameObject basisJoint;

	/// <summary>
	/// The state initialized.
	/// </summary>
	private bool stateInitialized = false;

	/// <summary>
	/// The state full flag.
	/// </summary>
    private bool isStateFull;

	/// <summary>
	/// The state empty flag.
	/// </summary>
    private bool isStateEmpty;
	
	/// <summary>
	/// The stop flag.
	/// </summary>
    private bool stop = false;

	/// <summary>
	/// The neues ziel flag.
	/// </summary>
    private bool neuesZiel = false;
	
	/// <summary>
	/// The radius x.
	/// </summary>
	private float radiusx;

	/// <summary>
	/// The radius z.
	/// </summary>
	private float radiusz;

	/// <summary>
	/// The center of spawned scat.
	/// </summary>
	private Vector3 center;

	/// <summary>
	/// The raycast hit.
	/// </summary>
    private RaycastHit hit;

	/// <summary>
	/// The get animation walking.
	/// </summary>
	private bool getAnimationWalking = false;
	
	/// <summary>
	/// The time wait - timeWait for training.
	/// </summary>
	private float timePetIdle = 0.0f;

	/// <summary>
	/// The status bar horizontal.
	/// </summary>
	private WbMgStatusBarLogic statusBarHorizontal;

	/// <summary>
	/// The status bar vertical.
	/// </summary>
	private WbMgStatusBarLogic statusBarVertical;

	/// <summary>
	/// The pause particle flag.
	/// </summary>
	private bool pauseParticle = false;

	/// <summary>
	/// The is countdown started - flag.
	/// </summary>
	private bool isCountdownStarted = false;
	
	/// <summary>
	/// The countdown finished - flag.
	/// </summary>
	private bool countdownFinished = false;

	/// <summary>
	/// The is running flag.
	/// </summary>
	private bool isRunning = false;
	
	/// <summary>
	/// The load sound stop time.
	/// </summary>
	private float loadSoundStopTime = 0.0f;
	
	/// <summary>
	/// The scat cleaned points object.
	/// </summary>
	private int scatCleanedPoints = 40;

	/// <summary>
	/// The pet collider object.
	/// </summary>
	private WbMgPetCollider petCollider;

	/// <summary>
	/// The speed multiplicator from current petType.
	/// </summary>
	private float speedMultiplier;
	
	/// <summary>
	/// The hosepipe control speed.
	/// </summary>
	private float hosepipeControlSpeed = 650;

	/// <summary>
	/// The wait time after hit.
	/// </summary>
	private float waitTimeAfterHit = 0.0f;
	
	/// <summary>
	/// The old layer object.
	/// </summary>
	private int oldLayer;

	/// <summary>
	/// The scat list of game.
	/// </summary>
	private List<WbMgScat> scatList;
	
	/// <summary>
	/// The scat size modifier Rahmen.
	/// </summary>
	private float scatScaleMin = 0.8f, scatScaleMax = 1.0f;

	/// <summary>
	/// The time to idle.
	/// </summary>
	private	float timeToIdle;

	// States of my class
	public enum WbMgCleanSmallPetType { Cat, Rabbit, Pig, Dog };
	#endregion

	#region defaultMethods
  
	/// <summary>
	/// Scene that sets up the MiniGame.
	/// </summary>
	protected override void sceneSetup()
    {
        // The base setup runs first because the code below uses selectedAnimal, sourceGameObject
        // and mgPrefabComponent.
        base.sceneSetup();
        
        // Initialize the pettypes - do petspecific options
        switch (petType)
        {
			// Speed scales the normalized walk direction per second. A pet type not listed here
			// leaves it at 0, so that pet never moves.
			case WbMgCleanSmallPetType.Cat:  { speedMultiplier = 50.0f; } break;
			case WbMgCleanSmallPetType.Rabbit:  { speedMultiplier = 140.0f; } break;
			case WbMgCleanSmallPetType.Pig:  { speedMultiplier = 130.0f; } break;
			case WbMgCleanSmallPetType.Dog: { speedMultiplier = 130.0f; } break;
        }
		
		// The pet idles at each target for a random 2 to 10 seconds. The time is rolled again
		// whenever it sets off for a new target.
		timeToIdle = Random.Range(2.0f,10.0f);
		
		// Setup the animations layer
		selectedAnimal.animation["idle"].wrapMode = WrapMode.Loop;
		// "idle" and "walk" share layer 0, so a CrossFade blends one out as the other comes in.
		// "false" sits on layer 1 and plays over both.
		selectedAnimal.animation["idle"].layer = 0;
		selectedAnimal.animation["idle"].weight = 1.0f;
		selectedAnimal.animation["walk"].wrapMode = WrapMode.Loop;
		selectedAnimal.animation["walk"].layer = 0;
		selectedAnimal.animation["walk"].weight = 1.0f;
		selectedAnimal.animation["false"].wrapMode = WrapMode.Loop;
		selectedAnimal.animation["false"].layer = 1;
		selectedAnimal.animation["false"].weight = 1.0f;
		
		// Set the pause layer to petobject and register
		// the userinput collider
		oldLayer = selectedAnimal.layer;
		// Every scat is also put on layer 1. The old layer is kept so sceneRestore can put it
		// back.
		selectedAnimal.layer = 1;
		selectedAnimal.AddComponent("WbMgPetCollider");
        petCollider = (WbMgPetCollider)selectedAnimal.GetComponent("WbMgPetCollider");
        petCollider.SetParentObject(this);
           
        // Set up the GameObjects
        goCleanGorge.name = "Mg_MgCleanSmall_Gorge";
        goCleanGorge.transform.localPosition = new Vector3(0, 0, 84);
        goCleanGorge.SetActiveRecursively(true);
        goCleanParticle.transform.localPosition = new Vector3(-1416, 5, -2585);
        goCleanParticle.name = "Mg_MgCleanSmall_CleanParticle";
        goGorgeWaterParticle.name = "Mg_MgCleanSmall_GorgeWaterParticle";
    
        // Setup the hose pipe GameObject
        goCleanHosepipe.name = "Mg_MgCleanSmall_Hosepipe";
        goCleanHosepipe.transform.localPosition = new Vector3(-1338.241f, 70.112f, -2506.21f);
        goCleanHosepipe.transform.localScale = new Vector3(1, 1, 1);
        Renderer rendererForHosepipe;
        rendererForHosepipe = 
            (Renderer)goCleanHosepipe.gameObject.GetComponentInChildren(typeof(Renderer));
        rendererForHosepipe.enabled = true;
        
        // Setup particle effect for the hosepipe and the corresponding 
        // configurations.
        goParticleWater.transform.localPosition = new Vector3(-1338.241f, 70.112f, -2506.21f);

        emitter = goParticleWater.particleEmitter;

        // The water particle is reparented under "rotationCorrector", so turning that joint in
        // rotateHosePipe also aims the water. If Find returns null, the next line throws.
        basisJoint = GameObject.Find("rotationCorrector");
        goParticleWater.transform.parent = basisJoint.transform;

        // This runs after reparenting, so the 3.3 shift is along the joint's local x, not world x.
        goParticleWater.transform.localPosition = new Vector3(
            goParticleWater.transform.localPosition.x - 3.3f,
            goParticleWater.transform.localPosition.y + 0.0f,
            goParticleWater.transform.localPosition.z + 0.0f 
        );

        // Walking area of the pet and spawn area of the scats: the
        // dirtier the pen, the more scats lie in it.
        center = new Vector3((leftBorder + rightBorder) / 2, 5, (lowerBorder + upperBorder) / 2);
        radiusx = (rightBorder - leftBorder) / 2;
        radiusz = (upperBorder - lowerBorder) / 2;
        // The dirtier the pen, the more scats. Cleanness 1 gives 1 scat, 0.3 gives 1 + round(6.3)
        // = 7, and 0 gives 10.
        numberOfScat = 1 + Mathf.RoundToInt((1 - WbPen.getPen(((WbPet)sourceGameObject).pen).getPenCleanness()) * 9);
        scatList = new List<WbMgScat>();

        // Create the Scat GameObjects over the map - with the correct
        // settings.
        statusBarHorizontal = new WbMgStatusBarLogic();
        statusBarVertical = new WbMgStatusBarLogic();

        for (int i = 0; i < numberOfScat; i++)
        {
			// Scats are keyed "scat0" to "scatN-1" in the same order as scatList. gameLogicReset
			// and sceneRestore depend on both matching.
			mgPrefabComponent.Add("scat" + i, (GameObject)Instantiate(goScat));
			mgPrefabComponent["scat"+i].name = "Mg_MgCleanSmall_Scat" + i;
			mgPrefabComponent["scat"+i].layer = 1;
			
			Vector3 targetVec = getTargetPosition();
			mgPrefabComponent["scat"+i].transform.localPosition = targetVec;
			mgPrefabComponent["scat"+i].transform.localEulerAngles = new Vector3(0, 0, 0);
			
			// The footprint is scaled by a random 0.8 to 1.0 on x and z, and y stays 1.
			randomScale = scatScaleMin + (Random.value)*(scatScaleMax-scatScaleMin);
			mgPrefabComponent["scat"+i].transform.localScale = new Vector3(randomScale, 1, randomScale);

			mgPrefabComponent["scat"+i].AddComponent("WbMgScat");
			mgPrefabComponent["scat"+i].AddComponent("BoxCollider");
			scatList.Add((WbMgScat)mgPrefabComponent["scat"+i].GetComponent("WbMgScat"));
			scatList[i].SetParentObject(this);
            
			BoxCollider scatCollider = (BoxCollider)mgPrefabComponent["scat"+i].GetComponent("BoxCollider");
			// The size is in local units, so the random scale also shrinks the collider.
			scatCollider.size = new Vector3(5, 5, 10);
			scatCollider.center = new Vector3(0, 0, 0);
        }
		
		// Setup ground collider and the configuration
        goGroundCollider.transform.localPosition = new Vector3(-1584.506f, 0, -2495.658f);
        goGroundCollider.name = "Mg_MgCleanSmall_GroundCollider";
     
        // Setup the startup number of scat
        constCountOfScat = numberOfScat;
		
		// Setup wrongParticle
		wrongParticle.name = "Mg_WrongParticles";
    }
   
	/// <summary>
	/// Resets the MiniGame for the next round.
	/// </summary>
	protected override void gameLogicReset()
    {
		// Reseting the gui
		gui.resetGuiFading();
		
        // Reset the scats
        for (int j = 0; j < constCountOfScat; j++)
        {
			// Get a random position from the plane
			Vector3 targetVec = getTargetPosition();
			// This reuses the objects made in sceneSetup. constCountOfScat must match the number
			// created there, or the key lookup fails.
			mgPrefabComponent["scat"+j].transform.localPosition = targetVec;

			randomScale = scatScaleMin+(Random.value)*(scatScaleMax-scatScaleMin);
			mgPrefabComponent["scat"+j].transform.localScale = new Vector3(randomScale, randomScale, randomScale);
			
			scatList[j].reset();
        }

        // Reset the pet
        selectedAnimal.transform.localPosition = new Vector3(-1584.506f, 7, -2495.658f);
        selectedAnimal.transform.localEulerAngles = new Vector3(0, 0, 0);
        selectedAnimal.transform.localScale = new Vector3(1, 1, 1);

        // Reset the statusBar of CleanSmall
        statusBarVertical.setProcent(0);
        statusBarHorizontal.setProcent(0);
        ((WbMgCleanSmallGui)gui).resetStatus();
		
		// Initialize right variables
		numberOfScat = constCountOfScat;
		getAnimationWalking = false;
		timePetIdle = 0;
        mgPoints = 0;
        countdownFinished = false;
        isCountdownStarted = false;
		waitTimeAfterHit = 0;
        
        gui.resetCountdown();
		
		// petTime counts seconds of play after the countdown. It feeds both the clock and the time
		// bonus, so it must restart at 0.
		petTime = 0;
        gui.setPoints((int)mgPoints);
        isStateFull = false;
        isStateEmpty = false;
		stop=false;
        neuesZiel = false;
		idlePlayed = false;
        
		// Startup
        gameLogicInitializing();
    }
	
	/// <summary>
	/// Whats happening during pausing the MiniGame.
	/// </summary>
	protected override void gameLogicPaused()
	{
		// Stop the emitting of particles
		emitter.emit = false;
		
		// Stop all animations
        foreach (AnimationState state in selectedAnimal.animation)
        {
            // Speed 0 freezes each clip in place instead of stopping it, so gameLogicContinue can
            // resume it by setting speed back to 1.
            state.speed = 0;
        }
		
		// Check if the particle is emitting right now
		if(goParticleWater.particleEmitter.emit == true)
		{
			pauseParticle = true;
		}
		
		// Stop all scats
		for (int i = 0; i < constCountOfScat; i++)
        {
			scatList[i].pause(true);
        }
        
		cursor.resetCursor();
	}
   	
	/// <summary>
	/// Whats happening, when the MiniGame continues.
	/// </summary>
	protected override void gameLogicContinue()
	{
		// Activate all animations
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 1;
        }
		
		// Check if the particle was emitting before pause time
		// if so - activate the particles again
		if(pauseParticle == true)
		{
			mgPrefabComponent["partikel"].particleEmitter.emit = true;
		}
  
		// Activate all scats
		for (int i = 0; i < constCountOfScat; i++)
        {
			scatList[i].pause(false);
        }
        
		cursor.showCursor(false);
	}
	
	/// <summary>
	/// When the game uses the next scene.
	/// </summary>
	protected override void sceneRestore()
	{
		goCleanGorge.SetActiveRecursively( false );
		goCleanHosepipe.SetActiveRecursively( false );
		
		WbMessageConsole.printMessage("MiniGame sceneResore()", WbMessageType.Info);
		
		foreach( KeyValuePair<string,GameObject> mgPC in mgPrefabComponent )
		{
           WbMessageConsole.printMessage("GameObject ( "+mgPC.Value.name+" ) wird zerstoert.", WbMessageType.Info);
			UnityEngine.Object.Destroy( mgPC.Value );
		}
        // The map is cleared only after the loop, because changing a Dictionary while enumerating
        // it throws.
        mgPrefabComponent.Clear();
		
		// This restores the layer saved in sceneSetup before the base class restores the rest of
		// the scene.
		selectedAnimal.layer = oldLayer;
		
		// This removes the collider component added in sceneSetup, so the pet leaves the minigame
		// without it.
		UnityEngine.Object.Destroy(selectedAnimal.GetComponent("WbMgPetCollider"));
		base.sceneRestore();
	}
	
	/// <summary>
	/// What happens, when the MiniGame initializing.
	/// </summary>
	protected override void gameLogicInitializing()
	{
		isRunning = true;
		
		gui.setTime(ConvertTimeToString((int)(petTime*60.0f)));
		
		// Prepare the pet for his walking direction
        getDistanceVector();
		
		// A negative determinant means the target lies to the pet's right, so the unsigned angle
		// is added to the yaw; otherwise it is subtracted. Example: forward (0,0,1) and target
		// (1,0,0) give 0*0 - 1*1 = -1, so a yaw of 0 becomes 90.
		if(determinant(selectedAnimal.transform.forward, distance)<0)
        	targetAngle=Vector3.Angle(selectedAnimal.transform.forward, distance)+selectedAnimal.transform.eulerAngles.y;
		else
        	targetAngle= selectedAnimal.transform.eulerAngles.y-Vector3.Angle(selectedAnimal.transform.forward,distance);

		hit = new RaycastHit();
		cursor.showCursor(false);
	}
	#endregion

	#region functionalLogic
  
	/// <summary>
	/// Gets random target position. For determination of 
	/// next walking direction for pet.
	/// </summary>
	/// <returns>
	/// The target position.
	/// </returns>
	private Vector3 getTargetPosition()
	{
		// Set the center of circle
		Vector3 target = center; // The center is the gameobject that should be the new spawnpoint.
		
		// Determine the random value for the next point
		Vector3 totalVecNew = new Vector3(Random.Range(-radiusx, radiusx), 0, Random.Range(-radiusz, radiusz));
		
		// The new position
		target += totalVecNew;
		// Only x and z are random, so the result lies in the border rectangle at height 5. Scats
		// and walk targets share this one plane.
		target.y = 5;
		
		// return it
		return target;
	}
	
	/// <summary>
	/// Gets the direction between pet and next position.
	/// </summary>
	private void getDistanceVector()
	{
		// Gets the position for the next point.
		targetVec = getTargetPosition();
		// The vector is normalized, so walking speed comes from speedMultiplier alone.
		distance = (targetVec-selectedAnimal.transform.position);
		distance.Normalize();
	}
	
	/// <summary>
	/// Makes the pet movement between target position.
	/// </summary>
    private void bunnyMovement()
    {		
		// Within 9 units the pet counts as arrived and idles; outside that radius it walks.
		float distance2 = Vector3.Distance(selectedAnimal.transform.position, targetVec);
		if(distance2<=9)
		{
		
			// idlePlayed makes the idle crossfade and the stop of the walk sound happen once per
			// arrival, not every frame.
			if(!idlePlayed)
			{
	      	  	selectedAnimal.animation.CrossFade("idle", 0.3f, PlayMode.StopAll);
				idlePlayed = true;
				stopSound(3);
			}
			
            // Prepare the correct idle duration time for the pet.
     		timePetIdle += Time.deltaTime;
			
			// After the idle time a new target is picked. The pet is then usually more than 9
			// units away, so the next frame takes the walking branch.
			if(timePetIdle>timeToIdle)
			{
          		getAnimationWalking = true;
				timePetIdle = 0;
				timeToIdle = Random.Range(2.0f,10.0f);
	        	selectedAnimal.animation.CrossFade("walk", 0.2f);
				// Get the next new position
            	getDistanceVector();  
				idlePlayed = false;
				playSound(3);
			}
			else if(getAnimationWalking)
			{			
				getAnimationWalking = false;
			}	

			// Change the walking direction for the pet.
	        if(determinant(selectedAnimal.transform.forward, distance)<0)
	        	targetAngle=Vector3.Angle(selectedAnimal.transform.forward, distance)+selectedAnimal.transform.eulerAngles.y;
			else
	        	targetAngle= selectedAnimal.transform.eulerAngles.y-Vector3.Angle(selectedAnimal.transform.forward,distance);	
		}
		else
		{
			// While stop is set after a wrong hit, the pet neither moves nor turns.
			if(!stop)
			{
				selectedAnimal.transform.localPosition += distance*speedMultiplier*Time.deltaTime;
	       		// SmoothDampAngle eases the yaw toward targetAngle over about 0.3 s and handles
	       		// the wrap past 360. vel carries its state between frames.
	       		destAngleValue = Mathf.SmoothDampAngle (selectedAnimal.transform.eulerAngles.y, targetAngle, ref vel, .3f);
		        selectedAnimal.transform.eulerAngles = new Vector3 (selectedAnimal.transform.eulerAngles.z,   destAngleValue ,  selectedAnimal.transform.eulerAngles.x); 
			}
		}  
    }

	/// <summary>
	/// MiniGame logic when the minigame is running.
	/// </summary>
	/// <returns><c>true</c>, if the game logic is running and not finished, otherwise false.</returns>
    protected override bool gameLogicRunning()
    {
		// only true at when the countdown is not running and
		// the countdown isn't finished
		if (!isCountdownStarted)
		{
			// This runs once per round, because isCountdownStarted is cleared only in
			// gameLogicReset.
			isCountdownStarted = true;
			gui.countdownStart();
			stateInitialized = false;
		}
		
        // This fires once when the GUI countdown ends; stateInitialized keeps it from repeating
        // every frame.
        if(gui.isGameRunning() && !stateInitialized)
        {
            gui.resetCountdown();
            countdownFinished = true;
            stateInitialized = true;
			playSound(3);
			selectedAnimal.animation.CrossFade("walk", 0.3f);
			
			foreach (AnimationState state in selectedAnimal.animation)
            {
                state.speed = 1;
            } 
        }
           
        if (countdownFinished)
        {
			// Calculate the "solution" for player actions
			statusBarVertical.Damping();
			statusBarHorizontal.Damping();
			((WbMgCleanSmallGui)gui).setStatusHorizontal(statusBarHorizontal.getProcent());
            ((WbMgCleanSmallGui)gui).setStatusVertical(statusBarVertical.getProcent());
          
			// Logic part
        	if(isRunning)
        	{   
                // Measuring the target time and count the points through the time.
				petTime += Time.deltaTime;              
                petStringTime = ConvertTimeToString((int)(petTime * 60.0f));
                
				gui.setTime(petStringTime);

                // Control for pet is full or not
                if (statusBarVertical.getProcent() >= 95)
                {
					// At 95 % the tank counts as full, and controlHosePipe adds no more water
					// until firing lowers it again.
					isStateEmpty = false;
					isStateFull = true;
                }

                // Under 1 % the tank counts as empty. The water is cut and firing is refused until
                // pumping adds water. Between the two limits the flags keep their last values.
                if (statusBarVertical.getProcent() < 1) 
                {
					isStateEmpty = true;
					isStateFull = false;
					emitter.emit = false;
                }

                // If the watersignal is not needed, than stop it!
                // Can dismiss it, because of the pauserror - unity bug.
                if (!emitter.emit)
                {
                    // Sound 5 starts with firing in controlHosePipe, and it is stopped whenever
                    // the emitter is off.
                    stopSound(5);
                }
				
				// Control the water hosepipe
                controlHosePipe();    
                
				if (!stop) 
                {
                    // neuesZiel is set only when the 2-second wait after a wrong hit ends. The pet
                    // then gets a fresh target and turns toward it.
                    if (neuesZiel)
                    {
                        getDistanceVector();
						idlePlayed = false;
	        			selectedAnimal.animation.CrossFade("walk", 0.2f);
						playSound(3);
		 				if(determinant(selectedAnimal.transform.forward, distance)<0)
			       		 	targetAngle=Vector3.Angle(selectedAnimal.transform.forward, distance)+selectedAnimal.transform.eulerAngles.y;
						else
			        		targetAngle= selectedAnimal.transform.eulerAngles.y-Vector3.Angle(selectedAnimal.transform.forward,distance);
                        neuesZiel = false;
                    }
                    bunnyMovement();
                }

                if (stop)
                {
					waitTimeAfterHit += Time.deltaTime;
                    // The pet stays frozen for 2 seconds after the last wrong hit, and playAni
                    // resets this timer on every hit.
                    if (waitTimeAfterHit > 2)
                    {
                        stopSound(4);
	        			selectedAnimal.animation.CrossFade("walk", 0.2f, PlayMode.StopAll);
                        neuesZiel = true;
                        stop = false;
						wrongParticle.particleEmitter.emit = false;
                    }
                }
                        
                gui.setPoints((int)mgPoints);
                            
                // If the minigame is done -> start the endtime and switch to win screen
                if (((statusBarHorizontal.getProcent()>=95) && isRunning )) 
                {
                    // The round ends when the cleaned bar reaches 95 %. Each cleaned scat adds
                    // 100/constCountOfScat, so with 10 scats, 9 cleaned gives only 90 %.
                    emitter.emit = false;
                    goCleanParticle.particleEmitter.emit = true;
                    selectedAnimal.animation.CrossFade("idle", 0.1f, PlayMode.StopAll);
                    neuesZiel = false;
					
					stopSound(3);
				    stopSound(4);
				    stopSound(5);
				    stopSound(6);
				    stopSound(8);
					
					// The time bonus falls as play time grows: 50000 / 25 s gives 2000 points, and
					// 50 s gives 1000.
					mgPoints += (int)(50000/petTime);
					
                    gui.setPoints((int)mgPoints);
                    // Clearing isRunning makes the finish block below run from this same frame on.
                    isRunning = false;
                }
        	}
        
			// If endTime - initialize the allFinished screen
	        if (!isRunning)
	        {
				wrongParticle.particleEmitter.emit = false;
				goCleanParticle.particleEmitter.emit = true;
	        	selectedAnimal.animation.CrossFade("idle", 0.2f, PlayMode.StopAll);
	      
	            // The finish screen is held for timeToWait seconds. Returning false ends the
	            // minigame; true keeps it going.
	            endTime += Time.deltaTime;
	            if (endTime >= timeToWait)
	            {
					goCleanParticle.particleEmitter.emit = false;
					// Return false - end the Minigame
					endTime = 0;
					return false;
				}
	        }
		}
		
		
		// This returns true during the countdown and the whole round, until the end delay expires.
		return true;
    }		
    
	/// <summary>
	/// This aims the joint, and with it the water, at the point under the pointer. If the ray hits
	/// nothing, the joint keeps its last aim. The water then flies along the joint's forward at 600
	/// units per second.
	/// </summary>
	public void rotateHosePipe()
    {
		Vector3 posForPosCursor;
		Vector2 posCursor = WbInputProvider.currentProvider.getControllerPointerPosition();
	    posForPosCursor =  new Vector3( posCursor.x,  WbInputProvider.currentProvider.getControllerPointerPosition().y, 0 );
    	
		if (Physics.Raycast(WbCamMain.getInstance().camera.ScreenPointToRay(posForPosCursor), out hit, Mathf.Infinity)) 
	   	{
		    basisJoint.transform.LookAt(hit.point);
	    }
		
	    goParticleWater.particleEmitter.worldVelocity = basisJoint.transform.forward*600.0f;
    }

    /// <summary>
	/// Controls the water hosepipe - 3d logic part.
	/// </summary>
	private void controlHosePipe()
	{
        rotateHosePipe();
		borderHosePipe();
			
		// Check if the nunchuk is powerful enough for the status bar
		if(WbInputProvider.currentProvider.getNunchukAccelerationVectorLength()>1.65f && !isStateFull)
		{
            // Pumping counts only above a shake strength of 1.65 and while the tank is not full.
            // The amount grows with strength: strength 2 over 0.1 s adds 2 * 0.1 * 2 * 5 = 2.
            playSound(8);
			statusBarVertical.increase(2.0f*Time.deltaTime*WbInputProvider.currentProvider.getNunchukAccelerationVectorLength()*5);
			
			isStateEmpty = false;
            loadSoundStopTime = 0;
		}
        else
        {
            loadSoundStopTime += Time.deltaTime;
            // The pump sound keeps playing for 1 s after pumping stops, so short gaps between
            // shakes don't cut it.
            if(loadSoundStopTime > 1)
            {
                stopSound(8);
            }
        }
		
		if(WbInputProvider.currentProvider.getFireButton() && !isStateEmpty)
		{
			emitter.emit = true;
			// Firing drains 10 per second, so a bar at 100 lasts about 10 s of spraying.
			statusBarVertical.decrease(10.0f*Time.deltaTime);
			
			isStateFull = false;
            playSound(5);
		}
		
		if(!WbInputProvider.currentProvider.getFireButton())
		{
            // Releasing the button always stops the water. An empty tank stops it too, in
            // gameLogicRunning.
            emitter.emit = false;
		}	
	}
	
	/// <summary>
	/// Controls the borders of the hosepipe.
	/// </summary>
	private void borderHosePipe()
    {  
        // Each axis check only blocks movement further outward, so the stick can still push back
        // inward past a limit. Local z stays about -90 to 10 and local x -10 to 10, overshooting
        // by at most one frame's step. Stick x moves z and stick y moves -x, at up to 650 units
        // per second.
        if (basisJoint.transform.localPosition.z < 10) 
        {
            if ((WbInputProvider.currentProvider.getControllerAnalogStickPosition().x > 0))
            {
                basisJoint.transform.position += 
					new Vector3
					(	
						0,
					 	0,
						WbInputProvider.currentProvider
							.getControllerAnalogStickPosition().x*hosepipeControlSpeed*Time.deltaTime
					);
            }
        }
        
		if (basisJoint.transform.localPosition.z > -90) 
		{
			if ((WbInputProvider.currentProvider.getControllerAnalogStickPosition().x < 0)) 
			{
				basisJoint.transform.position += 
					new Vector3
					(	
						0,
					 	0,
						WbInputProvider.currentProvider
							.getControllerAnalogStickPosition().x*hosepipeControlSpeed*Time.deltaTime
					);
			}
		}
		
		if (basisJoint.transform.localPosition.x < 10) 
	    {
			if (WbInputProvider.currentProvider.getControllerAnalogStickPosition().y < 0)
	        {
	            basisJoint.transform.position += 
					new Vector3
					(		 												
						-WbInputProvider.currentProvider
							.getControllerAnalogStickPosition().y*hosepipeControlSpeed*Time.deltaTime,
						0,
						0
					);
			}
	    }

        if (basisJoint.transform.localPosition.x > -10)
        {
            if (WbInputProvider.currentProvider.getControllerAnalogStickPosition().y > 0)
            {
                basisJoint.transform.position +=
					new Vector3
					(
						-WbInputProvider.currentProvider
							.getControllerAnalogStickPosition().y*hosepipeControlSpeed*Time.deltaTime,
						0,
						0
					);
            }
        }
	}
   //*********************************************************
    //           Helping functions
    //*********************************************************
 
    /// <summary>
    /// Determinant for getting direction 
	/// of pet to look for target position (left or right).
    /// </summary>
    /// <param name="vec1">
	/// Direction from forward x and z pla.
	/// </param>
    /// <param name="vec2">
	/// Normalized direction from pet to target
	/// position.
	/// </param>
    /// <returns> The determinant value.</returns>
	private float determinant(Vector3 vec1, Vector3 vec2)
    {
        // This is the 2D cross product on the x-z plane. Its sign tells on which side of vec1 the
        // vector vec2 lies.
        return (vec1.x*vec2.z-vec2.x*vec1.z);
    }
    
    /// <summary>
    /// Plays the pets reaction.
    /// </summary>
    public void playAni()
    {
        // The reaction clip and its sounds start only if the clip is not already playing, so
        // repeated hits don't restart it. The freeze, particles and penalty apply on every hit.
        if (!selectedAnimal.animation.IsPlaying("false"))
        {
			stopSound(3);
			playSound(4);
            selectedAnimal.animation.CrossFade("false", 0.2f);               
        }
		
		stop = true;
		waitTimeAfterHit = 0f;
		wrongParticle.particleEmitter.emit = true;		
		wrongParticle.transform.position = selectedAnimal.transform.position + new Vector3(0, 65, 0);
		
		// The 0.1 penalty is taken only while points are positive. A value under 0.1 can still end
		// slightly negative, which the int cast shows as 0.
		if (mgPoints > 0)
		{
			mgPoints -= 0.1f;
		}
    }

    /// <summary>
    /// Sets the clean.
    /// </summary>
    /// <param name='position'>
    /// Position.
    /// </param>
    public void setClean(Vector3 position)
    {
		playSound(7);
		// Screen y is flipped because WorldToScreenPoint counts from the bottom, while GUI counts
		// from the top.
		gui.addArcardePoint(scatCleanedPoints,
			new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(position).x ,
			Screen.height-WbCamMain.getInstance().camera.WorldToScreenPoint(position).y ));
		numberOfScat--;
		
		mgPoints+=scatCleanedPoints;
		
		// Each scat adds an equal share: 100 / 10 = 10 with 10 scats.
		statusBarHorizontal.increase(100.0f/constCountOfScat);
	}
	#endregion
}
