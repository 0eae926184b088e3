using UnityEngine;

/// \brief Trigger box of one stage of the climbing tree: knows whether the dangling wool is inside.
public class WbMgBox : WbBaseBehaviour
{
	private bool collision = false;

	public void OnTriggerEnter(Collider other)
	{
		collision = true;
	}
	public void OnTriggerExit(Collider other)
	{
		collision = false;
	}

	//flag is true while the wool is inside the box of the stage
	public bool getCollision()
	{
		return collision;
	}

	//new game: the box is empty and the stage (switched off when the cat reached it) is back
	public void reset()
	{
		collision = false;
		gameObject.active = true;
	}
}
