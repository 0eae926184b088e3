using UnityEngine;

/**
 * @brief Dies ist eine dummy-Klasse und kann bei weiterführenden Minispielen implementiert werden. 
 */
public class WbCamMgLogic : WbCamLogic {

	/**
	 * Erzeugt die Kameralogik.
	 */
	public WbCamMgLogic () {}
	
	/**
	 * @copydoc WbCamLogic::initCam()
	 */
	public void initCam(Transform camTransform){}
	
	/**
	 * @copydoc WbCamLogic::updateCam()
	 */
	public void updateCam(Transform camTransform){
	}
	
	/**
	 * @copydoc WbCamLogic::cleanCam()
	 */
	public void cleanCam(Transform camTransform){}
}
