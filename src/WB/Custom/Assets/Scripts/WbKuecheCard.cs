/*
 * Sets up a HAUS card with four buttons: the header comes before base setup, then each object name
 * gets a button built from shared styles and per-index rect and icons. Update and render skip the
 * card while WAITING and otherwise handle the base card before the buttons.
 */
using UnityEngine;

public class WbKuecheCard : WbBaumenueCard {
	
	public WbKuecheCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_02_BUILD_HEADER_KITCHEN");
		cardType = cardTypes.HAUS;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		// This fixed size must equal objNames.Length, because every loop indexes objButtons by the
		// name count.
		objButtons = new WbBaumenueButton[4];
		objNames = new string[4];
		objNames[0] = "house_kitchen/Obj_Kitchen_Dinette_B";
		objNames[1] = "house_kitchen/Obj_Kitchen_Fridge_B";
		objNames[2] = "house_kitchen/Obj_Kitchen_Kitchen_A";
		objNames[3] = "house_kitchen/Obj_Kitchen_Microwave_A";
		
		
		// buttonRects and both icon style arrays need at least four entries.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}
		
	}
	
	public override void wbUpdate () {
		if (state != states.WAITING) {
			base.wbUpdate();
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].update();
			}
		}
	}
	
	public override void renderMe ()
	{
	
		if (state != states.WAITING) {
			base.renderMe();
			// Button rects are relative to cardGroupRect.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}

}
