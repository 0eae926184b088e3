/*
 * Sets the header text and GEHEGE category, runs the base setup, then builds one button per object
 * name. On each frame the base card updates and draws before its buttons, and nothing happens
 * while the card is WAITING.
 */
using UnityEngine;

public class WbCatPenCard : WbBaumenueCard {

	public WbCatPenCard()
	{
	}

	public override void Start() {
		headerText = WbTextProvider.getText("04_01_BUILD_HEADER_PEN_CAT");
		cardType = cardTypes.GEHEGE;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
				
		objNames = new string[7];
		objNames[0] = "pen_cat/Obj_Pen_Cat_A";
		objNames[1] = "pen_cat/Obj_Pen_Cat_B";
		objNames[2] = "pen_cat/Obj_Pen_Cat_C";
		objNames[3] = "pen_cat/Obj_Pen_Cat_A_Ext_Cattree";
		objNames[4] = "pen_cat/Obj_Pen_Cat_A_Ext_House";
		objNames[5] = "pen_cat/Obj_Pen_Cat_B_Ext_Climbingtree";
		objNames[6] = "pen_cat/Obj_Pen_Cat_C_Ext_Cattreeball";

		objButtons = new WbBaumenueButton[objNames.Length];
		
		// buttonRects and both icon style arrays are read at index i, so each needs at least as
		// many entries as objNames, seven here.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}

	}

	public override void wbUpdate () {
		// Start must have run first, because objNames and objButtons are only filled there.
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
			// Button rects are taken relative to cardGroupRect inside this group.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}
	
}
