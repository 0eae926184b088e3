/*
 * Spawns one copy of the petObject prefab at start, names it with a running suffix, records this
 * loader's prefab path on it and then deletes the loader; setState forwards saved state to the
 * spawned pet.
 */
using System.Xml.Serialization;
using UnityEngine;

public class WbPetLoader : WbGameObject,WbPersistanceable,WbStateable
{

	public WbPet petObject;
	
	private WbPet currentPet;
	
	private int petCounter = 1;
	
	public WbPetLoader(){}
	
	// Use this for initialization
	public override void wbStart () 
	{
		GameObject pObject = (GameObject)Instantiate(petObject.gameObject);
		currentPet = (WbPet)pObject.GetComponent(typeof(WbPet));
		currentPet.gameObject.name = currentPet.gameObject.name+"_"+(petCounter++);
		currentPet.fullObjectName = currentPet.gameObject.name;
		currentPet.setLoadingName(getFullPrefabPath());
		WbGameObjectManager.deleteGameObject(this);
	}
	public WbPet getCreatedPet ()
	{
		return this.currentPet;
	}

	public void setState (WbObjectState stateObject)
	{
		// Depends on wbStart having run, since currentPet is only set there.
		currentPet.setState(stateObject);
	}
	
	public WbObjectState getState ()
	{
		return null;
	}
}
