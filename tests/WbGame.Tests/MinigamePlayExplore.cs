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
	static void Errs() { L("--- errors " + StandIn.Errors.Count + "\n" + string.Join("\n", StandIn.Errors.Take(4))); }

	static GameObject Chain(GameObject root, string path)
	{
		Transform t = root.transform;
		foreach (string n in path.Split('/'))
		{
			Transform c = t.Find(n);
			if (c == null) { c = new GameObject(n).transform; c.parent = t; c.localPosition = Vector3.zero; }
			t = c;
		}
		return t.gameObject;
	}
	static void Patch(WbPet pet)
	{
		if (pet.GetComponent<SphereCollider>() == null) pet.gameObject.AddComponent<SphereCollider>();
		GameObject g = pet.gameObject;
		Chain(g, "Bip_cat/Bip_cat_Pelvis/Bip_cat_Spine/Bip_cat_Spine1/Bip_cat_Spine2/Bip_cat_Spine3/Bip_cat_Neck/Bip_cat_Neck1/Bip_cat_Neck2/Bip_cat_Head");
		Chain(g, "bip_dog1/bip_dog1_Pelvis/bip_dog1_Spine/bip_dog1_Spine1/bip_dog1_Spine2/bip_dog1_Spine3/bip_dog1_Neck/bip_dog1_Neck1/bip_dog1_Neck2/bip_dog1_Head/bip_dog1_Ponytail1/bip_dog1_Ponytail1Nub");
		Chain(g, "Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_Spine1/Bip_rabbit_Spine2/Bip_rabbit_Neck/Bip_rabbit_L_Clavicle/Bip_rabbit_L_UpperArm/Bip_rabbit_L_ForeTwist/Bip_rabbit_L_Hand");
		Chain(g, "Bip_rabbit/Bip_rabbit_Pelvis/Bip_rabbit_Spine/Bip_rabbit_L_Thigh/Bip_rabbit_L_Calf/Bip_rabbit_L_Foot/Bip_rabbit_L_Toe0/Bip_rabbit_L_Toe0Nub");
		foreach (string s in new[] { "L", "R" })
		{
			Chain(g, "Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_" + s + "_Thigh/Bip_horse_" + s + "_Calf/Bip_horse_" + s + "_Foot/Bip_horse_" + s + "_Toe0/Bip_horse_" + s + "_Toe01/Bip_horse_" + s + "_Toe0Nub");
			Chain(g, "Bip_horse/Bip_horse_Pelvis/Bip_horse_Spine/Bip_horse_Spine1/Bip_horse_Spine2/Bip_horse_Spine3/Bip_horse_Neck/Bip_horse_" + s + "_Clavicle/Bip_horse_" + s + "_UpperArm/Bip_horse_" + s + "_Forearm/Bip_horse_" + s + "_Hand/Bip_horse_" + s + "_Finger0/Bip_horse_" + s + "_Finger01/Bip_horse_" + s + "_Finger0Nub");
		}
	}

	public static WbMgMaster Begin(WbPetType type, string scene, bool vet)
	{
		Game.StartFreeGame(type, WbServerity.Medium);
		WbGameObject src;
		if (!vet) { var pet = Game.PetInPen(type); Patch(pet); src = pet; if (type == WbPetType.Rabbit && scene.EndsWith("02")) WbPen.getPen(WbPenType.RabbitPen).penWalkingRect = new Rect(-2900, 2200, 400, 400); }
		else
		{
			var anim = WbVet.getInstance().animation;
			foreach (string c in new[] { "walk01", "run01" }) if (anim[c] == null) anim.AddClip(anim["walk"].clip, c);
			if (GameObject.Find("ter_spinbike_a_pedals_s") == null) new GameObject("ter_spinbike_a_pedals_s");
			src = WbVet.getInstance();
		}
		StandIn.Frames(20);
		WbSceneLoader.loadScene(scene);
		StandIn.Frames(2);
		WbMgMaster mg = (WbMgMaster)GameObject.Find(scene).GetComponent(typeof(WbMgMaster));
		mg.setSource(src); mg.setSceneName(scene); mg.startAction();
		StandIn.Frames(90);
		var acc = StandIn.Drawn.LastOrDefault(d => d.Text == "Start");
		L("start screen " + (acc != null) + " gui " + WbGuiManager.getInstance().getGuiState());
		StandIn.Click(acc.Rect.x + acc.Rect.width / 2, acc.Rect.y + acc.Rect.height / 2);
		for (int i = 0; i < 300 && !mg.gui.isGameRunning(); i++) StandIn.Frames(1);
		L("running " + mg.gui.isGameRunning() + " frame " + Time.frameCount);
		return mg;
	}

	static float F(object o, string n) { return Convert.ToSingle(o.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy).GetValue(o)); }
	static object V(object o, string n) { for (var t = o.GetType(); t != null; t = t.BaseType) { var f = t.GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly); if (f != null) return f.GetValue(o); } return null; }

	static void Run(string name, WbPetType type, string scene, bool vet, Action<WbMgMaster> play)
	{
		log.Clear();
		try
		{
			var mg = Begin(type, scene, vet);
			play(mg);
			L("after play: state " + V(mg, "gameState") + " points " + V(mg, "mgPoints") + " gui " + WbGuiManager.getInstance().getGuiState());
			Dump();
		}
		catch (Exception e) { L("EXC " + e); }
		Errs();
		File.WriteAllText("/tmp/g15/ex_" + name + ".txt", log.ToString());
	}

	static void Swing(int action)
	{
		switch (action)
		{
			case 1: StandIn.Accel(0, 0, 0); StandIn.NunchukAccel(0, 3, 0); break;
			case 2: StandIn.Accel(0, 0, 0); StandIn.NunchukAccel(3, 0, 0); break;
			case 3: StandIn.Accel(3, 0, 0); break;
			case 4: StandIn.Accel(3, 0, 0); StandIn.NunchukAccel(0, 0, 0); break;
			case 5: StandIn.Accel(0, 3, 0); StandIn.NunchukAccel(0, 0, 0); break;
		}
		StandIn.Frames(2);
		StandIn.Accel(0, 0, 0);
	}
	[Fact] public void Cat01() { Run("cat01", WbPetType.Cat, "Mg_Play_Cat_01", false, mg => {
		var cat = GameObject.Find("Mg_Pet");
		float[] h = { 8, 20, 32 };
		Vector3[] cp = { new Vector3(2010, h[0], cat.transform.position.z + 35), new Vector3(2010, h[1], cat.transform.position.z + 25), new Vector3(2010, h[2], cat.transform.position.z + 10), new Vector3(2010, h[1], cat.transform.position.z - 15), new Vector3(2010, h[0], cat.transform.position.z - 25) };
		int swings = 0;
		for (int i = 0; i < 1500 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			int act = 0;
			foreach (var b in StandIn.ActiveObjects().Where(g => g.name == "Mg_CatHotspots_Bubble"))
				for (int k = 0; k < 5; k++) if (Vector3.Distance(b.transform.position, cp[k]) < 8) act = k + 1;
			if (act > 0) { Swing(act); swings++; StandIn.Frames(20); } else StandIn.Frames(1);
		}
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " swings " + swings);
		Finish(mg);
		L("pet play " + ((WbPet)WbPet.petList.Values.First()).getPlayValue());
	}); }
	[Fact] public void Cat02() { Run("cat02", WbPetType.Cat, "Mg_Play_Cat_02", false, mg => {
		var wool = GameObject.Find("Mg_CatClimbingtree_Wool2");
		string last = ""; int sent = 0;
		for (int i = 0; i < 2000 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			string st = V(mg, "state").ToString();
			int stage = (int)V(mg, "currStage");
			if (st == "NoWool") Point(wool.transform.position);
			else
			{
				var cat = GameObject.Find("Mg_Pet").transform.position;
				Vector2 best = new Vector2(320, 240); float bd = -1;
				foreach (var c in new[] { new Vector2(40, 20), new Vector2(600, 20), new Vector2(40, 460), new Vector2(600, 460), new Vector2(320, 20) })
				{
					Vector3 j = Camera.main.ScreenToWorldPoint(new Vector3(c.x, Screen.height - c.y, 140)) - new Vector3(0, 30, 0);
					float dd = stage % 2 == 1 ? Vector2.Distance(new Vector2(cat.y + 30, cat.z), new Vector2(j.y, j.z)) : Vector2.Distance(new Vector2(cat.y + 30, cat.x), new Vector2(j.y, j.x));
					if (dd > bd) { bd = dd; best = c; }
				}
				StandIn.Move(best.x, best.y);
			}
			if (st == "Normal" && sent < stage) { StandIn.Send("stage" + stage, "OnTriggerEnter"); sent = stage; }
			StandIn.NunchukAccel(st == "Normal" ? (i % 2 == 0 ? 2 : -2) : 0, 0, 0);
			StandIn.Frames(1);
			if (i == 100) { RaycastHit hh; Vector3 sp = Camera.main.WorldToScreenPoint(wool.transform.position); bool ok = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hh, Mathf.Infinity, Physics.DefaultRaycastLayers); L("  wool " + wool.transform.position + " screen " + sp + " mouse " + Input.mousePosition + " hit " + ok + " " + (ok ? hh.collider.gameObject.name + " " + hh.point : "") + " cam " + Camera.main.transform.position + " main " + Camera.main.name + " wcol " + wool.collider.bounds + " over " + ((WbMgWool)wool.GetComponent(typeof(WbMgWool))).mouseOver()); }
			if (st != last) { L("t " + Time.frameCount + " " + st + " stage " + stage + " cat " + V(mg, "catState") + " att " + V(mg, "attentionPercentage") + " wools " + V(mg, "woolLeft") + " points " + V(mg, "mgPoints") + " time " + V(mg, "playTime")); last = st; }
		}
		StandIn.NunchukAccel(0, 0, 0);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " wools " + V(mg, "woolLeft"));
		Finish(mg);
	}); }
	[Fact] public void Dog02() { Run("dog02", WbPetType.Dog, "Mg_Play_Dog_02", false, mg => {
		var ball = GameObject.Find("Mg_MgPlayDog02_Ball");
		for (int round = 0; round < 3 && V(mg, "gameState").ToString() == "Running"; round++)
		{
			if (round > 0)
			{
				Point(ball.transform.position); StandIn.Frames(3);
				StandIn.Press("A"); StandIn.Frames(2); StandIn.Release("A"); StandIn.Frames(2);
				L("  rearmed " + V(mg, "newBall"));
			}
			StandIn.Move(320, 200); StandIn.Frames(10);
			StandIn.Press("A"); StandIn.Frames(2); StandIn.Accel(4, 0, 0); StandIn.Frames(2); StandIn.Accel(0, 0, 0); StandIn.Release("A");
			L("t " + Time.frameCount + " thrown " + V(mg, "ballThrowed") + " ball " + ball.transform.position);
			for (int i = 0; i < 60; i++) { StandIn.Frames(1); if (i % 10 == 0) L("   ball " + ball.transform.position + " v " + ball.rigidbody.velocity + " onGround " + V(mg, "ballOnGround")); }
			int c = (int)V(mg, "ballsCatched");
			for (int i = 0; i < 900 && (int)V(mg, "ballsCatched") == c && V(mg, "gameState").ToString() == "Running"; i++) StandIn.Frames(1);
			L("  t " + Time.frameCount + " caught " + V(mg, "ballsCatched") + " points " + V(mg, "mgPoints") + " ball " + ball.transform.position + " dog " + GameObject.Find("Mg_Pet").transform.position);
		}
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " time " + V(mg, "petTime"));
		Finish(mg);
	}); }
	[Fact] public void Rabbit01() { Run("rabbit01", WbPetType.Rabbit, "Mg_Play_Rabbit_01", false, mg => {
		int stops0 = 0;
		var rab = GameObject.Find("Mg_Pet");
		int[] lanes = { 37285, 37197, 37118, 37037 };
		int stops = 0; string last = "";
		for (int i = 0; i < 6000 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			Vector3 r = rab.transform.position;
			var hedges = StandIn.ActiveObjects().Where(g => g.name.StartsWith("Mg_PlayRabbit01_Hedge") && r.z - g.transform.position.z < 500 && r.z - g.transform.position.z > -20).ToList();
			int cur = Enumerable.Range(0, 4).OrderBy(k => Mathf.Abs(lanes[k] - r.x)).First();
			bool blocked = cur >= 0 && hedges.Any(g => Mathf.Abs(g.transform.position.x - lanes[cur]) < 1);
			float stick = 0;
			if (blocked)
			{
				int best = -1;
				foreach (int c in Enumerable.Range(0, 4).OrderBy(k => Math.Abs(k - cur))) if (!hedges.Any(g => Mathf.Abs(g.transform.position.x - lanes[c]) < 1)) { best = c; break; }
				if (best >= 0) stick = best > cur ? 1 : -1;
			}
			StandIn.Stick(i % 4 < 2 ? stick : 0, 0);
			StandIn.Accel(i % 20 < 12 ? 3 : 0, 0, 0);
			StandIn.Frames(1);
			string st = V(mg, "state").ToString();
			if (st != last) { if (st == "Stop") stops++; last = st; }
			if (st == "Stop" && stops < 2 && i % 10 == 0) L("  stop cur " + cur + " blocked " + blocked + " stick " + stick + " currLane " + V(mg, "currLane") + " lastNun " + V(mg, "lastNunMovement") + " x " + r.x + " hedges " + string.Join(",", hedges.Select(g => g.transform.position.x + "/" + (r.z - g.transform.position.z))));
			if (i % 600 == 0) L("t " + Time.frameCount + " mileage " + V(mg, "mileage") + " speed " + V(mg, "animSpeed") + " energy " + V(mg, "energy") + " points " + V(mg, "mgPoints") + " state " + st);
		}
		StandIn.Stick(0, 0); StandIn.Accel(0, 0, 0);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " stops " + stops + " time " + V(mg, "playTime"));
		Finish(mg);
	}); }
	[Fact] public void Rabbit02() { Run("rabbit02", WbPetType.Rabbit, "Mg_Play_Rabbit_02", false, mg => {
		var rab = GameObject.Find("Mg_Pet");
		Rect pen = (Rect)V(mg, "walkingRect");
		L("pen rect " + pen + " world pen " + WbPen.getPen(WbPenType.RabbitPen).penWalkingRect);
		int k = 0;
		while (V(mg, "petStates").ToString() == "snap" && k++ < 2000)
		{
			Point(rab.transform.position);
			bool over = (bool)V(mg, "cursorOverBunny");
			if (!over && rab.transform.position.y > 0 && rab.transform.position.x < -3050) { StandIn.Press("A"); StandIn.Frames(1); StandIn.Release("A"); }
			else if (over) { Point(new Vector3(pen.x + pen.width / 2, 0, pen.y + pen.height / 2)); }
			StandIn.Frames(1);
			if (k % 30 == 0) L("  t " + Time.frameCount + " rabbit " + rab.transform.position + " over " + V(mg, "cursorOverBunny") + " state " + V(mg, "petStates"));
		}
		L("t " + Time.frameCount + " state " + V(mg, "petStates") + " rabbit " + rab.transform.position);
		for (int i = 0; i < 13 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			var knoll = GameObject.Find("Mg_MgPlayRabbit2_knoll" + i);
			Point(knoll.transform.position); StandIn.Frames(5);
			StandIn.Press("A"); StandIn.Frames(2);
			for (int h = 0; h < 3; h++) { StandIn.NunchukAccel(2, 0, 0); StandIn.Frames(3); StandIn.NunchukAccel(0, 0, 0); StandIn.Send(knoll.name, "OnTriggerEnter"); StandIn.Frames(5); }
			StandIn.Release("A"); StandIn.Frames(3);
			L("  knoll " + i + " left " + V(mg, "numberOfKnoll") + " points " + V(mg, "mgPoints") + " snapped " + V(mg, "snapToKnoll"));
		}
		StandIn.Frames(5);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " time " + V(mg, "petTime"));
		Finish(mg);
	}); }
	static void Again(WbMgMaster mg, int frames)
	{
		for (int i = 0; i < 600 && Game.Drawn("Again") == null; i++) StandIn.Frames(1);
		var c = Game.Drawn("Again");
		StandIn.Click(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
		StandIn.Frames(frames);
		L("after again: state " + V(mg, "gameState") + " points " + V(mg, "mgPoints") + " running " + mg.gui.isGameRunning() + " errors " + StandIn.Errors.Count);
		Dump();
	}
	[Fact] public void Foal02Jump() { Run("foal02jump", WbPetType.Foal, "Mg_Play_Foal_02", false, mg => {
		var foal = GameObject.Find("Mg_Pet");
		var block = GameObject.Find("Mg_PlayFoal02_Block_1");
		string last = "";
		for (int i = 0; i < 1800 && V(mg, "gameState").ToString() == "Running" && (float)V(mg, "mgPoints") < 300; i++)
		{
			Vector3 f = foal.transform.position, b = block.transform.position;
			Vector2 a = (Vector2)V(mg, "actLanes"), h = (Vector2)V(mg, "hurdleLanes");
			string dir = V(mg, "actDirection").ToString();
			bool alongZ = Mathf.RoundToInt(block.transform.localEulerAngles.y) == 0;
			bool vertical = dir == "Up" || dir == "Down";
			string want;
			if (alongZ)
			{
				float next = vertical ? a.x : a.x + (dir == "Right" ? 1 : -1);
				if (next != h.x) want = h.x > a.x ? "Right" : "Left";
				else want = h.y < a.y ? "Up" : "Down";
			}
			else
			{
				float next = !vertical ? a.y : a.y + (dir == "Down" ? 1 : -1);
				if (next != h.y) want = h.y > a.y ? "Down" : "Up";
				else want = h.x < a.x ? "Left" : "Right";
			}
			StandIn.Stick(want == "Left" ? -1 : want == "Right" ? 1 : 0, want == "Up" ? 1 : want == "Down" ? -1 : 0);
			float dist = alongZ ? Mathf.Abs(b.z - f.z) : Mathf.Abs(b.x - f.x);
			StandIn.Accel(dist < 140 && dist > 60 ? 3 : 0, 0, 0);
			StandIn.Frames(1);
			string st = V(mg, "playState").ToString();
			if (st != last) { L("t " + Time.frameCount + " " + st + " foal " + f + " block " + b + " rot " + block.transform.localEulerAngles.y + " lanes " + V(mg, "actLanes") + " hl " + V(mg, "hurdleLanes") + " points " + V(mg, "mgPoints")); last = st; }
		}
		StandIn.Stick(0, 0); StandIn.Accel(0, 0, 0);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints"));
	}); }
	[Theory]
	[InlineData("Mg_Play_Cat_01", WbPetType.Cat, false)]
	[InlineData("Mg_Play_Cat_02", WbPetType.Cat, false)]
	[InlineData("Mg_Play_Dog_02", WbPetType.Dog, false)]
	[InlineData("Mg_Play_Rabbit_01", WbPetType.Rabbit, false)]
	[InlineData("Mg_Play_Rabbit_02", WbPetType.Rabbit, false)]
	[InlineData("Mg_Play_Pig_01", WbPetType.Pig, false)]
	[InlineData("Mg_Play_Horse_01", WbPetType.Horse, false)]
	[InlineData("Mg_Play_Horse_02", WbPetType.Horse, false)]
	[InlineData("Mg_Play_Foal_01", WbPetType.Foal, false)]
	[InlineData("Mg_Play_Foal_02", WbPetType.Foal, false)]
	[InlineData("Mg_Dance_Vet", WbPetType.Cat, true)]
	[InlineData("Mg_Feed_Vet", WbPetType.Cat, true)]
	[InlineData("Mg_Spinning_Vet", WbPetType.Cat, true)]
	public void Replay(string scene, WbPetType t, bool vet) { Run("replay_" + scene, t, scene, vet, mg => {
		typeof(WbMgMaster).GetMethod("gameLogicRunning", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// end the first play by the game's own rule where it has no clock: quickest is the pause menu exit? use the clock games only
		for (int i = 0; i < 3000 && V(mg, "gameState").ToString() == "Running"; i++) { if (scene == "Mg_Feed_Vet") StandIn.Accel(-3, 0, 0); StandIn.Frames(1); }
		StandIn.Accel(0, 0, 0);
		L("first end: state " + V(mg, "gameState") + " frame " + Time.frameCount);
		if (V(mg, "gameState").ToString() != "Reporting") return;
		Again(mg, 400);
	}); }
	static void Point(Vector3 p) { Vector3 sp = Camera.main.WorldToScreenPoint(p); StandIn.Move(sp.x, Screen.height - sp.y); }
	[Fact] public void Pig01() { Run("pig01", WbPetType.Pig, "Mg_Play_Pig_01", false, mg => {
		for (int round = 0; round < 4 && V(mg, "gameState").ToString() == "Running"; round++)
		{
			int k = 0;
			while ((bool)V(mg, "shakeTree") && k++ < 200) { StandIn.NunchukAccel(k % 2 == 0 ? 3 : -3, 0, 0); StandIn.Frames(1); }
			StandIn.NunchukAccel(0, 0, 0);
			int cur = (int)V(mg, "currentAcorn");
			var acorn = GameObject.Find("Mg_PlayPig01_Acorn" + cur);
			L("t " + Time.frameCount + " fell acorn " + cur + " at " + acorn.transform.position + " shakes " + V(mg, "numberOfShakes") + " screen " + Camera.main.WorldToScreenPoint(acorn.transform.position));
			Point(acorn.transform.position); StandIn.Frames(3);
			StandIn.Press("A"); StandIn.Frames(3); StandIn.Release("A");
			L("  clicked " + V(mg, "acornClicked"));
			StandIn.Move(320, 200); StandIn.Frames(10);
			StandIn.Accel(4, 0, 0); StandIn.Frames(2); StandIn.Accel(0, 0, 0);
			L("  thrown " + V(mg, "acornThrowed") + " acorn " + acorn.transform.position + " pig " + GameObject.Find("Mg_Pet").transform.position);
			for (int i = 0; i < 400 && !(bool)V(mg, "shakeTree") && V(mg, "gameState").ToString() == "Running"; i++) StandIn.Frames(1);
			L("  after: eaten " + V(mg, "oaksEaten") + " points " + V(mg, "mgPoints") + " runaway " + V(mg, "pigRunAway") + " acorn " + acorn.transform.position);
		}
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints"));
		Finish(mg);
	}); }
	[Fact] public void Horse01() { Run("horse01", WbPetType.Horse, "Mg_Play_Horse_01", false, mg => {
		int jumps = 0; string last = "";
		for (int i = 0; i < 2200 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			string a = Rhythm(295, 365);
			if (a == "both") { float y = (i % 2 == 0) ? 1.5f : -1.5f; StandIn.Accel(0, y, 0); StandIn.NunchukAccel(0, y, 0); if (last != "both") jumps++; }
			last = a;
			StandIn.Frames(1);
			if (i % 300 == 0 || (i < 400 && i % 15 == 0)) { L("t " + Time.frameCount + " act " + a + " points " + V(mg, "mgPoints") + " speed " + V(mg, "animSpeed") + " nextNun " + V(mg, "nextNun") + " nextRem " + V(mg, "nextRem"));
				foreach (var it in (System.Collections.Generic.List<WbMgPlayHorse01Item>)V(mg, "nunList")) L("   nun " + it.getPosition() + " " + it.getState() + " " + it.getDistance());
				foreach (var it in (System.Collections.Generic.List<WbMgPlayHorse01Item>)V(mg, "remList")) L("   rem " + it.getPosition() + " " + it.getState() + " " + it.getDistance());
				foreach (var d in StandIn.Drawn.Where(d => d.Style == "nunchuk" || d.Style == "remote")) L("  " + d); }
		}
		StandIn.Accel(0, 0, 0);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " both seen " + jumps);
		Finish(mg);
	}); }
	static void Gesture(string figure)
	{
		StandIn.Press("A"); StandIn.Frames(1);
		Action<float, float, float, float, int> step = (x, y, z, ny, n) => { StandIn.Accel(x, y, z); StandIn.NunchukAccel(0, ny, 0); StandIn.Frames(n); };
		switch (figure)
		{
			case "figure_rear_up": step(0, -1, 0, -1, 3); step(0, 1, 0, 1, 3); break;
			case "figure_compliment": step(0, 1, 0, 1, 3); step(0, -1, 0, -1, 3); break;
			case "figure_piaffe": step(0, 0, 1, 0, 4); break;
			case "figure_pirouette": step(1, 0, 0, 0, 3); step(-1, 0, 0, 0, 3); break;
			case "figure_spanish_walk": step(0, 1, 0, 0, 4); break;
		}
		StandIn.Accel(0, 0, 0); StandIn.Release("A"); StandIn.Frames(1);
	}
	[Fact] public void Horse02() { Run("horse02", WbPetType.Horse, "Mg_Play_Horse_02", false, mg => {
		int n = 0;
		for (int i = 0; i < 2000 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			StandIn.Frames(1);
			if (V(mg, "state").ToString() != "Checking") continue;
			var fig = StandIn.Drawn.FirstOrDefault(d => d.Kind == "Texture" && d.Text.StartsWith("figure_") && d.Rect.width > 57);
			if (fig == null) continue;
			if (n++ < 12) L("t " + Time.frameCount + " figure " + fig.Text + " points " + V(mg, "mgPoints") + " wrong " + V(mg, "wrongActions"));
			Gesture(n == 6 ? "figure_piaffe_wrong" : fig.Text);
		}
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " wrong " + V(mg, "wrongActions"));
		Finish(mg);
	}); }
	[Fact] public void Foal01() { Run("foal01", WbPetType.Foal, "Mg_Play_Foal_01", false, mg => {
		var target = GameObject.Find("Mg_PlayFoal01_Target");
		string last = "";
		for (int i = 0; i < 4000 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			string st = V(mg, "playState").ToString();
			if (st == "Running") { Point(target.transform.position); StandIn.Press("A"); } else StandIn.Release("A");
			StandIn.Frames(1);
			if (st != last || i % 300 == 0) { L("t " + Time.frameCount + " " + st + " round " + V(mg, "round") + " nr " + V(mg, "nr") + " points " + V(mg, "mgPoints") + " foal " + GameObject.Find("Mg_Pet").transform.position + " target " + target.transform.position + " foalState " + V(mg, "foalState") + " time " + V(mg, "playTime")); last = st; }
		}
		StandIn.Release("A");
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints"));
		Finish(mg);
	}); }
	[Fact] public void Foal02() { Run("foal02", WbPetType.Foal, "Mg_Play_Foal_02", false, mg => {
		var foal = GameObject.Find("Mg_Pet");
		int picked = 0, jumps = 0; string lastState = "";
		for (int i = 0; i < 2400 && V(mg, "gameState").ToString() == "Running"; i++)
		{
			Vector3 f = foal.transform.position;
			var items = StandIn.ActiveObjects().Where(g => g.name.StartsWith("Mg_PlayFoal02_Spawn_")).ToList();
			foreach (var it in items) if (Vector3.Distance(new Vector3(it.transform.position.x, 0, it.transform.position.z), new Vector3(f.x, 0, f.z)) < 25) { StandIn.Send(it.name, "OnTriggerEnter"); picked++; }
			var near = items.OrderBy(g => Vector3.Distance(g.transform.position, f)).FirstOrDefault();
			if (near != null)
			{
				Vector3 d = near.transform.position - f;
				if (Mathf.Abs(d.x) > 20) StandIn.Stick(d.x > 0 ? -1 : 1, 0); else StandIn.Stick(0, d.z > 0 ? -1 : 1);
			}
			var block = GameObject.Find("Mg_PlayFoal02_Block_1");
			bool jump = block != null && Vector3.Distance(block.transform.position, f) < 120;
			StandIn.Accel(jump ? 3 : 0, 0, 0);
			StandIn.Frames(1);
			string st = V(mg, "playState").ToString();
			if (st != lastState) { if (st == "Jump") jumps++; if (i < 2000) L("t " + Time.frameCount + " " + st + " pos " + f + " points " + V(mg, "mgPoints")); lastState = st; }
		}
		StandIn.Stick(0, 0); StandIn.Accel(0, 0, 0);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " picked " + picked + " jumps " + jumps);
		Finish(mg);
	}); }
	// One frame of a rhythm game played from what is drawn: the icons (styles "nunchuk"/"remote") whose centre is in the hit field.
	static string Rhythm(float lo, float hi)
	{
		var icons = StandIn.Drawn.Where(d => (d.Style == "nunchuk" || d.Style == "remote") && d.Rect.y + d.Rect.height / 2 > lo && d.Rect.y + d.Rect.height / 2 < hi).ToList();
		bool n = icons.Any(d => d.Style == "nunchuk"), r = icons.Any(d => d.Style == "remote");
		StandIn.Accel(r ? 3 : 0, 0, 0); StandIn.NunchukAccel(n ? 3 : 0, 0, 0);
		return n && r ? "both" : n ? "nunchuk" : r ? "remote" : "";
	}
	[Fact] public void Dance() { Run("dance", WbPetType.Cat, "Mg_Dance_Vet", true, mg => {
		WbVet.getInstance().setFreeTime(0.2f);
		float e = WbVet.getInstance().getFreeTime();
		int hits = 0;
		for (int i = 0; i < 2200 && V(mg, "gameState").ToString() == "Running"; i++) { if (Rhythm(300, 360) != "") hits++; StandIn.Frames(1); if (i == 300) Dump(); }
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " frames pressed " + hits);
		Finish(mg);
		L("freetime " + e + " -> " + WbVet.getInstance().getFreeTime());
	}); }
	[Fact] public void Feed() { Run("feed", WbPetType.Cat, "Mg_Feed_Vet", true, mg => {
		WbVet.getInstance().setEnergy(0.2f);
		float e = WbVet.getInstance().getEnergy();
		StandIn.Accel(-3, 0, 0);
		for (int i = 0; i < 1200 && V(mg, "gameState").ToString() == "Running"; i++) StandIn.Frames(1);
		StandIn.Accel(0, 0, 0);
		L("done at " + Time.frameCount + " points " + V(mg, "mgPoints") + " veg " + V(mg, "vegetableCount") + " time " + V(mg, "petTime"));
		Finish(mg);
		L("energy " + e + " -> " + WbVet.getInstance().getEnergy());
	}); }
	static void Finish(WbMgMaster mg)
	{
		for (int i = 0; i < 3000 && V(mg, "gameState").ToString() == "Running"; i++) StandIn.Frames(1);
		for (int i = 0; i < 600 && Game.Drawn("Continue") == null; i++) StandIn.Frames(1);
		L("end: state " + V(mg, "gameState") + " points " + V(mg, "mgPoints") + " frame " + Time.frameCount); Dump();
		var c = StandIn.Drawn.LastOrDefault(d => d.Text == "Continue");
		StandIn.Click(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
		StandIn.Frames(200);
		L("after continue gui " + WbGuiManager.getInstance().getGuiState() + " mgActive " + WbMgMaster.minigameActive + " destroyed " + (mg == null));
	}
	[Fact] public void Spin() { Run("spin", WbPetType.Cat, "Mg_Spinning_Vet", true, mg => {
		float sport = WbVet.getInstance().getSport();
		for (int i = 0; i < 600 && !mg.gui.isGameRunning(); i++) StandIn.Frames(1);
		L("spinning at " + Time.frameCount + " running " + mg.gui.isGameRunning());
		StandIn.Accel(4, 0, 0); StandIn.Frames(200); StandIn.Accel(0, 0, 0);
		L("points " + V(mg, "mgPoints"));
		Finish(mg);
		L("sport " + sport + " -> " + WbVet.getInstance().getSport());
	}); }
}
