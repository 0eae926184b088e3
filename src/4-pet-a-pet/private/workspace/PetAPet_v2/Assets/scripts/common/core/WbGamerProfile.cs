/*
 * Holds one player's profile and converts it to and from a small XML string for storage through
 * WbDataAccessManager. A static currentProfile is created when the class loads and is returned by
 * getCurrentProfile. The constructor sizes the highscore array to one slot per WbMgType value.
 * setHighscorePoints saves the whole profile only when a score beats the stored one, but it passes
 * the points to WbPokale in every case. deserializeProfileFromString first resets the fields and
 * then fills them from matching XML data elements.
 */
using UnityEngine;

public class WbGamerProfile
{
	private string playerName;
	
	/// <summary>
	/// getBirthDateString joins the three components with dots, while the XML form separates them
	/// with spaces.
	/// </summary>
	private Vector3 birthDate;
	
	private string clinicName;
	
	private static WbGamerProfile currentProfile = new WbGamerProfile();
	
	private int highestMissionNr;

	private int slotId;
	
	private bool profileInUse;

	/// <summary>
	/// Indexed by (int)WbMgType, which assumes the enum values run from 0 to count−1.
	/// </summary>
	private int[] mgHighsores;
	
	public void setPlayerName(string playerName)
	{
		this.playerName = playerName;
	}

	public string getPlayerName()
	{
		return playerName;
	}

	public void setBirthDate(Vector3 birthDate)
	{
		this.birthDate = birthDate;
	}

	public Vector3 getBirthDate()
	{
		return birthDate;
	}
	
	public string getBirthDateString()
	{
		// Example: (24, 12, 1990) gives "24.12.1990".
		return "" + this.birthDate.x + "." + this.birthDate.y + "." + this.birthDate.z;
	}

	public void setClinicName(string clinicName)
	{
		this.clinicName = clinicName;
	}

	public string getClinicName()
	{
		return clinicName;
	}
	
	public void setHighestMissionNr(int highestMissionNr)
	{
		this.highestMissionNr = highestMissionNr;
	}
	
	public int getHighestMissionNr()
	{
		return highestMissionNr;
	}
	
	public int getHighscorePoints(WbMgType mgType)
	{
		return mgHighsores[(int)mgType];
	}
	
	public void setHighscorePoints(WbMgType mgType, int points)
	{
		// Example: with 120 stored, 90 changes nothing and saves nothing, while 150 replaces it
		// and saves, unless noSaveMode is set.
		if ( mgHighsores[(int)mgType] < points )
		{
			mgHighsores[(int)mgType] = points;
			
			if ( ! WbDataAccessManager.getInstance().noSaveMode )
			{
				WbDataAccessManager.getInstance().saveStringToProfile(getSlotId(), serializeProfileToString() );
			}
		}
		
		// GLOBAL erhöhen
		WbPokale.getInstance().setSumPoints(mgType, points);
	}
	
	public int getSlotId()
	{
		return slotId;
	}

	public void setSlotId(int slotId)
	{
		this.slotId = slotId;
	}

	public bool isProfileInUse()
	{
		return profileInUse;
	}

	public void setProfileInUse(bool inUse)
	{
		profileInUse = inUse;
	}

	public static WbGamerProfile getCurrentProfile()
	{
		return currentProfile;
	}
	
	public string serializeProfileToString()
	{
		WbMessageConsole.printMessage("Serialisiere Profil: " + playerName, WbMessageType.Info);
		
		WbXmlStructure rootNode = new WbXmlStructure("profile");
		
		WbXmlStructure playerNameNode = new WbXmlStructure("name", playerName);
		rootNode.addChildren(playerNameNode);
		
		// Space-separated so that deserializeProfileFromString can split on ' '.
		WbXmlStructure birthdayNode = new WbXmlStructure("birth_date", birthDate.x + " " + birthDate.y + " " + birthDate.z);
		rootNode.addChildren(birthdayNode);
		
		WbXmlStructure clinicNameNode = new WbXmlStructure("clinic_name", clinicName);
		rootNode.addChildren(clinicNameNode);
		
		WbXmlStructure slotIdNode = new WbXmlStructure("slot_id", "" + slotId);
		rootNode.addChildren(slotIdNode);
		
		WbXmlStructure highestMissionNrNode = new WbXmlStructure("highest_mission_nr", "" + highestMissionNr);
		rootNode.addChildren(highestMissionNrNode);
		
		string highscores = "";
		// Example: [5, 0, 12] becomes "5 0 12 "; the trailing space is dropped on reading by
		// RemoveEmptyEntries.
		for( int i = 0; i < mgHighsores.Length; i++)
		{
			highscores += "" + mgHighsores[i] + " ";
		}
		
		WbXmlStructure highscoreNode = new WbXmlStructure("highscore_points", highscores);
		rootNode.addChildren(highscoreNode);
		
		WbXmlStructure profileInUseNode = new WbXmlStructure("profile_in_use", "" + profileInUse);
		rootNode.addChildren(profileInUseNode);
		
		return WbXmlStructure.getXmlString(rootNode, "1.0", "UTF-8");
	}
	
	public WbGamerProfile()
	{
		mgHighsores = new int[System.Enum.GetValues(typeof(WbMgType)).Length];
	}
	
	// Gegenstueck zu serializeProfileToString; was im String fehlt, bleibt leer bzw. 0
	public void deserializeProfileFromString(string profileString)
	{
		playerName = "";
		birthDate = Vector3.zero;
		clinicName = "";
		highestMissionNr = 0;
		profileInUse = false;
		// A new array of the same length zeroes every score. slotId is not reset, so it keeps its
		// previous value when the element is absent.
		mgHighsores = new int[mgHighsores.Length];
		
		// A null or empty string leaves the reset values in place.
		if ( profileString == null || profileString == "" )
		{
			return;
		}
		
		WbSimpleXmlParser parser = new WbSimpleXmlParser(profileString, true);
		foreach ( WbXmlElement element in parser.getXmlElements() )
		{
			// Only Data elements carry values to read.
			if ( element.type != WbXmlElementType.Data )
			{
				continue;
			}
			
			switch ( element.elementName )
			{
				case "name":
					playerName = element.data;
				break;
				
				case "birth_date":
					string[] date = element.data.Split(' ');
					// Expects three space-separated numbers; fewer parts make the indexing throw.
					birthDate = new Vector3(System.Convert.ToSingle(date[0]), System.Convert.ToSingle(date[1]), System.Convert.ToSingle(date[2]));
				break;
				
				case "clinic_name":
					clinicName = element.data;
				break;
				
				case "slot_id":
					slotId = System.Convert.ToInt32(element.data);
				break;
				
				case "highest_mission_nr":
					highestMissionNr = System.Convert.ToInt32(element.data);
				break;
				
				case "highscore_points":
					string[] points = element.data.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
					// Bounded by both lengths: three stored scores fill the first three slots of a
					// five-slot array, and the rest stay 0.
					for ( int i = 0; i < points.Length && i < mgHighsores.Length; i++ )
					{
						mgHighsores[i] = System.Convert.ToInt32(points[i]);
					}
				break;
				
				case "profile_in_use":
					profileInUse = System.Convert.ToBoolean(element.data);
				break;
			}
		}
	}
}
