using System;
using System.IO;

/// <summary>
/// Keeps the gamer profiles and their savegame slots as files in the folder named by the environment
/// variable WB_SAVE_DIR (default "saves" in the working directory), in place of the Wii NAND.
/// Each access is finished when the call returns; a file that does not exist loads as "".
/// </summary>
public class WbDataAccessManager
{
	private static WbDataAccessManager instance;

	/// <summary>True if the save folder can not be used: profiles and savegames are neither loaded nor saved.</summary>
	public bool noSaveMode = false;

	private string saveDirectory;
	private string lastLoadedString = "";
	private bool accessRunning = false;
	private bool lastAccessFailed = false;

	public static WbDataAccessManager getInstance()
	{
		if (instance == null)
		{
			instance = new WbDataAccessManager();
		}
		return instance;
	}

	private WbDataAccessManager()
	{
		saveDirectory = Environment.GetEnvironmentVariable("WB_SAVE_DIR");
		if (saveDirectory == null || saveDirectory == "")
		{
			saveDirectory = "saves";
		}
		try
		{
			Directory.CreateDirectory(saveDirectory);
		}
		catch (Exception e)
		{
			WbMessageConsole.printMessage("Speicherordner " + saveDirectory + " nicht verwendbar: " + e.Message, WbMessageType.Error);
			noSaveMode = true;
		}
	}

	public void loadStringFromProfile(int profileId)
	{
		load(getProfilePath(profileId));
	}

	public void loadStringFromSlot(int profileId, int slotId)
	{
		load(getSlotPath(profileId, slotId));
	}

	public void saveStringToProfile(int profileId, string text)
	{
		save(getProfilePath(profileId), text);
	}

	public void saveStringToSlot(int profileId, int slotId, string text)
	{
		save(getSlotPath(profileId, slotId), text);
	}

	/// <summary>The text read by the last loadStringFromProfile/loadStringFromSlot.</summary>
	public string getLastLoadedString()
	{
		return lastLoadedString;
	}

	/// <summary>True while a file is read or written.</summary>
	public bool isWritingtoNAND()
	{
		return accessRunning;
	}

	/// <summary>True if the last access failed (the Wii would show its error dialog).</summary>
	public bool isInErrorDialog()
	{
		return lastAccessFailed;
	}

	private string getProfilePath(int profileId)
	{
		return Path.Combine(saveDirectory, "profile_" + profileId + ".xml");
	}

	private string getSlotPath(int profileId, int slotId)
	{
		return Path.Combine(saveDirectory, "profile_" + profileId + "_slot_" + slotId + ".xml");
	}

	private void load(string path)
	{
		accessRunning = true;
		try
		{
			lastLoadedString = File.Exists(path) ? File.ReadAllText(path) : "";
			lastAccessFailed = false;
		}
		catch (Exception e)
		{
			WbMessageConsole.printMessage("Datei " + path + " nicht lesbar: " + e.Message, WbMessageType.Error);
			lastLoadedString = "";
			lastAccessFailed = true;
		}
		accessRunning = false;
	}

	private void save(string path, string text)
	{
		accessRunning = true;
		try
		{
			File.WriteAllText(path, text);
			lastAccessFailed = false;
		}
		catch (Exception e)
		{
			WbMessageConsole.printMessage("Datei " + path + " nicht schreibbar: " + e.Message, WbMessageType.Error);
			lastAccessFailed = true;
		}
		accessRunning = false;
	}
}
