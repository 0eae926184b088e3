using System;

/// <summary>
/// Trigger action that shows a one-button pop-up with a header key, a text key, a character and an
/// item. The four-argument constructor also sets priority 100 and marks the action as ending the
/// logic block; the default constructor does neither. executeAction marks the action finished on
/// the first call that finds the pop-up closed and reports completion on the next call. Parameters
/// are saved under HEADER_ID, POPUP_ID, ITEM and CHARACKTER, with the enums written as integers.
/// </summary>
public class WbActShowPopUp : WbTriggerAction
{

	#region Private Data


	private string popUpHeaderID = "";
	private string popUpTextID = "";
	private WbPopup.itemToShow item;
	private WbPopup.characterToShow character;
	private bool finished;
	#endregion
	
	#region Public Method

	public WbActShowPopUp()
		: base()
	{
	}

	public WbActShowPopUp(string popUpHeaderID, string popUpTextID, WbPopup.characterToShow character, WbPopup.itemToShow item)
		: base()
	{
		this.popUpHeaderID = popUpHeaderID;
		this.popUpTextID = popUpTextID;
		this.character = character;
		this.item = item;
		endLogicBlock = true;
		actionPriority = 100;
	}

	public override void startAction()
	{
		WbGuiManager.getInstance().showPopUp(WbTextProvider.getText(popUpHeaderID), WbTextProvider.getText(popUpTextID), WbPopup.buttonsToShow.ONE, character, item);
	}

	public override void executeAction()
	{
		if(finished)
		{
			WbGameLogicManager.getInstance().actionfinished();

		}

		if(!WbGuiManager.getInstance().isPopUpShown())
		{
			finished = true;
		}
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "HEADER_ID" :
				popUpHeaderID = value;
				break;
			case "POPUP_ID" :
				popUpTextID = value;
				break;
			case "ITEM" :
				item = (WbPopup.itemToShow)Convert.ToInt32(value);
				break;
			case "CHARACKTER" :
				character = (WbPopup.characterToShow)Convert.ToInt32(value);
				break;
		}
	}

	public override string getParameter()
	{
		string param = "";
		
		param += "HEADER_ID#" + popUpHeaderID + "#";
		param += "POPUP_ID#" + popUpTextID + "#";
		param += "ITEM#" + (int)item + "#";
		param += "CHARACKTER#" + (int)character;
		return param;
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowPopUp;
	}

}
