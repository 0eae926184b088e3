/// <summary>
/// this abstract class provides standard methods for all kinds of actions, games and minigames in the wuerfelbecher engine
/// </summary>
abstract public class WbAction : WbBaseBehaviour {

	/// <summary>
	///  stop state constant of an action
	/// </summary>
	public const short ACTION_STOP = 0;

	/// <summary>
	///  paused stat constant of an action
	/// </summary>
	public const short ACTION_PAUSED = 1;

	/// <summary>
	///  playing state constamnt of an action
	/// </summary>
	public const short ACTION_PLAYING = 2;

	/// <summary>
	///  static variable for number of currently active actions
	/// </summary>
	public static int nrOfActiveActions = 0;

	/// <summary>
	///  source gameObject for the action. default null
	/// </summary>
	protected WbGameObject sourceGameObject;

	/// <summary>
	///  state variable for an action
	/// </summary>
	public short actionState;

	/// <summary>
	///  boolean value defines if action is desired
	/// </summary>
	public bool enableAction=true;

	/// <summary>
	///  scene name where action should be invoked
	/// </summary>
	private string sceneName;
	
	/// <summary>
	/// class constructor which does nothing
	/// </summary>
	protected WbAction () { }

	/// <summary>
	/// Each hook runs from the matching start/stop/pause/resume method, after actionState has
	/// already been set.
	/// </summary>
	abstract public void onActionStart();
	abstract public void onActionStop();
	abstract public void onActionPause();
	abstract public void onActionResume();

	/// <summary>
	///  virtual function per wbEngine routine
	/// provides the standard update routine wbUpdate
	/// </summary>
	public override void wbUpdate ()
	{
		// executeAction only runs while playing, so paused and stopped actions stay idle.
		if (actionState == ACTION_PLAYING)
		{
				executeAction();
		}
	} 
	
	/// <summary>
	///  virtual functions that should be overriden in action class for executing action
	/// </summary>
	abstract public void executeAction();
	
	/// <summary>
	/// returns the current state of the action
	/// </summary>
	/// <returns>
	/// state of action
	/// </returns>
	public short getActionState () {
		return actionState;
	}
	
	/// <summary>
	/// method for starting an action and setting the actions state to play
	/// </summary>
	public void startAction() {
		actionState = ACTION_PLAYING;
		
		// Every call increments the counter, even if the action is already playing. Only
		// stopAction decrements it, and pause/resume leave it alone, so paused actions are still
		// counted.
		nrOfActiveActions++;
		onActionStart();
	}
	
	/// <summary>
	///  method for stopping an action and setting the actions state to stop
	///  also destroys the action and its game object
	/// </summary>
	public void stopAction() {
		actionState = ACTION_STOP;
		nrOfActiveActions--;
		// The hook runs before the Destroy calls. Unity's Object.Destroy takes effect at the end
		// of the frame, so the hook can still use this object.
		onActionStop();
		// Destroying the game object removes the host object together with every component on it.
		UnityEngine.Object.Destroy(this.gameObject);
		UnityEngine.Object.Destroy(this);
		
		
	}
	
	/// <summary>
	/// method for pausing an action and setting the actions state to paused
	/// </summary>
	public void pauseAction() {
		actionState = ACTION_PAUSED;
		onActionPause();
	}
	
	/// <summary>
	/// method for resuming an action and setting the actions state to play
	/// </summary>
	public void resumeAction() {
		actionState = ACTION_PLAYING;
		onActionResume();
	}
	
	/// <summary>
	/// method for setting the source object of an action
	/// </summary>
	/// <param name='source'>
	/// the wbGameObject which should be the source
	/// </param>
	public void setSource (WbGameObject source) {
		this.sourceGameObject = source;
	}

	
	/// <summary>
	/// get the current number of active actions (actions in state play)
	/// </summary>
	/// <returns>
	/// nr of actions in state playing
	/// </returns>
	public static int getNrOfActiveActions() {
		// This includes paused actions, since pauseAction does not decrement the count.
		return nrOfActiveActions;
	}
	
	/// <summary>
	/// set the scene name where the action should be invoked
	/// </summary>
	/// <param name='name'>
	/// scene name
	/// </param>
	public void setSceneName(string name)
	{
		this.sceneName = name;
	}

}
