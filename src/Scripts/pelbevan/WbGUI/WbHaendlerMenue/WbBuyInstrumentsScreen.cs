/*
 * A shop screen for buying instruments, each in a basic and a premium version, chosen on a
 * rotating rail of 15 small icons of which seven slots are drawn. renderMe draws the two big
 * offers and the rail, and turns clicks into flags: a buy request or a shift direction. wbUpdate
 * acts on those flags each frame: it animates a shift, commits the new selection, and runs a
 * confirm popup before calling WbContentProvider.buyContent. The selection is kept in
 * firstInstrumentsOnSchiene, with the focused instrument at its offset 3 modulo 15.
 * getInstrumentContentString turns an instrument and a type into the content id used for prices,
 * availability and buying.
 */
using UnityEngine;

public class WbBuyInstrumentsScreen : WbHaendlerMenueScreen {
	/// <summary>
	/// OFF means the rail is idle and the arrow buttons are enabled; RIGHT and LEFT mean a shift
	/// animation is running in that direction.
	/// </summary>
	public enum schienenStates{OFF, RIGHT, LEFT}
	/// <summary>
	/// Small rail icons, indexed by enum position modulo 15, so the array needs at least 15 entries
	/// in WbInstruments order.
	/// </summary>
	public GUIStyle[]	instrumentsSmall;
	/// <summary>
	/// The big image arrays are indexed by actInstrumentToRender, the same position used with
	/// enValues, so they must follow the WbInstruments order too.
	/// </summary>
	public GUIStyle[]	instrumentsBigPremium;
	public GUIStyle[]	instrumentsBigPremiumOutline;
	public GUIStyle[]	instrumentsBigBasic;
	public GUIStyle[]	instrumentsBigBasicOutline;
	public GUIStyle		abdeckungLinks;
	public GUIStyle		abdeckungRechts;
	public GUIStyle		buttonLinks;
	public GUIStyle		buttonRechts;
	public GUIStyle		iconOk;
	public GUIStyle		iconNo;
	public GUIStyle		instrumentBack;
	public GUIStyle		schiene;
	public GUIStyle		focus;
	public GUIStyle		preisActive;
	public GUIStyle		preisInactive;
	public GUIStyle		kaufenButton;
	
	/// <summary>
	/// Layout rects in pixels, relative to the content rect group opened in renderMe; the slot
	/// rects in instrumentRects are relative to the nested group at schieneGroupRect.
	/// </summary>
	private Rect 	schienenRect 				= new Rect(370, 97, 474, 98);
	private Rect 	instrumentsBigPremiumRect 	= new Rect(388, 9, 282, 282);
	private Rect 	instrumentsBigBasicRect 	= new Rect(16, 9, 282, 282);
	private Rect 	abdeckungLinksRect 			= new Rect(340, 97, 50, 98);
	private Rect 	abdeckungRechtsRect 		= new Rect(844, 97, 50, 98);
	private Rect 	buttonLinksRect 			= new Rect(313, 119, 46, 49);
	private Rect 	buttonRechtsRect 			= new Rect(870, 119, 49, 49);
	private Rect 	iconLinksRect 				= new Rect(12, 255, 33, 33);
	private Rect 	iconRechtsRect 				= new Rect(387, 255, 33, 33);
	private Rect 	instrumentBackLinksRect 	= new Rect(9, 6, 288, 288);
	private Rect 	instrumentBackRechtsRect 	= new Rect(385, 6, 288, 288);
	private Rect	preisLinksRect 				= new Rect(41, 253, 111, 33);
	private Rect 	preisRechtsRect 			= new Rect(416, 253, 111, 33);
	private Rect	focusRect 					= new Rect(432, 131, 132, 93);
	private Rect 	focusedInstrumentRect 		= new Rect(435, 135, 132, 93);
	private Rect 	kaufenBasicRect 			= new Rect(148, 249, 150, 45);
	private Rect 	kaufenPremiumRect 			= new Rect(523, 249, 150, 45);
	private Rect 	schieneGroupRect 			= new Rect(565, 96, 1425, 99);
	
	private string 	premiumMoneyString 			= "";
	private string	basicMoneyString 			= "";
	/// <summary>
	/// Values of WbInstruments as an array, so a rail index can be turned into an instrument with
	/// GetValue.
	/// </summary>
	private System.Array enValues;
	
	//Verschiebungszeugs
	private int firstInstrumentsOnSchiene;
	/// <summary>
	/// Rest positions of the seven slots, 98 px apart; never changed, they are the start and end
	/// points of every shift animation.
	/// </summary>
	private Rect[] instrumentRects = new Rect[7] {new Rect(0, 0, 68, 99),
												  new Rect(98, 0, 68, 99),
												  new Rect(196, 0, 68, 99),
												  new Rect(294, 0, 68, 99),
												  new Rect(392, 0, 68, 99),
												  new Rect(490, 0, 68, 99),
												  new Rect(588, 0, 68, 99)};
	/// <summary>
	/// Animated copies of instrumentRects; only x is changed, by SmoothStep between neighbouring
	/// rest positions.
	/// </summary>
	private Rect[] actInstrumentRects = new Rect[7];
	
	private int offset;
	/// <summary>
	/// Animation progress from 0 to 1, advanced by three per second, so a shift takes about a third
	/// of a second.
	/// </summary>
	private float fading;
	public schienenStates schienenState = schienenStates.OFF;
	
	/// <summary>
	/// The focused instrument and its enum position, always set together in Awake and when a shift
	/// commits.
	/// </summary>
	private WbInstruments 	actInstrumentToBuy;
	private int				actInstrumentToRender;
	/// <summary>
	/// Purchase handshake. A buy click in renderMe sets buyBasic or buyPremium; popup is set while
	/// the confirm dialog is open or a purchase is pending; bought is set once the dialog was
	/// confirmed.
	/// </summary>
	private bool			buyBasic;
	private bool			buyPremium;
	private bool			bought;
	private bool			popup;
		
	public WbBuyInstrumentsScreen () : base () {
	}
	
	//Schiene so, dass das erste Instrument (Lupe) im Fokus steht (Fokus = firstInstrumentsOnSchiene+3)
	public override void Awake () {
		base.Awake();
		enValues				= System.Enum.GetValues(typeof(WbInstruments));
		// Slots start at rest, so the first render shows no offset.
		for (int i = 0; i < instrumentRects.Length; i++) {
			actInstrumentRects[i] = instrumentRects[i];
		}
		// Start value 12 puts the focus on (12+3)%15 = 0, the first enum value, and the rail shows
		// indices 12, 13, 14, 0, 1, 2, 3.
		firstInstrumentsOnSchiene = 12;
		actInstrumentToRender 	= (firstInstrumentsOnSchiene+3)%15;
		actInstrumentToBuy 		= (WbInstruments)enValues.GetValue(actInstrumentToRender);
		// Price strings are formatted only when the selection changes, while availability is
		// queried again on every renderMe call.
		premiumMoneyString 		= WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy, WbInstrumentTypes.PREMIUM)).price);
		basicMoneyString 		= WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy, WbInstrumentTypes.BASIC)).price);
		// Sets the inherited info text; unlike after a shift, no textChanged call follows here.
		text					= getInstrumentInfoString(actInstrumentToBuy);
	}
	
	public override void wbUpdate () {
		//User klickt auf kaufen
		if (buyPremium || buyBasic) {
			if (!popup) {
				WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
													 WbTextProvider.getText("02_TRADE_POPUP_TEXT"), 
													 WbPopup.buttonsToShow.TWO, 
													 WbPopup.characterToShow.HAENDLER,
													 WbPopup.itemToShow.NONE);
				popup = true;
			} 
		}
		//User hat Kauf bestätigt
		if (bought && popup) {
			bought 		= false;
			popup 		= false;
			buyInstrument();
		}
		//Verschiebung nach rechts
		if (schienenState == schienenStates.RIGHT) {
			// The commit runs on the frame after fading reached 1, so the last animated frame
			// shows the slots fully at their neighbours' positions. Example: first 12 with focus
			// 0; a RIGHT shift sets focus (12+4)%15 = 1 and first 13, so slot 3 again shows
			// first+3 = 1, and each slot now shows what the slot to its left showed.
			if (fading == 1) {
				actInstrumentToBuy 		= (WbInstruments)enValues.GetValue((firstInstrumentsOnSchiene+4)%15);
				actInstrumentToRender 	= (firstInstrumentsOnSchiene+4)%15;
				premiumMoneyString 		= WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy, WbInstrumentTypes.PREMIUM)).price);
				basicMoneyString 		= WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy, WbInstrumentTypes.BASIC)).price);
				text					= getInstrumentInfoString(actInstrumentToBuy);
				GetComponent<WbHaendlerMenue>().textChanged();
				// The rest of this branch still runs this frame, so fading restarts from zero and
				// the slots are placed once more with that small value.
				schienenState 			= schienenStates.OFF;
				firstInstrumentsOnSchiene = (firstInstrumentsOnSchiene+1)%15;
				fading					= 0.0f;
			}
			fading += Time.deltaTime * 3;
			// Clamped so that the equality test above becomes true on the next frame.
			if (fading >= 1.0f) {
				fading = 1.0f;
			}
			// In a right shift each slot k slides to rest position k+1; slot 6 is not moved.
			actInstrumentRects[0].x = Mathf.SmoothStep(instrumentRects[0].x,instrumentRects[1].x,fading);
			actInstrumentRects[1].x = Mathf.SmoothStep(instrumentRects[1].x,instrumentRects[2].x,fading);
			actInstrumentRects[2].x = Mathf.SmoothStep(instrumentRects[2].x,instrumentRects[3].x,fading);
			actInstrumentRects[3].x = Mathf.SmoothStep(instrumentRects[3].x,instrumentRects[4].x,fading);
			actInstrumentRects[4].x = Mathf.SmoothStep(instrumentRects[4].x,instrumentRects[5].x,fading);
			actInstrumentRects[5].x = Mathf.SmoothStep(instrumentRects[5].x,instrumentRects[6].x,fading);
		}
		//Verschiebung nach links
		else if (schienenState == schienenStates.LEFT){
			// Mirror of the right shift: focus becomes first+2 and first decreases, wrapping from
			// -1 to 14. Example: first 0 with focus 3 becomes first 14 with focus 2, and slot 3
			// shows (14+3)%15 = 2.
			if (fading == 1) {
				actInstrumentToBuy 		= (WbInstruments)enValues.GetValue((firstInstrumentsOnSchiene+2)%15);
				actInstrumentToRender 	= (firstInstrumentsOnSchiene+2)%15;
				premiumMoneyString 		= WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy, WbInstrumentTypes.PREMIUM)).price);
				basicMoneyString 		= WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy, WbInstrumentTypes.BASIC)).price);
				text					= getInstrumentInfoString(actInstrumentToBuy);
				GetComponent<WbHaendlerMenue>().textChanged();
				schienenState 			= schienenStates.OFF;
				firstInstrumentsOnSchiene--;
				if (firstInstrumentsOnSchiene < 0) {
					firstInstrumentsOnSchiene = 14;
				}
				fading					= 0.0f;
			}
			fading += Time.deltaTime * 3;
			if (fading >= 1.0f) {
				fading = 1.0f;
			}
			// Each slot k slides to rest position k-1; slot 0 stays in place.
			actInstrumentRects[1].x = Mathf.SmoothStep(instrumentRects[1].x,instrumentRects[0].x,fading);
			actInstrumentRects[2].x = Mathf.SmoothStep(instrumentRects[2].x,instrumentRects[1].x,fading);
			actInstrumentRects[3].x = Mathf.SmoothStep(instrumentRects[3].x,instrumentRects[2].x,fading);
			actInstrumentRects[4].x = Mathf.SmoothStep(instrumentRects[4].x,instrumentRects[3].x,fading);
			actInstrumentRects[5].x = Mathf.SmoothStep(instrumentRects[5].x,instrumentRects[4].x,fading);
			actInstrumentRects[6].x = Mathf.SmoothStep(instrumentRects[6].x,instrumentRects[5].x,fading);	
		}
		
		// Runs after the purchase check, so a confirmed dialog sets bought here and the purchase
		// happens on the next wbUpdate. A declined dialog clears all request flags at once.
		if ((popup == true) && (! WbGuiManager.getInstance().isPopUpShown())) {
			if (WbGuiManager.getInstance().getPopUpValue()) bought = true;
			else {
				buyPremium = false;
				buyBasic = false;
				popup = false;
			}
		}// if popup true and isn't shown
	}
	
	
	public override void renderMe () {
		// Everything below is drawn relative to the content rect of the WbHaendlerMenue on the
		// same object.
		GUI.BeginGroup(GetComponent<WbHaendlerMenue>().getContentRect());
			//instrument deko
			GUI.Label(instrumentBackLinksRect, "", instrumentBack);
			GUI.Label(instrumentBackRechtsRect, "", instrumentBack);
			
			//Check ob Instrument gekauft werden kann / alreadyBought / zu wenig Kohle
			if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.BASIC)).getAvailability()
				== WbContentAvailability.NoMoney) {
				
				// Availability of the basic content id is looked up again for each tested case,
				// and the four cases are exclusive; any other value draws nothing on this side.
				// NoMoney shows the inactive price, the full image and the no icon, and draws the
				// buy button with false as its second argument and its result ignored.
				GUI.Label(preisLinksRect, basicMoneyString, preisInactive);
				GUI.Label(instrumentsBigBasicRect, "", instrumentsBigBasic[actInstrumentToRender]);
				GUI.Label(iconLinksRect, "", iconNo);
				WbGuiComponents.WbButton(kaufenBasicRect, false, false, kaufenButton, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"));
			}
			else if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.BASIC)).getAvailability()
				== WbContentAvailability.Available) {
				
				GUI.Label(preisLinksRect, basicMoneyString, preisActive);
				GUI.Label(instrumentsBigBasicRect, "", instrumentsBigBasic[actInstrumentToRender]);
				// This is the only case where a click is read. Element 1 of the array WbButton
				// returns is the click, which only sets buyBasic; the dialog and the purchase
				// follow in wbUpdate.
				if (WbGuiComponents.WbButton(kaufenBasicRect, 
						(state == states.GO), 
						false,
						kaufenButton, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"))[1]){
					buyBasic = true;
				}
			}
			else if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.BASIC)).getAvailability()
				== WbContentAvailability.NotAvailable ||
				WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.BASIC)).getAvailability()
				== WbContentAvailability.Blocked) {
				
				// NotAvailable and Blocked show the active price and the image, but draw the buy
				// button with false as its second argument, ignore its result, and show no icon.
				GUI.Label(preisLinksRect, basicMoneyString, preisActive);
				GUI.Label(instrumentsBigBasicRect, "", instrumentsBigBasic[actInstrumentToRender]);
				WbGuiComponents.WbButton(kaufenBasicRect, false, false, kaufenButton, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"));
			}
			else if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.BASIC)).getAvailability()
				== WbContentAvailability.AlreadyBought) {
				
				GUI.Label(preisLinksRect, basicMoneyString, preisInactive);
				// Alpha drops to 0.7 for the outline image only and returns to 1.0 at once, so
				// later labels draw at full opacity.
				WbGuiManager.setGlobalAlphaValue(0.7f);
				GUI.Label(instrumentsBigBasicRect, "", instrumentsBigBasicOutline[actInstrumentToRender]);
				WbGuiManager.setGlobalAlphaValue(1.0f);
				GUI.Label(iconLinksRect, "", iconOk);
			}
			
			// The premium side repeats the same four cases against the premium content id, using
			// the right-hand rects.
			if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.PREMIUM)).getAvailability()
				== WbContentAvailability.NoMoney) {
				
				GUI.Label(preisRechtsRect, premiumMoneyString, preisInactive);
				GUI.Label(instrumentsBigPremiumRect, "", instrumentsBigPremium[actInstrumentToRender]);
				GUI.Label(iconRechtsRect, "", iconNo);
				WbGuiComponents.WbButton(kaufenPremiumRect, false, false, kaufenButton, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"));
			}
			else if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.PREMIUM)).getAvailability()
				== WbContentAvailability.Available) {
				
				GUI.Label(preisRechtsRect, premiumMoneyString, preisActive);
				GUI.Label(instrumentsBigPremiumRect, "", instrumentsBigPremium[actInstrumentToRender]);
				if (WbGuiComponents.WbButton(kaufenPremiumRect, 
						(state == states.GO), 
						false,
						kaufenButton, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"))[1]){
					buyPremium = true;
				}
			}
			else if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.PREMIUM)).getAvailability()
				== WbContentAvailability.NotAvailable ||
				WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.PREMIUM)).getAvailability()
				== WbContentAvailability.Blocked) {
				
				GUI.Label(preisRechtsRect, premiumMoneyString, preisActive);
				GUI.Label(instrumentsBigPremiumRect, "", instrumentsBigPremium[actInstrumentToRender]);
				WbGuiComponents.WbButton(kaufenPremiumRect, false, false, kaufenButton, 10, WbTextProvider.getText("02_TRADE_BUTTON_BUY"));
			}
			else if (WbContentProvider.getContentData(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.PREMIUM)).getAvailability()
				== WbContentAvailability.AlreadyBought) {
				
				GUI.Label(preisRechtsRect, premiumMoneyString, preisInactive);
				WbGuiManager.setGlobalAlphaValue(0.7f);
				GUI.Label(instrumentsBigPremiumRect, "", instrumentsBigPremiumOutline[actInstrumentToRender]);
				WbGuiManager.setGlobalAlphaValue(1.0f);
				GUI.Label(iconRechtsRect, "", iconOk);
			}
			
			//Instrumentenschiene + Deko + Buttons
			GUI.Label(schienenRect, "", schiene);
			GUI.BeginGroup(schieneGroupRect);
				// Slots are filled in reverse: slot 0 shows first+6 and slot 6 shows first+0, all
				// modulo 15.
				GUI.Label(actInstrumentRects[0], "", instrumentsSmall[(firstInstrumentsOnSchiene+6)%15]);
				GUI.Label(actInstrumentRects[1], "", instrumentsSmall[(firstInstrumentsOnSchiene+5)%15]);
				GUI.Label(actInstrumentRects[2], "", instrumentsSmall[(firstInstrumentsOnSchiene+4)%15]);
				GUI.Label(actInstrumentRects[3], "", instrumentsSmall[(firstInstrumentsOnSchiene+3)%15]);
				GUI.Label(actInstrumentRects[4], "", instrumentsSmall[(firstInstrumentsOnSchiene+2)%15]);
				GUI.Label(actInstrumentRects[5], "", instrumentsSmall[(firstInstrumentsOnSchiene+1)%15]);
				GUI.Label(actInstrumentRects[6], "", instrumentsSmall[(firstInstrumentsOnSchiene+0)%15]);
			GUI.EndGroup();
			// The covers are drawn after the rail group, so they lie over its icons.
			GUI.Label(abdeckungLinksRect, "", abdeckungLinks);
			GUI.Label(abdeckungRechtsRect, "", abdeckungRechts);
			// The left arrow starts a RIGHT shift and the right arrow a LEFT shift. Both are
			// enabled only while no shift runs and state is states.GO, so a new shift cannot start
			// during an animation.
			if (WbGuiComponents.WbButton(buttonLinksRect,
					((schienenState == schienenStates.OFF)&&(state == states.GO)),
					false,
					buttonLinks, 10)[1]){
				schienenState = schienenStates.RIGHT;
			}
			if (WbGuiComponents.WbButton(buttonRechtsRect,
					((schienenState == schienenStates.OFF)&&(state == states.GO)),
					false,
					buttonRechts, 10)[1]){
				schienenState = schienenStates.LEFT;
			}
			
			//Focus
			GUI.Label(focusRect, "", focus);
			// The focused icon is drawn on top of the focus frame. It comes from
			// actInstrumentToRender, which changes only when a shift commits.
			GUI.Label(focusedInstrumentRect, "", instrumentsSmall[actInstrumentToRender]);
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Basic wins if both request flags are set, and all flags are cleared whether or not a content
	/// id was bought.
	/// </summary>
	private void buyInstrument () {
		if (buyBasic) {
			WbContentProvider.buyContent(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.BASIC));
		} else if (buyPremium) {
			WbContentProvider.buyContent(getInstrumentContentString(actInstrumentToBuy,WbInstrumentTypes.PREMIUM));
		}
		buyPremium 	= false;
		buyBasic	= false;
		bought 		= false;
	}

	
	/// <summary>
	/// Maps an instrument and a type to a content id. Any type other than BASIC gives the premium
	/// id, and instruments without a case give an empty string. The same id feeds prices,
	/// availability and buying.
	/// </summary>
	public static string getInstrumentContentString(WbInstruments instrument, WbInstrumentTypes instrumentType) {
		switch(instrument) {
			case WbInstruments.LUPE: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Magnifyingglas";
				else
					return "clinic_tools/Obj_Scl_Tools_Magnifyingglas_Premium";
				
			case WbInstruments.HANDSCHUHE: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Rubbergloves";
				else
					return "clinic_tools/Obj_Scl_Tools_Rubbergloves_Premium";
				
			case WbInstruments.STETHOSKOP: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Stethoscope";
				else
					return "clinic_tools/Obj_Scl_Tools_Stethoscope_Premium";
				
			case WbInstruments.ROENTGEN: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "house_small_clinic/Obj_Scl_Xray";
				else
					return "house_small_clinic/Obj_Scl_Xray_Premium";
				
			case WbInstruments.THERMOMETER: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Thermometer";
				else
					return "clinic_tools/Obj_Scl_Tools_Thermometer_Premium";
				
			case WbInstruments.WAAGE: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "house_small_clinic/Obj_Scl_Scale";
				else
					return "house_small_clinic/Obj_Scl_Scale_Premium";
				
			case WbInstruments.MIKROSKOP: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Microscope";
				else
					return "clinic_tools/Obj_Scl_Tools_Microscope_Premium";
				
			case WbInstruments.OTOSKOP: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Otoscope";
				else
					return "clinic_tools/Obj_Scl_Tools_Otoscope_Premium";
				
			case WbInstruments.SPRITZE: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Injection";
				else
					return "clinic_tools/Obj_Scl_Tools_Injection_Premium";
				
			case WbInstruments.PETRISCHALE: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Petridish";
				else
					return "clinic_tools/Obj_Scl_Tools_Petridish_Premium";
				
			case WbInstruments.ULTRASCHALL: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Ultrasound";
				else
					return "clinic_tools/Obj_Scl_Tools_Ultrasound_Premium";
				
			case WbInstruments.IRKAMERA: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Scl_Tools_Infrared";
				else
					return "clinic_tools/Obj_Scl_Tools_Infrared_Premium";
				
			case WbInstruments.HUFZANGE: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Bcl_Tools_Hooftester";
				else
					return "clinic_tools/Obj_Bcl_Tools_Hooftester_Premium";
				
			case WbInstruments.ENDOSKOP: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Bcl_Tools_Endoscope";
				else
					return "clinic_tools/Obj_Bcl_Tools_Endoscope_Premium";
				
			case WbInstruments.MAULGATTER: 
				if(instrumentType == WbInstrumentTypes.BASIC)
					return "clinic_tools/Obj_Bcl_Tools_Mouthopener";
				else
					return "clinic_tools/Obj_Bcl_Tools_Mouthopener_Premium";
				
			default:
				return ""; 
		}
	}
	
	/// <summary>
	/// Returns the localized info text for an instrument through WbTextProvider; values without a
	/// case give an empty string.
	/// </summary>
	private string getInstrumentInfoString(WbInstruments instrument) {
		switch(instrument) {
		case WbInstruments.LUPE: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_LUPE");
				
		case WbInstruments.HANDSCHUHE: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_HANDSCHUHE");
				
		case WbInstruments.STETHOSKOP: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_STET");
				
		case WbInstruments.ROENTGEN: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_XRAY");
				
		case WbInstruments.THERMOMETER: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_THERMO");
				
		case WbInstruments.WAAGE: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_SCALE");
				
		case WbInstruments.MIKROSKOP: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_MICRO");
				
		case WbInstruments.OTOSKOP: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_OTO");
				
		case WbInstruments.SPRITZE: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_BLOOD");
				
		case WbInstruments.PETRISCHALE: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_PETRI");
				
		case WbInstruments.ULTRASCHALL: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_SONIC");
				
		case WbInstruments.IRKAMERA: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_IR");
				
		case WbInstruments.HUFZANGE: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_HOOF");
				
		case WbInstruments.ENDOSKOP: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_ENDO");
				
		case WbInstruments.MAULGATTER: 
			return WbTextProvider.getText("02_04_TRADE_TOOLS_INFO_MOD");
				
		default:
			return ""; 
		}
	}
}
