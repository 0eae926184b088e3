/*
 * Draws a trader screen that offers six animal toys side by side and buys the chosen toy after a
 * confirmation popup. Each toy is a button whose look and behaviour depend on the toy's
 * availability in WbContentProvider. Awake lays out every rectangle once and formats each toy's
 * price. renderMe redraws all toys on each call, inside the content rectangle of the
 * WbHaendlerMenue component on the same object. A purchase spans two methods: renderMe stores the
 * toy key in toyToBuy, sets buy and opens a two-button popup. wbUpdate then waits until the popup
 * is gone and calls buyToy on a positive answer, or only clears buy otherwise.
 */
using UnityEngine;

public class WbBuyToysScreen : WbHaendlerMenueScreen
{
	//alle Spielsachen
	public GUIStyle catStyle;
	public GUIStyle foalStyle;
	public GUIStyle rabbitStyle;
	public GUIStyle dogStyle;
	public GUIStyle pigStyle;
	public GUIStyle horseStyle;
	
	//Preiseinblendung
	public GUIStyle prizeStyle;
	/// <summary>
	/// Background drawn behind a price label. It is drawn with an empty string, so only the style's
	/// own graphics appear.
	/// </summary>
	public GUIStyle prizeBackStyle;
	
	//Haken-/Kreuzstyles
	public GUIStyle hakenStyle;
	/// <summary>
	/// Marker drawn in the corner of a toy the player cannot afford, while hakenStyle marks a toy
	/// that is already bought.
	/// </summary>
	public GUIStyle kreuzStyle;
	
	//Positionen aller Spielsachen
	private Rect catRect;
	private Rect foalRect;
	private Rect rabbitRect;
	private Rect dogRect;
	private Rect pigRect;
	private Rect horseRect;
	//Positionen aller Preishintergründe
	private Rect catPrizeBackRect;
	private Rect foalPrizeBackRect;
	private Rect rabbitPrizeBackRect;
	private Rect dogPrizeBackRect;
	private Rect pigPrizeBackRect;
	private Rect horsePrizeBackRect;
	//Positionen aller Preise
	private Rect catPrizeRect;
	private Rect foalPrizeRect;
	private Rect rabbitPrizeRect;
	private Rect dogPrizeRect;
	private Rect pigPrizeRect;
	private Rect horsePrizeRect;
	//Positionen aller Haken-/Kreuzstatuse
	private Rect catHakenRect;
	private Rect foalHakenRect;
	private Rect rabbitHakenRect;
	private Rect dogHakenRect;
	private Rect pigHakenRect;
	private Rect horseHakenRect;
	
	//Strings für die Preise
	private string catMoneyString;
	private string foalMoneyString;
	private string rabbitMoneyString;
	private string dogMoneyString;
	private string pigMoneyString;
	private string horseMoneyString;
	
	//für Wenn der Button gedrückt wird
	private bool[] buttonValue;
	
	/// <summary>
	/// Content key of the toy whose price the next renderMe call draws. It must match one of the
	/// six case labels, or no price appears.
	/// </summary>
	private string showPrizeAnimal;
	/// <summary>
	/// Content key handed to WbContentProvider.buyContent. It is set only when an Available toy's
	/// button reports element 1. If two such buttons report in the same call, the later block in
	/// renderMe wins.
	/// </summary>
	private string toyToBuy;
	
	/// <summary>
	/// Pending-purchase flag shared by renderMe and wbUpdate. It stays true from the moment the
	/// popup is opened until wbUpdate reads the answer.
	/// </summary>
	private bool buy;
	/// <summary>
	/// Set by a toy button during one renderMe call, and read and then cleared near the start of
	/// the next call. A price therefore stays visible only while its button keeps reporting element
	/// 0 in successive calls.
	/// </summary>
	private bool showPrize;

	public WbBuyToysScreen ()
		: base ()
	{
		
	}
	
	//Positionen der sechs Spielsachen nebeneinander, Preise aus den Contentdaten
	public override void Awake ()
	{
		// The base class runs first so its own setup is done before this screen fills in its
		// layout.
		base.Awake ();
		
		// The toys sit in one row of 140 by 160 cells, 152 apart (140 wide plus a 12 gap). For
		// example, the dog cell starts at 15 + 3 × 152 = 471. All coordinates are relative to the
		// group opened in renderMe.
		catRect = new Rect (15, 40, 140, 160);
		foalRect = new Rect (167, 40, 140, 160);
		rabbitRect = new Rect (319, 40, 140, 160);
		dogRect = new Rect (471, 40, 140, 160);
		pigRect = new Rect (623, 40, 140, 160);
		horseRect = new Rect (775, 40, 140, 160);
		
		// The price backgrounds share each toy's x and start at 215, which is 15 below the toy's
		// bottom edge (40 + 160 = 200).
		catPrizeBackRect = new Rect (catRect.x, 215, 140, 45);
		foalPrizeBackRect = new Rect (foalRect.x, 215, 140, 45);
		rabbitPrizeBackRect = new Rect (rabbitRect.x, 215, 140, 45);
		dogPrizeBackRect = new Rect (dogRect.x, 215, 140, 45);
		pigPrizeBackRect = new Rect (pigRect.x, 215, 140, 45);
		horsePrizeBackRect = new Rect (horseRect.x, 215, 140, 45);
		
		// Each price text is inset 10 on both sides (10 + 120 + 10 = 140). Vertically it is 7 from
		// the top of its 45-high background, starting at 222 against 215.
		catPrizeRect = new Rect (catRect.x + 10, 222, 120, 30);
		foalPrizeRect = new Rect (foalRect.x + 10, 222, 120, 30);
		rabbitPrizeRect = new Rect (rabbitRect.x + 10, 222, 120, 30);
		dogPrizeRect = new Rect (dogRect.x + 10, 222, 120, 30);
		pigPrizeRect = new Rect (pigRect.x + 10, 222, 120, 30);
		horsePrizeRect = new Rect (horseRect.x + 10, 222, 120, 30);
		
		// The marker's 41-wide box starts 99 into the cell, so its right edge lines up with the
		// toy's right edge (99 + 41 = 140). For the dog cell this spans 570 to 611.
		catHakenRect = new Rect (catRect.x + 99, 45, 41, 39);
		foalHakenRect = new Rect (foalRect.x + 99, 45, 41, 39);
		rabbitHakenRect = new Rect (rabbitRect.x + 99, 45, 41, 39);
		dogHakenRect = new Rect (dogRect.x + 99, 45, 41, 39);
		pigHakenRect = new Rect (pigRect.x + 99, 45, 41, 39);
		horseHakenRect = new Rect (horseRect.x + 99, 45, 41, 39);
		
		// Prices are formatted only here, so a price that changes in the content data later is not
		// shown until Awake runs again.
		catMoneyString = WbHuDButtonRad.getMoneyString (WbContentProvider.getContentData ("pen_cat/Obj_Cat_Toy_Ballofwool").price);
		foalMoneyString = WbHuDButtonRad.getMoneyString (WbContentProvider.getContentData ("pen_foal/Obj_Foal_Toy_Obstacle").price);
		rabbitMoneyString = WbHuDButtonRad.getMoneyString (WbContentProvider.getContentData ("pen_rabbit/Obj_Rabbit_Toy_Carrot").price);
		dogMoneyString = WbHuDButtonRad.getMoneyString (WbContentProvider.getContentData ("pen_dog/Obj_Dog_Toy_Ball").price);
		pigMoneyString = WbHuDButtonRad.getMoneyString (WbContentProvider.getContentData ("pen_pig/Obj_Pig_Toy_Acorn").price);
		// The horse toy is looked up under the pen_foal prefix. This same key is used in renderMe
		// and in the price switch, so all three places must change together.
		horseMoneyString = WbHuDButtonRad.getMoneyString (WbContentProvider.getContentData ("pen_foal/Obj_Horse_Toy_Whip").price);
	}

	public override void wbUpdate ()
	{
		// Nothing happens while no purchase is pending or while the popup is still on screen. The
		// popup's answer is read only once it has been closed.
		if (buy && !WbGuiManager.getInstance ().isPopUpShown ()) {
			// A positive popup answer buys the toy stored in toyToBuy. buyToy clears buy, so the
			// purchase is made only once.
			if (WbGuiManager.getInstance ().getPopUpValue ()) {
					
				buyToy ();
				
			} else {
				// Any other answer drops the pending purchase, so the next click on a toy starts
				// over with a new popup.
				buy = false;
					
			}
		}
		
	}
	
	
	public override void renderMe ()
	{
		//Anfang Content-Bereich
		GUI.BeginGroup (((WbHaendlerMenue)GetComponent (typeof(WbHaendlerMenue))).getContentRect ());
		
		// The price requested by a button in the previous renderMe call is drawn here, before the
		// buttons. An unknown key falls through the switch and draws nothing.
		if (showPrize) {
			switch (showPrizeAnimal) {
			case "pen_cat/Obj_Cat_Toy_Ballofwool":
				GUI.Label (catPrizeBackRect, "", prizeBackStyle);
				GUI.Label (catPrizeRect, catMoneyString, prizeStyle);
				break;
			case "pen_foal/Obj_Foal_Toy_Obstacle":
				GUI.Label (foalPrizeBackRect, "", prizeBackStyle);
				GUI.Label (foalPrizeRect, foalMoneyString, prizeStyle);
				break;
			case "pen_rabbit/Obj_Rabbit_Toy_Carrot":
				GUI.Label (rabbitPrizeBackRect, "", prizeBackStyle);
				GUI.Label (rabbitPrizeRect, rabbitMoneyString, prizeStyle);
				break;
			case "pen_dog/Obj_Dog_Toy_Ball":
				GUI.Label (dogPrizeBackRect, "", prizeBackStyle);
				GUI.Label (dogPrizeRect, dogMoneyString, prizeStyle);
				break;
			case "pen_pig/Obj_Pig_Toy_Acorn":
				GUI.Label (pigPrizeBackRect, "", prizeBackStyle);
				GUI.Label (pigPrizeRect, pigMoneyString, prizeStyle);
				break;
			case "pen_foal/Obj_Horse_Toy_Whip":
				GUI.Label (horsePrizeBackRect, "", prizeBackStyle);
				GUI.Label (horsePrizeRect, horseMoneyString, prizeStyle);
				break;	
			}
		}
		
		// Clearing showPrize here means it survives only if a button below sets it again in this
		// call.
		showPrize = false;
		
		//Anfang Haender-Content		
		//CAT
		if (WbContentProvider.getContentData ("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability () == WbContentAvailability.Available) {
			// buyable
			
			buttonValue = WbGuiComponents.WbButton (catRect, state == WbHaendlerMenueScreen.states.GO, false, catStyle, 0, "", "", WbButtonType.traderButton);
			// buttonValue is overwritten by every toy block, so it is read right after each
			// WbButton call. Element 1 starts a purchase, and element 0 is checked only when
			// element 1 is not set.
			if (buttonValue [1]) {
				//Etwas wird gekauft
				toyToBuy = "pen_cat/Obj_Cat_Toy_Ballofwool";
				// buy and toyToBuy are set together with opening the popup. wbUpdate relies on all
				// three being in place.
				buy = true;
				// Two popup buttons are shown; wbUpdate later reads the player's choice through
				// getPopUpValue.
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("02_TRADE_POPUP_HEADER"), WbTextProvider.getText ("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			} else if (buttonValue [0]) {
				showPrizeAnimal = "pen_cat/Obj_Cat_Toy_Ballofwool";
				showPrize = true;
			}
		} else if (WbContentProvider.getContentData ("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability () == WbContentAvailability.NotAvailable ||
            WbContentProvider.getContentData ("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability () == WbContentAvailability.Blocked) {
			// inbuyable
			WbGuiComponents.WbButton (catRect, false, false, catStyle, 0, "", "", WbButtonType.traderButton);
		} else if (WbContentProvider.getContentData ("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability () == WbContentAvailability.NoMoney) {
			// A toy the player cannot afford gets true as the second argument whatever the screen
			// state is. Only element 0 is checked, so it can show its price but never starts a
			// purchase.
			buttonValue = WbGuiComponents.WbButton (catRect, true, false, catStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [0]) {
				showPrizeAnimal = "pen_cat/Obj_Cat_Toy_Ballofwool";
				showPrize = true;
			}
			// The cross is drawn after the button so it lies over the toy's corner.
			GUI.Label (catHakenRect, "", kreuzStyle);
		} else if (WbContentProvider.getContentData ("pen_cat/Obj_Cat_Toy_Ballofwool").getAvailability () == WbContentAvailability.Bought) {
			// already bought
			WbGuiComponents.WbButton (catRect, false, false, catStyle, 0, "", "", WbButtonType.traderButton);
			// A bought toy gets false as the second argument and a check mark. Its button result
			// is not read, so it shows no price.
			GUI.Label (catHakenRect, "", hakenStyle);
		}
		
		
		
		// FOAL
		if (WbContentProvider.getContentData ("pen_foal/Obj_Foal_Toy_Obstacle").getAvailability () == WbContentAvailability.Available) {
			// The foal block repeats the cat logic with the foal key, rectangles and style. The
			// availability branches are Available, NotAvailable or Blocked, NoMoney and Bought;
			// any other value draws nothing for this toy.
			buttonValue = WbGuiComponents.WbButton (foalRect, state == WbHaendlerMenueScreen.states.GO, false, foalStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [1]) {
				toyToBuy = "pen_foal/Obj_Foal_Toy_Obstacle";
				buy = true;
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("02_TRADE_POPUP_HEADER"), WbTextProvider.getText ("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			} else if (buttonValue [0]) {
				showPrizeAnimal = "pen_foal/Obj_Foal_Toy_Obstacle";
				showPrize = true;
			}
		} else if (WbContentProvider.getContentData ("pen_foal/Obj_Foal_Toy_Obstacle").getAvailability () == WbContentAvailability.NotAvailable ||
            WbContentProvider.getContentData ("pen_foal/Obj_Foal_Toy_Obstacle").getAvailability () == WbContentAvailability.Blocked) {
			// inbuyable
			WbGuiComponents.WbButton (foalRect, false, false, foalStyle, 0, "", "", WbButtonType.traderButton);
		} else if (WbContentProvider.getContentData ("pen_foal/Obj_Foal_Toy_Obstacle").getAvailability () == WbContentAvailability.NoMoney) {
			// As with the cat, a foal the player cannot afford can only show its price.
			buttonValue = WbGuiComponents.WbButton (foalRect, true, false, foalStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [0]) {
				showPrizeAnimal = "pen_foal/Obj_Foal_Toy_Obstacle";
				showPrize = true;
			}
			GUI.Label (foalHakenRect, "", kreuzStyle);
		} else if (WbContentProvider.getContentData ("pen_foal/Obj_Foal_Toy_Obstacle").getAvailability () == WbContentAvailability.Bought) {
			// already bought
			WbGuiComponents.WbButton (foalRect, false, false, foalStyle, 0, "", "", WbButtonType.traderButton);
			GUI.Label (foalHakenRect, "", hakenStyle);
		}
		
		
		// RABBIT
		if (WbContentProvider.getContentData ("pen_rabbit/Obj_Rabbit_Toy_Carrot").getAvailability () == WbContentAvailability.Available) {
			// Rabbit block, with the same branch order as the cat. Each else-if fetches the
			// content data again instead of reusing the first result.
			buttonValue = WbGuiComponents.WbButton (rabbitRect, state == WbHaendlerMenueScreen.states.GO, false, rabbitStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [1]) {
				toyToBuy = "pen_rabbit/Obj_Rabbit_Toy_Carrot";
				buy = true;
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("02_TRADE_POPUP_HEADER"), WbTextProvider.getText ("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			} else if (buttonValue [0]) {
				showPrizeAnimal = "pen_rabbit/Obj_Rabbit_Toy_Carrot"; 
				showPrize = true;
			}
		} else if (WbContentProvider.getContentData ("pen_rabbit/Obj_Rabbit_Toy_Carrot").getAvailability () == WbContentAvailability.NotAvailable ||
            WbContentProvider.getContentData ("pen_rabbit/Obj_Rabbit_Toy_Carrot").getAvailability () == WbContentAvailability.Blocked) {
			// inbuyable
			WbGuiComponents.WbButton (rabbitRect, false, false, rabbitStyle, 0, "", "", WbButtonType.traderButton);
		} else if (WbContentProvider.getContentData ("pen_rabbit/Obj_Rabbit_Toy_Carrot").getAvailability () == WbContentAvailability.NoMoney) {
			buttonValue = WbGuiComponents.WbButton (rabbitRect, true, false, rabbitStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [0]) {
				showPrizeAnimal = "pen_rabbit/Obj_Rabbit_Toy_Carrot";
				showPrize = true;
			}
			GUI.Label (rabbitHakenRect, "", kreuzStyle);
		} else if (WbContentProvider.getContentData ("pen_rabbit/Obj_Rabbit_Toy_Carrot").getAvailability () == WbContentAvailability.Bought) {
			// already bought
			WbGuiComponents.WbButton (rabbitRect, false, false, rabbitStyle, 0, "", "", WbButtonType.traderButton);
			GUI.Label (rabbitHakenRect, "", hakenStyle);
		}
	
	
		// DOG
		if (WbContentProvider.getContentData ("pen_dog/Obj_Dog_Toy_Ball").getAvailability () == WbContentAvailability.Available) {
			// Dog block. The second WbButton argument is true only while the screen state is
			// states.GO, so the same toy is drawn differently in other states.
			buttonValue = WbGuiComponents.WbButton (dogRect, state == WbHaendlerMenueScreen.states.GO, false, dogStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [1]) {
				toyToBuy = "pen_dog/Obj_Dog_Toy_Ball";
				buy = true;
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("02_TRADE_POPUP_HEADER"), WbTextProvider.getText ("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			} else if (buttonValue [0]) {
				showPrizeAnimal = "pen_dog/Obj_Dog_Toy_Ball";
				showPrize = true;
			}
		} else if (WbContentProvider.getContentData ("pen_dog/Obj_Dog_Toy_Ball").getAvailability () == WbContentAvailability.NotAvailable ||
            WbContentProvider.getContentData ("pen_dog/Obj_Dog_Toy_Ball").getAvailability () == WbContentAvailability.Blocked) {
			// inbuyable
			WbGuiComponents.WbButton (dogRect, false, false, dogStyle, 0, "", "", WbButtonType.traderButton);
		} else if (WbContentProvider.getContentData ("pen_dog/Obj_Dog_Toy_Ball").getAvailability () == WbContentAvailability.NoMoney) {
			buttonValue = WbGuiComponents.WbButton (dogRect, true, false, dogStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [0]) {
				showPrizeAnimal = "pen_dog/Obj_Dog_Toy_Ball";
				showPrize = true;
			}
			GUI.Label (dogHakenRect, "", kreuzStyle);
		} else if (WbContentProvider.getContentData ("pen_dog/Obj_Dog_Toy_Ball").getAvailability () == WbContentAvailability.Bought) {
			// already bought
			WbGuiComponents.WbButton (dogRect, false, false, dogStyle, 0, "", "", WbButtonType.traderButton);
			GUI.Label (dogHakenRect, "", hakenStyle);
		}
		
		
		//PIG
		if (WbContentProvider.getContentData ("pen_pig/Obj_Pig_Toy_Acorn").getAvailability () == WbContentAvailability.Available) {
			// Pig block, following the same pattern as the blocks above.
			buttonValue = WbGuiComponents.WbButton (pigRect, state == WbHaendlerMenueScreen.states.GO, false, pigStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [1]) {
				toyToBuy = "pen_pig/Obj_Pig_Toy_Acorn";
				buy = true;
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("02_TRADE_POPUP_HEADER"), WbTextProvider.getText ("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			} else if (buttonValue [0]) {
				showPrizeAnimal = "pen_pig/Obj_Pig_Toy_Acorn";
				showPrize = true;
			}
		} else if (WbContentProvider.getContentData ("pen_pig/Obj_Pig_Toy_Acorn").getAvailability () == WbContentAvailability.NotAvailable ||
            WbContentProvider.getContentData ("pen_pig/Obj_Pig_Toy_Acorn").getAvailability () == WbContentAvailability.Blocked) {
			// inbuyable
			WbGuiComponents.WbButton (pigRect, false, false, pigStyle, 0, "", "", WbButtonType.traderButton);
		} else if (WbContentProvider.getContentData ("pen_pig/Obj_Pig_Toy_Acorn").getAvailability () == WbContentAvailability.NoMoney) {
			buttonValue = WbGuiComponents.WbButton (pigRect, true, false, pigStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [0]) {
				showPrizeAnimal = "pen_pig/Obj_Pig_Toy_Acorn";
				showPrize = true;
			}
			GUI.Label (pigHakenRect, "", kreuzStyle);
		} else if (WbContentProvider.getContentData ("pen_pig/Obj_Pig_Toy_Acorn").getAvailability () == WbContentAvailability.Bought) {
			// already bought
			WbGuiComponents.WbButton (pigRect, false, false, pigStyle, 0, "", "", WbButtonType.traderButton);
			GUI.Label (pigHakenRect, "", hakenStyle);
		}
	
	
		//HORSE
		if (WbContentProvider.getContentData ("pen_foal/Obj_Horse_Toy_Whip").getAvailability () == WbContentAvailability.Available) {
			// Horse block. It uses the pen_foal key that Awake and the price switch also use.
			buttonValue = WbGuiComponents.WbButton (horseRect, state == WbHaendlerMenueScreen.states.GO, false, horseStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [1]) {
				toyToBuy = "pen_foal/Obj_Horse_Toy_Whip";
				buy = true;
				WbGuiManager.getInstance ().showPopUp (WbTextProvider.getText ("02_TRADE_POPUP_HEADER"), WbTextProvider.getText ("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			} else if (buttonValue [0]) {
				showPrizeAnimal = "pen_foal/Obj_Horse_Toy_Whip";
				showPrize = true;
			}
		} else if (WbContentProvider.getContentData ("pen_foal/Obj_Horse_Toy_Whip").getAvailability () == WbContentAvailability.NotAvailable ||
            WbContentProvider.getContentData ("pen_foal/Obj_Horse_Toy_Whip").getAvailability () == WbContentAvailability.Blocked) {
			// inbuyable
			WbGuiComponents.WbButton (horseRect, false, false, horseStyle, 0, "", "", WbButtonType.traderButton);
		} else if (WbContentProvider.getContentData ("pen_foal/Obj_Horse_Toy_Whip").getAvailability () == WbContentAvailability.NoMoney) {
			buttonValue = WbGuiComponents.WbButton (horseRect, true, false, horseStyle, 0, "", "", WbButtonType.traderButton);
			if (buttonValue [0]) {
				showPrizeAnimal = "pen_foal/Obj_Horse_Toy_Whip";
				showPrize = true;
			}
			GUI.Label (horseHakenRect, "", kreuzStyle);
		} else if (WbContentProvider.getContentData ("pen_foal/Obj_Horse_Toy_Whip").getAvailability () == WbContentAvailability.Bought) {
			// already bought
			WbGuiComponents.WbButton (horseRect, false, false, horseStyle, 0, "", "", WbButtonType.traderButton);
			GUI.Label (horseHakenRect, "", hakenStyle);
		}
		
		//Ende Haender-Content
		//Ende Content-Bereich
		GUI.EndGroup ();
		
	}
	
	
	private void buyToy ()
	{
		// The purchase goes through WbContentProvider with the stored key. The next renderMe call
		// then shows whatever availability the provider reports for that toy.
		WbContentProvider.buyContent (toyToBuy);
		
		// Clearing the flag stops wbUpdate from buying again on each later update while the last
		// popup answer is still positive.
		buy = false;
		
	}
	
}
