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
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("WB_SAVE_DIR", Path.Combine(Path.GetTempPath(), "wb-tests-" + Guid.NewGuid().ToString("N")));
		StandIn.Start();
	}

	// Through the logos and the data loading to the main menu (its first entry opens the profile chooser).
	public static void StartToMainMenu()
	{
		Start();
		StandIn.Frames(400);
		StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B");
		StandIn.Frames(200);
		Assert.Equal(WbGuiManager.guiStates.MAIN_MENU, WbGuiManager.getInstance().getGuiState());
	}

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
		Assert.True(StandIn.Errors.Count == 0, string.Join("\n", StandIn.Errors));
	}
}
