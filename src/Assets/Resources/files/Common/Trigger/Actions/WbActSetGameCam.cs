/// <summary>
/// Trigger action that, when started, switches the main camera to a new WbCamGameLogic; its execute
/// call then reports the action finished to the game logic manager.
/// </summary>
public class WbActSetGameCam : WbTriggerAction
{

	#region Public Method

	public WbActSetGameCam()
		: base()
	{
	}

	public override void startAction()
	{
		WbCamMain.getInstance().setCamLogic(new WbCamGameLogic());
	}

	public override void executeAction()
	{
		WbGameLogicManager.getInstance().actionfinished();
	}

	public override void setParameter(string key, string value)
	{
	}

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.SetGameCam;
	}
	#endregion

}
