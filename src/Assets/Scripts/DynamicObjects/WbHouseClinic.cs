/*
 * Clinic building content that, on start, adds its roof and wall objects to the WbHouse fade once
 * and buys two clinic content entries.
 */
using UnityEngine;

public class WbHouseClinic : WbContent {
	public GameObject[] blendOutHouseObjects;
	public Vector3 boundBoxMin;
	public Vector3 boundBoxMax;
	
	private bool objectsRegisterd = false;
	
	// Use this for initialization
	public void Start () {
		// Cleared so WbContent.wbStart skips its renderer test; wbStart checks the vet against
		// boundBoxMin and boundBoxMax instead.
		this.checkCollision = false;
		base.Start();
		foreach(GameObject obj in blendOutHouseObjects){
			foreach(Material mat in obj.renderer.materials){
				DontDestroyOnLoad(mat);
			}
		}
	}

	public override void wbStart () {
		base.wbStart();
		
		// Guarded so repeat starts add nothing twice; WbHouse.wbStart must have run first, or
		// getInstance throws.
		if(!objectsRegisterd) {
			foreach(GameObject obj in blendOutHouseObjects){
				WbHouse.getInstance().addClinicBlendOutObjects(obj);
			}
			objectsRegisterd = true;
		}
		
		WbContentProvider.buyContent("house_big_clinic/Obj_Bcl_Bcl", false);
		WbContentProvider.buyContent("house_big_clinic/Obj_Bcl_Operatingtable_A", false);
		WbContent.checkCollisionWithVet(this.boundBoxMin, this.boundBoxMax); 
	}
}
