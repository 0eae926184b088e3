/*
 * Drives the game from its first scene through the title prompt to the 03_menu scene, then checks
 * what the loaded data providers answer and how a scene load is shown. Every test begins with
 * Game.Start or Game.StartToMainMenu, and time passes only through StandIn.Frames, so each check
 * depends on how many frames came before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start: 01_start through the logos and the data loading to the main menu.
public class StartTests
{
	[Fact]
	public void StartWaitsAtTheTitleThenReachesTheMainMenu()
	{
		Game.Start();
		// 400 frames are advanced before the title prompt is expected.
		StandIn.Frames(400);
		Assert.NotNull(Game.Drawn("Press a button"));
		Assert.Equal(WbGuiManager.guiStates.STARTUPSEQUENCE, WbGuiManager.getInstance().getGuiState());
		StandIn.Frames(100);	// no button: the title stays
		Assert.Equal(WbGuiManager.guiStates.STARTUPSEQUENCE, WbGuiManager.getInstance().getGuiState());

		Game.StartToMainMenu();
		Assert.Equal("03_menu", Application.loadedLevelName);
		Assert.NotNull(Game.Drawn("New profile"));	// the first entry asks for a profile over the menu
		foreach (string button in new[] { "Profile", "Tutorial", "Settings" })
			Assert.NotNull(Game.Drawn(button));
		// The GameObjects root must exist once the menu scene is up.
		Assert.NotNull(GameObject.Find("GameObjects"));
		Game.NoErrors();
	}

	[Fact]
	public void DataProvidersReadTheirXmlBehindTheLogos()
	{
		Game.StartToMainMenu();
		Assert.Equal("Free game", WbTextProvider.getText("01_MAINMENUE_BUTTON_FREEGAME"));
		// The severity set here changes what getBalanceValue returns, so the easy start money must
		// be read before switching to hard.
		WbBalanceDataProvider.setServerity(WbServerity.Easy);
		float easy = WbBalanceDataProvider.getBalanceValue("START_MONEY_FREEGAME");
		WbBalanceDataProvider.setServerity(WbServerity.Hard);
		Assert.True(easy > WbBalanceDataProvider.getBalanceValue("START_MONEY_FREEGAME"));
		WbContentData stethoscope = WbContentProvider.getContentData("clinic_tools/Obj_Scl_Tools_Stethoscope");
		Assert.Equal(WbContentType.Instrument, stethoscope.type);
		Assert.Equal(300, stethoscope.price);
		string ambulant = WbAilmentProvider.getRandomAilment(WbPetType.Cat, false, true);
		// The ailment drawn with these flags is added to a cat, and the id returned by
		// addPetAilment is expected to need zero clinicDays.
		Assert.Equal(0, WbAilmentProvider.getIntContent(WbPetType.Cat, WbAilmentProvider.currentProvider.addPetAilment(WbPetType.Cat, ambulant), "clinicDays"));
		// An unknown ailment yields 0 rather than failing.
		Assert.Equal(0, WbAilmentProvider.getInstrumentHapit("NoSuchAilment", "Glass"));
	}

	[Fact]
	public void LeavingAGuiStateForALoadShowsTheDynamicPreloader()
	{
		Game.StartToMainMenu();
		WbGameManager.getInstance().loadScene("04_game", true);
		// Polls one frame at a time for up to 200 frames until LOADING appears; on timeout the
		// next assert fails.
		for (int i = 0; i < 200 && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.LOADING; i++) StandIn.Frames(1);
		Assert.Equal(WbGuiManager.guiStates.LOADING, WbGuiManager.getInstance().getGuiState());
		Assert.IsType<WbPreloader>(WbGuiManager.getInstance().getPreloader());
	}
}
