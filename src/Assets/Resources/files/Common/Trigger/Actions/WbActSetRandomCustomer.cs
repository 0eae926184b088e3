using System;

using UnityEngine;

public class WbActSetRandomCustomer : WbTriggerAction
{

	#region Private Data

	private int[] weighting;

	private int index = -1;

	#endregion

	#region Public Method

	public WbActSetRandomCustomer(int[] weighting)
		: this()
	{
		this.weighting = weighting;
	}

	public WbActSetRandomCustomer()
		: base()
	{
		weighting = new int[] { 1, 1, 1, 1, 1, 1 };
	}

	public override void startAction()
	{
		if(index == -1)
		{
			WbGameLogicManager.getInstance().setRandomPetWeighting(weighting);
		}
		else
		{
			WbGameLogicManager.getInstance().setRandomPetWeighting((WbPetType)index, weighting[index]);
		}
	}

	public override void executeAction()
	{
		WbGameLogicManager.getInstance().actionfinished();
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "DOG":
				weighting[1] = Convert.ToInt32(value);
				index = 1;
				break;
			case "CAT":
				weighting[0] = Convert.ToInt32(value);
				index = 0;
				break;
			case "RABBIT":
				weighting[5] = Convert.ToInt32(value);
				index = 5;
				break;
			case "PIG":
				weighting[4] = Convert.ToInt32(value);
				index = 4;
                break;
            case "FOAL":
                weighting[2] = Convert.ToInt32(value);
                index = 2;
                break;
            case "HORSE":
                weighting[3] = Convert.ToInt32(value);
                index = 3;
                break;
			case "INDEX":
				index = Convert.ToInt32(value);
				break;
			case "WEIGHTING":
				weighting = stringToIntArray(value);
				index = -1;
				break;
		}
		
	}

	public override string getParameter()
	{
		string param = "";
		
		param += "DOG#" + weighting[1] + "#";
		param += "CAT#" + weighting[0] + "#";
		param += "RABBIT#" + weighting[5] + "#";
		param += "PIG#" + weighting[4] + "#";
		param += "FOAL#" + weighting[2] + "#";
		param += "HORSE#" + weighting[3] + "#";

		param += "INDEX#" + index;
		return param;
	}

	#endregion

	#region Private Method

	private int[] stringToIntArray(string arrayString)
	{
		string[] parsedArray = arrayString.Split(new char[] { ' ' });
		int[] result = { (int) Convert.ToDouble(parsedArray[0]), (int) Convert.ToDouble(parsedArray[1]), (int) Convert.ToDouble(parsedArray[2]),
						 (int) Convert.ToDouble(parsedArray[3]), (int) Convert.ToDouble(parsedArray[4]), (int) Convert.ToDouble(parsedArray[5])};
		return result;
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.SetRandomCustomer;
	}

}
