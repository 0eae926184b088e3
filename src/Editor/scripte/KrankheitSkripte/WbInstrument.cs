/*
 * Stores one instrument's result tag and an integer value per ailment ID, all fed as tag and
 * string pairs. Anything missing reads back as 0 or an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbInstrument
{
	private string						instrument;
														// attibute for diagnose
	private string						resultTagID;

	private Dictionary <string, int>	diagnoseValue;
														// parameter just for adding into the wbdiagnose
	private string						lastAilmentID;

	public WbInstrument							(string instrument)
	{
		this.instrument				= instrument;
		
		diagnoseValue				= new Dictionary<string, int>();
	}

	public void setContent						(string name, string value)
	{
		switch (name)
		{
			case "resultTagID": 
				resultTagID			= value;
				break;
			case "diagAilmentID":
				// stateValue is stored under the ID from the last diagAilmentID tag, so that pair
				// must arrive in this order. A repeated ID throws ArgumentException, and with no
				// ID set yet the null key throws ArgumentNullException.
				lastAilmentID		= value;
				break;
			case "stateValue": 
				diagnoseValue.Add(lastAilmentID, System.Convert.ToInt32(value));
				break;
			default: WbMessageConsole.printMessage("Es wurde ein unbekanntes Tag an die WbInstrument uebergeben: " + name, WbMessageType.Info);
				break ;
		}
	}

	public int getIntContent					(string diagAilmentID)
	{
		if(diagnoseValue.ContainsKey(diagAilmentID))
		{
			return diagnoseValue[diagAilmentID];
		}
		return 0;
	}

	public	string	getStringContent			(string name)
	{
		switch (name)
		{
			case "resultTagID": 
				return resultTagID;
			case "instrument":
				return instrument;
		}
		
		WbMessageConsole.printMessage("Es wird ein unbekanntes Tag von WbInstrument abgefragt: " + name, WbMessageType.Info);
		return "";
	}
}
