/*
 * Moves the vet to a table and plays sit-down, eat and stand-up clips, taken from additionalClips
 * indices 0, 1 and 2, so at least three clips are needed. It then adds increaseVetEatValue to the
 * vet's energy and destroys the plate. Each step lasts until its clip stops playing or its time
 * limit passes (3, 10, 20 and 10 seconds).
 */
using UnityEngine;

public class WbVetActionEat : WbVetAction {
    private enum WbVetActionEatState {Arrange,SitDown,Eat,StandUp}
    private WbVetActionEatState currentState;
    private WbActArrangeScene arrangeAction;
    
    public GameObject plate;

    public float increaseVetEatValue = 0.5f;
    
    private int stateCounter;
    private float idleTime;
    private float timeCounter;

	public override void onVetActionStart() {
        // Set to play once, so IsPlaying turns false when a clip ends and executeVetAction moves
        // to the next step.
        WbVet.getInstance().animation[additionalClips[0].name].wrapMode = WrapMode.Once;   //hinsetzen
        WbVet.getInstance().animation[additionalClips[1].name].wrapMode = WrapMode.Once;   //essen
        WbVet.getInstance().animation[additionalClips[2].name].wrapMode = WrapMode.Once;   //aufstehen
        
        nextStep();
	}

	public override void onVetActionStop() {
	    WbVet.getInstance().setEnergy(WbVet.getInstance().getEnergy() + (increaseVetEatValue));
		Object.Destroy(plate);
	}

	public override void executeVetAction() {
        timeCounter += Time.deltaTime;
        // During Arrange, currentAnimation is still the idle name set by the base class, so that
        // step lasts up to 3 seconds, or less if idle isn't playing.
        if (!WbVet.getInstance().animation.IsPlaying(currentAnimation) || timeCounter >= idleTime) {
            timeCounter = 0;
            stateCounter ++;
            // The advance after StandUp takes the counter to 4. That sets ending and hands control
            // to the base class's restore fade.
            if (stateCounter >= 4) {
				ending = true; return;
            }
	        currentState = (WbVetActionEatState)stateCounter;
	        nextStep();
        }
        
        //teleporting
        if (currentState == WbVetActionEatState.Arrange) {
            if (arrangeAction != null) arrangeAction.executeAction();
        }
	}
	
	private void nextStep () {
		switch (currentState) {
		    case WbVetActionEatState.Arrange: {
		        idleTime = 3f;
		        arrangeAction = new WbActArrangeScene(new Vector3(187,419,64),new Vector3(25,212,0),new Vector3(-110,12,-255),new Vector3(0,88,0),false);
		        arrangeAction.startAction();
		        break;
		    }
			case WbVetActionEatState.SitDown: {
			    idleTime = 10f;
				WbVet.getInstance().animation.CrossFade (additionalClips[0].name);
				currentAnimation = additionalClips[0].name;
				break;
			}
			case WbVetActionEatState.Eat: {
				WbVet.getInstance().animation.CrossFade (additionalClips[1].name);
				currentAnimation = additionalClips[1].name;
				idleTime = 20f;
				break;
			}
			case WbVetActionEatState.StandUp: {
				WbVet.getInstance().animation.CrossFade (additionalClips[2].name);
				currentAnimation = additionalClips[2].name;
				idleTime = 10f;
				break;
			}	
		}
	}
}
