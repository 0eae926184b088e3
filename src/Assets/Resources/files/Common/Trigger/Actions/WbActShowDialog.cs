/*
 * Trigger action that shows a dialog. It uses explicit dialog ids if they were given; otherwise it
 * asks the game logic manager to build ids for the dialog type, in most cases from the current
 * customer's type. startAction publishes the ids in a static field for the dialog GUI, sets the
 * shared active flag and pauses the game timer. executeAction keeps requesting the DIALOG GUI
 * state until it is accepted. The GUI ends the action through dialogFinished, which clears the
 * flag, resumes the timer and reports completion.
 */
using System;

using UnityEngine;

public class WbActShowDialog : WbTriggerAction
{

    /// <summary>
    /// Shared by all instances: true from any startAction until the next dialogFinished.
    /// </summary>
    public static bool actShowDialogActive = false;

	#region Private Data

	private string[] dialogIds;

	private WbDialogType dialogType;

	/// <summary>
	/// Read by the dialog GUI through getDialogData; overwritten by every dialog action that
	/// starts.
	/// </summary>
	private static string[] staticDialogIds;

	private bool screenIsLoading;

	#endregion

	#region Public Method

	public WbActShowDialog()
		: base()
	{
	}

	public WbActShowDialog(WbDialogType dialogType)
		:this()
	{
		this.dialogType = dialogType;
	}

	public WbActShowDialog(string[] dialogIds)
		: this()
	{
		this.dialogIds = dialogIds;
	}

	public override void startAction()
	{
        actShowDialogActive = true;

		// Ids built here are kept in dialogIds, so a repeated start reuses them and getParameter
		// then saves them under DIALOG instead of DIALOG_TYPE.
		if(dialogIds == null)
		{
			// A dialog type without a case here leaves dialogIds null, and null is what gets
			// published.
			switch(dialogType)
			{
				case WbDialogType.Start:
					dialogIds = WbGameLogicManager.getInstance().createStartDialog(WbGameLogicManager.getInstance().getCurrentCustomer().customerType);
					break;
                case WbDialogType.Abort:
                    dialogIds = WbGameLogicManager.getInstance().createAbortDialog(WbGameLogicManager.getInstance().getCurrentCustomer().customerType);
                    break;
				case WbDialogType.Disclaim:
					dialogIds = WbGameLogicManager.getInstance().createDisclaimDialog(WbGameLogicManager.getInstance().getCurrentCustomer().customerType);
					break;
				case WbDialogType.DiagSuccessAmbulant:
					dialogIds = WbGameLogicManager.getInstance().createDiagSuccessAmbulantDialog();
					break;
				case WbDialogType.DiagSuccessStationay:
					dialogIds = WbGameLogicManager.getInstance().createDiagSuccessStationayDialog();
					break;
				case WbDialogType.PickUpSuccess:
					dialogIds = WbGameLogicManager.getInstance().createPickUpSuccessDialog(WbGameLogicManager.getInstance().getCurrentCustomer().customerType);
					break;
				case WbDialogType.PickUpSad:
					dialogIds = WbGameLogicManager.getInstance().createPickUpSadDialog(WbGameLogicManager.getInstance().getCurrentCustomer().customerType);
					break;
			}
		}

		staticDialogIds = dialogIds;

        // Time stays paused until dialogFinished sets the timer back to play.
        WbTimeSystem.getInstance().setTimerState(WbTimeSystem.STATE_PAUSE);
    }

	public override void executeAction()
	{
		if(!screenIsLoading)
		{
			screenIsLoading = WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.DIALOG);
		}

	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "DIALOG":
				// Ids are separated by single spaces, so "a b" gives two ids; getParameter joins
				// them the same way.
				dialogIds = value.Split(new char[] { ' ' });
				break;
			case "DIALOG_TYPE":
				// The value is the integer of the WbDialogType enum, which is also how
				// getParameter writes it.
				dialogType = (WbDialogType)Convert.ToInt32(value);
				break;
		}
	}

	public override string getParameter()
	{
		//Speichere keine Interface-Events ab
		if(dialogIds == null)
		{
			string pa="";
			pa += "DIALOG_TYPE#" + (int)dialogType;

			return pa;
		}
		
		string dlgId = "";
		
		// Joins the ids with single spaces and no trailing space, matching the split in
		// setParameter.
		for(int i=0; i < dialogIds.Length;i++)
		{
			dlgId += dialogIds[i];
			if( i < dialogIds.Length-1)
			{
				dlgId += " ";
			}
		}
		
		string param = "";
		param += "DIALOG#" + dlgId;

		return param;
	}

	public static string[] getDialogData()
	{
		return staticDialogIds;
	}

	/// <summary>
	/// Static so the dialog GUI can end the running action without a reference to it.
	/// </summary>
	public static void dialogFinished()
	{
        actShowDialogActive = false;

        WbTimeSystem.getInstance().setTimerState(WbTimeSystem.STATE_PLAY);
		WbGameLogicManager.getInstance().actionfinished();
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowDialog;
	}

}
