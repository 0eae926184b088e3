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

	void Dump(string what) { output.WriteLine("== " + what + " gui " + Gui() + " errors " + StandIn.Errors.Count); foreach (var d in StandIn.Drawn.Where(d => d.Text != "" && d.Text != "cursor")) output.WriteLine(d.ToString()); }

	[Fact]
	public void ExploreMessage()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbActShowMessage m = new WbActShowMessage();
		m.setParameter("MESSAGE", "03_08_AWARD_DIAG_POPUP_TEXT"); m.setParameter("HEADER", "03_08_AWARD_DIAG_POPUP_HEAD");
		WbGameLogicManager.getInstance().addAction(m);
		StandIn.Frames(120);
		Dump("message");
		Game.Click("Ok", 60);
		Dump("after ok");
		StandIn.Frames(60);
		Dump("later");
		var list = (System.Collections.IList)typeof(WbGameLogicManager).GetField("actionList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(WbGameLogicManager.getInstance());
		output.WriteLine("actions " + list.Count);
		foreach (var e in StandIn.Errors.Take(3)) output.WriteLine(e);
	}

	[Fact]
	public void ExploreTrophy()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		int money = WbVet.getInstance().getMoney();
		for (int i = 0; i < 5; i++) WbPetCounter.increaseCounter(WbPetType.Cat);
		output.WriteLine("money +" + (WbVet.getInstance().getMoney() - money) + " pokal " + WbPokale.getPokal(WbPetType.Cat));
		StandIn.Frames(60);
		Dump("popup");
		Game.Click("Yes", 100);
		Dump("after yes");
		StandIn.Frames(200);
		Dump("later");
		foreach (var e in StandIn.Errors.Take(3)) output.WriteLine(e);
	}

	[Fact]
	public void ExploreDeath()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		WbGameLogicManager.getInstance().setRandomGamePlay(false);
		WbGameLogicManager.getInstance().setCheckLooseCondition(false);
		WbActPetInPen put = new WbActPetInPen();
		foreach (string[] kv in new[] { new[] { "PET_TYPE", "0" }, new[] { "PET_AILMENT", "Fracture" }, new[] { "PET_HUNGER", "0.1" }, new[] { "PET_SYMPATHY", "0.1" }, new[] { "PET_PLAY_VALUE", "0.1" } })
			put.setParameter(kv[0], kv[1]);
		WbGameLogicManager.getInstance().addAction(put);
		StandIn.Frames(5);
		WbPet pet = WbPet.petList.Values.Single();
		WbTimeSystem.getInstance().timeStepInSeconds = 0.01f;
		int money = WbVet.getInstance().getMoney(); float rep = WbVet.getInstance().getReputation();
		for (int k = 0; k < 3000 && WbGameLogicManager.getInstance().getCurrentCustomer() == null; k++)
		{
			StandIn.Frames(1);
			if (k % 20 == 0) output.WriteLine(WbTimeSystem.getInstance().getTime() + " " + pet.getPetState() + " health " + pet.getHealth().ToString("0.000") + " " + pet.getHealthTrend() + " y " + pet.getHygiene().ToString("0.00") + " clickable " + pet.isClickable);
		}
		WbTimeSystem.getInstance().timeStepInSeconds = 1f;
		for (int j = 0; j < 300 && WbGameLogicManager.getInstance().getCurrentCustomer() != null; j++)
		{
			StandIn.Frames(15);
			if (Gui() == WbGuiManager.guiStates.DIALOG) { if (j % 4 == 0) Dump("dialog"); Tap("B"); }
			if (Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null) { Dump("bill"); Game.Click("Ok", 30); }
		}
		output.WriteLine("money " + (WbVet.getInstance().getMoney() - money) + " rep " + (WbVet.getInstance().getReputation() - rep) + " pets " + WbPet.petList.Count + " errors " + StandIn.Errors.Count);
		foreach (var e in StandIn.Errors.Take(3)) output.WriteLine(e);
	}

	[Fact]
	public void ExploreWrong()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Hard);
		int i = 0;
		for (; i < 9000 && WbGameLogicManager.getInstance().getCurrentCustomer() == null; i++) StandIn.Frames(1);
		WbCustomer c = WbGameLogicManager.getInstance().getCurrentCustomer();
		for (int k = 0; k < 40 && c.getCustomerState() != WbCustomerState.Wait; k++) StandIn.Frames(30);
		StandIn.Frames(90);
		DrawRecord bell = StandIn.Drawn.Last(d => d.Kind == "Draw" && d.Rect.y < 100);
		StandIn.Click(bell.Rect.center.x, bell.Rect.center.y);
		for (int k = 0; k < 200 && Gui() != WbGuiManager.guiStates.DIAGNOSE; k++) { StandIn.Frames(15); if (Gui() == WbGuiManager.guiStates.DIALOG) Tap("B"); }
		WbPet pet = WbPet.petList.Values.Last();
		StandIn.Frames(100);
		Game.Click("Treat", 200);
		int money = WbVet.getInstance().getMoney(); float rep = WbVet.getInstance().getReputation();
		for (int t = 0; t < 2; t++)
		{
			StandIn.Move(60, 80); StandIn.Frames(60);
			string wrong = ((string[])typeof(WbDiagnoseLogic).GetField("ailmentsID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbDiagnoseLogic)))).First(a => a != pet.getAilmentId());
			DrawRecord a = Game.Drawn(WbTextProvider.getText(wrong));
			StandIn.Move(a.Rect.center.x, a.Rect.center.y); StandIn.Frames(5);
			Game.Click(a.Text, 200);
			if (t == 0) Game.Click("Yes", 80);
		}
		StandIn.Frames(100);
		Dump("after wrong");
		for (int j = 0; j < 300 && WbGameLogicManager.getInstance().getCurrentCustomer() != null; j++)
		{
			StandIn.Frames(15);
			if (Gui() == WbGuiManager.guiStates.DIALOG) { if (j % 3 == 0) Dump("dialog"); Tap("B"); }
			if (Gui() == WbGuiManager.guiStates.ABRECHNUNG && Game.Drawn("Ok") != null) { Dump("bill"); Game.Click("Ok", 30); }
		}
		output.WriteLine("money " + (WbVet.getInstance().getMoney() - money) + " rep " + (WbVet.getInstance().getReputation() - rep) + " pets " + WbPet.petList.Count + " errors " + StandIn.Errors.Count + " gui " + Gui());
		foreach (var e in StandIn.Errors.Take(3)) output.WriteLine(e);
	}
}
