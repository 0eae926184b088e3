/*
 * Trigger action that shows an item pop-up and can lead into the BUCHHALTUNG screen. When
 * buchhaltungsIndex is above -1, the pop-up has two buttons, and a true answer stores the index in
 * WbGuiManager.buchhaltungDirektZuPreis before opening that GUI state; otherwise the pop-up has
 * one button. startAction also queues a WbActWaitTime of 3 with priority 199 that ends the logic
 * block. executeAction waits for the pop-up to close and reports completion on the following call.
 */
using System;

public class WbActShowPokalPopUp : WbTriggerAction
{

	#region Private Data

	private string popUpHeaderID = "";
	private string popUpTextID = "";
	private WbPopup.itemToShow item;
	/// <summary>
	/// -1 or below means no link into BUCHHALTUNG; the default constructor leaves it at 0, which
	/// counts as a link.
	/// </summary>
	private int    buchhaltungsIndex;
	private bool   finished;
	#endregion
	
	#region Public Method

	public WbActShowPokalPopUp()
		: base()
	{
	}

	public WbActShowPokalPopUp(string popUpHeaderID, string popUpTextID, int numberInBuchhaltung, WbPopup.itemToShow item)
		: base()
	{
		this.popUpHeaderID = popUpHeaderID;
		this.popUpTextID = popUpTextID;
		this.item = item;
		buchhaltungsIndex = numberInBuchhaltung;
		// Only this constructor sets priority 199; the default one keeps the base priority.
		setActionPriority(199);
	}

	public override void startAction()
	{
		if(buchhaltungsIndex > -1)
		{
			WbGuiManager.getInstance().showPopUp(WbTextProvider.getText(popUpHeaderID), WbTextProvider.getText(popUpTextID), 
											 WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.NONE, item);
		}
		else
		{
			WbGuiManager.getInstance().showPopUp(WbTextProvider.getText(popUpHeaderID), WbTextProvider.getText(popUpTextID), 
											 WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.NONE, item);
		}
		// The wait finishes once game time has advanced by at least 3 from its own start.
		WbActWaitTime waitTime = new WbActWaitTime(3);
		waitTime.setEndLogicBlock(true);
		waitTime.setActionPriority(199);
		WbGameLogicManager.getInstance().addAction(waitTime, 1);
	}

	public override void executeAction()
	{
		// Completion is reported one call after the pop-up closes, so any GUI state change below
		// has already been requested.
		if(finished)
		{
			WbGameLogicManager.getInstance().actionfinished();
			return;
		}

		if(!WbGuiManager.getInstance().isPopUpShown())
		{
			// The pop-up answer is read only in the two-button case.
			if(buchhaltungsIndex > -1 && WbGuiManager.getInstance().getPopUpValue())
			{
				WbGuiManager.buchhaltungDirektZuPreis = buchhaltungsIndex;
				WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.BUCHHALTUNG);
			}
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
			case "INDEX":
				buchhaltungsIndex = Convert.ToInt32(value);
				break;
		}
	}
	
	public override string getParameter()
	{
		string param = "";
		
		param += "HEADER_ID#" + popUpHeaderID + "#";
		param += "POPUP_ID#" + popUpTextID + "#";
		param += "ITEM#" + (int)item + "#";
		param += "INDEX#" + buchhaltungsIndex;
		return param;
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowPokalPopUp;
	}
}
