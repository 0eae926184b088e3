/*
 * On start, marks this object's content entry as bought when the provider knows its prefab path.
 * It then sends the vet back to its respawn point if the vet stands within the first child
 * renderer's footprint.
 */
using UnityEngine;

public class WbClickableContent : WbClickableGameObject, WbPersistanceable, WbStateable { 
	
	public override void wbStart(){
		base.wbStart();
		
		WbContentData wbContentData = WbContentProvider.getContentData(getFullPrefabPath());
        if (wbContentData != null)
        {
			wbContentData.contentBought();
        }
        
        Renderer renderer = (Renderer) this.GetComponentInChildren(typeof(Renderer));
		if (renderer!=null){
			Vector3 boundsMin = renderer.bounds.min;
			WbContent.checkCollisionWithVet(boundsMin, renderer.bounds.max);
		}
	}   
	
	public virtual void setState(WbObjectState stateObject){
    
    }

    public virtual WbObjectState getState(){
        return new WbObjectState(this.getFullPrefabPath());
    }
}
