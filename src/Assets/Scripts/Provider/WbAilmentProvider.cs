/*
 * Loads each pet type's ailment table and an ailment-to-instrument table from XML text assets,
 * then answers lookups through static methods. Start fills six WbAilment slots, indexed by casting
 * WbPetType to int, and then the instrument dictionary. Only after that does it advance the
 * startup sequence and register with the start loader. All parsing streams element by element. A
 * value tag is stored under the ailment or instrument most recently named by an earlier tag, which
 * is held in tmpKrankID and tmpInstrument, so element order in the XML matters. The static getters
 * only work once Start has created both tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/** Datenkapsel von textDescriptionFile.xml. */
public class WbAilmentProvider : WbBaseBehaviour {
	
	/** InstrumentData File. */
	public TextAsset instrumentData;
	
	/// <summary>
	/// Six slots indexed by (int)WbPetType. Slot i is filled from xmlAilmentData[i], so the asset
	/// order must match the enum values.
	/// </summary>
	private static WbAilment[] krankheit;
	
	private static Dictionary<string, WbInstrumentData> instrument;
	
	/// <summary>
	/// Last "ailmentID" read by any of the parsers here. Following value tags are stored under it.
	/// </summary>
	private string tmpKrankID;
	
	/// <summary>
	/// Last "instrumentID" or "instrument" read. Instrument-level values are stored under it.
	/// </summary>
	private string tmpInstrument;
	
	/// <summary>
	/// Resource path built anew on each addPetAilment call.
	/// </summary>
	private string fileLoad = "";
	
	/** AilmentProvider. */
	public static WbAilmentProvider currentProvider;
	/** AilmentDescription XML file. */
	public TextAsset[] xmlAilmentData = new TextAsset[6];

	/** Init the Ailment Description File. */
	public void Start() {
		DontDestroyOnLoad(this);
		WbAilmentProvider.currentProvider = this;
		// The size is fixed at six, the same as xmlAilmentData, because initPetAilments reads
		// xmlAilmentData[i] for each slot.
		WbAilmentProvider.krankheit = new WbAilment[6];
		
		//init alle Krankheiten
		for (int i = 0; i < WbAilmentProvider.krankheit.Length; i++) {
			WbAilmentProvider.krankheit[i] = new WbAilment();
			initPetAilments(i);
		}
		
		//Init Instruments
		initInstruments();
		// Reached only after both tables are filled, so later screens can query them.
		WbStartupSequence.getInstance().nextScreen();
		WbStartLoader.getInstance().registerAilmentsProvider(this);
	}
	
	private void initPetAilments(int i) {
		// Each "clinicDays" is paired with the preceding "ailmentID". For example, "Frac" followed
		// by "3" calls addNewAilment("Frac", 3). Non-numeric days make Convert.ToInt32 throw a
		// FormatException.
		WbSimpleXmlParser xmlParser = new WbSimpleXmlParser(xmlAilmentData[i].text, true);
		foreach (WbXmlElement xmlElement in xmlParser.getXmlElements()) {
			if (xmlElement.type == WbXmlElementType.Data) {
				switch (xmlElement.elementName) {
				case "ailmentID":
					tmpKrankID = xmlElement.data;
					break;
				case "clinicDays":
					WbAilmentProvider.krankheit[i].addNewAilment(tmpKrankID, Convert.ToInt32(xmlElement.data));
					break;
				}
			}
		}
	}
	
	private void initInstruments() {
		WbAilmentProvider.instrument = new Dictionary<string, WbInstrumentData>();
		WbSimpleXmlParser xmlParser = new WbSimpleXmlParser(instrumentData.text, true);
		foreach (WbXmlElement xmlElement in xmlParser.getXmlElements()) {
			if (xmlElement.type == WbXmlElementType.Data) {
				switch (xmlElement.elementName) {
				case "ailmentID":
					// Dictionary.Add throws ArgumentException if the same ailmentID appears twice
					// in the instrument file.
					WbAilmentProvider.instrument.Add(xmlElement.data, new WbInstrumentData());
					tmpKrankID = xmlElement.data;
					break;
				case "instrumentID":
					tmpInstrument = xmlElement.data;
					break;
				case "stateValue":
					// Stores the value under the ailment and instrument named by the most recent
					// ailmentID and instrumentID tags.
					WbAilmentProvider.instrument[tmpKrankID].addContent(tmpInstrument, xmlElement.data);
					break;
				}
			}
		}
		// After this the asset text can no longer be read, so initInstruments cannot be run a
		// second time.
		instrumentData = null; //free ram ;-)
	}
	
	/**
	 * fueht eine neue Krankheit auf einem gewuenschten Tier hinzu.
	 * @param petType = Das Tier auf dem die Krankheit gesetzt werden soll. 
	 * @param ailmentId = Der Name der Krankheit
	 */
	public String addPetAilment(WbPetType petType, String ailmentId) {
		// Builds "ailments/<folder>/<folder>_" + ailmentId. For example, Cat and "Frac" give
		// "ailments/cat/cat_Frac". Horse maps to the "pony" folder.
		WbMessageConsole.printMessage ("Fuege im AilmentProvider folgende Krankheit hinzu --> "+ailmentId,WbMessageType.Info);
		fileLoad = "ailments/";
		switch(petType) {
			case WbPetType.Rabbit:
				fileLoad = fileLoad + "bunny/bunny_";
				break;
			case WbPetType.Cat:
				fileLoad = fileLoad + "cat/cat_";
				break;
			case WbPetType.Dog:
				fileLoad = fileLoad + "dog/dog_";
				break;
			case WbPetType.Pig:
				fileLoad = fileLoad + "pig/pig_";
				break;
			case WbPetType.Foal:
				fileLoad = fileLoad + "foal/foal_";
				break;
			case WbPetType.Horse:
				fileLoad = fileLoad + "pony/pony_";
				break;
		}
		fileLoad = fileLoad + ailmentId;				
		WbMessageConsole.printMessage("Folgende Datei wird als naechstes geladen --> "+fileLoad,WbMessageType.Info);
		
		TextAsset textFile = (TextAsset)Resources.Load(fileLoad);
		WbSimpleXmlParser xmlParser;
		// Resources.Load returns null when no asset exists at that path. In that case a fixed
		// replacement is loaded: "frac" for rabbit, cat, dog and pig, and "hoofabs" for foal and
		// horse.
		if(textFile != null) {
			xmlParser = new WbSimpleXmlParser(textFile.text, true);
		} else {
			switch(petType) {
				case WbPetType.Rabbit:
					fileLoad = "ailments/bunny/bunny_frac";
					// ailmentId is overwritten so that the returned ID names the ailment that was
					// actually loaded.
					ailmentId = "Frac";
					break;
				case WbPetType.Cat:
					fileLoad = "ailments/cat/cat_frac";
					ailmentId = "Frac";
					break;
				case WbPetType.Dog:
					fileLoad = "ailments/dog/dog_frac";
					ailmentId = "Frac";
					break;
				case WbPetType.Pig:
					fileLoad = "ailments/pig/pig_frac";
					ailmentId = "Frac";
					break;
				case WbPetType.Foal:
					fileLoad = "ailments/foal/foal_hoofabs";
					ailmentId = "HoofAbs";
					break;
				case WbPetType.Horse:
					fileLoad = "ailments/pony/pony_hoofabs";
					ailmentId = "HoofAbs";
					break;
			}
			WbMessageConsole.printMessage("Folgende Krankheit wird als ersatz geladen --> "+fileLoad,WbMessageType.Warning);
			textFile = (TextAsset)Resources.Load(fileLoad);
			xmlParser = new WbSimpleXmlParser(textFile.text, true);
		}
		foreach (WbXmlElement xmlElement in xmlParser.getXmlElements()) {
			if (xmlElement.type == WbXmlElementType.Data) {
				// Every data element goes to xp_OnElementData, which writes into
				// krankheit[(int)petType].
				xp_OnElementData(petType,xmlElement.elementName,xmlElement.data);
			}
		}
		
		xmlParser = null;
		// The caller gets either the requested ID or the replacement ID.
		return ailmentId;
	}
	
	/**
	 * Entfernt die Krankheit.
	 */
	public void removePetAilment(WbPetType petType, String ailmentId) {
		WbAilmentProvider.krankheit[(int)petType].removeAilment (ailmentId);
	}
	
	/// <summary>
	/// "ailmentID" registers the ailment and makes it the current target. "instrument" adds an
	/// instrument to it and makes that instrument current. The three instrument-level tags are
	/// stored under both current targets. Unknown tags only produce a warning.
	/// </summary>
	public void xp_OnElementData(WbPetType petType, String name, String CData) {
		switch (name) {
			case "ailmentID":
				WbAilmentProvider.krankheit[(int)petType].addAilment(CData);
				tmpKrankID = CData;
				break;
			case "clinicDays":
			case "careDays":
			case "price":
			case "diagnosisTextID":
				WbAilmentProvider.krankheit[(int)petType].setContent(tmpKrankID,name,CData);
				break;
			case "instrument":
				WbAilmentProvider.krankheit[(int)petType].addInstrument(tmpKrankID,CData);
				tmpInstrument = CData;
				break;
			case "diagAilmentID":
			case "resultTagID":
			case "stateValue":
				WbAilmentProvider.krankheit[(int)petType].setInstrumentsContent(tmpKrankID,tmpInstrument,name,CData);
				break;				
			default:
				WbMessageConsole.printMessage("Es wurde ein unbekanntes Tag in der Textbeschreibungsdatei gefunden: "+name,WbMessageType.Warning);
				break;
		}
	}
	
	/// <summary>
	/// The three-argument lookups read values of the ailment itself. The four-argument overloads
	/// read values stored under one instrument of that ailment.
	/// </summary>
	public static int getIntContent(WbPetType animal, string ailmentID, string valueID) {
		return WbAilmentProvider.krankheit[(int)animal].getIntContent(ailmentID,valueID);
	}

	public static String getStringContent(WbPetType animal, string ailmentID, string textID) {
		return WbAilmentProvider.krankheit[(int)animal].getStringContent(ailmentID,textID);
	}

	public static int getIntContent(WbPetType animal, string ailmentID, string InstrumentID, string valueID) {
		return WbAilmentProvider.krankheit[(int)animal].getIntContent(ailmentID,InstrumentID,valueID);
	}

	public static String getStringContent(WbPetType animal, String ailmentID, string InstrumentID, string textID) {
		return WbAilmentProvider.krankheit[(int)animal].getStringContent(ailmentID,InstrumentID,textID);	
	}
	
	/// <summary>
	/// Returns count IDs with reservedAilmentId at one random index in 0..count-1. Unity's integer
	/// Random.Range excludes the upper bound. The other slots are drawn at random until accepted.
	/// For count 0 the loop never runs and an empty array is returned.
	/// </summary>
	public static string[] getRandomAilment(WbPetType animal, int count, string reservedAilmentId) {
		string[] diagnosis = new string[count];
		int i = 0;
		String tempLoad = "";
		int reservedId = UnityEngine.Random.Range(0, count);
		//so viele verschiedene andere Krankheiten gibt es hoechstens; danach duerfen sie sich wiederholen
		int others = WbAilmentProvider.krankheit[(int)animal].getAilmentCount() - 1;
		int decoys = 0;
		
		while (i != count) {
			if (i == reservedId) {
				diagnosis[i] = reservedAilmentId;
				++i;
			} else {
				tempLoad = WbAilmentProvider.krankheit[(int)animal].getRandomAilmentID(true, true);
				// A candidate is rejected if it equals the reserved ID, unless the pet has no
				// other ailments. It is also rejected if it is already in the array, until decoys
				// >= others. For example, with three ailments, others is 2. After one decoy A, a
				// second draw of A is rejected and B is accepted.
				if ((tempLoad != reservedAilmentId || others < 1) && (Array.IndexOf(diagnosis, tempLoad) < 0 || decoys >= others)) {
					diagnosis[i] = tempLoad;
					++i;
					++decoys;
				}
			}
		}
		return diagnosis;
	}
	
	/* true and false will bring all ailments */
	/* true and true bring all job-ailments */
	/* false and false warning and true and false(default) bring all outpatial-ailments */
	public static string getRandomAilment(WbPetType animal, bool stationary, bool ambulant) {
		// Asking for neither kind is treated as asking for ambulant only.
		if(!stationary && !ambulant) {
			WbMessageConsole.printMessage("Ungueltige Krankheitstyp abgefragt -> Ambulant und Stationaer = False",WbMessageType.Warning);
			ambulant = true;
		}
		return WbAilmentProvider.krankheit[(int)animal].getRandomAilmentID(stationary,ambulant);
	}
	
	
	/// <summary>
	/// An ailment ID missing from the instrument dictionary is logged as an error and yields 0.
	/// Looking up the instrument within a known ailment is handled by getContent.
	/// </summary>
	public static int getInstrumentHapit(String ailmentID, String InstrumentID)
	{
		int value;
		try {
			value = WbAilmentProvider.instrument[ailmentID].getContent(InstrumentID);
		} catch (KeyNotFoundException) {
			WbMessageConsole.printMessage("Krankheit: "+ailmentID+ " befindet sich nicht in der Instrumenten Abhaengigkeitsliste.", WbMessageType.Error);
			//Error Value
			value = 0;
		}
		return value;
	}
	
	/// <summary>
	/// Rebuilds the same path scheme as addPetAilment from the pet's current ailment ID, but
	/// without a fallback, so that file must exist. It copies "clinicDays" and "price" into the
	/// pet, marks the diagnosis correct, and returns the same object.
	/// </summary>
	public static WbPet setPetAilmentValues(WbPet animal) {
		string fileLoad = "ailments/";
		switch(animal.pet) {
			case WbPetType.Rabbit:
				fileLoad = fileLoad + "bunny/bunny_";
				break;
			case WbPetType.Cat:
				fileLoad = fileLoad + "cat/cat_";
				break;
			case WbPetType.Dog:
				fileLoad = fileLoad + "dog/dog_";
				break;
			case WbPetType.Pig:
				fileLoad = fileLoad + "pig/pig_";
				break;
			case WbPetType.Foal:
				fileLoad = fileLoad + "foal/foal_";
				break;
			case WbPetType.Horse:
				fileLoad = fileLoad + "pony/pony_";
				break;
		}
		fileLoad = fileLoad + animal.getAilmentId();		

		TextAsset textFile = (TextAsset)Resources.Load(fileLoad);
		WbSimpleXmlParser xmlParser = new WbSimpleXmlParser(textFile.text, true);
		foreach (WbXmlElement xmlElement in xmlParser.getXmlElements()) {
			if (xmlElement.type == WbXmlElementType.Data) {
				if (xmlElement.elementName == "clinicDays") {
						animal.setDaysToStay(Convert.ToInt32 (xmlElement.data));
				}
				if (xmlElement.elementName == "price") {
				    animal.setAilmentCosts(Convert.ToInt32 (xmlElement.data));
				}
			}
		}		
		animal.setCorrectDiag(true);
		xmlParser = null;
		return animal;
	}
}
