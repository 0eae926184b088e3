/*
 * A HAUS card with six buttons: the header comes before base setup, then each object name gets a
 * button from shared styles and the rect and icon styles at its index. Frames are skipped while
 * WAITING; otherwise the base card goes before the buttons.
 */
using UnityEngine;

public class WbSchlafzimmerCard : WbBaumenueCard {
	
	public WbSchlafzimmerCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_02_BUILD_HEADER_SLEEPINGROOM");
		cardType = cardTypes.HAUS;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		// This literal must match objNames' length, since all loops run to objNames.Length while
		// indexing objButtons.
		objButtons = new WbBaumenueButton[6];
		objNames = new string[6];
		objNames[0] = "house_bedroom/Obj_Bed_Bed_B";
		objNames[1] = "house_bedroom/Obj_Bed_Bedside_Lamp_A";
		objNames[2] = "house_bedroom/Obj_Bed_Carpet_A";
		objNames[3] = "house_bedroom/Obj_Bed_Closet_A";
		objNames[4] = "house_bedroom/Obj_Bed_Makeupshelf_A";
		objNames[5] = "house_bedroom/Obj_Bed_Mirror_A";
	
		
		// buttonRects and both icon style arrays need at least six entries.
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
			// Buttons draw relative to cardGroupRect.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}

}
