using UnityEngine;

/// <summary>
/// An item on the field of the minigame PlayFoal02: gives its points once when the foal walks into it.
/// </summary>
public class WbMgPlayFoalPointObject : WbBaseBehaviour
{
	private int objNr;
	private int points;
	private int space;
	private WbMgPlayFoal02 parentObject;
	private bool collected = false;

	public void initializePointObject(int objNr, int points, int space, WbMgPlayFoal02 parent)
	{
		this.objNr = objNr;
		this.points = points;
		this.space = space;
		parentObject = parent;
		collected = false;
	}

	public void OnTriggerEnter(Collider other)
	{
		if(!collected) {
			collected = true;
			parentObject.onTriggerObject(objNr, points, space);
		}
	}
}
