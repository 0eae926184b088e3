using UnityEngine;

/**
 * @brief Diese Kameralogik dreht die Kamera im Krankheitsraum um den Patienten.
 *
 * Diese Klasse dreht die Kamera um den Patienten (im Krankheitsraum).
 * Der Abstand zwischen Kamera und Ziel wird von der Diagnoselogik vorgegeben.
 * Die Kamera steht hinter dem (evtl. beweglichen) Diagnoseziel und nimmt es immer ins Visier.
 */
public class WbCamDiagLogic : WbCamLogic 
{ 
	private GameObject camTargetGameObject;
	private float distanceTarget=130f;

	/**
	 * @copydoc WbCamLogic::initCam()
	 */
	public void initCam(Transform camTransform)
	{
		//initialize 
		camTargetGameObject = WbDiagnoseLogic.getTargetCam();
		// The distance is read once here, so a later change by the diagnosis logic only takes
		// effect the next time initCam runs. The default of 130 applies only until then.
		distanceTarget = WbDiagnoseLogic.getDistance();
	}
	
	/**
	 * @copydoc WbCamLogic::updateCam()
	 */
	public void updateCam(Transform camTransform)
	{
		// drop out if there is no camera targetGameObject
		if(camTargetGameObject==null) return;

		// The camera is placed behind the target along its backward axis, with no damping. For
		// example, a target at the origin facing +z with distance 130 puts the camera at
		// (0,0,-130).
		camTransform.position = camTargetGameObject.transform.position + -(camTargetGameObject.transform.forward) * distanceTarget;
		camTransform.LookAt (camTargetGameObject.transform.position);
		
	}
	
	/**
	 * @copydoc WbCamLogic::cleanCam()
	 */
	public void cleanCam(Transform camTransform)
	{
		//no clean need
	}	
}
