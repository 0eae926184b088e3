/*
 * Sends scene loads either to WbBundleBuffer groups or to Unity's additive level loading, and
 * steps those groups on each update. defineScenes fills the static bufferList with eight groups:
 * one large group built with true and seven built with false. loadScene asks every group whether
 * it contains the name and passes the name to each group that does; a name found in no group is
 * loaded with Application.LoadLevelAdditive. wbUpdate calls updateBundleLoading on every group.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbSceneLoader : WbBaseBehaviour
{
	public WbSceneLoader ()
	{
	}
	
	/// <summary>
	/// Static, so the groups are shared by all instances and outlive scene changes. Until
	/// defineScenes has run, every name falls through to LoadLevelAdditive.
	/// </summary>
	private static List<WbBundleBuffer> bufferList = new List<WbBundleBuffer>();
	
	public void Awake()
    {
        // Keeps this loader across the non-additive level loads done by WbGameManager.
        DontDestroyOnLoad(this);
    }
	
	public static void defineScenes()
	{
		string[] always = {
				// Mg-Szenen
				"Mg_Clean_Cat", "Mg_Clean_Dog", "Mg_Clean_Foal", "Mg_Clean_Horse", "Mg_Clean_Pig", "Mg_Clean_Rabbit", 
				"Mg_Dance_Vet", 
				"Mg_Feed_Cat", "Mg_Feed_Dog", "Mg_Feed_Foal", "Mg_Feed_Horse", "Mg_Feed_Pig", "Mg_Feed_Rabbit", 
				"Mg_Feed_Vet", 
				"Mg_Pet_Cat", "Mg_Pet_Dog", "Mg_Pet_Foal", "Mg_Pet_Horse", "Mg_Pet_Pig", "Mg_Pet_Rabbit", 
				"Mg_Play_Cat_01","Mg_Play_Cat_02", "Mg_Play_Dog_01","Mg_Play_Dog_02", "Mg_Play_Foal_01", 
				"Mg_Play_Foal_02", "Mg_Play_Horse_01", "Mg_Play_Horse_02", "Mg_Play_Pig_01", "Mg_Play_Pig_02", 
				"Mg_Play_Rabbit_01", "Mg_Play_Rabbit_02", 
				"Mg_Spinning_Vet", 
				// Gui-Szenen
				"01_mainmenu", "02_haendlermenu", "03_buchhaltung", "04_baumenu", "05_diary", "08_hud",
				"18_kleidung_allday", "18_kleidung_hair", "18_kleidung_sleep", "18_kleidung_sport", 
				"19_tpsteuerung", "22_szenariobenachrichtigung", "23_dialogsystem", "24_abrechnungsscreen", "25_startupsequence",
				"20_dynamic_preloader",
				// Animationen - Buecher
				"catBook", "dogBook", "foalBook", "horseBook", "instrumentBook", "pigBook", "rabbitBook",
				// Veterinaer-Animationen
				"diagnose", "VetEatLess", "VetEatMid", 
				"VetRelax",
				"VetSleepLong",	"VetSleepMid", "VetSleepShort", "VetSleepVeryLong", "VetSport"};
				
		string[] hotspot 		= {"dog_hotspots", "cat_hotspots", "rabbit_hotspots", "pig_hotspots", "foal_hotspots", "horse_hotspots"};
		string[] npc = {"customer_boy", "customer_female", "customer_girl", "customer_male"};
		
		string[] catPen = {"pen_cat_a", "pen_cat_b", "pen_cat_c"};
		string[] pigPen = {"pen_pig_a", "pen_pig_b", "pen_pig_c"};
		string[] foalPen = {"pen_foal_a", "pen_foal_b", "pen_foal_c"};
		string[] dogPen = {"pen_dog_a", "pen_dog_b", "pen_dog_c"};
		string[] rabbitPen = {"pen_rabbit_a", "pen_rabbit_b", "pen_rabbit_c"};
		
		// The large first group is the only one built with true.
		bufferList.Add(new WbBundleBuffer(always, true));
		bufferList.Add(new WbBundleBuffer(hotspot, false));
		bufferList.Add(new WbBundleBuffer(npc, false));
		bufferList.Add(new WbBundleBuffer(catPen, false));
		bufferList.Add(new WbBundleBuffer(pigPen, false));
		bufferList.Add(new WbBundleBuffer(foalPen, false));
		bufferList.Add(new WbBundleBuffer(dogPen, false));
		bufferList.Add(new WbBundleBuffer(rabbitPen, false));
	}
	
	
	// Methoden ***********************************************************************
	
	public static void loadScene(string sceneName)
	{
		bool isBundleScene = false;
		// There is no break, so a name listed in two groups would be passed to both.
		foreach(WbBundleBuffer buffer in bufferList)
		{
			if (buffer.containsBundle(sceneName))
			{
				buffer.loadBundle(sceneName);
				isBundleScene = true;
			}
		}
		if ( ! isBundleScene)
		{
			WbMessageConsole.printMessage("Lade Szene (keine Bundle Szene): " + sceneName, WbMessageType.Info);
			// Additive loading keeps the objects already in the scene; helper scenes and
			// gameobjects01 reach this branch.
			Application.LoadLevelAdditive(sceneName);
		}
	}
	
	public override void wbUpdate()
	{
		// Steps every group once per update, in the order the groups were added.
		foreach(WbBundleBuffer buff in bufferList)
		{
			buff.updateBundleLoading();
		}
	}
}
