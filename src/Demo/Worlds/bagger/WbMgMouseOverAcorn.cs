/*
 * Reports whether the mouse is over this object to the WbMgPlayPig01 given through
 * SetParentObject.
 */
using UnityEngine;


public class WbMgMouseOverAcorn : WbBaseBehaviour {
	private WbMgPlayPig01 parentObject;

	public void OnMouseExit() {
		parentObject.setCursorOverAcorn(false);
	}

	public void OnMouseOver() {
		parentObject.setCursorOverAcorn(true);
	}

	public void SetParentObject(WbMgPlayPig01 parent) {
		parentObject = parent;
	}
}
