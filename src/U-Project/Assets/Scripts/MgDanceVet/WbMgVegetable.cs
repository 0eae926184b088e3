/*
 * Holds each vegetable's cut pieces, knife start x and per-chop knife steps.
 */
using UnityEngine;

public class WbMgVegetable : WbBaseBehaviour {
	public GameObject[] seperateElements;
	public float knifeStartPos = 36.0f;
	public float[] knifeMovingSize;
}
