/*
 * Fades a street light's glow, lens-flare and bulb materials in and out by alpha according to the
 * game hour, while turning the flare planes toward the main camera. wbStart caches fully opaque
 * and fully transparent versions of each material colour and runs a collision check around every
 * listed light position. onTimeStep sets lightOn from the hour, and gameUpdate then moves the
 * three colours toward the matching target each frame.
 */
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
		
		// Farben der Materialien ganz an (Alpha 1) und ganz aus (Alpha 0)
		onColor = new Color(lightMaterial.color.r, lightMaterial.color.g, lightMaterial.color.b, 1);
		offColor = new Color(lightMaterial.color.r, lightMaterial.color.g, lightMaterial.color.b, 0);
		onLensFlareColor = new Color(lensFlarePlaneMaterial.color.r, lensFlarePlaneMaterial.color.g, lensFlarePlaneMaterial.color.b, 1);
		offLensFlareColor = new Color(lensFlarePlaneMaterial.color.r, lensFlarePlaneMaterial.color.g, lensFlarePlaneMaterial.color.b, 0);
		onBulbColor = new Color(lightBulb.color.r, lightBulb.color.g, lightBulb.color.b, 1);
		offBulbColor = new Color(lightBulb.color.r, lightBulb.color.g, lightBulb.color.b, 0);
		
		foreach (Vector3 position in streetLightPositions) {
			
			// Checks a 400-unit cube centred on each light; a light at (10,0,10) gives corners
			// (-190,-200,-190) and (210,200,210).
			WbContent.checkCollisionWithVet(position - new Vector3(200, 200, 200), position + new Vector3(200, 200, 200));
		}
		
	}
	
	public override void gameUpdate () {
		
		// Only lightMaterial's alpha decides whether fading continues. Lerp by deltaTime closes
		// that fraction of the remaining gap, so fading slows near the target and stops once alpha
		// passes 0.95 or 0.05.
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
			
			// Runs every commonUpdate, so the flare planes keep facing the camera as it moves.
			lensFlarePlanes[i].LookAt(camTransform);
			
		}
		
	}
	
	public override void onTimeStep(int timeSteps, System.DateTime gameTime) {
		
		// The light is on when the hour is after x or before y. With x=20 and y=6, hours 21 and 3
		// are on, while hours 20 and 12 are off.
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
		
		// Only the prefab path is stored, and setState ignores its input, so no light state is
		// persisted.
		WbObjectState rtc = new WbObjectState(getFullPrefabPath());
		
		// Persistierende Daten
		
		return rtc;
	}
	#endregion
	#endregion
}
