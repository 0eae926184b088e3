/*
 * Trigger action that tells the GUI manager which HUD button to point at and reports completion in
 * the same execute call; startAction does nothing. The button is stored and saved under BUTTON as
 * the integer value of the pointedButton enum.
 */
using System;

using UnityEngine;

public class WbActShowHudButton : WbTriggerAction
{

	#region Private Data

	private WbGuiManager.pointedButton pointedButton;
	#endregion

	#region Public Method

	public WbActShowHudButton()
	{
	}
	
	public override void startAction()
	{
	}

	public override void executeAction()
	{
		WbGuiManager.getInstance().setPointedButton(pointedButton);
		WbGameLogicManager.getInstance().actionfinished();
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "BUTTON":
				// The value is the enum's integer, for example "2" selects the pointedButton
				// member with value 2.
				pointedButton = (WbGuiManager.pointedButton)Convert.ToInt32(value);
				break;
		}
	}
	
	public override string getParameter()
	{
		string param = "";
		param += "BUTTON#" + (int)pointedButton;
		
		return param;
	}



	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowHudButton;
	}

}
