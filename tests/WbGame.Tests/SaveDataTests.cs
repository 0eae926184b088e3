/*
 * Tests the persistence core end to end: an object state is written into an XML tree with
 * WbXmlStructure and read back through WbSimpleXmlParser, a profile goes through
 * WbDataAccessManager into the save folder and comes back after a new StandIn start, and
 * WbSavegameUtil sorts savegame headers. The constructor runs before every test, pointing
 * WB_SAVE_DIR at a fresh temporary folder and starting StandIn, so no test reads another test's
 * files. Parallel runs are turned off for the assembly because the environment variable is
 * process-wide and the managers are reached through static getInstance calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the game's new core classes carry: the XML writer and parser behind savegames and profiles,
// the savegame header, and the save folder that stands for the Wii's NAND.
public class SaveDataTests
{
	public SaveDataTests()
	{
		// The GUID in format N is 32 hex digits without dashes, which gives each test instance its
		// own folder under the temp path.
		Environment.SetEnvironmentVariable("WB_SAVE_DIR", Path.Combine(Path.GetTempPath(), "wb-tests-" + Guid.NewGuid().ToString("N")));
		// The variable is set before this start, so the start already runs against the new folder.
		StandIn.Start("no_scene");
	}

	// Reads attributes back from XML the way WbGameObjectManager.loadGameFromXmlString does.
	static Dictionary<string, string> ReadAttributes(string xml, out string prefab, out bool attributesClosed)
	{
		var result = new Dictionary<string, string>();
		prefab = null; attributesClosed = false;
		// Holds the text of the last Key until a following Value pairs with it; while it is empty,
		// any Value element is ignored.
		string key = "";
		// The parser returns elements in document order, and the Key-then-Value pairing depends on
		// that order.
		foreach (WbXmlElement e in new WbSimpleXmlParser(xml, true).getXmlElements())
		{
			if (e.type == WbXmlElementType.Data && e.elementName == "fullPrefabPath") prefab = e.data;
			// Lets the tests check that the closing tag is written even when a state has no
			// attributes.
			if (e.type == WbXmlElementType.ClosingTag && e.elementName == "GameObjectAttributes") attributesClosed = true;
			if (e.type == WbXmlElementType.Data && e.elementName == "Key") key = e.data;
			// Clearing key after each pair keeps a second Value from landing under the same key; a
			// key that appears again later replaces the earlier value.
			if (key != "" && e.type == WbXmlElementType.Data && e.elementName == "Value") { result[key] = e.data; key = ""; }
		}
		return result;
	}

	[Fact]
	public void ObjectStateSurvivesXmlRoundTrip()
	{
		WbObjectState state = new WbObjectState("time/Obj_TimeSystem");
		state.addIntAttribute("HOUR", 9);
		state.addVector3Attribute("POSITION", new Vector3(1.5f, -2, 3));
		// The ampersand and angle brackets must come back unchanged through the XML text.
		state.addStringAttribute("NAME", "Bello & <Rex>");
		WbXmlStructure root = new WbXmlStructure("GameObjects");
		state.addGameObjectToXmlString(root);
		string xml = WbXmlStructure.getXmlString(root, "1.0", "UTF-8");

		string prefab; bool closed;
		var read = ReadAttributes(xml, out prefab, out closed);
		Assert.Equal("time/Obj_TimeSystem", prefab);
		Assert.True(closed);
		WbObjectState back = new WbObjectState(prefab);
		// Every value is read back as a string, so the typed getters below must parse it, e.g. the
		// text 9 back to the int 9 for HOUR.
		foreach (var kv in read) back.addStringAttribute(kv.Key, kv.Value);
		Assert.Equal(9, back.getIntAttribute("HOUR"));
		Assert.Equal(new Vector3(1.5f, -2, 3), back.getVector3Attribute("POSITION"));
		Assert.Equal("Bello & <Rex>", back.getStringAttribute("NAME"));
	}

	[Fact]
	public void StateWithoutAttributesStillClosesItsAttributeTag()
	{
		WbXmlStructure root = new WbXmlStructure("GameObjects");
		new WbObjectState("house/Obj_Out_House").addGameObjectToXmlString(root);
		string prefab; bool closed;
		// With no attributes the dictionary is empty, but the closing GameObjectAttributes tag
		// must still be there.
		Assert.Empty(ReadAttributes(WbXmlStructure.getXmlString(root, "1.0", "UTF-8"), out prefab, out closed));
		Assert.True(closed);
	}

	[Fact]
	public void ProfileIsSavedToTheSaveFolderAndReadBack()
	{
		WbGamerProfile profile = new WbGamerProfile();
		profile.setPlayerName("Anna");
		profile.setClinicName("Tierheim");
		profile.setBirthDate(new Vector3(3, 4, 1990));
		profile.setSlotId(2);
		profile.setHighestMissionNr(4);
		profile.setProfileInUse(true);
		// Only slot 2 is written here; slot 3 stays unwritten, so loading it further down must
		// yield an empty string.
		WbDataAccessManager.getInstance().saveStringToProfile(2, profile.serializeProfileToString());

		StandIn.Start("no_scene");	// a new start of the program: the data comes from the files
		WbDataAccessManager.getInstance().loadStringFromProfile(2);
		WbGamerProfile read = new WbGamerProfile();
		read.deserializeProfileFromString(WbDataAccessManager.getInstance().getLastLoadedString());
		Assert.Equal("Anna", read.getPlayerName());
		Assert.Equal("Tierheim", read.getClinicName());
		Assert.Equal(new Vector3(3, 4, 1990), read.getBirthDate());
		Assert.Equal(4, read.getHighestMissionNr());
		Assert.True(read.isProfileInUse());

		WbDataAccessManager.getInstance().loadStringFromProfile(3);
		Assert.Equal("", WbDataAccessManager.getInstance().getLastLoadedString());
	}

	[Fact]
	public void SavegameHeaderTellsEmptyFreeAndScenarioGames()
	{
		Assert.True(WbSavegameUtil.isSavegameEmpty(WbSavegameUtil.getEmptySavegameString()));
		WbXmlStructure game = new WbXmlStructure("WbGameState");
		game.addChildren(new WbXmlStructure("description_in_use", "True"));
		// The description fields are joined by #; replacing only SZENARIO#3 with FREEGAME#0 flips
		// the scenario check, so that part of the text decides it.
		game.addChildren(new WbXmlStructure("game_description", "01_MAINMENUE_BUTTON_SZENARIO#3#00_DAY#2, 10:15#00_CLOCK"));
		string xml = WbXmlStructure.getXmlString(game, "1.0", "UTF-8");
		Assert.False(WbSavegameUtil.isSavegameEmpty(xml));
		Assert.True(WbSavegameUtil.isScenarioSavegame(xml));
		Assert.False(WbSavegameUtil.isScenarioSavegame(xml.Replace("SZENARIO#3", "FREEGAME#0")));
	}
}
