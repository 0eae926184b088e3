using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DiarySaveTests
{
	readonly ITestOutputHelper output;
	public DiarySaveTests(ITestOutputHelper o) { output = o; }

	static string Str(WbObjectState s) { return string.Join(" | ", s.getAttributeKeys().Select(k => k + "=" + s.getStringAttribute(k))); }

	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Game.PetInPen(WbPetType.Cat);
		StandIn.Frames(100);
		var list = (List<WbPersistanceable>)typeof(WbGameObjectManager).GetField("persistanceList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		foreach (var p in list.ToList())
		{
			try {
				var s1 = p.getState(); string a = Str(s1);
				((WbStateable)p).setState(s1);
				string b = Str(p.getState());
				if (a != b) output.WriteLine("DIFF " + p.GetType() + "\n  " + a + "\n  " + b);
				else output.WriteLine("ok " + p.GetType());
			} catch (System.Exception e) { output.WriteLine("EXC " + p.GetType() + " " + e.GetType().Name + " " + e.Message); }
		}
		output.WriteLine(string.Join("\n", StandIn.Errors));
	}
}
