using System;
using System.Collections.Generic;
using UnityEngine;


public partial class WbMgPlayDog02 : WbMgPetMaster {
	//arrow which the player controlls with the keyboard keys
    public 	GameObject 		arrow;

	// flags to control the state of the game
    private 	bool isRunning 	= true;

	//the ball behind the dog
    public 	GameObject 		dog_ball;

	//flag for ball not thrown
    private bool 	newBall 	= true;

	//flag to determine wheter ball is in front or not
    private bool ballInFront 	= true;

	//counter for number of ball catched
    private int 	ballCount 				= 3;
	
	//main menu points for one point
    private int 	ballCatchedPoints 		= 350;

	//scales for scaling up and down the ball highlight
    public  float	smallHighlightScale		= 70;
	public  float	bigHighlightScale		= 120;

	//run speed when the dog runs after ball
    public float runSpeedMultiplier = 245f;
	public float gravity = 400f;
    public float distanceToPickBall = 50f;

	///// positions
	//borders of the field
	public float 	petTime;
	public float leftBorder;
	public float rightBorder;
	public float lowerBorder;
	public float upperBorder;

	//texture objects for normal cursor texture and texture when point over a ball
	public Texture2D 	hoverTexture;
	public Texture2D 	normalTexture;
	
	private float 					randomX;
	private float 					randomZ;
	private float 					randomAreaX;
	private float 					randomAreaZ;
	private Vector3 				targetVec;
	private Vector3 				distance;
	private string 					petStringTime;
	private float 					vel;
	private float 					destAngleValue;
	private float 					targetAngle;

	//for calculating parameters for throwing the ball
	private GameObject 				head;
	private int 					ballsCatched 	= 0;
	private float 					strength 		= 0f;
	private bool 					ballThrowed 	= false;
	private bool 					ballOnGround 	= false;
	public bool 					isOnFront 		= false;

	//flag for stopping ball for end or pause the game
	private bool					stopBall		= false;
	
	//times for picking up the ball and depositing the ball
	private float 					timeToPickup	= 0.0f;
	private float 					timeToDeposit 	= 0.0f;
	
	//flags for starting and ending counter
	private bool					isCountdownStarted		= false;
	private bool					countdownFinished		= false;
	
	
	//bounding box of the field
	public 	GameObject 	bounding_box;
	
	//object for highlight position of ball
	public 	GameObject 	ballHighlight;
	
	//particles shown when the dog brings back a ball
	public 	GameObject 	particlesBall;
	
	//flag if the diff. scripts should initalize the update states
	private bool 	stateInitialized	= false;
	
	
	private bool 	highlightScaleUp 	= true;
	private float  	highlightTime		= 0.0f;
	
	private float 	particleTime		= 0.0f;
	
	private bool 	throwForceAdded 	= false;
	
	private bool	lockArrow			= false;
	
	//values for restoring the ball after a pause
	private Vector3	pauseBallVelocity;
	private bool	pauseKinematic;
	
	
	
	
	/////////////////////////////////////////////	LOGIC
	/// <remarks>
	/// Setup various scene related things.
	/// </remarks>
	protected override void sceneSetup()
	{
		base.sceneSetup();
		
		//Set Gravity to -300 --> 300 points for pixel
		Vector3 gravityVec = new Vector3( 0, -300, 0 );
		// Physics.gravity is global, so sceneRestore puts it back to -9.81 when the mini game
		// ends.
		Physics.gravity = gravityVec; 

		arrow.name = "Mg_MgPlayDog_Arrow";
		arrow.transform.localPosition = new Vector3( 3207, 0 , -936);
		arrow.transform.localEulerAngles = new Vector3( 0, 270 , 0);
		arrow.transform.localScale = new Vector3(100, 100, 100);
		
		ballHighlight.name = "Mg_PlayDog02_BallHighlight";
		ballHighlight.renderer.enabled = false;
		
		///////////////////////////////////	BOUNDING BOX
		bounding_box.name = "Mg_MgPlayDog02_BoundingBox";
		particlesBall.name = "Mg_MgPlayDog02_ParticlesBall";
		///////////////////////////////////	BOUNDING BOX
		
		selectedAnimal.animation["walk"].wrapMode 		= WrapMode.Loop;
		selectedAnimal.animation["walk"].layer 			= 0;
		selectedAnimal.animation["idle"].layer 			= 0;
		selectedAnimal.animation["idle"].wrapMode 		= WrapMode.Loop;
		selectedAnimal.animation["run"].layer 			= 0;
		selectedAnimal.animation["run"].wrapMode 		= WrapMode.Loop;
		// The pick animation is on layer 1, so it plays over the looping layer 0 clips.
		// WrapMode.Once makes it stop after one pass.
		selectedAnimal.animation["pick"].layer 			= 1;
		selectedAnimal.animation["pick"].wrapMode 		= WrapMode.Once;
		selectedAnimal.animation["pick"].weight 		= 1.0F;
		selectedAnimal.animation["pick"].speed 			= 1.0F;
		selectedAnimal.animation.CrossFade("idle", 0.1f);
		
		// The ball is parented here while the dog carries it. If this path is missing, Find
		// returns null and pickUpBall throws.
		head = GameObject.Find("Mg_Pet/bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2"
								+ "/bip_dog1_Spine3/bip_dog1_Neck/bip_dog1_Neck1/bip_dog1_Neck2/bip_dog1_Head"
								+ "/bip_dog1_Ponytail1/bip_dog1_Ponytail1Nub");

		//reset dog_ball's orientation
		dog_ball.name = "Mg_MgPlayDog02_Ball";
		dog_ball.transform.localEulerAngles = new Vector3(0, 0, 20);

		// The added component routes mouse hover to setCursorOverBall. Unity only sends OnMouse
		// events to objects with a collider.
		dog_ball.AddComponent("WbMgBall");
		(dog_ball.GetComponent("WbMgBall") as WbMgBall).SetParentObject(this);
		
		//hide pen
		if( WbPen.getPen(WbPenType.PigPen) != null )
			WbPen.getPen(WbPenType.PigPen).showPen( false );

		//hiding mouse-cursor
		cursor.showCursor(false);
		
		WbVegetation.getInstance().enableVegetation(false);
	}

	/// <remarks>
	/// Reset game logic.
	/// </remarks>
	protected override void gameLogicReset()
	{
		// Runs first so petTime and the first wander target are set before the flags below.
		gameLogicInitializing();
		
		gui.resetGuiFading();
		
		//reset arrow orientation
		arrow.transform.localEulerAngles = 	new Vector3(arrow.transform.localEulerAngles.x, 270, arrow.transform.localEulerAngles.z);
		//reset dog_ball's orientation
		dog_ball.transform.localEulerAngles =	new Vector3(0, 0, 20);

		mgPoints            = 0;
		stopBall			= false;
		isCountdownStarted  = false;
		countdownFinished   = false;
		ballThrowed         = false;
		ballOnGround        = false;
		isOnFront           = false;
		newBall             = true;
		timeToPickup        = 0f;
		timeToDeposit       = 0f;
		isRunning           = true;
		ballInFront         = true;

		gui.setPoints((int) mgPoints);
		ballsCatched 		= 0;
		
		(gui as WbMgPlayDog02Gui).setBallsCatched(ballsCatched);
		
		gui.resetCountdown();
		
	}
	
	protected override void gameLogicInitializing()
	{
		petTime = 0;
        gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime * 60)));
		
		getDistanceVector("random");
        // Vector3.Angle is unsigned (0 to 180). The sign of determinant decides whether it is
        // added to or taken from the current yaw.
        if(determinant(selectedAnimal.transform.forward, distance) < 0)
            targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
        else
			targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);

		cursor.setCursor(normalTexture);
		
		
		
		highlightScaleUp = true;
		highlightTime = 0.0f;
		
	}

	/// <remarks>
	/// Stop animation speed.
	/// </remarks>
	protected override void gameLogicPaused()
	{
		// Speed 0 freezes every clip in place; gameLogicContinue sets it back to 1.
		foreach (AnimationState state in selectedAnimal.animation)
            state.speed = 0;
		
		stopBall = true;
		
		cursor.showCursor(true);

		//record velocity and kinematic bool for animation pause
		pauseBallVelocity = dog_ball.rigidbody.velocity;
		pauseKinematic = dog_ball.rigidbody.isKinematic;

		// The velocity was read before this line, because a kinematic body is no longer moved by
		// physics.
		dog_ball.rigidbody.isKinematic = true;
	}

	/// <remarks>
	/// Reset animation speed.
	/// </remarks>
	protected override void gameLogicContinue()
	{
		foreach (AnimationState state in selectedAnimal.animation)
            state.speed = 1;
		
		//reset velocity and kinematic bool for animation pause
		dog_ball.rigidbody.isKinematic = pauseKinematic;

		// A ball in flight or on the ground sets ballThrowed again, so FixedUpdate resumes
		// movementBall and its ground check.
		if(ballThrowed || ballOnGround)
		{	
			ballThrowed = true;
			cursor.showCursor(false);
			
			// Velocity is only restored once the body is simulated again, after the throw force
			// has been applied.
			if (!dog_ball.rigidbody.isKinematic)
				dog_ball.rigidbody.velocity = pauseBallVelocity;
		}
		else if(isOnFront)
		{
			cursor.showCursor(false);
		}
		stopBall = false;
	}

	/// <remarks>
	/// Restore the prior state of the scene.
	/// </remarks>
	protected override void sceneRestore()
	{
		WbMessageConsole.printMessage( "MiniGame sceneResore()" , WbMessageType.Info );
		
		//restore pen
		if( WbPen.getPen(WbPenType.PigPen) != null )
			WbPen.getPen( WbPenType.PigPen ).showPen( true );
	
	
		////////////////////////////////////////// GRAVITY
		Vector3 gravityVec = new Vector3(0,-9.81f,0);
		Physics.gravity = gravityVec; 
	
		// The dictionary is cleared after destroying, so a later restore does not destroy the same
		// objects again.
		foreach (KeyValuePair<string, GameObject> entry in mgPrefabComponent)
        {
            WbMessageConsole.printMessage( "GameObject ( " + entry.Value.name + " ) wird zerstoert." , WbMessageType.Info );
            UnityEngine.Object.Destroy( entry.Value );
        }

        mgPrefabComponent.Clear();
		
		WbVegetation.getInstance().enableVegetation(true);
		
		base.sceneRestore();

	}
	
	private Vector3 getTargetPosition()
	{
		// Picks a point between the borders. Example: upper 500, lower 100 gives randomZ in
		// 100..500; right 600, left 200 gives randomX in -600..-200.
		randomAreaZ = (Mathf.Abs(upperBorder) - Mathf.Abs(lowerBorder)) * UnityEngine.Random.value;
		randomAreaX = (Mathf.Abs(rightBorder) - Mathf.Abs(leftBorder)) * UnityEngine.Random.value;

		randomX = -1 * Mathf.Abs(rightBorder) + randomAreaX;
		randomZ = 0 + Mathf.Abs(lowerBorder) + randomAreaZ;

		// randomZ goes into world x and randomX into world z; y is fixed at 36.
		Vector3 targetVector = new Vector3(randomZ, 36, randomX);
		return targetVector;
	}

	//sets the target of the dog ("random" place on the field, the "ball", "front" of the player) and the direction to it
	private void getDistanceVector(String position)
	{
		switch(position)
		{
			case "random":
				targetVec = getTargetPosition();
				break;
			case "ball":
				// The dog's own y is used so the direction stays horizontal.
				targetVec = new Vector3(dog_ball.transform.position.x, selectedAnimal.transform.position.y, dog_ball.transform.position.z);
				break;
			case "front":
				targetVec = new Vector3(arrow.transform.position.x, selectedAnimal.transform.position.y, arrow.transform.position.z);
				break;
		}

		// An unrecognised position string leaves targetVec unchanged and only recomputes the
		// direction.
		distance = (targetVec - selectedAnimal.transform.position).normalized;
	}

	private void goToTarget(String position)
	{
		getDistanceVector(position);

		if(determinant(selectedAnimal.transform.forward, distance) < 0)
			targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
		else
			targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);
	}

	private void dogMovement()
	{
		//is the pet on the target?
		if(Vector3.Distance(targetVec, selectedAnimal.transform.position) < 48.5)
		{
			if(isOnFront)
			{
				stopSound( 3 );
				
				// if the dog is in the front of the player, bring the ball
				selectedAnimal.animation.CrossFade("pick", 0.1f);

				// After 1 s the ball is dropped from the head; after 1.7 s the catch is scored.
				// Between the two, the drop repeats every frame.
				timeToDeposit += Time.deltaTime;
				if(timeToDeposit > 1f)
				{
					// reset parent-child connection
					dog_ball.transform.parent = null;
					cursor.showCursor(true);
					
					// ballsCatched is not yet incremented here, so the highlight only shows if a
					// ball remains after this one.
					if(ballsCatched < ballCount-1)
					{
						ballHighlight.transform.position = new Vector3(dog_ball.transform.position.x, 01, dog_ball.transform.position.z);
						ballHighlight.renderer.enabled = true;
					}
				}
				if(timeToDeposit > 1.7)
				{
					isOnFront = false;
					timeToDeposit = 0f;
					mgPoints += ballCatchedPoints;
					
					
					// GUI y runs down from the top, so the screen y is flipped.
					gui.addArcardePoint(ballCatchedPoints, new Vector2(WbCamMain.getInstance().camera.WorldToScreenPoint(dog_ball.transform.position).x,Screen.height - WbCamMain.getInstance().camera.WorldToScreenPoint(dog_ball.transform.position).y));
					(gui as WbMgPlayDog02Gui).setBallsCatched(++ballsCatched);
					
					particlesBall.transform.position = dog_ball.transform.position;
					particlesBall.transform.position += new Vector3(0, 20, 0);
					
					// For the last ball, particles and sound are skipped.
					if(ballsCatched < ballCount)
					{
						particlesBall.particleEmitter.emit = true;
						
						playSound( 6 );
					}
					
					particleTime = 0.0f;
					
					ballInFront = true;
				}
			}

			//if no ball is thrown, rotate to another target
			if(!ballOnGround && !isOnFront)
			{
				goToTarget("random");
			}
		}
		else
		{
			selectedAnimal.transform.localPosition += distance * Time.deltaTime * runSpeedMultiplier;
    		// SmoothDampAngle handles the wrap at 360, so the dog takes the short way round.
    		destAngleValue = Mathf.SmoothDampAngle(selectedAnimal.transform.eulerAngles.y, targetAngle, ref vel, 0.1f);
    		selectedAnimal.transform.eulerAngles = new Vector3(selectedAnimal.transform.eulerAngles.z, destAngleValue, selectedAnimal.transform.eulerAngles.x);
		}
	}

	/// <summary>
	/// Returning false ends the running state; true keeps it running.
	/// </summary>
	protected override bool gameLogicRunning()
	{
		//start countdown
		if(!isCountdownStarted)
		{
			isCountdownStarted = true;
			gui.countdownStart();
			stateInitialized = false;
		}
		
		//check if countdown is finished
		if(gui.isGameRunning() && !stateInitialized)
		{
			//reseting the countdown
			gui.resetCountdown();
			countdownFinished = true;
			
			selectedAnimal.animation.CrossFade("run", 0.1f);
			playSound( 3 );
			
			stateInitialized = true;
		}
		
		// Before the countdown ends, nothing moves and the timer does not run.
		if(!countdownFinished)
			return true;

		petTime += Time.deltaTime;
		petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime * 60));
		gui.setTime(petStringTime);

		if(!lockArrow)
		{
			// Arrow yaw is kept near 240..300. Outside that range, only stick input back toward it
			// is applied.
			if(arrow.transform.localEulerAngles.y < 300 && arrow.transform.localEulerAngles.y > 240)
				arrow.transform.localEulerAngles += new Vector3(0,  WbInputProvider.currentProvider.getControllerAnalogStickPosition().x * 3f, 0);
			else if(arrow.transform.localEulerAngles.y < 240 && WbInputProvider.currentProvider.getControllerAnalogStickPosition().x > 0)
				arrow.transform.localEulerAngles += new Vector3(0,  WbInputProvider.currentProvider.getControllerAnalogStickPosition().x * 3f, 0);
			else if(arrow.transform.localEulerAngles.y > 300 && WbInputProvider.currentProvider.getControllerAnalogStickPosition().x < 0)
				arrow.transform.localEulerAngles += new Vector3(0,  WbInputProvider.currentProvider.getControllerAnalogStickPosition().x * 3f, 0);
		}
		
		dogMovement();
		movementBallWithCursor();

		if(!selectedAnimal.animation.IsPlaying("pick"))
			playSound( 3 );

		// disable the particlesBall emit particle flag
		if(particlesBall.particleEmitter.emit)
		{
			particleTime += Time.deltaTime;
			if(particleTime > 2.0f)
			{
				particlesBall.particleEmitter.emit = false;
			}
		}
		

		if(ballHighlight.renderer.enabled)
		{
			// With the factor 1.5, each grow or shrink half takes about 0.67 s.
			highlightTime += Time.deltaTime * 1.5f;
			if(highlightScaleUp)
			{
				float scale = Mathf.Lerp(smallHighlightScale, bigHighlightScale, highlightTime);
				ballHighlight.transform.localScale = new Vector3(scale, scale, scale);
				if(highlightTime >= 1.0f)
				{
					highlightTime = 0.0f;
					highlightScaleUp = false;
				}
			}
			else
			{
				float scale = Mathf.Lerp(bigHighlightScale, smallHighlightScale, highlightTime);
				ballHighlight.transform.localScale = new Vector3(scale, scale, scale);
				if(highlightTime >= 1.0f)
				{
					highlightTime = 0.0f;
					highlightScaleUp = true;
				}
			}
		}
		
		// The aim is refreshed every frame because the ball may still roll.
		if(ballOnGround)
		{
			if(Vector3.Distance(targetVec, selectedAnimal.transform.position) > distanceToPickBall)
			{
				getDistanceVector("ball");

				if(!selectedAnimal.animation.IsPlaying("run"))
					selectedAnimal.animation.CrossFade("run", 0.1f);

				if(determinant(selectedAnimal.transform.forward, distance) < 0)
					targetAngle = Vector3.Angle(selectedAnimal.transform.forward, distance) + selectedAnimal.transform.eulerAngles.y;
				else
					targetAngle = selectedAnimal.transform.eulerAngles.y - Vector3.Angle(selectedAnimal.transform.forward, distance);

			}
			else
			{
				pickUpBall();
			}
		}
		
		//if all balls are picked up --> finish game
		if(ballsCatched >= ballCount)
		{
			stopBall = true;
			selectedAnimal.animation.CrossFade("idle", 0.1f);

			// Time bonus. Example: finishing in 40 s adds 140000 / 40 = 3500 points. petTime is
			// above zero here since it grew after the countdown.
			mgPoints += 140000f / petTime;
			isRunning = false;
		}

		
		
		gui.setPoints((int) mgPoints);
		return isRunning;
	}

	private void pickUpBall()
	{

		// Kinematic so physics stops moving the ball while it is parented to the head.
		if(!dog_ball.rigidbody.isKinematic)
			dog_ball.rigidbody.isKinematic = true;

		timeToPickup += Time.deltaTime;
		if(timeToPickup > 1f)
		{
			dog_ball.transform.parent = head.transform;
			dog_ball.transform.localPosition = new Vector3(0, 0, 0);
		}
		// After 1.7 s the dog heads for the arrow, carrying the ball.
		if(timeToPickup > 1.7f)
		{
			goToTarget("front");
			isOnFront = true;
			ballOnGround = false;
			timeToPickup = 0f;
		}
		if(!selectedAnimal.animation.IsPlaying("pick"))
		{
			selectedAnimal.animation.CrossFade("pick", 0.1f);
			stopSound( 3 );
		}
		
	}

	public void FixedUpdate()
	{
		// The throw force is applied from the physics step.
		if(ballThrowed)
		{
			movementBall();
		}
	}

	private void movementBallWithCursor()
	{
		if(!ballThrowed && newBall && ballInFront)
		{
			cursor.showCursor(false);
			if(WbInputProvider.currentProvider.getFireButton())
			{
				lockArrow = true;
				if(WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > 3.5f)
				{
				
					float acceleration;
					// Acceleration is clamped to 3.5..4.5, so strength runs from 800000 to
					// 1250000. Example: 4.0 gives 1025000.
					if(WbInputProvider.currentProvider.getControllerAcclerationVectorLength() > 4.5)
						acceleration = 4.5f;
					else 
						acceleration = WbInputProvider.currentProvider.getControllerAcclerationVectorLength();

					playSound( 5 );

					strength = 800000f + 450000f * (acceleration - 3.5f);
					ballThrowed = true;
					newBall = false;
					ballInFront = false;
				}
				
				
			}
			else
			{
				lockArrow = false;
				// Until the throw, the ball follows the pointer at depth 60 from the camera. Its
				// yaw, the arrow's plus 90, sets the direction of transform.right used for the
				// force.
				dog_ball.transform.parent = null;
				dog_ball.transform.localEulerAngles = new Vector3(0, arrow.transform.localEulerAngles.y + 90, 20);
				dog_ball.transform.position = sceneCam.camera.ScreenToWorldPoint(new Vector3(WbInputProvider.currentProvider.getControllerPointerPosition().x, WbInputProvider.currentProvider.getControllerPointerPosition().y, 60));
			}
		}
	}

	private void movementBall()
	{
		// At or below 55 the ball counts as landed, and the dog is sent to fetch it.
		if(dog_ball.transform.position.y <= 55f)
		{
			ballOnGround = true;
			goToTarget("ball");
			
			ballThrowed = false;
			
			playSound( 4 );
			
			throwForceAdded = false;
		}
		if(dog_ball.transform.position.y >= 55f)
		{
			// remove new Ball flag after throw a ball
			newBall = false;
			// add force to the ball after throw
			if(!throwForceAdded)
			{
				dog_ball.rigidbody.isKinematic = false;
				// AddForce in the default mode acts over a single physics step, which is why
				// strength is so large. throwForceAdded keeps it to once per throw.
				dog_ball.rigidbody.AddForce(dog_ball.transform.right * strength);
				throwForceAdded = true;
			}
		}
	}

	/// <summary>
	/// The negative of the y component of Vector3.Cross(vec1, vec2). It is below zero when vec2
	/// lies clockwise of vec1 seen from above, where yaw increases.
	/// </summary>
	private float determinant(Vector3 vec1, Vector3 vec2)
	{
		return vec1.x * vec2.z - vec2.x * vec1.z; 
	}

	public void setCursorOverBall (bool over)
	{

			// Hover counts only while a ball waits in front and the game is not paused or over.
			// Releasing fire here re-arms the ball for a throw.
			if(over && ballInFront && !stopBall)
			{
				

				//check for a fire button release
				if (WbInputProvider.currentProvider.getFireButtonUp())
				{
					newBall = true;
					ballHighlight.renderer.enabled = false;
				}

				//change cursor
				cursor.setCursor(hoverTexture);
			}
			else
			{
				//change cursor
				cursor.setCursor(normalTexture);
			}
	}




}
