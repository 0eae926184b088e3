/*
 * Forwards the name of each collider entering or leaving this trigger to the house counters.
 */
using UnityEngine;

public class WbHouseTrigger : WbBaseBehaviour{

	public void OnTriggerEnter(Collider other) {
		WbHouse.getInstance().charackterEnter(other.gameObject.name);
	}
	
	public void OnTriggerExit(Collider other) {
		WbHouse.getInstance().charackterLeave(other.gameObject.name);
	}
}
