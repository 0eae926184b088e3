/*
 * Holds one purchasable catalog entry: fixed data read from the content file plus a mutable
 * availability state. getAvailability derives what the shop sees. Bought and Blocked are returned
 * as stored. Otherwise the player's money is compared with the price, and then the dependency must
 * already be bought. contentBought also marks the dependency chain as bought and removes the
 * object named in replaceObject.
 */
using UnityEngine;
using System;

public class WbContentData {
	public readonly String name;
	public readonly bool load3DModell;
	public readonly int price;
	public readonly String dependsFromObject;
	public readonly String replaceObject;
	public readonly WbContentType type;
	
	WbContentAvailability currentAvailability = WbContentAvailability.Available;


	public WbContentData (String name, bool load3DModell, int price, String dependsFromObject, String replaceObject, WbContentType type) {
		this.name = name;
		this.load3DModell = load3DModell;
		this.price = price;
		this.dependsFromObject = dependsFromObject;
		this.replaceObject = replaceObject;
		this.type = type;
	}
	
	public void contentBought () {
		//if the sold Object is a installable object, all Objects which depend from this 
		//will be available
		if(this.dependsFromObject != null && this.dependsFromObject != "" && WbContentProvider.getContentData (this.dependsFromObject) != null) {
			WbContentProvider.getContentData(this.dependsFromObject).contentBought();
		}
		// if the object should replace a gameobject, remove the old object
		if(this.replaceObject != null && this.replaceObject != "") {
			String delObj = this.replaceObject;
			WbGameObject gObj = WbGameObjectManager.getGameObject (delObj);
			if(gObj != null) {
				WbGameObjectManager.deleteGameObject (gObj);
			}
		}
		currentAvailability = WbContentAvailability.Bought;
	}
	
	public void blockContent () 
	{
		this.currentAvailability = WbContentAvailability.Blocked;
	}
	
	public void contentAvailbale () 
	{
		this.currentAvailability = WbContentAvailability.Available;
	}
	
	public WbContentAvailability getAvailability () 
	{
		if(this.currentAvailability == WbContentAvailability.Bought || this.currentAvailability == WbContentAvailability.Blocked)
			return this.currentAvailability;
		
		// Money is checked before the dependency. An item costing 500 with 300 in hand reports
		// NoMoney even if its dependency is missing.
		if(WbVet.getInstance ().getMoney () < this.price)
			return WbContentAvailability.NoMoney;
		
		if(this.dependsFromObject != null && this.dependsFromObject != "" && WbContentProvider.getContentData (this.dependsFromObject).getAvailability () != WbContentAvailability.Bought) {
			return WbContentAvailability.NotAvailable;		
		}
		
		return WbContentAvailability.Available;		
	} 
}
