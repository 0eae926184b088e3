/*
 * Runs a trader screen where the player drags feed bags from a shelf into a shopping cart, then
 * buys the whole cart in one confirmed purchase. setValues picks the animal and feed type and
 * reloads stock and price. renderMe turns pointer input into drag, drop and bought states, and
 * wbUpdate moves the bag and slides the shelf bags in. A bag that lands in the cart is counted by
 * buyOne; the buy button opens a popup, and after a confirmation wbUpdate calls buyAllNow.
 */
using UnityEngine;

public class WbBuyFoodScreen : WbHaendlerMenueScreen {
	
	public GUIStyle kaufen_button;
	public GUIStyle[] regal_futtertuete;
	public GUIStyle[] futtertuete;
	public GUIStyle[] futtertueteInside;
	public GUIStyle[] animalicon;
	public GUIStyle[] regal_stars;
	public GUIStyle lageranzeige;
	public GUIStyle regal;
	public GUIStyle licht;
	public GUIStyle wagen_hinten;
	public GUIStyle wagen_front;
	
	public GUIStyle lagerGruenTextStyle;
	public GUIStyle SummeTextStyle;
	
	public GUIStyle anzahlTextStyle;
	
	public GUIStyle kreuzStyle;
	
	
	private Rect regalRect;
	/// <summary>
	/// Resting shelf rects; regalFuttertuetenRectsToUse holds the copies whose y values are
	/// animated while the screen opens.
	/// </summary>
	private Rect[] regalFuttertuetenRects;
	private Rect[] regalFuttertuetenRectsToUse;
	private Rect wagen_hinten_Rect;
	private Rect wagen_front_Rect;
	private Rect animaliconRect;
	private Rect regalStarsRect;
	private Rect lichtRect;
	private Rect kaufenButtonRect;
	private Rect lageranzeigeRect;
	private Rect lagerAnzahlTextRect;
	private Rect lagerGruenTextRect;
	private Rect SummeTextRect;
	private Rect anzahlTextRect;
	
	/// <summary>
	/// Areas in content-group coordinates: getFoodArea starts a drag, releaseFoodArea counts as the
	/// cart, and leaving dragRect drops the bag.
	/// </summary>
	private Rect getFoodArea;
	private Rect releaseFoodArea;
	private Rect dragRect;
	
	/// <summary>
	/// futtertuetenGroupRect moves and clips the bag being dragged or falling; futtertuetenRect is
	/// the 100 by 100 bag inside that group.
	/// </summary>
	private Rect futtertuetenGroupRect;
	private Rect futtertuetenRect;
	
	
	private Rect hakenRect;
	
	private WbPetType actAnimal;
	private WbFeedType actFood;
	private string contentName;
	private int actPrice;
	private int inStock;
	
	/// <summary>
	/// Bag states: while dragFood is set, wbUpdate clears dropped and bought each frame.
	/// </summary>
	private bool dragFood;
	private bool dropped;
	private bool bought;
	
	/// <summary>
	/// Opening progress from 0 to 1; it grows by 1.5 per second, about two thirds of a second in
	/// all, and goes back to 0 whenever the screen is OFF.
	/// </summary>
	private float fading;
	private int tuetenOffset=50; // Höhe der Futtetüten im Regal...
	
	private Vector2 localMousePosition;
	
	/// <summary>
	/// Bags in the cart and their total price; buyOne recomputes summe as count times actPrice.
	/// </summary>
	private int anzahlImEinkaufsWagen;
	private int summe;
	private int i;
	
	/// <summary>
	/// True while the confirmation popup for the cart purchase is pending.
	/// </summary>
	private bool buyAll;
	

	// Regal mit vier Tueten links, Einkaufswagen rechts (Oberkante 163), Lageranzeige dazwischen
	public override void Awake(){
		base.Awake();
		lichtRect=new Rect(40, 0, 300, 60);
		regalRect=new Rect(40, 40, 300, 320);
		animaliconRect=new Rect(60, 50, 60, 60);
		regalStarsRect=new Rect(140, 55, 120, 40);
		regalFuttertuetenRects=new Rect[4];
		regalFuttertuetenRectsToUse=new Rect[4];
		for(i=0; i<regalFuttertuetenRects.Length; i++){
			// Two by two grid: i%2 picks the column and i/2 the row, so bag 3 rests at (200, 230).
			regalFuttertuetenRects[i]=new Rect(70+(i%2)*130, 120+(i/2)*110, 100, 100);
			// Rect is a struct, so this stores a separate copy that the animation can move without
			// changing the resting rect.
			regalFuttertuetenRectsToUse[i]=regalFuttertuetenRects[i];
			}
		getFoodArea=new Rect(60, 110, 260, 230);
		
		lageranzeigeRect=new Rect(380, 40, 150, 110);
		lagerGruenTextRect=new Rect(390, 50, 130, 30);
		lagerAnzahlTextRect=new Rect(390, 85, 130, 40);
		
		wagen_hinten_Rect=new Rect(560, 140, 260, 190);
		wagen_front_Rect=new Rect(560, 163, 260, 170);
		releaseFoodArea=new Rect(540, 0, 300, 340);
		SummeTextRect=new Rect(560, 90, 300, 30);
		anzahlTextRect=new Rect(640, 250, 100, 40);
		kaufenButtonRect=new Rect(640, 335, 150, 45);
		hakenRect=new Rect(280, 60, 41, 39);
		
		dragRect=new Rect(0, 0, 930, 380);
		futtertuetenRect=new Rect(0, 0, 100, 100);
		futtertuetenGroupRect=new Rect(0, 0, 100, 100);
		}
	
	public override void wbUpdate(){
		
		if(state!=states.OFF){
			// Restores the full bag height each frame; the bought branch below clips it again
			// while the bag sinks into the cart.
			futtertuetenGroupRect.height=futtertuetenRect.height;
			float percentage=0.1f;
			float percentageCounter=0.0f;
			if(state==states.GO && fading<1.0f){
				fading+=Time.deltaTime*1.5f;
				if(fading>1.0f){
					fading=1.0f;
					}
				
				for(i=0; i<regalFuttertuetenRects.Length; i++){
					percentageCounter+=percentage;
					if(percentageCounter>1.0f){
						percentageCounter=1.0f;
						}
					// Each bag starts 50 pixels higher than the one before, from -100 for bag 0 to
					// -250 for bag 3, and moves to its resting y as fading reaches 1.
					regalFuttertuetenRectsToUse[i].y=WbGuiComponents.brrr(-100-i*tuetenOffset, regalFuttertuetenRects[i].y, fading);
					
					percentage+=0.1f;
					
					}
				}
			if(state==states.RETURN && fading<1.0f){
					
					for(i=0; i<regalFuttertuetenRects.Length; i++){
						regalFuttertuetenRectsToUse[i].y=Mathf.SmoothStep(-100-i*tuetenOffset, regalFuttertuetenRects[i].y, fading);
						}
					
				}
			
			if(dragFood){
				// Centres the bag on the pointer.
				futtertuetenGroupRect.x=localMousePosition.x-(futtertuetenRect.width/2.0f);
				futtertuetenGroupRect.y=localMousePosition.y-(futtertuetenRect.height/2.0f);
				dropped=false;
				bought=false;
			}
			
			if(dropped){
				// A dropped bag falls at 300 pixels per second and stops showing once its top
				// passes 320.
				futtertuetenGroupRect.y+=Time.deltaTime*300.0f;
				if(futtertuetenGroupRect.y>320.0f){
					dropped=false;
					}
				}
				
			if(bought){
				futtertuetenGroupRect.y+=Time.deltaTime*300.0f;
				// Below the top edge of the cart front at 163, the group is shortened so the bag
				// seems to sink behind the front; with a height of 100 and y at 100, the group is
				// 37 high.
				if(futtertuetenGroupRect.y>163.0f-futtertuetenRect.height){
					futtertuetenGroupRect.height=futtertuetenRect.height-(futtertuetenGroupRect.y-(163.0f-futtertuetenRect.height));
					}
				// Past 155 the bag counts as in the cart and is added once, because bought is
				// cleared first.
				if(futtertuetenGroupRect.y>155.0f){
					bought=false;
					buyOne();
					}
				}
				
			}else{
				fading=0.0f;
				}
				
		// A true popup value buys the whole cart; any other value only clears buyAll.
		if(buyAll && WbGuiManager.getInstance().isPopUpShown()==false){
					if(WbGuiManager.getInstance().getPopUpValue()){
						
						buyAllNow();
						
					} else {
						buyAll=false;
						}
				}
		
	}
	
	
	
	
	
	public override void renderMe(){
		
		if(state==states.OFF){
			return;
		}
		
		
		GUI.BeginGroup(((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect());
		
		Event Current=Event.current;
		
	
			
		// && binds tighter than ||: a drag goes on during MouseDrag events, or starts when the
		// acknowledge button goes down inside the shelf area.
		if((dragFood && Current.type==EventType.MouseDrag) || WbInputProvider.currentProvider.getAcknowledgeButtonDown() && getFoodArea.Contains(Current.mousePosition)){
			// Converted from screen to GUI coordinates inside the content group, so it matches the
			// group-relative rects.
			localMousePosition=GUIUtility.ScreenToGUIPoint(WbGuiManager.getInstance().mousePositionOnScreen);
			dragFood=true;
			// Sound 0 plays only on a real mouse-down inside the shelf area, not on drag events.
			if(Current.type==EventType.MouseDown && getFoodArea.Contains(Current.mousePosition)){
				((WbGuiStateSounds) GetComponent(typeof(WbGuiStateSounds))).play(0);
	
				}
					
		}
		 
		
		
			// A release over the cart counts only if the money left after the cart sum covers one
			// more bag; with 50 money, a sum of 40 and a price of 15, the bag is dropped instead.
			if(dragFood && 
			   WbInputProvider.currentProvider.getAcknowledgeButtonUp() && 
			   releaseFoodArea.Contains(Current.mousePosition) && 
			   (WbVet.getInstance().getMoney()-summe)>=actPrice
			   )
			 {
				((WbGuiStateSounds) GetComponent(typeof(WbGuiStateSounds))).play(2);
				dragFood=false;
				bought=true;
				
			}else if((dragFood && WbInputProvider.currentProvider.getAcknowledgeButtonUp()) || 
					 (dragFood && dragRect.Contains(Current.mousePosition)==false)){
				((WbGuiStateSounds) GetComponent(typeof(WbGuiStateSounds))).play(1);
				// Any other release, or leaving dragRect, drops the bag, which then falls out of
				// view.
				dragFood=false;
				dropped=true;
				}
		
		
		
		// Drawing order matters: the bought bag goes between the cart back and the cart front so
		// it appears inside the cart, and the dragged bag goes last so it stays on top.
		GUI.Label(lichtRect, "", licht);
		
		GUI.Label(wagen_hinten_Rect, "", wagen_hinten);
		
		GUI.Label(regalRect, "", regal);
		// The style arrays are indexed by the enum values of actAnimal and actFood, so they need
		// an entry for each value used.
		GUI.Label(animaliconRect, "", animalicon[(int) actAnimal]);
		GUI.Label(regalStarsRect, "", regal_stars[(int) actFood]);
		for(i=0; i<regalFuttertuetenRectsToUse.Length; i++){
			GUI.Label(regalFuttertuetenRectsToUse[i], "", regal_futtertuete[(int) actFood]);
			}
		GUI.Label(lageranzeigeRect, "", lageranzeige);
		GUI.Label(lagerAnzahlTextRect, "" + inStock, SummeTextStyle);
		GUI.Label(lagerGruenTextRect,  WbTextProvider.getText("02_01_01_TRADE_BUYFEED_TEXT_STOCK"), lagerGruenTextStyle);
		GUI.Label(SummeTextRect, WbTextProvider.getText("02_01_01_TRADE_BUYFEED_TEXT_SUM") + ": " + summe + " " + WbTextProvider.getText("00_CURRENCY_SYMBOL"), SummeTextStyle);
		GUI.Label(anzahlTextRect,  "" + anzahlImEinkaufsWagen, anzahlTextStyle);
		
		if(bought){
			GUI.BeginGroup(futtertuetenGroupRect);
			GUI.Label(futtertuetenRect, "", futtertueteInside[(int) actFood]);
			GUI.EndGroup();
		}
		
		
		GUI.Label(wagen_front_Rect, "", wagen_front);
		
		
		
		// The buy button works only with bags in the cart and no popup pending; otherwise it is
		// drawn inactive.
		if(anzahlImEinkaufsWagen>0 && buyAll==false){
			if(WbGuiComponents.WbButton(kaufenButtonRect, state == states.GO, false, kaufen_button, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"))[1]){
				buyAll=true;
				WbGuiManager.getInstance().showPopUp(
								WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
								WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
								WbPopup.buttonsToShow.TWO,
								WbPopup.characterToShow.HAENDLER,
								WbPopup.itemToShow.NONE);
					}
		}else{
				WbGuiComponents.WbButton(kaufenButtonRect, false, false, kaufen_button, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"));
			}
		
		// Over the cart the dragged bag uses the inside style; elsewhere it uses the normal bag
		// style.
		if(dragFood && releaseFoodArea.Contains(Current.mousePosition)){
			GUI.BeginGroup(futtertuetenGroupRect);
			GUI.Label(futtertuetenRect, "", futtertueteInside[(int) actFood]);
			GUI.EndGroup();
		}else if(dropped || dragFood){
			GUI.BeginGroup(futtertuetenGroupRect);
			GUI.Label(futtertuetenRect, "", futtertuete[(int) actFood]);
			GUI.EndGroup();
		}
		
		// The cross appears when the remaining money cannot pay for one more bag.
		if((WbVet.getInstance().getMoney()-summe)<actPrice){
			GUI.Label(hakenRect, "", kreuzStyle);
		}
		
		GUI.EndGroup();
		

		
	}
	
	
	/// <summary>
	/// Must run before the screen is used, because it empties the cart and loads the stock, content
	/// id and price that renderMe, buyOne and buyAllNow rely on.
	/// </summary>
	public void setValues(WbPetType petType, WbFeedType feedType){
		fading=0.0f;
		actAnimal=petType;
		actFood=feedType;
		anzahlImEinkaufsWagen=0;
		summe=0;
		inStock=WbPen.getNrOfFeed(actAnimal, actFood);
		contentName=getContentName(petType, feedType);
		actPrice=WbContentProvider.getContentData(contentName).price;
	
		}
	
	/// <summary>
	/// Any feed type other than Normal or Medium maps to the premium id; a pet without a case gives
	/// the empty string.
	/// </summary>
	public static string getContentName(WbPetType petType, WbFeedType feedType){
		switch(petType){
			case (WbPetType.Cat):
				if(feedType==WbFeedType.Normal){
					return "FeedNormal_Cat";
					} else if(feedType==WbFeedType.Medium){
						return "FeedMedium_Cat";
						} else return "FeedPremium_Cat";
			case WbPetType.Dog:
				if(feedType==WbFeedType.Normal){
					return "FeedNormal_Dog";
					} else if(feedType==WbFeedType.Medium){
						return "FeedMedium_Dog";
						} else return "FeedPremium_Dog";
			case WbPetType.Pig:
				if(feedType==WbFeedType.Normal){
					return "FeedNormal_Pig";
					} else if(feedType==WbFeedType.Medium){
						return "FeedMedium_Pig";
						} else return "FeedPremium_Pig";
			case WbPetType.Rabbit:
				if(feedType==WbFeedType.Normal){
					return "FeedNormal_Rabbit";
					} else if(feedType==WbFeedType.Medium){
						return "FeedMedium_Rabbit";
						} else return "FeedPremium_Rabbit";
			case WbPetType.Foal:
				if(feedType==WbFeedType.Normal){
					return "FeedNormal_Foal";
					} else if(feedType==WbFeedType.Medium){
						return "FeedMedium_Foal";
						} else return "FeedPremium_Foal";
			case WbPetType.Horse:
				if(feedType==WbFeedType.Normal){
					return "FeedNormal_Horse";
					} else if(feedType==WbFeedType.Medium){
						return "FeedMedium_Horse";
						} else return "FeedPremium_Horse";

			
			
		}
		return "";
	}
	
	private void buyOne(){
		anzahlImEinkaufsWagen++;
		summe=anzahlImEinkaufsWagen*actPrice;
		}
		
	/// <summary>
	/// Buys one content item per bag in the cart, then setValues reloads the stock so the shown
	/// count includes the purchase.
	/// </summary>
	private void buyAllNow(){
		for(int i=0; i<anzahlImEinkaufsWagen; i++){
			WbContentProvider.buyContent(contentName);
			}
		anzahlImEinkaufsWagen=0;
		summe=0;
		setValues(actAnimal, actFood);
		this.buyAll=false;
		}
		
	
}
