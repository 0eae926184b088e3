/*
 * Holds one ailment's diagnosis data: clinic days, care days, price, a text ID and the
 * WbInstrument objects keyed by name. Values arrive as tag and string pairs, with numbers parsed
 * by Convert.ToInt32. A read with an unknown tag is logged and returns 0 or an empty string.
 * Instrument calls pass on to the named WbInstrument.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbDiagnose
{
	private string						ailmentID;
	
	private int							clinicDays;
	private	int							careDays;
	private int							price;
	
	private	string						diagnosisTextID;

	private Dictionary <string, WbInstrument>	instruments;

	public WbDiagnose(string ailmentID)
	{
		this.ailmentID			= ailmentID;

		instruments				= new Dictionary<string, WbInstrument>();
	}

	public void setContent(string name, string value)
	{
		switch (name)
		{
			case "clinicDays": 
				// Convert.ToInt32 throws FormatException on text that is not a number.
				clinicDays		= System.Convert.ToInt32(value);
				break;
			case "careDays": 
				careDays		= System.Convert.ToInt32(value);
				break;
			case "price":
				price			= System.Convert.ToInt32(value);
				break;
			case "diagnosisTextID":
				diagnosisTextID	= value;
				break;
			default: WbMessageConsole.printMessage("Es wurde ein unbekanntes Tag an die WbDiagnose uebergeben: " + name, WbMessageType.Info);
				break ;
		}
	}
	
	public void setInstrumentsContent(string instrument,string name, string value)
	{
		// The instrument must first be added through addInstrument, or the lookup throws
		// KeyNotFoundException. Adding the same name twice throws ArgumentException.
		instruments[instrument].setContent(name, value);
	}
	
	public void addInstrument(string instrument)
	{
		instruments.Add(instrument, new WbInstrument(instrument));
	}

	public int getIntContent(string name)
	{
		switch (name)
		{
			case "clinicDays": 
				return clinicDays;
			case "careDays": 
				return careDays;
			case "price":
				return price;
		}
		
		WbMessageConsole.printMessage("Es wird ein unbekanntes Tag von WbDiagnose abgefragt: " + name, WbMessageType.Info);
		return 0;
	}
	
	public string getStringContent(string name)
	{
		switch (name)
		{
			case "diagnosisTextID":
				return diagnosisTextID;
			case "ailmentID":
				return ailmentID;
		}
		
		WbMessageConsole.printMessage("Es wird ein unbekanntes Tag von WbDiagnose abgefragt: " + name, WbMessageType.Info);
		return "";
	}
	
	public int getIntContent(string instrument, string name)
	{
		// Here name goes on as the ailment ID that WbInstrument looks up, not as a tag.
		return instruments[instrument].getIntContent(name);
	}
	
	public string getStringContent(string instrument, string name)
	{
		return instruments[instrument].getStringContent(name);
	}
}
