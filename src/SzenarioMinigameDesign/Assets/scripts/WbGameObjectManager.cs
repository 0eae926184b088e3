/*
 * Keeps one static registry of WbGameObjects keyed by fullObjectName and a list of the active
 * objects whose state is saved. Objects register themselves inactive; activateGameObject turns one
 * on, runs wbStart and adds it to the persistence list, and deleteGameObject undoes this.
 * saveGameInXmlString writes the state of every listed object into XML. The loadGameFromXmlString
 * coroutine reads that XML back: it activates each object by its fullPrefabPath, collects its
 * Key/Value pairs and hands them to setState. It yields one frame per object so the preloader can
 * show progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class WbGameObjectManager : WbBaseBehaviour {
	
	/// <summary>
	/// Names must be unique. registerGameObject keeps the first object for a name and only logs
	/// later duplicates.
	/// </summary>
	private static Dictionary<string,WbGameObject> gameObjects = new Dictionary<string, WbGameObject>();
	/// <summary>
	/// Only objects listed here are written by saveGameInXmlString.
	/// </summary>
	private static List<WbPersistanceable> persistanceList=new List<WbPersistanceable>();
	/// <summary>
	/// True only while the load coroutine runs. It is read through isInLoadingState.
	/// </summary>
	private static bool isLoading=false;
	
	
	
	public static void  registerGameObject(WbGameObject gameObject) {
		WbMessageConsole.printMessage("Fuege "+gameObject.fullObjectName + " zum GameObjectManager hinzu.",WbMessageType.Info);	
		if(gameObjects.ContainsKey(gameObject.fullObjectName)) {
			WbMessageConsole.printMessage("GameObject "+gameObject.fullObjectName + " ("+gameObject.name+") existiert schon.",WbMessageType.Error);
			return;
		}
		gameObjects.Add(gameObject.fullObjectName, gameObject);
		WbMessageConsole.printMessage(gameObject.fullObjectName + " im GameObjectManager registiert.",WbMessageType.Info);	
	}

	/// <summary>
	/// Returns null for a name that was never registered, and nothing is activated.
	/// </summary>
	public static WbGameObject activateGameObject(string gameObjectName) {
		WbMessageConsole.printMessage("Erstelle GameObject "+gameObjectName, WbMessageType.Info);	
		WbGameObject aktGameObject=null;
		if(gameObjects.ContainsKey(gameObjectName)) {
			aktGameObject=gameObjects[gameObjectName];
			aktGameObject.gameObject.SetActiveRecursively(true);
			aktGameObject.wbStart();
			if(aktGameObject is WbPersistanceable) {
				persistanceList.Add(aktGameObject as WbPersistanceable);
			}
				
		} else
			WbMessageConsole.printMessage("WbGameObject "+gameObjectName+" nicht registriert.", WbMessageType.Error);		
		return aktGameObject;
	}
	
	
	public static void addPersistanceObject(WbPersistanceable persitanceObject) {
		persistanceList.Add(persitanceObject);
	}
	
	public static void removePersistanceObject(WbPersistanceable persitanceObject) {
		if(persistanceList.Contains(persitanceObject))
				persistanceList.Remove(persitanceObject);
	}
	
	/// <summary>
	/// Returns false for null or unregistered objects. If wbDelete returns false, as in the
	/// WbGameObject default or WbPetCounter, the object stays registered but is still deactivated
	/// and taken out of the time system.
	/// </summary>
	public static bool deleteGameObject(WbGameObject gameObject) {
		if(gameObject==null)
			return false;
		
		WbMessageConsole.printMessage("Loesche "+ gameObject.fullObjectName, WbMessageType.Info);
		
		if(!gameObjects.ContainsKey(gameObject.fullObjectName)) {
			WbMessageConsole.printMessage("Objekt "+ gameObject.fullObjectName+" existiert nicht im WbGameObjectManager", WbMessageType.Warning);
			return false;
		}
		
		if(gameObject is WbPersistanceable && persistanceList.Contains(gameObject as WbPersistanceable)) {
				persistanceList.Remove(gameObject as WbPersistanceable);
		}
			
		if(gameObject.wbDelete()) { 
			gameObjects.Remove(gameObject.fullObjectName);
		}
				
		if(gameObject is WbTimeObject) {
			WbTimeSystem.getInstance().removeTimeObject(gameObject as WbTimeObject);
		}
			
		gameObject.gameObject.SetActiveRecursively(false);
		return true;
	}
	
	/// <summary>
	/// Deletes all gameobjects.
	/// </summary>
	public static void deleteAllGameObjects() {	
		WbMessageConsole.printMessage("Loesche alle GameObjects.", WbMessageType.Info);
		// Keys are collected and removed after the loop, because removing from a Dictionary while
		// enumerating it throws InvalidOperationException.
		List<string> deletedObjectKeys=new List<string>();
		foreach(KeyValuePair<string,WbGameObject> entry in gameObjects) {
			if(entry.Value is WbPersistanceable && persistanceList.Contains(entry.Value as WbPersistanceable)) {
					persistanceList.Remove(entry.Value as WbPersistanceable);
			}

			if(entry.Value.wbDelete()) {
				deletedObjectKeys.Add(entry.Key);
			}
			entry.Value.gameObject.SetActiveRecursively(false);
		}
		
		foreach(string objectsToRemove in deletedObjectKeys) {
			gameObjects.Remove(objectsToRemove);
		}
		
		// Cleared completely, so objects whose wbDelete returned false are no longer saved until
		// they are activated again.
		persistanceList.Clear();
		deletedObjectKeys.Clear();
		
		WbTimeSystem.getInstance().removeAllTimeObjects();
		WbPen.clearAllPens();
		WbGuiManager.getInstance().deactivateMcHuepfAll();
		WbPen.deleteFoodStorage();
	}
	
	
	
	///
	/// gets the gameobject
	///
	public static WbGameObject getGameObject(string objectName) {
		// Returns null when no object with that name is registered.
		if(gameObjects.ContainsKey(objectName))
			return (gameObjects[objectName]);
		else return null;		
	}
	
	/// <summary>
	/// loads the game form an xml save game string
	/// </summary>
	public static IEnumerator loadGameFromXmlString(string saveGameXmlString){ 
		WbMessageConsole.printMessage("Lade Spielstand", WbMessageType.Info);	
		// Set before parsing and reset only after the last element, so callers can tell a load is
		// in progress across the frames this coroutine yields.
		isLoading=true;

		printMemoryInfo();
		WbMessageConsole.printMemoryToConsole("Start_to_Load");
		
		/////////Beginne Wiederherstellung der Objekte
		///Schritt 1: Parse XML
		WbSimpleXmlParser loadData = new WbSimpleXmlParser(saveGameXmlString, true);	
		




		//Schritt 2: step by step fuer einzelne GameObjectXml erstellen
		WbGameObject loadedObject=null;
		WbObjectState objectState=null;
		string readKey="";
		int counter=0;
		
		// A float, so the progress division below is not integer division.
		float gameobjectCount=loadData.countElements("GameObject", WbXmlElementType.OpeningTag);
		
		
		
		
		foreach (WbXmlElement readXmlElement in loadData.getXmlElements()) {
			if (readXmlElement.type==WbXmlElementType.Data && readXmlElement.elementName=="fullPrefabPath") {
				// The object is activated, and wbStart runs, as soon as its fullPrefabPath is
				// read, before any of its attributes are applied.
				loadedObject=WbGameObjectManager.activateGameObject(readXmlElement.data);
			}
				
			if (readXmlElement.type==WbXmlElementType.OpeningTag && readXmlElement.elementName=="GameObjectAttributes") { //Starte GameObjektattribute
				// Each attributes block starts a new state. If activation failed the state is
				// null, and that object's values are dropped.
				objectState=(loadedObject!=null) ? new WbObjectState(loadedObject.fullObjectName) : null;
			}
				
			// The cast assumes every loaded object implements WbStateable. For any other type it
			// yields null and the call fails.
			if (loadedObject!=null && readXmlElement.type==WbXmlElementType.ClosingTag && readXmlElement.elementName=="GameObjectAttributes") { //abgeschlossene Objektattribute
				(loadedObject as WbStateable).setState(objectState);
			}

			if (readXmlElement.type==WbXmlElementType.Data && readXmlElement.elementName=="Key") {
				readKey=readXmlElement.data;
			}
					
			// A Value is stored only after a Key, as a string, and the key is then cleared. A
			// Value without a new Key is ignored.
			if (objectState!=null && readKey!="" && readXmlElement.type==WbXmlElementType.Data && readXmlElement.elementName=="Value") {
				objectState.addStringAttribute(readKey, readXmlElement.data);
				readKey="";
			}
		

			if(loadedObject!=null && readXmlElement.type==WbXmlElementType.ClosingTag && readXmlElement.elementName=="GameObject") { //Always add Preload at the End
				printMemoryInfo();
				// With 4 objects, the first closing tag gives (0+1)/4*100 = 25 and the last gives
				// 100.
				float preloadPercentage=((counter+1)/gameobjectCount)*100;
				counter++;
				WbMessageConsole.printMessage(preloadPercentage+"% der neuen Szene geladen.", WbMessageType.Info);
				WbGuiManager.getInstance().getPreloader().setPercentageDone(preloadPercentage);
				// Yields one frame per restored object so the preloader percentage can be drawn.
				yield return 0;
			}
		}
		
		WbGameManager.getInstance().onSceneLoaded(WbGameManager.GAME_SCENE_NAME);
		
		isLoading=false;
	}
	
	/// <summary>
	/// saves every PersistantObject in an XML String
	/// </summary>
	public static string  saveGameInXmlString() {
		
		WbMessageConsole.printMessage("Erzeuge aktuellen Spielstand", WbMessageType.Info);
		WbXmlStructure saveObjects=new WbXmlStructure("WbGameState");
		
		WbXmlStructure descriptionInUse= new WbXmlStructure("description_in_use",true+"");
      	saveObjects.addChildren(descriptionInUse);

		// Builds "00_DAY#<day>, <time>#00_CLOCK". It is then prefixed with a mode tag and the
		// one-based mission number, for example mission index 2 giving
		// "01_MAINMENUE_BUTTON_SZENARIO#3#...", or 0 for a free game.
		string gameDescriptionString="00_DAY#"+WbTimeSystem.getInstance().getDayCounter()+", "+WbTimeSystem.getInstance().getTime()+"#00_CLOCK";
		if(WbCampaign.getInstance()==null || WbCampaign.getInstance().getCurrentMissionNr()==-1) {
			gameDescriptionString="01_MAINMENUE_BUTTON_FREEGAME#0#"+gameDescriptionString;	
		}
		else {
			gameDescriptionString="01_MAINMENUE_BUTTON_SZENARIO#" + (WbCampaign.getInstance().getCurrentMissionNr()+1) + "#"+gameDescriptionString;
		}		
	
		WbXmlStructure gameDescription= new WbXmlStructure("game_description", gameDescriptionString);
      	saveObjects.addChildren(gameDescription);
      	
      	WbXmlStructure savedGameObjects=new WbXmlStructure("GameObjects");
	 	saveObjects.addChildren(savedGameObjects);
	  	
  		// Objects whose getState returns null, such as WbCustomerSceneLoader, are skipped. For the
  		// others, getState runs once for the test and again for the write.
  		foreach(WbPersistanceable persistanceItem in persistanceList) {
			if(persistanceItem.getState()!=null) {
				persistanceItem.getState().addGameObjectToXmlString(savedGameObjects);
			}
  		}
	 	
	 	return WbXmlStructure.getXmlString(saveObjects, "1.0", "UTF-8");
	
	}
	
	public static bool isInLoadingState() {
		return isLoading;		
	}
	
	private static void printMemoryInfo(){
		// The free percentage is (1 - allocated/total)*100 truncated to int. With 24,000,000 of
		// 32,000,000 bytes allocated, this prints 25% free and 24 Mb in use.
		WbMessageConsole.printMessage((int)(( 1.0f - (float)WiiPerf.Memory1Allocated()/(float)WiiPerf.Memory1Total() ) * 100) + "% freier Speicher in Mem1.  Belegt: " + (float)WiiPerf.Memory1Allocated()/1000000f +" Mb",WbMessageType.Info);
		WbMessageConsole.printMessage((int)(( 1.0f - (float)WiiPerf.Memory2Allocated()/(float)WiiPerf.Memory2Total() ) * 100) + "% freier Speicher in Mem2.  Belegt: " + (float)WiiPerf.Memory2Allocated()/1000000f +" Mb",WbMessageType.Info);
	}
}
