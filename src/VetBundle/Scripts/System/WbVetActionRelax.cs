/*
 * Moves the vet to a seat and plays a sit-down clip. It then cycles a TV screen texture for a 3
 * second relax step and blends in a stand-up clip, taken from additionalClips indices 0 and 1. On
 * stop it adds increaseVetRelaxValue to the vet's free time and puts back the screen's original
 * texture.
 */
using UnityEngine;

public class WbVetActionRelax : WbVetAction {
    private enum WbVetActionRelaxState {Arrange,SitDown,Relax,StandUp}
    private WbVetActionRelaxState currentState;
    private WbActArrangeScene arrangeAction;
    
    public Texture2D[] tvScreens;
    private GameObject screenObject;
    private Texture oldScreen;

    public float increaseVetRelaxValue = 0.5f;
    
    private int stateCounter;
    private float idleTime;
    private float timeCounter;

	public override void onVetActionStart() {
        WbVet.getInstance().animation[additionalClips[0].name].wrapMode = WrapMode.Once;
        WbVet.getInstance().animation[additionalClips[1].name].wrapMode = WrapMode.Once;
        
        // If no screen object is found, the TV texture steps are skipped and nothing is restored
        // on stop.
        screenObject = GameObject.Find("liv_tv_b_screen");
        if (screenObject != null) {
            oldScreen = screenObject.renderer.material.mainTexture;
        }
        
        nextStep();
	}

	public override void onVetActionStop() {
	    WbVet.getInstance().setFreeTime(WbVet.getInstance().getFreeTime() + (increaseVetRelaxValue));
	    if (screenObject != null) {
	        screenObject.renderer.material.mainTexture = oldScreen;
	        oldScreen = null;
	    }
	}

	public override void executeVetAction() {
        timeCounter += Time.deltaTime;
        // The Relax step sets currentAnimation to empty, which disables the clip check, so only
        // its 3 second timer can end it.
        if ((!WbVet.getInstance().animation.IsPlaying(currentAnimation) && currentAnimation != "") || timeCounter >= idleTime) {
            timeCounter = 0;
            stateCounter ++;
            if (stateCounter >= 4) {
				ending = true; return;
            }
	        currentState = (WbVetActionRelaxState)stateCounter;
	        nextStep();
        }
        
        //teleporting
        if (currentState == WbVetActionRelaxState.Arrange) {
            if (arrangeAction != null) arrangeAction.executeAction();
        }

        //tv Screens wechseln
        if (currentState == WbVetActionRelaxState.Relax) {
            if (screenObject == null) return;
	        // The whole second of timeCounter chooses the texture: 0.0–0.99 s shows tvScreens[0],
	        // 1.x shows [1] and 2.x shows [2]. This needs at least three textures.
	        switch ((int)timeCounter) {
	            case 0: screenObject.renderer.material.mainTexture = tvScreens[0];break;
	            case 1: screenObject.renderer.material.mainTexture = tvScreens[1];break;
	            case 2: screenObject.renderer.material.mainTexture = tvScreens[2];break;
	        }
	    }
	}
	
	private void nextStep () {
		switch (currentState) {
		    case WbVetActionRelaxState.Arrange: {
		        idleTime = 3f;
		        arrangeAction = new WbActArrangeScene(new Vector3(-239,248,-309),new Vector3(14,248,0),new Vector3(-530,12,-483),new Vector3(0,270,0),false);
		        arrangeAction.startAction();
		        break;
		    }
			case WbVetActionRelaxState.SitDown: {
			    idleTime = 10f;
				WbVet.getInstance().animation.CrossFade (additionalClips[0].name);
				currentAnimation = additionalClips[0].name;
				break;
			}
			case WbVetActionRelaxState.Relax: {
			    idleTime = 3f;
			    WbVet.getInstance().animation.Stop();
			    currentAnimation = "";
				break;
			}
			case WbVetActionRelaxState.StandUp: {
				// Blend fades the stand-up clip in without fading other clips out, so it is used
				// here instead of CrossFade. The step ends when the clip stops or after 4 seconds.
				WbVet.getInstance().animation.Blend(additionalClips[1].name);//stay blending
				currentAnimation = additionalClips[1].name;
				idleTime = 4f;
				break;
			}	
		}
	}
}
