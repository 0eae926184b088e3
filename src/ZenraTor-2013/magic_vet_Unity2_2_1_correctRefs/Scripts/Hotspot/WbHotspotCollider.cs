/*
 * Tracks mouse hover over the object's BoxCollider as Enter, Over or Exit in actualState and
 * rumbles the controller on entry. Disabling zeroes the collider size so hover events stop;
 * enabling writes the saved size back.
 */
using UnityEngine;

public class WbHotspotCollider : WbBaseBehaviour
{
	private Vector3 oldBoxSize;
	public bool enable;
	
	public WbHotspotState actualState = WbHotspotState.Exit;
	
	
	public WbHotspotCollider ()
	{
		this.enable = true;
	}

	public void  disableHotspot ()
	{
		// Returning early keeps a second disable from overwriting the saved size with zero.
		if (enable == false) {
			return;
		}
		
		BoxCollider boxCollider = (BoxCollider)gameObject.collider;
		oldBoxSize = boxCollider.size;
		boxCollider.size = new Vector3(0.0f, 0.0f, 0.0f);
		
		enable = false;
	}
	
	public void  enableHotspot ()
	{
		BoxCollider boxCollider = (BoxCollider)gameObject.collider;
		boxCollider.size = oldBoxSize;
		
		enable = true;
	}

	

	public void OnMouseEnter ()
	{
		if (enable == false) {
			return;
		}
		actualState = WbHotspotState.Enter;
	
		WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.ButtonRumble);
	}
	
	public void OnMouseExit ()
	{
		if (enable == false) {
			return;
		}
		actualState = WbHotspotState.Exit;
	}
	
	public void OnMouseOver ()
	{
		if (enable == false) {
			return;
		}
		
		if (actualState == WbHotspotState.Over) {
			return;
		}
		
		actualState = WbHotspotState.Over;
	}

}
