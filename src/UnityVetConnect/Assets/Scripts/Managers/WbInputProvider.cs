/*
 * Defines the common input interface: every query has a neutral default, and concrete providers
 * override the ones their device supports. Callers read input through the static currentProvider.
 * Each provider's Awake assigns itself there after calling the base Awake. enableInputProvider can
 * swap in a disabled provider and later restore the real one. The short state value returned by
 * getCurrentState is defined by each subclass.
 */
using UnityEngine;

/**
 * Klasse für das abstrakten InputProvider Objekt
 */
public abstract class WbInputProvider:WbBaseBehaviour
{
	/// <summary>
	/// The provider callers read from. Concrete providers assign themselves here in Awake, and
	/// enableInputProvider replaces or restores it.
	/// </summary>
	public static WbInputProvider currentProvider;
	
	/// <summary>
	/// Holds the real provider while input is disabled. Null means input is enabled, and
	/// enableInputProvider relies on that null check to tell the two modes apart.
	/// </summary>
	private static WbInputProvider disabledProvider;
	
	/// <summary>
	/// The meaning is up to each provider: the PC provider always reports 0 and ignores changes,
	/// while the Wii provider stores the value and uses it to gate its fire button.
	/// </summary>
	public abstract short getCurrentState();
	
	public abstract void changeCurrentState(short state);
	
	public static void enableInputProvider(bool enabled)
	{
		if(disabledProvider != null && enabled != false)
		{
			currentProvider = disabledProvider;
			disabledProvider = null;
		}
		else if(disabledProvider == null && enabled == false)
		{
			disabledProvider = currentProvider;
			currentProvider = new WbDisabledInputProvider();
		}
	}
	
	public virtual void Awake()
	{
		// Keeps the provider's object alive across scene loads so the static currentProvider keeps
		// pointing at a live component. Both shown overrides call this before registering
		// themselves.
		DontDestroyOnLoad(this);
	}
	
//----------------------- Controller --------------------
	
	public virtual Vector3 getControllerAcclearation()
    {
        // Unsupported controls read as idle through these defaults (zero vectors, 0 or false), so
        // a provider overrides only what its device has.
        return Vector3.zero;
    }

    public virtual float getControllerAcclerationVectorLength()
    {
        return 0;
    }

    public virtual float getControllerAcclerationSpeed()
    {
        return 0;
    }

    public virtual Vector2 getControllerPointerPosition()
    {
        return Vector2.zero;
    }

    public virtual Vector2 getControllerPointerDifference()
    {
        return Vector2.zero;
    }

    public virtual float getControllerPointerSpeed()
    {
        return 0;
    }

    public virtual Vector2 getControllerHorizontalOrientation()
    {
        return Vector2.zero;
    }

    public virtual Vector2 getControllerHorizontalDifference()
    {
        return Vector2.zero;
    }

    public virtual float getControllerHorizontalSpeed()
    {
        return 0;
    }

    public virtual float getControllerDistance()
    {
        return 0;
    }

    public virtual float getControllerDistanceDifference()
    {
        return 0;
    }

    public virtual float getControllerDistanceSpeed()
    {
        return 0;
    }

    public virtual Vector2 getControllerVerticalOrientation()
    {
        return Vector2.zero;
    }
	
//------------ nunchuck--------------
	
	public virtual Vector2 getNunchukAcceleration()
	{
        return Vector2.zero;
    }

    public virtual float getNunchukAccelerationVectorLength()
	{
        return 0;
    }

    public virtual float getNunchukAccelerationSpeed()
	{
        return 0;
    }

    public virtual Vector2 getControllerAnalogStickPosition()
    {
        return Vector2.zero;
    }

	
//FireButton 
	
	public virtual bool getFireButton()
	{
		return false;
	}

	public virtual bool getFireButtonUp()
	{
		return false;
	}

	public virtual bool getFireButtonDown()
	{
		return false;
	}

	
//HomeButton 
	
	public virtual bool getHomeButton()
	{
		return false;
	}

	
	
//AcknowledgeButton    
	
	public virtual bool getAcknowledgeButton()
	{
        return false;
    }

    public virtual bool getAcknowledgeButtonUp()
	{
        return false;
    }

    public virtual bool getAcknowledgeButtonDown()
	{
        return false;
    }

	
//Abort Button	
	
	public virtual bool getAbortButton()
	{
        return false;
    }

    public virtual bool getAbortButtonUp()
	{
        return false;
    }

    public virtual bool getAbortButtonDown()
	{
        return false;
    }

//Below Cam Debuggging	
	
    public virtual bool getCamTransformActiveButton()
	{
        return false;
    }

    public virtual bool getCamTransformActiveButtonUp()
	{
        return false;
    }

    public virtual bool getCamTransformActiveButtonDown()
	{
        return false;
    }

    public virtual bool getCamRotationActiveButton()
	{
        return false;
    }

    public virtual bool getCamRotationActiveButtonUp()
	{
        return false;
    }

    public virtual bool getCamRotationActiveButtonDown()
	{
        return false;
    }

    public virtual bool getCamFollowButton()
	{
        return false;
    }

    public virtual bool getCamFollowButtonUp()
	{
        return false;
    }

    public virtual bool getCamFollowButtonDown()
	{
        return false;
    }
	
    public virtual bool getShowDebugInfoButton()
	{
        return false;
    }

    public virtual bool getShowDebugInfoButtonUp()
	{
        return false;
    }

    public virtual bool getShowDebugInfoButtonDown()
	{
        return false;
    }
	
    public virtual bool getPrintMemInfoButtonUp()
	{
        return false;
    }


    // Up Button	
    public virtual bool getUpButton()
	{
        return false;
    }

    public virtual bool getUpButtonUp()
	{
        return false;
    }

    public virtual bool getUpButtonDown()
	{
        return false;
    }

    // Down Button	
    public virtual bool getDownButton()
	{
        return false;
    }

    public virtual bool getDownButtonUp()
	{
        return false;
    }

    public virtual bool getDownButtonDown()
	{
        return false;
    }


    // Left Button	
    public virtual bool getLeftButton()
	{
        return false;
    }

    public virtual bool getLeftButtonUp()
	{
        return false;
    }

    public virtual bool getLeftButtonDown()
	{
        return false;
    }

	
    // Right Button	
    public virtual bool getRightButton()
	{
        return false;
    }

    public virtual bool getRightButtonUp()
	{
        return false;
    }

    public virtual bool getRightButtonDown()
	{
        return false;
    }


    //Force Feedback
    public virtual void controllerForceFeedback(WbForceFeedbackType rumbleType)
	{
    }
   
    /// <summary>
    /// The force-feedback and controller-management hooks do nothing by default, so calling them on
    /// a provider without rumble has no effect.
    /// </summary>
    public virtual void controllerStopFeedback()
	{
    }
   
    public virtual void disableForceFeedback()
	{
    }

    public virtual void enableForceFeedback()
	{
    }



    public virtual void killUnusedControllers()
	{
    }
}
