/*
 * Runs a pig-feeding minigame: the player shakes the nunchuk to drop an acorn from a tree, grabs
 * it with the pointer and throws it with a controller jerk, and the pig walks to where it lands
 * and eats it. The acorns are clones held in mgPrefabComponent under the keys "acorn0" onward, and
 * currentAcorn picks the one in play. gameLogicRunning drives each frame through a chain of
 * boolean flags that the helper methods share: shakeTree leads to pickAcorn, then to acornClicked,
 * acornThrowed, and search_acorn with acornAtBottom, and the eating step sets them back to the
 * shake phase. A throw that comes within 70 units of the pig loses the acorn and sends the pig
 * running to a random point. Eating oakCount acorns clears isRunning and adds a bonus that shrinks
 * as the elapsed time grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbMgPlayPig01: WbMgPetMaster
{
	/// <summary>
	/// Seconds since the countdown ended, advanced in gameLogicRunning. The GUI is given
	/// (int)(petTime*60), so 2.5 s is passed as 150, and the final bonus divides by this value.
	/// </summary>
	public float	petTime;

	/// <summary>
	/// Wander area for the pig. getTargetPosition uses only the absolute values, and it takes the x
	/// band from lower/upper and the z band from left/right.
	/// </summary>
	public float	leftBorder;
	public float	rightBorder;
	public float	lowerBorder;
	public float	upperBorder;

	/// <summary>
	/// Cursor image while the pointer is over a grabbable acorn; normalTexture is used in every
	/// other case.
	/// </summary>
	public Texture2D hoverTexture;

	public Texture2D normalTexture;

	/// <summary>
	/// Velocity state for Mathf.SmoothDamp in shakeTheTree. zVel serves the opposite swing, and vel
	/// serves the pig's turning in pigMovement.
	/// </summary>
	private float 	yVel = 0.0f;
	/// <summary>
	/// Scratch values for random offsets; each caller overwrites them before it uses them.
	/// </summary>
	private float 	randomX;
	private float 	randomZ;
	private float 	randomAreaX;
	private float 	randomAreaZ;

	private Vector3 	targetVec;
	private Vector3 	distance;
	private string 		petStringTime;

	/// <summary>
	/// Number of acorn clones. The "acorn"+i keys and the % wrap of currentAcorn assume there is at
	/// least one.
	/// </summary>
	public int 		numberOfAcorns;
	private bool 	idlePlayed;
	/// <summary>
	/// Set when a throw comes too near the pig. While it is true, the pig flees, the warning
	/// particle emits, and the pick, throw, search and eat steps are skipped. pigMovement clears it
	/// when the pig arrives at its target.
	/// </summary>
	private bool 	pigRunAway;
    private bool    acornClicked;

	private float 			vel;
	private float			zVel;
	private float 			destAngleValue;
	private float 			targetAngle = 0.0f;
	private GameObject 		basisJoint;
	private bool			isRunning = true;
	/// <summary>
	/// Count of completed left-then-right nunchuk swings; acornFall needs more than 10.
	/// </summary>
	private int 			numberOfShakes;
	private int				currentAcorn;
	private int				oaksEaten;

	/// <summary>
	/// Throw parabola. x1 and y1 are the horizontal and vertical gaps from the acorn to the
	/// crosshair at release, value_a is -y1/x1², and x1_delta is the horizontal distance flown so
	/// far.
	/// </summary>
	private float			x1;
	private float			x1_delta;
	private float			y1;
	private float			value_a;
	/// <summary>
	/// Unit vector from the acorn to the crosshair, refreshed by pickupAcorn. movementAcorn uses
	/// only its z part, for sideways steering.
	/// </summary>
	private Vector3		distance_z;

	private bool			acornThrowed;
	private bool			newTarget;
	private bool			search_acorn;
	private bool			acornAtBottom;
	/// <summary>
	/// Phase flag that is true while the current acorn still hangs on the tree and shaking is read.
	/// </summary>
	private bool			shakeTree = true;
	private bool			shakedTree;
	/// <summary>
	/// Direction of the last accepted swing; shakeTheTree only accepts the opposite direction next.
	/// </summary>
	private bool			left;
	private float			timeToIdle;
	private float			timeToLeft;
	private float			timeToEatAcorn;
	private bool			pigIsEating;
	/// <summary>
	/// Guards the one-time award in pigEatAcorn. It is false between the award at 4.5 s and the
	/// reset at 6 s.
	/// </summary>
	private bool			hasEatenAcorn = true;
	/// <summary>
	/// True once the acorn lies on the ground and can be grabbed through setCursorOverAcorn.
	/// </summary>
	private bool			pickAcorn;
	/// <summary>
	/// Blocks grabbing and the hover cursor while the game is paused.
	/// </summary>
	private bool			pauseClicked;

	public GameObject 		crossline;
	public GameObject 		oak;
	public GameObject 		acorn;
	public GameObject 		oakHighlight;
	public GameObject 		dustEatParticle;
	public GameObject 		dustFallParticle;
	public GameObject 		oakParticle;
	public GameObject		wrongParticle;

	private bool			isCountdownStarted;
	private bool			countdownFinished;
	/// <summary>
	/// Number of acorns the pig must eat before the game ends.
	/// </summary>
	private int 			oakCount = 2;
	private bool 			stateInitialized;
	/// <summary>
	/// The ground highlight pulses between these two scales.
	/// </summary>
	private float 		smallHighlightScale = 4.0f;
	private float 		bigHighlightScale = 6.0f;
	private bool 			highlightScaleUp = true;
	private float 		highlightTime = 0.0f;

	private bool 			pickupSoundPlayed = false;
	private bool 			fallSoundPlayed = false;
	private ParticleEmitter	dustEatParticleEmitter;
	private int 			oakEatenPoints = 10;

	/// <summary>
	/// Time the warning particle keeps emitting after the pig stops fleeing; emission stops once it
	/// passes 2.5 s.
	/// </summary>
	private float			wrongParticleTime = 0.0f;
	/// <summary>
	/// Seconds since the last swing; the shaking sound stops after 0.5 s without one.
	/// </summary>
	private float 			timeLastTreeShake = 0.0f;
	/// <summary>
	/// Acorns not yet eaten or lost. When it reaches zero, gameLogicRunning puts the whole set back
	/// on the tree.
	/// </summary>
	private int				acornsLeft;
	/// <summary>
	/// Places the fixed scene objects, sets up the animation layers, clones the acorns onto the
	/// tree joint, and hides the pen and the vegetation. sceneRestore undoes the last two steps and
	/// destroys the clones.
	/// </summary>
	protected override void sceneSetup()
	{
		base.sceneSetup();
		crossline.name		= "Mg_PlayPig01_Crossline";
		crossline.transform.localPosition		= new Vector3(3523, -5, -1017);
		crossline.transform.localEulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		crossline.transform.localScale 			= new Vector3(10, 10, 10);

		oak.gameObject.SetActiveRecursively(true);
		oak.name					= "Mg_PlayPig01_Tree";
		oak.transform.localPosition	= new Vector3(3418.45f,29.0f,-1298.0f);
		oak.transform.localEulerAngles = new Vector3(351,194,0);

		oakHighlight.name = "Mg_PlayPig01_OakHighlight";
		oakHighlight.renderer.enabled = false;
        
		// animations for pig;
		selectedAnimal.animation["idle"].wrapMode 	= WrapMode.Loop;
		selectedAnimal.animation["idle"].layer		= 0;
		selectedAnimal.animation["idle"].weight		= 1.0f;

		selectedAnimal.animation["walk"].wrapMode 	= WrapMode.Loop;
		selectedAnimal.animation["walk"].weight 	= 1.0f;
		selectedAnimal.animation["walk"].layer		= 0;

		// Eating plays once on layer 1, above the looping idle and walk on layer 0, so it
		// overrides them while it runs.
		selectedAnimal.animation["eating"].layer 	= 1;
		selectedAnimal.animation["eating"].wrapMode 	= WrapMode.Once;

		dustEatParticle.name	= "Mg_PlayPig01_DustEatParticle";

		oakHighlight.name 		= "Mg_PlayPig01_OakHighlight";

		oakParticle.name 					= "Mg_PlayPig01_OakParticle";
		wrongParticle.name 					= "Mg_PlayPig01_WrongParticle";
		dustFallParticle.name 				= "Mg_PlayPig01_DustFallParticle";
		dustEatParticleEmitter 				= ((ParticleEmitter)dustEatParticle.GetComponent("ParticleEmitter"));

		// The warning particle starts 150 units up at the pig's x/z and is then parented to the
		// pig, so it follows the pig.
		wrongParticle.transform.position	= new Vector3(selectedAnimal.transform.position.x, 100, selectedAnimal.transform.position.z);
		wrongParticle.transform.position 	= wrongParticle.transform.position + new Vector3(0,50.0f,0);
		wrongParticle.transform.parent 		= selectedAnimal.transform;

		// pig movement variables
		basisJoint = GameObject.Find("joint2");

        // create acorns
		for (int i = 0; i < numberOfAcorns; i++)
		{
			// Each clone goes into mgPrefabComponent under "acorn"+i, the key every other method
			// uses to reach it.
			mgPrefabComponent.Add("acorn"+i, ((GameObject)Instantiate(acorn)));						
			mgPrefabComponent["acorn"+i].name 				= "Mg_PlayPig01_Acorn"+i;				
			mgPrefabComponent["acorn"+i].transform.localScale = new Vector3(3,3,3);
			// Parented to the shaking joint, so the tree's swing moves the hanging acorns.
			mgPrefabComponent["acorn"+i].transform.parent  	= basisJoint.transform;	

			// Random.value lies in [0,1], so each offset lies in [0,7]. The local position
			// therefore lands within x -8 to -1 and y -2 to -9.
			randomX = Mathf.Abs(7.0f * UnityEngine.Random.value);
			randomZ = Mathf.Abs(7.0f * UnityEngine.Random.value);

			mgPrefabComponent["acorn"+i].transform.localPosition = Vector3.zero;
			mgPrefabComponent["acorn"+i].transform.localPosition = new Vector3(-8+randomX, -2-randomZ, -1);

			mgPrefabComponent["acorn"+i].AddComponent("WbMgMouseOverAcorn");
			((WbMgMouseOverAcorn)mgPrefabComponent["acorn"+i].GetComponent("WbMgMouseOverAcorn")).SetParentObject(this);
		}
        
		// The pig pen and the vegetation are hidden for the game and shown again in sceneRestore.
		if (WbPen.getPen(WbPenType.PigPen) != null)
		{
			WbPen.getPen(WbPenType.PigPen).showPen(false);
		}
		
		WbVegetation.getInstance().enableVegetation(false);
		GameObject.Find("Mg_PlayPig01_Tree/joint1").renderer.enabled = true;		
	}

	/// <summary>
	/// Freezes every pig animation by setting its speed to zero, marks the pause so no acorn can be
	/// grabbed, and shows the cursor.
	/// </summary>
	protected override void gameLogicPaused()
	{
		foreach(AnimationState state in selectedAnimal.animation)
		{
			state.speed = 0;
		}
		pauseClicked = true;
		cursor.showCursor(true);
	}

	protected override void gameLogicContinue()
	{
		foreach(AnimationState state in selectedAnimal.animation)
		{
			state.speed = 1;
		}
		// A held acorn follows the pointer in place of the cursor, so the cursor is hidden again
		// only in that case.
		pauseClicked = false;

		if(acornClicked)
		{
			cursor.showCursor(false);
		}
	}

	/// <summary>
	/// Brings the game back to its start state. The acorns go back on the tree, the flags return to
	/// the shake phase, the timers, points and eaten count go to zero, and the countdown is reset
	/// so gameLogicRunning starts it again.
	/// </summary>
	protected override void gameLogicReset()
	{
		gui.resetGuiFading();
		// Needs the clones made in sceneSetup. It re-parents them to the joint, because fallen
		// acorns were detached from it.
		createAcorns();

		highlightScaleUp = true;
		pickAcorn 		= false;
		timeToEatAcorn 	= 0.0f;
		hasEatenAcorn 	= true;
		petTime 		= 0;
		acornThrowed 	= false;
		newTarget   	= false;
		search_acorn 	= false;
		acornAtBottom	= false;
        shakeTree       = true;
		shakedTree 		= false;
		left 			= false;
		timeToIdle 		= 0.0f;
		timeToLeft 		= 0.0f;
		pigIsEating 	= false;
		acornsLeft		= numberOfAcorns;

		numberOfShakes 	= 0;
		currentAcorn    = 0;
		mgPoints        = 0;
		idlePlayed      = false;
        pigRunAway      = false;
        acornClicked    = false;
		x1_delta		= 0.0f;
		isRunning		= true;

		acornsLeft		= numberOfAcorns;

		countdownFinished = false;
		isCountdownStarted = false;
		gui.resetCountdown();

		petTime 		= 0;
		gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime*60)));
		mgPoints        = 0;
		gui.setPoints((int)mgPoints);
		oaksEaten		= 0;

		((WbMgPlayPig01Gui)gui).setOaksEaten(oaksEaten);
		foreach(AnimationState state in selectedAnimal.animation)
		{
			state.speed = 1;
		}
		cursor.showCursor(false);
	}

	// called when leeving the minigame
	// restore the 3D scene
	protected override void sceneRestore ()
	{
		// Undoes the scene changes made in sceneSetup; base.sceneRestore runs last.
		WbMessageConsole.printMessage("MiniGame sceneResore()", WbMessageType.Info);

		GameObject.Find("Mg_PlayPig01_Tree/joint1").renderer.enabled = false;

		if (WbPen.getPen(WbPenType.PigPen) != null)
		{
			WbPen.getPen(WbPenType.PigPen).showPen(true);
		}

		// Destroys every acorn clone and empties the map, so a later sceneSetup can add the same
		// keys again.
		foreach (KeyValuePair<string, GameObject> pair in mgPrefabComponent)
		{
			WbMessageConsole.printMessage("GameObject ( " + pair.Value.name + " ) wird zerstoert.", WbMessageType.Info);
			Destroy(pair.Value);
		}
		mgPrefabComponent.Clear();

		WbVegetation.getInstance().enableVegetation(true);
		base.sceneRestore();
	}

	/// <summary>
	/// Picks the pig's first wander target and the yaw it should turn to. It also resets the
	/// cursor, the highlight pulse and the acorn counters before play starts.
	/// </summary>
	protected override void gameLogicInitializing()
	{
		gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime*60)));

		getDistanceVector();
		// Vector3.Angle is unsigned, so the sign of the x/z cross product of forward and direction
		// picks the turn side. For example, facing (0,0,1) with the target along (1,0,0) gives 0·0
		// − 1·1 = −1, so the 90° angle is added to the current yaw.
		if(determinant(selectedAnimal.transform.forward, distance) < 0)
		{
			targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
		}
		else
		{
			targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
		}

		cursor.setCursor(normalTexture);
		cursor.showCursor(false);
		currentAcorn = 0;
		highlightScaleUp = true;
		highlightTime = 0.0f;
		acornsLeft = numberOfAcorns;
	}

	/// <summary>
	/// Returns a random point with y fixed at 29. Its x comes from the band between |lower| and
	/// |upper|, and its z from the band between −|right| and −|left|. For example, lower 3000,
	/// upper 3600 and a random value of 0.5 give x 3300; left 900, right 1300 and a random value of
	/// 0.25 give z −1000.
	/// </summary>
	private Vector3 getTargetPosition()
	{
		randomAreaZ = (Mathf.Abs(upperBorder) - Mathf.Abs(lowerBorder)) * UnityEngine.Random.value;
		randomAreaX = (Mathf.Abs(rightBorder) - Mathf.Abs(leftBorder)) * UnityEngine.Random.value;

		randomX = 0.0f - Mathf.Abs(leftBorder) - randomAreaX;
		randomZ = 0.0f + Mathf.Abs(lowerBorder) + randomAreaZ;

		return new Vector3(randomZ, 29, randomX);
	}

	/// <summary>
	/// Picks a new wander target and stores the unit direction from the pig to it in distance,
	/// which both the walk and the angle test use.
	/// </summary>
	private void getDistanceVector()
	{
		targetVec = getTargetPosition();

		distance = (targetVec - selectedAnimal.transform.position).normalized;
	}

	// move around on the raiser-space. otherwise: just look around
	private void pigMovement()
	{
		// Within 52 units of the target the pig idles; otherwise it walks. While the pig idles and
		// is not eating, timeToIdle counts up, and after 11 s a new random target is chosen.
		if(Vector3.Distance(targetVec, selectedAnimal.transform.position) < 52)
		{
			pigRunAway = false;
			if(!idlePlayed)
			{
				stopSound(3);
				selectedAnimal.animation.CrossFade("idle", 0.1f);
			}

			if(!pigIsEating)
			{
				timeToLeft = 11.0f;
				timeToIdle += Time.deltaTime;
				if(timeToIdle > timeToLeft)
				{
					getDistanceVector();
					idlePlayed = false;
					timeToIdle = 0.0f;
				}
			}

			// The target angle is refreshed while the pig idles, so once a new target is picked
			// the next walk turns toward it.
			if(determinant(selectedAnimal.transform.forward, distance) < 0)
			{
				targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
			}
			else
			{
				targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
			}
		}
		else
		{
			playSound(3);
			selectedAnimal.animation.Play("walk");

			// The walk moves 2*70 = 140 units per second along the fixed direction to the target.
			selectedAnimal.transform.localPosition += distance*2*Time.deltaTime * 70;

			//ziel
			destAngleValue = Mathf.SmoothDampAngle(selectedAnimal.transform.eulerAngles.y, 
													targetAngle, 
													ref vel, 
													0.3f);
			// Only the yaw is eased toward targetAngle, over roughly 0.3 s, by SmoothDampAngle,
			// which handles the wrap at 360 degrees.
			selectedAnimal.transform.eulerAngles = new Vector3(selectedAnimal.transform.eulerAngles.z,
																destAngleValue, 
																selectedAnimal.transform.eulerAngles.x);
		}
	}

	/// <summary>
	/// The first call starts the GUI countdown, and until the GUI reports the game running, the
	/// method returns true and does nothing else. After that it returns isRunning, which
	/// pigEatAcorn clears once the goal is reached.
	/// </summary>
	protected override bool gameLogicRunning()
	{
		//Wait for Countdown to finish
		if (!isCountdownStarted)
		{
			isCountdownStarted = true;

			gui.countdownStart();
			stateInitialized = false;
		}

		// Runs once, when the countdown ends: it shows the cursor and opens the game.
		if (gui.isGameRunning() && !stateInitialized)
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

		//Countdown finished -> running game
		petTime += Time.deltaTime;
		petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime*60));
		gui.setTime(petStringTime);

		// When every acorn has been eaten or lost, the set is re-parented and scattered on the
		// tree again.
		if (acornsLeft == 0)
		{
			createAcorns();
			acornsLeft = numberOfAcorns;
		}

		if (mgPoints < 0)
		{
			mgPoints = 0;
		}
		gui.setPoints((int)mgPoints);

		pigMovement();

		borderCrossline();

		// The warning particle emits while the pig flees and keeps emitting for 2.5 s after it
		// stops.
		if (pigRunAway)
		{
			wrongParticle.particleEmitter.emit = true;
		}
		else if (!pigRunAway && wrongParticle.particleEmitter.emit)
		{
			if (wrongParticleTime < 2.5f)
			{
				wrongParticleTime += Time.deltaTime;
			}
			else
			{
				wrongParticle.particleEmitter.emit = false;
			}
		}

        // Runs either the tree phase, where shaking drops the current acorn, or the ground phase
        // of grabbing, throwing and eating.
        if(shakeTree)
        {
            shakeTheTree();
            acornFall();
        }
        else
        {
            if(WbInputProvider.currentProvider.getFireButtonDown() && acornClicked)
			{
				// Pressing fire while holding the acorn low, below local y 15, hides the cursor
				// and the highlight.
				if(mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.y < 15)
				{
					cursor.showCursor(false);
					oakHighlight.renderer.enabled = false;
				}
			}

            if (acornClicked == false)
			{
				// highlightTime grows by 1.5 per second, so each half of the pulse takes about
				// 0.67 s. Lerp clamps t at 1, so the end scale holds for the frame before the
				// direction flips.
				highlightTime += Time.deltaTime * 1.5f;
				float currentScale;
				if (highlightScaleUp)
				{
					currentScale = Mathf.Lerp(smallHighlightScale, bigHighlightScale, highlightTime);
					if (highlightTime >= 1.0f)
					{
						highlightTime = 0.0f;
						highlightScaleUp = false;
					}
				}
				else
				{
					currentScale = Mathf.Lerp(bigHighlightScale, smallHighlightScale, highlightTime);
					if (highlightTime >= 1.0f)
					{
						highlightTime = 0.0f;
						highlightScaleUp = true;
					}
				}

				oakHighlight.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
			}

            // The order matters: pickupAcorn sets up and releases the throw, movementAcorn flies
            // it, pigSearchAcorn catches the landing, and pigEatAcorn then feeds the pig. All four
            // are skipped while the pig flees.
            if(!pigRunAway)
            {
                pickupAcorn();
                movementAcorn();
                pigSearchAcorn();
                pigEatAcorn();
            }
        }    
		return isRunning;
	}

	// keep the crosshair inside the borders of the invisible "screen"
	private void borderCrossline()
	{
		// The analog stick moves the crosshair 10 units per frame at full deflection, and the
		// crosshair freezes once the acorn is thrown, so the aim holds during the flight. Inside
		// the z window (-1213, -687) it moves freely; outside it, only stick input that pushes it
		// back is accepted. For example, at z -1220 a stick x of -0.5 adds +5 and moves it back
		// toward the window.
		if(!acornThrowed)
		{
			if(crossline.transform.localPosition.z > -1213 && crossline.transform.localPosition.z < -687)
			{
				crossline.transform.position = crossline.transform.position + new Vector3(0,0,-WbInputProvider.currentProvider.getControllerAnalogStickPosition().x*10);
			}
			else if(crossline.transform.localPosition.z < -1213)
			{
				if(WbInputProvider.currentProvider.getControllerAnalogStickPosition().x <0)
				{
					crossline.transform.position = crossline.transform.position + new Vector3(0,0,-WbInputProvider.currentProvider.getControllerAnalogStickPosition().x*10);
				}
			}
			else if(crossline.transform.localPosition.z > -687)
			{
				if(WbInputProvider.currentProvider.getControllerAnalogStickPosition().x > 0)
				{
					crossline.transform.position = crossline.transform.position + new Vector3(0,0,-WbInputProvider.currentProvider.getControllerAnalogStickPosition().x*10);
				}
			}

			// x is kept between 3265 and 3713 in the same way: a positive stick y raises it only
			// below 3713, and a negative one lowers it only above 3265.
			if(crossline.transform.localPosition.x < 3713 && -WbInputProvider.currentProvider.getControllerAnalogStickPosition().y < 0)
			{
				crossline.transform.position = crossline.transform.position + new Vector3(WbInputProvider.currentProvider.getControllerAnalogStickPosition().y*10,0,0);
			}
			else if(crossline.transform.localPosition.x > 3265 && -WbInputProvider.currentProvider.getControllerAnalogStickPosition().y > 0)
			{
				crossline.transform.position = crossline.transform.position + new Vector3(WbInputProvider.currentProvider.getControllerAnalogStickPosition().y*10,0,0);
			}
		}
	}

	// pig eats acorn - call the pig at the end
	private void pigEatAcorn()
	{
		// Eating needs three things: a landed acorn (local y under 48), the search started by
		// pigSearchAcorn, and the pig within 52 units of its target, which at this point is the
		// acorn.
		if( (mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.y < 48) && search_acorn && !pigRunAway && (Vector3.Distance(targetVec, selectedAnimal.transform.position) < 52))
		{			
			stopSound(3);
			if(!selectedAnimal.animation.IsPlaying("eating"))
			{
				selectedAnimal.animation.CrossFade("eating", 0.1f);
				playSound(5);
			}

			dustEatParticle.transform.localPosition = mgPrefabComponent["acorn"+currentAcorn].transform.localPosition;
			dustEatParticleEmitter.emit = true;

			// Points are awarded once at 4.5 s, guarded by hasEatenAcorn, and the round resets to
			// the tree phase at 6 s. pigSearchAcorn zeroes timeToIdle, so the 11 s wander timer in
			// pigMovement cannot pull the pig away during the meal.
			timeToEatAcorn += Time.deltaTime;
			if(timeToEatAcorn > 4.5f && hasEatenAcorn)			
			{
				dustEatParticleEmitter.emit = false;
				stopSound(5);
				mgPoints += oakEatenPoints;
				// The points popup is placed at the screen position of the dust. Its y is flipped
				// as Screen.height minus y, because screen points count up from the bottom.
				gui.addArcardePoint(oakEatenPoints, new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(dustEatParticleEmitter.transform.position).x, Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(dustEatParticleEmitter.transform.position).y));

                oakParticle.transform.position = dustEatParticleEmitter.transform.position;
				oakParticle.transform.position  = oakParticle.transform.position + new Vector3(0,60,0);
                hasEatenAcorn = false;
				// Moves the eaten acorn to its local origin, out of play until the set is placed
				// back on the tree.
				mgPrefabComponent["acorn"+currentAcorn].transform.localPosition 	= new Vector3(0,0,0);
				acornsLeft--;
				oaksEaten++;
				((WbMgPlayPig01Gui)gui).setOaksEaten(oaksEaten);
				if(oaksEaten == oakCount)
				{
					selectedAnimal.animation.Stop("walk");
					selectedAnimal.animation.Stop("eating");
					isRunning = false;
					// The bonus is 100000 divided by the seconds played; for example, 40 s gives
					// 2500 points.
					mgPoints += 100000/petTime;
					gui.setPoints((int)mgPoints);
				}
				else
				{
					playSound(9);
					oakParticle.particleEmitter.emit = true;
				}


            }

            // Returns to the tree phase with the next acorn. currentAcorn wraps by numberOfAcorns,
            // the shake count restarts at zero, and the pig gets a new wander target and heading.
            if(timeToEatAcorn > 6.0f)
            {
				oakParticle.particleEmitter.emit = false;
				hasEatenAcorn = true;
                timeToEatAcorn = 0.0f;
				acornClicked = false;
                acornThrowed = false;
				acornAtBottom = false;
				x1_delta = 0.0f;
				playSound(3);
				selectedAnimal.animation.CrossFade("walk", 0.1f);
				idlePlayed = true;
				pigIsEating = true;
				timeToIdle = 0.0f;
				getDistanceVector();
				idlePlayed = false;
				pigIsEating = false;

				if(determinant(selectedAnimal.transform.forward, distance) < 0)
				{
					targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
				}
				else
				{
					targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
				}

				cursor.showCursor(true);
				cursor.setCursor(normalTexture);
				newTarget = true;
				search_acorn = false;
				shakeTree = true;
                currentAcorn = (currentAcorn+1)%numberOfAcorns;
				numberOfShakes = 0;

            }
        }
    }

    /// <summary>
    /// Counts swings that alternate left then right. A swing is a nunchuk acceleration longer than
    /// 2: a leftward one (x below 0) arms left, and a rightward one with left armed counts a shake.
    /// Each swing tilts the joint one SmoothDamp step toward 195 or 175 degrees.
    /// </summary>
    private void shakeTheTree()
    {

        if((WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 2) && (shakedTree == false))
        {
            Vector2 acceleration = WbInputProvider.currentProvider.getNunchukAcceleration();
            if((acceleration.x > 0) && (left == true))
            {
				playSound(4);
                left = false;
                // shakedTree holds for one frame, so the same jerk cannot also be read as a left
                // swing in the block below; the next frame clears it.
                shakedTree = true;
                basisJoint.transform.localEulerAngles = new Vector3(basisJoint.transform.localEulerAngles.x, basisJoint.transform.localEulerAngles.y, Mathf.SmoothDamp(basisJoint.transform.localEulerAngles.z, 175.0f, ref yVel, 0.1f));
				timeLastTreeShake = 0.0f;
				numberOfShakes++;
            }
        }
		else if (shakedTree)
		{
			shakedTree = false;
		}

        if((WbInputProvider.currentProvider.getNunchukAccelerationVectorLength() > 2) && (shakedTree == false))
        {
            if((WbInputProvider.currentProvider.getNunchukAcceleration().x < 0) && (left == false))
            {
				playSound(4);
                basisJoint.transform.localEulerAngles = new Vector3(basisJoint.transform.localEulerAngles.x, basisJoint.transform.localEulerAngles.y, Mathf.SmoothDamp(basisJoint.transform.localEulerAngles.z, 195.0f, ref zVel, 0.1f));
                left = true;
				timeLastTreeShake = 0.0f;
            }
        }

		// Any swing resets this timer, so the shaking sound keeps playing only while swings follow
		// each other within 0.5 s.
		timeLastTreeShake += Time.deltaTime;
		if (timeLastTreeShake > 0.5f)
		{
			stopSound(4);
		}
    }

    /// <summary>
    /// After more than 10 shakes, the current acorn drops at 350 units per second and leaves the
    /// joint, so the tree no longer carries it. From y 200 it reaches the floor at 20 in about 0.5
    /// s.
    /// </summary>
    private void acornFall()
    {
        if(numberOfShakes > 10)
        {
            if(mgPrefabComponent["acorn"+currentAcorn].transform.position.y > 20.0f)
            {
				stopSound(4);

				if (!fallSoundPlayed)
				{
					playSound(6);
					fallSoundPlayed = true;
				}

				mgPrefabComponent["acorn"+currentAcorn].transform.position = mgPrefabComponent["acorn"+currentAcorn].transform.position - new Vector3(0, 350, 0) * Time.deltaTime;
                mgPrefabComponent["acorn"+currentAcorn].transform.parent = null;
            }
            else
			{
				// On reaching y 20 or below, the acorn raises dust, becomes grabbable, and gets
				// the highlight placed at its x/z.
				dustFallParticle.transform.position = mgPrefabComponent["acorn"+currentAcorn].transform.position;
				dustFallParticle.particleEmitter.Emit();
                shakeTree = false;
                pickAcorn = true;
				fallSoundPlayed = false;

				oakHighlight.transform.position = new Vector3(mgPrefabComponent["acorn" + currentAcorn].transform.position.x, 10, mgPrefabComponent["acorn" + currentAcorn].transform.position.z);
				oakHighlight.renderer.enabled = true;

			}
        }
    }

    // mouseklick and acorn is thrown - distance for pig
    private void pickupAcorn()
    {
        // While an acorn is held and not yet thrown, it follows the pointer 80 units in front of
        // the camera. x1 and y1 are refreshed each frame, so the values at the moment of release
        // shape the throw.
        if(acornClicked && !acornThrowed && !acornAtBottom)
        {
			if (oakHighlight.renderer.enabled)
			{
				oakHighlight.renderer.enabled = false;
				wrongParticleTime = 0.0f;
			}

            crossline.transform.localPosition = new Vector3(crossline.transform.localPosition.x, 33, crossline.transform.localPosition.z);

			if (!pickupSoundPlayed)
			{
				playSound(7);
				pickupSoundPlayed = true;
			}

            mgPrefabComponent["acorn"+currentAcorn].transform.position =  sceneCam.camera.ScreenToWorldPoint(new Vector3(WbInputProvider.currentProvider.getControllerPointerPosition().x, WbInputProvider.currentProvider.getControllerPointerPosition().y, 80));

			x1 = crossline.transform.localPosition.x - mgPrefabComponent["acorn" + currentAcorn].transform.localPosition.x;
			y1 = mgPrefabComponent["acorn" + currentAcorn].transform.localPosition.y - crossline.transform.localPosition.y;
            newTarget = false;

			// A controller jerk longer than 3 releases the acorn. value_a = -y1/x1² makes the
			// flight height y1 + 31 at the start and 31 after x1 units; for example, y1 40 and x1
			// 200 give value_a -0.001.
			if ((WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > 3f) && !acornAtBottom && acornClicked)
            {
				pickupSoundPlayed = false;
				playSound(8);
                acornThrowed = true;
				pickAcorn = false;
				value_a = -y1 / Mathf.Pow(x1, 2);

                cursor.showCursor(false);
				crossline.transform.localPosition 					= new Vector3(crossline.transform.localPosition.x,-5,crossline.transform.localPosition.z);

            }
        }

		// Computed on every call, whether an acorn is held or not, so movementAcorn always steers
		// toward the current crosshair.
		distance_z 	= (crossline.transform.localPosition - mgPrefabComponent["acorn"+currentAcorn].transform.localPosition).normalized;
    }

    // acorn fall on the floor - new target is the acorn! I even do some math voodoo!
    private void pigSearchAcorn()
    {
		// Fires once per throw, when the flying acorn falls below local y 48. It clears
		// acornThrowed, which ends the flight, and aims the pig at the acorn. With the example
		// above, the height is 71 − 0.001·x1_delta², which drops under 48 once x1_delta reaches
		// 160, on the 16th frame.
		if((mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.y < 48) && acornThrowed && !newTarget && !pigRunAway)
		{
			dustFallParticle.transform.position = mgPrefabComponent["acorn" + currentAcorn].transform.position;
			dustFallParticle.particleEmitter.Emit();
			if(selectedAnimal.animation.IsPlaying("idle"))
			{
				selectedAnimal.animation.Stop("idle");
			}

			if(selectedAnimal.animation.IsPlaying("eating"))
			{
				stopSound(5);
				selectedAnimal.animation.Stop("eating");
			}

			timeToIdle = 0.0f;
			search_acorn = true;
			acornThrowed = false;
			acornAtBottom = true;
			// The acorn's landing point becomes the pig's target, and distance and targetAngle are
			// recomputed from it.
			targetVec = mgPrefabComponent["acorn"+currentAcorn].transform.localPosition;
			distance = (targetVec - selectedAnimal.transform.position).normalized;

			if(determinant(selectedAnimal.transform.forward, distance) < 0)
			{
				targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
			}
			else
			{
				targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
			}
		}
    }

	// acorn follows the mouse (x,y) and a parabel (z)
    private void movementAcorn()
    {
        // Each frame of flight moves the acorn +10 in x, sets its y from the parabola, steers its
        // z toward the crosshair, and turns it to face the crosshair. If the acorn comes within 70
        // units of the pig instead, it is lost.
        if(acornThrowed)
        {
			// A lost acorn counts as used: acornsLeft drops, the next acorn and the shake phase
			// start, and pigRunAway sends the pig to a fresh random point.
			if(Vector3.Distance(selectedAnimal.transform.position, mgPrefabComponent["acorn"+currentAcorn].transform.position) < 70)
			{
				mgPrefabComponent["acorn"+currentAcorn].transform.localPosition 	= new Vector3(0,0,0);				
				acornsLeft--;
               	acornClicked = false;
				acornThrowed = false;
				acornAtBottom = false;
				x1_delta = 0.0f;

				if(selectedAnimal.animation.IsPlaying("idle"))
				{
					selectedAnimal.animation.Stop("idle");
					timeToIdle = 0.0f;
				}

				if(selectedAnimal.animation.IsPlaying("eating"))
				{
					stopSound(5);
					selectedAnimal.animation.Stop("eating");
				}

				timeToIdle = 0.0f;
				cursor.showCursor(true);
				newTarget = true;
				search_acorn = false;
				shakeTree = true;
                currentAcorn = (currentAcorn+1)%numberOfAcorns;
				numberOfShakes = 0;

				pigRunAway = true;

				targetVec = getTargetPosition();
				distance = (targetVec - selectedAnimal.transform.position).normalized;

				if(determinant(selectedAnimal.transform.forward, distance) < 0)
				{
					targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
				}
				else
				{
					targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
				}

				mgPrefabComponent["acorn"+currentAcorn].transform.localPosition = new Vector3(mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.x, mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.y-1, mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.z);
			}
			else
			{
				x1_delta += 10.0f;
				mgPrefabComponent["acorn"+currentAcorn].transform.localPosition = new Vector3(mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.x+10, 
					(value_a*(Mathf.Pow((x1_delta),2))+y1)+31,
					mgPrefabComponent["acorn"+currentAcorn].transform.localPosition.z + distance_z.z*15.235f * Time.deltaTime*70);

				mgPrefabComponent["acorn"+currentAcorn].transform.LookAt(crossline.transform.position);
			}
        }
    }
    
	// 2D cross product of the x/z components
	private float determinant(Vector3 vec1, Vector3 vec2)
	{
		// angle <a b: positive, angle >a b: negative
		return vec1.x*vec2.z - (vec2.x*vec1.z);
	}

	// set the cursor over an acorn
	public void setCursorOverAcorn(bool over)
	{
		// A grab needs four conditions: fire held with the pointer over the acorn, the acorn
		// grabbable on the ground, nothing already held, and no pause.
		if(WbInputProvider.currentProvider.getFireButton())
		{
			if(over && !acornClicked && pickAcorn && !pauseClicked)
			{
				acornClicked = true;
				cursor.showCursor(false);
			}
		}

		// Shows the hover cursor only when a grab is possible.
		if(over && !pauseClicked && pickAcorn)
		{
			cursor.setCursor(hoverTexture);
		}
		else
		{
			cursor.setCursor(normalTexture);
		}
	}

	/// <summary>
	/// Re-parents every clone to the tree joint and scatters it within the same random local range
	/// as sceneSetup. It assumes sceneSetup has already added the keys.
	/// </summary>
	private void createAcorns()
	{
		for (int i = 0; i < numberOfAcorns; i++)
		{
			randomX = Mathf.Abs(7.0f * UnityEngine.Random.value);
			randomZ = Mathf.Abs(7.0f * UnityEngine.Random.value);

			mgPrefabComponent["acorn" + i].transform.parent = basisJoint.transform;
			mgPrefabComponent["acorn" + i].transform.localPosition = Vector3.zero;
			mgPrefabComponent["acorn" + i].transform.localPosition = new Vector3(-8 + randomX, -2 - randomZ, -1);
		}
	}
}
