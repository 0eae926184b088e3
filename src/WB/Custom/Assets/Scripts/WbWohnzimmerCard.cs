/*
 * Sets the header and HAUS category, runs base setup, then creates six buttons, each pairing one
 * object name with the rect and icon styles at the same index. Unless WAITING, each frame updates
 * and renders the base card first and then every button inside the card's group.
 */
using UnityEngine;

public class WbWohnzimmerCard : WbBaumenueCard {
	
	public WbWohnzimmerCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_02_BUILD_HEADER_LIVINGROOM");
		cardType = cardTypes.HAUS;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		
		objNames = new string[6];
		objNames[0] = "house_livingroom/Obj_Liv_Armchair_A";
		objNames[1] = "house_livingroom/Obj_Liv_Couchtable_A";
		objNames[2] = "house_livingroom/Obj_Liv_Sofa_B";
		objNames[3] = "house_livingroom/Obj_Liv_Stereo_A";
		objNames[4] = "house_livingroom/Obj_Liv_Tv_B";
		objNames[5] = "house_livingroom/Obj_Ter_Spinbike_A";
		
		objButtons = new WbBaumenueButton[objNames.Length];
		
		// buttonRects, iconActiveStyles and iconInactiveStyles must each hold at least six entries
		// for these indices.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}
		
	}
	
	public override void wbUpdate () {
		// objNames and objButtons exist only after Start.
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
			// Inside this group, button rects are offset by cardGroupRect.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}
	
}
