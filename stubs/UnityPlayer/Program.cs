// Stand-in of the Unity player: loads the first scene and runs frames under commands read from standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	const string Usage = "commands: frames N | move X Y | click X Y | press K | release K | tap K | stick X Y | accel X Y Z | naccel X Y Z | show | objects | where NAME | send NAME MESSAGE | quit";

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static int Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assembly.Load("WbGame");
		StandIn.Start(args.Length > 0 ? args[0] : "01_start");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			try
			{
				if (!Run(w)) Console.WriteLine(Usage);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command (" + e.Message + "); " + Usage);
			}
			Console.Out.Flush();
		}
		return 0;
	}

	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "frames": StandIn.Frames(int.Parse(w[1], CultureInfo.InvariantCulture)); return true;
			case "move": StandIn.Move(F(w[1]), F(w[2])); return true;
			case "click": StandIn.Click(F(w[1]), F(w[2])); return true;
			case "press": StandIn.Press(w[1]); return true;
			case "release": StandIn.Release(w[1]); return true;
			case "tap": StandIn.Press(w[1]); StandIn.Frames(1); StandIn.Release(w[1]); StandIn.Frames(1); return true;
			case "stick": StandIn.Stick(F(w[1]), F(w[2])); return true;
			case "accel": StandIn.Accel(F(w[1]), F(w[2]), F(w[3])); return true;
			case "naccel": StandIn.NunchukAccel(F(w[1]), F(w[2]), F(w[3])); return true;
			case "show":
				foreach (DrawRecord d in StandIn.Drawn) Console.WriteLine(d.ToString().Replace("\r", "").Replace("\n", "\\n"));
				return true;
			case "objects":
				var roots = new System.Collections.Generic.List<Transform>();
				foreach (GameObject g in StandIn.ActiveObjects()) if (!roots.Contains(g.transform.root)) roots.Add(g.transform.root);
				foreach (Transform r in roots) PrintTree(r, 0);
				return true;
			case "where":
				// The 3D world is not drawn: where the main camera shows the named object (the pixel move and click take).
				GameObject o = w.Length > 1 ? GameObject.Find(w[1]) : null;
				Camera cam = Camera.main;
				if (o == null || cam == null) { Console.WriteLine("no object " + (w.Length > 1 ? w[1] : "")); return true; }
				Vector3 p = cam.WorldToScreenPoint(o.transform.position);
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#} {2:0.#}{3}", w[1], p.x, Screen.height - p.y, p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height ? "" : " (off screen)"));
				return true;
			case "send":
				if (w.Length < 3) return false;
				if (!StandIn.Send(w[1], w[2])) Console.WriteLine("no object " + w[1]);
				return true;
		}
		return false;
	}

	// Active objects with their components; an inactive object is shown only when an active one is below it.
	static void PrintTree(Transform t, int indent)
	{
		bool shown = t.gameObject.active || HasActiveBelow(t);
		if (!shown) return;
		string comps = "";
		foreach (Component c in t.gameObject.GetComponents(typeof(Component)))
			if (!(c is Transform)) comps += (comps == "" ? "" : ", ") + c.GetType().Name;
		Console.WriteLine(new string(' ', indent * 2) + t.gameObject.name + (t.gameObject.active ? "" : " (inactive)") + (comps == "" ? "" : ": " + comps));
		foreach (Transform c in t) PrintTree(c, indent + 1);
	}
	static bool HasActiveBelow(Transform t)
	{
		foreach (Transform c in t) if (c.gameObject.active || HasActiveBelow(c)) return true;
		return false;
	}
}
