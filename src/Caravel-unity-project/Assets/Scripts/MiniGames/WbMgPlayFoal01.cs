/*
 * Runs a timed mini-game in which the player walks a foal around a waypoint path by holding the
 * fire button with the pointer on the path near the foal's current or next waypoint.
 * gameLogicRunning is a per-frame state machine: Paused shows the round banner, Zooming lowers the
 * camera to the foal, Countdown waits for the GUI, Running handles input, Particle plays an
 * effect, and Blending calls newRound, which loads a path and re-enters Paused. doAction,
 * makeMovement, makeDirection and calcTargetPosition share the waypoint index nr, the speed factor
 * scaleVelocity and the heading vec.
 */
using UnityEngine;
using System.Collections.Generic;


public class WbMgPlayFoal01 : WbMgPetMaster
{
    /// <summary>
    /// Phases of a round; gameLogicRunning switches on playState every frame, and newRound always
    /// leaves it at Paused.
    /// </summary>
    private enum WbMgPlayFoalStates
    {
        Initializing        = 0,
        Running             = 1,
        Paused              = 2,
        Starting            = 3,
        Countdown           = 4,
        Zooming             = 5,
        Blending            = 6,
        Particle            = 7,
    }

    /// <summary>
    /// Walk and Idle record which animation was last cross-faded, so each is started only on a
    /// change; False marks a wrong input until the "false" animation has finished.
    /// </summary>
    private enum FoalStates
    {
        Idle                =0,
        Walk                =1,
        False               =2,
    }

    /// <summary>
    /// Remaining time in seconds: 90 after reset, decreased only in the Running phase, and the game
    /// stops once it drops below zero.
    /// </summary>
    public float playTime;
    private WbMgPlayFoalStates playState;

    private bool started;
    private FoalStates foalState;
    /// <summary>
    /// Filled by the path-layer raycast in doAction.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Filled by the groundplane raycast that places the cursor marker.
    /// </summary>
    private RaycastHit hitGround;
    /// <summary>
    /// Index of the waypoint the foal is heading for; makeMovement advances it modulo
    /// countPathObjects, so it wraps from the last waypoint to 0.
    /// </summary>
    private int nr;
    /// <summary>
    /// Raycast bit masks built from layer numbers in gameLogicInitializing, e.g. layer 8 gives 1
    /// &lt;&lt; 8 = 256.
    /// </summary>
    private int pathLayer;
    private int groundplaneLayer;
    public GUIStyle style;
    public Texture2D stopTexture;
    public Texture2D arrowTexture;

    /// <summary>
    /// Smoothing time for Mathf.SmoothDampAngle when the foal turns toward targetAngle.
    /// </summary>
    public float smooth;
    public float smoothTarget;
    private Vector3 vec;
    /// <summary>
    /// Yaw in degrees the foal turns toward, set by makeDirection.
    /// </summary>
    private float targetAngle;
    private float yAngle;
    private float yVelocity;
    private float dampedAngle;
    private string playStringTime;

    /// <summary>
    /// Returned by gameLogicRunning; false ends the game.
    /// </summary>
    private bool isRunning = true;
    private bool isTimeOn;
    private int round;

    private bool falseRunning;
    /// <summary>
    /// Seconds spent in the current Paused or Particle phase; set back to 0 when either phase is
    /// left.
    /// </summary>
    private float pauseTime;
    private int countPathObjects;
    /// <summary>
    /// World positions of the current path's waypoints, in the order of the children transform1_1,
    /// transform1_2 and so on.
    /// </summary>
    private Vector3[] pathObjectsPosition;

    private Vector3 pathPosition;
    /// <summary>
    /// Set on reset; the first Running frame afterwards only places the cursor and camera and
    /// returns.
    /// </summary>
    private bool firstCall;
    public float overviewTime;
    /// <summary>
    /// Camera offset both upward and along +z from the LookAt object, so the camera looks down at
    /// 45 degrees; 800 at round start, damped down to watchingHeight.
    /// </summary>
    public float cameraHeight;
    public float watchingHeight;
    // cursor
    public float minDistanceFoalCursor;
    /// <summary>
    /// Outer limit for a valid cursor: distance from the foal to the target marker plus 50.
    /// </summary>
    private float maxDistanceFoalCursor;
    private float distanceFoalCursor;
    
    // Foal
    public float foalVelocity;
    /// <summary>
    /// Speed factor applied to vec, damped toward targetVelocity (0 or 1) in makeMovement and
    /// clamped to at most 1.
    /// </summary>
    private float scaleVelocity;
    private float targetVelocity;

    /// <summary>
    /// Velocity state kept between frames by Mathf.SmoothDamp for the speed factor and the zoom.
    /// </summary>
    private float vel;
    private float velZoom;
    private float smoothTimeVel;
    private int random;

    private float lookAtX;
    private float lookAtZ;

    private float velLookX;
    private float velLookZ;
    private Ray ray;
    /// <summary>
    /// Path length ahead of the foal at which calcTargetPosition places the target marker.
    /// </summary>
    public float distanceTarget;

    public GUIStyle blendTexture;
    private bool isCountdownStarted;

    private GameObject groundplane;
    public GameObject particle;
    public GameObject ground;
    public GameObject target;
    public GameObject cursorObj;
    public GameObject[] path;

    private bool stateInitialized;
    public GameObject alphaMaskProviderGameObject;
    private WbMgPlayFoal01AlphaMaskProvider alphaMaskProvider;
    private bool showRound;

    private Vector3 targetLookAt;

    /**************************************************/
    /**************** Minigame StandardFnct ***********/
    /**************************************************/
    protected override void gameLogicReset()
    {
        // Puts every round and scoring field back to its start value, then loads round 1; round
        // must be 0 here because newRound increments it before using it as an index.
        gui.resetGuiFading();

        // Parks the cursor marker at y -5 until the Running phase moves it onto the ground again.
        cursorObj.transform.position = new Vector3(0, -5, 0);

        ((WbMgPlayFoal01Gui)gui).resetRound();

        playTime = 1.5f * 60;           // anderthalb Minuten spielzeit
        cursor.showCursor(false);
        playState = WbMgPlayFoalStates.Initializing;
        foalState = FoalStates.Idle;
        started = false;
        nr = 0;
        isRunning = true;
        isTimeOn = false;
        round = 0;
        falseRunning = false;
        pauseTime = 0.0f;
        firstCall = true;

        // camera
        watchingHeight = 400;
        vel = 0f;

        // camera looker
        velLookX = 0;
        velLookZ = 0;
        isCountdownStarted = false;

        // reset points
        mgPoints = 0;
        gui.setPoints((int)mgPoints);             // punkte der GUI auf 0 setzen!
        // The GUI receives (int)(playTime * 60), the same conversion gameLogicRunning uses, so 90
        // seconds is passed as 5400.
        gui.setTime( WbMgMaster.ConvertTimeToString( (int)(playTime * 60) ) ); // time der GUI setzen
        newRound();
    }

    protected override void sceneSetup()
    {
        base.sceneSetup();

        cursor.showCursor(false);
        /* Prefabs als GameObject benennen und in gameComponent-Dictionary! zuweisen-------------*/
        mgPrefabComponent.Add("Path", new GameObject());
        // The placeholder added just above lets newRound Destroy and replace the "Path" entry on
        // its first call; "LookAt" is the object the camera always aims at.
        mgPrefabComponent["Path"].name = "Mg_PlayFoal01_Path";
        mgPrefabComponent.Add("LookAt", new GameObject());
        mgPrefabComponent["LookAt"].name = "Mg_PlayFoal01_LookAt";

        particle.name = "Mg_PlayFoal01_Particles";
        ground.name = "Mg_PlayFoal01_Area";
        // Looked up by hierarchy path; newRound, gameLogicInitializing and sceneRestore all use
        // this reference.
        groundplane = GameObject.Find("Mg_PlayFoal01_Area/hotwire_groundplane");
        target.transform.localScale = new Vector3(7, 7, 7);
        target.name = "Mg_PlayFoal01_Target";
        cursorObj.transform.localScale = new Vector3(5, 5, 5);
        cursorObj.name = "Mg_PlayFoal01_Cursor";

        // kamera nach oben, dann reinzoomen!
        sceneCam.transform.localPosition = new Vector3(mgPrefabComponent["LookAt"].transform.position.x, mgPrefabComponent["LookAt"].transform.position.y + cameraHeight, mgPrefabComponent["LookAt"].transform.position.z + cameraHeight);
        // Plays the wrong-input animation once, so IsPlaying("false") turns false again and the
        // Running phase can leave FoalStates.False.
        selectedAnimal.animation["false"].wrapMode = WrapMode.Once;

        // Alphamask Provider
        alphaMaskProviderGameObject.name = "Mg_PlayFoal01_AlphaMaskProvider";
        // Must be assigned before the newRound call below, which reads the provider's mask arrays.
        alphaMaskProvider = (WbMgPlayFoal01AlphaMaskProvider)alphaMaskProviderGameObject.GetComponent("WbMgPlayFoal01AlphaMaskProvider");

        newRound();
    }

    protected override void gameLogicInitializing()
    {
        hit = new RaycastHit();
        // Raycast-Masken: die Layer des Weges und der Wiese
        pathLayer = 1 << path[0].layer;
        groundplaneLayer = 1 << groundplane.layer;
    }

    private void newRound()
    {
        // Clears the flag so the next Countdown phase starts the GUI countdown again.
        isCountdownStarted = false;

        // hier neue Runde laden
        random = Random.Range(1, 4);
        round++;

        #region aufräumen
        // Destroys the previous round's path instance, or the placeholder on the first call,
        // before the replacement is instantiated.
        Destroy(mgPrefabComponent["Path"]);
        #endregion
        #region instanziieren

        mgPrefabComponent["Path"] = (GameObject)Instantiate(path[round*random-1]);

        // The three ground blend masks use the same index as the path, so masks and path always
        // come from the same slot.
        groundplane.renderer.material.SetTexture("_Mask1", alphaMaskProvider.alphamask_grass[round * random - 1]);
        groundplane.renderer.material.SetTexture("_Mask2", alphaMaskProvider.alphamask_filthygrass[round * random - 1]);
        groundplane.renderer.material.SetTexture("_Mask3", alphaMaskProvider.alphamask_lehm[round * random - 1]);

        #endregion

        // The waypoint count comes from the WbMgPath component of the new instance; children named
        // transform1_1 to transform1_N are then read in that order.
        countPathObjects = ((WbMgPath)(mgPrefabComponent["Path"].GetComponent("WbMgPath"))).countPathObjects;
        pathObjectsPosition = new Vector3[countPathObjects];
        #region setzen der Wegpunkte
        for (int i = 0; i < countPathObjects; i++)
        {
            pathObjectsPosition[i] = mgPrefabComponent["Path"].transform.Find("transform1_" + (i + 1)).position;
        }
        #endregion

        // Starts the foal on waypoint 0 facing waypoint 2, so a path needs at least three
        // waypoints. nr is 0 here in every round, because a round only ends when nr wraps to 0, so
        // the first makeMovement frame at speed 0.5 or more credits waypoint 0 at once and sets
        // the first heading.
        selectedAnimal.transform.position = pathObjectsPosition[0];
        selectedAnimal.transform.LookAt(pathObjectsPosition[2]);

        calcTargetPosition();

        // Valid cursor range for doAction; makeMovement recomputes it on every moving frame.
        maxDistanceFoalCursor = Vector3.Distance(selectedAnimal.transform.position, target.transform.position) + 50;

        velZoom = 0;
        smoothTimeVel = 0.01f;
        scaleVelocity = 0;
        falseRunning = false;
        started = false;
        cameraHeight = 800;

        mgPrefabComponent["LookAt"].transform.position = new Vector3(83.3f, 0, -99162f);

        // Seeds the damped look-at coordinates that zoomIn moves toward the foal.
        lookAtX = mgPrefabComponent["LookAt"].transform.position.x;
        lookAtZ = mgPrefabComponent["LookAt"].transform.position.z;

        // Same placement as moveCam: cameraHeight above and cameraHeight along +z from the LookAt
        // object, 800 and 800 at round start.
        sceneCam.transform.localPosition = new Vector3(mgPrefabComponent["LookAt"].transform.position.x, mgPrefabComponent["LookAt"].transform.position.y + cameraHeight, mgPrefabComponent["LookAt"].transform.position.z + cameraHeight);
        sceneCam.transform.LookAt(mgPrefabComponent["LookAt"].transform);
        playState = WbMgPlayFoalStates.Paused;
    }

    private void setupParticles()
    {
        // Places the particle object 130 units above and 30 units ahead of the foal, turned the
        // same way.
        particle.transform.position = selectedAnimal.transform.position + (new Vector3(0, 130, 0) + (selectedAnimal.transform.forward * 30));
        particle.transform.eulerAngles = selectedAnimal.transform.eulerAngles;
    }

    protected override bool gameLogicRunning()
    {
        if (!isTimeOn)
            isTimeOn = true;

        // Once time is out the foal idles and isRunning becomes false, which this method returns;
        // the phase switch is skipped from then on.
        if (playTime < 0)
        {
            selectedAnimal.animation.CrossFade("idle", 0.2f);
            target.renderer.material.SetTexture("_MainTex", stopTexture);

            foalState = FoalStates.Idle;

            isRunning = false;
            WbMessageConsole.printMessage("MG-Spielen Zeit abgelaufen.", WbMessageType.Info);
        }
        else
        {
            switch (playState)
            {
                case WbMgPlayFoalStates.Paused:
                    // Holds the overview for overviewTime seconds; showRound makes the GUI banner
                    // start only once per pause, and hideRound slides it out when zooming begins.
                    if (pauseTime < overviewTime)
                    {
                        pauseTime += Time.deltaTime;
                        if (!showRound)
                        {
                            ((WbMgPlayFoal01Gui)gui).newRound();
                            showRound = true;
                        }
                    }
                    else
                    {
                        playState = WbMgPlayFoalStates.Zooming;
                        pauseTime = 0.0f;
                        ((WbMgPlayFoal01Gui)gui).hideRound();
                        showRound = false;
                    }
                    break;
                case WbMgPlayFoalStates.Particle:
                    // Emits particles for 3 seconds after a path is finished; after round 3 the
                    // game ends, otherwise Blending loads the next path on the next frame.
                    if (pauseTime < 3.0f)
                    {
                        particle.particleEmitter.emit = true;
                        pauseTime += Time.deltaTime;
                    }
                    else
                    {
                        particle.particleEmitter.emit = false;
                        if (round == 3)
                        {
                            isRunning = false;
                            isTimeOn = false;
                        }
                        else
                        {
                            playState = WbMgPlayFoalStates.Blending;
                            pauseTime = 0.0f;
                        }
                    }

                    break;
                case WbMgPlayFoalStates.Zooming:
                    zoomIn();
                    // SmoothDamp only approaches watchingHeight, so the phase ends within 0.5
                    // units and snaps the height to the exact value.
                    if (cameraHeight < watchingHeight + 0.5f)
                    {
                        cameraHeight = watchingHeight;
                        mgPrefabComponent["LookAt"].transform.position = selectedAnimal.transform.position;
                        playState = WbMgPlayFoalStates.Countdown;
                    }
                    break;
                case WbMgPlayFoalStates.Countdown:
                    // The countdown starts once per round; stateInitialized makes the switch to
                    // Running happen only once, when the GUI reports the game running.
                    if (!isCountdownStarted)
                    {
                        isCountdownStarted = true;
                        gui.countdownStart();
                        stateInitialized = false;
                    }

                    if (gui.isGameRunning() && !stateInitialized)
                    {
                        gui.resetCountdown();
                        playState = WbMgPlayFoalStates.Running;
                        stateInitialized = true;
                    }

                    // Returning here skips the time and points update at the end of the method
                    // while the countdown runs.
                    return true;
                case WbMgPlayFoalStates.Running:

                    // Kept in a field because doAction casts the same ray against the path layer
                    // later in this frame.
                    ray = sceneCam.camera.ScreenPointToRay(WbInputProvider.currentProvider.getControllerPointerPosition());

                    if (Physics.Raycast(ray, out hitGround, Mathf.Infinity, groundplaneLayer))
                    {
                        // Lerp factor deltaTime * 20 makes the cursor trail the pointer's ground
                        // hit; its y is then pinned at 7.
                        cursorObj.transform.position = Vector3.Lerp(cursorObj.transform.position, hitGround.point, Time.deltaTime * 20);
                        cursorObj.transform.position = new Vector3(cursorObj.transform.position.x, 7, cursorObj.transform.position.z);
                    }

                    moveCam();

                    #region firstCall
                    if (firstCall)
                    {
                        firstCall = false;
                        return true;
                    }
                    #endregion

                    // During a wrong input nothing moves until the one-shot "false" animation
                    // ends; then the speed factor is zeroed and the foal is Idle again.
                    if (foalState != FoalStates.False)
                    {
                        #region Klockern des Fohlens (action)
                        doAction();
                        #endregion
                    }
                    else
                    {
                        if (!selectedAnimal.animation.IsPlaying("false"))
                        {
                            falseRunning = false;
                            scaleVelocity = 0;
                            targetVelocity = 1;
                            foalState = FoalStates.Idle;
                        }
                    }
                    // Time runs only here and not on the firstCall frame, so overview, zoom,
                    // countdown and particles cost no play time.
                    playTime -= Time.deltaTime;
                    break;
                case WbMgPlayFoalStates.Blending:
                    newRound();
                    break;
            }

            playStringTime = WbMgMaster.ConvertTimeToString( (int)(playTime * 60) );
            gui.setTime(playStringTime);

            gui.setPoints((int)mgPoints);
        }
        return isRunning;
    }

    protected override void gameLogicPaused()
    {
        // Freezes the foal by setting every animation state's speed to 0 and shows the cursor;
        // gameLogicContinue sets speed 1 and hides it.
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 0;
        }
        cursor.showCursor(true);
    }

    protected override void gameLogicContinue()
    {
        foreach (AnimationState state in selectedAnimal.animation)
        {
            state.speed = 1;
        }
        cursor.showCursor(false);
    }

    private void zoomIn()
    {
        // Damps the look-at point's x and z toward the foal and the height toward watchingHeight,
        // each with 0.3 s smoothing, then places the camera; runs once per Zooming frame.
        lookAtX = Mathf.SmoothDamp(lookAtX, selectedAnimal.transform.position.x, ref velLookX, 0.3f);
        lookAtZ = Mathf.SmoothDamp(lookAtZ, selectedAnimal.transform.position.z, ref velLookZ, 0.3f);
        mgPrefabComponent["LookAt"].transform.position = new Vector3(lookAtX, 0, lookAtZ);
        cameraHeight = Mathf.SmoothDamp(cameraHeight, watchingHeight, ref velZoom, 0.3f);
        moveCam();
    }

    private void moveCam()
    {
        // Places the camera cameraHeight above and cameraHeight along +z from the LookAt object
        // and aims it there, giving a 45 degree view down.
        sceneCam.transform.localPosition = new Vector3(mgPrefabComponent["LookAt"].transform.position.x, mgPrefabComponent["LookAt"].transform.position.y + cameraHeight, mgPrefabComponent["LookAt"].transform.position.z + cameraHeight);
        sceneCam.transform.LookAt(mgPrefabComponent["LookAt"].transform);
    }

    protected void doAction()
    {
        // While playing, the camera follows the foal directly.
        mgPrefabComponent["LookAt"].transform.position = selectedAnimal.transform.position;

        #region alle Algorithmen für die Wegfindung
        // The pointer must hit the path layer, its distance to the foal must lie strictly between
        // minDistanceFoalCursor and maxDistanceFoalCursor, and the hit must be within 100 units of
        // waypoint nr or the next one for the foal to accelerate; on the last waypoint waypoint 1
        // is checked in place of the wrapped index 0. In range but far from those waypoints leaves
        // targetVelocity unchanged.
        if (WbInputProvider.currentProvider.getFireButton() && !falseRunning)
            {
                // maus position ermitteln
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, pathLayer))
            {
                // distanz tierposition-cursor bestimmen
                distanceFoalCursor = Vector3.Distance(hit.point, selectedAnimal.transform.position);

                // prüfung ob cursor auf einer gültigen position liegt (steht)
                // min & max gültige entfernung des cursors
                if (distanceFoalCursor < maxDistanceFoalCursor &&
                    distanceFoalCursor > minDistanceFoalCursor)
                {
                    // letztes Wegobjekt des Pfades und cursor nahe wegobjekt nr o. wegobjekt 1?
                    if (nr == countPathObjects - 1 &&
                        (Vector3.Distance(hit.point, pathObjectsPosition[nr]) < 100 || Vector3.Distance(hit.point, pathObjectsPosition[1]) < 100))
                    {
                        // cursor am wegobjekt, Pferd soll laufen
                        targetVelocity = 1.0f;
                    }
                    // Position cursor => wegobjekt nr o. naechstes wegobjekt?
                    else if (Vector3.Distance(hit.point, pathObjectsPosition[nr]) < 100 || Vector3.Distance(hit.point, pathObjectsPosition[(nr + 1) % countPathObjects]) < 100)
                    {
                        // cursor am wegobjekt, Pferd soll laufen
                        targetVelocity = 1.0f;
                    }
                }
                else
                {
                    // Cursor too near or too far from the foal: it slows down.
                    targetVelocity = 0.0f;
                }

                // setze neue Daten, bewege das tier!
                makeMovement();
            }
                // cursor liegt außerhalb des "erlaubten" bereichs (false-mode)
            else
            {
                // Holding the button with the pointer off the path is a wrong input: rumble, the
                // "false" animation with idle queued after it, sound 4 in place of sound 3, and
                // FoalStates.False, which suspends doAction until the animation ends.
                WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.FoalFaultRumble);

                // ton starten für falsch eingabe
                selectedAnimal.animation.CrossFade("false", 0.2f);
                target.renderer.material.SetTexture("_MainTex", stopTexture);

                stopSound(3);
                playSound(4);

                selectedAnimal.animation.CrossFadeQueued("idle", 0.2f, QueueMode.CompleteOthers);

                foalState = FoalStates.False;
            }
        }
        // button nicht betätigt
        else
        {
            // Without the button the foal always decelerates.
            targetVelocity = 0.0f;
            makeMovement();
        }
        #endregion
    }

    /**************************************************/
    /**************** Minigame Functions **************/
    /**************************************************/


    private void makeDirection()
    {
        // Sets vec from the foal to waypoint nr with length foalVelocity, its speed in units per
        // second at full speed. Vector3.Angle is unsigned, so the sign of determinant picks the
        // side: forward (0,0,1) and vec (1,0,0) give 0*0 - 1*1 = -1, so targetAngle is the current
        // yaw + 90, a right turn.
        vec = (pathObjectsPosition[nr] - selectedAnimal.transform.position);
        vec.Normalize();

        vec = vec * foalVelocity;

        yAngle = Vector3.Angle(selectedAnimal.transform.forward, vec);
        
        // determinante
        if (  determinant(selectedAnimal.transform.forward, vec) < 0 )
        {
            targetAngle = selectedAnimal.transform.eulerAngles.y + yAngle;
        }
        else
        {
            targetAngle = selectedAnimal.transform.eulerAngles.y - yAngle;
        }
    }

    private void makeMovement()
    {
        // Geschwindigkeitsumsetzung vorbereiten
        if (targetVelocity != 0.0f)
            smoothTimeVel = 0.01f;
        else
            smoothTimeVel = 0.5f;

        // Accelerates with 0.01 s smoothing and brakes with 0.5 s; SmoothDamp can overshoot, hence
        // the clamp to 1 below. Below 0.5 the foal neither moves nor turns.
        scaleVelocity = Mathf.SmoothDamp(scaleVelocity, targetVelocity, ref vel, smoothTimeVel);

        // Maximum setzen!
        if (scaleVelocity > 1)
            scaleVelocity = 1;

        // Geschwindigkeit groß genug, um weiterzumachen
        if (scaleVelocity >= 0.5)
        {
            // wegobjekt nr erreicht => umorientieren
            if (Vector3.Distance(selectedAnimal.transform.position, pathObjectsPosition[nr]) < 20)
            {
                // punkte gutschreiben
                mgPoints += 40;

                // hole neues Wegobjekt
                nr = (nr + 1) % countPathObjects;

                // "ende" wegobjekte erreicht, spiel vorbei
                if (started && nr == 0)
                {
                    // bonuspunkte gutschreiben
                    switch (round)
                    {
                        // Path bonus by round, on top of 40 per waypoint: a round 2 path with 6
                        // waypoints credits waypoints 0 to 5, then nr wraps to 0 and ends the
                        // path, so 6 * 40 + 200 = 440 points.
                        case 1: mgPoints += 100; break;
                        case 2: mgPoints += 200; break;
                        case 3: mgPoints += 500; break;
                    }

                    // reset
                    vec = Vector3.zero;

                    // informiere über erfolg!
                    WbMessageConsole.printMessage("Mg Spielen Ziel erreicht", WbMessageType.Info);
                    // Zeroing vec and clearing started stop movement; the Particle phase takes
                    // over from here.
                    started = false;

                    // spiele  idle ab, ende vom spiel. sprich stoppe andere sound/animations
                    stopSound(3);
                    selectedAnimal.animation.CrossFade("idle", 0.2f);

                    // stop animation
                    target.renderer.material.SetTexture("_MainTex", stopTexture);

                    foalState = FoalStates.Idle;

                    // erzeuge partikel
                    setupParticles();
                    playState = WbMgPlayFoalStates.Particle;
                    playSound(5);


                    // Parks the cursor marker at y -5 until the next Running phase.
                    cursorObj.transform.position = new Vector3(0, -5, 0);
                }
                // keine richtung erreicht, bestimme neue richtung & set neuen vector
                else
                {
                    // The first arrival is at waypoint 0, where the foal starts, so only a later
                    // wrap to 0 counts as finishing the path.
                    if (!started)
                    {
                        started = true;
                    }
                    makeDirection();
                }
            }

            #region calc targetObj & distance
            // bestimme neue target-position & distanzen
            calcTargetPosition();  // SetTarget + LookAt target
            #endregion

            // maximale distanz des cursor zum tier
            maxDistanceFoalCursor = Vector3.Distance(selectedAnimal.transform.position, target.transform.position) + 50;

            // bewege das tier
            selectedAnimal.transform.position += vec * scaleVelocity * Time.deltaTime;

            // rotiere das tier
            dampedAngle = Mathf.SmoothDampAngle(selectedAnimal.transform.eulerAngles.y, targetAngle, ref yVelocity, smooth);
            // Only yaw is damped toward targetAngle; x and z rotations are kept.
            selectedAnimal.transform.eulerAngles = new Vector3(selectedAnimal.transform.eulerAngles.x, dampedAngle, selectedAnimal.transform.eulerAngles.z );
            
            // Tieranimation:
            if (vec.magnitude != 0.0f && foalState != FoalStates.Walk)
            {
                // Walk starts only once vec is nonzero, i.e. after the first waypoint set a
                // heading, and only on a change of state; the target marker shows the arrow
                // texture while walking.
                selectedAnimal.animation.CrossFade("walk", 0.2f);
                target.renderer.material.SetTexture("_MainTex", arrowTexture);

                playSound(3);

                foalState = FoalStates.Walk;
            }

            // Walk playback scales with speed, 1.15 at full speed.
            selectedAnimal.animation["walk"].speed = scaleVelocity * 1.15f;
        }
        else
        {
            // Because this sets targetVelocity to 1, a later frame on which doAction leaves the
            // value unchanged (cursor in range but near no waypoint) accelerates the foal again.
            targetVelocity = 1.0f;

            if (foalState != FoalStates.Idle)
            {
                //stop sound!
                stopSound(3);

                selectedAnimal.animation.CrossFade("idle", 0.2f);
                target.renderer.material.SetTexture("_MainTex", stopTexture);

                foalState = FoalStates.Idle;
            }
        }
    }
    private float determinant ( Vector3 vec1, Vector3 vec2 )
    {
        // Cross product of the x and z parts; negative when vec2 points clockwise of vec1 seen
        // from above.
        return vec1.x * vec2.z - vec2.x * vec1.z;
    }

    private void calcTargetPosition()
    {
        // Places the target marker distanceTarget along the path ahead of the foal. calcDist
        // starts as the distance to waypoint nr and the loop adds whole segments, wrapping the
        // index, until it reaches distanceTarget; the marker is then moved from waypoint last
        // toward waypoint i by the remainder, plus one unit up. Example: distanceTarget 50, foal
        // 30 from waypoint nr, next segment 100: the loop runs once (130), calcDist drops to 30
        // and then -20, and -20 / -100 = 0.2 puts the marker 20 units past waypoint nr.
        int i = nr;
        float calcDist;

        calcDist = Vector3.Distance(selectedAnimal.transform.position, pathObjectsPosition[nr]);

        // p2-p1 nach vorne unendlich lange gehen
        target.transform.position = pathObjectsPosition[(i - 1 + countPathObjects) % countPathObjects];
        while (calcDist < distanceTarget)
        {
            target.transform.position = pathObjectsPosition[i];
            i = (i + 1) % countPathObjects;
            calcDist = calcDist + Vector3.Distance(pathObjectsPosition[i], pathObjectsPosition[(i - 1 + countPathObjects) % countPathObjects] );
        }

        // "letzte" Wegkomponenten
        int last = (i - 1 + countPathObjects) % countPathObjects;
        calcDist = calcDist - Vector3.Distance(pathObjectsPosition[i], pathObjectsPosition[last]);

        // Rückrechnung
        Vector3 diffVec = ( (pathObjectsPosition[i] - pathObjectsPosition[last]) );

        calcDist -= distanceTarget;
        //Relatives Verhältnis bestimmen zu p[i] => p[i+1]
        targetLookAt = pathObjectsPosition[i];

        target.transform.LookAt(targetLookAt);
        // After LookAt toward waypoint i, the 180 degree turn makes the marker face back along the
        // path.
        target.transform.Rotate(0, 180, 0);
        target.transform.position += calcDist / (-Vector3.Distance(pathObjectsPosition[i], pathObjectsPosition[last])) * diffVec + (Vector3.up);
    }

    #region sceneRestore
    protected override void sceneRestore()
    {
        // Unsets every ground, cursor and target texture and destroys every object held in
        // mgPrefabComponent, including the current path instance and LookAt, before emptying it.
        WbMessageConsole.printMessage("MiniGame sceneRestore()", WbMessageType.Info);

        #region clearTexture
        groundplane.renderer.material.SetTexture("_MainTex", null);
        groundplane.renderer.material.SetTexture("_MainTex2", null);
        groundplane.renderer.material.SetTexture("_MainTex3", null);
        groundplane.renderer.material.SetTexture("_MainTex4", null);

        groundplane.renderer.material.SetTexture("_Mask1", null);
        groundplane.renderer.material.SetTexture("_Mask2", null);
        groundplane.renderer.material.SetTexture("_Mask3", null);
        
        cursorObj.renderer.material.SetTexture("_MainTex", null);
        target.renderer.material.SetTexture("_MainTex", null);
        #endregion
        #region zerstören
        foreach (KeyValuePair<string, GameObject > item in mgPrefabComponent)
        {
            WbMessageConsole.printMessage("GameObject ( " + item.Value.name + " ) wird zerstoert.", WbMessageType.Info);
            Destroy(item.Value);
        }
        mgPrefabComponent.Clear();

        #endregion
        // Standardaufrufe haben Vorrang, d.h. hier erfolgt die ZUWEISUNG
        base.sceneRestore();
    }
    #endregion
}
