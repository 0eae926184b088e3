using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CustomerTests
{
	readonly ITestOutputHelper output;
	public CustomerTests(ITestOutputHelper output) { this.output = output; }

	static WbGuiManager.guiStates Gui() { return WbGuiManager.getInstance().getGuiState(); }
	static void Tap(string key) { StandIn.Press(key); StandIn.Frames(1); StandIn.Release(key); }

	WbPet Serve()
	{
		int i = 0;
		for (; i < 9000 && WbGameLogicManager.getInstance().getCurrentCustomer() == null; i++) StandIn.Frames(1);
		WbCustomer c = WbGameLogicManager.getInstance().getCurrentCustomer();
		for (int k = 0; k < 40 && c.getCustomerState() != WbCustomerState.Wait; k++) StandIn.Frames(30);
		StandIn.Frames(90);
		DrawRecord bell = StandIn.Drawn.Last(d => d.Kind == "Draw" && d.Rect.y < 100);
		StandIn.Click(bell.Rect.center.x, bell.Rect.center.y);
		for (int k = 0; k < 200 && Gui() != WbGuiManager.guiStates.DIAGNOSE; k++)
		{
			StandIn.Frames(15);
			if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B");
		}
		WbPet pet = WbPet.petList.Values.Last();
		StandIn.Frames(100);
		Game.Click("Treat", 200);
		StandIn.Move(60, 80); StandIn.Frames(60);
		DrawRecord a = Game.Drawn(WbTextProvider.getText(pet.getAilmentId()));
		StandIn.Move(a.Rect.center.x, a.Rect.center.y); StandIn.Frames(5);
		Game.Click(a.Text, 200);
		Game.Click("Next", 300);
		output.WriteLine("customer " + c.customerType + " after " + i + " frames, pet " + pet.pet + " " + pet.getAilmentId() + " days " + pet.getDaysToStay() + " " + WbTimeSystem.getInstance().getTime());
		for (int k = 0; k < 300 && WbGameLogicManager.getInstance().getCurrentCustomer() != null; k++)
		{
			StandIn.Frames(15);
			if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B");
			if (Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null) Game.Click("Ok", 30);
		}
		output.WriteLine("  gone at " + WbTimeSystem.getInstance().getTime() + " pet " + (pet ? pet.getPetState() + " " + pet.transform.position : "gone") + " money " + WbVet.getInstance().getMoney() + " errors " + StandIn.Errors.Count + " gui " + Gui());
		return pet;
	}

	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		Serve();
		WbPet pet = Serve();
		WbGameLogicManager.getInstance().setRandomGamePlay(false);
		WbTimeSystem.getInstance().timeStepInSeconds = 0.01f;
		int k = 0;
		for (; k < 3000 && WbGameLogicManager.getInstance().getCurrentCustomer() == null; k++)
		{
			StandIn.Frames(1);
			if (k % 30 == 0) output.WriteLine(WbTimeSystem.getInstance().getDate() + " " + WbTimeSystem.getInstance().getTime() + " days " + pet.getDaysToStay() + " " + pet.getPetState() + " h " + pet.getHunger().ToString("0.00") + " y " + pet.getHygiene().ToString("0.00") + " s " + pet.getSympathy().ToString("0.00") + " health " + pet.getHealth().ToString("0.00") + " " + pet.getHealthTrend() + " emit " + pet.getZParticleEmitter().emit + " pos " + pet.transform.position);
			if (k % 60 == 0) { pet.setHunger(1); pet.setSympathy(1); pet.setPlayValue(1); WbPen.getPen(pet.pen).setPenCleanness(1); }
		}
		WbTimeSystem.getInstance().timeStepInSeconds = 1f;
		output.WriteLine("pick-up customer at " + WbTimeSystem.getInstance().getTime() + " after " + k);
		WbCustomer c = WbGameLogicManager.getInstance().getCurrentCustomer();
		for (int j = 0; j < 300 && WbGameLogicManager.getInstance().getCurrentCustomer() != null; j++)
		{
			StandIn.Frames(15);
			output.WriteLine(j + " gui " + Gui() + " cust " + c.getCustomerState() + " " + c.transform.position + " " + string.Join("|", StandIn.Drawn.Where(d => d.Text != "").Select(d => d.Text).Take(20)));
			if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B");
			if (Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null) Game.Click("Ok", 30);
		}
		output.WriteLine("end money " + WbVet.getInstance().getMoney() + " rep " + WbVet.getInstance().getReputation() + " pets " + WbPet.petList.Count + " counter " + WbPetCounter.getCounter(WbPetType.Cat) + " errors " + StandIn.Errors.Count);
		foreach (var e in StandIn.Errors.Take(3)) output.WriteLine(e);
	}
}
