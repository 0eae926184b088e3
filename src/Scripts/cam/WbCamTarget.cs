using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * @brief Der Sichtwinkel der Spielkamera wird eingestellt.
 *
 * Diese Klasse folgt dem aktuellen Menschen und stellt über die Eingaben
 * am Analogstick Drehung und Zoom der Spielkamera ein.
 * Sie kann außerdem auf ein ausgewähltes Objekt zentriert werden.
 *
 * Zur Vereinfachung wird auf die Instance zurückgegriffen.
 */
public class WbCamTarget : WbGameObject, WbPersistanceable, WbStateable {
	public float rotationSpeed;
	public float zoomSpeed;
	public float nearDistance;
	public float farDistance;
	public float nearAngle;
	public float farAngle;
	public Vector3 heightOffset;
	/// @brief Steigung der Sichtkamera, in Abhängikeit vom Zoomlevel
	private float camSlope;
	/// <summary>
	/// Starts at 0 until zooming, centering or setState sets it.
	/// </summary>
	private float camDistance;
	private bool isCenteredOnSelectedObject;
	
	private static WbCamTarget instance;

	public static WbCamTarget getInstance(){
		if(instance == null){
			throw new WbException("Komponente WbCamTarget existiert noch nicht");
		}
		return instance;
	}
	
	/**
	 * Bei Start des Spiels wird die Komponeten WbCamTarget eingestellt.
	 */
	public void Awake(){
		// The last Awake wins. Until any Awake has run, getInstance throws WbException.
		instance = this;
	}
	
	/**
	 * Beim Start wird eine Winkelsteigung berechnet und die Höhe eingestellt.
	 */
	public override void wbStart() {
		base.wbStart();
		// Degrees of pitch per unit of distance, with pitch = camDistance × camSlope. For example,
		// angles 30/60 and distances 100/400 give 0.1, so distance 250 gives 25°. Equal near and
		// far distances produce an infinite or NaN slope.
		camSlope = (farAngle - nearAngle) / (farDistance - nearDistance);
		transform.position = new Vector3(transform.position.x, heightOffset.y, transform.position.z);
	}
	
	/**
	 * Richtet die Kamera aus und übernimmt den Sichtpunkt als Kameraparameter.
	 */
	public override void gameUpdate() {		
		// get current position of human
		if(!isCenteredOnSelectedObject) {
			// The target follows the current human plus heightOffset each frame unless it is
			// centered on an object.
			transform.position = WbHuman.getCurrentHuman().transform.position + heightOffset;
		}
		// handle user input
		if (WbInputProvider.currentProvider.getCamRotationActiveButton()) {
			Vector2 newRot=WbInputProvider.currentProvider.getControllerAnalogStickPosition();
			// Stick deflection below 0.5 on an axis is ignored.
			if ((newRot.x>=0.5f || newRot.x <= -0.5f)) {
				transform.RotateAround(transform.position, Vector3.up, rotationSpeed * Time.deltaTime * -newRot.x);
			}
			if ((newRot.y>=0.5f || newRot.y <= -0.5f)) {
				// This step is not scaled by Time.deltaTime, so zoom speed depends on frame rate.
				// Pushing up shortens the distance, and the result is kept within near and far.
				camDistance = Mathf.Clamp(camDistance + -newRot.y*zoomSpeed, nearDistance, farDistance);
				// Only pitch follows the distance; yaw and roll are kept.
				transform.eulerAngles = new Vector3(camDistance * camSlope, transform.eulerAngles.y, transform.eulerAngles.z);
			}
		}		
	}
	/**
	 * Liefert den aktuellen Abstand der Kamera zum Kameraziel.
	 */
	public float getDistance(){
		return camDistance;
	}
	
	public void centerOnSelectedObject(Vector3 objectPosition) {
		// For example, farDistance 400 gives 320.
		camDistance = farDistance * 0.8f;
		transform.eulerAngles = new Vector3(camDistance * camSlope, transform.eulerAngles.y, transform.eulerAngles.z);
		transform.position = objectPosition;
		isCenteredOnSelectedObject = true;
	}
	
	public void releaseCenterOnSelectedObject() {
		// The next gameUpdate snaps the target back to the current human.
		isCenteredOnSelectedObject = false;
	}
	
	/**
	 * Synchronizes the CamTarget component with objects from a savegame
	 * 
	 * @param An object state containing "transform.position"
	 *  and "transform.eulerAngles" and "camDistance".
	 */
	public void setState(WbObjectState stateObject) {
		try {
			// Only keys present in the state are applied. Missing ones keep their current value,
			// and unknown ones are ignored. Values set before a KeyNotFoundException stay applied.
			foreach(string attributeName in stateObject.getAttributeKeys()) {
				switch (attributeName) {
					case "POSITION":
						transform.position = stateObject.getVector3Attribute("POSITION");
						break;
					case "ROTATION":
						transform.eulerAngles = stateObject.getVector3Attribute("ROTATION");
						break;
					case "CAM_DISTANCE":
						camDistance = stateObject.getFloatAttribute("CAM_DISTANCE");
						break;
				}
			}
		} catch(KeyNotFoundException) {
			WbMessageConsole.printMessage("Fehler beim setzen des Status von "+name, WbMessageType.Error);
		}
	}
	
	/**
	 * Provides the current status of WbStateable Object (e.g. for saving
	 * the current status).
	 * 
	 * @return An objectstate containing "transform.position",
	 * 	"transform.eulerAngles" and "camDistance". */
	public WbObjectState getState() {
		WbObjectState state = new WbObjectState(getFullPrefabPath());
		// These keys must match the ones setState reads.
		state.addVector3Attribute("POSITION", transform.position);
		state.addVector3Attribute("ROTATION", transform.eulerAngles);
		state.addFloatAttribute("CAM_DISTANCE", camDistance);
		return state;
	}
}
