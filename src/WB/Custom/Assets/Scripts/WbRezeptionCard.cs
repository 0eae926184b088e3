/*
 * A KLINIK card whose Start sets the header and category, runs base setup, and builds eight
 * buttons from the object names plus the per-index rects and icon styles. Update and render do
 * nothing while WAITING; otherwise the base card is handled before each button, and the buttons
 * are drawn inside cardGroupRect.
 */
using UnityEngine;

public class WbRezeptionCard : WbBaumenueCard {
	
	public WbRezeptionCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_03_BUILD_HEADER_RECEPTION");
		cardType = cardTypes.KLINIK;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		objNames = new string[8];
		objNames[0] = "house_reception/Obj_Rec_Armchairs_A";
		objNames[1] = "house_reception/Obj_Rec_Bookshelf_A";
		objNames[2] = "house_reception/Obj_Rec_Carpet_A";
		objNames[3] = "house_reception/Obj_Rec_Chair_A";
		objNames[4] = "house_reception/Obj_Rec_Counter_B";
		objNames[5] = "house_reception/Obj_Rec_Dispenser_A";
		objNames[6] = "house_reception/Obj_Rec_Plants_A";
		objNames[7] = "house_reception/Obj_Rec_Table_A";
		
		objButtons = new WbBaumenueButton[objNames.Length];
		
		// Indices up to 7 are read from the rect and both icon style arrays, so all three need at
		// least eight entries.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}
		
	}
	
	public override void wbUpdate () {
		// Needs Start to have run first, because only Start fills the arrays looped here.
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
			// Button positions are relative to cardGroupRect.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}
	
}
