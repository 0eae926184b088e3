/// <summary>
/// Trigger action for losing a scenario. It has the shared loss/win priority and is marked as
/// ending the logic block. startAction shows a professor pop-up with the title and text keys
/// resolved through WbTextProvider. executeAction waits for the pop-up to close. In free-game mode
/// the pop-up has one button and closing it loads the menu scene. Otherwise it has two buttons: a
/// false answer loads the menu, and a true answer reloads the current campaign mission at the
/// balance severity. isEnded limits the scene load to one. Parameters are saved as title, text and
/// free-game flag.
/// </summary>
public class WbActShowLoosePopUp : WbTriggerAction
{

	#region Private Data

	private string popUpTitle= "";
	private string popUpText = "";
	private bool isEnded;
	private bool freeGameLoose;
	#endregion

	#region Public Method

	public WbActShowLoosePopUp()
		: base()
	{
		actionPriority = WbGameLogicManager.LOOSE_WIN_ACTION_PRIORITY;
		setEndLogicBlock(true);
	}

	public WbActShowLoosePopUp(bool freeGameLoose, string popUpTitle, string popUpText)
		: this()
	{
		this.freeGameLoose = freeGameLoose;
		this.popUpTitle = popUpTitle;
		this.popUpText  = popUpText;
		actionPriority = WbGameLogicManager.LOOSE_WIN_ACTION_PRIORITY;
	}



	public override void startAction()
	{
		if(freeGameLoose)
		{
			WbGuiManager.getInstance().showPopUp(WbTextProvider.getText(popUpTitle), WbTextProvider.getText(popUpText), 
												 WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
		}
		else
		{
			WbGuiManager.getInstance().showPopUp(WbTextProvider.getText(popUpTitle), WbTextProvider.getText(popUpText), 
												 WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
		}
		
	}

	public override void executeAction()
	{
		if(!WbGuiManager.getInstance().isPopUpShown() && !isEnded)
		{
			isEnded = true;
			if(freeGameLoose)
			{
				WbGameManager.getInstance().loadScene(WbGameManager.MENU_SCENE_NAME, true);
			}
			else
			{
				if(!WbGuiManager.getInstance().getPopUpValue())
				{
					WbGameManager.getInstance().loadScene(WbGameManager.MENU_SCENE_NAME, true);
				}
				else
				{
					WbGameManager.getInstance().loadScenario(WbCampaign.getInstance().getCurrentMissionNr(),WbBalanceDataProvider.getServerity());
				}
			}
		}
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "POP_UP_TITLE" :
				popUpTitle = value;
				break;
			case "POP_UP_TEXT" :
				popUpText = value;
				break;
			case "FREE_GAME_LOOSE" :
				freeGameLoose = System.Convert.ToBoolean(value);
				break;
		}
	}
	
	public override string getParameter()
	{
		string param = "";
		
		param += "POP_UP_TITLE#" + popUpTitle + "#";
		param += "POP_UP_TEXT#" + popUpText + "#";
		param += "FREE_GAME_LOOSE#" + freeGameLoose;
		
		return param;
	}



	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowLoosePopUp;
	}

}
