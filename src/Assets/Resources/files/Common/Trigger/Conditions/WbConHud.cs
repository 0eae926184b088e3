/*
 * Condition that tests one HUD state chosen by the CHECK string. Requirements, Attributes and
 * Minimap compare the Steuerkreuz state. Tooltips reads the GUI tooltips flag, Hud reads
 * getTierHudActive, and TpInterface checks whether the shown character is the Keeper. Matching is
 * exact and case-sensitive, and any other value returns false.
 */
using UnityEngine;



public class WbConHud : WbCondition
{
	#region Private Date
	private string valueToCheck = "";
	#endregion
	#region Public Method

	public WbConHud()
		: base()
	{
	}

	public override bool checkCondition()
	{
		if(valueToCheck == "Requirements")
		{
			return WbHeadUpDisplay.getInstance().getSteuerkreuzState() == WbHuDSteuerkreuz.states.REQUIREMENT;
		}
		else if(valueToCheck == "Tooltips")
		{
			return WbGuiManager.getInstance().tooltips;
		}
		else if(valueToCheck == "Attributes")
		{
			return WbHeadUpDisplay.getInstance().getSteuerkreuzState() == WbHuDSteuerkreuz.states.ATTRIBUTE;
		}
		
		else if(valueToCheck == "Minimap")
		{
			return WbHeadUpDisplay.getInstance().getSteuerkreuzState() == WbHuDSteuerkreuz.states.MINIMAP;
		}
		
		else if(valueToCheck == "Hud")
		{
			return WbHeadUpDisplay.getInstance().getTierHudActive();
		}
		else if(valueToCheck == "TpInterface")
		{

			// TpInterface holds only while the HUD shows the Keeper character.
			return WbHeadUpDisplay.getInstance().getCharacterShown() == WbHumanType.Keeper;
		}
		
		return false;
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "CHECK":
				valueToCheck = value;
				break;
		}
		
	}
	
	public override string getStateString()
	{
		return "Teste auf: " + valueToCheck;
	}



	#endregion

}
