using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The accounting book (GUI state BUCHHALTUNG, scene 03_buchhaltung): its pages, opened from a free game's HUD wheel,
// from McHuepf's "task finished" bubble and from a trophy popup.
public class AccountingTests
{
	// The HUD wheel opens under the pointer; its second button is the accounting book.
	static void OpenBook()
	{
		// The 60 frames let the wheel come up under the pointer before its buttons are looked for.
		StandIn.Move(68, 440); StandIn.Frames(60);
		// ElementAt(1) is the second record of Kind "Draw" in draw order. It throws when fewer
		// than two were drawn, and anything the HUD draws ahead of the wheel shifts which button
		// is hit.
		DrawRecord b = StandIn.Drawn.Where(d => d.Kind == "Draw").ElementAt(1);
		// Clicks the button's centre; a rect at x 40 with width 64 gives x 72.
		StandIn.Click(b.Rect.x + b.Rect.width / 2, b.Rect.y + b.Rect.height / 2);
		// The 150 frames cover the change of state and the book coming in before the state is
		// checked.
		StandIn.Frames(150);
		Assert.Equal(WbGuiManager.guiStates.BUCHHALTUNG, WbGuiManager.getInstance().getGuiState());
	}

	/// <summary>
	/// Later records win when a style is drawn more than once, as after paging; null when nothing
	/// carries the style.
	/// </summary>
	static DrawRecord Styled(string style) { return StandIn.Drawn.LastOrDefault(d => d.Style == style); }

	static void Click(string style, int frames = 60)
	{
		DrawRecord d = Styled(style);
		// Fails with the style's name rather than with a NullReferenceException on d.Rect.
		Assert.True(d != null, "nothing drawn with the style " + style);
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
		StandIn.Frames(frames);
	}

	static void Page(string button)
	{
		// Every call opens the book again from the HUD, so the GUI must be back at the game's HUD
		// first.
		OpenBook();
		Click(button);
	}

	[Fact]
	public void MainPageShowsItsButtonsWithoutTasksInAFreeGameAndBackClosesTheBook()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		OpenBook();
		Assert.NotNull(Game.Drawn("Accounting"));
		foreach (string b in new[] { "score", "treatedAnimals", "feed", "instruments", "diplomas", "prizes", "back" })
			Assert.NotNull(Styled(b));
		// The free game has no mission, so the page draws no tasks button.
		Assert.Null(Styled("tasks"));
		// Break is still drawn on the main page but with zero width; a missing break record would
		// throw here instead.
		Assert.Equal(0, Styled("break").Rect.width);
		Click("back", 100);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		Game.NoErrors();
	}

	[Fact]
	public void ScoreShowsTheProfilesHighscoresOfBothPlayGamesOfThePagedPet()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		// Only PlayDog02 gets points, so one of the two points fields reads non-zero.
		WbGamerProfile.getCurrentProfile().setHighscorePoints(WbMgType.PlayDog02, 1234);
		Page("score");
		Click("scorePlay");
		Assert.NotNull(Game.Drawn("Play more with the cat"));
		Click("pagerRight");
		// After paging right to the dog, the points records in draw order are "0" and then
		// PlayDog02's "1234".
		Assert.Equal(new[] { "0", "1234" }, StandIn.Drawn.Where(d => d.Style == "points").Select(d => d.Text));
		Assert.NotNull(Game.Drawn("Play more with the dog"));
		Click("back");
		Assert.NotNull(Styled("scoreVetSport"));
		Game.NoErrors();
	}

	[Fact]
	public void TaskFinishedBubbleOpensTheTasksOfTheNextSubmissionWithTheirTicks()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		// {0} is the trigger's text id and {1} the book number, so each trigger is met by one book
		// of the dog.
		string book = "<trigger><trigger_text>{0}</trigger_text><condition_type>6</condition_type><condition_key>PET_BOOK</condition_key><condition_value>1</condition_value>"
			+ "<condition_key>BOOK_NR</condition_key><condition_value>{1}</condition_value></trigger>";
		// Two submissions: the first waits for book 1, the second for books 2 and 3; book 4 is the
		// loose condition.
		string xml = "<mission><mission_title>ID_Szenario_03_Beschreibung</mission_title><submission>" + string.Format(book, "03_07_DOGDIPLOM_HEADER", 1) + "</submission><submission>"
			+ string.Format(book, "03_07_DOGDIPLOM_TEXT", 2) + string.Format(book, "03_07_NODIPLOM", 3) + "</submission><loose_condition>" + string.Format(book, "03_07_NODIPLOM", 4) + "</loose_condition></mission>";
		// Reflection reaches TextAsset's non-public (name, bytes) constructor; Activator throws
		// when no such constructor exists.
		TextAsset mission = (TextAsset)Activator.CreateInstance(typeof(TextAsset), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
			null, new object[] { "mission", System.Text.Encoding.UTF8.GetBytes(xml) }, null);
		WbCampaign campaign = (WbCampaign)WbGameObjectManager.activateGameObject("gamelogic/Logic_Campaign");
		campaign.missionDescriptions = new TextAsset[] { mission, mission };
		// The mission is started only after missionDescriptions is set, since initMission(0) reads
		// entry 0.
		campaign.initMission(0);
		StandIn.Frames(5);
		// Book 2 is read while the first submission is still open, so one task of the next
		// submission is already done when its page shows.
		WbBookshelf.readBook(WbPetType.Dog, 2);
		WbBookshelf.readBook(WbPetType.Dog, 1);	// the first submission is done: McHuepf brings its bubble
		StandIn.Frames(60);
		// The bubble is taken as the last Draw record starting in the top 100 pixels.
		DrawRecord bubble = StandIn.Drawn.Last(d => d.Kind == "Draw" && d.Rect.y < 100);
		StandIn.Click(bubble.Rect.x + bubble.Rect.width / 2, bubble.Rect.y + bubble.Rect.height / 2);
		StandIn.Frames(200);
		Assert.NotNull(Game.Drawn("Tasks"));
		Assert.NotNull(Game.Drawn("Care for dogs."));
		DrawRecord read = Game.Drawn("You read all dog books."), unread = Game.Drawn("No diploma yet.");
		// Exactly one tick, and it sits nearer the read task's line than the unread one's.
		Assert.Single(StandIn.Drawn, d => d.Style == "tick");
		Assert.True(Math.Abs(Styled("tick").Rect.y - read.Rect.y) < Math.Abs(Styled("tick").Rect.y - unread.Rect.y));
		Click("back");
		Assert.NotNull(Styled("tasks"));
		Game.NoErrors();
	}

	[Fact]
	public void TreatedAnimalsShowsTheHealedCountsBrightOnlyForHealedPets()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		WbPetCounter.increaseCounter(WbPetType.Pig);
		// Two pig heals make a single healed count of "2"; Single throws if any other count were
		// non-zero.
		WbPetCounter.increaseCounter(WbPetType.Pig);
		Page("treatedAnimals");
		Assert.Equal("2", StandIn.Drawn.Where(d => d.Style == "healed").Single(d => d.Text != "0").Text);
		Assert.NotNull(Styled("pig"));
		// Pets without heals are drawn with a "low_" style and healed ones with their plain name.
		Assert.NotNull(Styled("low_cat"));
		Assert.Null(Styled("low_pig"));
		Game.NoErrors();
	}

	[Fact]
	public void FoodStockShowsTheBoughtFeedOfTheFirstPetAtOnceAndPagesBackToTheLast()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbContentProvider.buyContent("FeedPremium_Cat");
		WbContentProvider.buyContent("FeedPremium_Cat");
		WbContentProvider.buyContent("FeedNormal_Cat");
		Page("feed");
		Assert.Equal(new[] { "2", "0", "1" }, StandIn.Drawn.Where(d => d.Style == "stock").Select(d => d.Text));	// premium, medium, normal
		Assert.NotNull(Styled("cat"));
		// The cat is the first pet, so paging left wraps to the last, the rabbit, for which
		// nothing was bought.
		Click("pagerLeft");
		Assert.NotNull(Styled("rabbit"));
		Assert.All(StandIn.Drawn.Where(d => d.Style == "stock"), d => Assert.Equal("0", d.Text));
		Game.NoErrors();
	}

	[Fact]
	public void InstrumentsShowPremiumBeforeBasicAndOutlinesTheRestThenBreakClosesTheBook()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		WbContentProvider.buyContent("clinic_tools/Obj_Scl_Tools_Stethoscope_Premium");
		Page("instruments");
		Assert.NotNull(Styled("premium_STETHOSKOP"));
		Assert.Null(Styled("basic_STETHOSKOP"));
		Assert.NotNull(Styled("basic_LUPE"));
		Assert.NotNull(Styled("outline_ROENTGEN"));
		// Exactly two basicBack records are drawn after the one premium purchase.
		Assert.Equal(2, StandIn.Drawn.Count(d => d.Style == "basicBack"));
		Click("break", 100);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		Game.NoErrors();
	}

	[Fact]
	public void DiplomaOfTheFirstPetShowsAtOnceWhenAllItsBooksAreRead()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		// Books 1 to 4 of the cat; i stops before 5.
		for (int i = 1; i < 5; i++) WbBookshelf.readBook(WbPetType.Cat, i);
		Page("diplomas");
		Assert.NotNull(Game.Drawn("Cat diploma"));
		Assert.NotNull(Styled("diploma"));
		Click("pagerRight");
		Assert.NotNull(Game.Drawn("No diploma yet."));
		Assert.NotNull(Styled("low_dog"));
		Game.NoErrors();
	}

	[Fact]
	public void PrizesShowTheFirstPageAtOnceAndThePagerWrapsToTheLast()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		Page("prizes");
		Assert.NotNull(Game.Drawn("1 / 11"));
		Assert.NotNull(Game.Drawn("Heal 5 cats to win bronze."));
		Assert.True(Styled("noTrophy").Rect.y > Game.Drawn("Heal 5 cats to win bronze.").Rect.y);	// the trophy slid in beside the text, not above it
		Click("pagerLeft");
		// Paging left from page 1 of 11 wraps to page 11.
		Assert.NotNull(Game.Drawn("11 / 11"));
		Assert.NotNull(Game.Drawn("Score points in your own needs games."));
		Game.NoErrors();
	}

	[Fact]
	public void TrophyPopupOpensThePrizePageOfTheTrophy()
	{
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		// The fifth healed dog brings up the trophy popup, whose Yes is clicked next.
		for (int i = 0; i < 5; i++) WbPetCounter.increaseCounter(WbPetType.Dog);
		StandIn.Frames(60);
		Game.Click("Yes", 200);
		Assert.NotNull(Game.Drawn("2 / 11"));
		Assert.NotNull(Game.Drawn("Bronze trophy"));
		Assert.NotNull(Game.Drawn("You healed 5 dogs. Prize: 500"));
		Assert.NotNull(Styled("bronze"));
		// The test expects the jump-to-prize field back at -1 once the book shows that prize page.
		Assert.Equal(-1, WbGuiManager.buchhaltungDirektZuPreis);
		Game.NoErrors();
	}
}
