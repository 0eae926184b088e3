/*
 * Spins the object speed degrees about local z each wbUpdate.
 */
using UnityEngine;

public class WbWindmill : WbBaseBehaviour {
	
	public float speed = 0.5f;
	
	public override void wbUpdate () {
	
		transform.Rotate(0f, 0f, speed);
	}
}
