using System;

/// <summary>
/// Reads the header of a savegame string (as written by WbGameObjectManager.saveGameInXmlString):
/// description_in_use and game_description ("modeTextId#missionNr#00_DAY#day, time#00_CLOCK").
/// </summary>
public static class WbSavegameUtil
{
	/// <summary>The savegame written into a slot that holds no game.</summary>
	public static string getEmptySavegameString()
	{
		WbXmlStructure saveObjects = new WbXmlStructure("WbGameState");
		saveObjects.addChildren(new WbXmlStructure("description_in_use", false + ""));
		saveObjects.addChildren(new WbXmlStructure("game_description", ""));
		saveObjects.addChildren(new WbXmlStructure("GameObjects"));
		return WbXmlStructure.getXmlString(saveObjects, "1.0", "UTF-8");
	}

	public static bool isSavegameEmpty(string savegame)
	{
		string inUse = getHeaderValue(savegame, "description_in_use");
		return inUse == "" || !Convert.ToBoolean(inUse);
	}

	public static bool isScenarioSavegame(string savegame)
	{
		return getHeaderValue(savegame, "game_description").StartsWith("01_MAINMENUE_BUTTON_SZENARIO#");
	}

	/// <summary>
	/// The text shown for a slot: the text IDs of the description translated, the values between them kept
	/// (the mission number only for scenario games); "" for an empty slot.
	/// </summary>
	public static string getSavegameDescription(string savegame)
	{
		if (isSavegameEmpty(savegame))
		{
			return "";
		}
		string[] parts = getHeaderValue(savegame, "game_description").Split('#');
		string description = "";
		for (int i = 0; i < parts.Length; i++)
		{
			if (i == 1 && !isScenarioSavegame(savegame))
			{
				continue;
			}
			string part = (i % 2 == 0) ? WbTextProvider.getText(parts[i]) : parts[i];
			description += (description == "" ? "" : " ") + part;
		}
		return description;
	}

	private static string getHeaderValue(string savegame, string elementName)
	{
		if (savegame == null || savegame == "")
		{
			return "";
		}
		WbSimpleXmlParser parser = new WbSimpleXmlParser(savegame, true);
		foreach (WbXmlElement element in parser.getXmlElements())
		{
			if (element.type == WbXmlElementType.Data && element.elementName == elementName)
			{
				return element.data;
			}
			if (element.type == WbXmlElementType.OpeningTag && element.elementName == "GameObjects")
			{
				break;
			}
		}
		return "";
	}
}
