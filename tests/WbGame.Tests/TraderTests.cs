using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TraderTests
{
	static void Dump(string f) { File.WriteAllText("/tmp/h6/" + f, string.Join("\n", StandIn.Errors) + "\n----\n" + string.Join("\n", StandIn.Drawn.Select(d => d.ToString()))); }
	static void ClickStyle(string style, int frames = 30)
	{
		DrawRecord d = StandIn.Drawn.LastOrDefault(x => x.Style == style);
		Assert.True(d != null, "nothing drawn with the style " + style);
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
		StandIn.Frames(frames);
	}
	static void OpenTrader()
	{
		StandIn.Move(68, 435); StandIn.Frames(60);
		DrawRecord b = StandIn.Drawn.First(d => d.Kind == "Draw" && d.Text == "" && d.Rect.x < 165);
		StandIn.Click(b.Rect.x + b.Rect.width / 2, b.Rect.y + b.Rect.height / 2);
		StandIn.Frames(150);
	}
	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		StandIn.Frames(100);
		OpenTrader();
		ClickStyle("back", 100);
		Dump("x1.txt"); File.AppendAllText("/tmp/h6/x1.txt", "\n" + WbGuiManager.getInstance().getGuiState());
		OpenTrader();
		ClickStyle("toys", 150);
		Dump("toys.txt");
		ClickStyle("back", 150);
		ClickStyle("instruments", 150);
		Dump("instr.txt");
		ClickStyle("back", 150);
		ClickStyle("books", 150);
		Dump("books.txt");
		ClickStyle("back", 150);
		ClickStyle("keeper", 150);
		Dump("keeper.txt");
	}
}
