/*
 * Base class for the dealer window's sub-screens. It holds the dealer picture, the header and
 * bubble text, and the screen the back button leads to, all of which WbHaendlerMenue reads while
 * animating.
 */
using UnityEngine;

public class WbHaendlerMenueScreen : WbBaseBehaviour {
	
	public enum states {
		IN, GO, OUT, OFF, RETURN
	}
	
	public GUIStyle haendlerStyle;
	public string headerText = "";
	public string text = "";
	/// <summary>
	/// OFF here makes the menu's back button close the window and hides its close button.
	/// </summary>
	public WbHaendlerMenue.screens backScreen;

	/// <summary>
	/// Set only from outside through setState; subclasses enable their buttons while it is GO.
	/// </summary>
	protected states state;

	// Screens wait OFF until the menu switches to them
	public virtual void Awake() {
		state = states.OFF;
	}
	
	public virtual void renderMe() {
		
	}
	
	
	public GUIStyle getHaendlerStyle() {
		return haendlerStyle;
	}
	
	public void setState(states state) {
		this.state = state;
	}
	
	public WbHaendlerMenue.screens getBackScreen() {
		return backScreen;
	}
	
	
	public string getText() {
		return text;
	}
	
	public string getHeader() {
		return headerText;
	}
}
