/*
 * Shows how many animals of each kind have been treated, with a picture and a count for each of
 * six kinds. Start lays out the tiles and reads the six counts from WbPetCounter once; they are
 * not read again afterwards. wbUpdate slides the inner group in from -500 during IN, holds it
 * still in GO, and slides it out towards 500 during OUT before handing over to nextScreen.
 * renderMe draws a kind's picture in its full style when its count is above zero and in its "Low"
 * style otherwise.
 */
using UnityEngine;

public class WbBehandelteTiereScreen : WbBuchhaltungScreen {
	
	private Rect rabbitBackRect;
	private Rect catBackRect;
	private Rect dogBackRect;
	private Rect horseBackRect;
	private Rect pigBackRect;
	private Rect foalBackRect;
	private Rect rabbitRect;
	private Rect catRect;
	private Rect dogRect;
	private Rect horseRect;
	private Rect pigRect;
	private Rect foalRect;
	private Rect innerContentRect;
	
	private int healedRabbits;
	private int healedCats;
	private int healedDogs;
	private int healedHorses;
	private int healedPigs;
	private int healedFoals;
	
	public GUIStyle backStyle;
	public GUIStyle rabbitStyle;
	public GUIStyle catStyle;
	public GUIStyle dogStyle;
	public GUIStyle horseStyle;
	public GUIStyle pigStyle;
	public GUIStyle foalStyle;
	public GUIStyle rabbitLowStyle;
	public GUIStyle catLowStyle;
	public GUIStyle dogLowStyle;
	public GUIStyle horseLowStyle;
	public GUIStyle pigLowStyle;
	public GUIStyle foalLowStyle;
	
	// Zwei Reihen mit je drei Tieren; die Zahlen der geheilten Tiere kommen aus WbPetCounter
	public override void Start() {
		base.Start();
		type = screenTypes.NO_PAGER;
		// The starting x of -500 matches the start of the IN slide; OUT leaves x near 500 and does
		// not reset it.
		innerContentRect = new Rect(-500, 0, 582, 480);
		
		// Two rows of three: columns at x = 60, 231 and 402 (171 px apart), with the top row at y
		// = 60 and the bottom row at y = 260. The top row holds cat, dog and foal; the bottom row
		// holds horse, pig and rabbit.
		catRect = new Rect(60, 60, 120, 110);
		dogRect = new Rect(231, 60, 120, 110);
		foalRect = new Rect(402, 60, 120, 110);
		horseRect = new Rect(60, 260, 120, 110);
		pigRect = new Rect(231, 260, 120, 110);
		rabbitRect = new Rect(402, 260, 120, 110);
		// Count labels are 20 px narrower than the picture on each side and sit 5 px below it: 60
		// + 110 + 5 = 175.
		catBackRect = new Rect(80, 175, 80, 40);
		dogBackRect = new Rect(251, 175, 80, 40);
		foalBackRect = new Rect(422, 175, 80, 40);
		horseBackRect = new Rect(80, 375, 80, 40);
		pigBackRect = new Rect(251, 375, 80, 40);
		rabbitBackRect = new Rect(422, 375, 80, 40);
		
		// Read only here, so counts that change while the component lives are not shown until a
		// new instance starts.
		healedCats = WbPetCounter.getCounter(WbPetType.Cat);
		healedDogs = WbPetCounter.getCounter(WbPetType.Dog);
		healedFoals = WbPetCounter.getCounter(WbPetType.Foal);
		healedHorses = WbPetCounter.getCounter(WbPetType.Horse);
		healedPigs = WbPetCounter.getCounter(WbPetType.Pig);
		healedRabbits = WbPetCounter.getCounter(WbPetType.Rabbit);
	}
	
	public override void wbUpdate() {
		base.wbUpdate();
        
		if(state != WbBuchhaltungScreen.states.OFF) {
	        if(state == WbBuchhaltungScreen.states.IN) {
				innerContentRect.x = WbGuiComponents.brrr(-500, 0, fading);
	
	            if(fading == 1) {
	                fading = 0;
	                state = WbBuchhaltungScreen.states.GO;
	            }
	        } else if(state == WbBuchhaltungScreen.states.GO) {
	        } else if(state == WbBuchhaltungScreen.states.OUT) {
				innerContentRect.x = Mathf.SmoothStep(0, 500, fading);

	            if(fading == 1) {
	                fading = 0;
	                state = WbBuchhaltungScreen.states.OFF;
	                ((WbBuchhaltung)GetComponent(typeof(WbBuchhaltung))).setScreen(nextScreen);
	            }       
	        }
        }
    }
    
	public override void renderMe (Rect contentRect) {
		
		if(state != WbBuchhaltungScreen.states.OFF) {
			base.renderMe (contentRect);
			GUI.BeginGroup(contentRect);
			GUI.BeginGroup(innerContentRect);

			// Concatenating with an empty string turns the int into its decimal text, so 3 shows
			// as "3".
			GUI.Label(rabbitBackRect, "" + healedRabbits, backStyle);
			// A count of zero or less picks the Low style, so kinds that have never been treated
			// stand out from the others.
			if(healedRabbits > 0)
				GUI.Label(rabbitRect, "", rabbitStyle);
			else
				GUI.Label(rabbitRect, "", rabbitLowStyle);
			
			GUI.Label(catBackRect, "" + healedCats, backStyle);
			if(healedCats > 0)
				GUI.Label(catRect, "", catStyle);
			else
				GUI.Label(catRect, "", catLowStyle);
			
			GUI.Label(dogBackRect, "" + healedDogs, backStyle);
			if(healedDogs > 0)
				GUI.Label(dogRect, "", dogStyle);
			else
				GUI.Label(dogRect, "", dogLowStyle);
			
			GUI.Label(horseBackRect, "" + healedHorses, backStyle);
			if(healedHorses > 0)
				GUI.Label(horseRect, "", horseStyle);
			else
				GUI.Label(horseRect, "", horseLowStyle);
			
			GUI.Label(pigBackRect, "" + healedPigs, backStyle);
			if(healedPigs > 0)
				GUI.Label(pigRect, "", pigStyle);
			else
				GUI.Label(pigRect, "", pigLowStyle);
			
			GUI.Label(foalBackRect, "" + healedFoals, backStyle);
			if(healedFoals > 0)
				GUI.Label(foalRect, "", foalStyle);
			else
				GUI.Label(foalRect, "", foalLowStyle);
			
			// Closes the inner sliding group first, then the outer contentRect group, in the
			// reverse order of opening.
			GUI.EndGroup();
			GUI.EndGroup();
		}
	}
}
