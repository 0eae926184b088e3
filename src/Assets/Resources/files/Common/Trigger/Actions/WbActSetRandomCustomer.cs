/*
 * Trigger action that hands pet weightings to the game logic manager. It sends either the whole
 * six-entry array or one pet's weight, depending on whether a single pet key or INDEX was the last
 * parameter set. setParameter fills the array and chooses the mode through index, startAction
 * pushes the values, and executeAction reports completion. getParameter writes every pet weight
 * and then INDEX as '#'-separated key/value pairs.
 */
using System;

using UnityEngine;

public class WbActSetRandomCustomer : WbTriggerAction
{

	#region Private Data

	/// <summary>
	/// One weight per pet, indexed by the WbPetType integer value; the default constructor and
	/// stringToIntArray both produce exactly six entries.
	/// </summary>
	private int[] weighting;

	/// <summary>
	/// -1 means startAction sends the whole array; any other value picks the one pet whose weight
	/// is sent alone.
	/// </summary>
	private int index = -1;

	#endregion

	#region Public Method

	/// <summary>
	/// this() runs first, so the passed array replaces the default one rather than being merged
	/// into it.
	/// </summary>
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
				weighting[(int)WbPetType.Dog] = Convert.ToInt32(value);
				index = (int)WbPetType.Dog;
				break;
			case "CAT":
				weighting[(int)WbPetType.Cat] = Convert.ToInt32(value);
				index = (int)WbPetType.Cat;
				break;
			case "RABBIT":
				weighting[(int)WbPetType.Rabbit] = Convert.ToInt32(value);
				index = (int)WbPetType.Rabbit;
				break;
			case "PIG":
				weighting[(int)WbPetType.Pig] = Convert.ToInt32(value);
				index = (int)WbPetType.Pig;
                break;
            case "FOAL":
                weighting[(int)WbPetType.Foal] = Convert.ToInt32(value);
                index = (int)WbPetType.Foal;
                break;
            case "HORSE":
                weighting[(int)WbPetType.Horse] = Convert.ToInt32(value);
                index = (int)WbPetType.Horse;
                break;
			case "INDEX":
				index = Convert.ToInt32(value);
				break;
			case "WEIGHTING":
				// WEIGHTING expects six space-separated numbers, for example "2 1 1 0 3 1", and
				// resets index so that the whole array is sent.
				weighting = stringToIntArray(value);
				index = -1;
				break;
		}
		
	}

	public override string getParameter()
	{
		string param = "";
		
		param += "DOG#" + weighting[(int)WbPetType.Dog] + "#";
		param += "CAT#" + weighting[(int)WbPetType.Cat] + "#";
		param += "RABBIT#" + weighting[(int)WbPetType.Rabbit] + "#";
		param += "PIG#" + weighting[(int)WbPetType.Pig] + "#";
		param += "FOAL#" + weighting[(int)WbPetType.Foal] + "#";
		param += "HORSE#" + weighting[(int)WbPetType.Horse] + "#";

		// INDEX is written last, so replaying these pairs through setParameter ends with this
		// index rather than the one set by the last pet key.
		param += "INDEX#" + index;
		return param;
	}

	#endregion

	#region Private Method

	private int[] stringToIntArray(string arrayString)
	{
		string[] parsedArray = arrayString.Split(new char[] { ' ' });
		// Each token is parsed as a double and truncated toward zero, so "2.7" gives 2; tokens
		// after the sixth are ignored and fewer than six throw IndexOutOfRangeException.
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
