/*
 * Base for the book's pages. It draws the pink card and, depending on type, a numbered item pager
 * or an animal pager, and animates them in and out with its own fading value. WbBuchhaltung calls
 * setState(IN) to start a page, wbUpdate eases the card and pager rectangles during IN and OUT,
 * and renderMe draws them inside the content area the book hands over. The base never leaves IN or
 * OUT on its own; a subclass moves IN to GO and, after OUT, passes nextScreen back to the book.
 */
using UnityEngine;

public class WbBuchhaltungScreen : WbBaseBehaviour {

	/// <summary>
	/// OFF hides the page; GO is the idle state in which the animal neighbour icons are drawn.
	/// </summary>
	public enum states {IN, GO, OUT, OFF};
	/// <summary>
	/// Layout variant; START has no case in wbUpdate or renderMe, so such a page draws nothing
	/// here.
	/// </summary>
	protected enum screenTypes {START, NO_PAGER, PAGER, ANIMAL_PAGER_FULL, ANIMAL_PAGER_PART};
	
	/// <summary>
	/// Returned by getHeader and shown in the book's header bubble every frame.
	/// </summary>
	public string headerText = "";
	
	GUIStyle pinkCard;
	GUIStyle pagerButtonLinks;
	GUIStyle pagerButtonRechts;
	GUIStyle pagerBack;
	GUIStyle pagerBoempelUnten;
	protected GUIStyle[] animalIcons;
	protected GUIStyle[] lowAnimalIcons;
	GUIStyle pagerAnimalBackLinks;
	GUIStyle pagerAnimalBackRechts;
	GUIStyle pagerAnimalBackMitte;
	
	Rect pagerButtonLinksRect;
	Rect pagerButtonRechtsRect;
	Rect pagerBackRect;
	Rect pagerBoempelUntenRect;
	Rect pagerAnimalIconRechtsRect;
	Rect pagerAnimalIconLinksRect;
	Rect pagerAnimalIconMitteRect;
	Rect pagerAnimalBackRechtsRect;
	Rect pagerAnimalBackLinksRect;
	Rect pagerAnimalBackMitteRect;
	Rect pinkCardRect;
	
	Rect actPinkCardRect;
	
	/// <summary>
	/// Target of the book's back button; OFF means back closes the book and the discard button
	/// stays hidden.
	/// </summary>
	public WbBuchhaltung.screens backScreen;
	/// <summary>
	/// Screen the book switches to once this page's OUT finishes; set by switchScreen.
	/// </summary>
	protected WbBuchhaltung.screens nextScreen;
	protected states state = states.OFF;
	protected screenTypes type;
	
	/// <summary>
	/// Current animal. lastAnimal and nextAnimal are its neighbours in a six-step cycle and must
	/// move with it, which toNextAnimal and toLastAnimal keep.
	/// </summary>
	protected WbPetType actAnimal;
	WbPetType nextAnimal;
	WbPetType lastAnimal;
	/// <summary>
	/// WbPetType values in the order Enum.GetValues returns them, indexed by an animal's integer
	/// value.
	/// </summary>
	System.Array enValues;
	
	/// <summary>
	/// actItem is 0-based while itemString shows it 1-based, for example "2 / 5" for actItem 1.
	/// </summary>
	protected int numberOfItems;
	protected int actItem;
	string itemString;
	
	/// <summary>
	/// Progress from 0 to 1 for IN and OUT, clamped so subclasses can compare it with 1.0f exactly.
	/// </summary>
	protected float fading = 0.0f;
	
	// Styles des Buchs uebernehmen, Karte und Blaettern anlegen; die Tiere in der Reihenfolge von WbPetType
	public virtual void Start () {
		// Styles live once on the book component of the same GameObject and are copied here, so a
		// page needs a WbBuchhaltung sibling.
		WbBuchhaltung buchhaltung = GetComponent<WbBuchhaltung>();
		pinkCard = buchhaltung.pinkCard;
		pagerButtonLinks = buchhaltung.pagerButtonLinks;
		pagerButtonRechts = buchhaltung.pagerButtonRechts;
		pagerBack = buchhaltung.pagerBack;
		pagerBoempelUnten = buchhaltung.pagerBoempelUnten;
		animalIcons = buchhaltung.animalIcons;
		lowAnimalIcons = buchhaltung.lowAnimalIcons;
		pagerAnimalBackLinks = buchhaltung.pagerAnimalBackLinks;
		pagerAnimalBackRechts = buchhaltung.pagerAnimalBackRechts;
		pagerAnimalBackMitte = buchhaltung.pagerAnimalBackMitte;
		
		pinkCardRect = new Rect(0,0,582,480);
		// The card starts as a 40-high strip centred on the full card: y = 0 + 480/2 - 20 = 220.
		actPinkCardRect = new Rect(pinkCardRect.x,pinkCardRect.y+pinkCardRect.height/2-20,pinkCardRect.width,40);
		// Pager parts start collapsed at the bottom centre: both arrows stacked at x 264, and the
		// counter at x 291 with width 0, the centre of its final 242..340 span.
		pagerBoempelUntenRect = new Rect(242,460,98,0);
		pagerButtonLinksRect = new Rect(264,482,54,46);
		pagerButtonRechtsRect = new Rect(264,482,54,46);
		pagerBackRect = new Rect(291,482,0,46);
		pagerAnimalBackLinksRect = new Rect(108,476,64,56);
		pagerAnimalBackRechtsRect = new Rect(410,476,64,56);
		pagerAnimalBackMitteRect = new Rect(241,0,100,56);
		pagerAnimalIconLinksRect = new Rect(112,480,56,48);
		pagerAnimalIconRechtsRect = new Rect(414,480,56,48);
		pagerAnimalIconMitteRect = new Rect(255,2,72,52);
		
		enValues = System.Enum.GetValues(typeof(WbPetType));
		// Neighbours wrap modulo 6, and adding 5 instead of subtracting 1 keeps the value
		// non-negative; for example, index 0 gives next 1 and last 5.
		nextAnimal = (WbPetType)enValues.GetValue((((int)actAnimal)+1)%6);
		lastAnimal = (WbPetType)enValues.GetValue((((int)actAnimal)+5)%6);
	}
			
	public override void wbUpdate () {
		if (state != states.OFF) {
			if (state == states.IN) {
				// At a rate of 2, IN and OUT each take about half a second.
				fading += Time.deltaTime*2;
				if (fading > 1.0f) fading = 1.0f;
				
				switch (type) {
				case screenTypes.NO_PAGER:
					// The card grows from the strip at y 220, height 40, to y 0, height 480.
					actPinkCardRect.y = WbGuiComponents.brrr(pinkCardRect.y+pinkCardRect.height/2-20,pinkCardRect.y,fading);
					actPinkCardRect.height = WbGuiComponents.brrr(40,pinkCardRect.height,fading);
					break;
				case screenTypes.PAGER:
					actPinkCardRect.y = WbGuiComponents.brrr(pinkCardRect.y+pinkCardRect.height/2-20,pinkCardRect.y,fading);
					actPinkCardRect.height = WbGuiComponents.brrr(40,pinkCardRect.height,fading);
	
					// The arrows move apart from 264 to 178 and 350, and the counter widens from 0
					// to 98 while its x moves from 291 to 242, keeping it centred.
					pagerButtonLinksRect.x = WbGuiComponents.brrr(264,178,fading);
					pagerButtonRechtsRect.x = WbGuiComponents.brrr(264,350,fading);
					pagerBackRect.x = WbGuiComponents.brrr(291,242,fading);
					pagerBackRect.width = WbGuiComponents.brrr(0,98,fading);
					pagerBoempelUntenRect.height = Mathf.SmoothStep(0,32,fading);
					break;
				case screenTypes.ANIMAL_PAGER_FULL:
					// Animal pagers use a card 20 shorter (460), starting from y 210, which leaves
					// room for the animal icons below it.
					actPinkCardRect.y = WbGuiComponents.brrr(pinkCardRect.y+pinkCardRect.height/2-30,pinkCardRect.y,fading);
					actPinkCardRect.height = WbGuiComponents.brrr(40,pinkCardRect.height-20,fading);
					
					pagerButtonLinksRect.x = WbGuiComponents.brrr(264,178,fading);
					pagerButtonRechtsRect.x = WbGuiComponents.brrr(264,350,fading);
					pagerBoempelUntenRect.height = Mathf.SmoothStep(0,32,fading);
					break;
				case screenTypes.ANIMAL_PAGER_PART:
					// PART also shifts the card 25 down (y 25, height 435) for the centre animal
					// badge at the top.
					actPinkCardRect.y = WbGuiComponents.brrr(pinkCardRect.y+pinkCardRect.height/2-30,pinkCardRect.y+25,fading);
					actPinkCardRect.height = WbGuiComponents.brrr(40,pinkCardRect.height-20-25,fading);
					
					pagerButtonLinksRect.x = WbGuiComponents.brrr(264,178,fading);
					pagerButtonRechtsRect.x = WbGuiComponents.brrr(264,350,fading);
					pagerBoempelUntenRect.height = Mathf.SmoothStep(0,32,fading);
					break;
				}
			} else if (state == states.GO) {
				
			} else if (state == states.OUT) {
				// OUT runs the IN animations backwards; no state change happens here, because the
				// subclass ends OUT.
				fading += Time.deltaTime*2;
				if (fading > 1.0f) fading = 1.0f;
				
				switch (type) {
				case screenTypes.NO_PAGER:
					actPinkCardRect.y = Mathf.SmoothStep(pinkCardRect.y,pinkCardRect.y+pinkCardRect.height/2-20,fading);
					actPinkCardRect.height = Mathf.SmoothStep(pinkCardRect.height,40,fading);
					break;
				case screenTypes.PAGER:
					actPinkCardRect.y = Mathf.SmoothStep(pinkCardRect.y,pinkCardRect.y+pinkCardRect.height/2-20,fading);
					actPinkCardRect.height = Mathf.SmoothStep(pinkCardRect.height,40,fading);
					
					// The arrows leave the card: the left one ends at -54, its own width past the
					// left edge, and the right one at 582, the card's width.
					pagerButtonLinksRect.x = Mathf.SmoothStep(178,-54,fading);
					pagerButtonRechtsRect.x = Mathf.SmoothStep(350,582,fading);
					pagerBackRect.x = Mathf.SmoothStep(242,291,fading);
					pagerBackRect.width = Mathf.SmoothStep(98,0,fading);
					pagerBoempelUntenRect.height = Mathf.SmoothStep(32,0,fading);
					break;
				case screenTypes.ANIMAL_PAGER_FULL:
					actPinkCardRect.y = WbGuiComponents.brrr(pinkCardRect.y,pinkCardRect.y+pinkCardRect.height/2-30,fading);
					actPinkCardRect.height = WbGuiComponents.brrr(pinkCardRect.height-20,40,fading);

					pagerButtonLinksRect.x = Mathf.SmoothStep(178,-54,fading);
					pagerButtonRechtsRect.x = Mathf.SmoothStep(350,582,fading);
					pagerBoempelUntenRect.height = Mathf.SmoothStep(32,0,fading);					
					break;
				case screenTypes.ANIMAL_PAGER_PART:
					actPinkCardRect.y = WbGuiComponents.brrr(pinkCardRect.y,pinkCardRect.y+pinkCardRect.height/2-30,fading);
					actPinkCardRect.height = WbGuiComponents.brrr(pinkCardRect.height-20,40,fading);

					pagerButtonLinksRect.x = Mathf.SmoothStep(178,-54,fading);
					pagerButtonRechtsRect.x = Mathf.SmoothStep(350,582,fading);
					pagerBoempelUntenRect.height = Mathf.SmoothStep(32,0,fading);					
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Everything is drawn relative to contentRect, so the pager rectangles are in card
	/// coordinates.
	/// </summary>
	public virtual void renderMe (Rect contentRect) {
		if (state != states.OFF) {
			GUI.BeginGroup(contentRect);
			switch (type) {
			case screenTypes.NO_PAGER:
				GUI.Label(actPinkCardRect,"",pinkCard);
				break;
			case screenTypes.PAGER:
				// The bump is drawn before the card, so the card covers its upper part.
				GUI.Label(pagerBoempelUntenRect,"",pagerBoempelUnten);
				GUI.Label(actPinkCardRect,"",pinkCard);
				GUI.Label(pagerBackRect,itemString,pagerBack);
				// Element 1 of WbButton's result triggers paging.
				if (WbGuiComponents.WbButton(pagerButtonLinksRect,true,false,pagerButtonLinks,10)[1]) {
					lastItem();
				}
				if (WbGuiComponents.WbButton(pagerButtonRechtsRect,true,false,pagerButtonRechts,10)[1]) {
					nextItem();
				}
				break;
			case screenTypes.ANIMAL_PAGER_FULL:
				
				GUI.Label(pagerBoempelUntenRect,"",pagerBoempelUnten);
				GUI.Label(actPinkCardRect,"",pinkCard);
				// Neighbour icons appear only in GO, not while the card is still animating.
				if (state == states.GO) {
					GUI.Label(pagerAnimalBackLinksRect,"",pagerAnimalBackLinks);
					GUI.Label(pagerAnimalBackRechtsRect,"",pagerAnimalBackRechts);
					
					GUI.Label(pagerAnimalIconLinksRect,"",lowAnimalIcons[(int)lastAnimal]);
					GUI.Label(pagerAnimalIconRechtsRect,"",lowAnimalIcons[(int)nextAnimal]);
				}				
				if (WbGuiComponents.WbButton(pagerButtonLinksRect,true,false,pagerButtonLinks,10)[1]) {
					toLastAnimal();
				}
				if (WbGuiComponents.WbButton(pagerButtonRechtsRect,true,false,pagerButtonRechts,10)[1]) {
					toNextAnimal();
				}
				break;
			case screenTypes.ANIMAL_PAGER_PART:
				
				GUI.Label(pagerBoempelUntenRect,"",pagerBoempelUnten);
				GUI.Label(actPinkCardRect,"",pinkCard);
				if (state == states.GO) {
					GUI.Label(pagerAnimalBackLinksRect,"",pagerAnimalBackLinks);
					GUI.Label(pagerAnimalBackRechtsRect,"",pagerAnimalBackRechts);
					// PART also shows the current animal at the top centre, from the animalIcons
					// set.
					GUI.Label(pagerAnimalBackMitteRect,"",pagerAnimalBackMitte);
					GUI.Label(pagerAnimalIconLinksRect,"",lowAnimalIcons[(int)lastAnimal]);
					GUI.Label(pagerAnimalIconRechtsRect,"",lowAnimalIcons[(int)nextAnimal]);
					GUI.Label(pagerAnimalIconMitteRect,"",animalIcons[(int)actAnimal]);
				}
				
				if (WbGuiComponents.WbButton(pagerButtonLinksRect,true,false,pagerButtonLinks,10)[1]) {
					toLastAnimal();
				}
				if (WbGuiComponents.WbButton(pagerButtonRechtsRect,true,false,pagerButtonRechts,10)[1]) {
					toNextAnimal();
				}
				break;
			}
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Resets fading so the new state animates from its start.
	/// </summary>
	public void setState (states state) {
		fading = 0.0f;
		this.state = state;
	}
	
	public WbBuchhaltung.screens getBackScreen () {
		return backScreen;
	}
	
	public string getHeader () {
		return headerText;
	}
	
	/// <summary>
	/// Starts OUT without resetting fading, so it relies on fading already being 0, as it is once a
	/// subclass has reset it on entering GO.
	/// </summary>
	public void switchScreen (WbBuchhaltung.screens screen) {
		nextScreen = screen;
		state = states.OUT;
	}
	
	/// <summary>
	/// Shifts the cycle one step forward; only the new next needs computing, for example from 5 it
	/// is (5+1)%6 = 0.
	/// </summary>
	protected void toNextAnimal () {
		lastAnimal = actAnimal;
		actAnimal = nextAnimal;
		nextAnimal = (WbPetType)enValues.GetValue((((int)actAnimal)+1)%6);
	}
	
	/// <summary>
	/// Mirror of toNextAnimal; index 0 wraps to 5 explicitly, matching the +5 modulo 6 rule in
	/// Start.
	/// </summary>
	protected void toLastAnimal () {
		nextAnimal = actAnimal;
		actAnimal = lastAnimal;
		if ((int)actAnimal-1 < 0) {
			lastAnimal = (WbPetType)enValues.GetValue(5);
		} else {
			lastAnimal = (WbPetType)enValues.GetValue(((int)actAnimal)-1);
		}	
	}
	
	protected void nextItem () {
		// The guard skips the modulo when there are no items, where it would divide by zero. For
		// example, with 3 items actItem 2 wraps to 0 and the label reads "1 / 3".
		if (numberOfItems > 0) actItem = (actItem+1)%numberOfItems;
		itemString = (actItem+1)+" / "+numberOfItems;
	}
	
	protected void lastItem () {
		if (numberOfItems > 0) {
			// Wraps backwards; for example, with 3 items 0 becomes 2, giving "3 / 3".
			actItem--;
			if (actItem < 0) actItem = numberOfItems-1;
		}
		itemString = (actItem+1)+" / "+numberOfItems;
	}
	
	/// <summary>
	/// Call this once the item count is known; it also builds itemString, which the PAGER label
	/// shows.
	/// </summary>
	protected void setNumberOfItems (int value) {
		numberOfItems = value;
		actItem = 0;
		itemString = (actItem+1)+" / "+numberOfItems;
	}
}
