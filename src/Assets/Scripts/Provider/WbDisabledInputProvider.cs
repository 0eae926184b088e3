/*
 * An input provider that always reports state 0 and ignores any state change.
 */
using UnityEngine;

public class WbDisabledInputProvider : WbInputProvider {
	
	public WbDisabledInputProvider ()
	{
	}
	
	public override short getCurrentState ()
	{
		return 0;
	}
	
	public override void changeCurrentState (short state)
	{
	}
}
