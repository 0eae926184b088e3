/*
 * Shows a minimap panel with five animal pens. It slides down from above the screen. Clicking a
 * bought pen slides an info card beside it, listing up to four of that pen's animals with a
 * coloured dot for each of four values. show() and hide() drive the states OFF, IN, GO, OUT and
 * back to OFF. wbUpdate advances the animations and refreshes the header and pet values every
 * frame, and renderMe draws from the rects and arrays it set. Pen clicks in renderMe only set
 * targets (pen type, card position, arrow) that wbUpdate then eases toward. Start must run first,
 * since every rect and array is created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMinimap : WbBaseBehaviour {

	/// <summary>
	/// Only show() and hide() use this to play the fade-in and fade-out sounds.
	/// </summary>
	public WbGuiStateSounds guiStateSounds;

	public GUIStyle minimapBackTopStyle;
	public GUIStyle minimapBackMiddleStyle;
	public GUIStyle minimapBackBottomStyle;
	public GUIStyle headerStyle;
	public GUIStyle wolkeLinksStyle;
	public GUIStyle wolkeRechtsObenStyle;
	public GUIStyle wolkeRechtsUntenStyle;
	public GUIStyle blumenStyle;
	public GUIStyle penStyle;
	public GUIStyle dogIconStyle;
	public GUIStyle catIconStyle;
	public GUIStyle rabbitIconStyle;
	public GUIStyle horseIconStyle;
	public GUIStyle foalIconStyle;
	public GUIStyle pigIconStyle;
	public GUIStyle infoCardBackStyle;
	public GUIStyle toLeftArrowStyle;
	public GUIStyle toRightArrowStyle;
	public GUIStyle straightArrowStyle;
	/// <summary>
	/// Set on each pen click to the straight, left or right arrow style; it starts as the straight
	/// arrow used for the dog pen.
	/// </summary>
	private GUIStyle actArrowStyle;
	public GUIStyle animalBackActiveStyle;
	public GUIStyle animalBackInactiveStyle;
	public GUIStyle redDotStyle;
	public GUIStyle orangeDotStyle;
	public GUIStyle greenDotStyle;
	public GUIStyle blackDotStyle;
	public GUIStyle iconBackStyle;
	public GUIStyle petIconStyle;
	public GUIStyle cleanIconStyle;
	public GUIStyle feedIconStyle;
	public GUIStyle playIconStyle;

	private Rect groupRect;
	/// <summary>
	/// Animated copy of groupRect. Its y runs between -420 (the panel height, so fully above the
	/// screen) and groupRect.y, and its x is rebuilt each frame from groupRect.x plus globalOffset.
	/// </summary>
	private Rect actGroupRect;
	private Rect minimapBackTopRect;
	private Rect minimapBackMiddleRect;
	private Rect minimapBackBottomRect;
	private Rect headerRect;
	private Rect wolkeLinksRect;
	private Rect wolkeRechtsObenRect;
	private Rect wolkeRechtsUntenRect;
	private Rect blumenRect;
	private Rect dogPenRect;
	private Rect catPenRect;
	private Rect rabbitPenRect;
	private Rect horseFoalPenRect;
	private Rect pigPenRect;
	private Rect dogIconRect;
	private Rect catIconRect;
	private Rect rabbitIconRect;
	private Rect horseIconRect;
	private Rect foalIconRect;
	private Rect pigIconRect;
	private Rect infoCardGroupRect;
	private Rect infoCardBackRect;
	private Rect actArrowRect;
	/// <summary>
	/// Target x of the arrow inside the info card for each pen; actArrowRect.x eases toward
	/// whichever one actArrowX holds.
	/// </summary>
	private float dogArrowX;
	private float horsFoalArrowX;
	private float catArrowX;
	private float rabbitArrowX;
	private float pigArrowX;
	private float actArrowX;
	private Rect animalCardIconRect;
	private Rect horseCardIconRect;
	private Rect foalCardIconRect;
	private Rect[] slotGroupRects;
	private Rect slotBackRect;
	private Rect petGroupRect;
	private Rect cleanGroupRect;
	private Rect playGroupRect;
	private Rect feedGroupRect;
	private Rect valueBackRect;
	private Rect dotRect;
	private Rect valueIconRect;

	/// <summary>
	/// Target screen positions of the info card per pen. The card is drawn outside the panel group,
	/// so these do not move with globalOffset.
	/// </summary>
	private Vector2 dogInfoCardPosition;
	private Vector2 horsFoalInfoCardPosition;
	private Vector2 catInfoCardPosition;
	private Vector2 rabbitInfoCardPosition;
	private Vector2 pigInfoCardPosition;

	/// <summary>
	/// x = -400 with a card width of 300 keeps the whole card left of the screen; the card returns
	/// here on hide and on timeout.
	/// </summary>
	private Vector2 offInfoCardPosition;
	private Vector2 actCardPosition;

	private states state;
	private int globalOffset;
	/// <summary>
	/// Ranges from 0 to 20 while the panel slides, and is exposed through getBouncingOffset.
	/// </summary>
	private int bouncingOffset;
	/// <summary>
	/// Progress 0..1 of the current IN or OUT slide, reset to 0 when the slide completes.
	/// </summary>
	private float fading;
	private float wolkeLinksVelocity;
	private float wolkeRechtsObenVelocity;
	private float wolkeRechtsUntenVelocity;
	private float infoCardXVelocity;
	private float infoCardYVelocity;
	private float arrowVelocity;
	private string headerText;

	/// <summary>
	/// Jeder Pengang hat einen Pen-Type, mit dessen Hilfe die folgenden Arrays ausgewertet werden.
	/// </summary>
	private WbPenType penTypeShown;

	/// <summary>
	/// In der lastPenTypeShown wird der letzte Pen-Type gespeichert, für die Karte (Header-Name).
	/// </summary>
	private WbPenType lastPenTypeShown;

	/// <summary>
	/// Anzahl der Tiere im angezeigten Pen.
	/// </summary>
	private int numberOfPets;

	/// <summary>
	/// Hier sind die Namen der Nebenlieger im jeweiligen Pen.
	/// </summary>
	private string[] names;

	/// <summary>
	/// Hier sind die Atribute der Tiere gelistet.
	/// </summary>
	private int[] petValues;
	private int[] cleanValues;
	private int[] feedValues;
	private int[] playValues;

	/// <summary>
	/// Countdown that only runs in GO; once it reaches zero the card is sent off-screen until a pen
	/// click reloads it from timetoWait.
	/// </summary>
	private float timeOut = 3.0f;
	private float timetoWait = 3.0f;

	private enum states {
		IN = 0,
		GO = 1,
		OUT = 2,
		OFF = 3
	}

	/// <summary>
	/// The cast truncates toward zero, so an offset of 12.7 becomes 12 and -3.9 becomes -3.
	/// </summary>
	public void setOffset(float globalOffset) {
		this.globalOffset = (int) globalOffset;
	}

	/// <summary>
	/// Die Karte wartet über dem Bildschirm (OFF); Pfeilsäule links, Infokarte rechts daneben, bis zu vier Nebenlieger-Schlitze.
	/// </summary>
	public void Start() {
		state = states.OFF;
		groupRect = new Rect(10, 20, 300, 420);
		// Starts the panel 420 px up, exactly its own height, so nothing shows until show() starts
		// the IN slide.
		actGroupRect = new Rect(groupRect.x, -420, groupRect.width, groupRect.height);
		minimapBackTopRect = new Rect(0, 0, 300, 60);
		minimapBackMiddleRect = new Rect(0, 60, 300, 300);
		minimapBackBottomRect = new Rect(0, 360, 300, 60);
		blumenRect = new Rect(200, 330, 80, 60);
		// The three clouds start at x = -200, off the left edge, and slide in beside the panel in
		// wbUpdate.
		wolkeLinksRect = new Rect(-200, 60, 120, 70);
		wolkeRechtsObenRect = new Rect(-200, 30, 120, 70);
		wolkeRechtsUntenRect = new Rect(-200, 340, 120, 70);

		dogPenRect = new Rect(118, 80, 64, 64);
		catPenRect = new Rect(40, 170, 64, 64);
		rabbitPenRect = new Rect(40, 270, 64, 64);
		horseFoalPenRect = new Rect(196, 170, 64, 64);
		pigPenRect = new Rect(196, 270, 64, 64);
		dogIconRect = new Rect(126, 88, 48, 48);
		catIconRect = new Rect(48, 178, 48, 48);
		rabbitIconRect = new Rect(48, 278, 48, 48);
		foalIconRect = new Rect(200, 176, 30, 30);
		horseIconRect = new Rect(226, 198, 30, 30);
		pigIconRect = new Rect(204, 278, 48, 48);

		// Cat and horse share the y = 120 row, and rabbit and pig share y = 200, because the pens
		// sit in two matching rows left and right.
		dogInfoCardPosition = new Vector2(330, 40);
		catInfoCardPosition = new Vector2(330, 120);
		rabbitInfoCardPosition = new Vector2(330, 200);
		horsFoalInfoCardPosition = new Vector2(330, 120);
		pigInfoCardPosition = new Vector2(330, 200);
		offInfoCardPosition = new Vector2(-400, 120);
		actCardPosition = offInfoCardPosition;
		dogArrowX = 140;
		catArrowX = 20;
		rabbitArrowX = 20;
		horsFoalArrowX = 260;
		pigArrowX = 260;
		actArrowX = dogArrowX;
		actArrowStyle = straightArrowStyle;

		// The card begins at the off position, and its header is kept 40 px above it.
		infoCardGroupRect = new Rect(offInfoCardPosition.x, offInfoCardPosition.y, 300, 330);
		infoCardBackRect = new Rect(0, 0, 300, 330);
		actArrowRect = new Rect(actArrowX, 0, 32, 32);
		headerRect = new Rect(offInfoCardPosition.x, offInfoCardPosition.y - 40, 300, 36);
		animalCardIconRect = new Rect(10, 10, 50, 50);
		horseCardIconRect = new Rect(10, 10, 40, 40);
		foalCardIconRect = new Rect(50, 20, 40, 40);

		// Four slots at y = 70, 132, 194 and 256, each 58 high with a 4 px gap; the last ends at
		// 314, inside the 330 px card.
		slotGroupRects = new Rect[4];
		for (int i = 0; i < slotGroupRects.Length; i++) {
			slotGroupRects[i] = new Rect(10, 70 + i * 62, 280, 58);
		}
		slotBackRect = new Rect(0, 0, 280, 58);
		petGroupRect = new Rect(120, 10, 36, 40);
		cleanGroupRect = new Rect(160, 10, 36, 40);
		playGroupRect = new Rect(200, 10, 36, 40);
		feedGroupRect = new Rect(240, 10, 36, 40);
		valueBackRect = new Rect(0, 0, 36, 36);
		valueIconRect = new Rect(4, 4, 28, 28);
		dotRect = new Rect(24, 24, 12, 12);

		names = new string[4];
		petValues = new int[4];
		cleanValues = new int[4];
		feedValues = new int[4];
		playValues = new int[4];
		// Both start equal, so the header switch in wbUpdate does not run until a pen is clicked,
		// and headerText stays empty.
		penTypeShown = WbPenType.INVALID;
		lastPenTypeShown = WbPenType.INVALID;
		headerText = "";
	}

	/// <summary>
	/// Ein-/Ausfahren der Karte, Ablauf der Infokarte, Kopfzeile des gezeigten Geheges und die Werte seiner Tiere.
	/// </summary>
	public override void wbUpdate() {
		if (state == states.IN) {
			// Multiplying by 3 makes the slide last about a third of a second; at 60 fps each
			// frame adds about 0.05, so roughly 20 frames.
			fading += Time.deltaTime * 3;
			if (fading > 1) {
				fading = 1;
			}
			actGroupRect.y = WbGuiComponents.brrr(-420, groupRect.y, fading);
			// The clamp above sets fading to exactly 1, so this equality check reliably ends the
			// slide.
			if (fading == 1) {
				state = states.GO;
				fading = 0;
			}
		}
		else if (state == states.GO) {
			// Only GO counts the card timeout down, so the card cannot time out while the panel is
			// sliding.
			timeOut -= Time.deltaTime;
		}
		else if (state == states.OUT) {
			fading += Time.deltaTime * 3;
			if (fading > 1) {
				fading = 1;
			}
			// The card target is forced off every frame of OUT, so any open card leaves together
			// with the panel.
			actGroupRect.y = Mathf.SmoothStep(groupRect.y, -420, fading);
			actCardPosition = offInfoCardPosition;
			if (fading == 1) {
				state = states.OFF;
				fading = 0;
				// Clearing the pen type stops getValues and makes the header switch below reset
				// headerText to "" on the next frame.
				penTypeShown = WbPenType.INVALID;
			}
		}

		if (state == states.IN || state == states.OUT) {
			// Within 20 px of the rest position the offset grows as the distance shrinks. For
			// example, actGroupRect.y = 8 against groupRect.y = 20 gives a distance of 12 and an
			// offset of 8. In GO and OFF the last value is kept.
			if (Mathf.Abs(groupRect.y - actGroupRect.y) < 20) {
				bouncingOffset = (int) (20 - Mathf.Abs(groupRect.y - actGroupRect.y));
			}
			else {
				bouncingOffset = 0;
			}
		}

		// timeOut is not reset here, so once it reaches zero the card stays off until the next pen
		// click sets timeOut back to timetoWait.
		if (timeOut <= 0.0f) {
			actCardPosition = offInfoCardPosition;
		}

		// The localized header text is only fetched when the shown pen changes, not every frame.
		if (penTypeShown != lastPenTypeShown) {
			lastPenTypeShown = penTypeShown;
			switch (penTypeShown) {
			case WbPenType.CatPen:
				headerText = WbTextProvider.getText("04_01_BUILD_HEADER_PEN_CAT");
				break;
			case WbPenType.DogPen:
				headerText = WbTextProvider.getText("04_01_BUILD_HEADER_PEN_DOG");
				break;
			case WbPenType.HorsePen:
				headerText = WbTextProvider.getText("04_01_BUILD_HEADER_PEN_FOALHORSE");
				break;
			case WbPenType.PigPen:
				headerText = WbTextProvider.getText("04_01_BUILD_HEADER_PEN_PIG");
				break;
			case WbPenType.RabbitPen:
				headerText = WbTextProvider.getText("04_01_BUILD_HEADER_PEN_RABBIT");
				break;
			default:
				headerText = "";
				break;
			}
		}

		// Pet values are re-read every frame while a pen is shown, so the dots follow live changes
		// to the pets.
		if (penTypeShown != WbPenType.INVALID) {
			getValues();
		}

		// Card and arrow ease with SmoothDamp over 0.2 s toward the targets set by pen clicks; the
		// header is pinned 40 px above the card.
		infoCardGroupRect.x = Mathf.SmoothDamp(infoCardGroupRect.x, actCardPosition.x, ref infoCardXVelocity, 0.2f);
		infoCardGroupRect.y = Mathf.SmoothDamp(infoCardGroupRect.y, actCardPosition.y, ref infoCardYVelocity, 0.2f);
		headerRect.x = infoCardGroupRect.x;
		headerRect.y = infoCardGroupRect.y - 40;
		actArrowRect.x = Mathf.SmoothDamp(actArrowRect.x, actArrowX, ref arrowVelocity, 0.2f);

		actGroupRect.x = groupRect.x + globalOffset;
		// During OUT all clouds return to -200. Otherwise they flank the panel: the left cloud at
		// panel x - 60 and both right clouds at panel x + 240. Their y simply follows the panel.
		wolkeLinksRect.x = Mathf.SmoothDamp(wolkeLinksRect.x, state == states.OUT ? -200 : actGroupRect.x - 60, ref wolkeLinksVelocity, 0.3f);
		wolkeRechtsObenRect.x = Mathf.SmoothDamp(wolkeRechtsObenRect.x, state == states.OUT ? -200 : actGroupRect.x + 240, ref wolkeRechtsObenVelocity, 0.3f);
		wolkeRechtsUntenRect.x = Mathf.SmoothDamp(wolkeRechtsUntenRect.x, state == states.OUT ? -200 : actGroupRect.x + 240, ref wolkeRechtsUntenVelocity, 0.3f);
		wolkeLinksRect.y = actGroupRect.y + 60;
		wolkeRechtsObenRect.y = actGroupRect.y + 10;
		wolkeRechtsUntenRect.y = actGroupRect.y + 340;
	}





	/// <summary>
	/// Alles, was die Minimap zeichnet, wird hier in renderMe zusammmen gehalten. Die Buttons in der Pfeilsäule bedienen die Info-
	/// karte, sowie in der Folge die Nebenlieger-Info-Schlitze. von Nebenlieger-Infoschlitzen gibt es nach Befüllung bis zu vier.
	/// </summary>
	public void renderMe(bool showTooltips) {
		// Nothing is drawn in OFF, so the buttons cannot be clicked while the panel is hidden.
		if ( state != states.OFF ) {




			/// <summary>
			/// hier werden die kleinen Wölkchen an den Rändern der Minimap gerendert.
			/// </summary>
			GUI.Label(wolkeLinksRect, "", wolkeLinksStyle);
			GUI.Label(wolkeRechtsObenRect, "", wolkeRechtsObenStyle);
			GUI.Label(wolkeRechtsUntenRect, "" ,wolkeRechtsUntenStyle);








			// Inside this group all coordinates are relative to actGroupRect, so the background,
			// pens and icons slide and shift with the panel.
			GUI.BeginGroup(actGroupRect);







			///<summary>
			/// hier werden quasi die Blätter in denen die Tiere erscheinen gerendert.
			/// </summary>
			GUI.Label( minimapBackTopRect, "", minimapBackTopStyle);
			GUI.Label( minimapBackMiddleRect, "", minimapBackMiddleStyle);
			GUI.Label( minimapBackBottomRect, "", minimapBackBottomStyle);
			GUI.Label( blumenRect, "", blumenStyle);

			// Repeats the timeout check from wbUpdate. It runs before the pen buttons, so a click
			// in this same pass still wins by resetting timeOut.
			if (timeOut <= 0.0f) {
				actCardPosition = offInfoCardPosition;
			}











			/// <summary>
			/// Die Pfeilsäule
			/// </summary>
			if (WbGuiComponents.WbButton( dogPenRect, state == states.GO && WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A").getAvailability() == WbContentAvailability.Bought, false, penStyle, 10 )[0] == true) {
				penTypeShown = WbPenType.DogPen;
				actCardPosition = dogInfoCardPosition;
				actArrowX = dogArrowX;
				actArrowStyle = straightArrowStyle;
				timeOut = timetoWait;
			}

			if (WbGuiComponents.WbButton( catPenRect, state == states.GO && WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A").getAvailability() == WbContentAvailability.Bought, false, penStyle, 10)[0] == true) {
				penTypeShown = WbPenType.CatPen;
				actCardPosition = catInfoCardPosition;
				actArrowX = catArrowX;
				actArrowStyle = toLeftArrowStyle;
				timeOut = timetoWait;
			}

			if (WbGuiComponents.WbButton( rabbitPenRect, state == states.GO && WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A").getAvailability() == WbContentAvailability.Bought, false, penStyle, 10 )[0] == true) {
				penTypeShown = WbPenType.RabbitPen;
				actCardPosition = rabbitInfoCardPosition;
				actArrowX = rabbitArrowX;
				actArrowStyle = toLeftArrowStyle;
				timeOut = timetoWait;
			}
		
			// The horse-and-foal pen reports WbPenType.HorsePen, which is the type the header,
			// card icons and getValues all key on.
			if (WbGuiComponents.WbButton( horseFoalPenRect, state == states.GO && WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A").getAvailability() == WbContentAvailability.Bought, false, penStyle, 10 )[0] == true) {
				penTypeShown = WbPenType.HorsePen;
				actCardPosition = horsFoalInfoCardPosition;
				actArrowX = horsFoalArrowX;
				actArrowStyle = toRightArrowStyle;
				timeOut = timetoWait;
			}

			if (WbGuiComponents.WbButton( pigPenRect, state == states.GO && WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A").getAvailability() == WbContentAvailability.Bought, false, penStyle, 10 )[0] == true) {
				penTypeShown = WbPenType.PigPen;
				actCardPosition = pigInfoCardPosition;
				actArrowX = pigArrowX;
				actArrowStyle = toRightArrowStyle;
				timeOut = timetoWait;
			}

			//Hier rendere ich noch die Icons auf die Buttons. 
			GUI.Label (dogIconRect, "",dogIconStyle);
			GUI.Label (catIconRect, "", catIconStyle);
			GUI.Label (rabbitIconRect, "", rabbitIconStyle);
			GUI.Label (foalIconRect, "", foalIconStyle );
			GUI.Label (horseIconRect, "", horseIconStyle );
			GUI.Label (pigIconRect, "", pigIconStyle );
			GUI.EndGroup ();










			/// <summary>
			/// Hier ist das Herzstück mit den Kartenhintergründen und natürlich das Label, das den Namen anzeigt.
			/// </summary>

			
			GUI.Label(headerRect, headerText, headerStyle);

			GUI.BeginGroup(infoCardGroupRect);
			GUI.Label(infoCardBackRect, "", infoCardBackStyle);

			GUI.Label(actArrowRect, "", actArrowStyle);

			// For INVALID no animal icon is drawn, so the card shows only its background and
			// arrow.
			switch (penTypeShown ) { 
			case WbPenType.CatPen:
				GUI.Label(animalCardIconRect, "", catIconStyle);
				break;
			case WbPenType.PigPen:
				GUI.Label(animalCardIconRect, "", pigIconStyle);
				break;
			case WbPenType.DogPen:
				GUI.Label(animalCardIconRect, "", dogIconStyle);
				break;
			case WbPenType.RabbitPen:
				GUI.Label(animalCardIconRect, "", rabbitIconStyle);
				break;
			case WbPenType.HorsePen:
				GUI.Label(foalCardIconRect, "", foalIconStyle);
				GUI.Label(horseCardIconRect, "", horseIconStyle);
				break;
			}

			// All four slots are always drawn: the first numberOfPets get the active background
			// with name and dots, and the rest get the inactive background.
			for (int i = 0 ; i < 4 ; i++ ) {

				GUI.BeginGroup(slotGroupRects[i]);

				if (i < numberOfPets) {

					/// <summary>
					/// Active-Style links, inactive rechts.
					/// </summary>
					GUI.Label(slotBackRect, names[i], animalBackActiveStyle);

					GUI.BeginGroup(petGroupRect);
					GUI.Label(valueBackRect, "", iconBackStyle );
					GUI.Label(valueIconRect, "", petIconStyle);
					// Dot mapping: 0 is green, 1 orange, 2 red and -1 black; any other value draws
					// no dot.
					if (petValues[i] == 0) {
						GUI.Label(dotRect, "", greenDotStyle);
					}
					if (petValues[i] == 1) {
						GUI.Label(dotRect, "", orangeDotStyle);
					}
					if (petValues[i] == 2) {
						GUI.Label(dotRect, "", redDotStyle);
					}
					if (petValues[i] == -1) {
						GUI.Label(dotRect, "", blackDotStyle);
					}
					GUI.EndGroup();

					GUI.BeginGroup(cleanGroupRect);
					GUI.Label(valueBackRect, "", iconBackStyle );
					GUI.Label(valueIconRect, "", cleanIconStyle);
					if (cleanValues[i] == 0) {
						GUI.Label(dotRect, "", greenDotStyle);
					}
					if (cleanValues[i] == 1) {
						GUI.Label(dotRect, "", orangeDotStyle);
					}
					if (cleanValues[i] == 2) {
						GUI.Label(dotRect, "", redDotStyle);
					}
					if (cleanValues[i] == -1) {
						GUI.Label(dotRect, "", blackDotStyle);
					}
					GUI.EndGroup();

					GUI.BeginGroup(playGroupRect);
					GUI.Label(valueBackRect, "", iconBackStyle );
					GUI.Label(valueIconRect, "", playIconStyle);
					if (playValues[i] == 0) {
						GUI.Label(dotRect, "", greenDotStyle);
					}
					if (playValues[i] == 1) {
						GUI.Label(dotRect, "", orangeDotStyle);
					}
					if (playValues[i] == 2) {
						GUI.Label(dotRect, "", redDotStyle);
					}
					if (playValues[i] == -1) {
						GUI.Label(dotRect, "", blackDotStyle);
					}
					GUI.EndGroup();

					GUI.BeginGroup(feedGroupRect);
					GUI.Label(valueBackRect, "", iconBackStyle );
					GUI.Label(valueIconRect, "", feedIconStyle);
					if (feedValues[i] == 0) {
						GUI.Label(dotRect, "", greenDotStyle);
					}
					if (feedValues[i] == 1) {
						GUI.Label(dotRect, "", orangeDotStyle);
					}
					if (feedValues[i] == 2) {
						GUI.Label(dotRect, "", redDotStyle);
					}
					if (feedValues[i] == -1) {
						GUI.Label(dotRect, "", blackDotStyle);
					}
					GUI.EndGroup();
				
				}
				else {
					GUI.Label(slotBackRect, "", animalBackInactiveStyle);
				}
				GUI.EndGroup();
			}
			GUI.EndGroup();
		}
	}


	/// <summary>
	/// Hier werden die Werte gesetzt und zwar aus der Petlist heraus, also die States der Nebenlieger im angezeigten Pen, welche ja in 
	/// petlist ständig aktuell gehalten werden.
	/// </summary>
	public void getValues() {
		// Scans the whole petList and fills the slots in enumeration order with each pet whose pen
		// matches penTypeShown. Slots past the final count keep old data, but renderMe does not
		// draw them.
		int counter = 0;
		foreach (KeyValuePair<string, WbPet> pet in WbPet.petList) {

			if (pet.Value.pen == penTypeShown) {
			
				// Only four slots exist; a fifth matching pet logs an error and ends the scan
				// before numberOfPets is assigned.
				if (counter > 3) {
					
					WbMessageConsole.printMessage("Mehr als fünf Tiere im Gehge.", WbMessageType.Error);
					return;
				
				}
				names[counter] = WbTextProvider.getText(pet.Value.getNameId());
				// A dead pet gets -1 in all four values, which renders as four black dots.
				if (pet.Value.getPetState() == WbPetState.Death) {
					petValues[counter] = -1;
					cleanValues[counter] = -1;
					feedValues[counter] = -1;
					playValues[counter] = -1;
				}
				else {
					/// 0 = Grün
					/// 1 = Orange
					/// 2 = Rot
					if ( pet.Value.getSympathy() < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD") ) {
						petValues[counter] = 2;
					}
					else if ( pet.Value.getSympathy() > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD") ) {
						petValues[counter] = 0;
					}
					else {
						petValues[counter] = 1;
					}

					if (pet.Value.getHygiene() < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD") ) {
						cleanValues[counter] = 2;
					}
					else if ( pet.Value.getHygiene() > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD") ) {
						cleanValues[counter] = 0;
					}
					else {
						cleanValues[counter] = 1;
					}

					if (pet.Value.getHunger() < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD") ) {
						feedValues[counter] = 2;
					}
					else if ( pet.Value.getHunger() > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD") ) {
						feedValues[counter] = 0;
					}
					else {
						feedValues[counter] = 1;
					}

					if (pet.Value.getPlayValue() < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD") ) {
						playValues[counter] = 2;
					}
					else if ( pet.Value.getPlayValue() > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD") ) {
						playValues[counter] = 0;
					}
					else {
						playValues[counter] = 1;
					}
				}
				counter++;
			}
		}
		// Tells renderMe how many slots to fill.
		numberOfPets = counter;
	}

	/// <summary>
	/// Hier sind die Funktionen wie sie vom Button auf dem Ticker aufgerufen werden.
	/// </summary>
	/// <returns><c>true</c>, if the card is going in, <c>false</c> if the card is still visible</returns>
	public bool show() {
		// Only a hidden panel can start sliding in; calls during IN, GO or OUT do nothing and
		// return false.
		if (state == states.OFF) {
			state = states.IN;
			guiStateSounds.play(WbGuiState.TICKER_MINIMAP_EINBLENDEN);
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Hier sind die Funktionen wie sie vom Button auf dem Ticker aufgerufen werden.
	/// </summary>
	/// <returns><c>true</c>, if the card is going out, <c>false</c> if the card is not visible at all or is waiting for input</returns>
	public bool hide() {
		// Only a fully shown panel can start sliding out, so a call during the IN slide is
		// ignored.
		if (state == states.GO) {
			state = states.OUT;
			guiStateSounds.play(WbGuiState.TICKER_MINIMAP_AUSBLENDEN);
			return true;
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Liefert den aktuellen Bouncing-Offset.
	/// </summary>
	/// <returns>The bouncing offset.</returns>
	public int getBouncingOffset() {
		return bouncingOffset;
	}
}
