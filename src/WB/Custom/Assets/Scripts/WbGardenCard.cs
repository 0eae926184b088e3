/*
 * Fills a GARTEN card: the header is set before base setup, then one button is made for each of
 * the eight object names. When the card is not WAITING, update and render run the base card first
 * and then every button, with buttons drawn inside the card's group.
 */
using UnityEngine;

public class WbGardenCard : WbBaumenueCard {
	
	public WbGardenCard()
	{
	}
	
	public override void Start() {
		headerText = WbTextProvider.getText("04_04_BUILD_HEADER_GARDEN");
		cardType = cardTypes.GARTEN;
		
		// Attention! This method needs to be called AFTER the header is set!!
		base.Start();
		
		objNames = new string[8];
		objNames[0] = "house_terrace/Obj_Ter_Fountain_A";
		objNames[1] = "house_terrace/Obj_Ter_Grill_A";
		objNames[2] = "house_terrace/Obj_Ter_Lounge_A";
		objNames[3] = "house_terrace/Obj_Ter_Pond_A";
		objNames[4] = "house_terrace/Obj_Ter_Sculptures_A";
		objNames[5] = "house_terrace/Obj_Ter_Streetlights_A";
		objNames[6] = "house_terrace/Obj_Ter_Sunshade_A";
		objNames[7] = "house_terrace/Obj_Ter_Windmill_A";
		
		objButtons = new WbBaumenueButton[objNames.Length];
		
		// buttonRects, iconActiveStyles and iconInactiveStyles are indexed up to 7, so each must
		// hold at least eight entries or an index error is thrown.
		for (int i = 0; i < objNames.Length; i++) {
			objButtons[i] = new WbBaumenueButton(buttonRects[i], guiStyleProvider.buttonStyle, guiStyleProvider.disabledLayerStyle, guiStyleProvider.preisSchildStyle, 
				guiStyleProvider.hakenStyle, guiStyleProvider.crossStyle, iconActiveStyles[i], iconInactiveStyles[i], objNames[i]);
		}
		
	}
	
	public override void wbUpdate () {
		// Skipping WAITING keeps the buttons idle until the card leaves that state.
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
			// Buttons are positioned relative to cardGroupRect.
			GUI.BeginGroup(cardGroupRect);
			for (int i = 0; i < objNames.Length; i++) {
				objButtons[i].renderMe();
			}
			GUI.EndGroup();
		}
	}

}
