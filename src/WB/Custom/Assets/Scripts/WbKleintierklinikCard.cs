/*
 * Builds a KLINIK card: the header and category are set before base setup, and eight buttons are
 * then made from shared styles and from the rects and icon styles at matching indices. While the
 * card is not WAITING, each frame updates and draws the base card and then each button, with the
 * buttons grouped inside cardGroupRect.
 */
using UnityEngine;

public class WbKleintierklinikCard : WbBaumenueCard {
	
	public WbKleintierklinikCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_03_BUILD_HEADER_SMALLCLINIC");
		cardType = cardTypes.KLINIK;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		objNames = new string[8];
		objNames[0] = "house_small_clinic/Obj_Scl_Bookshelf_A";
		objNames[1] = "house_small_clinic/Obj_Scl_Medicalposter_A";
		objNames[2] = "house_small_clinic/Obj_Scl_Medicinecabinet_A";
		objNames[3] = "house_small_clinic/Obj_Scl_Operatingtable_B";
		objNames[4] = "house_small_clinic/Obj_Scl_Sinktable_A";
		objNames[5] = "house_small_clinic/Obj_Scl_Tablelamp_A";
		objNames[6] = "house_small_clinic/Obj_Scl_Toolcabinet_A";
		objNames[7] = "house_small_clinic/Obj_Scl_Toolstable_A";
		
		objButtons = new WbBaumenueButton[objNames.Length];
		
		// Indices 0 to 7 are read from buttonRects and both icon style arrays, so each needs eight
		// entries or more.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}
		
	}
	
	public override void wbUpdate () {
		// objNames and objButtons only exist after Start, so it must run before a non-WAITING
		// update.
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
			// Button rects are relative to this group.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}

}
