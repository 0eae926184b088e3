using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AccountingTests
{
	static void ClickStyle(string style, int frames = 60)
	{
		DrawRecord d = StandIn.Drawn.Last(r => r.Style == style);
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
		StandIn.Frames(frames);
	}
	static System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
	static void Dump(string title) { log.Add("== " + title + " " + WbGuiManager.getInstance().getGuiState()); log.AddRange(StandIn.Drawn.Select(d => d.ToString())); log.AddRange(StandIn.Errors); }

	[Fact]
	public void Scratch()
	{
		try {
		Game.StartFreeGame(WbPetType.Dog, WbServerity.Easy);
		StandIn.Move(68, 440); StandIn.Frames(60);
		StandIn.Click(70, 320); StandIn.Frames(150);
		Dump("main");
		foreach (string s in new[]{"treatedAnimals","feed","instruments","diplomas","prizes"}) {
			ClickStyle(s); Dump(s);
			ClickStyle("back");
		}
		ClickStyle("prizes"); ClickStyle("pagerRight"); ClickStyle("pagerLeft"); ClickStyle("pagerLeft"); Dump("prize 11");
		ClickStyle("break", 100); Dump("break");
		} finally {
		System.IO.File.WriteAllLines("/tmp/acc/out.txt", log);
		}
	}
}
