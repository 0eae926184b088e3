/*
 * Trigger action that waits until WbTimeSystem's game time has advanced by at least timeToWait
 * since startAction, then reports completion. Both the wait and the start time are saved and read
 * back under TIME and START_TIME.
 */
using System;

public class WbActWaitTime : WbTriggerAction
{

	#region Private Data

	/// <summary>
	/// Defaults to 1 when the default constructor is used and no TIME parameter is set.
	/// </summary>
	private int timeToWait = 1;

	private long startTime = 1;

	#endregion

	#region PublicMethod

	public WbActWaitTime()
		: base()
	{
	}

	public WbActWaitTime(int timeToWait)
		: this()
	{
		this.timeToWait = timeToWait;
	}

	public override void startAction()
	{
		startTime = WbTimeSystem.getInstance().getGameTime();
	}

	public override void executeAction()
	{
		// With timeToWait 3 and a start of 10, this first holds when game time reaches 13.
		if(WbTimeSystem.getInstance().getGameTime() - startTime >= timeToWait)
		{
			WbGameLogicManager.getInstance().actionfinished();
		}
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "START_TIME" :
				startTime = Convert.ToInt64(value);
				break;
			case "TIME" :
				timeToWait = Convert.ToInt32(value);
				break;
		}
	}

	public override string getParameter()
	{
		string param = "";
		
		param += "TIME#" + timeToWait + "#";
		param += "START_TIME#" + startTime;
		return param;
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.WaitTime;
	}

}
