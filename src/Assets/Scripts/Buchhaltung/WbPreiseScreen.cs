/*
 * Shows, page by page, which trophy the player holds in eleven award categories, together with the
 * localized description and prize for that tier. Each frame wbUpdate checks whether the pager's
 * current page (actItem) differs from the page last loaded (shownItem) and, if so, calls setData,
 * which stores the trophy tier and the finished strings in fields. renderMe then only reads those
 * fields and draws the background, the texts, the trophy icon and, on pet pages, the animal icon.
 * wbUpdate also handles a one-time jump to a page requested through WbGuiManager, and moves the
 * screen through the IN, GO, OUT and OFF states with slide animations.
 */
using System;
using UnityEngine;

public class WbPreiseScreen : WbBuchhaltungScreen
{
	/// <summary>
	/// Public GUIStyle fields, so Unity serializes them and they can be assigned outside the code;
	/// renderMe picks one of the four trophy styles from actPokalType.
	/// </summary>
	public GUIStyle preisBackStyle;

	public GUIStyle pokalBronzeStyle;

	public GUIStyle pokalSilberStyle;

	public GUIStyle pokalGoldStyle;

	public GUIStyle noPokalStyle;

	public GUIStyle preisHeaderTextStyle;

	public GUIStyle preisTextStyle;

	/// <summary>
	/// Drawn inside the innerContentRect group, so its coordinates are relative to innerContentRect
	/// and it moves when that group slides.
	/// </summary>
	private Rect preisBackRect = new Rect(179f, 0f, 751f, 527f);

	/// <summary>
	/// Drawn in the outer group only, so the trophy has its own slide; x 69 is both where slide-in
	/// ends and where slide-out starts.
	/// </summary>
	private Rect pokalRect = new Rect(69f, 250f, 94f, 141f);

	private Rect preisHeaderTextRect = new Rect(215f, 47f, 581f, 38f);

	private Rect preisTextRect = new Rect(215f, 122f, 581f, 338f);

	/// <summary>
	/// Sits 25 px higher than preisTextRect (97 against 122) because no header is drawn when there
	/// is no trophy.
	/// </summary>
	private Rect noPreisTextRect = new Rect(215f, 97f, 581f, 338f);

	/// <summary>
	/// Drawn in the outer group after the inner group is closed, so it stays put while
	/// innerContentRect slides.
	/// </summary>
	private Rect animalRect = new Rect(861f, 227f, 101f, 95f);

	/// <summary>
	/// Only its x changes: it is animated in IN and OUT and rests at 0 once the slide-in has
	/// finished.
	/// </summary>
	private Rect innerContentRect = new Rect(0f, 0f, 900f, 534f);

	/// <summary>
	/// Filled by setData only when a trophy exists; when the tier is None it keeps an older page's
	/// value, but renderMe does not draw it then.
	/// </summary>
	private string preisHeaderText;

	private string preisText;

	/// <summary>
	/// Set only for the None tier and drawn only in that case.
	/// </summary>
	private string noPreisText;

	/// <summary>
	/// Tier for the loaded page; it selects both the text layout and the trophy style in renderMe.
	/// </summary>
	private WbPokalType actPokalType;

	/// <summary>
	/// Index of the page whose data setData last loaded.
	/// </summary>
	private int shownItem;

	// 11 Seiten: 0-5 die Tiere, 6-10 die Minispiel-Kategorien; Seite 0 wird beim ersten Zeigen gelesen
	public override void Start()
	{
		// The base start-up runs first, so the settings below override anything it sets.
		base.Start();
		this.type = WbBuchhaltungScreen.screenTypes.PAGER;
		// Pages 0-5 are pet pages and 6-10 are the other categories; setData handles only this
		// range.
		this.setNumberOfItems(11);
		// -1 never matches a page index, so the first wbUpdate in an active state always calls
		// setData.
		this.shownItem = -1;
	}

	public override void wbUpdate()
	{
		base.wbUpdate();
		// While OFF, neither data loading nor animation runs, so a page change is only picked up
		// once the screen is active again.
		if (this.state != WbBuchhaltungScreen.states.OFF)
		{
			// Loading happens only on a page change, so text lookups and replacements are not
			// repeated every frame.
			if (this.actItem != this.shownItem)
			{
				this.shownItem = this.actItem;
				this.setData();
			}
			// Any non-negative value is a jump request: nextItem is called that many times, for
			// example 3 calls for a value of 3. The value is then reset to -1 so the jump happens
			// only once. Because the page comparison above has already run this frame, setData for
			// the new page runs on the next frame.
			if (WbGuiManager.buchhaltungDirektZuPreis >= 0)
			{
				for (int i = 0; i < WbGuiManager.buchhaltungDirektZuPreis; i++)
				{
					this.nextItem();
				}
				WbGuiManager.buchhaltungDirektZuPreis = -1;
			}
			if (this.state == WbBuchhaltungScreen.states.IN)
			{
				// While sliding in, WbGuiComponents.brrr computes both x positions from fading,
				// with the content between -500 and 0 and the trophy between -250 and 69.
				this.innerContentRect.x = WbGuiComponents.brrr(-500f, 0f, this.fading);
				this.pokalRect.x = WbGuiComponents.brrr(-250f, 69f, this.fading);
				// The switch to GO needs fading to be exactly 1f. Resetting fading to 0 gives the
				// next animation a fresh start.
				if (this.fading == 1f)
				{
					this.fading = 0f;
					this.state = WbBuchhaltungScreen.states.GO;
				}
			}
			else if (this.state == WbBuchhaltungScreen.states.OUT)
			{
				// SmoothStep eases the slide-out: at fading 0.5 the content is at x 300 and the
				// trophy at 284.5, halfway along their paths.
				this.innerContentRect.x = Mathf.SmoothStep(0f, 600f, this.fading);
				this.pokalRect.x = Mathf.SmoothStep(69f, 500f, this.fading);
				if (this.fading == 1f)
				{
					this.fading = 0f;
					// The screen turns itself OFF and then asks the WbBuchhaltung component on the
					// same GameObject to switch to nextScreen.
					this.state = WbBuchhaltungScreen.states.OFF;
					((WbBuchhaltung)base.GetComponent(typeof(WbBuchhaltung))).setScreen(this.nextScreen);
				}
			}
		}
	}

	public override void renderMe(Rect contentRect)
	{
		// Nothing is drawn while OFF, not even the base class part.
		if (this.state != WbBuchhaltungScreen.states.OFF)
		{
			base.renderMe(contentRect);
			// Two nested groups: the outer one places everything in contentRect, and the inner one
			// shifts all texts and the background by innerContentRect.x during the slides.
			GUI.BeginGroup(contentRect);
			GUI.BeginGroup(this.innerContentRect);
			GUI.Label(this.preisBackRect, string.Empty, this.preisBackStyle);
			// With no trophy, only the "no award" text is drawn, in header style and in the higher
			// rect; otherwise a header and a body text are drawn.
			if (this.actPokalType == WbPokalType.None)
			{
				GUI.Label(this.noPreisTextRect, this.noPreisText, this.preisHeaderTextStyle);
			}
			else
			{
				GUI.Label(this.preisHeaderTextRect, this.preisHeaderText, this.preisHeaderTextStyle);
				GUI.Label(this.preisTextRect, this.preisText, this.preisTextStyle);
			}
			// Closes the inner group, so the trophy and animal icons below use outer-group
			// coordinates.
			GUI.EndGroup();
			// The final else draws the gold style for Gold and for any tier value other than None,
			// Bronze or Silver.
			if (this.actPokalType == WbPokalType.None)
			{
				GUI.Label(this.pokalRect, string.Empty, this.noPokalStyle);
			}
			else if (this.actPokalType == WbPokalType.Bronze)
			{
				GUI.Label(this.pokalRect, string.Empty, this.pokalBronzeStyle);
			}
			else if (this.actPokalType == WbPokalType.Silver)
			{
				GUI.Label(this.pokalRect, string.Empty, this.pokalSilberStyle);
			}
			else
			{
				GUI.Label(this.pokalRect, string.Empty, this.pokalGoldStyle);
			}
			// The animal icon appears only on pet pages 0-5, indexing animalIcons by page, and
			// only in GO, so it is hidden during both slides.
			if (0 <= this.shownItem && this.shownItem <= 5 && this.state == WbBuchhaltungScreen.states.GO)
			{
				GUI.Label(this.animalRect, string.Empty, this.animalIcons[this.shownItem]);
			}
			GUI.EndGroup();
		}
	}

	private void setData()
	{
		// Pet pages use the page index cast to WbPetType, so the cases below rely on those enum
		// values lining up with pages 0-5.
		if (0 <= this.shownItem && this.shownItem <= 5)
		{
			WbPetType wbPetType = (WbPetType)this.shownItem;
			// The pet-type overload of getPokal gives the tier; the category pages further down
			// use the int overload.
			this.actPokalType = WbPokale.getPokal(wbPetType);
			// Every pet case follows one pattern. None loads only the NO_TEXT string. Any other
			// tier loads a subhead and a body, and the body's "_prize_" is replaced with the
			// balance value for that tier and animal. Concatenating with string.Empty turns the
			// value into text, so a value of 50 would turn "_prize_" into "50".
			switch (wbPetType)
			{
			case WbPetType.Dog:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_DOG_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_DOG_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_DOG_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_DOG"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_DOG_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_DOG_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_DOG"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_DOG_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_DOG_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_DOG"));
				}
				break;
			case WbPetType.Cat:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_CAT_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_CAT_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_CAT_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_CAT"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_CAT_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_CAT_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_CAT"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_CAT_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_CAT_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_CAT"));
				}
				break;
			// Text keys use BUNNY, while the balance keys use RABBIT.
			case WbPetType.Rabbit:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_BUNNY_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_BUNNY_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_BUNNY_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_RABBIT"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_BUNNY_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_BUNNY_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_RABBIT"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_BUNNY_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_BUNNY_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_RABBIT"));
				}
				break;
			case WbPetType.Pig:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_PIG_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PIG_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PIG_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_PIG"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PIG_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PIG_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_PIG"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PIG_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PIG_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_PIG"));
				}
				break;
			case WbPetType.Foal:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_FOAL_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_FOAL_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_FOAL_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_FOAL"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_FOAL_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_FOAL_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_FOAL"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_FOAL_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_FOAL_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_FOAL"));
				}
				break;
			// Text keys use PONY, while the balance keys use HORSE.
			case WbPetType.Horse:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_PONY_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PONY_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PONY_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_HORSE"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PONY_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PONY_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_HORSE"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PONY_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PONY_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_HORSE"));
				}
				break;
			}
			// A second pass fills "_value_" with the healed-animals condition for the held tier.
			// With no trophy, the bronze condition is used, showing the threshold of the lowest
			// tier. Pet pages get this placeholder filled but the category pages below do not.
			if (this.actPokalType == WbPokalType.None)
			{
				this.noPreisText = this.noPreisText.Replace("_value_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS"));
			}
			else if (this.actPokalType == WbPokalType.Bronze)
			{
				this.preisText = this.preisText.Replace("_value_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS"));
			}
			else if (this.actPokalType == WbPokalType.Silver)
			{
				this.preisText = this.preisText.Replace("_value_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS"));
			}
			else if (this.actPokalType == WbPokalType.Gold)
			{
				this.preisText = this.preisText.Replace("_value_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS"));
			}
		}
		else
		{
			// Category pages pass the raw page index to getPokal and to the switch, so pages 6-10
			// must line up with what getPokal expects for those numbers.
			this.actPokalType = WbPokale.getPokal(this.shownItem);
			// Each case repeats the pet pattern with its own text and prize keys; only "_prize_"
			// is replaced on these pages.
			switch (this.shownItem)
			{
			case 6:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_PLAY_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PLAY_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PLAY_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_PLAY"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PLAY_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PLAY_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_PLAY"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PLAY_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PLAY_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_PLAY"));
				}
				break;
			case 7:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_CLEAN_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_CLEAN_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_CLEAN_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_CLEAN"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_CLEAN_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_CLEAN_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_CLEAN"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_CLEAN_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_CLEAN_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_CLEAN"));
				}
				break;
			// Text keys use PET here, while the balance keys also use PET.
			case 8:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_PET_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PET_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PET_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_PET"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PET_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PET_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_PET"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_PET_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_PET_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_PET"));
				}
				break;
			case 9:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_FEED_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_FEED_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_FEED_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_FEED"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_FEED_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_FEED_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_FEED"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_FEED_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_FEED_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_FEED"));
				}
				break;
			// Text keys use NEEDS, while the prize balance keys use REQUIREMENT.
			case 10:
				if (this.actPokalType == WbPokalType.None)
				{
					this.noPreisText = WbTextProvider.getText("03_08_AWARD_NEEDS_NO_TEXT");
				}
				else if (this.actPokalType == WbPokalType.Bronze)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_NEEDS_BRON_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_NEEDS_BRON_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_REQUIREMENT"));
				}
				else if (this.actPokalType == WbPokalType.Silver)
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_NEEDS_SILV_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_NEEDS_SILV_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_REQUIREMENT"));
				}
				else
				{
					this.preisHeaderText = WbTextProvider.getText("03_08_AWARD_NEEDS_GOLD_SUBHEAD");
					this.preisText = WbTextProvider.getText("03_08_AWARD_NEEDS_GOLD_TEXT");
					this.preisText = this.preisText.Replace("_prize_", string.Empty + WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_REQUIREMENT"));
				}
				break;
			}
		}
	}
}
