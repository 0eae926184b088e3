using UnityEngine;

/// <summary>
/// Build-menu card for bathroom objects, with one button per entry in objNames.
/// </summary>
public class WbBadCard : WbBaumenueCard {
	//constructor

	public WbBadCard() : base(){
	}
	
	
	/// <summary>
	/// headerText and cardType are assigned before base.Start() runs, so they are already set while
	/// it executes.
	/// </summary>
	public override void Start(){

		//set card headerText		
		headerText = WbTextProvider.getText("04_02_BUILD_HEADER_BATHROOM");
		
		//inform the right manager for the card
		cardType = cardTypes.HAUS;
		
		base.Start();
		
		// The size must be at least objNames.Length, because the loops index by that length.
		// buttonRects and both icon style arrays need as many entries.
		objButtons = new WbBaumenueButton[4];

		objNames = new string[]{
				"house_bathroom/Obj_Bat_Bathtub_A", 
				"house_bathroom/Obj_Bat_Carpet_A", 
				"house_bathroom/Obj_Bat_Curtain_A", 
				"house_bathroom/Obj_Bat_Picture_A"


		};

		//create buttons
		for(int i = 0; i < objNames.Length; i++){
			objButtons[i] = new WbBaumenueButton(buttonRects[i],	guiStyleProvider.buttonStyle, 
																	guiStyleProvider.disabledLayerStyle, 
																	guiStyleProvider.preisSchildStyle, 
																	guiStyleProvider.hakenStyle, 
																	guiStyleProvider.crossStyle,
																	iconActiveStyles[i],
																	iconInactiveStyles[i],
																	objNames[i]);
		}
	}
	
	public override void wbUpdate(){
		//only do this if actual not off
		if(state != states.OFF){
		
			//update controls
			base.wbUpdate();
			
			//update objButtons
			for(int i = 0; i < objNames.Length; i++){
				objButtons[i].update();
			}
		
		}
	}
	
	public override void renderMe(){
		//only do this if actual not off
		if(state != states.OFF){
			
			//call slides rendering
			base.renderMe();
			
			//open the card group
			GUI.BeginGroup(cardGroupRect);
			
				for(int i = 0; i < objNames.Length; i++){
					objButtons[i].renderMe();
				}

			//close the card rend group
			GUI.EndGroup();	
		}
	}

}
