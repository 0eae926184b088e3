/*
 * Combines the ground-plane bounds of all child renderers at startup and passes that footprint,
 * stretched to ±200 in height, to WbContent.checkCollisionWithVet.
 */
using UnityEngine;

public class WbPenCollisionCheck : WbBaseBehaviour {
	
	
	public void Start() {
		float minX=0.0f;
		float minY=0.0f;
		float maxX=0.0f;
		float maxY=0.0f;
		bool firstCorner=false;
		
		foreach(Component comp in GetComponentsInChildren(typeof(Renderer))) {				
			Bounds bb = ((Renderer)comp).bounds;
			// The first renderer seeds the extremes so the zero start values don't widen the box;
			// with no renderers a zero-size box is passed.
			if(!firstCorner) {
				minX = bb.min.x;
				minY = bb.min.z;
				maxX = bb.max.x;
				maxY = bb.max.z;
				firstCorner=true;
			}
			else {
				minX = Mathf.Min(minX,bb.min.x);
				minY = Mathf.Min(minY,bb.min.z);
				maxX = Mathf.Max(maxX,bb.max.x);
				maxY = Mathf.Max(maxY,bb.max.z);
			}
		}
		
		Vector3 boundBoxMin = new Vector3(minX,-200,minY);
		Vector3 boundBoxMax = new Vector3(maxX,200,maxY);
			WbContent.checkCollisionWithVet(boundBoxMin,boundBoxMax);
	}
	
	
}
