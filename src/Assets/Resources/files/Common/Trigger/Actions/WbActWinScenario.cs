/// <summary>
/// Trigger action for winning a scenario. On start, if the current mission number is at least the
/// profile's highest, it raises the highest to current plus one; for example, winning mission 4
/// with highest 4 stores 5. Unless no-save mode is on, it then saves the serialized profile to its
/// slot, and it loads the menu scene. executeAction does nothing.
/// </summary>
public class WbActWinScenario : WbTriggerAction
{

	#region PublicMethod

	public WbActWinScenario()
		: base()
	{
		actionPriority = WbGameLogicManager.LOOSE_WIN_ACTION_PRIORITY;
	}

	public override void startAction()
	{
		
		int highestMissionNr = WbGamerProfile.getCurrentProfile().getHighestMissionNr();
		int currentMissionNumber = WbCampaign.getInstance().getCurrentMissionNr();
		if(currentMissionNumber >= highestMissionNr)
		{
				WbGamerProfile.getCurrentProfile().setHighestMissionNr(currentMissionNumber+1);
			if(!WbDataAccessManager.getInstance().noSaveMode)
				WbDataAccessManager.getInstance().saveStringToProfile(WbGamerProfile.getCurrentProfile().getSlotId(), WbGamerProfile.getCurrentProfile().serializeProfileToString());
		}
			
		
		
		WbGameManager.getInstance().loadScene(WbGameManager.MENU_SCENE_NAME, true);

	}

	public override void executeAction()
	{
	}

	public override void setParameter(string key, string value)
	{
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.WinScenario;
	}
}
