/*
 * Runs the main menu from a fresh program start and checks its headers, the saved data, and the
 * choices the game manager stores. Game.Start gives each test a new save folder. StartAndChoose
 * writes a profile into it before the first frame and then picks it, while StandIn.Start restarts
 * the program on the same folder to check what was saved. Buttons are found by their text, by
 * their size, or by their position after a known label. Private fields of the manager and of the
 * settings screen are read by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The main menu's screens from the player's start: profiles and keyboard, free game, scenarios, tutorial,
// load game, settings, credits, back and the debug game.
public class MainMenuTests
{
	static void Click(DrawRecord d, int frames = 60)
	{
		// Clicks the record's centre, then runs the frames; Type passes 0, so the keys of a word
		// are clicked one after another with no frames between them.
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
		StandIn.Frames(frames);
	}
	/// <summary>
	/// First takes the first record with this text, where Game.Drawn takes the last; the chooser
	/// draws "New profile" once per slot.
	/// </summary>
	static DrawRecord First(string text) { return StandIn.Drawn.First(d => d.Text == text); }
	static DrawRecord[] Drawn(Func<DrawRecord, bool> which) { return StandIn.Drawn.Where(which).ToArray(); }
	// The open screen's header (none on the main menu itself).
	static string Header() { return Drawn(d => d.Kind == "Label" && d.Rect.width == 640 && d.Rect.height < 41 && d.Rect.y > 0).Select(d => d.Text).FirstOrDefault(); }
	/// <summary>
	/// The back button is an image with no text and a fixed width; the last such record drawn is
	/// taken.
	/// </summary>
	static DrawRecord BackButton() { return Drawn(d => d.Kind == "Draw" && d.Text == "" && Math.Abs(d.Rect.width - 73.5f) < 0.1f).Last(); }
	/// <summary>
	/// Reads a private instance field by reflection; with a wrong name GetField returns null and
	/// the read throws.
	/// </summary>
	static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

	// The keyboard's key i (0-9 digits, 10 erase, 34 space, 38 shift): its buttons follow its OK button.
	static DrawRecord Key(int i) { return StandIn.Drawn.SkipWhile(d => d.Text != "OK").Where(d => d.Kind == "Draw").ElementAt(i + 1); }
	/// <summary>
	/// A space is clicked as key 34; every other character is clicked on the key drawn with that
	/// text.
	/// </summary>
	static void Type(string text) { foreach (char c in text) Click(c == ' ' ? Key(34) : Game.Drawn(c.ToString()), 0); }
	/// <summary>
	/// Joins the three records after the "Your birthday" label with dots; empty places show as
	/// spaces, for example "31.0 .    ".
	/// </summary>
	static string DateShown() { return string.Join(".", StandIn.Drawn.SkipWhile(d => d.Text != "Your birthday").Skip(1).Take(3).Select(d => d.Text)); }
	// On the create screen: field 0 name, 1 birthday, 2 clinic through the keyboard.
	static void Enter(int field, string text)
	{
		// The field number indexes the "Change" buttons in drawing order.
		Click(Drawn(d => d.Text == "Change")[field]);
		Type(text);
		// OK closes the keyboard and returns the value to the create screen.
		Click(Game.Drawn("OK"));
	}

	// A profile saved in this slot the way the create screen saves it, before the program's first frame.
	static void SaveProfile(int slot, string name, string birth, string clinic, int highestMission = 0)
	{
		WbGamerProfile p = new WbGamerProfile();
		string[] date = birth.Split('.');
		p.setPlayerName(name); p.setClinicName(clinic); p.setSlotId(slot); p.setProfileInUse(true); p.setHighestMissionNr(highestMission);
		// "1.2.2000" becomes the vector (1, 2, 2000), its parts in the order of the string.
		p.setBirthDate(new Vector3(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2])));
		// Written straight to the profile storage, so the chooser lists the profile when it first
		// draws.
		WbDataAccessManager.getInstance().saveStringToProfile(slot, p.serializeProfileToString());
	}
	static void StartAndChoose(string name = "Ann", Action before = null)
	{
		Game.Start();
		SaveProfile(0, name, "1.2.2000", "Vetclinic");
		// The before action runs after slot 0 is written and before any frame, so it can overwrite
		// that profile or add others.
		if (before != null) before();
		Game.ToMainMenu();
		Click(Game.Drawn(name));
		// No header means the chooser has closed and the main menu itself is showing.
		Assert.Null(Header());
	}
	static void AssertLoading(WbGameManagerState state)
	{
		// The chosen state is set by the click; 60 frames later the loading screen is up.
		Assert.Equal(state, WbGameManager.getInstance().getChoosenGameState());
		StandIn.Frames(60);
		Assert.Equal(WbGuiManager.guiStates.LOADING, WbGuiManager.getInstance().getGuiState());
	}
	// Points at the button group i (free game pets, scenarios) until its stars are out; Star clicks star s (1-3).
	static void Hover(int group)
	{
		// Distinct keeps one rect per group where several 49-wide labels share one, and group
		// indexes the groups in drawing order.
		Rect main = Drawn(d => d.Kind == "Label" && d.Rect.width == 49).Select(d => d.Rect).Distinct().ElementAt(group);
		StandIn.Move(main.center.x, main.center.y);
		StandIn.Frames(10);
	}
	/// <summary>
	/// Stars are only drawn while the pointer rests on a group, so Star hovers first; s = 1 clicks
	/// the first star drawn.
	/// </summary>
	static void Star(int group, int s) { Hover(group); Click(Stars()[s - 1], 5); }
	static DrawRecord[] Stars() { return Drawn(d => d.Kind == "Draw" && Math.Abs(d.Rect.width - 29.5f) < 0.1f); }

	[Fact]
	public void FirstEntryAsksForOneOfFourProfiles()
	{
		Game.StartToMainMenu();
		Assert.Equal("Choose a profile", Header());
		Assert.Equal(4, Drawn(d => d.Text == "New profile").Length);
		// No profile has been chosen yet, so Delete profile has nothing to act on and the chooser
		// stays open.
		Assert.False(WbGameManager.getInstance().isProfileAlreadyChoosen());
		Click(Game.Drawn("Delete profile"));	// no profile in use: nothing to delete
		Assert.Equal("Choose a profile", Header());
		Game.NoErrors();
	}

	[Fact]
	public void ProfileTypedOnTheKeyboardIsSavedAndOfferedAtTheNextStart()
	{
		Game.StartToMainMenu();
		Click(First("New profile"));
		Assert.Equal("Create a profile", Header());
		Enter(0, "Jane");
		Enter(2, "Pawsome");
		Click(Game.Drawn("OK"));	// no birthday yet: OK does nothing
		Assert.Equal("Create a profile", Header());
		// The keyboard takes the eight digits; the create screen shows them as 24-12-1990, and the
		// chooser afterwards as 24.12.1990.
		Enter(1, "24121990");
		Assert.NotNull(Game.Drawn("24-12-1990"));
		Click(Game.Drawn("OK"));
		Assert.Equal("Choose a profile", Header());
		Assert.NotNull(Game.Drawn("24.12.1990"));

		StandIn.Start();	// the next start, same save folder
		Game.ToMainMenu();
		Click(Game.Drawn("Jane"));
		Assert.Null(Header());
		Assert.NotNull(Game.Drawn("Pawsome"));	// the clinic name in the menu's header
		Assert.Equal("Jane", WbGamerProfile.getCurrentProfile().getPlayerName());
		Assert.True(WbGameManager.getInstance().isProfileAlreadyChoosen());
		// cheatEnabled stays false for a profile created on the keyboard.
		Assert.False(WbGameManager.getInstance().cheatEnabled);
		Game.NoErrors();
	}

	[Fact]
	public void NameChangedWhileTheScreenSlidesInIsShownOnReturn()
	{
		Game.StartToMainMenu();
		Click(First("New profile"), 0);
		for (int i = 0; i < 60 && Drawn(d => d.Text == "Change").Length == 0; i++) StandIn.Frames(1);	// the screen is still sliding in
		Click(Drawn(d => d.Text == "Change")[0]);
		Type("Jo");
		Click(Game.Drawn("OK"));
		Assert.NotNull(Game.Drawn("Jo"));
	}

	[Fact]
	public void KeyboardTakesElevenCharactersStartingUpperCase()
	{
		Game.StartToMainMenu();
		Click(First("New profile"));
		Click(Drawn(d => d.Text == "Change")[0]);
		Assert.NotNull(Game.Drawn("Q"));
		Type("Ab");	// lower case after the first letter
		Click(Key(38), 0);	// shift
		Type("C");
		Click(Key(38), 0);
		Type(" defghijk");	// the k is the 12th character
		Assert.NotNull(Game.Drawn("AbC defghij"));
		// Erase removes the last character accepted, the j, leaving ten.
		Click(Key(10), 0);	// erase
		Click(Game.Drawn("OK"));
		Assert.NotNull(Game.Drawn("AbC defghi"));
		Game.NoErrors();
	}

	[Fact]
	public void KeyboardRefusesDatesThatDoNotExist()
	{
		Game.StartToMainMenu();
		Click(First("New profile"));
		Click(Drawn(d => d.Text == "Change")[1]);
		Type("00");	// no day 00
		// The second 0 is refused, so only the first digit shows, followed by a blank.
		Assert.Equal("0 .  .    ", DateShown());
		Click(Key(10), 0);
		Type("321112");	// after 3 only 0 or 1; no 31.11 but 31.12
		Assert.Equal("31.12.    ", DateShown());
		// The two erases take back the 2 and the 1 of the month, leaving only the day.
		Click(Key(10), 0); Click(Key(10), 0);
		Type("02469");	// 31 in no month 02, 04, 06, 09
		Assert.Equal("31.0 .    ", DateShown());
		Type("3");
		Click(Game.Drawn("OK"));	// the year is missing
		Assert.Equal("31.03.    ", DateShown());
		Type("1999");
		Click(Game.Drawn("OK"));
		Assert.NotNull(Game.Drawn("31-03-1999"));
		Game.NoErrors();
	}

	[Fact]
	public void ErasingAProfileAfterConfirmationEmptiesItAndItsSlots()
	{
		// The before action fills save slot 2 of profile 0 with the debug savegame, which deleting
		// the profile must also empty.
		StartAndChoose("Ann", () => WbDataAccessManager.getInstance().saveStringToSlot(0, 2, WbGameManager.getInstance().debugSaveGame.text));
		Click(Game.Drawn("Profile"));
		Click(Game.Drawn("Delete profile"));
		Assert.Equal("Delete a profile", Header());
		// Clicking the profile asks for confirmation; No keeps the delete screen open and the data
		// in place.
		Click(Game.Drawn("Ann"), 10);
		Click(Game.Drawn("No"));
		Assert.Equal("Delete a profile", Header());
		Click(Game.Drawn("Ann"), 10);
		Click(Game.Drawn("Yes"), 90);
		Assert.Equal("Choose a profile", Header());
		Assert.Equal(4, Drawn(d => d.Text == "New profile").Length);
		// Reloads the stored strings: the profile is no longer in use, and slot 2 holds an empty
		// savegame.
		WbDataAccessManager.getInstance().loadStringFromProfile(0);
		WbGamerProfile erased = new WbGamerProfile();
		erased.deserializeProfileFromString(WbDataAccessManager.getInstance().getLastLoadedString());
		Assert.False(erased.isProfileInUse());
		WbDataAccessManager.getInstance().loadStringFromSlot(0, 2);
		Assert.True(WbSavegameUtil.isSavegameEmpty(WbDataAccessManager.getInstance().getLastLoadedString()));
		Game.NoErrors();
	}

	[Fact]
	public void FreeGameStartsWithThePetAndTheStarsDifficulty()
	{
		StartAndChoose();
		Click(Game.Drawn("Free game"));
		Assert.Equal("Free game", Header());
		Star(0, 3);	// cat, three stars
		Assert.Equal(WbPetType.Cat, Field<WbPetType>(WbGameManager.getInstance(), "choosenPetType"));
		// Three stars give Hard.
		Assert.Equal(WbServerity.Hard, Field<WbServerity>(WbGameManager.getInstance(), "choosenServerity"));
		AssertLoading(WbGameManagerState.SandboxGame);
		Game.NoErrors();
	}

	[Fact]
	public void ScenarioPagerShowsTheDescriptionAndAStarStartsIt()
	{
		StartAndChoose();
		Click(Game.Drawn("Scenario"));
		Assert.NotNull(Game.Drawn("1 / 3"));
		Click(StandIn.Drawn.SkipWhile(d => d.Text != "1 / 3").Where(d => d.Kind == "Draw").ElementAt(1), 5);	// pager right
		Star(1, 1);	// the page's second scenario, one star
		Assert.NotNull(Game.Drawn("2 / 3"));
		Assert.NotNull(Game.Drawn("Care for pigs."));
		// The second button on page 2 stores scenario number 4, and one star gives Easy.
		Assert.Equal(4, Field<int>(WbGameManager.getInstance(), "choosenScenarioNr"));
		Assert.Equal(WbServerity.Easy, Field<WbServerity>(WbGameManager.getInstance(), "choosenServerity"));
		AssertLoading(WbGameManagerState.Scenario);
		Game.NoErrors();
	}

	[Fact]
	public void ScenariosUnlockUpToTheHighestMissionAndAllForTheCheatProfile()
	{
		StartAndChoose("Ann", () =>
		{
			// With debugVersion false, which scenarios are open depends on the profile's highest
			// mission.
			WbGameManager.getInstance().debugVersion = false;
			// Overwrites the profile StartAndChoose has just saved, now with highest mission 1;
			// slot 1 gets a second profile.
			SaveProfile(0, "Ann", "1.2.2000", "Vetclinic", 1);
			SaveProfile(1, "Jane Sample", "11.11.1111", "Sampleclinic");
		});
		Click(Game.Drawn("Scenario"));
		Hover(2);	// scenario 3: locked, no stars come out
		Assert.Empty(Stars());
		// Moving the pointer to the corner for ten frames clears the hover before group 1 is
		// tried.
		StandIn.Move(0, 0);
		StandIn.Frames(10);
		Star(1, 2);	// scenario 2 is open: two stars start it
		Assert.Equal(1, Field<int>(WbGameManager.getInstance(), "choosenScenarioNr"));

		StandIn.Start();
		WbGameManager.getInstance().debugVersion = false;
		Game.ToMainMenu();
		Click(Game.Drawn("Jane Sample"));
		// Choosing the profile from slot 1 turns cheatEnabled on, and with it group 2 starts
		// scenario 2 although this profile's highest mission is 0.
		Assert.True(WbGameManager.getInstance().cheatEnabled);
		Click(Game.Drawn("Scenario"));
		Star(2, 3);
		Assert.Equal(2, Field<int>(WbGameManager.getInstance(), "choosenScenarioNr"));
		Game.NoErrors();
	}

	[Fact]
	public void TutorialLoadsScenarioNine()
	{
		StartAndChoose();
		Click(Game.Drawn("Tutorial"), 5);
		// The tutorial picks scenario 9 on Easy, without any star to click.
		Assert.Equal(9, Field<int>(WbGameManager.getInstance(), "choosenScenarioNr"));
		Assert.Equal(WbServerity.Easy, Field<WbServerity>(WbGameManager.getInstance(), "choosenServerity"));
		AssertLoading(WbGameManagerState.Scenario);
		Game.NoErrors();
	}

	[Fact]
	public void LoadGameListsTheSlotsAndRefusesAnEmptyOne()
	{
		string save = null;
		// save keeps the exact text written to slot 1, for the comparison below.
		StartAndChoose("Ann", () => WbDataAccessManager.getInstance().saveStringToSlot(0, 1, save = WbGameManager.getInstance().debugSaveGame.text));
		Click(Game.Drawn("Load game"));
		Assert.Equal("Load a game", Header());
		// Each of the four slots has a 200-wide description label; only slot 1 describes a game.
		DrawRecord[] descs = Drawn(d => d.Kind == "Label" && Math.Abs(d.Rect.width - 200) < 0.1f);
		Assert.Equal(new[] { "", "Free game Day 1, 08:31 h", "", "" }, descs.Select(d => d.Text));
		// Load on the empty slot 0 leaves both the load screen and the main-menu state unchanged.
		Click(Drawn(d => d.Text == "Load")[0]);	// empty slot: refused
		Assert.Equal("Load a game", Header());
		Assert.Equal(WbGuiManager.guiStates.MAIN_MENU, WbGuiManager.getInstance().getGuiState());
		Click(Drawn(d => d.Text == "Load")[1], 5);
		// The manager keeps the whole text of the chosen slot in saveGameDescription.
		Assert.Equal(save, Field<string>(WbGameManager.getInstance(), "saveGameDescription"));
		AssertLoading(WbGameManagerState.LoadGame);
		Game.NoErrors();
	}

	[Fact]
	public void SettingsBarsShowTheVolumesAndStepThem()
	{
		StartAndChoose();
		WbAudioProvider audio = WbAudioProvider.getInstance();
		audio.setMasterMusicVolume(0.5f);
		Click(Game.Drawn("Settings"));
		WbSettingsScreen settings = GameObject.Find("MainMenu").GetComponent<WbSettingsScreen>();
		// Bar width is 86 × volume. Music at 0.5 gives 43, and sound at 86 means 1.0. One music
		// plus gives 0.6 and 51.6, and two sound minus give 0.8 and 68.8, so each step is 0.1.
		Assert.Equal(43f, Field<Rect>(settings, "musicBalkenGroupRect").width, 0);
		Assert.Equal(86f, Field<Rect>(settings, "soundBalkenGroupRect").width, 0);
		DrawRecord[] plusMinus = StandIn.Drawn.SkipWhile(d => d.Text != "Sound").Where(d => d.Kind == "Draw").ToArray();
		Click(plusMinus[0]);	// music +
		Click(plusMinus[3]);	// sound -
		Click(plusMinus[3]);
		Assert.Equal(0.6f, audio.getMasterMusicVolume(), 3);
		Assert.Equal(0.8f, audio.getMasterFxVolume(), 3);
		Assert.Equal(51.6f, Field<Rect>(settings, "musicBalkenGroupRect").width, 0);
		Assert.Equal(68.8f, Field<Rect>(settings, "soundBalkenGroupRect").width, 0);
		Game.NoErrors();
	}

	static bool Frames(int max, System.Func<bool> until)
	{
		// Polls one frame at a time, up to max, and returns the final state so the caller's
		// assertion reports it.
		for (int i = 0; i < max && !until(); i++) StandIn.Frames(1);
		return until();
	}

	[Fact]
	public void CreditsScrollAndLoopAndBackGoesOneScreenBack()
	{
		StartAndChoose();
		Click(Game.Drawn("Settings"));
		Click(Game.Drawn("Credits"), 40);
		Assert.Equal("Credits", Header());
		Assert.True(Frames(600, () => Game.Drawn("Thanks for playing.") != null));	// it starts below the box
		float y = Game.Drawn("Thanks for playing.").Rect.y;
		StandIn.Frames(30);	// 70 px a second, 2/3 of that on the 480 lines
		// Precision 0 compares whole pixels: the text should rise 70 × 2/3 ≈ 46.7 over these 30
		// frames.
		Assert.Equal(y - 46.7f, Game.Drawn("Thanks for playing.").Rect.y, 0);
		Assert.True(Frames(900, () => Game.Drawn("Thanks for playing.") == null));	// out at the top
		// The text comes back lower than where it was measured, so the scroll starts over once it
		// has left at the top.
		Assert.True(Frames(900, () => Game.Drawn("Thanks for playing.") != null));	// and in again from below
		Assert.True(Game.Drawn("Thanks for playing.").Rect.y > y - 46.7f);
		// Back goes from credits to settings, then from settings to the main menu, where no header
		// is shown; the free game screen still opens afterwards.
		Click(BackButton());
		Assert.Equal("Settings", Header());
		Click(BackButton());
		Assert.Null(Header());
		Click(Game.Drawn("Free game"));
		Assert.Equal("Free game", Header());
		Game.NoErrors();
	}

	[Fact]
	public void DebugGameLoadsTheDebugSavegame()
	{
		StartAndChoose();
		// Debug Game loads the debug savegame; the loop below waits up to 600 frames for the HUD.
		Click(Game.Drawn("Debug Game"), 5);
		AssertLoading(WbGameManagerState.LoadGame);
		for (int i = 0; i < 600 && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.GAME_MENU; i++) StandIn.Frames(1);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
		Assert.True(WbTimeSystem.getInstance().getGameTime() >= 31);	// the saved game's minutes
		Game.NoErrors();
	}
}
