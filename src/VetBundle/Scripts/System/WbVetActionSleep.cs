/*
 * Runs the vet's sleep as a chain of timed steps. Each frame executeVetAction moves stateCounter
 * on when the step's clip has stopped or its idleTime has run out, and nextStep then starts that
 * step's camera placement, dress change or animation. stateCounter is cast to
 * WbVetActionSleepState, so the enum's numbering sets the step order. On stop the vet gains
 * fitness and the clock moves forward.
 */
using UnityEngine;

public class WbVetActionSleep : WbVetAction {
    private WbVetActionSleepState currentState;
    private WbActArrangeScene arrangeAction;

    //Kamera und Position der TA am Bett
    public Vector3 camPosition;
    public Vector3 camRotation;
    public Vector3 vetPosition;
    public Vector3 vetRotation;

    public float increaseVetSleepValue = 0.5f;

    private int stateCounter;
    /// <summary>
    /// The longest time a step may last before executeVetAction moves on; nextStep sets it for each
    /// step.
    /// </summary>
    private float idleTime;
    private float timeCounter;

	public override void onVetActionStart() {
        // Clips set to Once stop at their end, so IsPlaying turns false and their step ends early.
        // The looping sleep clip keeps playing, so its step lasts the full 10 seconds.
        WbVet.getInstance().animation[additionalClips[0].name].wrapMode = WrapMode.Once;   //ins Bett gehen
        WbVet.getInstance().animation[additionalClips[1].name].wrapMode = WrapMode.Loop;   //schlafen
        WbVet.getInstance().animation[additionalClips[2].name].wrapMode = WrapMode.Once;   //aufstehen
        currentAnimation = "";

        // Starts the current state's step before the first executeVetAction.
        nextStep();
	}

	public override void onVetActionStop() {
	    WbVet.getInstance().setFitness(WbVet.getInstance().getFitness() + increaseVetSleepValue);
	    //waehrend des Schlafs vergehen actionLengthInHours Stunden
	    WbTimeSystem.getInstance().setStartHour(WbTimeSystem.getInstance().getDateTime().Hour + actionLengthInHours);
	}

	public override void executeVetAction() {
        timeCounter += Time.deltaTime;
        // An empty currentAnimation means there is no clip to wait for, so only the timer ends the
        // step, e.g. after 3 seconds for Arrange.
        if ((currentAnimation != "" && !WbVet.getInstance().animation.IsPlaying(currentAnimation)) || timeCounter >= idleTime) {
            timeCounter = 0;
            stateCounter ++;
            // Once the counter passes ChangeCloth2, the action is marked as ending and no further
            // step starts.
            if (stateCounter > (int)WbVetActionSleepState.ChangeCloth2) {
				ending = true; return;
            }
	        currentState = (WbVetActionSleepState)stateCounter;
	        nextStep();
        }

        //teleporting
        if (currentState == WbVetActionSleepState.Arrange) {
            // The arrange action is run every frame, but only during the Arrange step.
            if (arrangeAction != null) arrangeAction.executeAction();
        }
	}

	private void nextStep () {
		switch (currentState) {
		    case WbVetActionSleepState.Arrange: {
		        idleTime = 3f;
		        arrangeAction = new WbActArrangeScene(camPosition,camRotation,vetPosition,vetRotation,false);
		        arrangeAction.startAction();
		        break;
		    }
			case WbVetActionSleepState.ChangeCloth1: {
			    idleTime = 2f;
			    WbVet.getInstance().changeDressToSleeping();
				WbVet.getInstance().animation.CrossFade (idleAnimationName);
				currentAnimation = "";
				break;
			}
			case WbVetActionSleepState.GoIn: {
			    idleTime = 10f;
				WbVet.getInstance().animation.CrossFade (additionalClips[0].name);
				currentAnimation = additionalClips[0].name;
				break;
			}
			case WbVetActionSleepState.Sleep: {
			    idleTime = 10f;
				WbVet.getInstance().animation.CrossFade (additionalClips[1].name);
				currentAnimation = additionalClips[1].name;
				break;
			}
			case WbVetActionSleepState.StandUp: {
			    idleTime = 10f;
				WbVet.getInstance().animation.CrossFade (additionalClips[2].name);
				currentAnimation = additionalClips[2].name;
				break;
			}
			case WbVetActionSleepState.ChangeCloth2: {
			    idleTime = 2f;
			    WbVet.getInstance().changeDressToAllday(true);
				WbVet.getInstance().animation.CrossFade (idleAnimationName);
				currentAnimation = "";
				break;
			}
		}
	}
}
