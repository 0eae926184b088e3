using UnityEngine;

public class WbStreetlight : WbContent, WbPersistanceable, WbStateable {
	
	//local variables
	public Vector2 lightOnTime;
	public Material lightMaterial;
	public Material lensFlarePlaneMaterial;
	public Transform[] lensFlarePlanes;
	public Material lightBulb;

	public Vector3[] streetLightPositions;
	
	bool lightOn;
	
	Color onColor, offColor;
	Color onLensFlareColor, offLensFlareColor;
	Color onBulbColor, offBulbColor;
	
	// kamera Position
	Transform camTransform;
	
	public override void wbStart() {
		
		checkCollision = false;
		
		base.wbStart();
		
		camTransform = WbCamMain.getInstance().transform;
		
		foreach (Vector3 position in streetLightPositions) {
			
			WbContent.checkCollisionWithVet(position - new Vector3(200, 200, 200), position + new Vector3(200, 200, 200));
		}
		
	}
	
	public override void gameUpdate () {
		
		if (lightMaterial.color.a < .95f && lightOn) {
			
			lightMaterial.color = Color.Lerp(lightMaterial.color, onColor, Time.deltaTime);
			lensFlarePlaneMaterial.color = Color.Lerp(lensFlarePlaneMaterial.color, onLensFlareColor, Time.deltaTime);
			lightBulb.color = Color.Lerp(lightBulb.color, onBulbColor, Time.deltaTime);
			
		} else if (lightMaterial.color.a > .05f && !lightOn) {
			
			lightMaterial.color = Color.Lerp(lightMaterial.color, offColor, Time.deltaTime);
			lensFlarePlaneMaterial.color = Color.Lerp(lensFlarePlaneMaterial.color, offLensFlareColor, Time.deltaTime);
			lightBulb.color = Color.Lerp(lightBulb.color, offBulbColor, Time.deltaTime);
			
		}
		
	}
	
	public override void commonUpdate () {
		
		// immer zur Kamera Rotieren
		for (int i = 0; i < lensFlarePlanes.Length; i++) {
			
			lensFlarePlanes[i].LookAt(camTransform);
			
		}
		
	}
	
	public override void onTimeStep(int timeSteps, System.DateTime gameTime) {
		
		if (!(lightOnTime.x >= gameTime.Hour) || (lightOnTime.y > gameTime.Hour)) {
			
			lightOn = true;
			
		} else {
			
			lightOn = false;
			
		}
		
	}
	
	#region WbPersistanzeable Member

	#region WbStateable Member
	
	public override void setState(WbObjectState stateObject) {
		
	}

	public override WbObjectState getState() {
		
		WbObjectState rtc = new WbObjectState(getFullPrefabPath());
		
		// Persistierende Daten
		
		return rtc;
	}
	#endregion
	#endregion
}
