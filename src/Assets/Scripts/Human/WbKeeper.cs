/*
 * Drives a hired animal keeper character as a per-frame task machine. The game, menu and mini-game
 * update hooks all lead into updateTask. It picks the task to run from the requested task, the
 * in-game clock and the fired flag. It then advances one of four resumable state machines (pen
 * tour, single-chore round, sleep, dismissal) by one step. Those machines walk the keeper along
 * WbAssistentRoute or straight at a pet, and the chore helpers lock a pet, set one of its needs to
 * 1 and wait until a one-shot animation ends. setState and getState save and restore the tasks and
 * the personal stats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class WbKeeper : WbHuman, WbPersistanceable, WbStateable
{
	/// <summary>
	/// Need levels at or below these values make a pet a target. They are read from balance data in
	/// wbStart. Hunger is compared to the low threshold; sympathy, hygiene and play value are
	/// compared to the high one.
	/// </summary>
	private float					highTreatmentTreshold;
	private float					lowTreatmentTreshold;
	
	public WbAudioController			walkSound;
	public MeshRenderer			broomRenderer;

	/// <summary>
	/// Movement speed in units per second, multiplied by the frame time when stepping toward a pet.
	/// It is also passed to the route as the speed for advanceCurved.
	/// </summary>
	private float				walkingSpeed		= 200.0f;

	/// <summary>
	/// Working hours on the in-game clock, as whole hours. Any hour before arrivalTime or from
	/// departureTime on counts as sleeping time.
	/// </summary>
	private int					arrivalTime			= 8;
	private int					departureTime		= 18;

	/// <summary>
	/// Smoothing times for Mathf.SmoothDamp and SmoothDampAngle. Small values make speed and
	/// heading catch up almost at once.
	/// </summary>
	private float				moveDamping			= 0.01f;
	private float				rotationDamping		= 0.05f;

	/// <summary>
	/// currentSpeed is eased toward walkingSpeed while walking off the route. The two velocity
	/// fields are the ref state that SmoothDamp keeps between frames, so they must persist across
	/// calls.
	/// </summary>
	private float				currentSpeed;
	private float				velocityMove;
	private float				velocityRotation;

	
	// animations
	public string				walkAnimation		= "walk";
	public string				idleAnimation		= "idle";
	public string				feedAnimation		= "throw_feed";
	public string				playAnimation		= "dance";
	public string				cleanAnimation		= "sweep_short";
	public string				caressBigAnimation	= "caress_big";
	public string				caressSmallAnimation= "caress_small";
	/// <summary>
	/// Name of the clip last sent to crossFadeToAnimation. It lets repeated requests for a clip
	/// that is already playing be skipped.
	/// </summary>
	public string 				currentAnimationName= "idle";


	/// <summary>
	/// task is the requested task, set from outside through setTask or restored by setState.
	/// activeTask is the one whose state machine actually runs. updateTask only copies the chosen
	/// task into activeTask after the running machine reports that it has finished.
	/// </summary>
	public WbKeeperTask			task				= WbKeeperTask.DoNothing;
	private WbKeeperTask		activeTask			= WbKeeperTask.DoNothing;
	
	/// <summary>
	/// Singleton reference, set in wbStart and cleared in wbDelete, so getInstance returns null
	/// while no keeper is in the scene.
	/// </summary>
	private static WbKeeper		instance;
	
	/// <summary>
	/// Seconds the keeper may spend walking to or from a pet before giving up. The timer age is
	/// shared by approachAnimal and leaveAnimal and is reset to 0 whenever either one ends.
	/// </summary>
	private float 				approachAnimalmaxAge= 20.0f;
	private float				age;

	/// <summary>
	/// When set, updateTask forces the NotHired task on every frame. It is cleared again once the
	/// keeper reaches the bus and is removed.
	/// </summary>
	private bool				fired;
	
	/// <summary>
	/// Object whose renderer hide and show toggle to make the keeper vanish at the bus.
	/// </summary>
	public GameObject			obj;
	
	/// <summary>
	/// Text rebuilt by updateTask and its helpers on each frame when debug is on. OnGUI then draws
	/// it.
	/// </summary>
	public string debugString;
	public bool debug;
	


	public WbKeeper ()
	{
	}

	public static WbKeeper getInstance ()
	{
		return instance;
	}



	/// <summary>
	/// Resets the state machines before anything else so that no half-finished task carries over.
	/// It then reads the thresholds and registers this object as the singleton and as
	/// WbHuman.keeperHuman. The keeper starts hidden at the bus node. If it is already sleeping
	/// time, both task fields start as Sleeping, so updateTask sees no change and simply runs the
	/// sleep machine.
	/// </summary>
	public override void wbStart ()
	{
		base.wbStart ();

		resetAllVariables ();

		highTreatmentTreshold = WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD");
		lowTreatmentTreshold = WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD");

		instance = this;
		
		WbHuman.keeperHuman = this;

		hide ();

		broomRenderer.enabled = false;
		

		if( isTimeToSleep () )
		{
			task = WbKeeperTask.Sleeping;
			activeTask = WbKeeperTask.Sleeping;
		}
		else
		{
			task = WbKeeperTask.DoNothing;
			activeTask = WbKeeperTask.DoNothing;
		}

		// Both the transform and the route cursor are placed on node_bus, so the first route built
		// later starts from where the model actually stands.
		transform.position = WbAssistentRoute.getInstance().getNodeByName("node_bus").transform.position;
		WbAssistentRoute.getInstance().moveToNode( WbAssistentRoute.getInstance().getNodeByName("node_bus"), true );
	}
	

	
	/// <summary>
	/// Tear-down when the keeper object is deleted. It hides the model, parks the route cursor at
	/// the bus, hands the current human type back to Vet, resets the state machines and clears the
	/// singleton. It returns false.
	/// </summary>
	public override bool wbDelete ()
	{
		hide ();

		// The route singleton may already be gone, for example during scene unload, so the
		// reposition is guarded.
		if(WbAssistentRoute.getInstance() != null)
		{
			transform.position = WbAssistentRoute.getInstance().getEntryPosition();
			WbAssistentRoute.getInstance().moveToNode("node_bus", true);
		}

		WbHuman.setCurrentHumanType( WbHumanType.Vet );
		task = WbKeeperTask.DoNothing;

		resetAllVariables ();

		instance = null;

		return false;
	}


	public override void gameUpdate ()
	{
		updateTask( true );
	}

	public override void menuUpdate ()
	{
		updateTask( false );
	}

	/// <summary>
	/// While the diagnosis or mini-game screens are open, the keeper is frozen in the idle
	/// animation. Otherwise it keeps working as in normal play.
	/// </summary>
	public override void miniGameUpdate ()
	{
		if( WbGuiManager.getInstance().getGuiState () == WbGuiManager.guiStates.DIAGNOSE ||
		   WbGuiManager.getInstance().getGuiState () == WbGuiManager.guiStates.MINIGAME	)
		{
			updateTask( false );
		}
		else
		{
			updateTask( true );
		}
	}
	

	/// <summary>
	/// Runs one frame of the keeper's behaviour. With active false the state machines are not
	/// stepped at all and only the idle animation is shown. The result of the running machine is
	/// used only while a task change is pending.
	/// </summary>
	private void updateTask( bool active )
	{
		if( debug )
		{
			debugString = "";
			debugString += "aktiv: " + active + "\n";
		}

		// Choose the desired task. Sleeping time overrides the request outside the tutorial, a
		// leftover Sleeping request is cleared during work hours, and fired overrides everything.
		// Example: with task Feeding at 19:00 the choice becomes Sleeping; at 09:00 with task
		// Sleeping it becomes DoNothing.
		WbKeeperTask currentTask = task;

		if( isTimeToSleep () && !WbCampaign.isTutorial )
		{
			currentTask = WbKeeperTask.Sleeping;
		}

		if( !isTimeToSleep () && currentTask == WbKeeperTask.Sleeping )
		{
			currentTask = WbKeeperTask.DoNothing;
		}
		
		if( fired )
		{
			currentTask = WbKeeperTask.NotHired;
		}

		bool next = false;
		bool finished = false;

		// A differing choice does not switch at once. It is passed to the running machine as
		// hasToBeFinished, which lets it wind down at its next safe point.
		if( currentTask != activeTask )
		{
			next = true;

		}


		if( debug )
		{
			debugString += "aktiver Task: " + activeTask + "\n";
		}

		if( debug )
		{
			debugString += "naechster Task: " + currentTask + "\n\n";
		}

		if( debug )
		{
			debugString += "aktuelle Animation: " + currentAnimationName + "\n\n";
		}
		

		if( active == true )
		{

			// All five pen tasks share one machine and all four chore tasks share another, so
			// their state fields are common to the tasks in each group.
			switch (activeTask)
			{
			case WbKeeperTask.CatPen:
				finished = singlePen( next );
				break;
			case WbKeeperTask.DogPen:
				finished = singlePen( next );
				break;
			case WbKeeperTask.RabbitPen:
				finished = singlePen( next );
				break;
			case WbKeeperTask.PigPen:
				finished = singlePen( next );
				break;
			case WbKeeperTask.HorseFoalPen:
				finished = singlePen( next );
				break;
				
			case WbKeeperTask.Petting:
				finished = singleTask( next );
				break;
			case WbKeeperTask.Feeding:
				finished = singleTask( next );
				break;
			case WbKeeperTask.Cleaning:
				finished = singleTask( next );
				break;
			case WbKeeperTask.Playing:
				finished = singleTask( next );
				break;
			
			case WbKeeperTask.DoNothing:
				finished = doNothing( next );
				break;
			case WbKeeperTask.Sleeping:
				finished = sleep( next );
				break;

			case WbKeeperTask.NotHired:
				finished = notHired( next );
				break;
			}
		}
		else
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		}



		// The switch happens only when a change is pending and the machine has reached its
		// finished step. If no change is pending, a finished machine just starts over from its
		// first state on the next frame.
		if( next == true )
		{
			if( finished == true )
			{
				activeTask = currentTask;
			}
		}



	}
	

	/// <summary>
	/// Example with arrival 8 and departure 18: 17:59 is work time, 18:00 and 07:59 are sleeping
	/// time.
	/// </summary>
	private bool isTimeToSleep ()
	{
		DateTime now = WbTimeSystem.getInstance().getDateTime();

		if( now.Hour >= departureTime || WbTimeSystem.getInstance().getDateTime().Hour < arrivalTime )
		{
			return true;
		}

		return false;
	}

	

	// class is moving
	private bool updateAdvance ()
	{
		if( checkProximityOfOtherActors ())
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
			return false;
		}
		
		crossFadeToAnimation( walkAnimation, WrapMode.Loop );
		

		bool nodeReached = WbAssistentRoute.getInstance().advanceCurved( walkingSpeed );



		if( !nodeReached )
		{
			Vector3 pos = WbAssistentRoute.getInstance().getPosition();
			// Height is pinned to 7 so the model stays on the ground plane whatever height the
			// route returns.
			pos.y = 7f;
			transform.position = pos;

		}
		else
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		}
		
		
		Vector3 dir = WbAssistentRoute.getInstance().getDirection();
		// Heading is the yaw of the route direction, measured from +z toward +x. It is eased with
		// SmoothDampAngle so turns at nodes are not instant.
		float rotY = Mathf.Atan2 ( dir.x, dir.z ) * Mathf.Rad2Deg;
		rotY = Mathf.SmoothDampAngle( transform.localEulerAngles.y, rotY, ref velocityRotation, rotationDamping );
		transform.eulerAngles = new Vector3( 0, rotY, 0 );
		
		if( debug )
			debugString += "walking...\n";
		
		return nodeReached;
		
	}

	
	/// <summary>
	/// Reports whether the vet stands within 150 units. The keeper uses this to stop and wait
	/// instead of walking through the vet.
	/// </summary>
	private bool checkProximityOfOtherActors ()
	{
		// is tim on the way...
		
		if ( Vector3.Distance( WbVet.getInstance().transform.position, transform.position ) <= 150 )
		{
			return true;
		}
		
		
		return false;
	}


	public Vector3 getDirection ()
	{
		return transform.forward;
	}
	

	/// <summary>
	/// True when the pet type's stock holds at least one unit of premium, medium or normal feed in
	/// total.
	/// </summary>
	public bool isThereFood ( WbPet _pet )
	{
		int foodP = WbPen.getNrOfFeed ( _pet.pet , WbFeedType.Premium );
		int foodM = WbPen.getNrOfFeed ( _pet.pet , WbFeedType.Medium );
		int foodN = WbPen.getNrOfFeed ( _pet.pet , WbFeedType.Normal );
		
		return (foodP+foodM+foodN) > 0 ? true : false;
	}


	/// <summary>
	/// Only idle or sleeping pets can be treated; a null pet or one in any other state is rejected.
	/// This check is repeated on every frame of a treatment, so a pet that changes state mid-way
	/// ends the treatment early.
	/// </summary>
	private bool isPetValidForTreatment ( WbPet _pet )
	{
		if ( _pet == null )
		{
			return false;
		}


		if ( _pet.getPetState () == WbPetState.Idle || _pet.getPetState () == WbPetState.Sleeping )
		{
			return true;
		}
		else
		{
			return false;
		}
	}


	/// <summary>
	/// Collects treatable pets of one type. Asking for Horse also returns foals, because both are
	/// added to the horse list before the plain type match is tried.
	/// </summary>
	private ArrayList getListOfActiveAnimalsByPetType( WbPetType _type )
	{
		ArrayList petRelatedList = new ArrayList ();

		
		foreach ( KeyValuePair<string,WbPet> item in WbPet.petList )
		{
			if ( !isPetValidForTreatment( item.Value ) ) continue;


			if ( item.Value.pet == WbPetType.Foal || item.Value.pet == WbPetType.Horse )
			{
				if ( _type == WbPetType.Horse )
				{
					petRelatedList.Add( item.Value );
					continue;
				}
			}


			if ( item.Value.pet == _type )
			{
				petRelatedList.Add( item.Value );
			}
		}

		return petRelatedList;
	}

	
	
	
	/// <summary>
	/// Steps of the pen tour used by the five pen tasks. The keeper walks to one pen and keeps
	/// serving its pets until told to stop.
	/// </summary>
	enum singlePenStates
	{
		choosePen = 0,
		goingToPen,
		lookingForVictim,
		goingToPet,
		doWhatIsToDo,
		leavePet,
		wait,
		goingBack,
		finished
	};
	
	singlePenStates singlePenState = singlePenStates.choosePen;
	WbPenType penTypeToGo;
	/// <summary>
	/// Pen chosen from activeTask in choosePen, and the pet currently being served.
	/// </summary>
	WbPet victim;



	// TASK
	private bool singlePen ( bool hasToBeFinished )
	{		
		if( debug )
			debugString += "Funktion: singlePen()\n";

		if( debug )
			debugString += "state: " + singlePenState + "\n";


		if (hasToBeFinished && singlePenState == singlePenStates.lookingForVictim)
		{
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_27") );
			singlePenState = singlePenStates.goingBack;
		}

		show ();
		switch (singlePenState)
		{
		case singlePenStates.choosePen:
			
			String route = "";
			switch (activeTask)
			{
			case WbKeeperTask.CatPen:
				route = "node_cat";
				penTypeToGo = WbPenType.CatPen; 
				break;
			case WbKeeperTask.DogPen:
				route = "node_dog";
				penTypeToGo = WbPenType.DogPen;
				break;
			case WbKeeperTask.RabbitPen:
				route = "node_rabbit";
				penTypeToGo = WbPenType.RabbitPen;
				break;
			case WbKeeperTask.PigPen:
				route = "node_pig";
				penTypeToGo = WbPenType.PigPen;
				break;
			case WbKeeperTask.HorseFoalPen:
				route = "node_foal";
				penTypeToGo = WbPenType.HorsePen;
				break;
			}
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName( route ) );
			singlePenState = singlePenStates.goingToPen;
			
			break;
			
		case singlePenStates.goingToPen:
			
			if( debug )
				debugString += "going to: " + penTypeToGo + "\n";
			
			if ( updateAdvance() == true )
			{
				singlePenState = singlePenStates.lookingForVictim;
			}
			
			break;
			
			
		case singlePenStates.lookingForVictim:
			
			// With a pet found, go and treat it. Otherwise idle for timeToWait seconds and look
			// again, so the tour keeps checking the pen until a task change arrives.
			victim = getVictim( penTypeToGo );
			
			if ( victim != null )
			{
				singlePenState = singlePenStates.goingToPet;
			}
			else
			{
				singlePenState = singlePenStates.wait;
			}
			
			break;
			
			
		case singlePenStates.goingToPet:
			
			// approachAnimal returns 0 while still walking, 1 on arrival and 2 when the pet became
			// invalid or the 20-second limit ran out. A timed-out approach skips the treatment and
			// walks straight back.
			int ret = approachAnimal( victim );
			if ( ret == 1 )
			{
				singlePenState = singlePenStates.doWhatIsToDo;
			}
			
			if ( ret == 2 )
			{
				singlePenState = singlePenStates.leavePet;
			}
			
			break;
			
		case singlePenStates.doWhatIsToDo:
			
			if( helpPetExtensive( victim ) == true )
			{
				singlePenState = singlePenStates.leavePet;
			}
			
			break;
		
		case singlePenStates.leavePet:
			
			if( leaveAnimal() == true )
			{
				singlePenState = singlePenStates.lookingForVictim;
			}
			
			break;

		case singlePenStates.wait:
			
			if( wait() == true )
			{
				singlePenState = singlePenStates.lookingForVictim;
			}
			
			break;


		case singlePenStates.goingBack:
			
			if( updateAdvance() == true )
			{
				singlePenState = singlePenStates.finished;
			}
			
			break;
		// Rewinds to choosePen so the next run of this machine starts a fresh tour.
		case singlePenStates.finished:
			
			singlePenState = singlePenStates.choosePen;
			return true;
		}
		
		return false;
	}
	
	
	
	/// <summary>
	/// Steps of the chore round used by Petting, Feeding, Cleaning and Playing. Unlike the pen
	/// tour, the keeper moves on to the next existing pen whenever the current pen has no pet to
	/// serve.
	/// </summary>
	enum singleTaskStates
	{
		choosePen = 0,
		goingToPen,
		lookingForVictim,
		goingToPet,
		doWhatIsToDo,
		leavePet,
		goingBack,
		finished
	};

	singleTaskStates singleTaskState = singleTaskStates.choosePen;

	/// <summary>
	/// circlePensIndex persists between rounds and is treated as a pen type index from 0 to 4.
	/// curPen and curPet hold the pen being visited and the pet being served.
	/// </summary>
	int circlePensIndex;
	WbPenType curPen;
	WbPet curPet;
	
	
	// TASK
	private bool singleTask ( bool hasToBeFinished )
	{

		if( debug )
			debugString += "Funktion: singleTask()\n";

		if( debug )
			debugString += "state: " + singleTaskState + "\n";


		if (hasToBeFinished && singleTaskState == singleTaskStates.lookingForVictim)
		{
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_27") );
			singleTaskState = singleTaskStates.goingBack;
		}

		show ();
		switch (singleTaskState)
		{
		case singleTaskStates.choosePen:
			
			//choose another pen
			circlePensIndex = (circlePensIndex + 1)%5;
			while(WbPen.getPen((WbPenType)circlePensIndex) == null)
			{
				circlePensIndex = (circlePensIndex + 1) % 5; 
			}
			curPen = (WbPenType)circlePensIndex;
			
			String route = "";
			switch (curPen)
			{
			case WbPenType.CatPen:
				route = "node_cat";
				break;
			case WbPenType.PigPen:
				route = "node_pig";
				break;
			case WbPenType.DogPen:
				route = "node_dog";
				break;
			case WbPenType.HorsePen:
				route = "node_foal";
				break;
			case WbPenType.RabbitPen:
				route = "node_rabbit";
				break;
			}
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName( route ) );
			singleTaskState = singleTaskStates.goingToPen;
			
			break;
			
		case singleTaskStates.goingToPen:
			
			if( debug )
				debugString += "going to: " + curPen + "\n";
			
			if ( updateAdvance() == true )
			{
				singleTaskState = singleTaskStates.lookingForVictim;
			}
			
			break;
			
			
		case singleTaskStates.lookingForVictim:
			
			// An empty pen sends the round back to choosePen, so the keeper walks on to the next
			// pen in the cycle.
			curPet = getVictim( curPen );
			
			if ( curPet != null )
			{
				singleTaskState = singleTaskStates.goingToPet;
			}
			else
			{
				singleTaskState = singleTaskStates.choosePen;
			}
			
			break;
			
			
		case singleTaskStates.goingToPet:
			
			int ret = approachAnimal( curPet ); 
			if ( ret == 1 )
			{
				singleTaskState = singleTaskStates.doWhatIsToDo;
			}
			
			if ( ret == 2 )
			{
				singleTaskState = singleTaskStates.leavePet;
				curPet = null; // defect animal
			}
			
			break;
			
		case singleTaskStates.doWhatIsToDo:

			// The chore performed is picked from activeTask. Each helper returns true once its
			// animation has finished or the pet is no longer treatable.
			switch (activeTask)
			{
				case WbKeeperTask.Petting:
					if( caress( curPet ) == true )
					{
						singleTaskState = singleTaskStates.leavePet;
					}
					break;
				case WbKeeperTask.Feeding:
					if( feed( curPet ) == true )
					{
						singleTaskState = singleTaskStates.leavePet;
					}
					break;
				case WbKeeperTask.Cleaning:
					if( clean( curPet ) == true )
					{
						singleTaskState = singleTaskStates.leavePet;
					}
					break;
				case WbKeeperTask.Playing:
					if( play( curPet ) == true )
					{
						singleTaskState = singleTaskStates.leavePet;
					}
					break;
			}
			
			
			break;
			
			
		// After leaving a pet, the same pen is searched again, so every pet in need in this pen is
		// served before moving on.
		case singleTaskStates.leavePet:
			
			if( leaveAnimal() == true )
			{
				singleTaskState = singleTaskStates.lookingForVictim;
			}
			
			break;

		
		
		case singleTaskStates.goingBack:
			
			if( updateAdvance() == true )
			{
				singleTaskState = singleTaskStates.finished;
			}
			
			break;
		case singleTaskStates.finished:
			
			singleTaskState = singleTaskStates.choosePen;
			return true;
		}
		
		return false;
	}
	

	
	
	/// <summary>
	/// Returns the first pet, in the enumeration order of WbPet.petList, that is treatable, lives
	/// in the given pen and needs the current chore; it returns null if there is none. Feeding also
	/// requires feed in stock. The pen tasks reach the default branch and accept a pet that needs
	/// any of the four chores, tested in the order sympathy, hunger, hygiene, play.
	/// </summary>
	private WbPet getVictim( WbPenType penType )
	{
		foreach ( KeyValuePair<string,WbPet> item in WbPet.petList )
		{
			if( !isPetValidForTreatment( item.Value ) ) continue;

			
			
			if ( item.Value.pen != penType )
			{
				continue;
			}

			switch (activeTask)
			{
				case WbKeeperTask.Petting:
					if ( item.Value.getSympathy () <= highTreatmentTreshold )
					{
						return item.Value;
					}
					break;
				case WbKeeperTask.Feeding:
					if ( item.Value.getHunger () <= lowTreatmentTreshold && isThereFood( item.Value ) )
					{
						return item.Value;
					}
					break;
				case WbKeeperTask.Cleaning:
					if ( item.Value.getHygiene () <= highTreatmentTreshold )
					{
						return item.Value;
					}
					break;
				case WbKeeperTask.Playing:
					if( item.Value.getPlayValue () <= highTreatmentTreshold )
					{
						return item.Value;
					}
					break;
				default:
					if ( item.Value.getSympathy () <= highTreatmentTreshold )
					{
						return item.Value;
					}
					if ( item.Value.getHunger () <= lowTreatmentTreshold && isThereFood( item.Value ) )
					{
						return item.Value;
					}
					if ( item.Value.getHygiene () <= highTreatmentTreshold )
					{
						return item.Value;
					}
					if( item.Value.getPlayValue () <= highTreatmentTreshold )
					{
						return item.Value;
					}
					break;
			}
		}

		
		return null;
	}
	


	/// <summary>
	/// Idle task: the keeper walks to node_27 and reports completion once it is there. The route is
	/// rebuilt on every call, so each frame restarts the path toward node_27 from the route's
	/// current state.
	/// </summary>
	private bool doNothing ( bool hasToBeFinished )
	{
		show ();
		
		WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_27") );
		
		
		if ( updateAdvance () == true )
		{
			return true;
		}
		return false;
	}
	
	
	
	
	/// <summary>
	/// Steps of the night routine: walk to the bus, disappear, and come back when work hours start.
	/// </summary>
	enum sleepStates
	{
		starting = 0,
		goingToBus,
		sleeping,
		wakeUp,
		returnToWork,
		finished
	}
	
	
	sleepStates sleepState = sleepStates.starting;
	
	// TASK
	private bool sleep ( bool hasToBeFinished )
	{
		if( debug )
			debugString += "Funktion: sleep()\n";
		
		if( debug )
			debugString += "state: " + sleepState + "\n";


		if (hasToBeFinished && sleepState == sleepStates.sleeping)
		{
			sleepState = sleepStates.wakeUp;
		}
		
		
		switch (sleepState)
		{
		case sleepStates.starting:
			
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_bus") );
			sleepState = sleepStates.goingToBus;
			
			break;
			
		case sleepStates.goingToBus:
			
			if ( updateAdvance() == true )
			{
				hide ();
				sleepState = sleepStates.sleeping;
			}
			
			break;
			
			
		case sleepStates.sleeping:
			
			hide ();
			break;
			
			
		case sleepStates.wakeUp:
			
			setEnergy( 1 );
			setFitness( 1 );
			setSport( 1 );
			setFreeTime( 1 );
			setHealth( 1 );
			// getMoney may fire the keeper. updateTask then requests NotHired on the following
			// frame, after the return walk has been completed.
			getMoney ();
			
			show ();
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_27") );
			sleepState = sleepStates.returnToWork;
			
			break;
			
			
		case sleepStates.returnToWork:
			
			if( updateAdvance() == true )
			{
				sleepState = sleepStates.finished;
			}
			
			break;


		case sleepStates.finished:
			
			sleepState = sleepStates.starting;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// True from the moment the sleep task is active until the keeper starts walking back to work,
	/// including the walk to the bus.
	/// </summary>
	public bool isSleeping ()
	{
		if ( activeTask == WbKeeperTask.Sleeping && sleepState != sleepStates.returnToWork && sleepState != sleepStates.finished )
		{
			return true;
		}

		return false;
	}
	
	
	
	
	// helper function
	enum notHiredStates
	{
		starting = 0,
		goingToBus,
		beeingNotHired,
		hire,
		returnToWork,
		finished
	}
	
	notHiredStates notHireState = notHiredStates.starting;
	
	// TASK
	private bool notHired ( bool hasToBeFinished )
	{
		if( debug )
			debugString += "Funktion: notHired()\n";
		
		if( debug )
			debugString += "state: " + notHireState + "\n";


		if (hasToBeFinished && notHireState == notHiredStates.beeingNotHired)
		{
			notHireState = notHiredStates.hire;
		}
		
		
		switch (notHireState)
		{
		case notHiredStates.starting:
			
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_bus") );
			notHireState = notHiredStates.goingToBus;
			
			break;
			
		case notHiredStates.goingToBus:
			
			if ( updateAdvance() == true )
			{
				hide ();
				notHireState = notHiredStates.starting;

				// The content is made available before the object is deleted, so the keeper can be
				// obtained again.
				WbContentProvider.makeContentObjectAvailable("human_keeper/Obj_Human_Keeper");
				fired = false;
				WbGameObjectManager.deleteGameObject(this);
			}
			
			break;
			
			
		case notHiredStates.hire:
			
			setEnergy( 1 );
			setFitness( 1 );
			setSport( 1 );
			setFreeTime( 1 );
			setHealth( 1 );
			
			show ();
			WbAssistentRoute.getInstance().makeRoute ( WbAssistentRoute.getInstance().getNodeByName("node_27") );
			notHireState = notHiredStates.returnToWork;
			
			break;
			
			
		case notHiredStates.returnToWork:
			
			if( updateAdvance() == true )
			{
				notHireState = notHiredStates.finished;
			}
			
			break;
			
			
		case notHiredStates.finished:
			
			notHireState = notHiredStates.starting;
			return true;
		}
		
		return false;
	}

	
	
	// helper function
	
	private int approachAnimal ( WbPet _pet )
	{
		if ( isPetValidForTreatment ( _pet ) == false )
		{
			age = 0;
			return 2;
		}
		
		if( debug )
			debugString += "going to: " + _pet.name + "\n";
		
		// The timer keeps running while the keeper is blocked by the vet, so waiting counts toward
		// the 20-second limit.
		age += Time.deltaTime;
		
		if ( age > approachAnimalmaxAge )
		{
			age = 0;
			return 2;
		}
		
		
		if( checkProximityOfOtherActors() )
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
			return 0;
		}
		
		crossFadeToAnimation( walkAnimation, WrapMode.Loop );
		
		
		float distance;
		Vector3 direction;
		
		Bounds bound = _pet.collider.bounds;
		distance = Vector3.Distance (bound.center, transform.position);

		if (distance <= _pet.collider.bounds.extents.magnitude * 1.4f)
		{
			currentSpeed = 0;
			age = 0;
			return 1;
		}

		
		// Motion is flattened to the ground plane before normalising, so a height difference never
		// slows the horizontal approach.
		direction = _pet.transform.position - transform.position;
		direction.y = 0;
		direction.Normalize ();
		currentSpeed = Mathf.SmoothDamp (currentSpeed, walkingSpeed, ref velocityMove, moveDamping);
		transform.position += direction * currentSpeed * Time.smoothDeltaTime;
		
		float rotY = Mathf.Atan2 (direction.x, direction.z) * Mathf.Rad2Deg;
		rotY = Mathf.SmoothDampAngle (transform.localEulerAngles.y, rotY , ref velocityRotation, rotationDamping);
		
		transform.eulerAngles = new Vector3 (0,rotY,0);
		
		adjustHeight ();
		
		return 0;
	}


	// helper function

	private bool leaveAnimal ()
	{
		if( debug )
			debugString += "going back to entry \n";
		
		age += Time.deltaTime;
		
		if( age > approachAnimalmaxAge )
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop ); // animation
			transform.position = WbAssistentRoute.getInstance().getCurrentNode().transform.position;
			currentSpeed = 0;
			age = 0;
			return true; // pass over error
		}
		
		
		if( checkProximityOfOtherActors() )
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
			return false;
		}

		
		if( debug )
			debugString += "restart Walkanimation \n";
		
		crossFadeToAnimation( walkAnimation, WrapMode.Loop );
		
		// direction is the current node because of the animal pen is a circle pen and the way goes middle over the animal
		Vector3 targetDir = WbAssistentRoute.getInstance().getCurrentNode().transform.position;
		
		
		Vector3 direction = targetDir - transform.position;
		direction.y = 0;
		direction.Normalize ();
		currentSpeed = Mathf.SmoothDamp (currentSpeed, walkingSpeed, ref velocityMove, moveDamping);
		
		
		
		// Overshoot test. dot is positive because direction points at the target; if stepping to
		// the phantom position would put the target behind the keeper, the sign flips and the
		// keeper snaps onto the target. Example: 3 units away with a 4-unit step, phantomDot
		// becomes -1, so the keeper lands exactly on the node instead of passing it.
		float dot = Vector3.Dot( direction, (targetDir - transform.position).normalized );
		Vector3 phantomPosition = transform.position + direction * currentSpeed * Time.smoothDeltaTime;
		float phantomDot = Vector3.Dot( direction, (targetDir - phantomPosition).normalized );
		
		if ( Mathf.Sign( dot ) != Mathf.Sign( phantomDot ))
		{
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
			transform.position = targetDir;
			currentSpeed = 0;
			age = 0;
			return true;
		}
		else
		{
			transform.position = phantomPosition;
		}


		
		float rotY = Mathf.Atan2 (direction.x, direction.z) * Mathf.Rad2Deg;
		rotY = Mathf.SmoothDampAngle (transform.localEulerAngles.y, rotY , ref velocityRotation, rotationDamping);
		transform.eulerAngles = new Vector3 (0,rotY,0);
		
		adjustHeight ();
		
		return false;
	}



	/// <summary>
	/// Seconds spent idling in the pen tour's wait state before searching the pen again.
	/// </summary>
	private float				timeWaited;
	private float				timeToWait			= 20.0f;
	
	enum extensiveHelpStates
	{
		checkFeed = 0,
		feed,
		checkPet,
		pet,
		checkPlay,
		play,
		checkClean,
		clean,
		finished
	}
	
	extensiveHelpStates extensiveHelpState = extensiveHelpStates.checkFeed;
	
	/// <summary>
	/// Serves one pet through every chore it needs, in the order feed, pet, play, clean. Each chore
	/// runs only if its need is at or below its threshold, and each check or chore takes at least
	/// one frame. The method returns true when all chores are done or the pet stops being
	/// treatable. Reaching finished rewinds the sequence for the next pet.
	/// </summary>
	private bool helpPetExtensive ( WbPet _pet )
	{
		if( debug )
			debugString += "do with pet whats necessary :" + _pet.name + "\n";
		
		if( debug )
			debugString += "currently :" + extensiveHelpState + "\n";


		if ( isPetValidForTreatment( _pet ) == false )
		{
			return true; // end if pet not found
		}



		switch (extensiveHelpState)
		{
		case extensiveHelpStates.checkFeed:
			
			if (_pet.getHunger () <= lowTreatmentTreshold)
			{
				extensiveHelpState = extensiveHelpStates.feed;
			}
			else
			{
				extensiveHelpState = extensiveHelpStates.checkPet;
			}
			
			break;
			
		case extensiveHelpStates.feed:
			
			if(feed ( _pet ) == true)
			{
				extensiveHelpState = extensiveHelpStates.checkPet;
			}
			
			break;
			
		case extensiveHelpStates.checkPet:
			
			if (_pet.getSympathy () <= highTreatmentTreshold)
			{
				extensiveHelpState = extensiveHelpStates.pet;
			}
			else
			{
				extensiveHelpState = extensiveHelpStates.checkPlay;
			}
			
			break;
			
			
		case extensiveHelpStates.pet:
			
			if(caress ( _pet ) == true)
			{
				extensiveHelpState = extensiveHelpStates.checkPlay;
			}
			
			break;
			
		case extensiveHelpStates.checkPlay:
			
			if (_pet.getPlayValue () <= highTreatmentTreshold)
			{
				extensiveHelpState = extensiveHelpStates.play;
			}
			else
			{
				extensiveHelpState = extensiveHelpStates.checkClean;
			}
			
			break;
			
		case extensiveHelpStates.play:
			
			if(play ( _pet ) == true)
			{
				extensiveHelpState = extensiveHelpStates.checkClean;
			}
			
			break;
			
			
		case extensiveHelpStates.checkClean:
			
			if (_pet.getHygiene () <= highTreatmentTreshold)
			{
				extensiveHelpState = extensiveHelpStates.clean;
			}
			else
			{
				extensiveHelpState = extensiveHelpStates.finished;
			}
			
			break;
			
		case extensiveHelpStates.clean:
			
			if(clean ( _pet ) == true)
			{
				extensiveHelpState = extensiveHelpStates.finished;
			}
			
			break;
			
			
			
		case extensiveHelpStates.finished:
			
			extensiveHelpState = extensiveHelpStates.checkFeed;
            return true;
		}



		return false;
	}

	/// <summary>
	/// Idles and accumulates frame time, returning true and resetting the timer once timeToWait
	/// seconds have passed.
	/// </summary>
	private bool wait ()
	{
		if( debug )
			debugString += "waiting:" + (timeToWait - timeWaited) + "\n";
		
		
		crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		
		timeWaited += Time.deltaTime;
		
		if (timeWaited >= timeToWait)
		{
			timeWaited = 0;
			return true;
		}
		
		return false;
	}
	
	
	
	/// <summary>
	/// Set when a chore's one-shot animation has been started. It is shared by play, feed, caress
	/// and clean, and each one clears it when it finishes, so only one chore may be in progress at
	/// a time.
	/// </summary>
	private bool animationStarted;
	

	/// <summary>
	/// Locks the pet, sets its play value to 1 and returns false until the dance animation stops
	/// playing. Then it unlocks the pet and returns true. If the pet becomes untreatable, it
	/// unlocks and returns true at once.
	/// </summary>
	private bool play ( WbPet _pet )
	{
		if( debug )
			debugString += "play with pet:" + _pet.name + "\n";
		
		_pet.setLock ();
		
		
		if ( isPetValidForTreatment( _pet ) == true )
		{
			_pet.setPlayValue (1);
			
			if ( animationStarted == false )
			{
				crossFadeToAnimation( playAnimation, WrapMode.Once );
				animationStarted = true;
			}
			
			if ( animation.IsPlaying( playAnimation ) )
			{
				return false;
			}
			
			crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		}
		
		animationStarted = false;
		_pet.unsetLock ();
		
		return true;
	}

	
	/// <summary>
	/// Keeps the one unit of feed from being taken again on each frame while the feeding animation
	/// plays.
	/// </summary>
	private bool checkedForFood;

	/// <summary>
	/// Takes one unit of the best feed in stock (premium, then medium, then normal) once per
	/// feeding, sets hunger to 1 and waits for the throw animation. Example: with premium 0 and
	/// medium 2 in stock, medium drops to 1. With no feed at all, the pet is unlocked and true is
	/// returned with hunger unchanged.
	/// </summary>
	private bool feed ( WbPet _pet )
	{
		if( debug )
			debugString += "feed pet:" + _pet.name + "\n";
		

		_pet.setLock ();
		
		
		if ( isPetValidForTreatment( _pet ) == true )
		{
			if( checkedForFood == false )
			{
				int foodP = WbPen.getNrOfFeed ( _pet.pet , WbFeedType.Premium );
				int foodM = WbPen.getNrOfFeed ( _pet.pet , WbFeedType.Medium );
				int foodN = WbPen.getNrOfFeed ( _pet.pet , WbFeedType.Normal );

				if ( foodP > 0 )
				{
					WbPen.setNrOfFeed( _pet.pet , WbFeedType.Premium , --foodP );
				}
				else if ( foodM > 0 )
				{
					WbPen.setNrOfFeed( _pet.pet , WbFeedType.Medium , --foodM );
				}
				else if ( foodN > 0 )
				{
					WbPen.setNrOfFeed( _pet.pet , WbFeedType.Normal , --foodN );
				}
				else
				{
					_pet.unsetLock();
					return true;
				}

				checkedForFood = true;
			}

			_pet.setHunger ( 1 );


			if ( animationStarted == false )
			{
				crossFadeToAnimation( feedAnimation, WrapMode.Once );
				animationStarted = true;
			}
			
			if ( animation.IsPlaying( feedAnimation ) )
			{
				return false;
			}
		}

		crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		checkedForFood = false;
		animationStarted = false;
		_pet.unsetLock ();
		
		return true;
	}
	
	
	private bool caress ( WbPet _pet )
	{
		if( debug )
			debugString += "caress pet:" + _pet.name + "\n";
		

		_pet.setLock ();
		
		
		if ( isPetValidForTreatment( _pet ) == true )
		{
			_pet.setSympathy (1);
			
			// Horses and foals get the large caress animation, and all other pets get the small
			// one.
			string animation;
			if ( _pet.pet == WbPetType.Horse || _pet.pet == WbPetType.Foal )
			{
				animation = caressBigAnimation;
			}
			else
			{
				animation = caressSmallAnimation;
			}
			
			if ( animationStarted == false )
			{
				crossFadeToAnimation( animation, WrapMode.Once );
				animationStarted = true;
			}
			
			if ( this.animation.IsPlaying( animation ) )
			{
				return false;
			}
		}

		crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		animationStarted = false;
		_pet.unsetLock ();
		
		return true;
	}
	
	
	
	/// <summary>
	/// Shows the broom, sets the pet's pen cleanness to 1 and waits for the sweep animation. Then
	/// it hides the broom again, unlocks the pet and returns true.
	/// </summary>
	private bool clean ( WbPet _pet )
	{
		if( debug )
			debugString += "clean pet:" + _pet.name + "\n";
		

		_pet.setLock ();
		
		
		if ( isPetValidForTreatment( _pet ) == true )
		{
			broomRenderer.enabled = true;
			WbPen.getPen ( _pet.pen ).setPenCleanness( 1 );
			
			if ( animationStarted == false )
			{
				crossFadeToAnimation( cleanAnimation, WrapMode.Once );
				animationStarted = true;
			}
			
			if ( this.animation.IsPlaying( cleanAnimation ) )
			{
				return false;
			}
		}

		crossFadeToAnimation( idleAnimation, WrapMode.Loop );
		animationStarted = false;
		broomRenderer.enabled = false;
		_pet.unsetLock ();
		
		return true;
	}
	

	public void setTask ( WbKeeperTask task )
	{
		this.task = task;
	}
	
	
	public WbKeeperTask getTask()
	{
		return task;
	}
	
	/// <summary>
	/// Cross-fades over 0.5 seconds unless the requested clip is already current and playing, so
	/// callers can request the same clip on every frame. The walking sound starts with the walk
	/// clip and is stopped for the others. The wrap mode is set on the animation component as a
	/// whole.
	/// </summary>
	private void crossFadeToAnimation ( string animationName, WrapMode mode )
	{
		if( currentAnimationName == animationName && animation.IsPlaying( animationName ) )
		{
			return;
		}
		
		if(animationName == walkAnimation && !walkSound.isPlaying()){
			walkSound.play();

		} else {
			walkSound.stop();
		}

		currentAnimationName = animationName;

		animation.CrossFade( animationName, 0.5f );
	
		animation.wrapMode = mode;
	}

	/// <summary>
	/// Restores a saved keeper. It resets the state machines and reads each stored key, and task
	/// numbers outside 0 to 11 fall back to DoNothing. A missing key raises KeyNotFoundException,
	/// which ends the loop and skips the keys not yet read. The keeper is then placed at the bus if
	/// it was dismissed or asleep, or at node_27 otherwise, and the keeper content is marked as
	/// bought.
	/// </summary>
	public void setState(WbObjectState stateObject)
	{
		resetAllVariables ();

		try
		{
			foreach (string key in stateObject.getAttributeKeys() )
			{
				switch(key)
				{
					case "ACTIVETASK":
						{
							int curTask = stateObject.getIntAttribute("ACTIVETASK");
							if ((curTask < 0) || (curTask > 11))
							{
								activeTask = WbKeeperTask.DoNothing;
							}
							else
							{
								activeTask = (WbKeeperTask)curTask;
							}
							
							// A keeper saved mid-dismissal is marked fired again, so updateTask
							// continues the NotHired machine.
							if( activeTask == WbKeeperTask.NotHired)
							{
								fired = true;
							}
						}
						break;
					case "TASK":
						{
							int newTask = stateObject.getIntAttribute("TASK");
							if ((newTask < 0) || (newTask > 11))
							{
								task = WbKeeperTask.DoNothing;
							}
							else
							{
								task = (WbKeeperTask)newTask;
							}
						}
						break;
					case "ENERGY":
						energy = stateObject.getFloatAttribute("ENERGY");
						break;
					case "FITNESS":
						fitness = stateObject.getFloatAttribute("FITNESS");
						break;
					case "SPORT":
						sport = stateObject.getFloatAttribute("SPORT");
						break;
					case "FREE_TIME":
						freeTime = stateObject.getFloatAttribute("FREE_TIME");
						break;
					case "HEALTH":
						health = stateObject.getFloatAttribute("HEALTH");
						break;
				}
			}
		}
		catch(System.Collections.Generic.KeyNotFoundException)
		{
		}

		if( activeTask == WbKeeperTask.NotHired || activeTask == WbKeeperTask.Sleeping )
		{
			transform.position = WbAssistentRoute.getInstance().getNodeByName("node_bus").transform.position;
			WbAssistentRoute.getInstance().moveToNode( WbAssistentRoute.getInstance().getNodeByName("node_bus"), true );
		}
		else
		{
			transform.position = WbAssistentRoute.getInstance().getNodeByName("node_27").transform.position;
			WbAssistentRoute.getInstance().moveToNode( WbAssistentRoute.getInstance().getNodeByName("node_27"), true );
		}
		
		WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").contentBought();
	}
	
	/// <summary>
	/// Saves the same keys that setState reads, with both tasks stored as their integer enum
	/// values.
	/// </summary>
	public WbObjectState getState()
	{
		WbObjectState newObject = new WbObjectState(getFullPrefabPath());
		
		newObject.addIntAttribute("ACTIVETASK", (int)activeTask);
		newObject.addIntAttribute("TASK", (int)task);
		newObject.addFloatAttribute("ENERGY", energy);
		newObject.addFloatAttribute("FITNESS", fitness);
		newObject.addFloatAttribute("SPORT", sport);
		newObject.addFloatAttribute("FREE_TIME", freeTime);
		newObject.addFloatAttribute("HEALTH", health);
		
		return newObject;
	}
	

	private void hide ()
	{
		obj.renderer.enabled = false;
	}
	
	private void show ()
	{
		obj.renderer.enabled = true;		
	}
	

	/// <summary>
	/// Pins the height to 7 after moving off the route, matching the height used by updateAdvance.
	/// </summary>
	private void adjustHeight ()
	{
		Vector3 pos = transform.position;
		pos.y = 7f;
		transform.position = pos;
	}



	/// <summary>
	/// Charges the keeper's price from the vet's money. If the vet cannot pay, it queues the
	/// quitting popup and fires the keeper instead.
	/// </summary>
	private void getMoney ()
	{
		if ( WbVet.getInstance().getMoney() >= WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").price )
		{
			WbVet.getInstance().setMoney( WbVet.getInstance().getMoney() - WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").price );
		}
		else
		{
			WbGameLogicManager.getInstance ().addAction (new WbActShowPopUp ("09_HUD_POPUP_KEEPERQUITS_HEADER", "09_HUD_POPUP_KEEPERQUITS_TEXT", WbPopup.characterToShow.KEEPER, WbPopup.itemToShow.NONE));
			fire ();
		}
	}
	

	public void fire ()
	{
		fired = true;
	}
	

	public bool isFired ()
	{
		return fired;
	}


	/// <summary>
	/// With debug on, draws debugString in a window 190 pixels wide at the right edge of the
	/// screen. The text is taken from the singleton instance.
	/// </summary>
	public void OnGUI()
	{
		if( debug )
		{
			GUI.depth = -10;
			
			
			string text = "";
			if ( getInstance() != null )
			{
				text = getInstance().debugString;
			}
			
			Rect debugArea = new Rect(Screen.width - 200, 10, 190, Screen.height - 20);
			GUILayout.BeginArea(debugArea, "Keeper", "window");
			
			GUILayout.Label(text);
			
			GUILayout.EndArea();
		}
	}
	
	
	/// <summary>
	/// Clears the fired flag and rewinds all four task state machines to their first state.
	/// </summary>
	private void resetAllVariables ()
	{
		fired = false;
		singlePenState = singlePenStates.choosePen;
		singleTaskState = singleTaskStates.choosePen;
		sleepState = sleepStates.starting;
		notHireState = notHiredStates.starting;
	}
}
