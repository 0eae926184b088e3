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
		GameObject back = GameObject.Find("ruecken");
		Vector3 p = Camera.main.WorldToScreenPoint(back.collider.bounds.center);
		log.AppendLine("cam " + Camera.main.transform.position + " back " + back.collider.bounds.center + " screen " + p);
		StandIn.Move(p.x, Screen.height - p.y); StandIn.Frames(3);
		var hs = (WbHotspotCollider)back.GetComponent(typeof(WbHotspotCollider));
		log.AppendLine("hotspot state " + hs.actualState + " enable " + hs.enable);
		StandIn.Press("B"); StandIn.Frames(70); StandIn.Release("B"); StandIn.Frames(5);
		var logic = (WbDiagnoseLogic)GameObject.Find("Diagnose_Logic").GetComponent(typeof(WbDiagnoseLogic));
		log.AppendLine("ids " + string.Join(",", (string[])F(logic, "ailmentsID")) + " vals " + string.Join(",", (float[])F(logic, "ailmentsValues")));
		log.AppendLine(Dump());
		log.AppendLine(string.Join("\n", StandIn.Errors));
		File.WriteAllText("/tmp/wb9/explore.txt", log.ToString());
	}
}
