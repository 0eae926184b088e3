/*
 * Plays the vet's sport routine as a chain of timed steps. onVetActionStart sets the run clip to
 * loop and runs the first step. Each executeVetAction frame then moves stateCounter and
 * currentState to the next state in numeric order once the current clip has stopped or idleTime
 * has passed, and nextStep sets up that state. After ChangeCloth2 the action sets ending, and
 * onVetActionStop adds increaseVetSportValue to the vet's sport value.
 */
using UnityEngine;

public class WbVetActionSport : WbVetAction {
    private WbVetActionSportState currentState;
    private WbActArrangeScene arrangeAction;

    //Kamera und Position der TA beim Sport
    public Vector3 camPosition;
    public Vector3 camRotation;
    public Vector3 vetPosition;
    public Vector3 vetRotation;

    public float increaseVetSportValue = 0.5f;

    private int stateCounter;
    private float idleTime;
    private float timeCounter;

	public override void onVetActionStart() {
        // Looping keeps IsPlaying true, so the Run step ends by its 20 s idleTime and not by the
        // clip finishing.
        WbVet.getInstance().animation[additionalClips[0].name].wrapMode = WrapMode.Loop;   //laufen
        currentAnimation = "";

        nextStep();
	}

	public override void onVetActionStop() {
	    WbVet.getInstance().setSport(WbVet.getInstance().getSport() + increaseVetSportValue);
	}

	public override void executeVetAction() {
        timeCounter += Time.deltaTime;
        // A step with no clip (currentAnimation empty) ends only by time: ChangeCloth1, for
        // example, advances once 2 s of deltaTime have added up in timeCounter.
        if ((currentAnimation != "" && !WbVet.getInstance().animation.IsPlaying(currentAnimation)) || timeCounter >= idleTime) {
            timeCounter = 0;
            stateCounter ++;
            if (stateCounter > (int)WbVetActionSportState.ChangeCloth2) {
				ending = true; return;
            }
	        currentState = (WbVetActionSportState)stateCounter;
	        nextStep();
        }

        //teleporting
        if (currentState == WbVetActionSportState.Arrange) {
            // The arrange action is driven every frame, but only while the state is Arrange.
            if (arrangeAction != null) arrangeAction.executeAction();
        }
	}

	private void nextStep () {
		switch (currentState) {
		    case WbVetActionSportState.Arrange: {
		        idleTime = 3f;
		        arrangeAction = new WbActArrangeScene(camPosition,camRotation,vetPosition,vetRotation,false);
		        arrangeAction.startAction();
		        break;
		    }
			case WbVetActionSportState.ChangeCloth1: {
			    idleTime = 2f;
			    WbVet.getInstance().changeDressToSport();
				WbVet.getInstance().animation.CrossFade (idleAnimationName);
				currentAnimation = "";
				break;
			}
			case WbVetActionSportState.Run: {
			    idleTime = 20f;
				WbVet.getInstance().animation.CrossFade (additionalClips[0].name);
				currentAnimation = additionalClips[0].name;
				break;
			}
			case WbVetActionSportState.ChangeCloth2: {
			    idleTime = 2f;
			    WbVet.getInstance().changeDressToAllday(false);
				WbVet.getInstance().animation.CrossFade (idleAnimationName);
				currentAnimation = "";
				break;
			}
		}
	}
}
