using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildMenuTests
{
	static System.Text.StringBuilder log = new System.Text.StringBuilder();
	static void L(string s) { log.AppendLine(s); }
	static void Dump() { foreach (var d in StandIn.Drawn) L("  " + d); }

	static void ClickStyle(string style)
	{
		var d = StandIn.Drawn.Last(r => r.Style == style);
		StandIn.Click(d.Rect.x + d.Rect.width / 2, d.Rect.y + d.Rect.height / 2);
	}

	[Fact]
	public void Explore()
	{
		try { Run(); } finally { L("--- errors\n" + string.Join("\n", StandIn.Errors)); File.WriteAllText("/tmp/wb8/explore.txt", log.ToString()); }
	}
	void Run()
	{
		var err = new StringWriter(); Console.SetError(err);
		try { Run2(); } finally { File.WriteAllText("/tmp/wb8/stderr.txt", err.ToString()); }
	}
	void Run2()
	{
		Game.StartFreeGame(WbPetType.Cat, WbServerity.Medium);
		L("money " + WbVet.getInstance().getMoney());
		StandIn.Move(68, 440); StandIn.Frames(60);
		Dump();
		L("--- build");
		var bb = StandIn.Drawn.Where(d => d.Kind == "Draw" && d.Rect.width == 32).ToArray();
		StandIn.Click(bb[2].Rect.center.x, bb[2].Rect.center.y);
		StandIn.Frames(100); L("state " + WbGuiManager.getInstance().getGuiState());
		Dump();
		L("--- cat");
		ClickStyle("catButton"); StandIn.Frames(60);
		Dump();
		L("--- hover A");
		var a = StandIn.Drawn.Last(d => d.Style == "Obj_Pen_Cat_B");
		StandIn.Move(a.Rect.x + a.Rect.width / 2, a.Rect.y + a.Rect.height / 2); StandIn.Frames(2);
		Dump();
		L("--- click A");
		UnityEngine.Object.Destroy(WbGameObjectManager.getGameObject("pen_cat/Obj_Pen_Cat_B").GetComponent<MeshRenderer>());
		WbVet.getInstance().transform.position = new Vector3(-1200, 0, 0);
		StandIn.Frames(3); L("vet after set " + WbVet.getInstance().transform.position);
		ClickStyle("Obj_Pen_Cat_B"); StandIn.Frames(40);
		Dump();
		Game.Click("Yes", 0); for (int i = 0; i < 60; i++) { StandIn.Frames(1); if (i % 5 != 0 && GameObject.Find("Obj_Pen_Cat_B_Object") == null) continue; var o = GameObject.Find("Obj_Pen_Cat_B_Object"); L("f" + i + " vet " + WbVet.getInstance().transform.position + " obj " + (o != null) + (o != null ? " " + o.GetComponent<Renderer>().bounds.min + o.GetComponent<Renderer>().bounds.max + " pcc " + (o.GetComponent<WbPenCollisionCheck>() != null) + " vetinst " + (WbVet.getInstance() == WbGameObjectManager.getGameObject("human_vet/Obj_Human_Vet")) : "")); }  
		L("--- after yes money " + WbVet.getInstance().getMoney() + " B " + WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_B").getAvailability() + " Aactive " + WbGameObjectManager.getGameObject("pen_cat/Obj_Pen_Cat_A").gameObject.active+ " Bactive " + WbGameObjectManager.getGameObject("pen_cat/Obj_Pen_Cat_B").gameObject.active + " vet " + WbVet.getInstance().transform.position + " Aobj " + (GameObject.Find("Obj_Pen_Cat_A_Object")!=null) + " Bobj " + (GameObject.Find("Obj_Pen_Cat_B_Object")!=null));
		Dump();
		L("--- back");
		ClickStyle("backButton"); StandIn.Frames(60); Dump();
		L("--- garden");
		ClickStyle("gartenButton"); StandIn.Frames(60); Dump();
		ClickStyle("Obj_Ter_Fountain_A"); StandIn.Frames(40); Game.Click("Yes", 60);
		L("fountain " + WbGameObjectManager.getGameObject("house_terrace/Obj_Ter_Fountain_A").gameObject.active + " money " + WbVet.getInstance().getMoney());
		ClickStyle("backButton"); StandIn.Frames(60);
		ClickStyle("hausButton"); StandIn.Frames(60); L("--- house"); Dump();
		Game.Click("Reception", 60); L("--- reception"); Dump();
		ClickStyle("Obj_Rec_Armchairs_A"); StandIn.Frames(40); Game.Click("Yes", 60);
		L("armchairs " + WbGameObjectManager.getGameObject("house_reception/Obj_Rec_Armchairs_A").gameObject.active + " money " + WbVet.getInstance().getMoney());
		ClickStyle("backButton"); StandIn.Frames(60); L("--- back to house"); Dump();
		Game.Click("Horse clinic", 60); L("--- horse clinic"); Dump();
		ClickStyle("Obj_Out_House_Clinic"); StandIn.Frames(40); L("--- after click clinic"); Dump();
		ClickStyle("breakButton"); StandIn.Frames(90); L("--- break " + WbGuiManager.getInstance().getGuiState()); Dump();
	}
}
