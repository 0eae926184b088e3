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
		WbGamerProfile.getCurrentProfile().setHighscorePoints(WbMgType.PlayDog02, 12000);
		WbContentProvider.buyContent("FeedPremium_Dog"); WbContentProvider.buyContent("FeedPremium_Dog"); WbContentProvider.buyContent("FeedNormal_Dog");
		WbContentProvider.buyContent("clinic_tools/Obj_Scl_Tools_Stethoscope_Premium");
		for (int i = 1; i < 5; i++) WbBookshelf.readBook(WbPetType.Dog, i);
		WbPetCounter.increaseCounter(WbPetType.Pig);WbPetCounter.increaseCounter(WbPetType.Pig);
		log.Add("feed " + WbPen.getNrOfFeed(WbPetType.Dog, WbFeedType.Premium) + " money " + WbVet.getInstance().getMoney()+ " play " + WbPokale.getPokal(6));
		StandIn.Frames(60); Dump("popup");
		Game.Click("Yes", 200); Dump("after yes");
		ClickStyle("back"); ClickStyle("score"); ClickStyle("scorePlay"); ClickStyle("pagerRight"); Dump("play dog");
		ClickStyle("back"); ClickStyle("back"); ClickStyle("feed"); ClickStyle("pagerRight"); Dump("feed dog"); ClickStyle("pagerLeft"); ClickStyle("pagerLeft"); Dump("feed rabbit");
		ClickStyle("back"); ClickStyle("instruments"); Dump("instr");
		ClickStyle("back"); ClickStyle("diplomas"); ClickStyle("pagerRight"); Dump("diploma dog");
		ClickStyle("back"); ClickStyle("treatedAnimals"); Dump("treated");
		} finally {
		System.IO.File.WriteAllLines("/tmp/acc/out.txt", log);
		}
	}
}
