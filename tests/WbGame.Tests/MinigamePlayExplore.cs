using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MinigamePlayExplore
{
	static System.Text.StringBuilder log = new System.Text.StringBuilder();
	static void L(string s) { log.AppendLine(s); }
	static void Dump() { foreach (var d in StandIn.Drawn) L("  " + d); }
	static void Errs() { L("--- errors " + StandIn.Errors.Count + "\n" + string.Join("\n", StandIn.Errors.Take(6))); }

	static void ClickWorld(Vector3 p)
	{
		Vector3 sp = Camera.main.WorldToScreenPoint(p);
		StandIn.Move(sp.x, Screen.height - sp.y); StandIn.Frames(5);
		StandIn.Click(sp.x, Screen.height - sp.y);
	}

	static void StartFromRing(GameObject obj, int index)
	{
		L("cam " + Camera.main.transform.position + " screen " + Camera.main.WorldToScreenPoint(obj.transform.position));
		ClickWorld(obj.transform.position);
		StandIn.Frames(60);
		var ring = StandIn.Drawn.Where(d => Math.Abs(d.Rect.width - 32) < 1).Select(d => d.Rect).Distinct().ToList();
		L("ring buttons " + ring.Count + " gui " + WbGuiManager.getInstance().getGuiState());
		var b = ring[index];
		StandIn.Move(b.x + b.width / 2, b.y + b.height / 2); StandIn.Frames(5);
		StandIn.Click(b.x + b.width / 2, b.y + b.height / 2);
		StandIn.Frames(120);
	}

	[Fact]
	public void Explore()
	{
		try {
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		var pet = Game.PetInPen(WbPetType.Cat);
		if (pet.GetComponent<SphereCollider>() == null) pet.gameObject.AddComponent<SphereCollider>();
		StandIn.Frames(30);
		L("pet " + pet.name + " " + pet.getPetState() + " pos " + pet.transform.position + " play " + pet.getPlayValue());
		Errs();
		StartFromRing(pet.gameObject, 3);
		L("gui " + WbGuiManager.getInstance().getGuiState() + " mg " + WbMgMaster.minigameActive);
		StandIn.Frames(60);
		Dump();
		var acc = StandIn.Drawn.Where(d => d.Kind == "Draw").Last();
		StandIn.Click(acc.Rect.x + acc.Rect.width / 2, acc.Rect.y + acc.Rect.height / 2);
		for (int k = 0; k < 8; k++) { StandIn.Frames(30); L("-- t" + k + " gui " + WbGuiManager.getInstance().getGuiState()); if (k > 5) Dump(); }
		StandIn.Frames(1400);
		L("-- end gui " + WbGuiManager.getInstance().getGuiState()); Dump();
		StandIn.Frames(100); Dump();
		Errs();
		} catch (Exception e) { L("EXC " + e); }
		File.WriteAllText("/tmp/g15/explore.txt", log.ToString());
	}
}
