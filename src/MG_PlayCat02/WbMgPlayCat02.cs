/*
 * Runs a Unity mini game in which the player dangles wool on a chain of joints from the pointer
 * and shakes the nunchuk to build the cat's attention, so that it jumps up four stages of a
 * climbing tree. sceneSetup finds the stage objects, joints and the cat head bone and raises
 * gravity. gameLogicReset puts everything back and enters the countdown. gameLogicRunning then
 * drives a per-frame state machine whose States value selects getWool, normal, moveCat, rotateCam
 * or win, while catState tracks the pet's pose and currStage indexes the stage arrays from 1. The
 * round ends on timeout, when the third wool is lost, or after the fourth jump and the closing
 * camera turn, and sceneRestore undoes the scene changes, gravity included.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Klasse für das MiniSpiel
/// </summary>
public class WbMgPlayCat02 : WbMgPetMaster
{
    #region enums
    /// <summary>
    /// Pose of the pet. Sit holds after reset or a camera turn, Idle once attention reaches 50, and
    /// Jump from the moment attention reaches 100.
    /// </summary>
    private enum CatStates
    {
        Idle,
        Sit,
        Jump,
        Reach
    }
    /// <summary>
    /// Phase of the round that gameLogicRunning switches on. RotateCam is given the value 3, so no
    /// member has the value 2 and the later members count on from 3.
    /// </summary>
    private enum States
    {
        Countdown,
        MoveCat,
        RotateCam = 3,
        Normal,
        NoWool,
        Win
    }
    #endregion

    #region variables
    /// <summary>
    /// Height of the jump arc above catY, recomputed each frame in moveCat.
    /// </summary>
    private float jumpY;
    /// <summary>
    /// Phase of that arc. It grows by 5.2 per second and the jump ends when it reaches 2.4.
    /// </summary>
    private float sinY;
    /// <summary>
    /// Horizontal distance from the cat to the next stage point, taken when the jump starts.
    /// moveCat moves twice this per second.
    /// </summary>
    private float deltaX;
    private float deltaZ;

    /// <summary>
    /// Remaining round time. It starts at 45, drops by Time.deltaTime each frame except in Win, and
    /// ends the round once below zero.
    /// </summary>
    public float playTime;
    private string playStringTime;
    private bool isRunning;
    private bool isTimeOn;

    /// <summary>
    /// Built up by shaking while the box reports a collision. At 50 the cat stands, at 100 the jump
    /// starts, and then it returns to 0.
    /// </summary>
    public float attentionPercentage;

    /// <summary>
    /// Smoothed camera height. velY is its SmoothDamp velocity, shared by moveCamDown, moveCamUp
    /// and rotateCam.
    /// </summary>
    private float camPosY;
    private float velY;
    private float velLookAtY;
    private float velLookAtZ;

    /// <summary>
    /// One-based stage index. After a landing it already points to the next stage, and 5 means all
    /// four stages are done.
    /// </summary>
    private int currStage;
    /// <summary>
    /// Wools still held. checkClose lowers it, and 0 ends the round.
    /// </summary>
    private int woolLeft;
    /// <summary>
    /// woolCreated blocks a second hit until the joint end has been more than 100 units away. close
    /// marks that a hit is due.
    /// </summary>
    private bool woolCreated;
    private bool close;

    private float catY;
    private float catWoolDistance;
    /// <summary>
    /// Degrees turned in the current rotateCam run. Reaching 90 ends the run.
    /// </summary>
    private float rotated;

    /// <summary>
    /// Phase of the sideways shake that normal adds to joint1.
    /// </summary>
    private float bounceSin;
    /// <summary>
    /// Set when wool is picked up. While it is true, Normal also calls moveCamUp and checkClose
    /// ignores hits.
    /// </summary>
    private bool back;

    private float endWaitTime;

    private CatStates catState;
    private States state;

    /// <summary>
    /// Renderer on joint1, enabled only while the player holds the wool. It and woolWithout take
    /// turns being visible.
    /// </summary>
    private Renderer skinnedMeshRenderer;
    /// <summary>
    /// Head bone that LateUpdate turns after animation.
    /// </summary>
    private GameObject catHead;
    /// <summary>
    /// joint1 follows the pointer. joint2 to joint4 have rigidbodies that are released after the
    /// countdown, and joint4 is the end that checkClose measures.
    /// </summary>
    private GameObject joint1;
    private GameObject joint2;
    private GameObject joint3;
    private GameObject joint4;
    private GameObject joint5;
    private GameObject joint6;
    private GameObject joint7;
    /// <summary>
    /// Script on the loose wool. Its mouseOver result is how the player picks the wool up.
    /// </summary>
    private WbMgWool woolScript;
    /// <summary>
    /// WbMgBox of the current stage. Its getCollision result gates the attention gain and the head
    /// turn.
    /// </summary>
    private WbMgBox boxScript;
    /// <summary>
    /// Five slots each, filled only at indices 0 to 3 by sceneSetup.
    /// </summary>
    private GameObject[] stages;
    private GameObject[] stagePoints;
    private GameObject[] stageLookAts;

    /// <summary>
    /// Makes countdownStart run once per round. gameLogicReset clears it.
    /// </summary>
    private bool isCountdownStarted = false;

    private WbMgStatusBarLogic statusBarHorizontal;
    /// <summary>
    /// Crouch time before the arc, up to 0.4 seconds. isJumping makes the bounce clip and sound
    /// start once per jump.
    /// </summary>
    private float timeBeforeJump;
    private bool isJumping;

    public GameObject climbingTree;
    public GameObject groundCollider;
    public GameObject wool;
    public GameObject woolWithout;
    public GameObject successParticle;
    public GameObject highlightPlane;
    /// <summary>
    /// Makes the switch from Countdown to NoWool happen once per round.
    /// </summary>
    private bool stateInitialized;

    private bool stopWinRotation;
    private bool catRotated;
    /// <summary>
    /// Time since the last strong shake. Sound 4 stops after 0.2 seconds of it.
    /// </summary>
    private float knollSoundStopTime;
    /// <summary>
    /// Set when sitdown_rotate is stopped at 1.48 seconds, so it is not stopped again when resumed
    /// from that time.
    /// </summary>
    private bool sitdownClipPaused;
    /// <summary>
    /// Set from jump start until the sit clip is paused on the next stage or wool is picked up.
    /// While it is set, shaking builds no attention.
    /// </summary>
    private bool nunchukLocked;
    private bool sitDownEndPlayed;
    private float headVel;
    /// <summary>
    /// Blend for the head target: 0 looks at the stage point and 1 looks at the LookAt helper near
    /// the joint end.
    /// </summary>
    private float lookAtTime;
    private Vector3 lookAtVector;
    /// <summary>
    /// Seconds the thrown wool has been falling. It starts at 2, so the first NoWool phase places
    /// the wool at once.
    /// </summary>
    private float fallTime;
    /// <summary>
    /// One ground spot per stage, indexed by currStage - 1.
    /// </summary>
    private Vector3[] woolSpawnPoints;
    #endregion

    /// <summary>
    /// Sets the starting stage, three wools, a sitting pose, and the four ground spots where wool
    /// reappears.
    /// </summary>
    public WbMgPlayCat02()
    {
        currStage = 1;
        woolLeft = 3;
        catState = CatStates.Sit;
        woolSpawnPoints = new Vector3[] { new Vector3(2128, 6, 2371), new Vector3(2043, 6, 2467), new Vector3(1941, 6, 2365), new Vector3(2040, 6, 2253) };
    }

    /// <summary>
    /// Places and renames the climbing tree objects, finds stage and joint objects, and sets
    /// animation wrap modes before play.
    /// </summary>
    protected override void sceneSetup()
    {
        base.sceneSetup();

        stages = new GameObject[5];
        stagePoints = new GameObject[5];
        stageLookAts = new GameObject[5];

        // Klettergerüst soll nicht gedreht sein.
        climbingTree.transform.eulerAngles = new Vector3(0, 0, 0);
        climbingTree.transform.localPosition = new Vector3(2043, 0, 2382);
        climbingTree.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        climbingTree.name = "Mg_CatClimbingtree_Climbingtree";
        climbingTree.SetActiveRecursively(true);

        groundCollider.transform.localPosition = new Vector3(2049, 0, 2382);
        groundCollider.name = "Mg_CatClimbingtree_GroundCollider";
        groundCollider.renderer.enabled = false;

        // Object i goes into index i - 1, so stage1 to stage4 fill indices 0 to 3.
        for (int i = 1; i < 5; i++)
        {
            stages[i - 1] = GameObject.Find("stage" + i);
            stagePoints[i - 1] = GameObject.Find("stage" + i + "Point");
            stageLookAts[i - 1] = GameObject.Find("stage" + i + "LookAt");
        }

        wool.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        wool.name = "Mg_CatClimbingtree_Wool";
        woolWithout.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        woolWithout.transform.eulerAngles = Vector3.zero;
        woolWithout.transform.position = new Vector3(2128f, 6f, 2371f);
        woolWithout.rigidbody.isKinematic = true;
        woolWithout.name = "Mg_CatClimbingtree_Wool2";

        selectedAnimal.animation["idle"].wrapMode = WrapMode.Loop;
        selectedAnimal.animation["sitdown_rotate"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["hotspots_high"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["bounce"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["sitting"].wrapMode = WrapMode.Loop;
        selectedAnimal.animation["stand_up"].wrapMode = WrapMode.Once;
        selectedAnimal.animation["sit_down"].wrapMode = WrapMode.Once;
        successParticle.name = "Mg_CatClimbingtree_SuccessParticle";
        highlightPlane.name = "Mg_CatClimbingtree_HighlightPlane";

        // Full path to the head bone inside the cat skeleton. LateUpdate needs this object.
        catHead = GameObject.Find("Mg_Pet/Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2/Bip_cat_Spine3/Bip_cat_Neck/Bip_cat_Neck1/Bip_cat_Neck2/Bip_cat_Head");

        joint1 = GameObject.Find("joint1");
        joint2 = GameObject.Find("joint2");
        joint3 = GameObject.Find("joint3");
        joint4 = GameObject.Find("joint4");
        // Helper the head looks at. Storing it in mgPrefabComponent means sceneRestore destroys
        // it.
        mgPrefabComponent.Add("LookAt", new GameObject());
        mgPrefabComponent["LookAt"].transform.position = joint4.transform.position;
        mgPrefabComponent["LookAt"].name = "Mg_CatClimbingtree_CatLookAt";

        // Hidden until the player picks up wool in getWool.
        skinnedMeshRenderer = (Renderer)joint1.GetComponent("SkinnedMeshRenderer");
        skinnedMeshRenderer.enabled = false;

        woolScript = (WbMgWool)woolWithout.GetComponent("WbMgWool");
        boxScript = (WbMgBox)stages[currStage - 1].GetComponent("WbMgBox");

        selectedAnimal.animation.Play("sitting");

        // Hides the pen's own climbing tree during the game. sceneRestore shows it again.
        if (GameObject.Find("Obj_Pen_Cat_B_Ext_Climbingtree") != null) 
            GameObject.Find("Obj_Pen_Cat_B_Ext_Climbingtree").renderer.enabled = false;
	

        // Stronger than the -9.81 that sceneRestore puts back, so the joints and the thrown wool
        // fall faster.
        Physics.gravity = new Vector3(0, -50, 0);
    }

    /// <summary>
    /// Also runs first inside gameLogicReset, which then overrides several of these values.
    /// </summary>
    protected override void gameLogicInitializing()
    {
        playTime = 45;
        attentionPercentage = 0;

        camPosY = camPosition.y;
        velY = 0;
        currStage = 1;

        isRunning = true;
        // Depth 140 in front of the camera, the same depth used each frame to place joint1.
        wool.transform.position = sceneCam.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 140));

        statusBarHorizontal = new WbMgStatusBarLogic();
        // Shows playTime times 60 cast to int, the same conversion used each frame.
        gui.setTime(WbMgMaster.ConvertTimeToString((int)(playTime * 60)));
        stopWinRotation = false;
        catRotated = false;

        sitdownClipPaused = false;
        nunchukLocked = false;
        sitDownEndPlayed = false;
        lookAtTime = 0.0f;
        fallTime = 2.0f;

        highlightPlane.renderer.enabled = true;

        cursor.showCursor(false);
    }

    /// <summary>
    /// Unity calls LateUpdate after animation is applied, so this head turn replaces the clip's
    /// head pose. After the last landing catState stays Jump, so stagePoints[4] is not read here.
    /// </summary>
    public void LateUpdate()
    {
        if (isRunning && catState != CatStates.Jump)
        {
            // With lookAtTime 0.5 the target is midway between the stage point and the helper.
            lookAtVector = Vector3.Lerp(stagePoints[currStage - 1].transform.position, mgPrefabComponent["LookAt"].transform.position, lookAtTime);
            catHead.transform.LookAt(lookAtVector, -Vector3.up);
            // The extra 90 degree turn is applied in the bone's local space after LookAt.
            catHead.transform.Rotate(0, 90, 0);
        }
    }


    /// <summary>
    /// Returns every round value to its start, including the four boxes, the camera pose, the pet
    /// pose and the wool position, and then enters Countdown.
    /// </summary>
    protected override void gameLogicReset()
    {
        gameLogicInitializing();
        gui.resetGuiFading();

        isRunning = true;
        isTimeOn = false;
        woolLeft = 3;
        close = false;
        mgPoints = 0;
        catState = CatStates.Sit;

        jumpY = 0f;
        sinY = 0f;

        woolCreated = false;
        rotated = 0f;

        bounceSin = 0f;
        back = false;

        endWaitTime = 0f;

        currStage = 1;
        boxScript = (WbMgBox)stages[currStage - 1].GetComponent("WbMgBox");

        headVel = 0f;
        velY = 0f;

        // Resets the box on each of the four stages.
        for (int i = 0; i < 4; i++)
        {
            ((WbMgBox)stages[i].GetComponent("WbMgBox")).reset();
        }

        sceneCam.transform.localPosition = new Vector3(2273, 38.59f, 2420);
        sceneCam.transform.localEulerAngles = new Vector3(12.56f, 254.92f, 0);

        selectedAnimal.transform.localPosition = destGamePosition;
        selectedAnimal.transform.localEulerAngles = destGameRotation;

        selectedAnimal.animation.Play("sitting");

        woolWithout.renderer.enabled = true;
        woolWithout.rigidbody.isKinematic = true;
        woolWithout.transform.position = woolSpawnPoints[currStage - 1];
        woolWithout.transform.eulerAngles = Vector3.zero;

        skinnedMeshRenderer.enabled = false;

        // Freezes the joints until the first frame after the countdown, when gameLogicRunning
        // releases them.
        joint2.rigidbody.isKinematic = true;
        joint3.rigidbody.isKinematic = true;
        joint4.rigidbody.isKinematic = true;

        gui.setPoints((int)mgPoints);
        ((WbMgPlayCat02Gui)gui).resetStatus();

        isCountdownStarted = false;

        state = States.Countdown;
    }

    /// <summary>
    /// Runs once per frame and returns false once the round is over.
    /// </summary>
    protected override bool gameLogicRunning()
    {
        if (!isCountdownStarted)
        {
            isCountdownStarted = true;
            gui.countdownStart();
            stateInitialized = false;
        }
        // Once the GUI reports that the game is running, the cursor is shown and play starts in
        // NoWool, once per round.
        if (gui.isGameRunning() && !stateInitialized)
        {
            cursor.showCursor(true);
            gui.resetCountdown();
            state = States.NoWool;
            stateInitialized = true;
        }
        // Nothing else moves or counts down during the countdown.
        if (state == States.Countdown)
        {
            return true;
        }

        // On the first playing frame joint1 is snapped to the pointer before the joints are
        // released, so they hang from there.
        if (!isTimeOn)
        {
            isTimeOn = true;
            joint1.transform.position = sceneCam.camera.ScreenToWorldPoint(new Vector3(WbInputProvider.currentProvider.getControllerPointerPosition().x, WbInputProvider.currentProvider.getControllerPointerPosition().y, 140));
            joint2.rigidbody.isKinematic = false;
            joint3.rigidbody.isKinematic = false;
            joint4.rigidbody.isKinematic = false;
        }

        // x follows joint4 directly, while y and z lag through SmoothDamp with a smooth time of
        // 1.5 frames.
        mgPrefabComponent["LookAt"].transform.position = new Vector3(joint4.transform.position.x,
            Mathf.SmoothDamp(mgPrefabComponent["LookAt"].transform.position.y, joint4.transform.position.y, ref velLookAtY, 1.5f * Time.deltaTime),
            Mathf.SmoothDamp(mgPrefabComponent["LookAt"].transform.position.z, joint4.transform.position.z, ref velLookAtZ, 1.5f * Time.deltaTime));

        if (state == States.NoWool)
        {
            fallTime += Time.deltaTime;
            // For 2 seconds the thrown wool falls under physics. After that it is frozen at the
            // current stage's spot on every frame, with the highlight 5 units below it.
            if (fallTime > 2.0f)
            {
                woolWithout.rigidbody.isKinematic = true;
                woolWithout.transform.position = woolSpawnPoints[currStage - 1];
                woolWithout.transform.eulerAngles = Vector3.zero;
                highlightPlane.renderer.enabled = true;
                highlightPlane.transform.position = new Vector3(woolWithout.transform.position.x, woolWithout.transform.position.y - 5, woolWithout.transform.position.z);
            }

        }
        else
        {
            if (state != States.Win)
            {
                sceneCam.transform.LookAt(stageLookAts[currStage - 1].transform.position);
            }
        }

        // The head blends toward the helper only while the box reports a collision outside NoWool.
        // Otherwise it blends back to the stage point, and it holds still during a jump.
        if (state != States.Countdown && catState != CatStates.Jump && state != States.NoWool && boxScript.getCollision())
            lookAtTime = Mathf.SmoothDamp(lookAtTime, 1.0f, ref headVel, 0.2f);
        else if ( catState != CatStates.Jump)
            lookAtTime = Mathf.SmoothDamp(lookAtTime, 0f, ref headVel, 0.2f);

        // After a stage 2 to 4 stand-up, sitdown_rotate finishes with catRotated false, and the
        // pose is then fixed once with a -90 degree turn and a 30 unit step forward. On stage 1
        // catRotated is already true.
        if (catState == CatStates.Idle || catState == CatStates.Jump)
        {
            if (!catRotated && selectedAnimal.animation.IsPlaying("sitdown_rotate") == false)
            {
                selectedAnimal.transform.Rotate(0, -90, 0);
                selectedAnimal.transform.position += selectedAnimal.transform.forward * 30f;
                catRotated = true;
            }
        }

        if (catState == CatStates.Idle && selectedAnimal.animation.IsPlaying("sitdown_rotate") == false && selectedAnimal.animation.IsPlaying("stand_up") == false && selectedAnimal.animation.IsPlaying("idle") == false)
        {
            selectedAnimal.animation.Play("idle");
        }

        // Set before the switch, so the shake offset that normal adds to joint1 lasts only this
        // frame.
        joint1.transform.position = sceneCam.camera.ScreenToWorldPoint(new Vector3(WbInputProvider.currentProvider.getControllerPointerPosition().x, WbInputProvider.currentProvider.getControllerPointerPosition().y, 140));
        switch (state)
        {
            case States.MoveCat:
                // The jump waits until the pose fix above has run.
                if (catRotated)
                {
                    moveCat();
                }
                break;
            case States.RotateCam:
                rotateCam();
                break;
            case States.Normal:
                if (back)
                {
                    moveCamUp();
                }
                normal();
                break;
            // Pickup is only possible after the wool is back on its spot.
            case States.NoWool:
                if (fallTime > 2.0f)
                {
                    getWool();
                }
                break;
            case States.Win:
                win();
                break;
        }
        if (state != States.Win)
        {
            playTime -= Time.deltaTime;
        }

        statusBarHorizontal.Damping();

        ((WbMgPlayCat02Gui)gui).setStatusHorizontal(statusBarHorizontal.getProcent());
        ((WbMgPlayCat02Gui)gui).setWoolsLeft(woolLeft);
        playStringTime = WbMgMaster.ConvertTimeToString((int)(playTime * 60));
        gui.setTime(playStringTime);
        gui.setPoints((int)mgPoints);

        // On timeout the round stops, and the cat goes back to sitting unless it is Idle.
        if (playTime < 0)
        {
            isRunning = false;
            successParticle.particleEmitter.emit = false;

            isTimeOn = false;
            if (catState != CatStates.Idle)
            {
                selectedAnimal.animation.CrossFade("sitting");
            }

            WbMessageConsole.printMessage("MG-Spielen vorbei.", WbMessageType.Info);

        }

        return isRunning;
    }

    /// <summary>
    /// Shaking above 1.5 swings joint1 and plays sound 4. Attention grows only while the box
    /// collides, the pose is Sit or Idle, and the nunchuk is unlocked.
    /// </summary>
    private void normal()
    {
        if (WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 1.5)
        {
            joint1.transform.Translate(Mathf.Sin(bounceSin) * WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() * 1.5f, 0, 0);
            bounceSin += Time.deltaTime * 25;

            playSound(4);
            knollSoundStopTime = 0.0f;

            if (boxScript.getCollision())
            {
                if (catState == CatStates.Sit || catState == CatStates.Idle)
                {
                    if (nunchukLocked == false)
                    {
                        // With an acceleration length of 2 and a 0.02 second frame, each frame
                        // adds 0.8, so about 63 frames reach 50 and 125 reach 100.
                        attentionPercentage += 20f * Time.deltaTime * WbInputProvider.currentProvider.getNunchukAccelerationVectorLength();
                        statusBarHorizontal.increase(20f * Time.deltaTime * WbInputProvider.currentProvider.getNunchukAccelerationVectorLength());
                        if (attentionPercentage >= 50 && catState == CatStates.Sit && nunchukLocked == false)
                        {
                            WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.CatBeforeJumpRumble);
                            // On later stages the clip paused at 1.48 seconds is resumed from
                            // there. On stage 1 stand_up plays and no pose fix is needed.
                            if (currStage > 1)
                            {
                                selectedAnimal.animation.Play("sitdown_rotate");
                                selectedAnimal.animation["sitdown_rotate"].time = 1.48f;
                                catRotated = false;
                            }
                            else
                            {
                                selectedAnimal.animation.CrossFade("stand_up");
                                catRotated = true;
                            }
                            catState = CatStates.Idle;
                        }
                        else if (attentionPercentage >= 100 && catState == CatStates.Idle && selectedAnimal.animation.IsPlaying("sitdown_rotate") == false && nunchukLocked == false)
                        {
                            // Jump setup: takes the start height and the horizontal distance to
                            // the target, locks the nunchuk, enters MoveCat, and clears attention
                            // and the status bar.
                            WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.StrongRumble);
                            statusBarHorizontal.reset();
                            catY = selectedAnimal.transform.localPosition.y;
                            deltaX = stagePoints[currStage - 1].transform.position.x - selectedAnimal.transform.position.x;
                            deltaZ = stagePoints[currStage - 1].transform.position.z - selectedAnimal.transform.position.z;
                            nunchukLocked = true;
                            catState = CatStates.Jump;
                            state = States.MoveCat;
                            attentionPercentage = 0;
                            stopSound(4);

                            statusBarHorizontal.setProcent(0);
                            ((WbMgPlayCat02Gui)gui).resetStatus();
                        }
                    }
                }
            }
        }
        else
        {
            knollSoundStopTime += Time.deltaTime;
            if (knollSoundStopTime > 0.2)
            {
                stopSound(4);
            }
        }


        // On stages 2 and up, the sit clip that rotateCam starts is stopped at 1.48 seconds, which
        // also unlocks the nunchuk for the next build-up.
        if (selectedAnimal.animation.IsPlaying("sitdown_rotate") && selectedAnimal.animation["sitdown_rotate"].time >= 1.48f && sitdownClipPaused == false && currStage > 1)
        {
            selectedAnimal.animation.Stop("sitdown_rotate");
            nunchukLocked = false;
            sitdownClipPaused = true;
        }

        checkClose();
    }

    /// <summary>
    /// Lowers the camera while the wool waits on the ground. Hovering over it hands the wool to
    /// joint1 and returns to Normal.
    /// </summary>
    private void getWool()
    {
        moveCamDown();
        if (woolScript.mouseOver())
        {
            fallTime = 0f;
            skinnedMeshRenderer.enabled = true;
            highlightPlane.renderer.enabled = false;
            woolWithout.renderer.enabled = false;
            back = true;
            // Physics stays on while the wool is hidden, so when checkClose moves it to the joint
            // end it drops from there.
            woolWithout.rigidbody.isKinematic = false;
            state = States.Normal;
            nunchukLocked = false;
        }
    }

    /// <summary>
    /// Eases the camera back to camPosition.y with a 0.5 second smooth time.
    /// </summary>
    private void moveCamDown()
    {
        camPosY = Mathf.SmoothDamp(camPosY, camPosition.y, ref velY, 0.5f);
        sceneCam.transform.localPosition = new Vector3(sceneCam.transform.localPosition.x, camPosY, sceneCam.transform.localPosition.z);

    }

    /// <summary>
    /// Eases the camera to 60 above the current stage point with a 1 second smooth time. back
    /// clears once it is within 1 unit of that height.
    /// </summary>
    private void moveCamUp()
    {
        camPosY = Mathf.SmoothDamp(camPosY, stagePoints[currStage - 1].transform.position.y + 60, ref velY, 1f);
        sceneCam.transform.localPosition = new Vector3(sceneCam.transform.localPosition.x, camPosY, sceneCam.transform.localPosition.z);
        if (sceneCam.transform.localPosition.y - stagePoints[currStage - 1].transform.position.y >= 59)
        {
            back = false;
        }
    }

    

    /// <summary>
    /// Measures from 30 units above the cat to joint4. Stages 1 and 3 ignore the x difference and
    /// stages 2 and 4 ignore z, alternating as the camera turns 90 degrees per stage. For currStage
    /// 5 the last value is kept.
    /// </summary>
    private void checkClose()
    {
        switch (currStage)
        {
            case 1:
            case 3:
                catWoolDistance = Vector3.Distance(new Vector3(selectedAnimal.transform.position.x, selectedAnimal.transform.position.y + 30, selectedAnimal.transform.position.z), new Vector3(selectedAnimal.transform.position.x, joint4.transform.position.y, joint4.transform.position.z));
                break;
            case 2:
            case 4:
                catWoolDistance = Vector3.Distance(new Vector3(selectedAnimal.transform.position.x, selectedAnimal.transform.position.y + 30, selectedAnimal.transform.position.z), new Vector3(joint4.transform.position.x, joint4.transform.position.y, selectedAnimal.transform.position.z));
                break;

        }

        // A hit needs the joint end within 50 units in Normal, with the camera settled and no
        // earlier hit still pending.
        if (!woolCreated && !close && catWoolDistance < 50 && state == States.Normal && !back)
        {
            close = true;
        }
        else if (catWoolDistance > 100)
        {
            woolCreated = false;
        }
        if (close == true && !woolCreated)
        {
            stopSound(4);
            selectedAnimal.animation.CrossFade("hotspots_high", 0.3f);
            playSound(6);
            woolLeft--;
            skinnedMeshRenderer.enabled = false;
            // The wool drops from the joint end, and since fallTime was zeroed at pickup, it falls
            // for 2 seconds before it respawns.
            woolWithout.transform.position = joint4.transform.position;
            woolWithout.renderer.enabled = true;
            state = States.NoWool;
            // Losing the third wool ends the round.
            if (woolLeft == 0)
            {
                isRunning = false;
                successParticle.particleEmitter.emit = false;
                isTimeOn = false;
            }
            else
            {
                woolCreated = true;
                close = false;
            }
        }
    }

    /// <summary>
    /// Keeps turning the camera until rotateCam sets stopWinRotation, then ends the round.
    /// </summary>
    private void win()
    {
        endWaitTime += Time.deltaTime;
        if (!stopWinRotation)
        {
            rotateCam();
        }
        else
        {
            isRunning = false;
            isTimeOn = false;
        }

    }

    /// <summary>
    /// Turns the camera about the tree at 50 degrees per second, so a 90 degree turn takes 1.8
    /// seconds.
    /// </summary>
    private void rotateCam()
    {
        rotated += 50 * Time.deltaTime;
        sceneCam.transform.RotateAround(climbingTree.transform.localPosition, Vector3.up, -50 * Time.deltaTime);
        // currStage already names the next stage here, so the camera rises toward the stage the
        // cat will jump to next. At 5 it slides sideways instead.
        if (currStage <= 4)
        {
            camPosY = Mathf.SmoothDamp(camPosY, stagePoints[currStage - 1].transform.position.y + 60, ref velY, 0.75f * Time.deltaTime);
            sceneCam.transform.localPosition = new Vector3(sceneCam.transform.localPosition.x, camPosY, sceneCam.transform.localPosition.z);
        }
        else
        {
            sceneCam.transform.Translate(-50 * Time.deltaTime, 0, 0);
        }

        // Ending a turn on stages up to 4 starts the sit clip and returns to Normal. After the
        // last stage the closing sit plays once and the win ends.
        if (rotated >= 90)
        {
            rotated = 0;
            if (currStage <= 4)
            {
                state = States.Normal;
                selectedAnimal.animation["sitdown_rotate"].speed = 1;
                selectedAnimal.animation.CrossFade("sitdown_rotate", 0.2f);
                catState = CatStates.Sit;
            }
            else
            {
                if ( sitDownEndPlayed == false )
                {
                    selectedAnimal.animation.CrossFade("sit_down", 0.2f);
                    selectedAnimal.animation.CrossFadeQueued("sitting", 0.2f);
                    sitDownEndPlayed = true;
                }
                stopWinRotation = true;

            }
            successParticle.particleEmitter.emit = false;
        }
    }

    /// <summary>
    /// Crouches for 0.4 seconds with the bounce clip, then moves the cat along a sine arc to the
    /// stage point.
    /// </summary>
    private void moveCat()
    {
        if (timeBeforeJump < 0.4f)
        {
            timeBeforeJump += Time.deltaTime;
            if (isJumping == false)
            {
                selectedAnimal.animation.CrossFade("bounce", 0.3f);
                sitdownClipPaused = false;
                isJumping = true;
                playSound(3);
            }
        }
        else
        {
            // The peak at sinY = π/2 is 1.5 times the height difference. At the end value 2.4, sin
            // is about 0.68, which puts the cat about 1.01 times the difference up.
            jumpY = Mathf.Sin(sinY) * 1.5f * (stagePoints[currStage - 1].transform.position.y - catY);
            selectedAnimal.transform.position = new Vector3(selectedAnimal.transform.position.x + deltaX * Time.deltaTime * 2,
                                                                catY + jumpY,
                                                                selectedAnimal.transform.position.z + deltaZ * Time.deltaTime * 2);
            // 2.4 / 5.2 gives about 0.46 seconds of arc, covering about 0.92 of deltaX and deltaZ
            // before the snap below.
            sinY += 5.2f * Time.deltaTime;
            if (sinY >= 2.4)
            {
                sinY = 0;
                // Snaps exactly onto the stage point, removes that stage object, and scores 500.
                selectedAnimal.transform.position = stagePoints[currStage - 1].transform.position;
                state = States.RotateCam;
                stages[currStage - 1].active = false;
                timeBeforeJump = 0f;
                isJumping = false;
                currStage++;
                mgPoints += 500;
                // WorldToScreenPoint counts y from the bottom, so it is flipped against
                // Screen.height for the popup, then moved 20 pixels.
                gui.addArcardePoint(500, new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(selectedAnimal.transform.position).x, Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(selectedAnimal.transform.position).y + 20));
                successParticle.transform.position = selectedAnimal.transform.position;
                successParticle.transform.Translate(0, 80, 0);
                successParticle.particleEmitter.emit = true;
                playSound(5);
                if (currStage > 4)
                {
                    // The cast applies to playTime before the multiply: 12.7 seconds left gives 12
                    // * 175 = 2100.
                    mgPoints += (int)playTime * 175;
                    if (state == States.Normal)
                    {
                        selectedAnimal.animation.CrossFade("sit_down", 0.2f);
                    }
                    state = States.Win;
                    skinnedMeshRenderer.enabled = false;

                }
                else
                {
                    // Switches collision checks to the next stage's box.
                    boxScript = (WbMgBox)stages[currStage - 1].GetComponent("WbMgBox");
                }
            }
        }
    }

    /// <summary>
    /// Freezes every animation clip by setting its speed to 0.
    /// </summary>
    protected override void gameLogicPaused()
    {
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 0f;
        }
    }

    /// <summary>
    /// Sets every clip back to speed 1, sitdown_rotate included.
    /// </summary>
    protected override void gameLogicContinue()
    {
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 1f;
        }
    }

    /// <summary>
    /// Stops the round, destroys every mgPrefabComponent entry including the LookAt helper,
    /// restores gravity and the pen tree, and hands off to the base class.
    /// </summary>
    protected override void sceneRestore()
    {
        isRunning = false;

        climbingTree.SetActiveRecursively(false);

        WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);

        // Zerstöre alle Prefab-Teile
        foreach (KeyValuePair<string, GameObject> kvp in mgPrefabComponent)
        {
            WbMessageConsole.printMessage("GameObject ( " + kvp.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            UnityEngine.Object.Destroy(kvp.Value);
        }

        Physics.gravity = new Vector3(0, -9.81f, 0);

        if (GameObject.Find("Obj_Pen_Cat_B_Ext_Climbingtree") != null) 
            GameObject.Find("Obj_Pen_Cat_B_Ext_Climbingtree").renderer.enabled = true;

        // Cleared after the loop, so a later sceneSetup starts with an empty dictionary.
        mgPrefabComponent.Clear();
        base.sceneRestore();
    }
}
