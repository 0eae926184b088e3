/*
 * Runs a feeding minigame: the player drags a feed bag over the floor with the pointer, tilts it
 * with controller acceleration to pour hay particles, and fills a bowl placed at random.
 * sceneSetup uses up one feed from the pen stock and connects the bag's hover script back to this
 * class, which sets cursorOverFeedBag through setCursorOverFeedBag. gameLogicRunning waits for the
 * GUI countdown and then calls gameRunning each frame. gameRunning moves and rotates the bag, and
 * particelSystem drains the bag level and fills the dish level. When the dish reaches 100 or the
 * bag drops below 0, a score is set, win particles play for two seconds, and the method then
 * returns false.
 */
using UnityEngine;
using System.Collections.Generic;

// minigame feedpet
public class WbMgFeedPet : WbMgPetMaster
{
	//pet options
	public WbMgFeedPetType petType;
	public enum WbMgFeedPetType
	{
		Cat,
		Dog,
		Rabbit,
		Pig,
		Foal,
		Horse
	}

	//current pet time
	public float maxPlayTime = 0.0f;
	/// <summary>
	/// Horizontal x and z distances between bowl and bag, recomputed each frame in gameRunning;
	/// particelSystem checks them against maxCollisionDistance to decide whether poured feed
	/// reaches the dish.
	/// </summary>
	private float abstandX;
		private float abstandZ;
	//countdown pet time
	private float petTime = 0.0f;
	//auxiliary string for pet time
	private string petStringTime = "";
	
	// status of the feed 
	public float dishMinIncreaseValue = 1.0f;
	/// <summary>
	/// Per-second rates: the slow pour uses the min value and the fast pour uses the max value, for
	/// both bag drain and dish fill. At 3 per second a full bag of 100 lasts about 33 seconds.
	/// </summary>
	public float dishMaxIncreaseValue = 3.0f;

	private float rad = 0.0f;
	private float positionEmitterX = 0.0f;
	private float positionEmitterY = 0.0f;
	private float degree = 0.0f;
	private bool cursorOverFeedBag = false;
	//will be set off from the child WbMgChild - if cursor above the foodbag.
	//false -> cursor didnt click the foodbag
	private bool clickedFeedBag = false;
	//game end switch
	private bool endGame = false;
	//old angle
	private float oldAngle = 0.0f;
	/// <summary>
	/// destAngle is a 0..2 factor taken from acceleration, destAngleValue is the bag's x rotation
	/// in degrees, and vel holds the SmoothDampAngle velocity between frames.
	/// </summary>
	private float destAngle = 0.0f;
	private float destAngleValue = 0.0f;
	private float vel = 0.0f;
	//countdown to end game
	private float fluidLevelFeedBag = 100.0f;
	private float fluidLevelFeedDish = 0.0f;
	private Vector3 currentPosCursor;
	private Vector3 delta;
	/// <summary>
	/// Read as min/max pairs: x..width is the bowl's x range and y..height is its z range, not a
	/// position plus a size.
	/// </summary>
	public Rect dishPositionBorderRect;

	public Vector3 foodboxPosition;
	private Vector3 foodboxScale;
	private Vector3 foodbowlScale;
	/// <summary>
	/// x limits the x distance and y limits the z distance between bowl and bag.
	/// </summary>
	public Vector2 maxCollisionDistance;
	

	public Texture2D handCursor;
	public GameObject foodbowl; 
	public GameObject foodbox;
	public GameObject foodParticle;
	private bool pauseParticle = false;
	private ParticleEmitter theEmitter;
	public GameObject raycastPlane;
	public GameObject crossline;
	private bool isCountdownStarted = false;
	private bool countdownFinished = false;
	// Game values
	private int pathLayer;
	private RaycastHit hit;
	private Vector3 raycastPlanePos;
	private Vector3 raycastPlaneScale;
	private bool stateInitialized = false;
	public GameObject particle_win;
	private float crossScale;
	private string food_prefix;
	private GameObject foodMesh;
	/// <summary>
	/// x is the food mesh's local height when the dish is empty; |x - y| is added in proportion to
	/// the dish level. With x=0, y=2 and a level of 50, the height is 1.
	/// </summary>
	public Vector2 foodDownUp;
	private float haySoundStopTime = 0.0f;
	private bool liftedUp = false;
	private bool particles = false;
	private float particleTime = 0.0f;
	/// <summary>
	/// Calls gameLogicInitializing, which uses theEmitter, so sceneSetup must have run first.
	/// Restores levels, flags, bag pose, a new random bowl spot, time and points.
	/// </summary>
	protected override void gameLogicReset( )
	{
		//general
			gameLogicInitializing();
		gui.resetGuiFading();
		cursorOverFeedBag = false;
		fluidLevelFeedBag = 100.0f;
		fluidLevelFeedDish = 0.0f;
		// set fading values to zero
		gui.resetGuiFading();
		//sliders
			((WbMgFeedPetGui)gui).setFluidLevelBag(fluidLevelFeedBag);
		((WbMgFeedPetGui)gui).setFluidLevelDish(fluidLevelFeedDish);
		clickedFeedBag = false;
		//game end switch
		endGame = false;
		//reset foodbox position
			foodbox.transform.localPosition = foodboxPosition; 
		foodbox.transform.localEulerAngles = new Vector3(0,177.1235f,0); 
		// reset foodbowl position
			foodbowl.transform.localPosition = new Vector3(Random.Range(dishPositionBorderRect.x,dishPositionBorderRect.width),0.5f,Random.Range(dishPositionBorderRect.y,dishPositionBorderRect.height)); 
		foodbowl.transform.localEulerAngles = new Vector3(0,271.1224f,0);
		// Same food height formula as in gameRunning, so the mesh shows an empty dish.
		foodMesh.transform.localPosition = new Vector3(foodMesh.transform.localPosition.x ,foodDownUp.x + (Mathf.Abs(foodDownUp.x-foodDownUp.y))*fluidLevelFeedDish/100,foodMesh.transform.localPosition.z);
		isCountdownStarted = false;
		countdownFinished = false;
		gui.resetCountdown();
		petTime = 0;
		gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime*60)));
		mgPoints = 0;
		gui.setPoints((int)mgPoints);
	}

	/** \brief Scene setup: uses up one feed of the stock (the best there is), shows bowl, bag and crossline. */
	protected override void sceneSetup()
	{
		base.sceneSetup();
		
		WbPetType feedPetType = ((WbPet)sourceGameObject).pet;
		WbFeedType foodType = WbFeedType.Normal;
		// Futter Premium = 0.85, Medium = 0.75, Normal = 0.65
		increaseAttributeValue = 0.65f;
		// Premium is checked before Medium, and Normal is the fallback; the chosen type's stock
		// count is lowered by one and sets increaseAttributeValue.
		if(WbPen.getNrOfFeed(feedPetType, WbFeedType.Premium) > 0)
		{
			foodType = WbFeedType.Premium;
			increaseAttributeValue = 0.85f;
		}
		else if(WbPen.getNrOfFeed(feedPetType, WbFeedType.Medium) > 0)
		{
			foodType = WbFeedType.Medium;
			increaseAttributeValue = 0.75f;
		}
		WbPen.setNrOfFeed(feedPetType, foodType, WbPen.getNrOfFeed(feedPetType, foodType) - 1);
		
		foodbowl.SetActiveRecursively(true);
		foodbox.SetActiveRecursively(true);
		crossline.SetActiveRecursively(true);
		theEmitter = foodParticle.particleEmitter;
		// Bit mask for the raycast plane's layer alone, e.g. layer 8 gives 256, so pointer
		// raycasts hit only that plane.
		pathLayer = 1 << raycastPlane.layer;
		foodMesh = foodbowl.transform.Find("food").gameObject;
		((WbMgOver)foodbox.GetComponentInChildren(typeof(WbMgOver))).SetParentObject(this);
		foodbox.transform.localPosition = foodboxPosition;
		foodbox.transform.eulerAngles = new Vector3(0,180.0f,0);
		foodbowl.transform.localPosition = new Vector3(Random.Range(dishPositionBorderRect.x,dishPositionBorderRect.width),0.5f,Random.Range(dishPositionBorderRect.y,dishPositionBorderRect.height));
		foodbowl.transform.localEulerAngles = new Vector3(0,271.1224f,0);
		// The crossline is kept at y=-50, out of view, until the bag is dragged.
		crossline.transform.position = new Vector3(foodbox.transform.position.x,-50,foodbox.transform.position.z);
	}
	
	protected override void sceneRestore()
	{
		
		/** \brief Szene "zuruecksetzen" - Minispielobjekte zerstoeren. */
		
		WbMessageConsole.printMessage("MiniGame sceneResore()", WbMessageType.Info);
		
		foodbowl.SetActiveRecursively(false);
		foodbox.SetActiveRecursively(false);
		crossline.SetActiveRecursively(false);
		
		foreach( KeyValuePair <string, GameObject> go in mgPrefabComponent)
		{
			WbMessageConsole.printMessage("GameObject ( " + go.Value.name + " ) wird zerstoert.", WbMessageType.Info);
			Destroy(go.Value);
		}
		mgPrefabComponent.Clear();
		
		base.sceneRestore();
	}


	protected override void gameLogicInitializing( )
	{
		theEmitter.minEmission = 0;
		theEmitter.useWorldSpace = true;
		//set the cursor to hand cursor
			petTime = 0;
		cursor.setCursor(handCursor);
		cursor.showCursor(false);
		hit = new RaycastHit();
		((WbMgFeedPetGui)gui).setFluidLevelBag(fluidLevelFeedBag);
	}

	protected override bool gameLogicRunning()
	{
		// The first call starts the GUI countdown and clears stateInitialized, so the next block
		// runs once after the countdown ends.
		if(!isCountdownStarted){
			isCountdownStarted = true;
			gui.countdownStart();
			stateInitialized = false;
		}

		// enable cursor if countdown finished
		
		if(gui.isGameRunning() && !stateInitialized){
			cursor.showCursor(true);
			gui.resetCountdown();
			countdownFinished = true;
			stateInitialized = true;
		}

		// Until the countdown ends, the method returns true without running any game logic.
		if(!countdownFinished){
			return true;
		}


		if(fluidLevelFeedDish>=100)
		{
			endGame = true;
		}

		if(fluidLevelFeedBag<0)
		{
			endGame = true;
		}
		// Three phases: while playing, time runs and gameRunning is called. On the first end
		// frame, the else branch scores and sets particles. On later frames, win particles follow
		// the bowl for 2 seconds, then false is returned.
		if(!endGame)
		{
			petTime += Time.deltaTime;
			gameRunning(); // playtime
		}
		else if(particles)
		{
			particleTime += Time.deltaTime;
			if(particleTime < 2.0)
			{
				particle_win.particleEmitter.emit = true;
				particle_win.transform.position = new Vector3(foodbowl.transform.localPosition.x, particle_win.transform.position.y, foodbowl.transform.localPosition.z);
			}
			else
			{
				particle_win.particleEmitter.emit = false;
				particles = false;
				particleTime = 0.0f;
				return false;
			}
		}
		else
		{
			gameStop();
			// Faster and fuller gives more points: a 30 second game with the dish at 100 gives
			// 57500/30 = 1916; with the dish at 80 it gives 1533.
			mgPoints = (int) (57500.0f / petTime * fluidLevelFeedDish / 100.0f);
			gui.setPoints((int) mgPoints);
			stopAllSounds();
			particles = true;
		}
		
		return true; 
	}
	
	protected override void gameLogicPaused( )
	{   
		// disable emitter
		theEmitter.emit = false;
		foodParticle.particleEmitter.emit = false;
		// save particle status
		if(foodParticle.particleEmitter.emit)
			pauseParticle = true;
		
		cursor.resetCursor();
	}


	protected override void gameLogicContinue( )
	{
		if(pauseParticle)
			foodParticle.particleEmitter.emit = true;
		pauseParticle = false;
			cursor.setCursor(handCursor );
		// Continuing drops any drag in progress and puts the bag back at rest.
		resetStatesAndPosition();
		setRotationFeedBag(false);
	}

	private bool gameStop()
	{
		endGame = true;
		resetStatesAndPosition();
		setRotationFeedBag(false);
			
		return true;
	}
	//container that handles all functions of the feedpet game
	private void gameRunning()
	{
		petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime * 60));
		gui.setTime(petStringTime);
		((WbMgFeedPetGui)gui).setFluidLevelBag(fluidLevelFeedBag);
		((WbMgFeedPetGui)gui).setFluidLevelDish(fluidLevelFeedDish);
		foodMesh.transform.localPosition = new Vector3(foodMesh.transform.localPosition.x ,foodDownUp.x + (Mathf.Abs(foodDownUp.x-foodDownUp.y))*fluidLevelFeedDish/100,foodMesh.transform.localPosition.z);
		
		abstandX =  Mathf.Abs(foodbowl.transform.position.x-foodbox.transform.position.x);
		abstandZ =  Mathf.Abs(foodbowl.transform.position.z-foodbox.transform.position.z);

		// A drag starts only when fire is pressed while the pointer is over the bag, as reported
		// by its hover script.
		if(WbInputProvider.currentProvider.getFireButtonDown() && cursorOverFeedBag)
		{
			//hide cursor
				cursor.showCursor(false);
			clickedFeedBag = true;
		}
		if(clickedFeedBag)
		{
			setFeedBagPosition();
			setRotationFeedBag(true);
			particelSystem(true);
		}
		else
		{
			// Both pouring sounds stop whenever the bag is not being dragged.
			stopSound(5);
			stopSound(4);
		}
		//if pointer is up while moving
		if(WbInputProvider.currentProvider.getFireButtonUp() && clickedFeedBag)
		{
			cursor.showCursor(true);
			resetStatesAndPosition();
			setRotationFeedBag(false);
		}

	}

	/** \brief Sets the position of the feedbag.*/
	private void setFeedBagPosition()
	{
		// liftedUp makes sound 3 play once per lift; resetStatesAndPosition clears it.
		if(!liftedUp)
		{
			playSound(3);
			liftedUp = true;
		}
		
		Ray ray = WbCamMain.getInstance().camera.ScreenPointToRay((Vector3)WbInputProvider.currentProvider.getControllerPointerPosition());
		// The bag hovers at y=100 above the point where the pointer ray hits the plane, and the
		// crossline marks that point on the ground. If the ray misses, both stay where they are.
		if(Physics.Raycast(ray, out hit, Mathf.Infinity, pathLayer))
		{
			crossline.transform.position = new Vector3(hit.point.x ,0,hit.point.z);
			foodbox.transform.position = new Vector3 (hit.point.x, 100 ,hit.point.z);
		}
		
	}
	
	
	/**
		\brief Sets the rotation of the feedbag.
	 */
	private void setRotationFeedBag(bool rotation)
	{
		
		//if the rotation should be set
		if(clickedFeedBag && rotation!=false)
		{			
			// Example: acceleration x=0.6 gives 30, then 0.6, then Lerp gives 108 degrees. Because
			// Lerp clamps t to 1, any x of 1 or more gives 180. Cat and Pig tilt the other way.
			destAngle = Mathf.Clamp((int)(WbInputProvider.currentProvider.getControllerAcclearation().x*50),0,100);
			destAngle = Mathf.Round(destAngle)/50.0f;
			destAngleValue = Mathf.Lerp(0,180.0f,destAngle); 
			if(petType == WbMgFeedPetType.Cat ||petType == WbMgFeedPetType.Pig )
				destAngleValue = -destAngleValue;
			destAngleValue = Mathf.SmoothDampAngle(oldAngle,destAngleValue,ref vel,0.1f);
			oldAngle = destAngleValue;
		}
		else
        {
			// When not rotating, the current x angle is kept and oldAngle is synced, so later
			// smoothing starts from where the bag is.
			destAngleValue = foodbox.transform.eulerAngles.x;
			oldAngle = destAngleValue;
		}
		foodbox.transform.eulerAngles = new Vector3(destAngleValue,180.0f,0.0f);
	}
	
	/** \brief Activates the particle-system.*/
	private void particelSystem(bool setEmit)
	{
		// The quaternion x times 1e7 must exceed 0.2, so nearly any tilt counts as pouring.
		if(Mathf.Abs(foodbox.transform.rotation.x * 10000000) > 0.2 && setEmit)
        {
			theEmitter.emit = true;
			//set dynamically energy value
			if(foodbox.transform.position.y > 115)
				theEmitter.maxEnergy = foodbox.transform.position.y * 0.0035f;
			else
				theEmitter.maxEnergy = foodbox.transform.position.y * 0.0015f;
			affectEmitterPosition();
			// if the accelerometer value is high, increase hay faster
			if((WbInputProvider.currentProvider.getControllerAcclearation().x*200 > 150) )
			{

				theEmitter.maxEmission = (WbInputProvider.currentProvider.getControllerAcclearation().x * 35 ) * Time.deltaTime*100;
				theEmitter.minEmission = theEmitter.maxEmission * 0.5f	 * Time.deltaTime*100;
				
				theEmitter.maxSize = 20.0f;
				fluidLevelFeedBag -= dishMaxIncreaseValue*Time.deltaTime;
				// The bag always drains, but the dish fills only when the bowl is within the
				// collision box. Sound 5 plays on a hit and sound 4 on a miss.
				if(abstandX <= maxCollisionDistance.x && abstandZ <= maxCollisionDistance.y){
					fluidLevelFeedDish += dishMaxIncreaseValue*Time.deltaTime;
					stopSound(4);
					playSound(5);
				}else{
					stopSound(5);
					playSound(4);
				}
			}
			else
			{
				theEmitter.maxEmission = WbInputProvider.currentProvider.getControllerAcclearation().x * 18;			
				theEmitter.maxSize = 12.0f;
				fluidLevelFeedBag -= dishMinIncreaseValue*Time.deltaTime;
				if(abstandX <= maxCollisionDistance.x && abstandZ <= maxCollisionDistance.y){
					fluidLevelFeedDish += dishMinIncreaseValue*Time.deltaTime;
					stopSound(4);
					playSound(5);
				}else{
					stopSound(5);
					playSound(4);
				}
				
				
			}
			// The counter restarts so the hay sounds stop only after half a second with no
			// pouring; shorter gaps do not cut them.
			haySoundStopTime = 0;
							
		}
		
        else
        {
            haySoundStopTime += Time.deltaTime;
            if (haySoundStopTime > 0.5f)
            {
                stopSound(4);
                stopSound(5);
            }
            theEmitter.emit = false;
        }
	}
	
	/// <summary>
	/// Returns the bag to its rest pose and clears the drag flags. particelSystem(false) takes its
	/// else branch and switches the emitter off.
	/// </summary>
	private void resetStatesAndPosition()
	{
		//move out of sight again
		foodbox.transform.localPosition = foodboxPosition;
		//reset Rotation of foodbag
		foodbox.transform.eulerAngles = new Vector3(0,180.0f,0);
		liftedUp = false;
		//set crossline out of sight
		crossline.transform.position = new Vector3(hit.point.x ,-50,hit.point.z);
		cursorOverFeedBag = false;
		clickedFeedBag = false;
		particelSystem(false);
	}
	
	//affect the hay particle movement angle
	private void affectEmitterPosition()
	{
		// If the y angle is below 290 (it is 180 during play), the x tilt is mirrored as 180 - x.
		// The emitter is then placed 20 units from the bag along that angle in the y/z plane.
		degree = foodbox.transform.eulerAngles.x;
		if(foodbox.transform.eulerAngles.y < 290)
		{
			degree = 180 - foodbox.transform.eulerAngles.x;
		}
		

		//convert the angle from degrees to radians
		rad = degree  * Mathf.Deg2Rad;


		//calculate the new position for the particle emitter
		positionEmitterX = foodbox.transform.localPosition.z - (Mathf.Sin(rad)*20);
		positionEmitterY = foodbox.transform.localPosition.y + (Mathf.Cos(rad)*20);

		//set the new position of the particle emitter
		theEmitter.transform.position = new Vector3(foodbox.transform.position.x,positionEmitterY,positionEmitterX);			
	}

	

	/// <summary>
	/// Called by the bag's hover script on mouse over (true) and mouse exit (false).
	/// </summary>
	public void setCursorOverFeedBag(bool over)
	{
		cursorOverFeedBag = over;
	}
}
