using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Drives the game as the player does: from 01_start, with frames, clicks and keys, reading what was drawn.
public static class Game
{
	// A fresh program start with an empty save folder.
	public static void Start()
	{
		// Invariant culture so numbers drawn or parsed (times, dates, volumes) do not depend on
		// the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Each start gets its own new temp save folder, so no test sees another's profiles or
		// saves.
		Environment.SetEnvironmentVariable("WB_SAVE_DIR", Path.Combine(Path.GetTempPath(), "wb-tests-" + Guid.NewGuid().ToString("N")));
		StandIn.Start();
	}

	// Through the logos and the data loading to the main menu (its first entry opens the profile chooser).
	public static void StartToMainMenu()
	{
		Start();
		ToMainMenu();
	}

	// Runs a program just started (by Start, or by StandIn.Start, which keeps the save folder) to the main menu.
	public static void ToMainMenu()
	{
		// These are waits counted in frames. Too few leave the program short of the main menu, and
		// the assert below fails.
		StandIn.Frames(400);
		// The key is held for one frame between press and release.
		StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B");
		StandIn.Frames(200);
		Assert.Equal(WbGuiManager.guiStates.MAIN_MENU, WbGuiManager.getInstance().getGuiState());
	}

	// From the main menu into a free game with this pet and difficulty, until the in-game HUD (GAME_MENU) is up.
	public static void StartFreeGame(WbPetType pet, WbServerity serverity)
	{
		StartToMainMenu();
		WbGameManager.getInstance().loadSandboxGame(pet, serverity);
		// Waits at most 600 frames, stopping as soon as the HUD is up. The assert then reports a
		// timeout.
		for (int i = 0; i < 600 && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.GAME_MENU; i++) StandIn.Frames(1);
		Assert.Equal(WbGuiManager.guiStates.GAME_MENU, WbGuiManager.getInstance().getGuiState());
	}

	// A pet of this type left in its pen, by the steps of the game's WbActPetInPen, with one frame for the new pet's Start.
	public static WbPet PetInPen(WbPetType type)
	{
		WbPet pet = ((WbPetLoader)WbGameObjectManager.activateGameObject(WbGameLogicManager.getInstance().petPath[(int)type])).getCreatedPet();
		StandIn.Frames(1);
		pet.initPet();
		pet.setPetState(WbPetState.Idle);
		StandIn.Frames(1);
		return pet;
	}

	// In the game: rests the pointer on the HUD's button wheel until it is open, clicks its button i (0 shop, 1 accounts, 2 build), runs frames.
	public static void Wheel(int i, int frames = 100)
	{
		StandIn.Move(68, 435); StandIn.Frames(60);
		// The wheel's buttons are the 32-wide draws, in drawing order. ElementAt throws if fewer
		// than i + 1 are drawn, as for 3 with no keeper hired.
		Rect b = StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.width == 32).ElementAt(i).Rect;
		StandIn.Click(b.center.x, b.center.y);
		StandIn.Frames(frames);
	}

	/// <summary>
	/// The last record with exactly this text, or null when none was drawn.
	/// </summary>
	public static DrawRecord Drawn(string text)
	{
		return StandIn.Drawn.LastOrDefault(d => d.Text == text);
	}

	// Clicks the middle of the last drawn record with this text, then runs frames.
	public static void Click(string text, int frames = 30)
	{
		DrawRecord d = Drawn(text);
		Assert.True(d != null, "nothing drawn with the text '" + text + "'");
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
		StandIn.Frames(frames);
	}

	public static void NoErrors()
	{
		// The failure message lists every recorded error, one per line.
		Assert.True(StandIn.Errors.Count == 0, string.Join("\n", StandIn.Errors));
	}
}
