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
		DrawRecord bell = StandIn.Drawn.Last(d => d.Kind == "Draw" && d.Rect.y < 100);
		StandIn.Click(bell.Rect.center.x, bell.Rect.center.y);
		for (int k = 0; k < 200; k++)
		{
			StandIn.Frames(15);
			if (WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.DIALOG) { StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B"); }
			output.WriteLine(k + " gui " + WbGuiManager.getInstance().getGuiState() + " cust " + (c == null ? "-" : c.getCustomerState() + "") + " errors " + StandIn.Errors.Count + " " + string.Join("|", StandIn.Drawn.Where(d => d.Text != "").Select(d => d.Text).Take(6)));
			if (WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.DIAGNOSE) break;
		}
		WbPet pet = WbPet.petList.Values.Single();
		output.WriteLine("pet " + pet.getAilmentId() + " state " + pet.getPetState());
		Game.Click("Treat", 200);
		StandIn.Move(60, 80); StandIn.Frames(60);
		DrawRecord a = Game.Drawn(WbTextProvider.getText(pet.getAilmentId()));
		StandIn.Move(a.Rect.center.x, a.Rect.center.y); StandIn.Frames(5);
		Game.Click(a.Text, 200);
		Game.Click("Next", 300);
		output.WriteLine("after diag: ambulant " + pet.isAmbulant() + " days " + pet.getDaysToStay() + " state " + pet.getPetState());
		for (int k = 0; k < 200; k++)
		{
			StandIn.Frames(15);
			if (WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.DIALOG) { StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B"); }
			bool dead = c == null || c.gameObject == null || !c;
			output.WriteLine(k + " gui " + WbGuiManager.getInstance().getGuiState() + " cust " + (WbGameLogicManager.getInstance().getCurrentCustomer() == null ? "-" : c.getCustomerState() + " " + c.transform.position) + " pet " + (pet ? pet.getPetState() + " " + pet.transform.position : "gone") + " errors " + StandIn.Errors.Count + " " + string.Join("|", StandIn.Drawn.Where(d => d.Text != "").Select(d => d.Text).Take(12)));
			if (WbGuiManager.getInstance().getGuiState() == WbGuiManager.guiStates.ABRECHNUNG && StandIn.Drawn.Any(d => d.Text == "Ok")) { foreach (var d in StandIn.Drawn) output.WriteLine(d.ToString()); Game.Click("Ok", 30); }
			if (WbGameLogicManager.getInstance().getCurrentCustomer() == null) break;
		}
		output.WriteLine("money " + WbVet.getInstance().getMoney() + " rep " + WbVet.getInstance().getReputation());
		foreach (var e in StandIn.Errors.Take(5)) output.WriteLine(e);
		foreach (var d in StandIn.Drawn) output.WriteLine(d.ToString());
	}
}
