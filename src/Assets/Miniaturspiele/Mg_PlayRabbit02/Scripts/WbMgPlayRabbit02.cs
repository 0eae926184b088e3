/*
 * Runs a two-phase rabbit minigame: the player grabs the rabbit as it pops out of a knoll, drags
 * it into the pen's walking rectangle and drops it there, then shovels the knolls flat while the
 * rabbit walks to a target knoll and sinks into it. gameLogicRunning waits for the GUI countdown
 * and then drives a three-state machine (snap, flat, end) every frame. Helper components call back
 * into this class: the rabbit's mouse-over component calls setCursorOverRabbit, and each knoll's
 * hit component calls deleteKnoll. The knollsD list holds the knolls still standing and is shared
 * by rabbit placement, shovel snapping and deletion. gameLogicReset calls gameLogicInitializing
 * first and then re-places the knolls through getTargetPosition, which advances lowerBorder on
 * each call.
 */
using UnityEngine;
using System.Collections;

public partial class WbMgPlayRabbit02 : WbMgPetMaster 
{
    //*** Var Para ***
	public float leftBorder = 0;
	public float rightBorder = 0;
	public float lowerBorder = 0;
	public float upperBorder = 0;
	
	//Status times
    private WbMgPlayRabbit02.WbMgPetPlayStates petStates = WbMgPlayRabbit02.WbMgPetPlayStates.snap;  
	private bool isRunning = true;
	public float petTime = 0;
	private string petStringTime;
    public GameObject crossline = null;
    public GameObject shovel = null;
    public GameObject knoll = null;
	public GameObject raycastPlane = null;
	public GameObject dustParticle = null;
    /// <summary>
    /// 13 knolls are created. numberOfKnoll counts down the ones still standing and also bounds the
    /// random pick of currentKnoll.
    /// </summary>
    private int knollCount = 13;
    private int numberOfKnoll;
    private float randomX;
    private float randomZ;
	private float randomAreaX;
	private float randomAreaZ;
	private Vector3 targetVec = new Vector3();
    private int currentKnoll = 0;
    
    /// <summary>
    /// While true, snapTheRabbit pins the rabbit's X and Z under knollsD[currentKnoll].
    /// </summary>
    private bool dontPlay = true;	
    /// <summary>
    /// The layer mask 2048 is 1 &lt;&lt; 11, the layer that sceneSetup gives the ground, so pointer
    /// raycasts in flatTheKnoll hit only the ground.
    /// </summary>
    private int pathLayer1 = 2048;
    private bool rabbitIsOnTop = false;
    private bool cursorOverBunny = false;
    /// <summary>
    /// The layer mask 8192 is 1 &lt;&lt; 13, the raycastPlane's layer, which is used while the
    /// rabbit is being dragged.
    /// </summary>
    private int pathLayer2 = 8192;

    /// <summary>
    /// A fire press snaps the shovel only to a knoll within 60 units of the crossline.
    /// </summary>
    private  float maxSnapDistance = 60f;
	
	public Texture2D hoverTexture = null;
	public Texture2D normalTexture = null;
	private RaycastHit hit;
    private bool moveShovel = true;
    private bool hitShovel = false;
    /// <summary>
    /// Velocity reference carried between frames by Mathf.SmoothDampAngle while the rabbit turns
    /// toward the target.
    /// </summary>
    private float vel = 200;
    private float destAngleValue = 60f;
    private float targetAngle = 0f;
    private Vector3 distance = new Vector3();
    private float timeToDeposit = 0;
    private float timeToDepositShovel = 0;
    private float timeToHopInKnoll = 0;
    private bool pause = false;
    private bool bunnyIsInHole = false;
	private GameObject ground = null;
	private bool stateInitialized = false;
    private bool isCountdownStarted = false;
    private bool countdownFinished = false;
    private bool gamePause = false;
    float dampVel = 0;
	
	private float hopTime=0;
	
	private bool snapToKnoll = false;
    private bool bounceSoundPlayed = false;
    private bool outOfHoleSoundPlayed = false;
    private bool intoHoleSoundPlayed = false;
    /// <summary>
    /// Seconds the rabbit idles next to the target knoll before it bounces in.
    /// </summary>
    private float timeToWaitAtHole = 4f;
    /// <summary>
    /// The sequence value starts at 50 and grows by 50 per flattened knoll, so 13 knolls yield
    /// 50+100+…+650 = 4550 points.
    /// </summary>
    private float pointsFlattenKnoll = 50f;
    private float pointsFlattenKnollSequence = 0f;
	private ParticleEmitter dustEmitter;
	
	private WbPen pen = null;
	
	private Rect walkingRect;
    
    public float distanceToStopAtHole = 30;

    private System.Collections.ArrayList knollsD = new ArrayList();
	
	//*** end ***
	
	//*** Methods Met ***
	
	protected override void sceneSetup()
    {
        base.sceneSetup();
		// Routes the rabbit's mouse-over and exit events to setCursorOverRabbit.
		selectedAnimal.AddComponent("WbMgMouseOverRabbit");
		((WbMgMouseOverRabbit)selectedAnimal.GetComponent("WbMgMouseOverRabbit")).SetParentObject(this);
		
		// All clips share layer 1, so each CrossFade replaces the previous clip. hubby2 and bounce
		// play once, and the others loop.
		selectedAnimal.animation["walk"].wrapMode = WrapMode.Loop;
		selectedAnimal.animation["walk"].layer = 1;
        selectedAnimal.animation["idle"].layer = 1;
		selectedAnimal.animation["idle"].wrapMode = WrapMode.Loop; 
		selectedAnimal.animation["hubby"].layer = 1;
		selectedAnimal.animation["hubby"].wrapMode = WrapMode.Loop;
		selectedAnimal.animation["hubby2"].layer = 1;
		selectedAnimal.animation["hubby2"].wrapMode = WrapMode.Once;
		selectedAnimal.animation["hubby2"].weight = 1.0f;
        selectedAnimal.animation["hubby2"].speed = 1;
		selectedAnimal.animation["bounce"].layer = 1;
		selectedAnimal.animation["bounce"].wrapMode = WrapMode.Once;
		
		dustParticle.name = "Mg_PlayRabbit02_DustParticle";
		dustEmitter = (ParticleEmitter)dustParticle.GetComponent("EllipsoidParticleEmitter");
		// Emission is switched on only during a shovel swing while snapped to a knoll.
		dustEmitter.emit = false;
		
		raycastPlane.name = "Mg_MgPlayRabbit2_RaycastPlane";
		raycastPlane.transform.localPosition = new Vector3(-3139, -5, 2514);
		raycastPlane.transform.localScale = new Vector3(1787, 0, 1890);
		// Layer 13 makes this plane the surface that pathLayer2 raycasts hit while the rabbit is
		// dragged.
		raycastPlane.gameObject.layer = 13;
		
        crossline.name = "Mg_MgPlayRabbit2_Crossline";
        crossline.transform.localPosition = new Vector3(3523, -50, -1017);
        crossline.transform.localEulerAngles = new Vector3(0, 0, 0);
        crossline.transform.localScale = new Vector3(15, 15, 15);
        
        shovel.name = "Mg_MgPlayRabbit2_Shovel";
        shovel.transform.localPosition = new Vector3(3523, 14, -1017);
        shovel.transform.localEulerAngles = new Vector3(180, 0, 0);
		
		ground = GameObject.Find("out_ground2");
		ground.layer = 11;
		
		//Instantiate knolls
		mgPrefabComponent.Add("targetKnoll", (GameObject)Instantiate(knoll)); 
		mgPrefabComponent["targetKnoll"].name = "Mg_MgPlayRabbit2_TargetKnoll";	
		mgPrefabComponent["targetKnoll"].transform.localPosition = new Vector3(-2845, 1, 2244);
		
		for(int i = 0; i < knollCount; i++)
		{
			mgPrefabComponent.Add("knoll"+i, (GameObject)Instantiate(knoll));
			mgPrefabComponent["knoll"+i].name = "Mg_MgPlayRabbit2_knoll" + i;

			//getTargetPosition to set every single knoll in a row, cause myrabbit travel to the underside of the knoll
			getTargetPosition();
            // The return value is ignored here. The knoll position comes from randomX and randomZ,
            // which getTargetPosition sets as a side effect, with Y fixed at 1.
            Vector3 knollPos = new Vector3(randomX, 1, randomZ);
			mgPrefabComponent["knoll"+i].transform.localPosition = knollPos;
			
			mgPrefabComponent["knoll"+i].transform.localEulerAngles = new Vector3 (0, 180, 0);
			mgPrefabComponent["knoll"+i].transform.localScale = new Vector3(1,1,1);
			
			//Add Collider
			mgPrefabComponent["knoll"+i].AddComponent("WbMgShovelHitKnoll");
			
			knollsD.Add(mgPrefabComponent["knoll"+i]);
			
			mgPrefabComponent["knoll"+i].AddComponent("BoxCollider");
			((WbMgShovelHitKnoll)mgPrefabComponent["knoll"+i].GetComponent("WbMgShovelHitKnoll")).SetParentObject(this); 
			BoxCollider coll = (BoxCollider)mgPrefabComponent["knoll"+i].GetComponent("BoxCollider");
			coll.size = new Vector3(50,70,40);
			coll.center = new Vector3(0,10,0);
		}
		
		// These scenery objects are hidden for the game and shown again in sceneRestore.
		if(GameObject.Find("veg_flower_stingingnettle")!=null){
			GameObject.Find("veg_flower_stingingnettle").renderer.enabled=false;
		}
		if(GameObject.Find("Obj_Pen_Rabbit_C_Ext_Hole")!=null){
			GameObject.Find("Obj_Pen_Rabbit_C_Ext_Hole").renderer.enabled=false;
		}
		if(GameObject.Find("Obj_Pen_Rabbit_A_Ext_Limb")!=null){
			GameObject.Find("Obj_Pen_Rabbit_A_Ext_Limb").renderer.enabled=false;
		}
		
		
        walkingRect = WbPen.getPen(WbPenType.RabbitPen).penWalkingRect;
        
		//the y-coordinates are negative in value and not positive, and every core has his own perspective
		walkingRect.y = walkingRect.y + 140;
		// Adding 140 to y and subtracting 140 from height keeps y + height the same, so only the
		// lower Z edge moves inward by 140.
		walkingRect.height = walkingRect.height - 140;
    }
	
	protected override void gameLogicPaused()
    {
        // Setting speed to 0 freezes every clip. gamePause also blocks grabbing in
        // setCursorOverRabbit.
        foreach (AnimationState state in selectedAnimal.animation) 
        {
            state.speed=0;
        }
        gamePause = true;
        cursor.showCursor(true);
    }
    
    protected override void gameLogicContinue()
    {
        foreach (AnimationState state in selectedAnimal.animation) 
        {
            state.speed=1;
        }
        gamePause = false;
        // Clears the snap and frees the shovel so it follows the pointer again after the pause.
        // The cursor is visible only in the snap phase.
        snapToKnoll=false;
        moveShovel=true;
        
        if (petStates != WbMgPetPlayStates.snap) 
        {
            cursor.showCursor(false);
        }
        else cursor.showCursor(true);
        
    }
	
	protected override void gameLogicInitializing()
    {
        selectedAnimal.animation.CrossFade("hubby",0.1f);
		petStates = WbMgPlayRabbit02.WbMgPetPlayStates.snap;
		hit = new RaycastHit();
		targetVec = mgPrefabComponent["targetKnoll"].transform.localPosition;
		petTime=0;
		gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime * 60)));
        bounceSoundPlayed = false;
        // The per-knoll bonus restarts at 50 for each round.
        pointsFlattenKnollSequence = pointsFlattenKnoll;
        outOfHoleSoundPlayed = false;
        intoHoleSoundPlayed = false;
        snapToKnoll = false;
        
		numberOfKnoll = knollCount;
        //get random knoll to snap it
		currentKnoll = Random.Range(0,numberOfKnoll);
    }
	
	protected override void gameLogicReset()
    {
        gameLogicInitializing();
		gui.resetGuiFading();
        // Knoll rows restart at Z 2000. upperBorder is overwritten by the first getTargetPosition
        // call.
        lowerBorder = 2000;
        upperBorder = 2200;
        timeToDeposit=0;
        timeToDepositShovel=0;
        timeToHopInKnoll=0;
        pause=false;
        bunnyIsInHole=false;
        moveShovel=true;
        petTime=0;
        isCountdownStarted = false;
        countdownFinished = false;
		rabbitIsOnTop=false;
		dontPlay=true;
        cursorOverBunny=false;
        hitShovel=false;
		
		//Reset Collider
		        knollsD.Clear();
		        // knollsD is refilled with all 13 knolls because deleteKnoll removed the flattened
		        // ones. Each knoll's scale and hit count are restored.
		        for(int i = 0; i < knollCount; i++)
				{
					((WbMgShovelHitKnoll)mgPrefabComponent["knoll"+i].GetComponent("WbMgShovelHitKnoll")).reset();
					knollsD.Add(mgPrefabComponent["knoll"+i]);
					getTargetPosition();
					// With lowerBorder 2000, knoll0 gets Z in 2000–2060, knoll1 gets Z in
					// 2060–2120, and so on, up to 2720–2780 for knoll12.
					Vector3 knollPos = new Vector3(randomX, 1, randomZ);
					mgPrefabComponent["knoll"+i].transform.localPosition = knollPos;
				}
		
		// The rabbit restarts below ground at y -70, under the knolls.
		selectedAnimal.transform.localPosition = new Vector3(-3200,-70,2032);
		selectedAnimal.transform.localEulerAngles = new Vector3(0,180,0);
        shovel.transform.localPosition = new Vector3(3523, 14, -1017);
        shovel.transform.localEulerAngles = new Vector3(180, 0, 0);
		crossline.transform.localPosition = new Vector3(3523, 31, -1017);

		isRunning = true;
		gui.resetCountdown();

		mgPoints = 0;
		gui.setPoints((int)mgPoints);
		
		cursor.showCursor(false); 
    }
	
	protected override void sceneRestore()
    {
        WbMessageConsole.printMessage("MiniGame sceneResore()", WbMessageType.Info);

        // Destroys every instantiated knoll, including the target knoll.
        foreach (var kvp in mgPrefabComponent)
        {
            WbMessageConsole.printMessage("GameObject ( " + kvp.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            Destroy(kvp.Value);
        }
        mgPrefabComponent.Clear();
        
        Destroy(selectedAnimal.GetComponent("WbMgMouseOverRabbit"));
        
        if(GameObject.Find("veg_flower_stingingnettle")!=null){
            GameObject.Find("veg_flower_stingingnettle").renderer.enabled=true;
        }
        if(GameObject.Find("Obj_Pen_Rabbit_C_Ext_Hole")!=null){
            GameObject.Find("Obj_Pen_Rabbit_C_Ext_Hole").renderer.enabled=true;
        }
        if(GameObject.Find("Obj_Pen_Rabbit_A_Ext_Limb")!=null){
			GameObject.Find("Obj_Pen_Rabbit_A_Ext_Limb").renderer.enabled=true;
		}
        
        crossline.SetActiveRecursively(false);
        shovel.SetActiveRecursively(false);
        
        base.sceneRestore();
    }
	
	//return false, if game over
    //*******
    // MAIN LOOP of this minigame
    //******
    protected override bool gameLogicRunning()
    {
        // On the first frame the countdown starts. Until the GUI reports the game as running, the
        // method returns true without running any game logic.
        if (!isCountdownStarted)
        {
            isCountdownStarted = true;
            gui.countdownStart();
			stateInitialized = false;
        }

        if (gui.isGameRunning() && !stateInitialized )
        {
            cursor.showCursor(true);
            gui.resetCountdown();
            countdownFinished = true;
			stateInitialized = true;
        }

        if (!countdownFinished)
        {
            return true;
        }
        
        // petTime only accumulates after the countdown, and the end bonus is divided by it.
        petTime += Time.deltaTime;
        petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime * 60));
        gui.setTime(petStringTime);
        
        gui.setPoints((int)mgPoints);
        
        switch (petStates)
        {
            case WbMgPetPlayStates.snap:
				snapTheRabbit();
				break;
			// In the flat phase, shovel input and the rabbit's walk both run every frame.
			case WbMgPetPlayStates.flat:
				flatTheKnoll();
				rabbitGoToTarget();
				break;
            case WbMgPetPlayStates.end:
                dustEmitter.emit = false;
                // A faster round gives a larger bonus, for example 50000 / 100 = 500 points when
                // petTime is 100.
                mgPoints = mgPoints+(50000/petTime);
				gui.setPoints((int)mgPoints);
				isRunning = false;
				//for endscreen, rabbit sit down on the tiles
                selectedAnimal.animation.CrossFade("idle",0.1f);
                break;
        }
        return isRunning;
    }
    
    public void deleteKnoll(string name)
    {
		// The current sequence value is awarded first and raised by 50 afterwards.
		mgPoints = mgPoints + pointsFlattenKnollSequence;
		// WorldToScreenPoint measures Y from the bottom of the screen, so the Y value is flipped
		// for GUI coordinates that start at the top.
		gui.addArcardePoint((int)pointsFlattenKnollSequence, new Vector2(((WbCamMain.getInstance()).camera.WorldToScreenPoint((mgPrefabComponent[name]).transform.position).x), Screen.height-((WbCamMain.getInstance()).camera.WorldToScreenPoint((mgPrefabComponent[name]).transform.position).y) ));
        knollsD.Remove(mgPrefabComponent[name]);
        numberOfKnoll--;
        // Clearing the snap means the next hit needs a new fire press near a knoll that is still
        // standing.
        snapToKnoll = false;
        //get last flatten knoll and set state to end the game
        if(numberOfKnoll <= 0)
        {
            petStates = WbMgPetPlayStates.end;
        }
        //for every knoll flatten in one row counts +50 with bonus 
        pointsFlattenKnollSequence= pointsFlattenKnollSequence+pointsFlattenKnoll;
    }
	
	//animation on y-height-coordinates after the rabbit ist unter one knoll
    private void playAnimationRabbit()
    {
        
        // The rabbit rises at 90 units per second (3 × 30) until y reaches 9. It is then marked as
        // on top and sinks at the same rate.
        if(selectedAnimal.transform.position.y < 9 && !rabbitIsOnTop)
        {
			if(!outOfHoleSoundPlayed){
				playSound(4);
				outOfHoleSoundPlayed = true;
			}
            selectedAnimal.transform.position += new Vector3(0, 3 * Time.deltaTime * 30, 0);
            dontPlay = false;			
        }
        else
        {
			
            rabbitIsOnTop = true;
			outOfHoleSoundPlayed = false;
        }
		if(selectedAnimal.transform.position.y < 14 && rabbitIsOnTop)
        {
			if(!intoHoleSoundPlayed){
				playSound(5);
				intoHoleSoundPlayed = true;
			}
            selectedAnimal.transform.position -= new Vector3(0, 3 * Time.deltaTime * 30, 0);  

			// After the rabbit sinks below -70 without being grabbed, it moves to a new random
			// knoll. dontPlay pins it there, and the rise can start again.
			if(selectedAnimal.transform.position.y < -70 && !cursorOverBunny)
			{
				currentKnoll = Random.Range(0,numberOfKnoll);
				rabbitIsOnTop=false;
				dontPlay = true;
				moveShovel = true;
				intoHoleSoundPlayed = false;
			}
        }	
    }
	
	//get random coordinates
    private Vector3 getTargetPosition()
    {
        
        // The Z range is always 60 units wide. For example, with lowerBorder 2000 and a random
        // value of 0.5, randomZ is 2030 and the next call starts at 2060.
        upperBorder = lowerBorder + 60;
        
        randomAreaZ = (Mathf.Abs(upperBorder) - Mathf.Abs(lowerBorder)) * Random.value;
        randomAreaX = (Mathf.Abs(leftBorder) - Mathf.Abs(rightBorder)) * Random.value;
        
        // randomAreaX ranges up to |leftBorder| - |rightBorder|, so randomX lies between
        // -|rightBorder| and -|leftBorder|.
        randomX = 0 - Mathf.Abs(rightBorder) - randomAreaX;
        randomZ = 0 + Mathf.Abs(lowerBorder) + randomAreaZ;
        
        lowerBorder = upperBorder;
        
        Vector3 targetPosition = new Vector3(randomX, 7, randomZ);
        
        return targetPosition;
	}
	
	private void flatTheKnoll()
	{
		// While the shovel is free, the crossline follows the pointer's ground hit, and the shovel
		// sits 15 units up and 50 units back in Z.
		if(Physics.Raycast(WbCamMain.getInstance().camera.ScreenPointToRay(WbInputProvider.currentProvider.getControllerPointerPosition()), out hit, Mathf.Infinity, pathLayer1) && moveShovel)
		{
			crossline.transform.position = new Vector3(hit.point.x, 0, hit.point.z);
				
			shovel.transform.position = new Vector3(hit.point.x, 15, hit.point.z-50);
		}
		if(WbInputProvider.currentProvider.getFireButtonUp()){
			snapToKnoll=false;
			moveShovel=true;
		}	
		// A press locks the shovel and scans knollsD for the closest knoll within 60 units. The
		// strict less-than check keeps the earlier index when two distances tie.
		if(WbInputProvider.currentProvider.getFireButtonDown()){
			moveShovel = false;
			int nearestKnoll=-1;
			float curDist= maxSnapDistance;
			Vector3 pos, diff; 
			
			for(int i=0;i<knollsD.Count; i++){
				diff= crossline.transform.position-((GameObject)knollsD[i]).transform.position;
				
				if(diff.magnitude<=maxSnapDistance && diff.magnitude < curDist){
					curDist=diff.magnitude; 
					nearestKnoll=i;
				}
			}
			
			//just all knolls not started once have the possibility to be started ones again
			if(nearestKnoll>=0){
				snapToKnoll = true;
				pos = ((GameObject)knollsD[nearestKnoll]).transform.position;
				crossline.transform.position = pos;
				shovel.transform.position = new Vector3(pos.x, 15, pos.z-50);
				dustParticle.transform.position=new Vector3(pos.x, 15, pos.z);
			}
		}
        //if the shovel wasn't hitting the ground,this feature counts only if nunchuk is shaking
        if (WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 1.65f && WbInputProvider.currentProvider.getFireButton() && timeToDeposit == 0)
        {
            //Nunchuk is shaking, shovel can move but movement by analogstick is sopped
            hitShovel = true;
            moveShovel = false;
        }
		
        // A swing holds the shovel at 270° for more than 0.1 s and then returns it to 180°. A
        // further 0.1 s pause follows before hitShovel is cleared.
        if (pause)
        {
            timeToDepositShovel += Time.deltaTime;
            if(timeToDepositShovel > 0.1)
            {
                timeToDepositShovel=0;
                hitShovel = false;
                pause = false;
            }
        }
        else if(hitShovel)
        {			
			if(snapToKnoll){
				playSound(6);
				dustEmitter.emit = true;
			}else{
				playSound(7);
			}
			
			
            //rotate the shovel and hit ground
            shovel.transform.localEulerAngles = new Vector3(270, 0, 0);
            timeToDeposit += Time.deltaTime;
            if(timeToDeposit > 0.1)
            {
                timeToDeposit=0;
                shovel.transform.localEulerAngles = new Vector3(180, 0, 0);
                dustEmitter.emit = false;
                pause = true;
            }
        }
	}
	
	private void snapTheRabbit()
	{
		// While pinned, the rabbit keeps its own Y and follows the current knoll in X and Z.
		if(dontPlay)
        {
            selectedAnimal.transform.position = new Vector3(((GameObject)knollsD[currentKnoll]).transform.position.x, selectedAnimal.transform.position.y, ((GameObject)knollsD[currentKnoll]).transform.position.z);
        }
        // The rise-and-sink animation runs only while the rabbit's X is below -3050.
        if (selectedAnimal.transform.position.x < -3050)
        {
            playAnimationRabbit();
        }
        if(cursorOverBunny)
        {
            // While grabbed, the rabbit follows the pointer on the raycast plane, and its height
            // eases toward 100 through SmoothDamp.
            if (Physics.Raycast(WbCamMain.getInstance().camera.ScreenPointToRay(WbInputProvider.currentProvider.getControllerPointerPosition()), out hit, Mathf.Infinity, pathLayer2))
            {
                crossline.transform.localPosition = new Vector3(hit.point.x, 0, hit.point.z);
    
                //move bunny relative to siintenstaerkeberechnung
                selectedAnimal.transform.position = new Vector3(hit.point.x, Mathf.SmoothDamp(selectedAnimal.transform.position.y,100,ref dampVel, 0.1f), hit.point.z);
                
                cursor.showCursor(false);
            }
            // Being inside walkingRect ends the grab, so the rabbit drops on the next frame.
            if(selectedAnimal.transform.position.x > walkingRect.x && selectedAnimal.transform.position.x < walkingRect.x+walkingRect.width && selectedAnimal.transform.position.z > walkingRect.y && selectedAnimal.transform.position.z < walkingRect.y+walkingRect.height)
            {
                cursorOverBunny=false;
            }
        }
        else if(!cursorOverBunny && selectedAnimal.transform.position.x > walkingRect.x && selectedAnimal.transform.position.x < walkingRect.x+walkingRect.width && selectedAnimal.transform.position.z > walkingRect.y && selectedAnimal.transform.position.z < walkingRect.y+walkingRect.height)
        {
			dontPlay = false;			
            // A released rabbit falls at 280 units per second (4 × 70).
            selectedAnimal.transform.position -= new Vector3(0, 4 * Time.deltaTime * 70, 0);

            if(selectedAnimal.transform.position.y < 20)
            {
				selectedAnimal.animation.CrossFade("hubby2", 0.1f);  
            }
            
            if(selectedAnimal.transform.position.y < 6)
            {
                playSound(10);
                // The walk direction is fixed once, at landing. targetAngle uses the sign of the
                // XZ cross product to decide whether the unsigned angle is added to or subtracted
                // from the current yaw.
                distance = (targetVec-selectedAnimal.transform.position).normalized;

                if (this.determinant(selectedAnimal.transform.forward, distance) < 0f)
                {
                    targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
                }
                else
                {
                    targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
                }
                
                petStates = WbMgPetPlayStates.flat;
            }
        }
	}
	
	//
    //Mouse OVER CODE
    //*************************
    public void setCursorOverRabbit(bool over)
    {
        // Grabbing works only in the snap phase and while the game is not paused. The grab stops
        // the rise and sink sounds.
        if(over && petStates == WbMgPetPlayStates.snap && !gamePause)
        {
            cursor.setCursor(hoverTexture);

            if (WbInputProvider.currentProvider.getFireButtonDown())
            {
                stopSound(4);
                stopSound(5);
                playSound(9);
                cursorOverBunny = true;

                WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.StandartRumble);
            }
        }
        else
        {
            cursor.setCursor(normalTexture);
        }
    }
	
	
	//the rabbit hops from the pen to the target knoll, waits there and slips into it
	private void rabbitGoToTarget()
	{
		// Once the rabbit has sunk into the hole, it no longer moves.
		if(bunnyIsInHole)
		{
			return;
		}
		// The distance is measured in X and Z only, so height does not delay the stop.
		Vector3 toTarget = new Vector3(targetVec.x - selectedAnimal.transform.position.x, 0, targetVec.z - selectedAnimal.transform.position.z);
		if(toTarget.magnitude > distanceToStopAtHole)
		{
			if(!selectedAnimal.animation.IsPlaying("walk"))
			{
				selectedAnimal.animation.CrossFade("walk", 0.1f);
			}
			// The rabbit moves at 100 units per second along the direction fixed at landing, while
			// its yaw eases toward targetAngle.
			selectedAnimal.transform.position += new Vector3(distance.x, 0, distance.z).normalized * Time.deltaTime * 100;
			destAngleValue = Mathf.SmoothDampAngle(selectedAnimal.transform.eulerAngles.y, targetAngle, ref vel, 0.1f);
			selectedAnimal.transform.eulerAngles = new Vector3(0, destAngleValue, 0);
		}
		else if(timeToHopInKnoll < timeToWaitAtHole)
		{
			timeToHopInKnoll += Time.deltaTime;
			if(!selectedAnimal.animation.IsPlaying("idle"))
			{
				selectedAnimal.animation.CrossFade("idle", 0.1f);
			}
		}
		else
		{
			// The bounce clip and sound start once. The rabbit starts sinking after 0.5 s and is
			// counted as in the hole below y -70.
			if(!bounceSoundPlayed)
			{
				selectedAnimal.animation.CrossFade("bounce", 0.1f);
				playSound(8);
				bounceSoundPlayed = true;
			}
			hopTime += Time.deltaTime;
			if(hopTime > 0.5f)
			{
				selectedAnimal.transform.position -= new Vector3(0, 3 * Time.deltaTime * 30, 0);
			}
			if(selectedAnimal.transform.position.y < -70)
			{
				hopTime = 0;
				bunnyIsInHole = true;
			}
		}
	}
	
	/// <summary>
	/// Gives the Y component of the cross product of the two vectors in the XZ plane. For forward
	/// (0,0,1) and direction (1,0,0) it returns -1, so the caller adds the 90° angle to the yaw.
	/// </summary>
	private float determinant(Vector3 vec1, Vector3 vec2)
	{
			return ((vec1.x*vec2.z) - (vec2.x*vec1.z));
	}
	
	
	/// <summary>
	/// Within a round the state only moves forward, from snap to flat to end.
	/// </summary>
	private enum WbMgPetPlayStates
    {
        snap,
		flat,
		end
    }
	//end
}
