/*
 * Holds the GUI styles shared by the build menu and its cards; each of them fetches this component
 * from its own GameObject with GetComponent.
 */
using UnityEngine;

public class WbBaumenueGuiStyleProvider : WbBaseBehaviour
{

	//--- styles for the card background
	public GUIStyle penCardBackStyle;
	public GUIStyle roomCardBackStyle;
	public GUIStyle klinikCardBackStyle;
	public GUIStyle seperatorStyle;
	public GUIStyle mainBackStyle;
	public GUIStyle preisSchildStyle;
	public GUIStyle hakenStyle;
	public GUIStyle crossStyle;
	public GUIStyle buttonStyle;
	public GUIStyle disabledLayerStyle;
	public GUIStyle headerIconBackStyle;
}
