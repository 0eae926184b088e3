using UnityEngine;
using System;

/// <summary>
/// Static per-type counters shared by all instances. The array length of 6 must cover every
/// WbPetType int value.
/// </summary>
public class WbPetCounter: WbGameObject, WbPersistanceable, WbStateable {
	
	//Tabelle, die zählt, wie oft der Spieler ein Tier im Levelverlauf gestreichelt hat.
	private static int[] petCounter = new int[6]; //Zähltabelle
	
	/// <summary>
	/// Returns false so the object stays registered. Only the counters are reset.
	/// </summary>
	public override bool wbDelete() { //Beim Löschen wird der Zähler zurückgesetzt
		for(int i=0; i < petCounter.Length; i++) {petCounter[i]=0;}
		return false;
	}
	
	public static void increaseCounter(WbPetType pet) {
		petCounter[(int)pet] ++;
		
		WbPokale.check(pet); //Prüfung ob Level erfolgreich geschafft wurde
	}
	
	public static int getCounter(WbPetType pet) {
		return petCounter[(int)pet];
	}
	
	/// <summary>
	/// sets the state
	/// </summary>
	public void setState(WbObjectState stateObject) {
	
		try {
			foreach(string readKey in stateObject.getAttributeKeys()) {
					switch(readKey) {
						case "COUNTER":
							// Saved as space-separated ints with a trailing space, e.g. "3 0 1 0 0
							// 2 ". The string must hold at most six entries.
							string[] helper=(stateObject.getStringAttribute("COUNTER")).Trim().Split(' ');
							for(int i=0; i<helper.Length;i++) {
								petCounter[i]=Convert.ToInt32(helper[i]);
							}
							
							break;
					}
			}
		} catch(System.Collections.Generic.KeyNotFoundException) {
			WbMessageConsole.printMessage("WbPetCounter: Fehler beim setzen des Status von "+name, WbMessageType.Error);	
		}
	}
	
	/// <summary>
	/// gets the state
	/// </summary>
	public WbObjectState getState() {
		WbObjectState PetCounterState=new WbObjectState(this.getFullPrefabPath());
		string petCountString="";
		
		for(int i=0; i<petCounter.Length;i++) {
			petCountString=petCountString+petCounter[i]+" ";
		}
		PetCounterState.addStringAttribute("COUNTER", petCountString);
		
		return PetCounterState;
	}
}
