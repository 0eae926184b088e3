using UnityEngine;

/**
 * @brief Diese Kameralogik stellt den Sichtpunkt während des Ladens ein.
 *
 * Während des Ladens wird die Kamera auf eine feste Position und Rotation gesetzt.
 * Danach wird der vorherige Sichtpunkt wieder hergestellt.
 */
public class WbCamLoadingLogic : WbCamLogic {
	
	private Vector3 tempPosition;
	private Vector3 tempRotation;
	private Vector3 loadingPosition;
	private Vector3 loadingRotation;
	
	/**
	 * Der aktuelle Kamerastandort und Blickwinkel wird für den späteren zurücksetzen gesichert.
	 */
	public void initCam(Transform camTransform){
		// The viewpoint is saved so that cleanCam can restore it. cleanCam without a prior initCam
		// restores zero vectors.
		tempPosition = camTransform.position;
		tempRotation = camTransform.eulerAngles;
	}

	/**
	 * Die Position und die Rotation der Kamera werden hart gesetzt.
	 */
	public void updateCam(Transform camTransform){
		// This is set every frame, so any other movement during loading is overridden.
		camTransform.position = loadingPosition;
		camTransform.eulerAngles = loadingRotation;
	}
	
	/**
	 * Die gespeicherte Kameraposition und der Blickwinkel werden wieder hergestellt.
	 */
	public void cleanCam(Transform camTransform){
		camTransform.position = tempPosition;
		camTransform.eulerAngles = tempRotation;
	}
}
