using UnityEngine;
using System.Collections.Generic;

public class WbMinimap : WbBaseBehaviour {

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

	private Vector2 dogInfoCardPosition;
	private Vector2 horsFoalInfoCardPosition;
	private Vector2 catInfoCardPosition;
	private Vector2 rabbitInfoCardPosition;
	private Vector2 pigInfoCardPosition;

	private Vector2 offInfoCardPosition;
	private Vector2 actCardPosition;

	private states state;
	private int globalOffset;
	private int bouncingOffset;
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

	private float timeOut = 3.0f;
	private float timetoWait = 3.0f;

	private enum states {
		IN = 0,
		GO = 1,
		OUT = 2,
		OFF = 3
	}

	public void setOffset(float globalOffset) {
		this.globalOffset = (int) globalOffset;
	}





	/// <summary>
	/// Alles, was die Minimap zeichnet, wird hier in renderMe zusammmen gehalten. Die Buttons in der Pfeilsäule bedienen die Info-
	/// karte, sowie in der Folge die Nebenlieger-Info-Schlitze. von Nebenlieger-Infoschlitzen gibt es nach Befüllung bis zu vier.
	/// </summary>
	public void renderMe(bool showTooltips) {
		if ( state != states.OFF ) {




			/// <summary>
			/// hier werden die kleinen Wölkchen an den Rändern der Minimap gerendert.
			/// </summary>
			GUI.Label(wolkeLinksRect, "", wolkeLinksStyle);
			GUI.Label(wolkeRechtsObenRect, "", wolkeRechtsObenStyle);
			GUI.Label(wolkeRechtsUntenRect, "" ,wolkeRechtsUntenStyle);








			GUI.BeginGroup(actGroupRect);







			///<summary>
			/// hier werden quasi die Blätter in denen die Tiere erscheinen gerendert.
			/// </summary>
			GUI.Label( minimapBackTopRect, "", minimapBackTopStyle);
			GUI.Label( minimapBackMiddleRect, "", minimapBackMiddleStyle);
			GUI.Label( minimapBackBottomRect, "", minimapBackBottomStyle);
			GUI.Label( blumenRect, "", blumenStyle);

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
		int counter = 0;
		foreach (KeyValuePair<string, WbPet> pet in WbPet.petList) {

			if (pet.Value.pen == penTypeShown) {
			
				if (counter > 3) {
					
					WbMessageConsole.printMessage("Mehr als fünf Tiere im Gehge.", WbMessageType.Error);
					return;
				
				}
				names[counter] = WbTextProvider.getText(pet.Value.getNameId());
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
		numberOfPets = counter;
	}

	/// <summary>
	/// Hier sind die Funktionen wie sie vom Button auf dem Ticker aufgerufen werden.
	/// </summary>
	/// <returns><c>true</c>, if the card is going in, <c>false</c> if the card is still visible</returns>
	public bool show() {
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
