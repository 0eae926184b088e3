using UnityEngine;

/// <summary>
/// Lädt die Szene eines Kunden nach und übergibt dem geladenen Kunden den gespeicherten Status.
/// </summary>
public class WbCustomerSceneLoader: WbGameObject, WbPersistanceable, WbStateable {
	
	public static bool loadCustomer=false;
	
	/// <summary>
	/// Holds a saved state until the customer from the loaded scene reports in. It is applied once,
	/// then cleared.
	/// </summary>
	private static WbObjectState objectState;
	private static WbCustomerSceneLoader instance;
	
	private static string staticSceneName;
	public string sceneName="";
	
	public override void wbStart () {
		base.wbStart();
		loadCustomer=true;
		
		WbSceneLoader.loadScene(sceneName);
		
		instance=this;
		staticSceneName=sceneName;
	}
	
	/// <summary>
	/// Called from WbCustomer.wbStart. It applies any pending state, deletes the loader and hands
	/// new customers (GoIn) on to WbActCreateCustomer.
	/// </summary>
	public static void customerLoaded(WbCustomer loadedObject) {	
		if(objectState!=null) {
			loadedObject.setState(objectState);
			objectState=null;
		}
		
		if(instance!=null)
			WbGameObjectManager.deleteGameObject(instance);
		
		loadedObject.setSceneName(staticSceneName);
		
		loadCustomer=false;
		//prüfen, ob beam sofort gerufen, dann ausführen
		if(loadedObject.getCustomerState()==WbCustomerState.GoIn)
			WbActCreateCustomer.customerLoaded(loadedObject);
	}
	
	/// <summary>
	/// Only stores the state. It is applied when the customer finishes loading, and getState
	/// returns null so the loader itself is never saved.
	/// </summary>
	public void setState(WbObjectState stateObject) {
		objectState=stateObject;
	}
	
	public WbObjectState getState() {
		return null;
	}
	

}
