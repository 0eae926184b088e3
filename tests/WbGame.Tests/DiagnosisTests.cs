using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DiagnosisTests
{
	static string Dump() { return string.Join("\n", StandIn.Drawn.Select(d => d.ToString())); }
	static object F(object o, string n) { return o.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o); }

	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		var log = new System.Text.StringBuilder();
		WbGameLogicManager.getInstance().addAction(new WbActCreatePet(WbPetType.Cat));
		StandIn.Frames(100);
		WbPet pet = WbPet.petList.Values.First();
		log.AppendLine("ailment " + pet.getAilmentId());
		Game.Click("Treat", 200);
		log.AppendLine(WbGuiManager.getInstance().getGuiState() + " errs=" + StandIn.Errors.Count);
		StandIn.Stick(0, 1); StandIn.Frames(30);
		log.AppendLine("ring: " + Dump());
		StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B"); StandIn.Stick(0, 0);
		StandIn.Frames(40);
		GameObject back = GameObject.Find("bauch");
		Vector3 p = Camera.main.WorldToScreenPoint(back.collider.bounds.center);
		log.AppendLine("cam " + Camera.main.transform.position + " back " + back.collider.bounds.center + " screen " + p);
		StandIn.Move(p.x, Screen.height - p.y); StandIn.Frames(3);
		var hs = (WbHotspotCollider)back.GetComponent(typeof(WbHotspotCollider));
		log.AppendLine("hotspot state " + hs.actualState + " enable " + hs.enable);
		StandIn.Press("B"); StandIn.Frames(70); StandIn.Release("B"); StandIn.Frames(5);
		var logic = (WbDiagnoseLogic)GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbDiagnoseLogic));
		log.AppendLine("ids " + string.Join(",", (string[])F(logic, "ailmentsID")) + " vals " + string.Join(",", (float[])F(logic, "ailmentsValues")));
		log.AppendLine(Dump());
		StandIn.Move(60, 80); StandIn.Frames(60);
		log.AppendLine("overlay " + Dump());
		DrawRecord d = Game.Drawn(WbTextProvider.getText(pet.getAilmentId()));
		StandIn.Move(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2); StandIn.Frames(5);
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
		for (int i = 0; i < 200; i++) { StandIn.Frames(1); if (i % 20 == 0) log.AppendLine(i + " " + WbGuiManager.getInstance().getGuiState() + " " + F(logic, "gameState") + " errs=" + StandIn.Errors.Count); }
		log.AppendLine("end " + Dump());
		Game.Click("Next", 1);
		for (int i = 0; i < 300; i++) { StandIn.Frames(1); if (i % 5 == 0) log.AppendLine(i + " " + WbGuiManager.getInstance().getGuiState() + " logo=" + WbGuiManager.getInstance().isLoading() + " q=" + ((System.Collections.IList)F(WbGameLogicManager.getInstance(), "actionList")).Count + " errs=" + StandIn.Errors.Count); }
		log.AppendLine("pet diag " + pet.isDiagCorrect() + " days " + pet.getDaysToStay() + " ambulant " + pet.isAmbulant() + " state " + pet.getPetState() + " costs " + string.Join(",", pet.getPetCosts()));
		log.AppendLine("after " + Dump() + " pfoten left: " + GameObject.Find("pfoten") + " parent " + (GameObject.Find("pfoten") != null ? GameObject.Find("pfoten").transform.parent.parent.name : ""));
		var list = (System.Collections.IList)F(WbGameLogicManager.getInstance(), "actionList");
		foreach (var a in list) log.AppendLine("ACTION " + a + " state");
		log.AppendLine("loading " + WbGuiManager.getInstance().isLoading() + " actions " + WbAction.nrOfActiveActions + " idx " + F(WbGameLogicManager.getInstance(), "currentActionIndex"));
		log.AppendLine(string.Join("\n", StandIn.Errors));
		File.WriteAllText("/tmp/wb9/explore.txt", log.ToString());
	}
	[Fact]
	public void Explore2()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		var log = new System.Text.StringBuilder();
		WbGameLogicManager.getInstance().addAction(new WbActCreatePet(WbPetType.Cat));
		StandIn.Frames(100);
		WbPet pet = WbPet.petList.Values.First();
		Game.Click("Treat", 200);
		var logic = (WbDiagnoseLogic)GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbDiagnoseLogic));
		for (int round = 0; round < 3; round++)
		{
			StandIn.Move(60, 80); StandIn.Frames(60);
			string wrong = ((string[])F(logic, "ailmentsID")).First(a => a != pet.getAilmentId());
			DrawRecord d = Game.Drawn(WbTextProvider.getText(wrong));
			log.AppendLine("round " + round + " wrong " + wrong + " rec " + d + " retrys " + F(logic, "retrys"));
			StandIn.Move(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2); StandIn.Frames(5);
			StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
			StandIn.Frames(60);
			log.AppendLine(WbGuiManager.getInstance().getGuiState() + " " + F(logic, "gameState") + " popup " + WbGuiManager.getInstance().isPopUpShown() + "\n" + Dump());
			if (Game.Drawn("Yes") != null) { Game.Click("Yes", 80); log.AppendLine("after yes " + F(logic, "gameState") + " ids " + string.Join(",", (string[])F(logic, "ailmentsID"))); }
		}
		for (int i = 0; i < 200; i++) { StandIn.Frames(1); if (i % 20 == 0) log.AppendLine(i + " " + WbGuiManager.getInstance().getGuiState() + " errs=" + StandIn.Errors.Count); }
		log.AppendLine("pet diag " + pet.isDiagCorrect() + " days " + pet.getDaysToStay());
		foreach (var a in (System.Collections.IList)F(WbGameLogicManager.getInstance(), "actionList")) log.AppendLine("ACTION " + a);
		log.AppendLine(string.Join("\n", StandIn.Errors));
		File.WriteAllText("/tmp/wb9/explore2.txt", log.ToString());
	}
	[Fact]
	public void Explore3()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		var log = new System.Text.StringBuilder();
		WbGameLogicManager.getInstance().addAction(new WbActCreatePet(WbPetType.Cat));
		StandIn.Frames(100);
		WbPet pet = WbPet.petList.Values.First();
		Game.Click("How to examine", 120);
		log.AppendLine("help1 " + Dump());
		Game.Click("Next", 120);
		log.AppendLine("help2 " + Dump());
		Game.Click("Start", 150);
		log.AppendLine("started " + WbGuiManager.getInstance().getGuiState() + " " + Dump());
		StandIn.Press("Minus"); StandIn.Frames(1); StandIn.Release("Minus"); StandIn.Frames(60);
		log.AppendLine("pause " + Dump());
		Game.Click("Yes", 1);
		for (int i = 0; i < 200; i++) { StandIn.Frames(1); if (i % 20 == 0) log.AppendLine(i + " " + WbGuiManager.getInstance().getGuiState() + " errs=" + StandIn.Errors.Count); }
		log.AppendLine("pet diag " + pet.isDiagCorrect() + " Diagnose_Logic " + GameObject.Find("Diagnose_Logic"));
		foreach (var a in (System.Collections.IList)F(WbGameLogicManager.getInstance(), "actionList")) log.AppendLine("ACTION " + a);
		log.AppendLine(string.Join("\n", StandIn.Errors));
		File.WriteAllText("/tmp/wb9/explore3.txt", log.ToString());
	}

	[Fact]
	public void Explore4()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Easy);
		var log = new System.Text.StringBuilder();
		WbGameLogicManager.getInstance().addAction(new WbActCreatePet(WbPetType.Cat));
		StandIn.Frames(100);
		WbPet pet = WbPet.petList.Values.First();
		Game.Click("Refuse", 1);
		for (int i = 0; i < 200; i++) { StandIn.Frames(1); if (i % 20 == 0) log.AppendLine(i + " " + WbGuiManager.getInstance().getGuiState() + " errs=" + StandIn.Errors.Count); }
		log.AppendLine("pet " + (pet == null) + " list " + WbPet.petList.Count + " Diagnose_Logic " + GameObject.Find("Diagnose_Logic"));
		foreach (var a in (System.Collections.IList)F(WbGameLogicManager.getInstance(), "actionList")) log.AppendLine("ACTION " + a);
		log.AppendLine(Dump());
		log.AppendLine(string.Join("\n", StandIn.Errors));
		File.WriteAllText("/tmp/wb9/explore4.txt", log.ToString());
	}
	static void Probe(string spot, System.Text.StringBuilder log)
	{
		GameObject g = GameObject.Find(spot);
		Vector3 p = Camera.main.WorldToScreenPoint(g.collider.bounds.center);
		StandIn.Move(p.x, Screen.height - p.y); StandIn.Frames(3);
		var hs = (WbHotspotCollider)g.GetComponent(typeof(WbHotspotCollider));
		log.AppendLine(" probe " + spot + " at " + p + " bounds " + g.collider.bounds + " state " + hs.actualState + " enable " + hs.enable + " cam " + Camera.main.transform.position + " parent " + g.transform.parent.name + " pos " + g.transform.position + " scale " + g.transform.lossyScale);
		StandIn.Press("B"); StandIn.Frames(70); StandIn.Release("B"); StandIn.Frames(30);
	}

	[Fact]
	public void Explore5()
	{
		var log = new System.Text.StringBuilder();
		foreach (WbPetType t in new[] { WbPetType.Dog, WbPetType.Foal, WbPetType.Horse, WbPetType.Pig, WbPetType.Rabbit })
		{
			Game.StartFreeGame(t, WbServerity.Easy);
			WbGameLogicManager.getInstance().addAction(new WbActCreatePet(t));
			StandIn.Frames(100);
			WbPet pet = WbPet.petList.Values.First();
			log.AppendLine(t + " " + pet.getAilmentId() + " " + Dump().Split('\n').FirstOrDefault(l => l.Contains("Patient")));
			Game.Click("Treat", 200);
			var logic = (WbDiagnoseLogic)GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbDiagnoseLogic));
			StandIn.Stick(0, 1); StandIn.Frames(30);
			StandIn.Press("B"); StandIn.Frames(1); StandIn.Release("B"); StandIn.Stick(0, 0); StandIn.Frames(40);
			Probe("bauch", log);
			Probe("ruecken", log);
			log.AppendLine(" bubble " + Dump().Split('\n').FirstOrDefault(l => l.StartsWith("Label 130 383")) + " vals " + string.Join(",", (float[])F(logic, "ailmentsValues")) + " ids " + string.Join(",", (string[])F(logic, "ailmentsID")));
			StandIn.Move(60, 80); StandIn.Frames(60);
			DrawRecord d = Game.Drawn(WbTextProvider.getText(pet.getAilmentId()));
			StandIn.Move(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2); StandIn.Frames(5);
			StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
			StandIn.Frames(200);
			Game.Click("Next", 300);
			log.AppendLine(" pet diag " + pet.isDiagCorrect() + " days " + pet.getDaysToStay() + " state " + pet.getPetState() + " errs " + string.Join("\n", StandIn.Errors));
		}
		File.WriteAllText("/tmp/wb9/explore5.txt", log.ToString());
	}
}
