/*
 * Game object that keeps no saved data: setState ignores its input, and getState records only the
 * full prefab path.
 */
using UnityEngine;

public class WbEmptyGameObject : WbGameObject,WbPersistanceable,WbStateable {
	
	public WbEmptyGameObject() {
	}
	
	public void setState(WbObjectState stateObject) {
		
	}
	
	public WbObjectState getState () {
		WbObjectState objectState  = new WbObjectState(this.getFullPrefabPath());
		return objectState;
	}
}
