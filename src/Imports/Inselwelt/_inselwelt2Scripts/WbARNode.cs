/*
 * Holds a neighbours list, created empty when Unity calls Start.
 */
using UnityEngine;
using System.Collections;

public class WbARNode : WbBaseBehaviour {

	public ArrayList neighbours;
	
	void Start () {
		neighbours = new ArrayList();
	}
	
	void Update () {
	
	}
}
