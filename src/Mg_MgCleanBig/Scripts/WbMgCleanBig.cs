/*
 * Runs a pet-washing minigame for a foal, horse or dog as a state machine that gameLogicRunning
 * steps once per frame. After a countdown, water from a hose aimed at the pointer clears seven
 * dirt faces, a sponge refilled at a bucket covers them with bubbles, and the hose then rinses the
 * bubbles off. sceneSetup shrinks the pet's box collider and spawns the dirt prefab, and
 * addMeshCollider hangs each face on a pet bone with a WbMgDirtFaces component that holds a
 * reference back to this class. Progress comes back through setClean, whose string raises or
 * lowers a per-phase counter, the horizontal bar and the points; the vertical bar is a fill level
 * raised by shaking the nunchuk or dipping the sponge and lowered by spraying. Each phase ends
 * when its counter reaches 7: a success sound plays, there is a two-second wait, then the props
 * move and both bars reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WbMgCleanBig : WbMgPetMaster
{
    /// <summary>
    /// Read only in sceneSetup, where it picks the face name prefix and the seven bone paths.
    /// </summary>
    public WbMgCleanBigPetType petType;

    /// <summary>
    /// Before play, gameLogicInitializing shows petTime × 60 as the time. After the countdown,
    /// gameLogicRunning adds Time.deltaTime each frame, gameLogicReset sets it to 0, and the final
    /// bonus divides by it.
    /// </summary>
    public float petTime;
    private String petStringTime;

    private WbMgPetCleanStates petStates = WbMgPetCleanStates.countdown;

    private bool isRunning;
    private Vector2 delta;

    private bool spongeOnRightPosition;
    private bool spongeOnGround;
    private bool startAnimation;
    private bool stopAnimation;

    public GameObject basisJoint;
    private Vector3 angle;

    /// <summary>
    /// dirtyFaces starts at 7 and counts down, while bubbleFaces and splashBubbleFaces count up to
    /// 7. setClean changes all three, and each phase ends on its own counter.
    /// </summary>
    private int dirtyFaces;
    private int bubbleFaces;
    private int splashBubbleFaces;

    private ParticleEmitter emitter;

    private float zPos;
    private float yPos;
    private float fading;

    /// <summary>
    /// Fill flags for the vertical bar. gameLogicRunning sets them at the 95 and below-1
    /// thresholds, and spraying, shaking, the sponge or subVerticalStatusBar clear them; between
    /// the thresholds they keep their last values.
    /// </summary>
    private bool isStateFull;
    private bool isStateEmpty;

    public Material bubbleMaterial;
    /// <summary>
    /// Time spent in the final wait; the end bonus subtracts it from petTime so the wait does not
    /// lower the score.
    /// </summary>
    private float endWaitTime;

    private RaycastHit hit;

    private WbMgStatusBarLogic statusBarHorizontal;
    private WbMgStatusBarLogic statusBarVertical;

    private bool isCountdownStarted = false;

    private bool pauseParticle = false;

    /// <summary>
    /// Entry i is the WbMgDirtFaces component of the face named &lt;prefix&gt;_dirt(i+1). It is
    /// filled only after addMeshCollider, so tellChildrenStateStatusbar and cleanPet rely on that
    /// having run.
    /// </summary>
    private WbMgDirtFaces[] dirtFaces;

    private String dirtFacesPrefix = "";

    private String headBipedName = "b_Head";

    private Vector3 legsColliderSize;
    private Vector3 leftLegsColliderCenter;
    private Vector3 rightLegsColliderCenter;
    private Vector3 headColliderSize;

    private Vector3 dirtPosition;

    private Vector3 planeColliderPosition;

    private float timeAfterSuccess = 0f;
    /// <summary>
    /// Seconds each phase waits after its counter is done before moving on.
    /// </summary>
    private float timeToWaitAfterSuccess = 2.0f;

    public GameObject goPlaneCollider;
    public GameObject goFoaBucket;
    public GameObject goFoaSponge;
    public GameObject goHosepipe;
    public GameObject goParticleBubbles;
    public GameObject goParticleWater;
    public GameObject goDirtFace = null;

    private bool stateInitialized = false;

    public Texture2D handCursor;

    /// <summary>
    /// Seven bone paths; addMeshCollider hangs face _dirt(i+1) on entry i.
    /// </summary>
    private String[] dirtParentBip;

    private float maxEmission;

    private bool phaseSoundPlayed;
    /// <summary>
    /// Seconds since the last strong nunchuk shake; sound 4 stops once this passes one second.
    /// </summary>
    private float loadSoundStopTime;
    /// <summary>
    /// Play goes countdown, splashPetDirt, cleanPet, splashPetBubbles, end, and gameLogicRunning
    /// dispatches on the current value each frame.
    /// </summary>
    private enum WbMgPetCleanStates
    {
        splashPetDirt,
        cleanPet,
        splashPetBubbles,
        end,
        countdown
    }

    /// <summary>
    /// Box collider size saved in sceneSetup and put back in sceneRestore.
    /// </summary>
    private Vector3 oldBoxSize;

    protected override void sceneSetup()
    {
        base.sceneSetup();

        // the dirt faces <prefix>_dirt1..7 are hung on these bones: head, neck, back, belly, rump, thigh, calf
        switch (petType)
        {
            case WbMgCleanBigPetType.Foal:
                dirtFacesPrefix = "foal";
                dirtParentBip = new String[] {
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck/Bip_foal_Neck1/Bip_foal_Neck2/Bip_foal_Neck3/Bip_foal_Neck4/Bip_foal_Head",
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2/Bip_foal_Spine3/Bip_foal_Neck",
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_Spine1/Bip_foal_Spine2",
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine",
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis",
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_L_Thigh",
                    "Mg_Pet/Bip_foal/Bip_foal_Pelvis/Bip_foal_Spine/Bip_foal_L_Thigh/Bip_foal_L_Calf" };
                break;
            case WbMgCleanBigPetType.Horse:
                dirtFacesPrefix = "horse";
                dirtParentBip = new String[] {
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_Neck1/Bip_horse_Neck2/Bip_horse_Neck3/Bip_horse_Neck4/Bip_horse_Head",
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck",
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2",
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine",
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis",
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_L_Thigh",
                    "Mg_Pet/Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_L_Thigh/Bip_horse_L_Calf" };
                break;
            case WbMgCleanBigPetType.Dog:
                dirtFacesPrefix = "dog";
                dirtParentBip = new String[] {
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck/bip_dog1_Neck1/bip_dog1_Neck2/bip_dog1_Head",
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck",
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2",
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine",
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis",
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_L_Thigh",
                    "Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_L_Thigh/bip_dog1_L_Calf" };
                break;
        }

        dirtFaces = new WbMgDirtFaces[7];
        statusBarHorizontal = new WbMgStatusBarLogic();
        statusBarVertical = new WbMgStatusBarLogic();
        emitter = goParticleWater.particleEmitter;
        maxEmission = 1;
        // Seven faces must be cleaned in the first phase; gameLogicReset sets the same count
        // again.
        dirtyFaces = 7;
        isRunning = true;

        // the pet's box would catch pointer and water before the dirt faces do
        BoxCollider boxCol = (BoxCollider)this.selectedAnimal.gameObject.collider;
        oldBoxSize = boxCol.size;
        boxCol.size = new Vector3(0.0001f, 0.0001f, 0.0001f);

        // the dirt lies over the pet
        dirtPosition = destGamePosition;
        // Stored under the key "dirt" so gameLogicReset can replace it and sceneRestore's loop
        // destroys it with the rest.
        mgPrefabComponent.Add("dirt", (GameObject)GameObject.Instantiate(goDirtFace));
        mgPrefabComponent["dirt"].name = "Mg_MgCleanBig_dirt";
        mgPrefabComponent["dirt"].transform.localPosition = dirtPosition;
        mgPrefabComponent["dirt"].transform.localEulerAngles = new Vector3(0f, 170.0f, 0f);
        mgPrefabComponent["dirt"].transform.localScale = new Vector3(1, 1, 1);
    }

    protected override void sceneRestore()
    {
        // The seven face lookups below expect addMeshCollider to have registered every face, since
        // the dictionary indexer throws for a missing key.
        BoxCollider boxCol = (BoxCollider)this.selectedAnimal.gameObject.collider;
        boxCol.size = oldBoxSize;

        WbMessageConsole.printMessage("MiniGame sceneResore()", WbMessageType.Info);
        mgPrefabComponent[dirtFacesPrefix + "_dirt1"].renderer.material.SetTexture("_MainTex", null);
        mgPrefabComponent[dirtFacesPrefix + "_dirt2"].renderer.material.SetTexture("_MainTex", null);
        mgPrefabComponent[dirtFacesPrefix + "_dirt3"].renderer.material.SetTexture("_MainTex", null);
        mgPrefabComponent[dirtFacesPrefix + "_dirt4"].renderer.material.SetTexture("_MainTex", null);
        mgPrefabComponent[dirtFacesPrefix + "_dirt5"].renderer.material.SetTexture("_MainTex", null);
        mgPrefabComponent[dirtFacesPrefix + "_dirt6"].renderer.material.SetTexture("_MainTex", null);
        mgPrefabComponent[dirtFacesPrefix + "_dirt7"].renderer.material.SetTexture("_MainTex", null);

        // Destroys every registered object, including the face objects found in the scene and
        // moved onto pet bones, then empties the dictionary.
        foreach (KeyValuePair<string, GameObject> item in mgPrefabComponent)
        {
            WbMessageConsole.printMessage("GameObject ( " + item.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            GameObject.Destroy(item.Value);
        }

        mgPrefabComponent.Clear();

        base.sceneRestore();
    }

    protected override void gameLogicInitializing()
    {
        petStates = WbMgPetCleanStates.countdown;

        // The time shown before play is petTime × 60, truncated to int; after gameLogicReset
        // petTime is 0.
        gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime*60)));

        hit = new RaycastHit();

        cursor.showCursor(false);

        phaseSoundPlayed = false;
    }

    protected override void gameLogicReset()
    {
        isCountdownStarted = false;
   
        stateInitialized = false;
        gui.resetCountdown();

        gui.resetGuiFading();

        petTime = 0;

        isRunning = true;
        splashBubbleFaces = 0;
        this.mgPoints = 0;
        dirtyFaces = 7;
        bubbleFaces = 0;
        endWaitTime = 0;
        timeAfterSuccess = 0;

        // The old dirt instance is replaced by a new one further down, before the faces are looked
        // up by name again.
        GameObject.Destroy(mgPrefabComponent["dirt"]);
        mgPrefabComponent.Remove("dirt");

        statusBarVertical.setProcent(0);
        statusBarHorizontal.setProcent(0);
        tellChildrenStateStatusbar(true);
        mgPoints = 0;

        gui.setPoints((int)mgPoints);

        // The loop bound is dirtyFaces, which was set back to 7 above; moving the loop before that
        // assignment would remove fewer faces.
        for(int count = 1; count <= dirtyFaces; count++)
        {
            resetAllEmitters(dirtFacesPrefix + "_dirt" + count);
            
            mgPrefabComponent[dirtFacesPrefix + "_dirt" + count].renderer.material.SetTexture("_MainTex", null);
            // DestroyImmediate, not Destroy, so the old face is already gone when GameObject.Find
            // in addMeshCollider runs this same frame. The removed key lets that call register the
            // new object instead of returning early.
            GameObject.DestroyImmediate(mgPrefabComponent[dirtFacesPrefix + "_dirt" + count]);
            mgPrefabComponent.Remove(dirtFacesPrefix + "_dirt" + count);
        }

        mgPrefabComponent.Add("dirt", (GameObject)GameObject.Instantiate(goDirtFace));
        mgPrefabComponent["dirt"].name = "Mg_MgCleanBig_dirt";

        mgPrefabComponent["dirt"].transform.localPosition = dirtPosition;
        mgPrefabComponent["dirt"].transform.localEulerAngles = new Vector3(0f, 170.0f, 0f);
        mgPrefabComponent["dirt"].transform.localScale = new Vector3(1, 1, 1);

        // hier werden die dirtcollider und dirtscript zugewiesen
        addMeshCollider(dirtFacesPrefix + "_dirt1", dirtParentBip[0]);
        addMeshCollider(dirtFacesPrefix + "_dirt2", dirtParentBip[1]);
        addMeshCollider(dirtFacesPrefix + "_dirt3", dirtParentBip[2]);
        addMeshCollider(dirtFacesPrefix + "_dirt4", dirtParentBip[3]);
        addMeshCollider(dirtFacesPrefix + "_dirt5", dirtParentBip[4]);
        addMeshCollider(dirtFacesPrefix + "_dirt6", dirtParentBip[5]);
        addMeshCollider(dirtFacesPrefix + "_dirt7", dirtParentBip[6]);

        // Re-reads each face's component and passes it the bubble emission limit. gameLogicRunning
        // repeats this later, after its own addMeshCollider calls return early because the keys
        // exist.
        for (int i = 0; i <= 6; i++)
        {
            dirtFaces[i] = (WbMgDirtFaces)mgPrefabComponent[dirtFacesPrefix + "_dirt" + (i + 1)].GetComponent("WbMgDirtFaces");
            dirtFaces[i].setBubblesMaxEmission(maxEmission);
        }
        // Finishes by returning the state to countdown and hiding the cursor, as on first start.
        gameLogicInitializing();
    }

    protected override void gameLogicPaused()
    {
        emitter.emit = false;
        goParticleWater.particleEmitter.emit = false;
        goParticleBubbles.particleEmitter.emit = false;

        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 0;
        }

        if (goParticleBubbles.particleEmitter.emit == true)
        {
            pauseParticle = true;
        }

        cursor.resetCursor();
        stopSound(8);
        stopSound(5);

    }

    protected override void gameLogicContinue()
    {
        // In the cleanPet phase the bubble emitter, which gameLogicPaused switched off, is turned
        // back on.
        if (pauseParticle == true)
        {
            goParticleBubbles.particleEmitter.emit = true;
        }

        if (petStates == WbMgPetCleanStates.cleanPet)
        {
            goParticleBubbles.particleEmitter.emit = true;
        }

        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 1;
        }
        pauseParticle = false;
        cursor.showCursor(false);

    }

    protected override bool gameLogicRunning()
    {
        // First running frame: starts the GUI countdown and registers the seven faces;
        // addMeshCollider skips any face that gameLogicReset already registered.
        if (isCountdownStarted == false)
        {
            isCountdownStarted = true;
            gui.countdownStart();
            stateInitialized = false;
            
            // hier werden die dirtcollider und dirtscript zugewiesen
            addMeshCollider(dirtFacesPrefix + "_dirt1", dirtParentBip[0]);
            addMeshCollider(dirtFacesPrefix + "_dirt2", dirtParentBip[1]);
            addMeshCollider(dirtFacesPrefix + "_dirt3", dirtParentBip[2]);
            addMeshCollider(dirtFacesPrefix + "_dirt4", dirtParentBip[3]);
            addMeshCollider(dirtFacesPrefix + "_dirt5", dirtParentBip[4]);
            addMeshCollider(dirtFacesPrefix + "_dirt6", dirtParentBip[5]);
            addMeshCollider(dirtFacesPrefix + "_dirt7", dirtParentBip[6]);

            for (int i = 0; i <= 6; i++)
            {
                dirtFaces[i] = (WbMgDirtFaces)mgPrefabComponent[dirtFacesPrefix + "_dirt" + (i + 1)].GetComponent("WbMgDirtFaces");
                dirtFaces[i].setBubblesMaxEmission(maxEmission);
            }
        }



        // Leaves countdown once the GUI reports the game running. stateInitialized makes this
        // happen once per round and is cleared again on the next countdown start.
        if (gui.isGameRunning() == true && stateInitialized == false)
        {
            gui.resetCountdown();
            petStates = WbMgPetCleanStates.splashPetDirt;
            stateInitialized = true;
        }

        

        // Both bars ease toward their targets before their values reach the GUI and the thresholds
        // below, so the fill flags lag behind increase and decrease calls.
        statusBarVertical.Damping();
        statusBarHorizontal.Damping();

        ((WbMgCleanBigGui)gui).setStatusHorizontal(statusBarHorizontal.getProcent());
        ((WbMgCleanBigGui)gui).setStatusVertical(statusBarVertical.getProcent());

        // Example: with a target of 100, the bar counts as full once the damped value passes 95,
        // which stops both shaking and the sponge from filling it further.
        if (statusBarVertical.getProcent() >= 95)
        {
            isStateEmpty = false;
            isStateFull = true;
        }

        // Below 1 the hose stops emitting and the faces are told the bar is empty, in any phase.
        if (statusBarVertical.getProcent() < 1)
        {
            isStateEmpty = true;
            isStateFull = false;
            emitter.emit = false;
            tellChildrenStateStatusbar(true);
        }

        switch (petStates)
        {
            // Returns before the timer update, so time starts counting only with the first phase.
            // The end state matches no case, so the timer still advances and isRunning, false by
            // then, is returned.
            case WbMgPetCleanStates.countdown:
                return true;
            case WbMgPetCleanStates.splashPetDirt:
                splashPet();
                break;
            case WbMgPetCleanStates.cleanPet:
                cleanPet();
                break;
            case WbMgPetCleanStates.splashPetBubbles:
                splashPetBubbles();
                break;
        }

        petTime += Time.deltaTime;
        this.petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime * 60));
        gui.setTime(petStringTime);
        gui.setPoints((int)mgPoints);

        return isRunning;
    }

    public void rotateHosePipe()
    {
        Vector3 screenPoint;
        Vector2 controllerCords = WbInputProvider.currentProvider.getControllerPointerPosition();
        screenPoint = new Vector3(controllerCords.x, WbInputProvider.currentProvider.getControllerPointerPosition().y, 0);
        // Aims the hose joint at whatever the pointer ray hits; on a miss the joint keeps its last
        // direction.
        if (Physics.Raycast(WbCamMain.getInstance().camera.ScreenPointToRay(screenPoint), out hit, float.PositiveInfinity))
        {
            basisJoint.transform.LookAt(hit.point);
        }

        // The water velocity follows the joint's forward axis every frame, whether the ray hit or
        // not.
        goParticleWater.particleEmitter.worldVelocity = basisJoint.transform.forward * 600;
    }

    void controlHosePipe()
    {

        if (isRunning == true)
        {

            rotateHosePipe();

            // A shake longer than 1.65 adds 10 × deltaTime × length. Example: length 2 at
            // deltaTime 0.02 adds 0.4 per frame, so about 250 frames take the bar from empty to
            // 100.
            if (WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 1.65f && isStateFull == false)
            {
                playSound(4);
                
                statusBarVertical.increase(2 * Time.deltaTime * WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() * 5);
                isStateEmpty = false;
               
                    loadSoundStopTime = 0.0f;
            }
            else
            {
                // Sound 4 keeps playing through short pauses and stops only after more than a
                // second without a strong shake.
                loadSoundStopTime += Time.deltaTime;
                if (loadSoundStopTime > 1f)
                {
                    stopSound(4);
                }
            }
            


            // Spraying needs the fire button held and a bar not flagged empty. It drains 10 per
            // second, so a full bar lasts about ten seconds.
            if (WbInputProvider.currentProvider.getFireButton() == true && isStateEmpty == false)
            {
                emitter.emit = true;

                statusBarVertical.decrease(10 * Time.deltaTime);
                isStateFull = false;
                playSound(8);
            }

            if (WbInputProvider.currentProvider.getFireButton() == false)
            {
                emitter.emit = false;
                stopSound(8);
            }

            if (isStateEmpty)
            {
                stopSound(8);
            }
        }

    }

    /// <summary>
    /// The hose runs until seven faces are rinsed; after the two-second wait the round ends and is
    /// scored.
    /// </summary>
    void splashPetBubbles()
    {
        if (splashBubbleFaces >= 7)
        {
            
            endWaitTime += Time.deltaTime;
            goParticleWater.particleEmitter.emit = false;
            emitter.emit = false;
            if (phaseSoundPlayed == false)
            {
                stopSound(8);
                stopSound(4);
                playSound(7);
                phaseSoundPlayed = true;
            }
            if (endWaitTime > timeToWaitAfterSuccess)
            {
                phaseSoundPlayed = false;
                isRunning = false;
                selectedAnimal.animation.CrossFade("idle", 0.2f, PlayMode.StopAll);
                // The bonus is 80000 divided by the playing time without the final wait. Example:
                // petTime 42 and endWaitTime 2 give 80000 / 40 = 2000 points, added to 100 per
                // setClean call.
                this.mgPoints += (int)(80000 / (petTime - endWaitTime));
                petStates = WbMgPetCleanStates.end;
            }
            else
                isRunning = true;
        }
        else
            controlHosePipe();
    }

    void splashPet()
    {

        // Once no dirty face is left, the hose is ignored, the success sound plays once and
        // timeAfterSuccess counts up.
        if (dirtyFaces == 0)
        {
            timeAfterSuccess += Time.deltaTime;

            if (phaseSoundPlayed == false)
            {
                stopSound(8);
                stopSound(4);
                playSound(7);
                phaseSoundPlayed = true;
                emitter.emit = false;
            }
        }
        else
            controlHosePipe();

        // timeAfterSuccess only grows after the last face is clean, so this branch starts the
        // sponge phase two seconds later.
        if (timeAfterSuccess >= timeToWaitAfterSuccess)
        {
            timeAfterSuccess = 0;
            // Clears the timer and sound flag so cleanPet can reuse them, then turns every face
            // into a bubble emitter for the sponge phase.
            phaseSoundPlayed = false;
            //start part two
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt1");
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt2");
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt3");
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt4");
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt5");
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt6");
            addMeshParticleEmitter(dirtFacesPrefix + "_dirt7");

            // Moves sponge and bucket to their play positions and the hose to its local origin,
            // the reverse of what cleanPet does when its phase ends.
            goFoaSponge.transform.localPosition = new Vector3(-1554.506f, yPos, zPos);
            goFoaSponge.transform.localEulerAngles = new Vector3(0.0f, 0f, 90.0f);
            goFoaBucket.transform.localPosition = new Vector3(-1554.506f, 0, -2405.658f);
            goFoaBucket.transform.localEulerAngles = new Vector3(0f, 90f, 0.0f);
            goHosepipe.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            // Both bars restart at 0, and the GUI switches to its other bar layout for the next
            // phase.
            statusBarVertical.reset();
            statusBarHorizontal.reset();
            ((WbMgCleanBigGui)gui).switchStatusBar();
            this.tellChildrenStateStatusbar(true);
            goParticleBubbles.transform.particleEmitter.emit = true;
            petStates = WbMgPetCleanStates.cleanPet;
        }
    }

    public void cleanPet()
    {
        // Once seven faces report bubbles, the phase waits two seconds and switches to rinsing;
        // until then the sponge follows the pointer.
        if (bubbleFaces >= 7)
        {
            this.timeAfterSuccess += Time.deltaTime;

            if (phaseSoundPlayed == false)
            {   
                stopSound(6);
                stopSound(5);
                playSound(7);
                phaseSoundPlayed = true;
            }

            if (this.timeAfterSuccess >= this.timeToWaitAfterSuccess)
            {
                phaseSoundPlayed = false;
                this.timeAfterSuccess = 0;
                petStates = WbMgPetCleanStates.splashPetBubbles;
                goParticleBubbles.transform.particleEmitter.emit = false;
                goFoaSponge.transform.localPosition = new Vector3(0f, 0f, 0.0f);
                goFoaBucket.transform.localPosition = new Vector3(0, 0f, 0f);
                goHosepipe.transform.localPosition = new Vector3(-1421.241f, 60.112f, -2506.21f);
                statusBarVertical.reset();
                statusBarHorizontal.reset();
                ((WbMgCleanBigGui)gui).switchStatusBar();
                // Every face is put into rinse mode for the hose.
                dirtFaces[0].splashBubbles(true);
                dirtFaces[1].splashBubbles(true);
                dirtFaces[2].splashBubbles(true);
                dirtFaces[3].splashBubbles(true);
                dirtFaces[4].splashBubbles(true);
                dirtFaces[5].splashBubbles(true);
                dirtFaces[6].splashBubbles(true);
                cursor.showCursor(false);
            }
        }

        else
        {
            // Sound 5 plays while the pointer is over any face and stops otherwise.
            if (dirtFaces[0].getMouseOver() || dirtFaces[1].getMouseOver() || dirtFaces[2].getMouseOver() || dirtFaces[3].getMouseOver()
                || dirtFaces[4].getMouseOver() || dirtFaces[5].getMouseOver() || dirtFaces[6].getMouseOver())
            {
                if (isSoundPlaying(5) == false)
                {
                    playSound(5);
                }
            }
            else
            {
                stopSound(5);
            }


            // The sponge follows the pointer projected 220 units in front of the scene camera,
            // with x held at -1554.506.
            zPos = sceneCam.camera.ScreenToWorldPoint(new Vector3(WbInputProvider.currentProvider.getControllerPointerPosition().x,
                    WbInputProvider.currentProvider.getControllerPointerPosition().y, 220)).z;

            yPos = sceneCam.camera.ScreenToWorldPoint(new Vector3(WbInputProvider.currentProvider.getControllerPointerPosition().x,
                    WbInputProvider.currentProvider.getControllerPointerPosition().y, 220)).y;

            // Keeps the sponge at height 7 or above.
            if (yPos < 7f)
            {
                yPos = 7;
            }

            // The bucket area is z between -2445 and -2350 below height 51.5. With a full bar the
            // sponge is held at 51.5 there, so it cannot dip again.
            if (zPos > -2445 && zPos < -2350 && yPos < 51.5 && isStateFull)
            {
                yPos = 51.5f;
            }

            if (startAnimation == false)
            {
                goFoaSponge.transform.localPosition = new Vector3(-1554.506f, yPos, zPos);


                // Entering the bucket area while the bar is not full starts a dip, adds 10 ×
                // deltaTime and starts sound 6.
                if (goFoaSponge.transform.localPosition.z > -2445 &&
                    goFoaSponge.transform.localPosition.y < 51.5 &&
                    goFoaSponge.transform.localPosition.z < -2350 &&
                    isStateFull == false)
                {
                    startAnimation = true;

                    if (isStateFull == false)
                    {
                        statusBarVertical.increase(10 * Time.deltaTime);

                        if (isSoundPlaying(6) == false)
                        {
                            playSound(6);
                        }
                        isStateEmpty = false;
                    }
                }
            }
            else if (startAnimation == true && stopAnimation == false)
            {
                // Leaving the bucket area during a dip marks the dip to stop at its next turn at
                // the top.
                if (!(zPos > -2445 && yPos < 51.5 && zPos < -2350))
                {
                    stopAnimation = true;
                }
            }
            // Runs every frame of this phase, even with no dip active, to handle sound 6 and the
            // faces' empty flag.
            playSpongeAnimation();
        }
    }

    /// <summary>
    /// Turns a registered face into a mesh particle emitter using the bubble material and zero
    /// emission, and tells its WbMgDirtFaces that all faces are clean. resetAllEmitters removes
    /// these components again.
    /// </summary>
    public void addMeshParticleEmitter(string dirtCollider)
    {
        // add mesh emitter
        GameObject.DestroyImmediate(mgPrefabComponent[dirtCollider].renderer);
        // The face's mesh renderer was removed with DestroyImmediate just before; a deferred
        // Destroy would still leave it in place while the ParticleRenderer, itself a renderer, is
        // added.
        mgPrefabComponent[dirtCollider].AddComponent("MeshParticleEmitter");
        mgPrefabComponent[dirtCollider].AddComponent("ParticleAnimator");
        mgPrefabComponent[dirtCollider].AddComponent("ParticleRenderer");

        mgPrefabComponent[dirtCollider].particleEmitter.transform.parent = GameObject.Find(dirtCollider).transform;
        mgPrefabComponent[dirtCollider].particleEmitter.minSize = 0.1f;
        mgPrefabComponent[dirtCollider].particleEmitter.maxSize = 1.0f;
   
        mgPrefabComponent[dirtCollider].particleEmitter.minEnergy = 1.0f;
        mgPrefabComponent[dirtCollider].particleEmitter.maxEnergy = 2.0f;
        // Emission starts at 0, so no bubbles appear until something raises it.
        mgPrefabComponent[dirtCollider].particleEmitter.minEmission = 0.0f;
        mgPrefabComponent[dirtCollider].particleEmitter.maxEmission = 0.0f;

        ParticleRenderer particleRend = (ParticleRenderer)mgPrefabComponent[dirtCollider].GetComponentInChildren(typeof(ParticleRenderer));

        particleRend.material = bubbleMaterial;

        ((WbMgDirtFaces)mgPrefabComponent[dirtCollider].GetComponent("WbMgDirtFaces")).allFacesClean(true);
        


    }

    /// <summary>
    /// Removes the three particle components added by addMeshParticleEmitter; Destroy takes effect
    /// at the end of the frame.
    /// </summary>
    public void resetAllEmitters(string face)
    {
        GameObject.Destroy(mgPrefabComponent[face].GetComponent("MeshParticleEmitter"));
        GameObject.Destroy(mgPrefabComponent[face].GetComponent("ParticleAnimator"));
        GameObject.Destroy(mgPrefabComponent[face].GetComponent("ParticleRenderer"));
    }

    /// <summary>
    /// Registers a scene object by name once; if the key already exists it returns at once, so
    /// gameLogicReset and gameLogicRunning can both call it. The object is hung on the given bone
    /// so it follows the pet's animation, and it gets a MeshCollider plus a WbMgDirtFaces pointing
    /// back here.
    /// </summary>
    public void addMeshCollider(string dirtCollider, string parentPet)
    {
        //ADD MESH COLLIDER 
        if (mgPrefabComponent.ContainsKey(dirtCollider)) return;
        mgPrefabComponent.Add(dirtCollider, GameObject.Find(dirtCollider));
        mgPrefabComponent[dirtCollider].layer = 1;
        mgPrefabComponent[dirtCollider].transform.parent = GameObject.Find(parentPet).transform;
        mgPrefabComponent[dirtCollider].AddComponent("MeshCollider");
        mgPrefabComponent[dirtCollider].AddComponent("WbMgDirtFaces");
        ((WbMgDirtFaces)mgPrefabComponent[dirtCollider].GetComponent("WbMgDirtFaces")).SetParentObject(this);
    }

    /// <summary>
    /// "dirt" lowers dirtyFaces, and "bubbles" and "splashBubbles" raise their counters. Each of
    /// these three adds 14.285714 (100/7) to the horizontal bar, so seven events give 99.999998.
    /// "bubblesAway" sets bubbleFaces back to 0. Every call, whatever the string, adds 100 points.
    /// </summary>
    public void setClean(String faces)
    {
        if (faces == "dirt")
        {
            
                dirtyFaces--;
            
                statusBarHorizontal.increase(14.285714f);
        }

        if(faces == "bubbles")
        {
            statusBarHorizontal.increase(14.285714f);
            bubbleFaces++;
        }
        if (faces == "splashBubbles")
        {
            statusBarHorizontal.increase(14.285714f);
            splashBubbleFaces++;
        }
        if (faces == "bubblesAway")
        {
            bubbleFaces = 0;
        }

        mgPoints += 100;
    }

    /// <summary>
    /// A dip first glides the sponge to height 47 over the bucket centre, then moves it down and up
    /// at 50 units per second. Each frame it is below height 6 adds 30 to the vertical bar. At the
    /// top the dip stops if a stop was requested or the bar is full.
    /// </summary>
    public void playSpongeAnimation()
    {
        if (startAnimation == true)
        {
            this.tellChildrenStateStatusbar(true);
            if (spongeOnRightPosition == false)
            {
                // fading rises by 2 per second, so the glide takes at most half a second (25
                // frames at deltaTime 0.02). At 1 the Lerp lands exactly on (47, -2405.5) and the
                // bobbing starts.
                fading += 2f * Time.deltaTime;

                if (fading > 1)
                {
                    fading = 1;
                }

                goFoaSponge.transform.localPosition = new Vector3(goFoaSponge.transform.localPosition.x, Mathf.Lerp(goFoaSponge.transform.localPosition.y, 47, fading), Mathf.Lerp(goFoaSponge.transform.localPosition.z, -2405.5f, fading));

                if (fading == 1)
                {
                    fading = 0;
                    spongeOnRightPosition = true;
                }
            }

            if (spongeOnRightPosition == true)
            {
                if (goFoaSponge.transform.localPosition.y < 6f)
                {
                    goParticleBubbles.particleEmitter.worldVelocity = new Vector3(0, 30, 0);
                    spongeOnGround = true;
                    statusBarVertical.increase(30);
                }

                // The turn at the top clears spongeOnGround so the sponge heads down again. When a
                // dip ends here, the next cleanPet frame moves the sponge back to the pointer.
                if (goFoaSponge.transform.localPosition.y > 49f && spongeOnGround)
                {
                    spongeOnGround = false;

                    if (stopAnimation || isStateFull)
                    {
                        stopAnimation = false;
                        startAnimation = false;
                        spongeOnRightPosition = false;
                        isStateEmpty = false;
                    }

                    goParticleBubbles.particleEmitter.worldVelocity = new Vector3(0, 10, 0);
                }

                if (spongeOnGround == false)
                {
                    goFoaSponge.transform.localPosition -= new Vector3(0, 50 * Time.deltaTime, 0);
                }

                else
                {
                    goFoaSponge.transform.localPosition += new Vector3(0, 50 * Time.deltaTime, 0);
              
                }
            }
        }
        else
        {
            // Outside a dip, sound 6 stops and, if the bar holds something, the faces are told it
            // is not empty.
            this.stopSound(6);
            goParticleBubbles.particleEmitter.worldVelocity = new Vector3(0, 10, 0);

            if (isStateEmpty == false)
            {
                this.tellChildrenStateStatusbar(false);
            }
        }
    }

/// <summary>
/// Forwards the flag to all seven faces, so dirtFaces must be filled first.
/// </summary>
public void tellChildrenStateStatusbar(bool state)
    {
            dirtFaces[0].statusbarEmpty(state);
            dirtFaces[1].statusbarEmpty(state);
            dirtFaces[2].statusbarEmpty(state);
            dirtFaces[3].statusbarEmpty(state);
            dirtFaces[4].statusbarEmpty(state);
            dirtFaces[5].statusbarEmpty(state);
            dirtFaces[6].statusbarEmpty(state);

    }

    /// <summary>
    /// Drains 0.8 from the vertical bar per call and clears the full flag.
    /// </summary>
    public void subVerticalStatusBar()
    {
        statusBarVertical.decrease(0.8f);
        isStateFull = false;
    }

    /// <summary>
    /// Starts the pet's "false" clip with sound 3 while the hose emits, unless that clip is already
    /// playing.
    /// </summary>
    public void playAni()
    {
        if (emitter.emit == true && selectedAnimal.animation.IsPlaying("false") == false)
        {
            selectedAnimal.animation.CrossFade("false", 0.1f);
            playSound(3);
        }
    }

    public enum WbMgCleanBigPetType
    {
        Foal, Horse, Dog
    }
}
