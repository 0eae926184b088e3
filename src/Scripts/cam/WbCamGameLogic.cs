using UnityEngine;

/**
 * @brief Diese Kameralogik führt die Kamera im Spielraum dem Kameraziel nach.
 *
 * Die Kamera steht im vom Kameraziel vorgegebenen Abstand hinter dem Ziel
 * und bewegt sich gedämpft dorthin. Ein Kollisionsversatz kann zusätzlich addiert werden.
 * Die Kamera nimmt immer das Kameraziel ins Visier.
 */
public class WbCamGameLogic : WbCamLogic {
	private float dampingValue = 5f;
	/// @brief Speichert das Kameraziel, dem die Kamera folgt.
	private WbCamTarget camTarget;
	private float lastFrameDelta;
	private float secondLastFrameDelta;
	private Vector3 collisionOffset;
	
	/**
	 * @copydoc WbCamLogic::initCam()
	 */
	public void initCam(Transform camTransform){
		// WbCamTarget.getInstance throws until WbCamTarget.Awake has run. In that case this call
		// does nothing and the next call tries again.
		if(camTarget == null){
			try{
				camTarget = WbCamTarget.getInstance();
			}catch(WbException){
				return;
			}	
		}
		// Unlike updateCam, this snaps straight to the end position without damping.
		camTransform.position = camTarget.transform.position + (-camTarget.transform.forward.normalized) * camTarget.getDistance() + collisionOffset;
		camTransform.LookAt(camTarget.transform.position);
	}
	
	/**
	 * @copydoc WbCamLogic::updateCam()
	 */
	public void updateCam(Transform camTransform){
		// The camera only follows the target while the GUI is in GAME_MENU. In any other state it
		// stays where it is.
		if(WbGuiManager.getInstance().getGuiState()!=WbGuiManager.guiStates.GAME_MENU)return;//Sollte CutScenes deaktivieren
		if(camTarget == null){
			try{
				camTarget = WbCamTarget.getInstance();
			}catch(WbException){
				return;
			}	
		}
		//gedämpfte Bewegung über die gemittelte Frame-Zeit
		Vector3 endPosition = camTarget.transform.position + (-camTarget.transform.forward.normalized) * camTarget.getDistance() + collisionOffset;
		// t is damping times the mean of the last three frame times. For example, 5 ×
		// (0.02+0.02+0.02)/3 = 0.1, about 10% of the way per frame. Slerp clamps t to 1 and
		// interpolates the positions as vectors from the world origin.
		camTransform.position = Vector3.Slerp(
			camTransform.position, 
			endPosition, 
			dampingValue * ((lastFrameDelta + secondLastFrameDelta + Time.deltaTime) / 3f));
		camTransform.LookAt(camTarget.transform.position);
		// The history shifts only after use. Its zero start values lower t during the first two
		// frames.
		secondLastFrameDelta = lastFrameDelta;
		lastFrameDelta = Time.deltaTime;
	}
	
	/**
	 * @copydoc WbCamLogic::cleanCam()
	 */
	public void cleanCam(Transform camTransform){
	}	
	
	/**
	 * @brief Setzt den Versatz, der bei Kollisionen zur Kameraposition addiert wird.
	 *
	 * @param newOffset	Der neue Kollisionsversatz
	 */
	public void setCollisionOffset(Vector3 newOffset){
		// The offset takes effect on the next initCam or updateCam.
		collisionOffset=newOffset;
	}
}
