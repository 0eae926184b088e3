/*
 * Keeps a diagnosis record for each ailment ID and picks random ailment IDs. addAilment creates a
 * WbDiagnose under its ID, and the content setters and getters pass the call on to that record.
 * addNewAilment separately files IDs into numbered lists: all IDs, ambulant ones and stationary
 * ones. getRandomAilmentID draws from those lists. Call addNewAilment before getRandomAilmentID,
 * because the lists are created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbAilment
{
	/// <summary>
	/// Every content setter and getter looks its ID up here, so an ID that was never passed to
	/// addAilment throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, WbDiagnose>	allDiagnoses	=	new Dictionary<string, WbDiagnose>();
	
	private bool							initializedDict;
	/// <summary>
	/// Keys run 0, 1, 2 and so on from the matching counter, so each index from Random.Range(0,
	/// Count) is a stored key.
	/// </summary>
	private Dictionary<int, string>			allKeys;
	private Dictionary<int, string>			ambulantKeys;
	private Dictionary<int, string>			stationaryKeys;
	private int								ambulantCount;
	private int								stationaryCount;
	private int								allCount;

	public void addAilment(string AilmentID)
	{
		allDiagnoses.Add(AilmentID, new WbDiagnose(AilmentID));
	}	
	
	public void addNewAilment(string AilmentID, int ClinicDays)
	{
		if (!initializedDict)
		{
			allKeys			= new Dictionary<int, string>();
			ambulantKeys	= new Dictionary<int, string>();
			stationaryKeys	= new Dictionary<int, string>();
			initializedDict	= true;
		}
		
		// Zero clinic days files the ID as ambulant and any other value as stationary. For
		// example, A(0), B(3), C(0) gives ambulant {0:A,1:C}, stationary {0:B} and all
		// {0:A,1:B,2:C}.
		if (ClinicDays == 0)
		{
			ambulantKeys.Add(ambulantCount, AilmentID);
			ambulantCount++;
		}
		else
		{
			stationaryKeys.Add(stationaryCount, AilmentID);
			stationaryCount++;
		}
		
		allKeys.Add(allCount, AilmentID);
		allCount++;
	}

	public void removeAilment(string AilmentID)
	{
		allDiagnoses.Remove(AilmentID);
	}	
	
	public void setContent(string AilmentID, string name, string Data)
	{
		allDiagnoses[AilmentID].setContent(name, Data);
	}

	public void addInstrument(string AilmentID, string Data)
	{
		allDiagnoses[AilmentID].addInstrument(Data);
	}
	
	public void setInstrumentsContent(string AilmentID, string InstrumentID, string name, string Data)
	{
		allDiagnoses[AilmentID].setInstrumentsContent(InstrumentID, name, Data);
	}

	public int getIntContent(string AilmentID, string name)
	{
		return allDiagnoses[AilmentID].getIntContent(name);
	}
	
	public string getStringContent(string AilmentID, string name)
	{
		return allDiagnoses[AilmentID].getStringContent(name);
	}
		
	public int getIntContent(string AilmentID, string instrument ,string name)
	{
		return allDiagnoses[AilmentID].getIntContent(instrument, name);
	}
	
	public string getStringContent(string AilmentID, string instrument ,string name)
	{
		return allDiagnoses[AilmentID].getStringContent(instrument, name);
	}
	
	/// <summary>
	/// Counts addNewAilment calls only; addAilment and removeAilment leave it unchanged.
	/// </summary>
	public int getAilmentCount()
	{
		return allCount;
	}
	
	public string getRandomAilmentID(bool stationary, bool ambulant)
	{
		int index = 0;
		
		// Both flags draw from all IDs, and ambulant alone draws from the ambulant ones. Every
		// other case, including both false, draws from the stationary ones. The int overload of
		// Random.Range excludes its upper bound.
		if (stationary && ambulant)
		{
			index = Random.Range(0, allKeys.Count);
			WbMessageConsole.printMessage("Mixed Ailment assigned --> " + allKeys[index], WbMessageType.Info);
			return allKeys[index];
		}
		
		if (ambulant)
		{
			index = Random.Range(0, ambulantKeys.Count);
			WbMessageConsole.printMessage("Ambulant Ailment assigned --> " + ambulantKeys[index], WbMessageType.Info);
			return ambulantKeys[index];
		}
		
		index = Random.Range(0, stationaryKeys.Count);
		WbMessageConsole.printMessage("Stationary Ailment assigned --> " + stationaryKeys[index], WbMessageType.Info);
		return stationaryKeys[index];
	}
}
