/*
 * Maps keyboard and mouse onto the input-provider interface. Space fires, Return acknowledges and
 * Escape aborts; C, Z, F and F1 drive the camera-debug and info controls; the numeric keypad
 * stands in for the analog stick. Awake makes the instance the global current provider, and Start
 * then reports it to the game manager. Every query reads Unity's Input directly, with no per-frame
 * state of its own.
 */
using UnityEngine;

/**
 * Klasse für den PcInputProvider
 */
public class WbPcInputProvider : WbInputProvider
{
	public override void Awake(){
		base.Awake();
        // Runs after base.Awake, so the object is already persistent when it becomes the global
        // provider.
        WbInputProvider.currentProvider = this;
    }

	public void Start(){
		// Start runs after the Awake calls of the scene's active objects, so by the time the game
		// manager is told, currentProvider already points here.
		WbGameManager.getInstance().inputProviderWasLoaded();
	}
	
	//STATE
	public override short getCurrentState()
	{
			// There is no state model on PC: the state is always 0, and changeCurrentState does
			// nothing.
			return 0;
	}
	
	public override void changeCurrentState(short state)
	{
	}

    //Controller
    public override Vector2 getControllerPointerPosition()
	{
        // The cast drops the z component of mousePosition. The result is raw screen pixels with no
        // smoothing, unlike the damped pointer of the Wii provider.
        return (Vector2)Input.mousePosition;
    }


    //Analog Stick
    public override Vector2 getControllerAnalogStickPosition()
	{		
		// Keys are tested in a fixed order and the first held key wins, laid out around keypad 5.
		// Holding 8 and 6 together returns (1,0) because 6 is checked first. Diagonals are not
		// normalized, so (1,1) has a length of about 1.41, and with no key held the result is
		// (0,0).
		if(Input.GetKey(KeyCode.Keypad6)) return new Vector2(1,0);
		if(Input.GetKey(KeyCode.Keypad9)) return new Vector2(1,1);
		if(Input.GetKey(KeyCode.Keypad8)) return new Vector2(0,1);
		if(Input.GetKey(KeyCode.Keypad7)) return new Vector2(-1,1);
		if(Input.GetKey(KeyCode.Keypad4)) return new Vector2(-1,0);
		if(Input.GetKey(KeyCode.Keypad1)) return new Vector2(-1,-1);
		if(Input.GetKey(KeyCode.Keypad2)) return new Vector2(0,-1);
		if(Input.GetKey(KeyCode.Keypad3)) return new Vector2(1,-1);
		return new Vector2(0,0);
	}
	
	//FireButton    
	public override bool getFireButton()
	{
        return Input.GetKey(KeyCode.Space);
    }

    public override bool getFireButtonUp()
	{
        return Input.GetKeyUp(KeyCode.Space);
    }

    public override bool getFireButtonDown()
	{
        return Input.GetKeyDown(KeyCode.Space);
    }


    //Acknowledget   
    public override bool getAcknowledgeButton()
	{
         return Input.GetKey(KeyCode.Return);
    }

    public override bool getAcknowledgeButtonUp()
	{
        return Input.GetKeyUp(KeyCode.Return);
    }

     public override bool getAcknowledgeButtonDown()
	{
         return Input.GetKeyDown(KeyCode.Return);
    }

	
		//Abort: ESC
	public override bool getAbortButton()
	{
		return Input.GetKey(KeyCode.Escape);
    }

    public override bool getAbortButtonUp()
	{
		return Input.GetKeyUp(KeyCode.Escape);
    }

    public override bool getAbortButtonDown()
	{
		return Input.GetKeyUp(KeyCode.Escape);
    }


//Below: Cam Debuggging

    public override bool getCamTransformActiveButton()
	{
		return Input.GetKey(KeyCode.C);
    }

    public override bool getCamTransformActiveButtonUp()
	{
		return Input.GetKeyUp(KeyCode.C);
    }

    public override bool getCamTransformActiveButtonDown()
	{
		return Input.GetKeyDown(KeyCode.C);
    }

    public override bool getCamRotationActiveButton()
	{
		return Input.GetKey(KeyCode.Z);
    }

    public override bool getCamRotationActiveButtonUp()
	{
		return Input.GetKeyUp(KeyCode.Z);
    }

    public override bool getCamRotationActiveButtonDown()
	{
		return Input.GetKeyDown(KeyCode.Z);
    }

    public override bool getCamFollowButton()
	{
		return Input.GetKey(KeyCode.F);
    }

    public override bool getCamFollowButtonUp()
	{
		return Input.GetKeyUp(KeyCode.F);
    }

    public override bool getCamFollowButtonDown()
	{
		return Input.GetKeyDown(KeyCode.F);
    }

 public override bool getShowDebugInfoButton()
	{
		return Input.GetKey(KeyCode.F1);
    }

    public override bool getShowDebugInfoButtonUp()
	{
		return Input.GetKeyUp(KeyCode.F1);
    }

    public override bool getShowDebugInfoButtonDown()
	{
		return Input.GetKeyDown(KeyCode.F1);
    }
}
