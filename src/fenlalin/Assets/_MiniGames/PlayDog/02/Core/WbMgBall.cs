using UnityEngine;

/// <summary>
/// Forwards pointer hover over the ball to the dog game; SetParentObject must run before the first
/// mouse event.
/// </summary>
public class WbMgBall : WbBaseBehaviour {
    private WbMgPlayDog02	parentObject;
	
	public void OnMouseExit()
	{
		//only set hoverBall falg when ball is in front of player
		parentObject.setCursorOverBall(false);		
	}
	
	public void OnMouseOver()
	{
		//only set hoverBall falg when ball is in front of player
		parentObject.setCursorOverBall(true);		
	}
	
	//call to set the parent object of this class
	public void SetParentObject(WbMgPlayDog02 parent)
	{
		parentObject = parent;
	}
 
 
}
