using UnityEngine;

/// <summary>
/// Tracks pointer hover via Unity mouse events, which need a collider on this object.
/// </summary>
public class WbMgWool : WbBaseBehaviour
{	
	private bool	over		= false;
	
	public void OnMouseEnter()
	{
		over = true;
	}
	public void OnMouseExit()
	{
		over = false;
	}
	
	
	//flag is true while mouse is over the wool render object
    public bool mouseOver()
	{
		return over;
	}
	
}
