/*
 * Groups GUIStyle fields in one component. WbMainMenuScreen fetches it with GetComponent in Awake
 * and reads the header, background and return-button styles when drawing.
 */
using UnityEngine;

public class WbMainMenuGUIStyleProvider : WbBaseBehaviour
{
	public GUIStyle headerStyle;

	public GUIStyle mainBackStyle;

	public GUIStyle returnButtonStyle;

	public GUIStyle normalButtonStyle;

	public GUIStyle normalMitRandButtonStyle;

	public GUIStyle rosaCardStyle;

	public GUIStyle profileButtonStyle;

	public GUIStyle profileButtonUpperTextStyle;

	public GUIStyle profileButtonMiddleTextStyle;

	public GUIStyle profileButtonLowerTextStyle;

	public GUIStyle valueBack;
}
