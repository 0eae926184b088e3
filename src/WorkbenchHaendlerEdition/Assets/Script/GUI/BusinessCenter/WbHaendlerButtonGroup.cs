/*
 * Draws a radial menu with Unity's immediate-mode GUI: a main button with up to five small buttons
 * that fan out from behind it while the pointer rests over it. Each frame the caller runs
 * renderMe, which draws the group, works out whether the pointer is over it and reports which
 * buttons are pressed and focused. The caller then runs update, which advances the fade value from
 * that pointer state and the caller's focus flags, and moves the small buttons and their check or
 * cross marks between the folded and fanned positions. A static field lets only one group own the
 * pointer at a time, so overlapping groups do not open together.
 */
using UnityEngine;

public partial class WbHaendlerButtonGroup {
	private GUIStyle mainStyle;
	private GUIStyle mainStyleFocused;
	private GUIStyle mainStyleDisabled;
	private GUIStyle mainShadowStyle;
	private GUIStyle mainShadowStyleFocused;
	private GUIStyle mainShadowStyleDisabled;
	private GUIStyle [] smallButtonStyles;
	private GUIStyle hakenStyle;
	private GUIStyle kreuzStyle;
	private GUIStyle tempStyle = new GUIStyle();
	private Rect mainRect;
	/// <summary>
	/// Offsets from the group position for the folded layout, one per small button. There are five
	/// entries, so a group built with more than five small button styles fails on the index.
	/// </summary>
	private Rect [] localFrom = new Rect [] {new Rect(53,120,28,23),
		new Rect(27,117,28,23),
		new Rect(6,105,28,23),
		new Rect(-3,85,28,23),
		new Rect(9,68,28,23)};
	/// <summary>
	/// Fanned out offsets, matched by index with localFrom. Negative values place buttons to the
	/// left of or above the main button.
	/// </summary>
	private Rect [] localTo = new Rect [] {new Rect(7,122,59,48),
		new Rect(-44,93,59,48),
		new Rect(-48,43,59,48),
		new Rect(-8,6,59,48),
		new Rect(54,-6,59,48)};
	/// <summary>
	/// The same folded and fanned offsets, used for the check or cross mark drawn over each small
	/// button.
	/// </summary>
	private Rect [] localHakenFrom = new Rect [] {new Rect(63,125,16,15),
		new Rect(37,122,16,15),
		new Rect(16,110,16,15),
		new Rect(7,90,16,15),
		new Rect(19,73,16,15)};
	private Rect [] localHakenTo = new Rect [] {new Rect(27,142,41,39),
		new Rect(-24,103,41,39),
		new Rect(-28,53,41,39),
		new Rect(12,16,41,39),
		new Rect(74,4,41,39)};
	/// <summary>
	/// Absolute rectangles built once from the offsets above. act and actHaken hold the
	/// interpolated rectangles that are actually drawn.
	/// </summary>
	private Rect [] from;
	private Rect [] to;
	private Rect [] act;
	private Rect [] fromHaken;
	private Rect [] toHaken;
	private Rect [] actHaken;
	
	/// <summary>
	/// activeRect covers only the main button and opens the group. focusedRect also covers the
	/// fanned out buttons and keeps an open group focused.
	/// </summary>
	private Rect activeRect;
	private Rect focusedRect;
	private bool mouseOver;
	/// <summary>
	/// Fade progress, from 0 when folded to 1 when fully fanned out.
	/// </summary>
	private float fading;
	private bool enabled;
	private int buttonPressed;
	private int buttonFocused;
	private bool[] buttonState;
	/// <summary>
	/// Hold time before closing, counted down at five units per second, so a value of 1 lasts 0.2
	/// seconds.
	/// </summary>
	private float timeout = 3;
	/// <summary>
	/// Shared by all groups: the one group that currently owns the pointer, or null.
	/// </summary>
	private static WbHaendlerButtonGroup groupWithFocus;
	/// <summary>
	/// Reused on every renderMe call, so the caller must read it before the next call.
	/// </summary>
	private int[] returnArguments;
	/// <summary>
	/// Default states for the parameterless renderMe, covering five buttons.
	/// </summary>
	private WbContentAvailability[] standartSmallButtonStates = {WbContentAvailability.Available, WbContentAvailability.Available, WbContentAvailability.Available, WbContentAvailability.Available, WbContentAvailability.Available};
	
	public WbHaendlerButtonGroup (bool enabled, Vector2 position, GUIStyle mainStyle, GUIStyle mainStyleFocused, GUIStyle mainStyleDisabled, GUIStyle [] smallButtonStyles) {
		createButtonGroup(enabled, position, mainStyle, mainStyleFocused, mainStyleDisabled, smallButtonStyles, null, null);
	}
	
	public WbHaendlerButtonGroup (bool enabled, Vector2 position, GUIStyle mainStyle, GUIStyle mainStyleFocused, GUIStyle mainStyleDisabled, GUIStyle [] smallButtonStyles, GUIStyle hakenStyle, GUIStyle kreuzStyle) {
		createButtonGroup(enabled, position, mainStyle, mainStyleFocused, mainStyleDisabled, smallButtonStyles, hakenStyle, kreuzStyle);
	}
	
	/// <summary>
	/// Call each frame after renderMe, because mouseOver comes from the last render. When the group
	/// is disabled or noFocus is set, fading stays frozen, but the rectangles are still recomputed
	/// from it.
	/// </summary>
	public void update (bool isEnabled, bool noFocus, bool hasFocus) {
		enabled = isEnabled;
		if (isEnabled && !noFocus) {
			if (mouseOver || hasFocus) {
				// The opening sound plays only when starting from fully folded.
				if (fading == 0)
					WbGlobalSounds.play(GlobalGuiSounds.buttonRadAuf);
				timeout = 1;
				// At five units per second the group is fully open after 0.2 seconds.
				fading += Time.deltaTime*5;
				if (fading > 1)
					fading = 1;
			} else {
				// Once fully open and no longer hovered, the group waits out the timeout before
				// folding, so a brief exit does not close the menu.
				if (fading == 1 && timeout > 0) {
					timeout -= Time.deltaTime*5;
				} else {
					if (fading == 1)
						WbGlobalSounds.play(GlobalGuiSounds.buttonRadZu);
					fading -= Time.deltaTime*5;
					if (fading < 0)
						fading = 0;
				}
			}
		}
		// SmoothStep eases between folded and fanned. At fading 0.5 the first button's x offset
		// sits midway between 53 and 7, at 30.
		for (int i=0; i<smallButtonStyles.Length; i++) {
			act[i].x = Mathf.SmoothStep(from[i].x, to[i].x, fading);
			act[i].y = Mathf.SmoothStep(from[i].y, to[i].y, fading);
			act[i].width = Mathf.SmoothStep(from[i].width, to[i].width, fading);
			act[i].height = Mathf.SmoothStep(from[i].height, to[i].height, fading);
			actHaken[i].x = Mathf.SmoothStep(fromHaken[i].x, toHaken[i].x, fading);
			actHaken[i].y = Mathf.SmoothStep(fromHaken[i].y, toHaken[i].y, fading);
			actHaken[i].width = Mathf.SmoothStep(fromHaken[i].width, toHaken[i].width, fading);
			actHaken[i].height = Mathf.SmoothStep(fromHaken[i].height, toHaken[i].height, fading);
		}
	}
	public int[] renderMe () {
		return renderMe (standartSmallButtonStates);
	}
	/// <summary>
	/// Returns [pressed, focused], where 0 means none, 1 to n a small button and n+1 the main
	/// button. With five small buttons, hovering the main button gives focused 6; the main button
	/// itself never sets pressed.
	/// </summary>
	public int[] renderMe (WbContentAvailability[] smallButtonStates) {
		buttonPressed = 0;
		buttonFocused = 0;
		// Uses mouseOver from the previous call, before it is recomputed below.
		if ((mouseOver || fading != 0) && enabled) {
			GUI.Label(mainRect, "", mainShadowStyleFocused);
			GUI.Label(mainRect, "", mainStyleFocused);
			buttonFocused = smallButtonStyles.Length+1;
		} else {
			if (enabled) {
				GUI.Label(mainRect, "", mainShadowStyle);
				GUI.Label(mainRect, "", mainStyle);
			} else {
				GUI.Label(mainRect, "", mainShadowStyleDisabled);
				GUI.Label(mainRect, "", mainStyleDisabled);
			}
		}
		
		mouseOver = false;
		Event e = Event.current;
		// A group takes the pointer through its main button only while no group owns it, and then
		// keeps it over the larger focusedRect. An open pop-up blocks both cases.
		if (activeRect.Contains (e.mousePosition) && enabled && groupWithFocus == null && !WbGuiManager.getInstance().isPopUpShown() 
		    || focusedRect.Contains(e.mousePosition) && enabled && groupWithFocus == this && !WbGuiManager.getInstance().isPopUpShown()) {
			groupWithFocus = this;
			mouseOver = true;
			buttonFocused = smallButtonStyles.Length+1;
		}
		
		if (enabled) {
			for (int i=0; i<smallButtonStyles.Length; i++) {
				if (groupWithFocus==this) {
					if (smallButtonStates[i] == WbContentAvailability.Available) {
						// The first returned flag is used as focus and the second as a press. Each
						// is stored as a 1-based index that overrides the main button's focus
						// value.
						buttonState = WbGuiComponents.WbButton(act[i], true, false, smallButtonStyles[i], 0);
						if (buttonState[0])
							buttonFocused = i+1;
						if (buttonState[1])
							buttonPressed = i+1;
					} else if (smallButtonStates[i] == WbContentAvailability.NotAvailable || smallButtonStates[i] == WbContentAvailability.Blocked) {
						WbGuiComponents.WbButton(act[i], false, false, smallButtonStyles[i], 0);
					} else if (smallButtonStates[i] == WbContentAvailability.NotAvailable || smallButtonStates[i] == WbContentAvailability.NoMoney) {
						buttonState = WbGuiComponents.WbButton(act[i], true, false, smallButtonStyles[i], 0);
						GUI.Label(actHaken[i], "", kreuzStyle);
						if (buttonState[0])
							buttonFocused = i+1;
					} else if (smallButtonStates[i] == WbContentAvailability.NotAvailable || smallButtonStates[i] == WbContentAvailability.Owned) {
						WbGuiComponents.WbButton(act[i], false, false, smallButtonStyles[i], 0);
						GUI.Label(actHaken[i], "", hakenStyle);
					}
				} else {
					// Without pointer ownership the small buttons are drawn as plain labels that
					// cannot be clicked. Available ones use the onNormal background and the rest
					// use the normal one.
					if (smallButtonStates[i] == WbContentAvailability.Available) {
						tempStyle.normal.background = smallButtonStyles[i].onNormal.background;
						GUI.Label(act[i], "", tempStyle);
					} else if (smallButtonStates[i] == WbContentAvailability.NotAvailable || smallButtonStates[i] == WbContentAvailability.Blocked) {
						tempStyle.normal.background = smallButtonStyles[i].normal.background;
						GUI.Label(act[i], "", tempStyle);
					} else if (smallButtonStates[i] == WbContentAvailability.NotAvailable || smallButtonStates[i] == WbContentAvailability.NoMoney) {
						tempStyle.normal.background = smallButtonStyles[i].normal.background;
						GUI.Label(act[i], "", tempStyle);
						GUI.Label(actHaken[i], "", kreuzStyle);
					} else if (smallButtonStates[i] == WbContentAvailability.NotAvailable || smallButtonStates[i] == WbContentAvailability.Owned) {
						tempStyle.normal.background = smallButtonStyles[i].normal.background;
						GUI.Label(act[i], "", tempStyle);
						GUI.Label(actHaken[i], "", hakenStyle);
					}
				}
			}
		}
		// Ownership is released once the pointer leaves, so another group can take it.
		if (!mouseOver && groupWithFocus==this) {
			groupWithFocus = null;
		}
		
		returnArguments[0] = buttonPressed;
		returnArguments[1] = buttonFocused;
		return returnArguments;
	}
	/// <summary>
	/// Only the main button styles change; the shadow styles stay those taken from the GUI manager.
	/// </summary>
	public void setTextures(GUIStyle mainStyle,GUIStyle mainStyleFocused,GUIStyle mainStyleDisabled) {
		this.mainStyle = mainStyle;
		this.mainStyleFocused = mainStyleFocused;
		this.mainStyleDisabled = mainStyleDisabled;
	}
	
	// Main button at position, small buttons folded in behind it (from) and fanned out around it (to)
	private void createButtonGroup (bool enabled, Vector2 position, GUIStyle mainStyle, GUIStyle mainStyleFocused, GUIStyle mainStyleDisabled, GUIStyle [] smallButtonStyles, GUIStyle hakenStyle, GUIStyle kreuzStyle) {
		this.enabled = enabled;
		setTextures(mainStyle, mainStyleFocused, mainStyleDisabled);
		this.smallButtonStyles = smallButtonStyles;
		this.hakenStyle = hakenStyle;
		this.kreuzStyle = kreuzStyle;
		mainShadowStyle = WbGuiManager.getInstance().mainShadowStyle;
		mainShadowStyleFocused = WbGuiManager.getInstance().mainShadowStyleFocused;
		mainShadowStyleDisabled = WbGuiManager.getInstance().mainShadowStyleDisabled;
		
		// The main button is fixed at 98 by 166 pixels at the given position.
		mainRect = new Rect(position.x, position.y, 98, 166);
		activeRect = mainRect;
		focusedRect = mainRect;
		from = new Rect[smallButtonStyles.Length];
		to = new Rect[smallButtonStyles.Length];
		act = new Rect[smallButtonStyles.Length];
		fromHaken = new Rect[smallButtonStyles.Length];
		toHaken = new Rect[smallButtonStyles.Length];
		actHaken = new Rect[smallButtonStyles.Length];
		for (int i=0; i<smallButtonStyles.Length; i++) {
			from[i] = new Rect(position.x + localFrom[i].x, position.y + localFrom[i].y, localFrom[i].width, localFrom[i].height);
			to[i] = new Rect(position.x + localTo[i].x, position.y + localTo[i].y, localTo[i].width, localTo[i].height);
			act[i] = from[i];
			fromHaken[i] = new Rect(position.x + localHakenFrom[i].x, position.y + localHakenFrom[i].y, localHakenFrom[i].width, localHakenFrom[i].height);
			toHaken[i] = new Rect(position.x + localHakenTo[i].x, position.y + localHakenTo[i].y, localHakenTo[i].width, localHakenTo[i].height);
			actHaken[i] = fromHaken[i];
			// the focus area also covers the fanned out small buttons
			float xMin = Mathf.Min(focusedRect.x, to[i].x);
			float yMin = Mathf.Min(focusedRect.y, to[i].y);
			float xMax = Mathf.Max(focusedRect.x + focusedRect.width, to[i].x + to[i].width);
			float yMax = Mathf.Max(focusedRect.y + focusedRect.height, to[i].y + to[i].height);
			focusedRect = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}
		returnArguments = new int[2];
	}
}
