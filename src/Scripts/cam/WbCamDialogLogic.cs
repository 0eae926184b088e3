using UnityEngine;

/**
 * @brief Diese Kameralogik stellt den Sichtpunkt auf die statisch vorgegebene Position ein. 
 */
public class WbCamDialogLogic : WbCamLogic 
{
	/** 
	 * @brief Diese Kameralogik stellt den Sichtpunkt auf die statisch vorgegebene Position ein.
	 * 
	 * Mit dem Konstruktor kann vorgegeben werden, 
	 * an welche Stelle die Kamera (in Weltkoordinaten) und mit welcher Rotation (x,y,z) eingestellt wird.
	 * 
	 * @param camPosition	Die Position wird als Vector3 übergeben.
	 * @param camRotation	Die Rotationsparameter werden als Vector3 übergeben. 
	 */
	public WbCamDialogLogic (Vector3 camPosition,Vector3 camRotation)
	{
		// These values are set only here, so this logic always returns the camera to the same
		// viewpoint.
		this.camPosition = camPosition;
		this.camRotation = camRotation;
	}
	
	/**
	 * @copydoc WbCamLogic::initCam()
	 */
	public void initCam(Transform camTransform){
		// The viewpoint is applied once. updateCam does nothing, so later moves by other code
		// persist.
		camTransform.position = camPosition;
		// World-space Euler angles in degrees.
		camTransform.eulerAngles = camRotation;
	}

	/**
	 * @copydoc WbCamLogic::updateCam()
	 */
	public void updateCam(Transform camTransform){
	}
	
	/**
	 * @copydoc WbCamLogic::cleanCam()
	 */
	public void cleanCam(Transform camTransform){
	}
	
	private Vector3 camPosition;
	private Vector3 camRotation;
}
