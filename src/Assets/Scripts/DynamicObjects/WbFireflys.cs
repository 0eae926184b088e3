/*
 * Switches all firefly emitters off during game-clock hours fireflyTime.y through fireflyTime.x
 * minus one, and back on outside them.
 */
using UnityEngine;
using System;

public class WbFireflys : WbTimeObject, WbPersistanceable, WbStateable {
	public ParticleEmitter[] fireflyEmitter;
	public Vector2 fireflyTime;

	private bool stateOfFireflies = true;
	
	
	public override void onTimeStep(int timeSteps, DateTime gameTime){
		// With fireflyTime (20,6), hours 6 to 19 stop emission; the flag makes each switch happen
		// only once.
		if(gameTime.Hour > fireflyTime.y - 1 && gameTime.Hour < fireflyTime.x){
			if(stateOfFireflies){
				setFirefliysStatus(false);
			}
		}else if (!stateOfFireflies){
			setFirefliysStatus(true);
		}
	}
	
	public void setFirefliysStatus(bool flag){
		stateOfFireflies = flag;
		foreach (ParticleEmitter emit in fireflyEmitter){
			 emit.emit = flag;
		}
	}

    public void setState(WbObjectState stateObject)
    {
    }

    public WbObjectState getState()
    {
        return new WbObjectState(this.getFullPrefabPath());
    }
}
