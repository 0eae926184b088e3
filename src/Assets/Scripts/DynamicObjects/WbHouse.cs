/*
 * Keeps a single house instance that counts the characters inside its trigger. While anyone is
 * inside, it fades the listed roof and wall materials to transparent and adds HouseLayer to the
 * main camera's culling mask. Once the house is empty, it fades them back and removes the layer.
 * WbHouseTrigger feeds charackterEnter and charackterLeave, and commonUpdate reads the counters
 * each frame, picks the transition from showRoof, and steps blendIn or blendOut until alpha
 * settles. Clinic parts join the fade through addClinicBlendOutObjects.
 */
using UnityEngine;

public class WbHouse : WbGameObject, WbPersistanceable, WbStateable {
	public GameObject[] blendOutHouseObjects;

	private GameObject[] taMaterialObjects;
	
	private static WbHouse instance;
		
	private WbCamMain sceneCam;
	private int charackterCounter = 0;
	/// <summary>
	/// A count rather than a flag: each vet enter adds one and each leave subtracts one;
	/// getIsVetInTheHouse treats any positive value as inside.
	/// </summary>
	private int isVetInTheHouse = 0;
	private bool isCustomerInTheHouse = false;
	
		
	/// <summary>
	/// True while the roof is shown or fading in; commonUpdate checks it so each enter or leave
	/// transition starts only once.
	/// </summary>
	private bool showRoof = true;
		
	private bool blendIn = false;
	private bool blendOut = false;
	public float blendFactor = 30f;
	
	private bool isInitalized = false;
	
	public static WbHouse getInstance() {
		if (instance==null) {
			// Thrown until wbStart has run on a house.
			throw new WbException("Komponente WbHouse existiert noch nicht");
		}
		return instance;
	}
	
	public override void wbStart () {
		base.wbStart();
		foreach(GameObject obj in blendOutHouseObjects){
			foreach(Material mat in obj.renderer.materials){
				// renderer.materials gives per-renderer material instances; these are kept across
				// scene loads and are faded directly by commonUpdate.
				DontDestroyOnLoad(mat);
			}
		}
		instance = this;
		
		// Eight objects found by name; their layer follows whether the vet is inside.
		taMaterialObjects = new GameObject[8];
		
		taMaterialObjects[0] = GameObject.Find("avatar_0");
		taMaterialObjects[1] = GameObject.Find("avatar_1");
		taMaterialObjects[2] = GameObject.Find("avatar_7");
		taMaterialObjects[3] = GameObject.Find("avatar_14");
		taMaterialObjects[4] = GameObject.Find("hair_bun");
		taMaterialObjects[5] = GameObject.Find("hair_long");
		taMaterialObjects[6] = GameObject.Find("hair_ponytail");
		taMaterialObjects[7] = GameObject.Find("hair_short");
		sceneCam = WbCamMain.getInstance();
		isInitalized = true;
	}
	
	public override bool wbDelete(){
		// Before wbStart, sceneCam is unset, so nothing is reset.
		if (!isInitalized) {
			return false;
		}
		
		this.charackterCounter =0;
		
		this.showRoof = true;
		this.blendIn = false;
		this.blendOut = false;
		
			
		foreach(GameObject obj in blendOutHouseObjects){
			foreach(Material mat in obj.renderer.materials){
				mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 1);
			}
		}
		
		
		int cullingMask = this.sceneCam.camera.cullingMask;
		// Clears only the HouseLayer bit and leaves the rest of the mask unchanged.
		cullingMask &= ~(1 << LayerMask.NameToLayer("HouseLayer"));
		this.sceneCam.camera.cullingMask = cullingMask;
		
		isVetInTheHouse = 0;
		isCustomerInTheHouse = false;
		
		return false;	
	}
	
	public override void commonUpdate() {
		if (getIsVetInTheHouse()) {
			foreach (GameObject obj in taMaterialObjects) {
				obj.layer = LayerMask.NameToLayer("HouseLayer");
			}
		} else {
			foreach (GameObject obj in taMaterialObjects) {
				obj.layer = LayerMask.NameToLayer("Default");
			}
		}
		if (isCustomerInTheHouse) {
			WbCustomer custy = WbGameLogicManager.getInstance().getCurrentCustomer();
			if (custy!=null) {
				custy.setCustomerToLayer("HouseLayer");
			}
		} else {
			WbCustomer custy = WbGameLogicManager.getInstance().getCurrentCustomer();
			if (custy!=null) {
				custy.setCustomerToLayer("Default");
			}
		}
	
		// Hiding sets the HouseLayer bit at once, before the fade; the fade-in clears it only
		// after it finishes, so the camera renders that layer for the whole transition.
		if (charackterCounter > 0 && this.showRoof){
			this.blendOut = true; 
			this.blendIn = false;
			
			int cullingMask = this.sceneCam.camera.cullingMask;
			cullingMask |= 1 << LayerMask.NameToLayer("HouseLayer");
			this.sceneCam.camera.cullingMask = cullingMask;
			
			this.showRoof = false;
		} else if(charackterCounter <= 0 && this.showRoof == false){
			
			this.blendOut = false; 
			this.blendIn = true; 
			this.showRoof = true;
		} 
		
		
		if(blendIn){
			// Color.Lerp clamps its factor to one; with blendFactor 30 and a 0.02 s frame, each
			// frame closes 60% of the gap. Alpha from 0 then goes 0.6, 0.84, 0.94, 0.97, 0.990,
			// 0.996, and passes 0.99 on the sixth frame. Only the last material's alpha is
			// checked.
			float  alpha = 0;
			foreach(GameObject obj in blendOutHouseObjects){
				foreach(Material mat in obj.renderer.materials){
					mat.color = Color.Lerp(mat.color , new Color(mat.color.r, mat.color.g, mat.color.b, 1), blendFactor*Time.deltaTime);
					alpha = mat.color.a;
				}
			}
	
			
			if(alpha > 0.99f) {
				this.blendIn = false;
				
				foreach(GameObject obj in blendOutHouseObjects){
					foreach(Material mat in obj.renderer.materials){
						mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 1);
					}
				}
				
				int cullingMask = this.sceneCam.camera.cullingMask;
				// XOR clears the bit here because the blend-out branch set it with OR when the
				// roof started hiding.
				cullingMask ^= 1 << LayerMask.NameToLayer("HouseLayer");
				this.sceneCam.camera.cullingMask = cullingMask;
			}
		}
		
		
		if(blendOut){
			float alpha = 1;
			
			foreach(GameObject obj in blendOutHouseObjects){
				foreach(Material mat in obj.renderer.materials){			
					mat.color = Color.Lerp(mat.color , new Color(mat.color.r, mat.color.g, mat.color.b, 0), blendFactor*Time.deltaTime);
					alpha = mat.color.a;
				}
			}
			
			if(alpha < 0.01f) {
				this.blendOut = false;
				foreach(GameObject obj in blendOutHouseObjects){
					foreach(Material mat in obj.renderer.materials){
						mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 0);
					}
				}
			}
		}
	}
		
	public void addClinicBlendOutObjects(GameObject blendObject) {
		// An object added while someone is inside starts transparent, to match the roof that is
		// already hidden.
		if (this.charackterCounter > 0) {
			foreach(Material mat in blendObject.renderer.materials){
				mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, 0);
			}
		}
		
		
		// The array grows by one element, with a full copy, on each call.
		GameObject[] temp = new GameObject[blendOutHouseObjects.Length + 1];
		for (int i = 0; i < blendOutHouseObjects.Length; ++i) {
			temp[i] = blendOutHouseObjects[i];
		}
		temp[blendOutHouseObjects.Length] = blendObject;
		blendOutHouseObjects = temp;
		
	}
		
	public void charackterEnter(string intruderName) {
		if(intruderName == "Obj_Human_Vet"){
			isVetInTheHouse++;
		} else {
			// Any name other than the vet counts as the customer; as a flag, one non-vet leaving
			// clears it even if another is still inside.
			isCustomerInTheHouse = true;
		}
		// Counts every character, vet or not; commonUpdate hides the roof while this is above
		// zero.
		charackterCounter++;
	}

	public void charackterLeave(string intruderName) {
		if(intruderName == "Obj_Human_Vet"){
			isVetInTheHouse--;
		}
		else{
			isCustomerInTheHouse = false;
		}
		charackterCounter--;
	}

    public void setState(WbObjectState stateObject)
    {
    } 

    public WbObjectState getState()
    {
        return new WbObjectState(this.getFullPrefabPath());
    }

	public bool getIsVetInTheHouse() {
		return isVetInTheHouse>0;
	}

	public bool getIsSomeoneInTheHouse() {
		return charackterCounter>0;
	}
	public bool getIsCustomerInTheHouse() {
		return isCustomerInTheHouse;
	}
}
