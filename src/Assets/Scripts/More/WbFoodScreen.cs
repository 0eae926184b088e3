/*
 * Draws a shop screen with six animal food button groups in a row, and a price tag under whichever
 * group reports a hover. Awake fixes every position and builds the groups from the
 * inspector-assigned styles, so the styles must be set before it runs. wbUpdate recomputes the
 * drawing area and enables each group only when its pen content is bought and the screen state is
 * GO. renderMe draws the tag from flags set in its previous pass, then renders the groups. A group
 * that reports a click stores the animal and food on WbBuyFoodScreen and switches the menu deeper
 * to that screen.
 */
using UnityEngine;

public class WbFoodScreen : WbHaendlerMenueScreen {

	// styles
	public GUIStyle catStyle;
	/// <summary>
	/// Normal button look per animal, passed to that animal's WbHaendlerButtonGroup in Awake.
	/// </summary>
	public GUIStyle foalStyle;
	public GUIStyle rabbitStyle;
	public GUIStyle dogStyle;
	public GUIStyle pigStyle;
	public GUIStyle horseStyle;

	/// <summary>
	/// Focused variants, handed to the groups as their second style.
	/// </summary>
	public GUIStyle catStyleFocused;
	public GUIStyle foalStyleFocused;
	public GUIStyle rabbitStyleFocused;
	public GUIStyle dogStyleFocused;
	public GUIStyle pigStyleFocused;
	public GUIStyle horseStyleFocused;

	/// <summary>
	/// Disabled variants, handed to the groups as their third style.
	/// </summary>
	public GUIStyle catStyleDisabled;
	public GUIStyle foalStyleDisabled;
	public GUIStyle rabbitStyleDisabled;
	public GUIStyle dogStyleDisabled;
	public GUIStyle pigStyleDisabled;
	public GUIStyle horseStyleDisabled;

	/// <summary>
	/// The three star styles are bundled into one array in Awake and shared by all six groups.
	/// </summary>
	public GUIStyle star1Style;
	public GUIStyle star2Style;
	public GUIStyle star3Style;
	/// <summary>
	/// prizeStyle draws the price text and prizeBackStyle draws the tag background behind it.
	/// </summary>
	public GUIStyle prizeStyle;
	public GUIStyle prizeBackStyle;

	// positons
	private Vector2 catPosition;
	/// <summary>
	/// Top-left corners of the groups, 158 pixels apart on x, all at y 100 inside the enlarged
	/// group.
	/// </summary>
	private Vector2 foalPosition;
	private Vector2 rabbitPosition;
	private Vector2 dogPosition;
	private Vector2 pigPosition;
	private Vector2 horsePosition;

	/// <summary>
	/// Tag backgrounds sit 190 below each group, start 10 left of it, and are 118 by 45.
	/// </summary>
	private Rect catPrizeBackRect;
	private Rect foalPrizeBackRect;
	private Rect rabbitPrizeBackRect;
	private Rect dogPrizeBackRect;
	private Rect pigPrizeBackRect;
	private Rect horsePrizeBackRect;

	/// <summary>
	/// Price text areas are 98 wide, so they sit 10 inside each side of their 118-wide background.
	/// They run from 7 below its top to 8 above its bottom.
	/// </summary>
	private Rect catPrizeRect;
	private Rect foalPrizeRect;
	private Rect rabbitPrizeRect;
	private Rect dogPrizeRect;
	private Rect pigPrizeRect;
	private Rect horsePrizeRect;

	// container
	private Rect biggerContentRect;

	// components
	private WbHaendlerButtonGroup catGroup;
	private WbHaendlerButtonGroup foalGroup;
	private WbHaendlerButtonGroup rabbitGroup;
	private WbHaendlerButtonGroup dogGroup;
	private WbHaendlerButtonGroup pigGroup;
	private WbHaendlerButtonGroup horseGroup;

	// result container
	private int[] result;

	// prize
	private bool showPrize;
	/// <summary>
	/// showPrizeSchild draws the tag background. showPrize also draws the price text. Both are
	/// cleared after each draw and set again by the group report that follows.
	/// </summary>
	private bool showPrizeSchild;
	/// <summary>
	/// Animal and food of the last hovered group. They pick which tag rect is used and which
	/// content price is read.
	/// </summary>
	private WbPetType showPrizeAnimal;
	private WbFeedType showPrizeFood;

	// constructor
	public WbFoodScreen() {
	}

	// layout: six animal groups in a row, the price tag below each
	public override void Awake() {
		base.Awake();

		// Cat group at x 62, then each later group is 158 further right: 220, 378, 536, 694 and
		// 852.
		catPosition = new Vector2(62, 100);
		foalPosition = new Vector2(220, 100);
		rabbitPosition = new Vector2(378, 100);
		dogPosition = new Vector2(536, 100);
		pigPosition = new Vector2(694, 100);
		horsePosition = new Vector2(852, 100);

		// For the cat this gives a background at (52, 290, 118, 45).
		catPrizeBackRect = new Rect(catPosition.x - 10, catPosition.y + 190, 118, 45);
		foalPrizeBackRect = new Rect(foalPosition.x - 10, foalPosition.y + 190, 118, 45);
		rabbitPrizeBackRect = new Rect(rabbitPosition.x - 10, rabbitPosition.y + 190, 118, 45);
		dogPrizeBackRect = new Rect(dogPosition.x - 10, dogPosition.y + 190, 118, 45);
		pigPrizeBackRect = new Rect(pigPosition.x - 10, pigPosition.y + 190, 118, 45);
		horsePrizeBackRect = new Rect(horsePosition.x - 10, horsePosition.y + 190, 118, 45);

		// For the cat the price text lands at (62, 297, 98, 30), centred within its background.
		catPrizeRect = new Rect(catPosition.x, catPosition.y + 197, 98, 30);
		foalPrizeRect = new Rect(foalPosition.x, foalPosition.y + 197, 98, 30);
		rabbitPrizeRect = new Rect(rabbitPosition.x, rabbitPosition.y + 197, 98, 30);
		dogPrizeRect = new Rect(dogPosition.x, dogPosition.y + 197, 98, 30);
		pigPrizeRect = new Rect(pigPosition.x, pigPosition.y + 197, 98, 30);
		horsePrizeRect = new Rect(horsePosition.x, horsePosition.y + 197, 98, 30);

		// The groups read these styles now, so the public style fields must already hold their
		// assigned values when Awake runs.
		GUIStyle[] stars = new GUIStyle[] {star1Style, star2Style, star3Style};
		catGroup = new WbHaendlerButtonGroup(false, catPosition, catStyle, catStyleFocused, catStyleDisabled, stars);
		foalGroup = new WbHaendlerButtonGroup(false, foalPosition, foalStyle, foalStyleFocused, foalStyleDisabled, stars);
		rabbitGroup = new WbHaendlerButtonGroup(false, rabbitPosition, rabbitStyle, rabbitStyleFocused, rabbitStyleDisabled, stars);
		dogGroup = new WbHaendlerButtonGroup(false, dogPosition, dogStyle, dogStyleFocused, dogStyleDisabled, stars);
		pigGroup = new WbHaendlerButtonGroup(false, pigPosition, pigStyle, pigStyleFocused, pigStyleDisabled, stars);
		horseGroup = new WbHaendlerButtonGroup(false, horsePosition, horseStyle, horseStyleFocused, horseStyleDisabled, stars);
	}

	// calculations
	public override void wbUpdate() {

		// With the state OFF the rect and the groups' enabled flags keep their last values.
		// renderMe does not check the state itself.
		if (state != states.OFF) {

			
			// Grows the menu content rect by 20 on each side. For example, a content rect of (100,
			// 50, 800, 400) becomes (80, 30, 840, 440).
			biggerContentRect.x = ((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().x - 20;
			biggerContentRect.y = ((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().y - 20;
			biggerContentRect.width = ((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().width + 40;
			biggerContentRect.height = ((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().height + 40;

			// A group is enabled only if its pen content has Bought availability and the state is
			// exactly GO, so other non-OFF states show it disabled.
			catGroup.update(WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A").getAvailability() == WbContentAvailability.Bought && state == states.GO, false, false);
			foalGroup.update(WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A").getAvailability() == WbContentAvailability.Bought && state == states.GO, false, false);
			rabbitGroup.update(WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A").getAvailability() == WbContentAvailability.Bought && state == states.GO, false, false);
			dogGroup.update(WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A").getAvailability() == WbContentAvailability.Bought && state == states.GO, false, false);
			pigGroup.update(WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A").getAvailability() == WbContentAvailability.Bought && state == states.GO, false, false);
			horseGroup.update(WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A").getAvailability() == WbContentAvailability.Bought && state == states.GO, false, false);
		}
	
	}

	// draw me
	public override void renderMe() {
		// begin group
		GUI.BeginGroup(biggerContentRect);

		// show sale tag
		if (showPrizeSchild) {
			// Uses the values set during the previous renderMe pass. The tag is drawn before the
			// buttons, so it lies beneath them.
			switch (showPrizeAnimal) {
				case WbPetType.Cat:
					GUI.Label(catPrizeBackRect, "", prizeBackStyle);

					// Leading "" makes the price and the currency symbol concatenate as a string.
					// The content name comes from WbBuyFoodScreen.getContentName for the stored
					// animal and food.
					if (showPrize)
						GUI.Label(catPrizeRect, "" + WbContentProvider.getContentData(WbBuyFoodScreen.getContentName(showPrizeAnimal, showPrizeFood)).price + WbTextProvider.getText("00_CURRENCY_SYMBOL"), prizeStyle);
					break;

				case WbPetType.Foal:
					GUI.Label(foalPrizeBackRect, "", prizeBackStyle);

					if (showPrize)
						GUI.Label(foalPrizeRect, "" + WbContentProvider.getContentData(WbBuyFoodScreen.getContentName(showPrizeAnimal, showPrizeFood)).price + WbTextProvider.getText("00_CURRENCY_SYMBOL"), prizeStyle);
					break;

				case WbPetType.Rabbit:
					GUI.Label(rabbitPrizeBackRect, "", prizeBackStyle);

					if (showPrize)
						GUI.Label(rabbitPrizeRect, "" + WbContentProvider.getContentData(WbBuyFoodScreen.getContentName(showPrizeAnimal, showPrizeFood)).price + WbTextProvider.getText("00_CURRENCY_SYMBOL"), prizeStyle);
					break;

				case WbPetType.Dog:
					GUI.Label(dogPrizeBackRect, "", prizeBackStyle);

					if (showPrize)
						GUI.Label(dogPrizeRect, "" + WbContentProvider.getContentData(WbBuyFoodScreen.getContentName(showPrizeAnimal, showPrizeFood)).price + WbTextProvider.getText("00_CURRENCY_SYMBOL"), prizeStyle);
					break;

				case WbPetType.Pig:
					GUI.Label(pigPrizeBackRect, "", prizeBackStyle);

					if (showPrize)
						GUI.Label(pigPrizeRect, "" + WbContentProvider.getContentData(WbBuyFoodScreen.getContentName(showPrizeAnimal, showPrizeFood)).price + WbTextProvider.getText("00_CURRENCY_SYMBOL"), prizeStyle);
					break;
				case WbPetType.Horse:
					GUI.Label(horsePrizeBackRect, "", prizeBackStyle);

					if (showPrize)
						GUI.Label(horsePrizeRect, "" + WbContentProvider.getContentData(WbBuyFoodScreen.getContentName(showPrizeAnimal, showPrizeFood)).price + WbTextProvider.getText("00_CURRENCY_SYMBOL"), prizeStyle);
					break;
			}
		}

		// Clearing here means a tag shows only while a group keeps reporting a hover on each pass.
		showPrize = false;
		showPrizeSchild = false;

		// show cat buttons
		result = catGroup.renderMe();

		// result[0] is the click report. Values 1 to 3 map to Normal, Medium and Premium.
		if (result[0] != 0) {
			// call a mental confirmation screen...
			switch (result[0]) {
				case 1:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Cat, WbFeedType.Normal);
					break;
				case 2:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Cat, WbFeedType.Medium);
					break;
				case 3:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Cat, WbFeedType.Premium);
					break;
			}

			((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYFOOD, WbHaendlerMenue.directions.DEEPER);
		}
		// result[1] is the hover report. Any nonzero value shows the tag background.
		if (result[1] != 0) {
			showPrizeAnimal = WbPetType.Cat;
			showPrizeSchild = true;

			// A value of 4 shows the background without a price.
			if (result[1] != 4) {
				// Values 1 to 3 become the enum value one lower. For example, 2 becomes
				// (WbFeedType)1, whose price is shown on the next pass.
				showPrizeFood = (WbFeedType) (result[1] - 1);
				showPrize = true;
			}
		}

		// show foal buttons
		result = foalGroup.renderMe();

		if (result[0] != 0) {
			// call a mental confirmation screen...
			switch (result[0]) {
				case 1:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Foal, WbFeedType.Normal);
					break;
				case 2:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Foal, WbFeedType.Medium);
					break;
				case 3:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Foal, WbFeedType.Premium);
					break;
			}

			((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYFOOD, WbHaendlerMenue.directions.DEEPER);
		}
		// A later group's hover report overwrites an earlier one, so when several report in one
		// pass the last one wins.
		if (result[1] != 0) {
			showPrizeAnimal = WbPetType.Foal;
			showPrizeSchild = true;

			if (result[1] != 4) {
				showPrizeFood = (WbFeedType) (result[1] - 1);
				showPrize = true;
			}
		}

		// show rabbit buttons
		result = rabbitGroup.renderMe();

		if (result[0] != 0) {
			// call a mental confirmation screen...
			switch (result[0]) {
				case 1:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Rabbit, WbFeedType.Normal);
					break;
				case 2:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Rabbit, WbFeedType.Medium);
					break;
				case 3:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Rabbit, WbFeedType.Premium);
					break;
			}

			((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYFOOD, WbHaendlerMenue.directions.DEEPER);
		}
		if (result[1] != 0) {
			showPrizeAnimal = WbPetType.Rabbit;
			showPrizeSchild = true;

			if (result[1] != 4) {
				showPrizeFood = (WbFeedType) (result[1] - 1);
				showPrize = true;
			}
		}

		// show dog buttons
		result = dogGroup.renderMe();

		if (result[0] != 0) {
			// call a mental confirmation screen...
			switch (result[0]) {
				case 1:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Dog, WbFeedType.Normal);
					break;
				case 2:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Dog, WbFeedType.Medium);
					break;
				case 3:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Dog, WbFeedType.Premium);
					break;
			}

			((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYFOOD, WbHaendlerMenue.directions.DEEPER);
		}
		if (result[1] != 0) {
			showPrizeAnimal = WbPetType.Dog;
			showPrizeSchild = true;

			if (result[1] != 4) {
				showPrizeFood = (WbFeedType) (result[1] - 1);
				showPrize = true;
			}
		}

		// show pig buttons
		result = pigGroup.renderMe();

		if (result[0] != 0) {
			// call a mental confirmation screen...
			switch (result[0]) {
				case 1:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Pig, WbFeedType.Normal);
					break;
				case 2:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Pig, WbFeedType.Medium);
					break;
				case 3:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Pig, WbFeedType.Premium);
					break;
			}

			((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYFOOD, WbHaendlerMenue.directions.DEEPER);
		}
		if (result[1] != 0) {
			showPrizeAnimal = WbPetType.Pig;
			showPrizeSchild = true;

			if (result[1] != 4) {
				showPrizeFood = (WbFeedType) (result[1] - 1);
				showPrize = true;
			}
		}

		// show horse buttons
		result = horseGroup.renderMe();

		if (result[0] != 0) {
			// call a mental confirmation screen...
			switch (result[0]) {
				case 1:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Horse, WbFeedType.Normal);
					break;
				case 2:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Horse, WbFeedType.Medium);
					break;
				case 3:
					((WbBuyFoodScreen) GetComponent(typeof(WbBuyFoodScreen))).setValues(WbPetType.Horse, WbFeedType.Premium);
					break;
			}

			((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).switchToScreen(WbHaendlerMenue.screens.BUYFOOD, WbHaendlerMenue.directions.DEEPER);
		}
		if (result[1] != 0) {
			showPrizeAnimal = WbPetType.Horse;
			showPrizeSchild = true;

			// A report of 4 leaves showPrizeFood unchanged from earlier, but showPrize stays
			// false, so that food is not read.
			if (result[1] != 4) {
				showPrizeFood = (WbFeedType) (result[1] - 1);
				showPrize = true;
			}
		}


		// end content group
		GUI.EndGroup();
	}

}
