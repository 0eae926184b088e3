/*
 * A component holding one public integer counter, countPathObjects, starting at zero.
 */
using UnityEngine;

public class WbMgPath : WbBaseBehaviour 
{
	public int countPathObjects = 0;
}
