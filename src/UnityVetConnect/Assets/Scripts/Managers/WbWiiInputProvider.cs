/*
 * Reads Wii remote 0 and an attached nunchuk through WiiInput and exposes them through the
 * input-provider interface. Awake registers the instance globally. Start configures WiiInput for
 * remote 0, builds the rumble pattern table and then reports to the game manager. Each wbUpdate
 * caches a fresh controller snapshot and smooths the pointer. Most getters read that cached
 * snapshot, while a few fetch their own. A stored state value gates the fire button, and a flag
 * set by enable/disableForceFeedback gates rumble.
 */
using UnityEngine;

/**
 * Klasse für den WiiInputProvider (Eingabe mit WiiMotes)
 */
public class WbWiiInputProvider : WbInputProvider
{
	/// <summary>
	/// These are the values passed to changeCurrentState. The field starts at 0, so the provider
	/// begins in STATE_GAME, and only getFireButton reads the state here.
	/// </summary>
	public const short STATE_GAME = 0;
	
	public const short STATE_MINIGAME = 1;
	
	public const short STATE_MENUE = 2;

		
	/// <summary>
	/// Latest state of remote 0. It is reassigned in wbUpdate and by the getters that call
	/// GetControllerState themselves, so getters between refreshes all see the same snapshot.
	/// </summary>
	private WiiRemote controller0;
	
	short currentState;
	
	byte[][] rumbleDefinitions;
	
	bool forceFeedbackEnabled;
	
	/// <summary>
	/// SmoothDamp updates these by ref, so they must persist across frames for the damping to
	/// continue smoothly.
	/// </summary>
	float ControllerPointerPositionXVelocity = 0.0f;
	float ControllerPointerPositionYVelocity = 0.0f;
	
	
	/// <summary>
	/// Damped pointer position returned by getControllerPointerPosition. It starts at (0,0) and
	/// eases toward the mouse position over the first frames.
	/// </summary>
	Vector2 ControllerPointerPosition;

    /// <summary>
    /// Stick reading from the previous getControllerAnalogStickPosition call; that method returns
    /// this value before replacing it.
    /// </summary>
    Vector2 prevStick;
	
	
	// Bestimmt den WiiState (Game, Minigame, Menue)
	public override short getCurrentState()
	{
		return currentState;
	}
	
	public override void changeCurrentState(short state)
	{
		currentState = state;
	}
	
	public override void Awake(){
		base.Awake();
		WbInputProvider.currentProvider = this;
	}
	
	public void Start(){
			controller0 = WiiInput.GetControllerState(0);
			// A missing remote only produces a warning; setup continues regardless.
			if(controller0.error == WiiErrorStatus.noControllerFound)
	            WbMessageConsole.printMessage("Keine angeschlossene WiiMote gefunden", WbMessageType.Warning);
			
			// Mouse button 0 is mapped to B, and the acknowledge getters test B and mouse button 0
			// alike.
			WiiInput.SetMouseButtonMapping(0, WiiButton.B );
            WiiInput.SetMouseButtonMapping(1, WiiButton.A );
			WiiInput.SetPosParam(0, 0.0f, 1.0f);
			WiiInput.SetHoriParam(0, 0.0f, 1.0f);
			WiiInput.SetDistParam(0, 0.0f, 1.0f);
			WiiInput.SetAccParam(0, 0.0f, 1.0f);
			WiiInput.SetBtnRepeat(0, 0.25f, 0.75f);
			WiiInput.SetObjInterval(0.2f);
			
			// Ten patterns, indexed by (int)WbForceFeedbackType in controllerForceFeedback; a type
			// value of 10 or more would throw IndexOutOfRangeException there.
			rumbleDefinitions = new byte[10][];
			rumbleDefinitions[0] = new byte[] {255,255,0,255};
			rumbleDefinitions[1] = new byte[] {255,0,255,0,255,0,255,0,255,0,255,0,255,0,255};
			rumbleDefinitions[2] = new byte[] {255,255,0,255,0,0,0,0,255,255,0,255};
			rumbleDefinitions[3] = new byte[] {255,255};
			rumbleDefinitions[4] = new byte[] {255,0,0};
			rumbleDefinitions[5] = new byte[] {255,255,0,255,255,255,0,255};
			rumbleDefinitions[6] = new byte[] {255,255,255,255};
			rumbleDefinitions[7] = new byte[] {255,0,255,0,255,0,255,0,255};
			rumbleDefinitions[8] = new byte[] {255};
			rumbleDefinitions[9] = new byte[] {255,0,255,0,255,0,255,0,255,0,255,0,255,0,255};
			
			
			// Called after the table is built, so rumble requests from then on find it filled.
			WbGameManager.getInstance().inputProviderWasLoaded();
	}
	
	public override void wbUpdate()
	{
			// Refreshes the cached snapshot once per update so the plain getters see current
			// values.
			controller0 = WiiInput.GetControllerState(0);
			
			// Eases toward Input.mousePosition with a 0.05 smoothing time. x and y are damped
			// separately, each with its own velocity field.
			ControllerPointerPosition.x=Mathf.SmoothDamp(ControllerPointerPosition.x,Input.mousePosition.x,ref ControllerPointerPositionXVelocity,0.05f);
			ControllerPointerPosition.y=Mathf.SmoothDamp(ControllerPointerPosition.y,Input.mousePosition.y,ref ControllerPointerPositionYVelocity,0.05f);
	}
	
	//Accelerometer 
	public override Vector3 getControllerAcclearation()
	{
        return controller0.acceleration;
    }

    public override float getControllerAcclerationVectorLength()
	{
        return controller0.accelerationMagnitude;
    }

    public override float getControllerAcclerationSpeed()
	{
        return controller0.accelerationSpeed;
    }

	
	
	
	//IR Cursor
    public override Vector2 getControllerPointerPosition()
	{
      	// Returns the damped value from wbUpdate. The difference and speed getters below come
      	// straight from the snapshot and are not smoothed.
      	return ControllerPointerPosition;
    }

    public override Vector2 getControllerPointerDifference()
	{
        return controller0.positionDiff;
    }

    public override float getControllerPointerSpeed()
	{
        return controller0.positionSpeed;
    }

	
	
	
	//IR Horizontal
    public override Vector2 getControllerHorizontalOrientation()
	{
        return controller0.horizon;
    }

    public override Vector2 getControllerHorizontalDifference()
	{
        return controller0.horizonDiff;
    }

    public override float getControllerHorizontalSpeed()
	{
        return controller0.horizonSpeed;
    }
	
	
	
	//IR Distance
	
	public override float getControllerDistance()
	{
        return controller0.distance;
    }

    public override float getControllerDistanceDifference()
	{
        return controller0.distanceDiff;
    }

    public override float getControllerDistanceSpeed()
	{
        return controller0.distanceSpeed;
    }



    // IR Vertikal
    public override Vector2 getControllerVerticalOrientation()
	{
        return controller0.verticalOrientation;
    }


	//Nunchuk
    public override Vector2 getNunchukAcceleration()
	{
        return controller0.nunchuk.acceleration;
    }
	
    public override float getNunchukAccelerationVectorLength()
	{
        return controller0.nunchuk.accelerationValue;
    }
	
    public override float getNunchukAccelerationSpeed()
	{
        return controller0.nunchuk.accelerationSpeed;
    }

    public override Vector2 getControllerAnalogStickPosition()
    {
        // Fetches its own snapshot. It returns (0,0) without touching prevStick when no nunchuk is
        // attached or WiiInput reports an error, so the value stored before that is returned on
        // the next valid call.
        Vector2 ControllerAnalogStickPositionValue = new Vector2(0,0);
        controller0 = WiiInput.GetControllerState(0);
        if (controller0.deviceType != WiiDevType.nunchuk || controller0.error != WiiErrorStatus.noError)
        {
            return ControllerAnalogStickPositionValue;
        }

        ControllerAnalogStickPositionValue = controller0.nunchuk.stick;

        // Any axis outside [-1, 1] counts as invalid. Both the stored and the current value are
        // zeroed, so this call returns (0,0) and the next one starts from zero.
        if (ControllerAnalogStickPositionValue.x > 1
            || ControllerAnalogStickPositionValue.y > 1
            || ControllerAnalogStickPositionValue.x < -1
            || ControllerAnalogStickPositionValue.y < -1)
        {
            prevStick.x = 0;
            prevStick.y = 0;
            ControllerAnalogStickPositionValue.x = 0;
            ControllerAnalogStickPositionValue.y = 0;
        }

        // Returns the previous call's reading and stores this one, so the output lags by one call.
        // The first call returns (0,0), and a reading of (0.5,0) taken now is returned on the next
        // call.
        Vector2 returnVector = prevStick;
        prevStick = ControllerAnalogStickPositionValue;

        return returnVector;
    }
	
	//FireButton    
	public override bool getFireButton()
	{
		// Reports A as held only in STATE_GAME or STATE_MINIGAME; in STATE_MENUE it is false even
		// while A is down. The Up and Down variants below do not check the state.
		return ((this.getCurrentState()==STATE_GAME||this.getCurrentState()==STATE_MINIGAME)&&controller0.GetButton(WiiButton.A));
    }

    public override bool getFireButtonUp()
	{
        return controller0.GetButtonUp(WiiButton.A);
    }

    public override bool getFireButtonDown()
	{
        return controller0.GetButtonDown(WiiButton.A);
    }
	
	
//HomeButton 	
	public override bool getHomeButton()
	{
		return controller0.GetButton(WiiButton.Home);
    }
	
	
//AcknowledgeButton   	
	public override bool getAcknowledgeButton()
	{
         // True for B or mouse button 0, so either one acknowledges; the Up and Down variants
         // combine them the same way.
         return (controller0.GetButton(WiiButton.B)||Input.GetMouseButton(0));
    }

    public override bool getAcknowledgeButtonUp()
	{
        return controller0.GetButtonUp(WiiButton.B)||Input.GetMouseButtonUp(0);
    }

     public override bool getAcknowledgeButtonDown()
	{
         return controller0.GetButtonDown(WiiButton.B)||Input.GetMouseButtonDown(0);
    }


	
//AbortButton
	
	public override bool getAbortButton()
	{
		return controller0.GetButton(WiiButton.Minus);
    }

    public override bool getAbortButtonUp()
	{
		return controller0.GetButtonUp(WiiButton.Minus);
    }

    public override bool getAbortButtonDown()
	{
		return controller0.GetButtonDown(WiiButton.Minus);
    }

	
	

//Below Cam Debuggging
    
	public override bool getCamTransformActiveButton()
	{
		// Fetches a fresh snapshot before reading instead of relying on the copy from wbUpdate;
		// the Up variant below reads whatever snapshot is current.
		controller0 = WiiInput.GetControllerState(0);
		return controller0.GetButton(WiiButton.One);
    }

    public override bool getCamTransformActiveButtonUp()
	{
		return controller0.GetButtonUp(WiiButton.One);
    }

    public override bool getCamTransformActiveButtonDown()
	{
		controller0 = WiiInput.GetControllerState(0);
		return controller0.GetButtonDown(WiiButton.One);
    }
	
    public override bool getCamRotationActiveButton()
	{
		controller0 = WiiInput.GetControllerState(0);
		return controller0.GetButton(WiiButton.Two);
    }

    public override bool getCamRotationActiveButtonUp()
	{
		return controller0.GetButtonUp(WiiButton.Two);
    }

    public override bool getCamRotationActiveButtonDown()
	{
		return controller0.GetButtonDown(WiiButton.Two);
    }
	
    public override bool getCamFollowButton()
	{
		return controller0.GetButton(WiiButton.Minus);
    }

    public override bool getCamFollowButtonUp()
	{
		return controller0.GetButtonUp(WiiButton.Minus);
    }

    public override bool getCamFollowButtonDown()
	{
		return controller0.GetButtonDown(WiiButton.Minus);
    }
	
    public override bool getShowDebugInfoButton()
	{
		return controller0.GetButton(WiiButton.Plus);
    }

    public override bool getShowDebugInfoButtonUp()
	{
		return controller0.GetButtonUp(WiiButton.Plus);
    }

    public override bool getShowDebugInfoButtonDown()
	{
		return controller0.GetButtonDown(WiiButton.Plus);
    }
	
    public override bool getPrintMemInfoButtonUp()
	{
		return controller0.GetButtonUp(WiiButton.PowerButton);
    }



    
  // UpButton  
  public override bool getUpButton()
  {
    return controller0.GetButton(WiiButton.Up);
  }

  public override bool getUpButtonUp()
  {
     return controller0.GetButtonUp(WiiButton.Up);
  }

  public override bool getUpButtonDown()
  {
     return controller0.GetButtonDown(WiiButton.Up);
  }


  // DownButton  
  public override bool getDownButton()
  {
     return controller0.GetButton(WiiButton.Down);
  }

  public override bool getDownButtonUp()
  {
    return controller0.GetButtonUp(WiiButton.Down);
  }

  public override bool getDownButtonDown()
  {
    return controller0.GetButtonDown(WiiButton.Down);
  }


  // LeftButton  
  public override bool getLeftButton()
  {
    return controller0.GetButton(WiiButton.Left);
  }

  public override bool getLeftButtonUp()
  {
    return controller0.GetButtonUp(WiiButton.Left);
  }

  public override bool getLeftButtonDown()
  {
    return controller0.GetButtonDown(WiiButton.Left);
  }

	
  // RightButton  
  public override bool getRightButton()
  {
    return controller0.GetButton(WiiButton.Right );
  }

  public override bool getRightButtonUp()
  {
    return controller0.GetButtonUp(WiiButton.Right );
  }

  public override bool getRightButtonDown()
  {
    return controller0.GetButtonDown(WiiButton.Right);
	}
	
	
	
//Force Feedback
	
	public override void controllerForceFeedback(WbForceFeedbackType rumbleType)
	{
		// Three checks must pass: the WiiInput motor is enabled, enableForceFeedback has been
		// called (the flag starts false), and no pattern is already playing on remote 0. A new
		// request therefore never interrupts a running one.
		if (!WiiInput.IsMotorEnabled())
			return;
		
		if(!forceFeedbackEnabled)
			return;
		
		// The second argument is the pattern length times 8, for example 32 for the four-entry
		// pattern at index 0.
		if(!WiiInput.IsRumbleMotorPlaybackPlaying(0))
			WiiInput.PlayRumbleMotor(0,rumbleDefinitions[(int)rumbleType],rumbleDefinitions[(int)rumbleType].Length*8);
	}
	
	public override void controllerStopFeedback()
	{
		// Switches the motor off only when it is enabled, remote 0 is present and a pattern is
		// playing; otherwise it returns without touching the motor.
		if (!WiiInput.IsMotorEnabled())
			return;
	
		if (WiiInput.GetControllerState(0).error==WiiErrorStatus.noControllerFound)
			return;
		
		if (!WiiInput.IsRumbleMotorPlaybackPlaying(0))
			return;
		
		WiiInput.ControlMotor(0, false);
	}
	
	public override void enableForceFeedback()
	{
		forceFeedbackEnabled=true;
	}
	
	public override void disableForceFeedback()
	{
		forceFeedbackEnabled=false;
	}

	

	
	public override void killUnusedControllers(){
		// Walks remotes 1 to 3, skips empty slots and disconnects each controller found, so only
		// remote 0 stays connected.
		for(uint i=1;i<4;i++)
		{
			if (WiiInput.GetControllerState(i).error==WiiErrorStatus.noControllerFound)
      		continue;
      		WiiInput.Disconnect(i);
		}
	}
}
