/*
 * Maps names to integers parsed from strings. Adding a name twice throws, and an unknown name
 * reads as 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbInstrumentData
{
	private Dictionary <string, int>	instrumentHabit;

	public WbInstrumentData()
	{
		instrumentHabit			= new Dictionary<string, int>();
	}

	public void addContent(string name, string value)
	{
		instrumentHabit.Add(name, System.Convert.ToInt32(value));
	}

	public int getContent(string name)
	{
		if(instrumentHabit.ContainsKey(name))
		{
			return instrumentHabit[name];
		}
		return 0;
	}
}
