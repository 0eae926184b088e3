using System.Collections.Generic;
using System;
using UnityEngine;

/**
 * Klasse für den Provider aller Texte
 */

public class WbTextProvider : WbBaseBehaviour
{
	
	/// <summary>
	/// Both arrays are indexed by (int)WbLanguage, so each needs an entry for every language value
	/// in use.
	/// </summary>
	public TextAsset[] xmlTextData = new TextAsset[6];
	public TextAsset[] xmlErrorTextData = new TextAsset[6];
	
	//die aktuell verwendete Textsprache
	private static WbLanguage language;
	//das Objekt auf die aktuelle WbTextProvider Instanz
	private static WbTextProvider instance;
	//Ein Dictionary (HashTable), in dem der Text, der zur ID gehört, gespeichert ist
	private static Dictionary<string, string> textDic = new Dictionary<string, string> ();
	
	
	/**
	 * Gibt den Text zur angegebenen Id zurück
	 *
	 * @param	textId	Die Id des Textes, der ausgegeben werden soll
	 * @return			Der Text, der zur Id passt
	 */
	public static string getText (string textId)
	{
		string returnString;
		try {
			// Placeholders are filled on every call, so name, birthday and clinic always reflect
			// the current profile. Stored texts write a line break as the two characters backslash
			// and n; for example, "A\nB" in the file becomes two lines. Only a missing id is
			// caught; other exceptions propagate.
			returnString = textDic [textId];
			returnString = returnString.Replace("\\n", "\n");
			returnString = returnString.Replace("\\u00A0", "\u00A0");
			returnString = returnString.Replace("_vet_name_", WbGamerProfile.getCurrentProfile().getPlayerName());
			returnString = returnString.Replace("_birthday_", WbGamerProfile.getCurrentProfile().getBirthDateString());
			returnString = returnString.Replace("_clinic_name_", WbGamerProfile.getCurrentProfile().getClinicName());
			
			return returnString;
		} catch (KeyNotFoundException) {
			WbMessageConsole.printMessage ("Der Text zu der ID " + textId + " konnte nicht gefunden werden!", WbMessageType.Error);
			// A missing id is logged and the id itself is returned, so the gap shows on screen
			// instead of throwing.
			return textId;
		}
	}
	
	/**
	 * Die Methode wird vom WbStartLoader aufgerufen, sobald die Engine-internen
	 * Elemente initialisiert wurden
	 */
	public void Start ()
	{
		DontDestroyOnLoad (this);
		
		// instance must be set here before the static initTextProvider can run.
		instance = this;
		// Loads only the error texts. The main texts are added later by the static
		// initTextProvider into the same dictionary.
		this.initTextProvider (true);
		WbGameManager.getInstance ().textProviderWasLoaded ();
	}

	/**
	 * Die Methode wird vom WbStartLoader aufgerufen, sobald die Anwendung
	 * in den Startbildschirm wechselt
	 */
	public static void initTextProvider ()
	{
		instance.initTextProvider (false);
		WbStartupSequence.getInstance ().nextScreen ();
		WbStartLoader.getInstance().registerTextProvider(instance);
	}
	
	/**
	 * Initialisiert die TextProvider Klasse
	 */
	private void initTextProvider (bool initErrorMessages)
	{
		// German is used in the editor and for any console language not listed below.
		language = WbLanguage.German;

		if (!Application.isEditor) {
			switch (WiiConsoleSettings.language) {
				case WiiConsoleSettings.Language.English:
					language = WbLanguage.English;
					break;
				case WiiConsoleSettings.Language.Dutch:
					language = WbLanguage.Dutch;
					break;
				case WiiConsoleSettings.Language.French:
					language = WbLanguage.French;
					break;
				case WiiConsoleSettings.Language.German:
					language = WbLanguage.German;
					break;
				case WiiConsoleSettings.Language.Italian:
					language = WbLanguage.Italian;
					break;
				case WiiConsoleSettings.Language.Spanish:
					language = WbLanguage.Spanish;
					break;
			}
		}

		WbMessageConsole.printMessage ("Initalisiere TextProvider mit Sprache: " + WiiConsoleSettings.language,
			WbMessageType.Info);

		WbSimpleXmlParser parser;

		if (initErrorMessages) {
			parser = new WbSimpleXmlParser (xmlErrorTextData [(int)language].text, true);
		} else {
			parser = new WbSimpleXmlParser (xmlTextData [(int)language].text, true);
		}
		// Each text is stored under the most recent id element. Texts with empty data are skipped.
		// textDic is never cleared, so an id repeated within or across both files makes Add throw.
		string id = "";
		foreach (WbXmlElement objElement in parser.getXmlElements()) {
			if (objElement.type == WbXmlElementType.Data && objElement.elementName == "id") {
				id = objElement.data;
			}
		
			if (objElement.type == WbXmlElementType.Data && objElement.elementName == "text" && objElement.data != "") {
				textDic.Add (id, objElement.data);
			}
		}
	}
	
	/**
	 * Gibt die aktuell gestetzte Sprache zurück
	 *
	 * @return aktuelle Sprache
	 */
	public static WbLanguage getLanguage ()
	{
		return language;
	}
}
