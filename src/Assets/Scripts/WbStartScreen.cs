/*
 * Entry page of the dealer window, with five department buttons for keeper, toys, food, tools and
 * books. Each click asks WbHaendlerMenue to switch deeper to that department's screen. Drawing
 * happens inside the menu's content rect, which is still growing during OPEN, so the group clips
 * the buttons until the frame is fully open.
 */
using UnityEngine;

public class WbStartScreen : WbHaendlerMenueScreen {
	
	
	private Rect kepRect;
	private Rect toyRect;
	private Rect foodRect;
	private Rect instrumentRect;
	private Rect bookRect;
	
	
	public GUIStyle kepStyle;
	public GUIStyle toyStyle;
	public GUIStyle foodStyle;
	public GUIStyle instrumentStyle;
	public GUIStyle bookStyle;
	
	
	// Five department buttons side by side in the content area
	public override void Awake() {
		base.Awake();
		// Buttons are 160 px wide on a 185 px pitch, x = 15 + 185 * k; the last one ends at 915,
		// inside the 930 px content width.
		kepRect = new Rect(15, 50, 160, 250);
		toyRect = new Rect(200, 50, 160, 250);
		foodRect = new Rect(385, 50, 160, 250);
		instrumentRect = new Rect(570, 50, 160, 250);
		bookRect = new Rect(755, 50, 160, 250);
	}
	

	public override void wbUpdate() {
		
	}
	
	
	public override void renderMe() {
		GUI.BeginGroup(((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).getContentRect());
		
		// Clicks count only in GO, so a button cannot start a switch while the menu is still
		// animating in.
		if(WbGuiComponents.WbButton(kepRect, state == states.GO, false, kepStyle, 0, "", WbTextProvider.getText("02_TRADE_TT_KEEP"), WbButtonType.traderButton)[1])
			((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.HIREKEEPER, WbHaendlerMenue.directions.DEEPER);
		
		if(WbGuiComponents.WbButton(toyRect, state == states.GO, false, toyStyle, 0, "", WbTextProvider.getText("02_TRADE_TT_TOYS"), WbButtonType.traderButton)[1])
			((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYTOYS, WbHaendlerMenue.directions.DEEPER);
		
		// The food button leads to the FOOD screen, not straight to BUYFOOD.
		if(WbGuiComponents.WbButton(foodRect, state == states.GO, false, foodStyle, 0, "", WbTextProvider.getText("02_TRADE_TT_FEED"), WbButtonType.traderButton)[1])
			((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.FOOD, WbHaendlerMenue.directions.DEEPER);
		
		if(WbGuiComponents.WbButton(instrumentRect, state == states.GO, false, instrumentStyle, 0, "", WbTextProvider.getText("02_TRADE_TT_TOOLS"), WbButtonType.traderButton)[1])
			((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYINSTRUMENTS, WbHaendlerMenue.directions.DEEPER);
		
		if(WbGuiComponents.WbButton(bookRect, state == states.GO, false, bookStyle, 0, "", WbTextProvider.getText("02_TRADE_TT_BOOKS"), WbButtonType.traderButton)[1])
			((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYBOOKS, WbHaendlerMenue.directions.DEEPER);
		
		GUI.EndGroup();
	}
}
