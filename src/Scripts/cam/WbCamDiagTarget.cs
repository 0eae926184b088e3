using UnityEngine;

/**
 * @brief Diese Kameralogik dreht das Kameraziel im Diagnose- bzw. Krankheitsraum um den Patienten.
 *
 * Diese Klasse dreht das Kameraziel im Diagnose- oder Krankheitsraum um den Patienten.
 * Das Kameraziel dreht sich um seine eigene Position.
 * Solange die Taste zur Kameradrehung gedrückt wird, kann die Kamera nach links/rechts gedreht werden.
 */
public class WbCamDiagTarget : WbBaseBehaviour {
	
	/**
	 * Die Drehgeschwindigkeit des Kameraziels.
	 */
	public float rotationSpeed = 60.0f;

	/**
	 * @copybrief WbBaseBehaviour::wbUpdate()
	 * 
	 * Es wird geprüft, ob der "CamRotationActiveButton" gedrückt ist und der "CamTransformActiveButton" nicht gedrückt ist.
	 * Wenn ja, dann wird die Position des Analogsticks gelesen.
	 * Man beachte, dass nur auf die x-Achse abgestimmt wird,
	 * da die y-Achse sich bei unserer Kamera in diesem Spielstand grundsätzlich nicht ändert.
	 */
	public override void wbUpdate () {
		// The stick only rotates while the rotation button is held and the transform button is
		// not.
		if(WbInputProvider.currentProvider.getCamRotationActiveButton() && !WbInputProvider.currentProvider.getCamTransformActiveButton()){
			Vector2 newRot=WbInputProvider.currentProvider.getControllerAnalogStickPosition();
			// Dead zone: a deflection between -0.5 and 0.5 on x is ignored.
			if ((newRot.x>=0.5f || newRot.x <= -0.5f))			
			transform.RotateAround (transform.position, Vector3.up,	rotationSpeed * Time.deltaTime * -newRot.x);
		}
	}
}
