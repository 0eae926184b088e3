/*
 * Spawns butterfly clones over four fixed ground rectangles and shows them only during a daily
 * hour window of the game clock. wbStart fills the butterflys list with the clones plus the
 * template object, and gives each one a movement box. onTimeStep drives that list through appear,
 * disappear and hidden states. It uses stateOfButterflys so that showing and hiding each run once
 * per switch. wbDelete destroys the clones but keeps the template.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WbButterflys : WbTimeObject, WbPersistanceable, WbStateable {
	public GameObject butterfly;
	public Vector2 butterflyTime;
	public int numberOfButterflys;
	public float minTimeToWait;
	public float maxTimeToWait;
	public float minFlyHeight;
	public float maxFlyHeight;
	public float disappearTime;
	public Vector3 initalPosition;

	private Vector2[] sector1;
	private Vector2[] sector2;
	private Vector2[] sector3;
	private Vector2[] sector4;
	
	private Vector2[][] sectors;
	private bool stateOfButterflys = false;
	
	
	private Vector3 respawnButterfly;
	private GameObject instanceButterfly;
	
	private List<GameObject> butterflys = new List<GameObject>();
	
	
	
	
	public override void wbStart(){
		base.wbStart();
		// Each sector holds two corners in ground coordinates; the second value of each Vector2
		// becomes the world z axis below.
		sectors = new Vector2[4][];
		sectors[0] = new Vector2[] {new Vector2(-3900,3300), new Vector2(3500,1300)};
		sectors[1] = new Vector2[] {new Vector2(1000,3300), new Vector2(3700,-4600)};
		sectors[2] = new Vector2[] {new Vector2(-3800,-1600), new Vector2(3700,-4600)};
		sectors[3] = new Vector2[] {new Vector2(-3900,3300), new Vector2(-2300,-4600)};
		
		foreach(Vector2[] currentSec in sectors){
			
			// Each sector gets numberOfButterflys clones, so four times that many in all; zero or
			// less spawns none.
			for(int i=0; i < numberOfButterflys; ++i){
				
				respawnButterfly.x = UnityEngine.Random.Range(currentSec[0].x,currentSec[1].x);
				respawnButterfly.y = UnityEngine.Random.Range(minFlyHeight,maxFlyHeight);
				respawnButterfly.z = UnityEngine.Random.Range(currentSec[0].y,currentSec[1].y);
				
				instanceButterfly = ((GameObject)GameObject.Instantiate(butterfly, respawnButterfly, butterfly.transform.rotation));
				butterflys.Add(instanceButterfly);
				
				
				((WbButterflyMovement)instanceButterfly.GetComponent("WbButterflyMovement")).initButterfly(new Vector3(currentSec[0].x, minFlyHeight, currentSec[0].y),
																				   new Vector3(currentSec[1].x, maxFlyHeight, currentSec[1].y),
																				   minTimeToWait,
																				   maxTimeToWait);
				// Parenting under this object lets setButterflysStatus show and hide every clone
				// together with it.
				instanceButterfly.transform.parent = this.transform;
			}
		}
		
		((WbButterflyMovement)butterfly.GetComponent("WbButterflyMovement")).initButterfly(new Vector3(sectors[0][0].x, minFlyHeight, sectors[0][0].y),
																				   new Vector3(sectors[0][1].x, maxFlyHeight, sectors[0][1].y),
																				   minTimeToWait,
																				   maxTimeToWait);
		butterflys.Add(butterfly);
	}
	
	public override bool wbDelete() {
		// The template is taken out first so the loop destroys only clones; the next wbStart adds
		// it back.
		butterflys.Remove(butterfly);
		foreach (GameObject butterfly in butterflys){
			GameObject.Destroy(butterfly);
		}
		butterflys.Clear();
		
		return false;	
	}
	
	public override void onTimeStep(int timeSteps, DateTime gameTime){
		// Example with butterflyTime (8,18) and disappearTime 15: from 8:00 to 17:59 they are
		// shown, from 18:00 to 18:15 they get the disappear mode on every step, and after that
		// they are hidden.
		if(gameTime.Hour >= butterflyTime.x && gameTime.Hour < butterflyTime.y){
			if(!stateOfButterflys){
				setAppearMovement();
				setButterflysStatus(true);
			}
			
		}else if(gameTime.Hour == butterflyTime.y && gameTime.Minute <= disappearTime){
			setDisappearMovement();
		}else if (stateOfButterflys){
			setButterflysStatus(false);
		}
	}
	
	public void setButterflysStatus(bool flag){
		stateOfButterflys = flag;
		base.gameObject.SetActiveRecursively(flag); 
	}
	
	public void setDisappearMovement(){
		foreach (GameObject butterfly in butterflys){
			((WbButterflyMovement)butterfly.GetComponent("WbButterflyMovement")).setDisappearMode(initalPosition);
		}
	}
	
	public void setAppearMovement(){
		foreach (GameObject butterfly in butterflys){
			((WbButterflyMovement)butterfly.GetComponent("WbButterflyMovement")).setAppearMode(initalPosition);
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
