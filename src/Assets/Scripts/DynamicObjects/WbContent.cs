/*
 * Placed content that, on start, marks its content entry as bought. Unless a subclass clears
 * checkCollision, it also pushes the vet out of its renderer's footprint through
 * checkCollisionWithVet.
 */
using UnityEngine;

public class WbContent : WbTimeObject, WbPersistanceable, WbStateable { 
	protected bool checkCollision =true;
	public override void wbStart(){
		base.wbStart();
		
		WbContentData wbContentData = WbContentProvider.getContentData(getFullPrefabPath());
        if (wbContentData != null)
        {
			wbContentData.contentBought();
        }
        
		if (checkCollision) {
	        Renderer renderer = (Renderer) this.GetComponentInChildren(typeof(Renderer));
			if (renderer!=null){
				Vector3 boundsMin = renderer.bounds.min;
				checkCollisionWithVet(boundsMin, renderer.bounds.max);
			}
		}
	}
	/// <summary>
	/// Tests only x and z, with the box widened by 20 units on every side; for a box from x 100 to
	/// 200, a vet at x 215 still counts as inside. Does nothing when no vet instance exists.
	/// </summary>
	public static void checkCollisionWithVet(Vector3 boundBoxMin, Vector3 boundBoxMax) {
		if (WbVet.getInstance()!=null) {
			float tollranceFactor = 20F;
			if (WbVet.getInstance().transform.position.x > boundBoxMin.x-tollranceFactor && 
				WbVet.getInstance().transform.position.x < boundBoxMax.x+tollranceFactor && 
				WbVet.getInstance().transform.position.z > boundBoxMin.z-tollranceFactor && 
				WbVet.getInstance().transform.position.z < boundBoxMax.z+tollranceFactor) {
				WbVet.getInstance().transform.position = WbVet.getInstance().respawnPoint;
			}
		}
	}
	public virtual void setState(WbObjectState stateObject){
    
    }

    public virtual WbObjectState getState(){
        return new WbObjectState(this.getFullPrefabPath());
    }
}
