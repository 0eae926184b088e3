using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeGameTests
{
	static System.Text.StringBuilder log = new System.Text.StringBuilder();
	static void L(string s) { log.AppendLine(s); }
	static void Dump() { foreach (var d in StandIn.Drawn) L("  " + d); }

	[Fact]
	public void Explore()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		var act = new WbActPetInPen(); act.setParameter("PET_TYPE", "0");
		WbGameLogicManager.getInstance().addAction(act);
		StandIn.Frames(30);
		WbPet pet = WbPet.petList.Values.First();
		L("pet " + pet.transform.position + " cam " + Camera.main.transform.position);
		WbVet.getInstance().transform.position = pet.transform.position + new Vector3(0, 0, 400);
		StandIn.Frames(60);
		L("cam " + Camera.main.transform.position + " target " + WbCamTarget.getInstance().transform.position);
		Dump();
		Vector3 sp = Camera.main.WorldToScreenPoint(pet.transform.position + Vector3.up * 20);
		StandIn.Move(sp.x, Screen.height - sp.y); StandIn.Frames(60);
		L("hover highlighted " + pet.isObjectHighlighted());
		Dump();
		StandIn.Click(sp.x, Screen.height - sp.y); StandIn.Frames(60);
		L("ring");
		Dump();
		L("--- stick");
		var t = WbCamTarget.getInstance().transform;
		L("rot " + t.eulerAngles + " dist " + WbCamTarget.getInstance().getDistance());
		StandIn.Press("Two"); StandIn.Stick(1, 0); StandIn.Frames(30); StandIn.Stick(0, 1); StandIn.Frames(10); StandIn.Release("Two"); StandIn.Stick(0, 0);
		L("rot " + t.eulerAngles + " dist " + WbCamTarget.getInstance().getDistance());
		L("--- night");
		WbTimeSystem.getInstance().setStartHour(22); StandIn.Frames(200);
		var fire = GameObject.Find("fireflies");
		L("time " + WbTimeSystem.getInstance().getTime() + " fire " + (fire == null ? "null" : fire.GetComponent<ParticleEmitter>().emit.ToString()) + " butter " + WbGameObjectManager.getGameObject("ambience/Obj_Butterflys").gameObject.active);
		L("veg " + WbGameObjectManager.getGameObject("ambience/Obj_Vegetation").transform.Cast<Transform>().Count());
		L("--- errors\n" + string.Join("\n", StandIn.Errors));
		File.WriteAllText("/tmp/wb5/explore.txt", log.ToString());
	}
}
