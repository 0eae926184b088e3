/*
 * Condition that holds while the GUI manager's current state equals the state set through STATE.
 */
using System;
using UnityEngine;

public class WbConGUIState : WbCondition
{
	
	#region Private Data

	private WbGuiManager.guiStates guiStateToCheck;

	#endregion

	#region Public Method

	public WbConGUIState()
		: base()
	{
	}

	public override bool checkCondition()
	{
		return WbGuiManager.getInstance().getGuiState() == guiStateToCheck;
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "STATE":
				// Parsed by enum name, ignoring case, so "dialog" matches DIALOG; an unknown name
				// makes Enum.Parse throw ArgumentException.
				guiStateToCheck = (WbGuiManager.guiStates)Enum.Parse(typeof(WbGuiManager.guiStates), value, true);
				break;
		}
	}
	
	public override string getStateString()
	{
		return "Teste auf Gui: " + guiStateToCheck;
	}
	#endregion

}
