/*
 * Draws a four-armed control cross at the bottom right that slides in from the right edge, and
 * drives five panel components taken from the same GameObject: vet and keeper variants of a
 * requirements panel and an attributes panel, plus a minimap. Each update passes every panel the
 * cross's distance from its resting x and sums the panels' bouncing offsets to move the cross
 * vertically. setState opens one panel through show() or closes them through hide(). renderMe
 * draws the panels first and the cross on top, highlighting the arm of the open panel.
 */
using UnityEngine;


public class WbHuDSteuerkreuz: WbBaseBehaviour
{
	public enum states
	{
		CLOSED,
		ATTRIBUTE,
		REQUIREMENT,
		MINIMAP,
		IN,
		OUT,
		OFF
	}
			
	Wb_hud_steuerkreuz_kep_requirements kepRequirementScreen;
	Wb_hud_steuerkreuz_kep_attributes kepAttributeScreen;
	Wb_hud_steuerkreuz_vet_requirements vetRequirementScreen;
	Wb_hud_steuerkreuz_vet_attributes vetAttributeScreen;
	WbMinimap minimapScreen;
	
	public GUIStyle kreuz;
	public GUIStyle[] up;
	public GUIStyle[] down;
	public GUIStyle[] left;
	public GUIStyle right;
	
	private Rect groupRect;
		
	private Rect actGroupRect;
	private Rect kreuzRect;
	private Rect rightRect;
	private Rect leftRect;
	private Rect downRect;
	private Rect upRect;
	
	/// <summary>
	/// Starts in IN, so the cross slides in on its own at start-up.
	/// </summary>
	private states state = states.IN;
	
	private bool showHelp;
	
	private WbHumanType characterToShow;
	private bool changeCharacter;
	
	/// <summary>
	/// Sum of the panels' offsets, rebuilt from zero on each update.
	/// </summary>
	private int bouncingOffset = 0;

	private float fading;


	// Panels on this GameObject; the cross sits bottom right and slides in from the right edge
	public void Start ()
	{
		// Update and render call all five panels directly, so all five must be attached to this
		// GameObject.
		kepRequirementScreen = (Wb_hud_steuerkreuz_kep_requirements) GetComponent(typeof(Wb_hud_steuerkreuz_kep_requirements));
		kepAttributeScreen = (Wb_hud_steuerkreuz_kep_attributes) GetComponent(typeof(Wb_hud_steuerkreuz_kep_attributes));
		vetRequirementScreen = (Wb_hud_steuerkreuz_vet_requirements) GetComponent(typeof(Wb_hud_steuerkreuz_vet_requirements));
		vetAttributeScreen = (Wb_hud_steuerkreuz_vet_attributes) GetComponent(typeof(Wb_hud_steuerkreuz_vet_attributes));
		minimapScreen = (WbMinimap) GetComponent(typeof(WbMinimap));
		
		groupRect = new Rect(1120, 550, 130, 130);
		// Starts at the same right-edge value that the IN and OUT slides use, so the cross begins
		// off-screen.
		actGroupRect = new Rect(Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor, groupRect.y, groupRect.width, groupRect.height);
		kreuzRect = new Rect(0, 0, 130, 130);
		upRect = new Rect(45, 0, 40, 45);
		downRect = new Rect(45, 85, 40, 45);
		leftRect = new Rect(0, 45, 45, 40);
		rightRect = new Rect(85, 45, 45, 40);
		characterToShow = WbHuman.getCurrentHumanType();
	}

	public override void wbUpdate ()
	{	
		// No early return for OFF, so the panels keep getting offsets even after the slide-out.
		showHelp = WbGuiManager.getInstance().tooltips;
		
		if (characterToShow != WbHuman.getCurrentHumanType() && !changeCharacter) {
			changeCharacter = true;
			state = states.OUT;
		}
		
		bouncingOffset = 0;	
		
		// The offset is 0 while the cross rests at groupRect.x and grows as it slides away, e.g.
		// 130 when actGroupRect.x is 1250.
		kepRequirementScreen.setOffset(Mathf.Abs(groupRect.x-actGroupRect.x));
		bouncingOffset += kepRequirementScreen.getBouncingOffset();
				
		kepAttributeScreen.setOffset(Mathf.Abs(groupRect.x-actGroupRect.x));
		bouncingOffset += kepAttributeScreen.getBouncingOffset();
		
		vetRequirementScreen.setOffset(Mathf.Abs(groupRect.x-actGroupRect.x));
		bouncingOffset += vetRequirementScreen.getBouncingOffset();
		
		vetAttributeScreen.setOffset(Mathf.Abs(groupRect.x-actGroupRect.x));
		bouncingOffset += vetAttributeScreen.getBouncingOffset();
		
		minimapScreen.setOffset(Mathf.Abs(groupRect.x-actGroupRect.x));
		bouncingOffset += minimapScreen.getBouncingOffset();
		
		actGroupRect.y = groupRect.y + bouncingOffset;

		if (state == states.IN) {
			fading += Time.deltaTime;
			if (fading > 1)  fading = 1; 
			
			actGroupRect.x = WbGuiComponents.brrr(Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor, 
			                                      groupRect.x, fading);
			if (fading == 1) {
				state = states.CLOSED;
				fading = 0;
			}
		}
		else if (state == states.OUT) {
			
			// Every panel is told to hide on each frame of the slide-out.
			kepRequirementScreen.hide();
			kepAttributeScreen.hide();
			vetRequirementScreen.hide();
			vetAttributeScreen.hide();
			minimapScreen.hide();
			
			fading += Time.deltaTime;
			if (fading > 1)  fading = 1; 
			
			// Here the end check follows the increment, so the state switch happens in the same
			// update that fading reaches 1.
			actGroupRect.x = Mathf.SmoothStep (groupRect.x, Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor, fading);
			
			if (fading == 1) {
				if (!changeCharacter) { 
					state = states.OFF;
					fading = 0;
				}
				else {
					changeCharacter = false;
					characterToShow = WbHuman.getCurrentHumanType();
					fading = 0;
					state = states.IN;
				}
			}
		}
	}
	
	/// <summary>
	/// Polled like the wheel's fadeOut: it returns true only once OFF.
	/// </summary>
	public bool fadeOut()
	{	
		// wenn OFF sende Meldung raus, dass er fertig ist 
		if (state == states.OFF) {
			return true; // Hud ist schon off..
		}
		else {
			if (state != states.OUT) {
				state = states.OUT;
			}
			return false; // Im Fadeout..
		}
	}
	
	
	
	/// <summary>
	/// Drawn in every state, including OFF at the last slide position. The left arm appears only
	/// while help is on.
	/// </summary>
	public void renderMe()
	{
		kepRequirementScreen.renderMe(showHelp);
		kepAttributeScreen.renderMe(showHelp);
		vetRequirementScreen.renderMe(showHelp);
		vetAttributeScreen.renderMe(showHelp);
		minimapScreen.renderMe(showHelp);
		
		
		GUI.BeginGroup(actGroupRect);
		
		
		GUI.Label(kreuzRect, "", kreuz);
		switch (state) {
			case states.REQUIREMENT:
				GUI.Label(upRect, "", up[(int)characterToShow]);
				break;
			case states.ATTRIBUTE:			
				GUI.Label(downRect, "", down[(int)characterToShow]);
				break;
			case states.MINIMAP:
				GUI.Label(rightRect, "", right);
				break;
		}
		
		if (showHelp) {
			GUI.Label(leftRect, "", left[(int)characterToShow]);
		}
		
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Ignored while sliding or OFF. With a panel open, any request closes: all hide() calls run
	/// and the state becomes CLOSED if any returns true, so moving between panels takes two calls.
	/// From CLOSED only MINIMAP, ATTRIBUTE and REQUIREMENT act, choosing the vet panel for Vet and
	/// the keeper panel otherwise, and the state changes only if show() returns true.
	/// </summary>
	public void setState(states state) {
		if (this.state == states.IN || this.state == states.OUT || this.state == states.OFF) {
			return;
		}
		if (this.state != states.CLOSED) {
			bool isReady = false;
			
			// The ternary acts as an OR that still calls hide() on every panel.
			isReady = kepRequirementScreen.hide() ? true : isReady;
			isReady = kepAttributeScreen.hide() ? true : isReady;
			isReady = vetRequirementScreen.hide() ? true : isReady;
			isReady = vetAttributeScreen.hide() ? true : isReady;			
			isReady = minimapScreen.hide() ? true : isReady;
			
			if (isReady) {
				this.state = states.CLOSED;
			}
		}
		else {
			bool tocken = false;
			switch (state) {
				case states.MINIMAP:
					tocken = minimapScreen.show() ? true : tocken;
					break;
				case states.ATTRIBUTE:
					if (characterToShow == WbHumanType.Vet) {
						tocken = vetAttributeScreen.show() ? true : tocken;
					}
					else {
						tocken = kepAttributeScreen.show() ? true : tocken;
					}
					break;
				case states.REQUIREMENT:
					if (characterToShow == WbHumanType.Vet) {
						tocken = vetRequirementScreen.show() ? true : tocken;
					}
					else {
						tocken = kepRequirementScreen.show() ? true : tocken;
					}
					break;								
			}
			
			if (tocken) {
				this.state = state;
			}
		}
	}

	public states getState(){
		return state;
	}
	
}
