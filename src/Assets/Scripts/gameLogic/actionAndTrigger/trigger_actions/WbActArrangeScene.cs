/*
 * Fades the screen to black, moves the vet and switches to a dialog camera while the screen is
 * fully black, then fades back out. startAction raises the shared active flag and caches the black
 * texture, and executeAction is called repeatedly to step the fade. When the fade-out ends it
 * clears the overlay, lowers the flag and, unless turned off, tells the game logic manager the
 * action has finished. Positions and rotations come from the constructors or from space-separated
 * parameter strings.
 */
using UnityEngine;

public class WbActArrangeScene : WbTriggerAction {
	
	/// <summary>
	/// Static, so it is shared by all instances; it stays true from startAction until a fade-out
	/// completes.
	/// </summary>
	public static bool actArrangeSceneActive = false;

	/// <summary>
	/// Fetched once from the game logic manager on the first startAction, then reused by later
	/// instances.
	/// </summary>
	private static Texture2D blackTexture;
	private float alpha;
	/// <summary>
	/// Each fade direction keeps its own velocity because SmoothDamp carries velocity by ref
	/// between frames.
	/// </summary>
	private float alphaVelocity1;
	private float alphaVelocity2;
	private Vector3 camPosition;
	private Vector3 camRotation;
	private bool automaticStartNextAction = true;
	private bool fadeIn = true;
	
	private Vector3 vetPosition;
	private Vector3 vetRotation;
	
	public WbActArrangeScene() {
	}
	
	public WbActArrangeScene(Vector3 camPosition, Vector3 camRotation, Vector3 vetPosition, Vector3 vetRotation) { 
		this.camPosition = camPosition;
		this.camRotation = camRotation;
		this.vetPosition = vetPosition;
		this.vetRotation = vetRotation;
	}
	
	public WbActArrangeScene(Vector3 camPosition, Vector3 camRotation, Vector3 vetPosition, Vector3 vetRotation, bool automaticStartNextAction) {
		this.camPosition = camPosition;
		this.camRotation = camRotation;
		this.vetPosition = vetPosition;
		this.vetRotation = vetRotation;
		this.automaticStartNextAction = automaticStartNextAction;
	}
	
	public override void startAction() {
		WbActArrangeScene.actArrangeSceneActive = true;
		
		if (WbActArrangeScene.blackTexture == null) {
			WbActArrangeScene.blackTexture = WbGameLogicManager.getInstance().blackTexture;
		}
	}
	
	public override void executeAction() {
		// SmoothDamp only approaches its target, so the 0.99 and 0.01 thresholds mark the end of
		// each phase.
		if (this.fadeIn && this.alpha < 0.99f) {
			this.alpha = Mathf.SmoothDamp(this.alpha, 1, ref this.alphaVelocity1, 0.25f);
		}
		if (this.alpha > 0.99f && this.fadeIn) {
			WbVet.getInstance().transform.position = this.vetPosition;
			WbVet.getInstance().transform.eulerAngles = this.vetRotation;
			WbCamMain.getInstance().setCamLogic(new WbCamDialogLogic(this.camPosition, this.camRotation));
			this.fadeIn = false;
		}
		if (!this.fadeIn && this.alpha > 0.01f) {
			this.alpha = Mathf.SmoothDamp(this.alpha, 0, ref this.alphaVelocity2, 0.25f);
		}

		WbCamMain.getInstance().showTexture(WbActArrangeScene.blackTexture, this.alpha);
		if (!this.fadeIn && this.alpha < 0.01f) {
			WbCamMain.getInstance().showTexture(null, 0f);
			WbActArrangeScene.actArrangeSceneActive = false;
			// With false, passed through the five-argument constructor, the manager is not
			// notified here.
			if (this.automaticStartNextAction)
				WbGameLogicManager.getInstance().actionfinished();
		}
	}

	public override void setParameter(string key, string value) {
		switch (key) {
		case "CAM_POSITION":
			this.camPosition = this.stringToVector(value);
			break;
		case "CAM_ROTATION":
			this.camRotation = this.stringToVector(value);
			break;
		case "VET_POSITION":
			this.vetPosition = this.stringToVector(value);
			break;
		case "VET_ROTATION":
			this.vetRotation = this.stringToVector(value);
			break;
		}
	}
	
	public override string getParameter() {
		string returnString = "";
		// Keys and values alternate, joined by '#', e.g. "CAM_POSITION#0 1 2#CAM_ROTATION#...".
		returnString += "CAM_POSITION#" + this.vectorToString(this.camPosition) + "#";
		returnString += "CAM_ROTATION#" + this.vectorToString(this.camRotation) + "#";
		returnString += "VET_POSITION#" + this.vectorToString(this.vetPosition) + "#";
		returnString += "VET_ROTATION#" + this.vectorToString(this.vetRotation);

		return returnString;
	}
	
	public override WbTriggerActionType getTriggerActionType() {
        return WbTriggerActionType.ArrangeScene;
	}
	
	private Vector3 stringToVector(string vecString) {
		// Expects at least three space-separated numbers such as "1 2.5 -3"; fewer throws an index
		// exception.
		string[] vecValues = vecString.Split(new char[] {' '});
		Vector3 returnVector = new Vector3((float) System.Convert.ToDouble(vecValues[0]), (float) System.Convert.ToDouble(vecValues[1]), (float) System.Convert.ToDouble(vecValues[2]));
		return returnVector;
	}
	
	private string vectorToString(Vector3 vec) {
		return vec.x + " " + vec.y + " " + vec.z;
	}
}
