using UnityEngine;

/**
 * @brief Strecken der Parallelkamera auf 16:9
 *
 * Die Parallelkamera hat (z.B. mit 1280*800) ein 16:10 Seitenverhältnis.
 * Damit das Hintergrundbild mit einer 16:9-Auflösung einen 
 * guten Darstellungszustand in der Parallelkamera aufweist, wird das Seitenverhältnis der Kamera
 * um den Streckfaktor der GUI angepasst.
*/
public class WbCamOrtho :WbBaseBehaviour 
	{
	public void Awake() 
	{
	// Runs once in Awake and needs WbGuiManager to exist. With a stretch factor of 1.2, an aspect
	// of 1.6 becomes 1.333.
	camera.aspect /= WbGuiManager.getInstance().aspectRatioStretchFactor;
	}
}
