/*
 * A KLINIK card with eight buttons, one per object name, created after the header and category are
 * set and base setup has run. Each button uses the rect and icon styles at its own index. Per
 * frame, unless WAITING, the base card is updated and drawn before the buttons, which render
 * inside cardGroupRect.
 */
using UnityEngine;

public class WbPferdeklinikCard : WbBaumenueCard {
	
	public WbPferdeklinikCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_03_BUILD_HEADER_BIGCLINIC");
		cardType = cardTypes.KLINIK;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		objNames = new string[8];
		objNames[0] = "house/Obj_Out_House_Clinic";
		objNames[1] = "house_big_clinic/Obj_Bcl_Operatingtable_B";
		objNames[2] = "house_big_clinic/Obj_Bcl_Bookshelf_A";
		objNames[3] = "house_big_clinic/Obj_Bcl_Medicinecabinet_A";
		objNames[4] = "house_big_clinic/Obj_Bcl_Sink_A";
		objNames[5] = "house_big_clinic/Obj_Bcl_Tablelamp_A";
		objNames[6] = "house_big_clinic/Obj_Bcl_Toolcabinet_A";
		objNames[7] = "house_big_clinic/Obj_Bcl_Toolstable_A";
		
		objButtons = new WbBaumenueButton[objNames.Length];
		
		// Reads indices 0 to 7 of buttonRects and both icon style arrays, which must be long
		// enough.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}
		
	}
	
	public override void wbUpdate () {
		// Start must have filled objNames before the card leaves WAITING.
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
			// The group offsets every button rect.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}

}
