/*
 * Condition for movement checks chosen by CHECK. With Move, it samples the vet's position on each
 * check and adds Time.deltaTime whenever the position changed, holding once more than 5 has
 * accumulated. With Cam, it records the camera target's distance and rotation once, then holds
 * when both the distance has moved by more than 100 and rotation.y by more than 0.5 from those
 * recorded values. The first check only records the starting values and returns false.
 */
using UnityEngine;

public class WbConMove : WbCondition
{

	#region Private Date

	private string valueToCheck = "";

	private Vector3 vetPosition;

	private float zoom;

	private float rotationAngle;

	private bool startPointIsSet;

	private float timeOfMovement;
	#endregion

	#region Public Method

	public WbConMove()
		: base()
	{
	}
	#endregion
	public override bool checkCondition()
	{

	if(valueToCheck == "Move")
	{
		if(!startPointIsSet)
		{
			vetPosition = WbVet.getInstance().gameObject.transform.position;
			startPointIsSet = true;
		}
		else
		{

			if(Vector3.Distance(vetPosition, WbVet.getInstance().gameObject.transform.position) > 0)
			{
				
				// Time.deltaTime is added once per check, so the total counts seconds only if the
				// check runs once per frame.
				timeOfMovement += Time.deltaTime;
			}
			// The sample is refreshed on every check, so movement is measured between checks, not
			// from the first position.
			vetPosition = WbVet.getInstance().gameObject.transform.position;
			if(timeOfMovement > 5)
			{
				return true;
			}
									
		}
		return false;
	}
	else if(valueToCheck == "Cam")
	{
		if(!startPointIsSet)
		{
			zoom = WbCamTarget.getInstance().getDistance();
			// rotation.y is the y component of the quaternion, not an angle in degrees, so the 0.5
			// below compares quaternion components.
			rotationAngle = WbCamTarget.getInstance().transform.rotation.y;
			startPointIsSet = true;
		}
		else
		{

			if(Mathf.Abs(zoom - WbCamTarget.getInstance().getDistance()) > 100)
			{
				if(Mathf.Abs(rotationAngle - WbCamTarget.getInstance().transform.rotation.y) > 0.5f)
				{
					return true;
				}
			}
		}
		return false;
	}
	return false;
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "CHECK":
				valueToCheck = value;
				break;
		}
		
	}
	
	public override string getStateString()
	{
		return " - ";
	}
}
