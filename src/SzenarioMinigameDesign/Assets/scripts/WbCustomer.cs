/*
 * Moves a customer along the waypoints of customerWay and removes it at the end of the route. In
 * GoIn it walks up the waypoint indexes until it has passed the last one, then waits. In GoOut it
 * walks back down past index 0, then deletes itself through WbGameObjectManager. gameUpdate,
 * chosen each frame by the WbGameObject base class, drives the walk, while onTimeStep counts the
 * game minutes spent blocked by a nearby vet or keeper. getState and setState save and restore
 * position, rotation, state, waypoint and texture index. wbStart keeps the saved position and
 * texture only if setState has already run.
 */
using UnityEngine;

public class WbCustomer : WbTimeObject, WbPersistanceable, WbStateable {

	public float walkingSpeed = 100.0f;
	public float moveDamping = 3.0f;
	public float rotationDamping = 3.0f;
	
	public WbCustomerType customerType;
	
	public Texture[] customerTextures;
	public WbWay customerWay;
	
	public GameObject renderObject;
	public Rigidbody customerRigidbody;
	public Collider customerCollider;
	
	public string walkAnimation = "walk";
	public string idleAnimation = "idle";
	
	private WbCustomerState currentCustomerState;
	
	/// <summary>
	/// Starts at 1 because a new customer is placed on waypoint 0 in wbStart and heads for the next
	/// one.
	/// </summary>
	private int nextWaypoint = 1;
	
	private float currentSpeed;
	private float velocityMove;
	private float velocityRotation;
	
	private bool walkActive = true;
	private string currentAnimationName="";
	
	public int minutesToWait=5;
	/// <summary>
	/// Counts the game minutes spent blocked and goes back to 0 on the first time step the customer
	/// is not blocked.
	/// </summary>
	private int minutesBlock=0;
	/// <summary>
	/// Once minutesBlock exceeds this value, walk lets the customer pass through obstacles by
	/// turning off gravity and making its collider a trigger.
	/// </summary>
	public int blockMaxTime=20;
	
	private bool textureIsSet=false;
	private bool loadedFromTheSaveGame=false;
	
	private string sceneName;
	
	private int textureIndex=0;
	
	private bool customerBlocked=false;
	
	// Use this for initialization
	public override void wbStart () {
		base.wbStart();
		
		WbGameLogicManager.getInstance().setCurrentCustomer(this);
	
		//nur bei einem neuen Kunden
		if(currentCustomerState!=WbCustomerState.Beam && currentCustomerState!=WbCustomerState.Idle) { 
			if(!loadedFromTheSaveGame)
				transform.position=customerWay.waypoints[0].position;
		
			setCustomerState(WbCustomerState.GoIn);
			if(!textureIsSet && !loadedFromTheSaveGame) {
				// Random.Range with int bounds excludes the maximum, so the index lies in
				// 0..Length-1 and is kept so getState can save it.
				textureIndex=Random.Range(0, customerTextures.Length);
				renderObject.renderer.material.mainTexture=customerTextures[textureIndex];
			}
		}
		else if(currentCustomerState==WbCustomerState.Beam) {
			// The state is assigned directly, not through setCustomerState, so nextWaypoint keeps
			// its current value.
			currentCustomerState=WbCustomerState.Wait;
			crossFadeToAnimtion(idleAnimation);
		}
		
		// Collisions with the object named out_wall_collision are ignored so the walk is not
		// stopped by that wall.
		Physics.IgnoreCollision(this.collider, GameObject.Find("out_wall_collision").collider, true); 
		// Called after the branch above, so state restored by the scene loader there does not
		// reach the position and texture checks in this call.
		WbCustomerSceneLoader.customerLoaded(this);
		setCustomerToLayer("Default");
	}
	
	public override bool wbDelete() {
		WbGameLogicManager.getInstance().setCurrentCustomer(null);
		WbTimeSystem.getInstance().removeTimeObject(this);
		
		renderObject.renderer.material.mainTexture=null;
		Destroy(this.gameObject);
		Destroy(this);
		WbGameManager.getInstance().unloadBundle(sceneName);
		return true;
	}
	
	
	/// <summary>
	/// sets the current customer state (basic setter)
	/// </summary>
	public void setCustomerState(WbCustomerState state) {
		
		switch(state) {
		case WbCustomerState.GoIn:
			crossFadeToAnimtion(walkAnimation);
			break;
		case WbCustomerState.GoOut:
			// After GoIn ends, nextWaypoint equals the waypoint count. With 4 waypoints it drops
			// from 4 to 3, so the walk out starts at the last waypoint.
			nextWaypoint--;
			break;
		case WbCustomerState.Wait:
			crossFadeToAnimtion(idleAnimation);
			break;
		case WbCustomerState.Idle:
			crossFadeToAnimtion(idleAnimation);
			// Puts an Idle customer on the last waypoint, so a later GoOut decrement sends it to
			// the one before.
			nextWaypoint=customerWay.waypoints.Length-1;
			break;
		default:
			break;
		}
		currentCustomerState=state;
	}
	public WbCustomerState getCustomerState() {
		return currentCustomerState;
	}
	
	
	
	/// <summary>
	/// GameMode is running 
	/// </summary>
	public override void gameUpdate() {
		
		switch(currentCustomerState) {
			
		case WbCustomerState.GoIn:
			walk();
			
			// Equal to the count means waypoint Length-1 was reached and passed. With 4 waypoints,
			// the customer waits once nextWaypoint hits 4.
			if(nextWaypoint==customerWay.waypoints.Length) {
				setCustomerState(WbCustomerState.Wait);
			}
			break;
			
		case WbCustomerState.GoOut:
			walk();
			// -1 means waypoint 0 has been reached on the way out.
			if(nextWaypoint==-1) {
				WbGameObjectManager.deleteGameObject(this);
			}
			break;
		
		default:
			break;
		}
	
	}
	
	public override void miniGameUpdate() {
		crossFadeToAnimtion(idleAnimation);
	}
	
	public override void menuUpdate() {
		crossFadeToAnimtion(idleAnimation);
	}
	
	public override void onTimeStep(int timeSteps, System.DateTime gameTime) {
		// Minutes only accumulate while walk reports the customer as blocked. Any unblocked time
		// step resets the count.
		if(customerBlocked)
			minutesBlock+=timeSteps;
		else
			minutesBlock=0;
	}
	
	//KI für die Besucher
	private void walk() {
		// The customer is blocked when the vet is within 150 units or an existing keeper is within
		// 200 units. A missing keeper never blocks.
		if(Vector3.Distance(WbVet.getInstance().transform.position, transform.position) > 150 &&
			(WbKeeper.getInstance() == null || Vector3.Distance(WbKeeper.getInstance().transform.position, transform.position) > 200)) {
			 crossFadeToAnimtion(walkAnimation);
			 customerBlocked=false;
			 customerRigidbody.useGravity=true;
			 customerCollider.isTrigger=false;
		}
		else {
			// After blockMaxTime blocked minutes, the customer keeps walking with physics relaxed.
			// Until then it idles and skips movement for this frame.
			if(minutesBlock>blockMaxTime)
			{
				customerRigidbody.useGravity=false;
				customerCollider.isTrigger=true;
				crossFadeToAnimtion(walkAnimation);
			}
			else
			{
				crossFadeToAnimtion(idleAnimation);
				customerBlocked=true;
				return;
			}
		}
		
		try {
			
			// Closer than 15 units counts as arriving. The index moves one step in the walking
			// direction, and the customer does not move this frame.
			if(Vector3.Distance(transform.position, customerWay.waypoints[nextWaypoint].position) < 15) {
				if(currentCustomerState==WbCustomerState.GoIn) {
					nextWaypoint++;
				}

				else if (currentCustomerState==WbCustomerState.GoOut) {
					nextWaypoint--;					
				}
				return;
			}
			
			// The target speed is walkingSpeed, or eight times walkingSpeed when timeStepInSeconds
			// is exactly 0.01. SmoothDamp eases currentSpeed toward it over moveDamping seconds.
			currentSpeed = Mathf.SmoothDamp(currentSpeed, walkingSpeed * (WbTimeSystem.getInstance().timeStepInSeconds!=0.01f?1:8), ref velocityMove, moveDamping);
			
			Vector3 direction = customerWay.waypoints[nextWaypoint].position - transform.position;
			
			transform.position += direction.normalized * currentSpeed * Time.deltaTime;
			
			// Atan2(x, z) gives the yaw with 0 facing +z. A direction of (1,0,0) gives 90 degrees,
			// and SmoothDampAngle then turns the customer toward it.
			float targetRotation = Mathf.Atan2(direction.x, direction.z) / Mathf.PI * 180;
			float currentAngle = Mathf.SmoothDampAngle(transform.localEulerAngles.y, targetRotation, ref velocityRotation, rotationDamping);
			
			transform.eulerAngles = new Vector3(0, currentAngle, 0);
			
		} catch(System.IndexOutOfRangeException ) {
			WbGameObjectManager.deleteGameObject(this);
		}
		
	}
	
	public void beamToReception() {
		// The customer is moved straight to the last waypoint and ends in Wait with the idle
		// animation.
		transform.position=customerWay.waypoints[customerWay.waypoints.Length-1].position;
		transform.eulerAngles=new Vector3(0,165,0);
		nextWaypoint=customerWay.waypoints.Length-1;
		
		currentCustomerState=WbCustomerState.Beam;
		
		currentCustomerState=WbCustomerState.Wait;
		crossFadeToAnimtion(idleAnimation);
	}
	
	public void textureIsAssigned() {
		textureIsSet=true;
	}
	
	/// <summary>
	/// Keys are applied in the order they are stored. Unknown keys are ignored, and STATE is cast
	/// from its saved int.
	/// </summary>
	public void setState(WbObjectState stateObject) {
		try {
			foreach(string readKey in stateObject.getAttributeKeys()) {
				switch(readKey) {
				case "POSITION":
					transform.position=stateObject.getVector3Attribute("POSITION");
					break;				
				case "ROTATION":
					transform.eulerAngles=stateObject.getVector3Attribute("ROTATION");
					break;	
				case "STATE":
					currentCustomerState=(WbCustomerState)stateObject.getIntAttribute("STATE");
					break;			
				case "WAYPOINT":
					nextWaypoint=stateObject.getIntAttribute("WAYPOINT");
					break;
				case "WALK":
					walkActive=stateObject.getBoolAttribute("WALK");
					break;
				case "TEXTURE_INDEX":
					textureIndex=stateObject.getIntAttribute("TEXTURE_INDEX");
					renderObject.renderer.material.mainTexture=customerTextures[textureIndex];
					break;
				default:
					break;
				}
			}
		} catch(System.Collections.Generic.KeyNotFoundException) {
			WbMessageConsole.printMessage("WbCustomer: Fehler beim setzen des Status von "+name, WbMessageType.Error);	
		}
		
		// Set even when a key lookup failed, so wbStart afterwards treats the customer as loaded.
		loadedFromTheSaveGame=true;
	}
	
	public WbObjectState getState() {
		WbObjectState customerState=new WbObjectState(this.getFullPrefabPath().Substring(0,this.getFullPrefabPath().Length-2)); //2 Buchstaben werden für die Reihenfolge an das gameObject drangehängt
		customerState.addVector3Attribute("POSITION", this.transform.position);
		customerState.addVector3Attribute("ROTATION", this.transform.eulerAngles);
		customerState.addIntAttribute("STATE", (int)this.currentCustomerState);
		customerState.addIntAttribute("WAYPOINT", nextWaypoint);
		customerState.addBoolAttribute("WALK", walkActive);
		customerState.addIntAttribute("TEXTURE_INDEX",textureIndex);
		
		return customerState;
	}
	
	///<summary>
	///Animationsüberblendung um Sprünge zu vermeiden
	/// </summary>
	private void crossFadeToAnimtion(string animationName) {
		// gameUpdate and the other updates call this every frame, so repeating the current name is
		// skipped to avoid restarting the crossfade.
		if(currentAnimationName==animationName)
			return;
		currentAnimationName=animationName;
		animation.CrossFade(animationName);
	}
	
	///<summary>
	///Setzt den Namen der Szene, aus der das Asset kommt, wird benoetigt um davon zu profitieren, dass man die einzelnen Assets aus dem Bundle beim Entladen der Szene schon freigeben kann.
	///</summary>
	public void setSceneName(string name) {
		sceneName=name;	
	}
	
	public void setCustomerToLayer(string layerName) {
		renderObject.layer=LayerMask.NameToLayer(layerName);
	}
	
}
