using UnityEngine;

/// \brief Script for the overlay-object of the feedbag.
public class WbMgOver : WbBaseBehaviour
{
	private WbMgFeedPet parentObject;
	
	/// <summary>
	/// Must be called before any mouse event, since parentObject is otherwise null and the handlers
	/// throw.
	/// </summary>
	public void SetParentObject( WbMgFeedPet parent )
	{
		parentObject = parent;
	}

	public void OnMouseExit()
	{
		parentObject.setCursorOverFeedBag(false);
	}
	public void OnMouseOver()
	{
		parentObject.setCursorOverFeedBag(true);
	}
}
