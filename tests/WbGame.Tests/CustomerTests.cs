using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CustomerTests
{
	readonly ITestOutputHelper output;
	public CustomerTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		var sw = System.Diagnostics.Stopwatch.StartNew();
		int i = 0;
		for (; i < 8000 && WbGameLogicManager.getInstance().getCurrentCustomer() == null; i++) StandIn.Frames(1);
		output.WriteLine("frames to customer " + i + " in " + sw.ElapsedMilliseconds + " ms; time " + WbTimeSystem.getInstance().getTime());
		WbCustomer c = WbGameLogicManager.getInstance().getCurrentCustomer();
		for (int k = 0; k < 40 && c.getCustomerState() != WbCustomerState.Wait; k++) StandIn.Frames(30);
		StandIn.Frames(90);
		foreach (var d in StandIn.Drawn) output.WriteLine(d.ToString());
		output.WriteLine("----");
		foreach (var e in StandIn.Errors.Take(5)) output.WriteLine(e);
		foreach (var d in StandIn.Drawn) output.WriteLine(d.ToString());
	}
}
