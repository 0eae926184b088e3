/*
 * Trigger action that shows the info screen reached through the SZENARIO_FINISHED GUI state with a
 * message id and a header id. startAction copies both ids to static fields that the screen reads
 * through getInfoScreenData, and passes any content id to WbContentProvider.buyContent. It
 * finishes at once when there is no message. Otherwise executeAction requests the GUI state until
 * it is accepted, and the screen closes the action with infoScreenFinished.
 */
using UnityEngine;

public class WbActShowMessage : WbTriggerAction
{

	#region Private Data

	private string messageId;

	private string headerId;

	private static string staticMessageId;

	private static string staticHeaderId;

	private bool screenIsLoading;

	private string contentObject;

	#endregion

	#region Public Method

	public WbActShowMessage()
		: base()
	{
	}

	public override void startAction()
	{
		//Staticvariablen setzen, dass GUIs drauf zugreifen können
		staticMessageId = messageId;
		staticHeaderId = headerId;
		
		if(contentObject != null && contentObject != "")
			WbContentProvider.buyContent(contentObject, false);

		// Content is handled before this early finish, so an action with only CONTENT set still
		// calls buyContent.
		if(messageId == null || messageId == "")
		{
			WbGameLogicManager.getInstance().actionfinished();
		}
	}

	public override void executeAction()
	{
		//zeige InfoScreen
		if(!screenIsLoading)
		{
			// Retried on every execute call until setGuiState returns true, then not requested
			// again.
			screenIsLoading = WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.SZENARIO_FINISHED);
		}
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "MESSAGE":
				messageId = value;
				break;
			case "HEADER":
				headerId = value;
				break;
			case "CONTENT":
				contentObject = value;
				break;
		}
	}

	public override string getParameter()
	{
		string param = "";

		param += "MESSAGE#" + messageId + "#";
		param += "HEADER#" + headerId + "#";
		param += "CONTENT#" + contentObject;
		return param;
	}

	public static string[] getInfoScreenData()
	{
		// Index 0 holds the message id and index 1 the header id; either can be null when the last
		// started action did not set it.
		string[] arrReturn=new string[2];
		arrReturn[0]=staticMessageId;
		arrReturn[1]=staticHeaderId;

		return arrReturn;
	}

	public static void infoScreenFinished()
	{
		WbGameLogicManager.getInstance().actionfinished();
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowMessage;
	}

}
