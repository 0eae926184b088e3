/*
 * Drives the diary, bookshelves and savegames of a running game through pointer clicks and frame
 * steps, then checks the gui state, money, pets, books, diplomas and content availability. Helpers
 * find drawn controls by text, style or size. Ring opens the ring menu on a world object and
 * presses one of its buttons, and OpenDiary and OpenCatBook build on it. Saves are written through
 * the diary and read back in three ways: from the main menu after StandIn.Start, through the
 * diary's own Load, or as raw strings through WbDataAccessManager. Loading passes through LOADING
 * to GAME_MENU, and Until waits for each state frame by frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The diary (save, load, settings, quit), savegames from the diary to the main menu across a restart, the pet books
// and the instrument book from the bookshelves, and the diplomas that reading gives.
public class DiarySaveTests
{
	static WbGuiManager.guiStates Gui() { return WbGuiManager.getInstance().getGuiState(); }
	/// <summary>
	/// Polls for at most 900 frames and stops as soon as the state is reached. The closing assert
	/// makes a timeout fail with the state actually reached.
	/// </summary>
	static void Until(WbGuiManager.guiStates s) { for (int i = 0; i < 900 && Gui() != s; i++) StandIn.Frames(1); Assert.Equal(s, Gui()); }
	/// <summary>
	/// Clicks the centre of the drawn rect, then runs frames (60 by default) so the gui has reacted
	/// before the next check.
	/// </summary>
	static void Press(DrawRecord d, int frames = 60) { StandIn.Click(d.Rect.center.x, d.Rect.center.y); StandIn.Frames(frames); }
	/// <summary>
	/// Takes the latest record of that style and returns null when none is drawn; the instrument
	/// book test relies on that null.
	/// </summary>
	static DrawRecord Styled(string style) { return StandIn.Drawn.LastOrDefault(d => d.Style == style); }
	// The i-th of the four slot buttons with this text (Save or Load).
	static void Slot(string text, int i, int frames = 60) { Press(StandIn.Drawn.Where(d => d.Text == text).ElementAt(i), frames); }

	// Clicks a world object and then button i of the ring menu that opens on it.
	static void Ring(string name, int i, int frames = 150, float dx = 0, float dy = 0)
	{
		// WorldToScreenPoint counts y from the bottom of the screen while the pointer counts from
		// the top, hence Screen.height - p.y. dx and dy shift the point in screen pixels.
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		// The pointer rests two frames on the object before the click, so the object is already
		// pointed at when the click arrives.
		StandIn.Move(p.x + dx, Screen.height - p.y + dy); StandIn.Frames(2);
		StandIn.Click(p.x + dx, Screen.height - p.y + dy); StandIn.Frames(60);
		// Each ring button is drawn twice as a 32-wide Draw record, and the odd indices keep one
		// record per button. For example, i = 1 takes the fourth 32-wide record.
		Press(StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.width == 32).Where((d, k) => k % 2 == 1).ElementAt(i), frames);
	}
	static void OpenDiary() { Ring("Obj_Rec_Computer_A", 1); Assert.Equal(WbGuiManager.guiStates.DIARY, Gui()); }
	// The cat and dog books stand farthest back: their shelf is pointed at where the shelf in front leaves it free.
	static void OpenCatBook() { Ring("Obj_Liv_Books_1", 0, 150, -6, -7); Assert.Equal(WbGuiManager.guiStates.CATBOOK, Gui()); }

	// A free cat game of the profile "Ann" in slot 0, saved as the create screen saves it.
	static void FreeGameOfAnn()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbGamerProfile p = WbGamerProfile.getCurrentProfile();
		p.setPlayerName("Ann"); p.setClinicName("Vets"); p.setProfileInUse(true);
		// Writing the serialized profile lets the main menu offer "Ann" after the restart in the
		// first test.
		WbDataAccessManager.getInstance().saveStringToProfile(0, p.serializeProfileToString());
	}

	[Fact]
	public void GameSavedInTheDiaryIsLoadedFromTheMainMenuAfterARestart()
	{
		FreeGameOfAnn();
		WbVet.getInstance().setMoney(1234);
		WbPet pet = Game.PetInPen(WbPetType.Cat);
		pet.setHunger(0.3f);
		// Buying chapter 2 and reading it gives the loaded game a read flag and a bought state to
		// check.
		WbContentProvider.buyContent("BookCat_2", false);
		WbBookshelf.readBook(WbPetType.Cat, 2);
		// 300 frames move the clock about 10 game minutes, so 600 frames take the 08:0x start to
		// about 08:2x. That is the range the slot text is matched against after the restart.
		StandIn.Frames(600);
		OpenDiary();
		Game.Click("Save game", 90);
		Slot("Save", 1);	// an empty slot is saved at once, then the diary's first screen comes back
		// The time is taken right after saving. The loaded game may run on for up to 20 more
		// minutes before the check.
		long saved = WbTimeSystem.getInstance().getGameTime();
		Assert.NotNull(Game.Drawn("Quit game"));
		string name = pet.getNameId(), ailment = pet.getAilmentId();

		StandIn.Start();
		Game.ToMainMenu();
		Game.Click("Ann", 60);
		Game.Click("Load game", 90);
		Assert.Matches("^Free game Day 1, 08:[2-3][0-9] h$", StandIn.Drawn.Single(d => d.Text.StartsWith("Free game Day")).Text);
		// Only 5 frames pass after the click so that Until can still catch the short LOADING
		// state.
		Slot("Load", 1, 5);
		Until(WbGuiManager.guiStates.LOADING);
		Until(WbGuiManager.guiStates.GAME_MENU);
		Assert.InRange(WbTimeSystem.getInstance().getGameTime(), saved, saved + 20);
		Assert.Equal(1234, WbVet.getInstance().getMoney());
		WbPet back = WbPet.petList.Values.Single();
		Assert.Equal(new[] { name, ailment }, new[] { back.getNameId(), back.getAilmentId() });
		// The range leaves room for hunger to change while the loaded game runs.
		Assert.InRange(back.getHunger(), 0.25f, 0.3f);
		Assert.True(WbBookshelf.isBookRead(WbPetType.Cat, 2));
		Assert.False(WbBookshelf.isBookRead(WbPetType.Cat, 1));
		Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData("BookCat_2").getAvailability());
		// After loading, the cat pen object must again be the one registered as the cat pen.
		Assert.Same(WbGameObjectManager.getGameObject("pen_cat/Obj_Pen_Cat_A"), WbPen.getPen(WbPenType.CatPen));
		Game.NoErrors();
	}

	[Fact]
	public void AnOccupiedSlotAsksBeforeItIsOverwrittenAndNoKeepsIt()
	{
		FreeGameOfAnn();
		OpenDiary();
		Game.Click("Save game", 90);
		Slot("Save", 0);
		WbVet.getInstance().setMoney(777);
		Game.Click("Save game", 90);
		Slot("Save", 0);
		Assert.NotNull(Game.Drawn("Overwrite this save?"));
		Game.Click("No");
		// This reads the raw save of slot 0. Declining to overwrite keeps the first save, which
		// was made before the money became 777.
		WbDataAccessManager.getInstance().loadStringFromSlot(0, 0);
		Assert.DoesNotContain("<Value>777</Value>", WbDataAccessManager.getInstance().getLastLoadedString());
		Slot("Save", 0);
		Game.Click("Yes", 60);
		Assert.NotNull(Game.Drawn("Quit game"));
		WbDataAccessManager.getInstance().loadStringFromSlot(0, 0);
		Assert.Contains("<Value>777</Value>", WbDataAccessManager.getInstance().getLastLoadedString());
		Game.NoErrors();
	}

	[Fact]
	public void DiaryLoadTakesTheGameBackToTheSavedState()
	{
		FreeGameOfAnn();
		WbVet.getInstance().setMoney(500);
		OpenDiary();
		Game.Click("Save game", 90);
		Slot("Save", 2);
		WbVet.getInstance().setMoney(9);
		Game.Click("Load game", 90);
		// A slot record with non-empty text is a used slot, so only slot 2 shows as used.
		Assert.Equal(new[] { false, false, true, false }, StandIn.Drawn.Where(d => d.Style == "slot").Select(d => d.Text != ""));
		Slot("Load", 0);	// an empty slot: nothing happens
		Assert.Equal(WbGuiManager.guiStates.DIARY, Gui());
		Slot("Load", 2, 5);
		Until(WbGuiManager.guiStates.LOADING);
		Until(WbGuiManager.guiStates.GAME_MENU);
		Assert.Equal(500, WbVet.getInstance().getMoney());
		Game.NoErrors();
	}

	[Fact]
	public void DiarySettingsStepTheMusicAndBackClosesTheDiary()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		OpenDiary();
		Game.Click("Settings", 90);
		float music = WbAudioProvider.getInstance().getMasterMusicVolume();
		Press(StandIn.Drawn.First(d => d.Style == "minus"));
		// The minus button lowers the music by one step of 0.1, compared to three decimals.
		Assert.Equal(music - 0.1f, WbAudioProvider.getInstance().getMasterMusicVolume(), 3);
		Game.Click("Credits", 90);
		Assert.NotNull(Game.Drawn("Thanks for playing."));
		Press(Styled("return"), 90);	// back to the settings, back to the first screen, back into the game
		Press(Styled("return"), 90);
		Assert.NotNull(Game.Drawn("Quit game"));
		Press(Styled("return"), 90);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, Gui());
		Game.NoErrors();
	}

	[Fact]
	public void QuitAsksAndYesGoesToTheMainMenu()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		OpenDiary();
		Game.Click("Quit game");
		Assert.NotNull(Game.Drawn("Quit the game? Unsaved progress is lost."));
		Game.Click("No");
		Assert.Equal(WbGuiManager.guiStates.DIARY, Gui());
		Game.Click("Quit game");
		// Only a few frames pass after Yes; Until then waits for the main menu.
		Game.Click("Yes", 5);
		Until(WbGuiManager.guiStates.MAIN_MENU);
		Game.NoErrors();
	}

	[Fact]
	public void BoughtChapterIsReadPageByPageAndMarkedRead()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbContentProvider.buyContent("BookCat_3", false);
		OpenCatBook();
		Assert.Equal("Cat", Styled("header").Text);
		// Opening a bought chapter marks it read at once, before any page is turned.
		Game.Click("Play", 150);	// chapter 4
		Assert.True(WbBookshelf.isBookRead(WbPetType.Cat, 3));
		// "seitenAnzeige" is the page indicator, drawn as page/total.
		Assert.Equal(new[] { "Play", "1/2" }, new[] { Styled("header").Text, Styled("seitenAnzeige").Text });
		Press(Styled("rightButton"));
		Assert.Equal(new[] { "Toys", "2/2" }, new[] { Styled("header").Text, Styled("seitenAnzeige").Text });
		Assert.NotNull(Game.Drawn("Each kind of animal likes its own toys."));
		Press(Styled("rightButton"));
		// Paging wraps around: right from 2/2 goes to 1/2, and left from 1/2 goes back to 2/2.
		Assert.Equal("1/2", Styled("seitenAnzeige").Text);
		Press(Styled("leftButton"));
		Assert.Equal("2/2", Styled("seitenAnzeige").Text);
		Press(Styled("backButton"), 150);	// back to the chapters
		Assert.Equal("Cat", Styled("header").Text);
		Press(Styled("breakButton"), 150);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, Gui());
		Game.NoErrors();
	}

	[Fact]
	public void ChapterNotBoughtStaysClosed()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		OpenCatBook();
		Game.Click("Feeding", 150);	// BookCat_1 is not bought
		Assert.Equal("Cat", Styled("header").Text);
		Assert.False(WbBookshelf.isBookRead(WbPetType.Cat, 1));
		Game.Click("Basics", 150);
		Assert.Equal("Basics", Styled("header").Text);
		Game.NoErrors();
	}

	[Fact]
	public void ReadingTheLastBookOfAPetGivesItsDiploma()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		MeshRenderer catDiploma = GameObject.Find("Obj_Liv_Diploma/diploma_cat").GetComponent<MeshRenderer>();
		// Chapters 1 to 4 are bought here; chapter 0 comes bought and read with the free game.
		for (int n = 1; n < 5; n++) WbContentProvider.buyContent("BookCat_" + n, false);
		foreach (string chapter in new[] { "Feeding", "Care", "Play" })
		{
			OpenCatBook();
			Game.Click(chapter, 150);
			// breakButton returns to the game, so the next OpenCatBook starts from GAME_MENU
			// again.
			Press(Styled("breakButton"), 150);
		}
		// After three of the four bought chapters have been read, the diploma is still hidden. The
		// last chapter, read next, shows it.
		Assert.False(catDiploma.enabled);
		OpenCatBook();
		Game.Click("Illnesses", 150);
		Assert.True(catDiploma.enabled);
		Assert.False(GameObject.Find("Obj_Liv_Diploma/diploma_dog").GetComponent<MeshRenderer>().enabled);
		Assert.True(WbBookshelf.allBooksRead(WbPetType.Cat));
		Game.NoErrors();
	}

	[Fact]
	public void InstrumentBookOpensItsPagesAtOnce()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Ring("Obj_Liv_Books_4", 0, 200);
		Assert.Equal(WbGuiManager.guiStates.INSTRUMENTBOOK, Gui());
		Assert.Equal(new[] { "Instruments", "1/17" }, new[] { Styled("header").Text, Styled("seitenAnzeige").Text });
		Assert.Null(Styled("backButton"));	// no chapters to go back to
		// Left from page 1 wraps to the last of the 17 pages.
		Press(Styled("leftButton"));
		Assert.Equal("17/17", Styled("seitenAnzeige").Text);
		Assert.NotNull(Game.Drawn("Mouth opener: look into the mouth."));
		Press(Styled("breakButton"), 150);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, Gui());
		Game.NoErrors();
	}

	[Fact]
	public void ScenarioSavegameKeepsTheContentBlockedAndItsMission()
	{
		Game.StartToMainMenu();
		WbGameManager.getInstance().loadScenario(9, WbServerity.Easy);	// the tutorial
		Until(WbGuiManager.guiStates.SZENARIO_FINISHED);	// the mission's notification
		StandIn.Frames(40);
		Game.Click("Ok", 100);
		Until(WbGuiManager.guiStates.GAME_MENU);
		// The save string is made directly, without the diary, and then loaded again.
		string save = WbGameObjectManager.saveGameInXmlString();
		Assert.True(WbSavegameUtil.isScenarioSavegame(save));
		Assert.Contains("<Value></Value>", save);	// no condition has a state yet
		// The error stream is redirected into a StringWriter while the save loads, then restored,
		// so any "[Error]" line logged during the load ends up in the string checked below.
		System.IO.TextWriter stderr = System.Console.Error, log = new System.IO.StringWriter();
		System.Console.SetError(log);
		WbGameManager.getInstance().loadSavegame(save);
		Until(WbGuiManager.guiStates.LOADING);
		Until(WbGuiManager.guiStates.GAME_MENU);
		System.Console.SetError(stderr);
		Assert.DoesNotContain("[Error]", log.ToString());	// the campaign read its empty condition states
		Assert.Equal(WbContentAvailability.Blocked, WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A").getAvailability());
		Assert.Equal(WbContentAvailability.Bought, WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A").getAvailability());
		// The load must restore the tutorial as mission 9, at submission 1.
		Assert.Equal(9, WbCampaign.getInstance().getCurrentMissionNr());
		Assert.Equal(1, WbCampaign.getInstance().getCurrentMission().getCurrentSubmissionNr());
		Game.NoErrors();
	}

	[Fact]
	public void TrophiesAndPetCountsComeBackFromTheirSavedNumbers()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbGameObject counter = WbGameObjectManager.getGameObject("gamelogic/Logic_PetCounter");
		WbPetCounter.increaseCounter(WbPetType.Dog);
		WbPetCounter.increaseCounter(WbPetType.Dog);
		WbPokale.getInstance().prizes[(int)WbPetType.Horse] = WbPokalType.Silver;
		// Both states are taken after the changes: two dogs counted and a silver horse trophy.
		WbObjectState counted = ((WbPersistanceable)counter).getState(), prizes = WbPokale.getInstance().getState();
		// The counter object is deleted and the trophies started again before the taken states are
		// put back. The asserts then expect the counted values.
		counter.wbDelete();
		WbPokale.getInstance().wbStart();
		((WbStateable)counter).setState(counted);
		WbPokale.getInstance().setState(prizes);
		Assert.Equal(2, WbPetCounter.getCounter(WbPetType.Dog));
		Assert.Equal(WbPokalType.Silver, WbPokale.getPokal(WbPetType.Horse));
		Game.NoErrors();
	}
}
