/*
 * Offers a keeper for hire on a single card showing the daily wage and a hire button. Clicking the
 * button opens a yes/no popup and sets hire. wbUpdate waits until the popup has closed, then buys
 * the keeper if the answer was yes. The button is enabled only while the keeper is Available, at
 * least one of five pens is bought, and the screen is in GO; otherwise it is drawn disabled, with
 * a cross for NoMoney or a tick for Bought.
 */
using UnityEngine;

public class WbHireKeeperScreen : WbHaendlerMenueScreen {
	
	private bool[] buttonValue;
	/// <summary>
	/// Stays true from the click until the popup's answer has been handled, so wbUpdate acts
	/// exactly once per popup.
	/// </summary>
	private bool hire;
	
	private Rect starRect;
	private Rect backRect;
	private Rect kepRect;
	private Rect kaufenRect;
	private Rect gehaltRect;
	private Rect hakenRect;
	private string moneyString;
	
	public GUIStyle stars;
	public GUIStyle back;
	public GUIStyle kep;
	public GUIStyle kaufen;
	public GUIStyle gehalt;
	public GUIStyle hakenStyle;
	public GUIStyle kreuzStyle;
	
	
	// Keeper card in the middle of the content; the salary label shows the daily wage (the keeper's content price)
	public override void Awake() {
		base.Awake();
		backRect = new Rect(250, 20, 430, 330);
		starRect = new Rect(270, 30, 120, 30);
		kepRect = new Rect(280, 70, 180, 240);
		gehaltRect = new Rect(480, 120, 180, 40);
		kaufenRect = new Rect(480, 260, 150, 45);
		hakenRect = new Rect(640, 255, 41, 39);
		moneyString = WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").price);
	}
	
	
	public override void wbUpdate() {
		// This acts only after the popup is gone, so the stored popup value is the answer to this
		// screen's question.
		if(hire && !WbGuiManager.getInstance().isPopUpShown()) {
			if(WbGuiManager.getInstance().getPopUpValue())
				hireKeeper();
			else
				hire = false;
		}
	}
	
	public override void renderMe() {
		GUI.BeginGroup(((WbHaendlerMenue)GetComponent(typeof(WbHaendlerMenue))).getContentRect());
		
		GUI.Label(starRect, "", stars);
		GUI.Label(backRect, "", back);
		GUI.Label(kepRect, "", kep);
		GUI.Label(gehaltRect, moneyString, gehalt);
		
		// An enabled button requires Available and at least one bought pen, and it reacts to
		// clicks only in GO.
		if(WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.Available && penAvailable()) {	
			buttonValue = WbGuiComponents.WbButton(kaufenRect, state == states.GO, false, kaufen, 10, WbTextProvider.getText("02_03_TRADE_KEEP_BUTTON_HIRE"));
			// Index 1 of the button result is what opens the confirmation popup.
			if(buttonValue[1]) {
				WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("02_03_TRADE_POPUP_HEADER"), WbTextProvider.getText("02_03_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.KEEPER, WbPopup.itemToShow.NONE);
				hire = true;
			}
		}
		
		else if(WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.NotAvailable ||
			WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.Blocked ||
			!penAvailable()) {
			buttonValue = WbGuiComponents.WbButton(kaufenRect, false, false, kaufen, 10, WbTextProvider.getText("02_03_TRADE_KEEP_BUTTON_HIRE"));
		}
		
		else if(WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.NoMoney) {
			buttonValue = WbGuiComponents.WbButton(kaufenRect, false, false, kaufen, 10, WbTextProvider.getText("02_03_TRADE_KEEP_BUTTON_HIRE"));
			GUI.Label(hakenRect, "", kreuzStyle);
		}	
		
		else if(WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability() == WbContentAvailability.Bought) {
			buttonValue = WbGuiComponents.WbButton(kaufenRect, false, false, kaufen, 10, WbTextProvider.getText("02_03_TRADE_KEEP_BUTTON_HIRE"));
			GUI.Label(hakenRect, "", hakenStyle);
		}			

		
		GUI.EndGroup();
	}
	
	private bool penAvailable() {
		// True as soon as any one of the five pen types is bought.
		return (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A").getAvailability() == WbContentAvailability.Bought ||
				WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A").getAvailability() == WbContentAvailability.Bought || 
				WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A").getAvailability() == WbContentAvailability.Bought || 
				WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A").getAvailability() == WbContentAvailability.Bought || 
				WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A").getAvailability() == WbContentAvailability.Bought);
	}
	
	private void hireKeeper() {
		// hire is cleared right after buying so that wbUpdate does not buy again on the next
		// frame.
		WbContentProvider.buyContent("human_keeper/Obj_Human_Keeper");
		hire = false;
	}
}
