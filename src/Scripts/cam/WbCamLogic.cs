using UnityEngine;

/**
 * @brief Schnittstelle fuer die Kameralogiken, die WbCamMain auf die Kamera anwendet.
 */
public interface WbCamLogic
{
	/// Wird aufgerufen, wenn die Logik an der Kamera gesetzt wird.
	void initCam(Transform camTransform);

	/// Wird in jedem Frame aufgerufen, solange die Logik aktiv ist.
	void updateCam(Transform camTransform);

	/// Wird aufgerufen, wenn die Logik durch eine andere ersetzt wird.
	void cleanCam(Transform camTransform);
}
