using UnityEngine;

// Path of a customer: waypoints[0] is the entrance, the last one the reception.
public class WbWay : MonoBehaviour {
	public Transform[] waypoints;
}
