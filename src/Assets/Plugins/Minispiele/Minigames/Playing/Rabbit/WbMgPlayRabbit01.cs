/*
 * Runs a lane-based running minigame in which the pet stays in place while hedges, one pickup and
 * a finish line scroll toward the camera along +z. sceneSetup builds nine reusable hedge instances
 * (keys 0–8 in objects), two feet colliders and four lane x positions. gameLogicReset, via
 * gameLogicInitializing, parks every object 3000 units ahead, marks the hedges inactive and enters
 * Countdown. Each frame gameLogicRunning turns energy and acceleration into animSpeed, spawns
 * barriers and pickups by distance walked, scrolls active objects and dispatches on state. While
 * on the track the pickup sits in objects under key 100, and inactiveObjects holds the keys free
 * for reuse. The run ends once mileage passes distanceToRun, and a time bonus is added.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class WbMgPlayRabbit01 : WbMgPetMaster {

    /// <summary>
    /// Countdown waits for the gui countdown; Normal reads shake and stick input; MoveRight and
    /// MoveLeft ease toward the new lane and then return to Normal; Stop follows a head-on hedge
    /// hit.
    /// </summary>
    enum States
    {
        Countdown = 0,
        MoveRight,
        MoveLeft,
        Normal,
        Stop

    }

    private float playTime = 0.0f;
    private string playStringTime;
    private bool isTimeOn = false;
    /// <summary>
    /// distanceToWalk and distanceToWalkPickup are random thresholds; the walked counters grow by
    /// the per-frame run distance and are reset when makeBarrier or makePickup fires.
    /// </summary>
    private float distanceToWalk = 0.0f;
    private float walkedDistance = 0.0f;
    private float distanceToWalkPickup = 0.0f;
    private float walkedDistancePickup = 0.0f;
    private States state;
    /// <summary>
    /// [lane,0] is the lane's world x and [lane,1] is an occupied flag used only inside one
    /// makeBarrier wave. Lane x falls as the index rises (37285 down to 37037), and moving "right"
    /// increments currLane.
    /// </summary>
    private int[,] lanes = new int[4,2];
    private int currLane;
    private bool isRunning = true;
    private float animSpeed = 1.2f;
    /// <summary>
    /// Kept within 0..100; it drains while shaking, refills otherwise, and raises animSpeed by up
    /// to half of acceleration.
    /// </summary>
    private float energy = 100.0f;
    private float velEnergy = 0.0f;
    private float velLeft = 0.0f;
    private float velRight = 0.0f;
    /// <summary>
    /// Keys 0–8 are hedges; key 100 is the current pickup while it is on the track.
    /// </summary>
    private Dictionary<int, GameObject> objects;
    /// <summary>
    /// Hedge keys that are parked and available for makeBarrier to place.
    /// </summary>
    private List<int> inactiveObjects;
    /// <summary>
    /// Key of the hedge hit in front, used in Stop to place the leaf emitter.
    /// </summary>
    private int collidedHedge = -1;
    private float acceleration = 1.0f;
    private GameObject groundplane;
    private GameObject hedge;
    private int distanceToRun = 40000;
    private float texOffset = 0;
    public GameObject curPickup;
    public GameObject pickupCarrot;
    public GameObject pickupApple;
    public GameObject pickupPear;
    /// <summary>
    /// Set inside the foreach over objects so that key 100 is removed after the loop, because
    /// changing a Dictionary while enumerating it throws.
    /// </summary>
    private bool removePickup = false;
    public float mileage = 0.0f;
    private float accIncrease = 3.0f;
    private float maxAcceleration = 2.5f;
    private float accDecrease = 0.6f;
    private float decreaseEnergy = 250.0f;
    private float increaseEnergy = 30.0f;
    private float minSpeed = 1.2f;
    private bool isCountdownStarted = false;
    public GameObject hedge1;
    public GameObject hedge2;
    public GameObject hedge3;
    public GameObject hedge4;
    public GameObject rab_area;
    public GameObject leaf_emitter_obj;
    public GameObject finish;
    public GameObject feetCollider;
    public GameObject groundCollider;
    public GameObject itemParticle;
    Boolean stateInitialized = false;
    ParticleEmitter leafEmitter;
    /// <summary>
    /// Last stick direction (0 none, 1 right, 2 left), so one push changes only one lane until the
    /// stick returns to centre.
    /// </summary>
    int lastNunMovement = 0;
    /// <summary>
    /// Freezes scrolling and distance counting after a front hit until the Normal state clears it.
    /// </summary>
    Boolean stopped = false;
    WbMgStatusBarLogic statusBarSpeed;
    /// <summary>
    /// Both the nunchuk and the controller acceleration magnitude must exceed this value to count
    /// as a shake.
    /// </summary>
    public float minAccValue = 2.0f;

    /// <summary>
    /// Set once the run is within 3050 units of the end; it blocks new barriers and pickups and
    /// makes the finish line scroll.
    /// </summary>
    Boolean finishMoving = false;
    
    /*
     * Scene Setup.
     */
    protected override void sceneSetup() {
        base.sceneSetup();

        // The pet's BoxCollider is removed for the game; sceneRestore adds a new one with fixed
        // size and center.
        Destroy(selectedAnimal.GetComponent("BoxCollider"));
        
        cursor.showCursor( false );

        // Looping wrap modes are needed because the walk and idle clips are only cross-faded,
        // never replayed on completion.
        selectedAnimal.animation["walk"].wrapMode = WrapMode.Loop;
        selectedAnimal.animation["idle"].wrapMode = WrapMode.Loop;

        // An invisible ground collider under the track for the feet colliders; their "front" and
        // "back" tags match the locations groundColliderSound accepts.
        groundCollider.transform.localPosition = new Vector3(37171.0f, 26.5f, -100540.0f);
        groundCollider.transform.localScale = new Vector3(437.0f, 1.0f, 274.0f);
        groundCollider.name = "Mg_PlayRabbit01_GroundCollider";
        groundCollider.renderer.enabled = false;

        finish.name = "Mg_PlayRabbit01_FinishLine";

        itemParticle.name = "Mg_PlayRabbit01_ItemParticle";

        // Setup colliders for feet
        mgPrefabComponent.Add("FeetColliderFront", (GameObject)Instantiate(feetCollider));
        // Parenting to the left hand bone makes the collider follow the walk animation, so each
        // paw strike can trigger a step sound.
        mgPrefabComponent["FeetColliderFront"].transform.parent = GameObject.Find("Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2/Bip_rabbit_Neck/Bip_rabbit_L_Clavicle/Bip_rabbit_L_UpperArm/Bip_rabbit_L_ForeTwist/Bip_rabbit_L_Hand").transform; // lefthand
        mgPrefabComponent["FeetColliderFront"].transform.localPosition = new Vector3(-0.02f, -0.007f, 0.038f);
        mgPrefabComponent["FeetColliderFront"].transform.localScale = new Vector3(0.18f, 0.06f, 0.08f);
        mgPrefabComponent["FeetColliderFront"].name = "Mg_PlayRabbit01_FeetColliderFront";
        ((WbMgRabbitFeetCollider)mgPrefabComponent["FeetColliderFront"].GetComponent("WbMgRabbitFeetCollider")).SetParentObject(this, "front");

        mgPrefabComponent.Add("FeetColliderBack", (GameObject)Instantiate(feetCollider));
        // The same prefab goes on the left toe bone for the back step sound.
        mgPrefabComponent["FeetColliderBack"].transform.parent = GameObject.Find("Mg_Pet/Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_L_Thigh/Bip_rabbit_L_Calf/Bip_rabbit_L_Foot/Bip_rabbit_L_Toe0/Bip_rabbit_L_Toe0Nub").transform; // left foot
        mgPrefabComponent["FeetColliderBack"].transform.localPosition = new Vector3(0.076f, 0.001f, -0.067f);
        mgPrefabComponent["FeetColliderBack"].transform.localScale = new Vector3(0.18f, 0.06f, 0.08f);
        mgPrefabComponent["FeetColliderBack"].name = "Mg_PlayRabbit01_FeetColliderBack";
        ((WbMgRabbitFeetCollider)mgPrefabComponent["FeetColliderBack"].GetComponent("WbMgRabbitFeetCollider")).SetParentObject(this, "back");
        

        /*
         * Set up background
         */
        objects = new Dictionary<int, GameObject>();

        // Add first hedge (left)
        objects.Add(0, (GameObject)Instantiate(hedge1));
        // Two copies each of the first three hedge prefabs and three of hedge4 make nine
        // obstacles; makeBarrier reuses them instead of creating new ones.
        objects[0].name = "Mg_PlayRabbit01_Hedge0";

        // Add second hedge (right)
        objects.Add(1, (GameObject)Instantiate(hedge1));
        objects[1].name = "Mg_PlayRabbit01_Hedge1";

        // Add third hedge (middle)
        objects.Add(2, (GameObject)Instantiate(hedge2));
        objects[2].name = "Mg_PlayRabbit01_Hedge2";
        objects.Add(3, (GameObject)Instantiate(hedge2));
        objects[3].name = "Mg_PlayRabbit01_Hedge3";

        // Add fouth hedge (left - long)
        objects.Add(4, (GameObject)Instantiate(hedge3));
        objects[4].name = "Mg_PlayRabbit01_Hedge4";
        objects.Add(5, (GameObject)Instantiate(hedge3));
        objects[5].name = "Mg_PlayRabbit01_Hedge5";

        // Add fiveth hedge (right - long)
        objects.Add(6, (GameObject)Instantiate(hedge4));
        objects[6].name = "Mg_PlayRabbit01_Hedge6";
        objects.Add(7, (GameObject)Instantiate(hedge4));
        objects[7].name = "Mg_PlayRabbit01_Hedge7";
        objects.Add(8, (GameObject)Instantiate(hedge4));
        objects[8].name = "Mg_PlayRabbit01_Hedge8";

        rab_area.name = "Mg_PlayRabbit01_Background";

        // These paths depend on rab_area having been renamed just above, so that rename has to
        // come first.
        groundplane = GameObject.Find("Mg_PlayRabbit01_Background/rab_game_run_groundplane");
        hedge = GameObject.Find("Mg_PlayRabbit01_Background/hedge1");

        /*
         * Set up pickups
         */
        pickupCarrot.name = "Mg_PlayRabbit01_Pickup_Carrot";
        // Gives the pickup distance check in gameLogicRunning an object before makePickup has run.
        curPickup = pickupCarrot;

        pickupApple.name = "Mg_PlayRabbit01_Pickup_Apple";

        pickupPear.name = "Mg_PlayRabbit01_Pickup_Pear";

        /*
         * Leaf emitter when run against hedge
         */
        leaf_emitter_obj.name = "Mg_PlayRabbit01_LeafEmitter";
        leafEmitter = (ParticleEmitter)leaf_emitter_obj.GetComponent("ParticleEmitter");

        /*
         * All objects start inactive
         */
        inactiveObjects = new List<int>();

        // All hedges start inactive; the pickup is not in objects until makePickup adds it.
        foreach (KeyValuePair<int, GameObject> kvp in objects)
        {
            inactiveObjects.Add(kvp.Key);
        }

        // Smooths the speed bar so it eases toward the current speed percent.
        statusBarSpeed = new WbMgStatusBarLogic();

        // Lane x positions with their occupied flags cleared.
        lanes[0, 0] = 37285;
        lanes[0, 1] = 0;

        lanes[1, 0] = 37197;
        lanes[1, 1] = 0;

        lanes[2, 0] = 37118;
        lanes[2, 1] = 0;

        lanes[3, 0] = 37037;
        lanes[3, 1] = 0;
    }

    /*
     * Logic initializing
     */
    protected override void gameLogicInitializing() {
        walkedDistance = 0;
        distanceToWalk = 0;
        // The int overload excludes its upper bound, so the first pickup comes after 5 to 9 units.
        distanceToWalkPickup = UnityEngine.Random.Range(5, 10);

        playStringTime = WbMgMaster.ConvertTimeToString( (int)(playTime * 60.0f) );
        gui.setTime(playStringTime);
        lastNunMovement = 0;
        // The run starts in lane 2 (x 37118).
        currLane = 2;
        selectedAnimal.transform.position = new Vector3(lanes[currLane, 0], selectedAnimal.transform.position.y, selectedAnimal.transform.position.z);
        energy = 100.0f;
        ((WbMgPlayRabbit01Gui)gui).setStatusHorizontal(energy);
        stopped = false;
        finishMoving = false;
    }

    /*
     * Logic reset
     */
    protected override void gameLogicReset()
    {
        this.gameLogicInitializing();
        
        gui.resetGuiFading();

        isRunning = false;
        playTime = 0.0f;
        cursor.showCursor(false);

        // Start game.
        isRunning = true;
        isTimeOn = false;
        mgPoints = 0.0f;

        velEnergy = 0;
        velLeft = 0;
        velRight = 0;
        animSpeed = 1.0f;
        texOffset = 0;
        gui.setPoints( (int)mgPoints );
        collidedHedge = -1;
        mileage = 0.0f;
        acceleration = 1.0f;
        removePickup = false;

        selectedAnimal.transform.localPosition = destGamePosition;
        selectedAnimal.transform.eulerAngles = destGameRotation;

        sceneCam.transform.localPosition = camPosition;
        sceneCam.transform.localEulerAngles = camRotation;

        // Rebuilds the inactive list so that every object in objects is free again.
        inactiveObjects.Clear();

        // The finish line waits 3013 units ahead, just beyond the 3000-unit spawn distance.
        finish.transform.position = new Vector3(finish.transform.position.x, finish.transform.position.y, selectedAnimal.transform.position.z - 3013);
        
        statusBarSpeed.reset();

        isCountdownStarted = false;


        foreach (KeyValuePair<int, GameObject> kvp in objects)
        {
            inactiveObjects.Add(kvp.Key);
            // Every object is parked 3000 units ahead at lane 1's x, outside the active set.
            kvp.Value.transform.position = new Vector3(lanes[1, 0], 0, selectedAnimal.transform.position.z - 3000);
        }

        gui.resetCountdown();

        // Nothing moves until gameLogicRunning sees the gui countdown finish.
        state = States.Countdown;
    }

    /*
     * The actual running logic of this minigame.
     */
    protected override bool gameLogicRunning()
    {
        // Starts the gui countdown once after each reset; stateInitialized then guards the switch
        // to Normal.
        if (!isCountdownStarted)
        {
            isCountdownStarted = true;
            gui.countdownStart();
            stateInitialized = false;
        }

        if (gui.isGameRunning() && !stateInitialized)
        {
            gui.resetCountdown();
            state = States.Normal;
            stateInitialized = true;
        }

        // Returning true keeps the game alive while the countdown runs, with no movement.
        if (state == States.Countdown)
            return true;


        /*
         * Damp status bar speed down up up slightly.
         */
        statusBarSpeed.setDestProcent((animSpeed - minSpeed) * 100 / (3.25f - minSpeed));
        statusBarSpeed.Damping();

        /* 
         * Show player points and set status bar.
         */
        ((WbMgPlayRabbit01Gui)gui).setStatusHorizontal(energy);
        ((WbMgPlayRabbit01Gui)gui).setStatusSpeed(statusBarSpeed.getProcent());


        if (!isTimeOn)
        {
            isTimeOn = true;
        }

        // animSpeed = acceleration * (1 + 0.5*energy/100) - 0.5. With acceleration 1 and energy
        // 100 this is 1.0, raised to minSpeed 1.2; with 2.5 and energy 0 it is 2.0.
        animSpeed = acceleration + Mathf.Lerp(0.0f, acceleration * 0.5f, energy / 100.0f) - 0.5f;

        if (animSpeed < minSpeed)
            animSpeed = minSpeed;

        if ((walkedDistance >= distanceToWalk) && !finishMoving)
        {
            makeBarrier();
        }


        if ((walkedDistancePickup >= distanceToWalkPickup) && !finishMoving)
        {
            makePickup();
        }

        // Collecting within 50 units gives 200 points, drops key 100 so makePickup can spawn
        // again, parks the pickup at x 0, z 0 and refills energy.
        if (Vector3.Distance(curPickup.transform.position, selectedAnimal.transform.position) < 50)
        {
            gui.addArcardePoint(200, new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(curPickup.transform.position).x, Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(curPickup.transform.position).y));
            mgPoints += 200;
            objects.Remove(100);

            itemParticle.transform.position = curPickup.transform.position;
            itemParticle.particleEmitter.Emit();

            curPickup.transform.position = new Vector3(0, curPickup.transform.position.y, 0);
            playSound(6);
            energy = 100.0f;
        }

        // A hedge straight ahead switches to Stop and freezes scrolling from this frame on.
        if (checkFrontHedge())
        {
            playSound(5);
            state = States.Stop;
            stopped = true;
        }

        if (!stopped)
        {
            moveBackground();
            // The run distance per frame is animSpeed² * deltaTime * 130; at animSpeed 2 and 0.02
            // s this is 10.4 units. The same amount moves objects, so the spawn counters match the
            // on-screen spacing.
            mileage += animSpeed * Time.deltaTime * 130 * animSpeed;
            walkedDistance += animSpeed * Time.deltaTime * 130 * animSpeed;
            walkedDistancePickup += animSpeed * Time.deltaTime * 130 * animSpeed;

            foreach (KeyValuePair<int, GameObject> kvp in objects)
            {
                if (!inactiveObjects.Contains(kvp.Key))
                {
                    kvp.Value.transform.position += new Vector3(0, 0, animSpeed * Time.deltaTime * 130 * animSpeed);
                    Vector3 curPos = kvp.Value.transform.position;

                    // Once 20 units past the camera, an object is parked 3000 units ahead. Hedges
                    // go back to the inactive list, and the pickup is flagged for removal after
                    // the loop.
                    if (curPos.z > sceneCam.transform.position.z + 20)
                    {
                        kvp.Value.transform.position = new Vector3(lanes[0, 0], 9, selectedAnimal.transform.position.z - 3000);
                        if (kvp.Key != 100)
                            inactiveObjects.Add(kvp.Key);
                        else
                            removePickup = true;
                    }
                }
            }
        }

        if (finishMoving && !stopped)
        {
            // The finish line scrolls at the same rate as the hedges once it has been placed.
            finish.transform.Translate(0, 0, animSpeed * Time.deltaTime * 130 * animSpeed);
        }
        
        if (removePickup)
        {
            objects.Remove(100);
            removePickup = false;
        }

        switch (state)
        {
            case States.Normal:

                // Only in Normal does shaking change speed and the stick change lanes.
                makeAcceleration();

                if (!selectedAnimal.animation.IsPlaying("walk"))
                    selectedAnimal.animation.CrossFade("walk", 0.2f);

                // stopped is cleared only here, so scrolling resumes after a Stop only once the
                // state gets back to Normal, for example by a lane change out of the blocked lane.
                if (stopped)
                    stopped = false;

                selectedAnimal.animation["walk"].speed = animSpeed;

                makeMovement();

                break;


            case States.MoveRight:

                moveRight();

                // While changing lanes, energy refills only when the pet is at minimum speed.
                if (animSpeed == minSpeed)
                    idleIncreaseEnergy();
                break;


            case States.MoveLeft:

                moveLeft();

                if (animSpeed == minSpeed)
                    idleIncreaseEnergy();
                break;


            case States.Stop:

                // The leaf emitter is shut off once the speed is at its minimum.
                if (animSpeed == minSpeed)
                {
                    if (leafEmitter.emit)
                        leafEmitter.emit = false;
                }

                if (!selectedAnimal.animation.IsPlaying("idle"))
                {
                    // Leaves and a strong rumble happen only when the hit came faster than
                    // animSpeed 1.6, on the frame before the idle cross-fade starts.
                    if (animSpeed > 1.6f)
                    {
                        // The leaves are placed at the hit hedge, offset 50 units toward the
                        // camera.
                        leaf_emitter_obj.transform.localPosition = objects[collidedHedge].transform.localPosition;
                        leaf_emitter_obj.transform.localPosition += new Vector3(0, 0, 50);
                        leafEmitter.emit = true;

                        WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.StrongRumble);
                    }

                    selectedAnimal.animation.CrossFade("idle", 0.2f);
                }

                // Speed and acceleration drop to their minimum so the run restarts slowly;
                // makeMovement still lets the player steer into a free lane.
                animSpeed = minSpeed;
                acceleration = 1;
                idleIncreaseEnergy();
                makeMovement();

                break;
        }

        playTime += Time.deltaTime;
        playStringTime = WbMgMaster.ConvertTimeToString( (int)(playTime * 60.0f) );
        gui.setTime(playStringTime);

    	/*
	     * Stop gameplay when the whole distance has been run.
		 */
        if (mileage > distanceToRun)
        {
            mgPoints += (int)(184000.0f / playTime);
            selectedAnimal.animation.CrossFade("idle", 0.2f);
            isRunning = false;
            isTimeOn = false;
            
            WbMessageConsole.printMessage("MG-Spielen verloren.", WbMessageType.Info);
        }
        else if (mileage > distanceToRun - 3050 && !finishMoving)
        {
            finishMoving = true;
            finish.transform.localPosition = new Vector3(finish.transform.localPosition.x, finish.transform.localPosition.y, selectedAnimal.transform.position.z - (distanceToRun - mileage) + 37);
        }


        gui.setPoints((int)mgPoints);
        // Returning false tells the base class the run is over.
        return isRunning;
    }

    /// <summary>
    /// Lane changes are edge-triggered: lastNunMovement is set before checkSideHedge, which reads
    /// it to choose the target lane, so that order must stay. An edge lane or a hedge beside the
    /// pet blocks the move, and the stick has to return to centre before the same direction counts
    /// again.
    /// </summary>
    private void makeMovement()
    {
        if (getMovement() == 1 && lastNunMovement != 1)
        {
            lastNunMovement = 1;

            if (currLane < 3 && !checkSideHedge())
            {
                currLane++;
                state = States.MoveRight;
                leafEmitter.emit = false;
            }
        }
        else if (getMovement() == 2 && lastNunMovement != 2)
        {
            lastNunMovement = 2;

            if (currLane > 0 && !checkSideHedge())
            {
                currLane--;
                state = States.MoveLeft;
                leafEmitter.emit = false;
            }
        }
        else if (getMovement() == 0 && lastNunMovement != 0)
        {
            lastNunMovement = 0;
        }
    }

    /// <summary>
    /// Returns 1 for stick x at 0.7 or more, 2 for -0.7 or less, and otherwise 0.
    /// </summary>
    private int getMovement()
    {
        if (WbInputProvider.currentProvider.getControllerAnalogStickPosition().x >= 0.7f)
            return 1;

        else if (WbInputProvider.currentProvider.getControllerAnalogStickPosition().x <= -0.7f)
            return 2;

        return 0;
    }

    /// <summary>
    /// With a shake and energy above 5, acceleration rises 3 per second up to 2.5 (from 1 this
    /// takes 0.5 s), and energy is smoothed down toward energy minus 250*deltaTime. Without a
    /// shake, acceleration decays 0.6 per second toward 1, and energy is smoothed up toward energy
    /// plus 30*deltaTime. A smoothed value outside 0..100 is dropped, and its velocity is zeroed.
    /// </summary>
    private void makeAcceleration()
    {
        if (WbInputProvider.currentProvider.getNunchukAcceleration().magnitude > minAccValue)
        {
            if (WbInputProvider.currentProvider.getControllerAcclearation().magnitude > minAccValue)
            {
                if (energy > 5)
                {
                    acceleration += accIncrease * Time.deltaTime;
                    if (acceleration > maxAcceleration)
                        acceleration = maxAcceleration;
                }

                float tmp = Mathf.SmoothDamp(energy, energy - (decreaseEnergy * Time.deltaTime), ref velEnergy, 0.2f);

                if (tmp >= 0 && tmp <= 100)
                    energy = tmp;
                else
                    velEnergy = 0;

                // The early return skips the slow-down and refill branch while shaking.
                return;

            }
        }

        /*
         * If no acceleration is active, slow down
         */

        if (animSpeed > minSpeed)
        {
            acceleration -= accDecrease * Time.deltaTime;
            if (acceleration < 1)
                acceleration = 1;
        }

        float tmpEnergy = Mathf.SmoothDamp(energy, energy + (increaseEnergy * Time.deltaTime), ref velEnergy, 0.2f);

        if (tmpEnergy >= 0 && tmpEnergy <= 100)
            energy = tmpEnergy;
        else
            velEnergy = 0;
    }

    /// <summary>
    /// The pet's x is eased toward the target lane with a smoothing time of 0.1/animSpeed, so
    /// faster running changes lanes faster, and the camera follows. Within 1 unit of the lane x the
    /// state goes back to Normal. Coming out of idle, the walk clip starts at speed 0.7.
    /// </summary>
    private void moveRight()
    {
        if (selectedAnimal.animation.IsPlaying("idle"))
        {
            selectedAnimal.animation.CrossFade("walk", 0.2f);
            selectedAnimal.animation["walk"].speed = 0.7f;
        }

        selectedAnimal.transform.position = new Vector3( Mathf.SmoothDamp(selectedAnimal.transform.position.x, lanes[currLane, 0], ref velRight, 0.1f / animSpeed), selectedAnimal.transform.position.y, selectedAnimal.transform.position.z );
        sceneCam.transform.position = new Vector3(Mathf.SmoothDamp(selectedAnimal.transform.position.x, lanes[currLane, 0], ref velRight, 0.1f / animSpeed), sceneCam.transform.position.y, sceneCam.transform.position.z);

        if (Mathf.Abs(selectedAnimal.transform.position.x - lanes[currLane, 0]) < 1)
        {
            state = States.Normal;
        }
    }


    /// <summary>
    /// This mirrors moveRight, with its own velocity velLeft.
    /// </summary>
    private void moveLeft()
    {
        if (selectedAnimal.animation.IsPlaying("idle"))
        {
            selectedAnimal.animation.CrossFade("walk", 0.2f);
            selectedAnimal.animation["walk"].speed = 0.7f;
        }

        selectedAnimal.transform.position = new Vector3(Mathf.SmoothDamp(selectedAnimal.transform.position.x, lanes[currLane, 0], ref velLeft, 0.1f / animSpeed), selectedAnimal.transform.position.y, selectedAnimal.transform.position.z);
        sceneCam.transform.position = new Vector3(Mathf.SmoothDamp(selectedAnimal.transform.position.x, lanes[currLane, 0], ref velLeft, 0.1f / animSpeed), sceneCam.transform.position.y, sceneCam.transform.position.z);

        if (Mathf.Abs(selectedAnimal.transform.position.x - lanes[currLane, 0]) < 1)
        {
            state = States.Normal;
        }
    }
    /// <summary>
    /// Places 1 or 2 hedges (the int Range excludes 3) in distinct random lanes, using the [lane,1]
    /// flags, 3000 units ahead at y 64. A random inactive hedge is taken each time; if none is
    /// left, the lane is flagged but nothing is placed. A pickup in the same lane within 100 z is
    /// pushed 200 along its own z. The flags are then cleared, and the next wave comes after 300 to
    /// 1000 units.
    /// </summary>
    private void makeBarrier()
    {
        int moveObjCount = UnityEngine.Random.Range(1, 3);
        for (int y = 0; y < moveObjCount; ++y)
        {
            int randLane = UnityEngine.Random.Range(0, 4);
            while (lanes[randLane, 1] != 0)
                randLane = UnityEngine.Random.Range(0, 4);

            lanes[randLane, 1] = 1;

            if (inactiveObjects.Count != 0)
            {
                int rndGameObjectNo = UnityEngine.Random.Range(0, inactiveObjects.Count);

                objects[inactiveObjects[rndGameObjectNo]].transform.position = new Vector3(lanes[randLane, 0], 64, selectedAnimal.transform.position.z - 3000);
                objects[inactiveObjects[rndGameObjectNo]].transform.localEulerAngles = new Vector3(0, 0, 0);

                if (Mathf.Abs(curPickup.transform.position.z - objects[inactiveObjects[rndGameObjectNo]].transform.position.z) < 100)
                {
                    if (lanes[randLane, 0] == curPickup.transform.position.x)
                    {
                        curPickup.transform.Translate(0, 0, 200);
                    }
                }

                inactiveObjects.RemoveAt(rndGameObjectNo);
            }
        }

        lanes[0, 1] = 0;
        lanes[1, 1] = 0;
        lanes[2, 1] = 0;
        lanes[3, 1] = 0;

        walkedDistance = 0;
        distanceToWalk = UnityEngine.Random.Range(300f, 1000f);
    }

    /// <summary>
    /// The check applies only in Normal. A hit is an active hedge (key 100 is skipped) whose x
    /// equals the current lane's x and whose z lies between 10 behind and 100 ahead of the pet. It
    /// records that hedge's key for the leaf effect.
    /// </summary>
    private Boolean checkFrontHedge()
    {
        if (state != States.Stop)
        {
            foreach (KeyValuePair<int, GameObject> kvp in objects)
            {
                if (!inactiveObjects.Contains(kvp.Key))
                {
                    if (lanes[currLane, 0] == kvp.Value.transform.position.x && selectedAnimal.transform.position.z - kvp.Value.transform.position.z < 100
                        && selectedAnimal.transform.position.z - kvp.Value.transform.position.z > -10 && kvp.Key != 100 && state == States.Normal)
                    {
                        collidedHedge = kvp.Key;
                        return true;
                    }
                }
            }

        }

        return false;
    }

    /// <summary>
    /// The target lane is the neighbour in the direction of lastNunMovement, or lane 0 if there is
    /// none. A hedge there blocks the move if it is up to 120*animSpeed ahead or up to 80 behind,
    /// so the window widens with speed: at animSpeed 2 it reaches 240 ahead.
    /// </summary>
    private Boolean checkSideHedge()
    {
        foreach (KeyValuePair<int, GameObject> kvp in objects)
        {
            if (!inactiveObjects.Contains(kvp.Key) && kvp.Key != 100 && kvp.Key != 1000 && state != States.Stop)
            {
                int currTmpLane = 0;

                if (lastNunMovement == 2 && currLane > 0)
                    currTmpLane = currLane - 1;

                else if (lastNunMovement == 1 && currLane < 3)
                    currTmpLane = currLane + 1;


                if (kvp.Value.transform.position.x == lanes[currTmpLane, 0] && selectedAnimal.transform.position.z - kvp.Value.transform.position.z < 120 * animSpeed
                    && selectedAnimal.transform.position.z - kvp.Value.transform.position.z > -80 )
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Runs only when no pickup is on the track. It picks carrot, apple or pear with its own height
    /// and places it in a random lane 3000 units ahead. If an active hedge in the player's current
    /// lane lies within 100 z of it, the pickup is shifted -200 along its own z. The timer is reset
    /// either way, with the next try after 700 to 1499 units.
    /// </summary>
    private void makePickup()
    {
        if (!objects.ContainsKey(100))
        {
            int rand = UnityEngine.Random.Range(0, 3);
            int height = 0;

            switch (rand)
            {
                case 0:
                    curPickup = pickupCarrot;
                    height = 32;
                    break;
                case 1:
                    curPickup = pickupApple;
                    height = 37;
                    break;
                case 2:
                    curPickup = pickupPear;
                    height = 48;
                    break;
            }

            objects.Add(100, curPickup);

            curPickup.transform.position = new Vector3(lanes[UnityEngine.Random.Range(0, 4), 0], height, selectedAnimal.transform.position.z - 3000);



            foreach (KeyValuePair<int, GameObject> kvp in objects)
            {
                if (!inactiveObjects.Contains(kvp.Key) && kvp.Key != 100 && kvp.Key != 1000)
                {
                    if (lanes[currLane, 0] == kvp.Value.transform.position.x && 
                        Mathf.Abs(curPickup.transform.position.z - kvp.Value.transform.position.z) < 100)
                    {
                        curPickup.transform.Translate(0, 0, -200);
                    }
                }
            }
        }
        walkedDistancePickup = 0;
        distanceToWalkPickup = UnityEngine.Random.Range(700, 1500);
    }

    /// <summary>
    /// Texture offsets advance with animSpeed² like the objects do; % 1 keeps them in 0..1, and the
    /// hedge scrolls faster than the ground (5.5 against 2.6).
    /// </summary>
    private void moveBackground()
    {
        texOffset += animSpeed * Time.deltaTime * 0.1f * animSpeed;
        groundplane.renderer.material.SetTextureOffset("_MainTex", new Vector2((texOffset * 2.6f) % 1, 0));
        hedge.renderer.material.SetTextureOffset("_MainTex", new Vector2((texOffset * 5.5f) % 1, 0));
    }

    /// <summary>
    /// Stopping before playing restarts step sound 3 (front) or 4 (back) on each contact; steps are
    /// silent once the run has ended.
    /// </summary>
    public void groundColliderSound(string location)
    {
        if (location == "front" && isRunning) {
            stopSound(3);
            playSound(3);
        } else if (location == "back" && isRunning) {
            stopSound(4);
            playSound(4);
        }
    }

    /// <summary>
    /// Unlike makeAcceleration, this clamps energy at 100 rather than dropping the new value.
    /// </summary>
    private void idleIncreaseEnergy()
    {
        energy = Mathf.SmoothDamp(energy, energy + (increaseEnergy * Time.deltaTime), ref velEnergy, 0.2f);
        if (energy > 100)
            energy = 100;
    }

    /// <summary>
    /// Stops the pet's animations and shows the cursor while paused.
    /// </summary>
    protected override void gameLogicPaused() {
        /*
         * Stop animations.
         */
        selectedAnimal.animation.Stop();
        cursor.showCursor(true);
    }


    protected override void gameLogicContinue()
    {
        // The cursor is hidden again when play resumes.
        cursor.showCursor(false);
    }

    /*
     * Scene restore
     */
    protected override void sceneRestore() {
        WbMessageConsole.printMessage( "MiniGame sceneRestore()", WbMessageType.Info );

        // Destroys the feet colliders created in sceneSetup, then every object still in objects,
        // including the pickup if it is under key 100 at that moment.
        foreach (KeyValuePair<string, GameObject> kvp in mgPrefabComponent)
        {
            WbMessageConsole.printMessage("GameObject ( " + kvp.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            Destroy(kvp.Value);
        }

        foreach (KeyValuePair<int, GameObject> kvp in objects)
        {
            Destroy(kvp.Value);
        }

        inactiveObjects.Clear();

        mgPrefabComponent.Clear();

        // Puts back a BoxCollider of fixed size in place of the one removed in sceneSetup.
        selectedAnimal.AddComponent("BoxCollider");
        BoxCollider col = (BoxCollider)selectedAnimal.GetComponent("BoxCollider");
        col.size = new Vector3(35, 50, 50);
        col.center = new Vector3(0, 25.0f, -5.0f);

        groundplane.renderer.material.SetTexture("_MainTex", null);
        groundplane = null;
        hedge.renderer.material.SetTexture("_MainTex", null);
        hedge = null;
        
        // The base restore runs last, after this game's objects are gone.
        base.sceneRestore();
    }
}
