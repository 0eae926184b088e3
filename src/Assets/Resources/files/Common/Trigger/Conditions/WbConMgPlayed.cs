/*
 * Condition that counts how often one minigame type has been played and holds once that count
 * reaches LIMIT while the GUI is in GAME_MENU. It registers itself as a minigame observer on its
 * first check, so plays before that first check are not counted. minigamePlayed then increments
 * the count for each matching type.
 */
using System;

public class WbConMgPlayed : WbCondition, WbMgObserver
{

	#region Private Date

	private WbMgType mgType;

	private int limit;

	private int currentMgPlayed;

	private bool isRegisterd = false;

	#endregion

	#region Public Method

	public WbConMgPlayed()
		: base()
	{
	}
	public override bool checkCondition()
	{
		if(!isRegisterd)
		{
			WbMgMaster.registerMgObserver(this);
			isRegisterd = true;
		}

		if(WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.GAME_MENU)
		{
			// A limit of 0 holds as soon as the GUI is in GAME_MENU.
			if(limit <= currentMgPlayed)
			{
				return true;
			}
		}
		return false;
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "MG_TYPE":
				mgType = (WbMgType)Convert.ToInt32(value);
				break;
			case "LIMIT":
				limit = Convert.ToInt32(value);
				break;
		}
	}

	public void minigamePlayed(WbMgType mgType)
	{
		if(mgType == this.mgType)
		{
			currentMgPlayed ++;
		}
	}

	public override string getStateString()
	{
		return currentMgPlayed + " von " + limit + " MG " + mgType + " gespielt";
	}

	public override string getConditionState()
	{
		return currentMgPlayed+"";
	}

	public override void setConditionState(string stateString)
	{
		// Takes the second space-separated token as the count, so a string such as "x 3" sets 3.
		currentMgPlayed = Convert.ToInt32(stateString.Split(' ')[1]);
	}

	#endregion
}
