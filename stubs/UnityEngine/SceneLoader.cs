// Stand-in of Unity's scene loading: reads src/Assets/Scenes/<name>.json instead of a Unity scene (no art, no lightmaps).
//
// Scene file syntax:
//   { "objects": [ OBJECT, ... ] }
//   OBJECT = { "name": "Cam", "active": true, "tag": "MainCamera", "layer": 0,
//              "position": [x,y,z], "rotation": [x,y,z] (Euler degrees), "scale": [x,y,z]   (local to the parent),
//              "components": [ COMPONENT, ... ], "children": [ OBJECT, ... ] }
//   COMPONENT = { "type": "WbGameManager" (a class name from any loaded assembly), "enabled": true, "<field>": VALUE, ... }
//     (a field that is itself called "type" is given as "_type")
//   VALUE, by the type of the field (or settable property) it goes to:
//     number / bool / string; an enum by name ("Loop") or number; null;
//     Vector2/3/4, Color, Rect, Quaternion: [numbers] (Rect [x,y,w,h]; Quaternion [x,y,z] Euler or [x,y,z,w]) or {"x":..};
//     array or List: a JSON array of VALUEs;
//     GUIStyle or another plain class: {} for a blank one, or {"field": VALUE, ...} (e.g. {"name":"button","fontSize":20});
//     TextAsset: "@Data/texts.xml" (a file below src/Assets);
//     GameObject or a component type: "#Name" or "#Name/Child/..." (the object, or its component of the field's type;
//       "#Name:N" its N-th component of that type, from 0, where the object has several),
//       or an OBJECT with "components": a prefab, an inactive template that is not part of the scene (for Instantiate);
//     Texture, Material, Shader, AudioClip, AnimationClip: "name" for a blank asset of that name,
//       or {"name": "walk", "length": 2.0} to set its fields (clips last 1 s unless given).
//   Animation components take their clips as "clips": {"walk": 2.0, "idle": 1.0} (name: length in seconds) or
//   "clips": ["walk", "idle"] (1 s each); "clip": "walk" names the default clip, played on awake if "playAutomatically".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class SceneLoader
	{
		class Pending { public Component comp; public JsonElement json; }
		static List<GameObject> sceneObjects, templates;
		static List<Pending> pending;

		internal static bool Load(string sceneName)
		{
			string path = Path.Combine(StandIn.AssetsRoot, "Scenes", sceneName + ".json");
			if (!File.Exists(path))
			{
				string msg = "Level '" + sceneName + "' (" + path + ") couldn't be loaded: no such scene file.";
				Console.Error.WriteLine(msg);
				return false;
			}
			JsonDocument doc;
			try { doc = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }); }
			catch (JsonException e) { Console.Error.WriteLine("Scene '" + sceneName + "': bad JSON: " + e.Message); return false; }

			List<GameObject> roots = new List<GameObject>();
			sceneObjects = new List<GameObject>();
			templates = new List<GameObject>();
			pending = new List<Pending>();
			World.loadDepth++;
			try
			{
				JsonElement objs;
				if (doc.RootElement.TryGetProperty("objects", out objs))
					foreach (JsonElement o in objs.EnumerateArray()) roots.Add(MakeObject(o, null, false));
				for (int i = 0; i < pending.Count; i++) SetFields(pending[i].comp, pending[i].json);
			}
			finally { World.loadDepth--; }
			Time.levelLoadTime = Time.time;
			List<GameObject> loaded = sceneObjects;
			foreach (GameObject g in loaded) if (g.isActive && !g.destroyed) World.AwakeObject(g);
			return true;
		}

		static GameObject MakeObject(JsonElement o, Transform parent, bool template)
		{
			string name = Str(o, "name", "GameObject");
			GameObject g = new GameObject(name, template);
			if (!template) sceneObjects.Add(g); else if (parent == null) templates.Add(g);
			g.transform.SetParentRaw(parent);
			JsonElement v;
			if (o.TryGetProperty("active", out v)) g.isActive = v.GetBoolean();
			if (o.TryGetProperty("tag", out v)) g.tag = v.GetString();
			if (o.TryGetProperty("layer", out v)) g.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
			if (o.TryGetProperty("position", out v)) g.transform.localPosition = (Vector3)ToValue(v, typeof(Vector3), "position");
			if (o.TryGetProperty("rotation", out v)) g.transform.localRotation = (Quaternion)ToValue(v, typeof(Quaternion), "rotation");
			if (o.TryGetProperty("scale", out v)) g.transform.localScale = (Vector3)ToValue(v, typeof(Vector3), "scale");
			if (o.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string typeName = Str(c, "type", "");
					Type t = World.FindType(typeName);
					if (t == null || !typeof(Component).IsAssignableFrom(t)) { Console.Error.WriteLine("Scene: object '" + name + "': unknown component type '" + typeName + "'"); continue; }
					Component comp = World.AddComponent(g, t);
					Pending p = new Pending(); p.comp = comp; p.json = c;
					pending.Add(p);
				}
			if (o.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) MakeObject(c, g.transform, template);
			return g;
		}

		static string Str(JsonElement o, string key, string def)
		{
			JsonElement v;
			return o.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : def;
		}

		static void SetFields(Component comp, JsonElement json)
		{
			foreach (JsonProperty p in json.EnumerateObject())
			{
				if (p.Name == "type") continue;
				if (p.Name == "enabled" && comp is Behaviour) { ((Behaviour)comp).enabled = p.Value.GetBoolean(); continue; }
				if (comp is Animation && (p.Name == "clips" || p.Name == "clip")) { SetClips((Animation)comp, p.Name, p.Value); continue; }
				SetMember(comp, p.Name == "_type" ? "type" : p.Name, p.Value, comp.name + "." + comp.GetType().Name);
			}
		}

		static void SetClips(Animation a, string key, JsonElement v)
		{
			if (key == "clip")
			{
				string n = v.GetString();
				AnimationState s = a[n];
				if (s == null) { a.AddClip(new AnimationClip(n, 1), n); s = a[n]; }
				a.clip = s.clip;
				return;
			}
			if (v.ValueKind == JsonValueKind.Array)
				foreach (JsonElement e in v.EnumerateArray()) a.AddClip(new AnimationClip(e.GetString(), 1), e.GetString());
			else
				foreach (JsonProperty p in v.EnumerateObject()) a.AddClip(new AnimationClip(p.Name, (float)p.Value.GetDouble()), p.Name);
		}

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static void SetMember(object target, string name, JsonElement v, string where)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsInitOnly) { f.SetValue(target, ToValue(v, f.FieldType, where + "." + name)); return; }
				PropertyInfo pr = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (pr != null && pr.CanWrite && pr.GetIndexParameters().Length == 0) { pr.SetValue(target, ToValue(v, pr.PropertyType, where + "." + name)); return; }
			}
			Console.Error.WriteLine("Scene: " + where + " has no field '" + name + "'");
		}

		static float F(JsonElement a, int i) { return (float)a[i].GetDouble(); }
		static float F(JsonElement o, string k, float def) { JsonElement v; return o.TryGetProperty(k, out v) ? (float)v.GetDouble() : def; }

		static object ToValue(JsonElement v, Type t, string where)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
				return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) return v.ValueKind == JsonValueKind.Array ? new Vector2(F(v, 0), F(v, 1)) : new Vector2(F(v, "x", 0), F(v, "y", 0));
			if (t == typeof(Vector3)) return v.ValueKind == JsonValueKind.Array ? new Vector3(F(v, 0), F(v, 1), v.GetArrayLength() > 2 ? F(v, 2) : 0) : new Vector3(F(v, "x", 0), F(v, "y", 0), F(v, "z", 0));
			if (t == typeof(Vector4)) return v.ValueKind == JsonValueKind.Array ? new Vector4(F(v, 0), F(v, 1), F(v, 2), F(v, 3)) : new Vector4(F(v, "x", 0), F(v, "y", 0), F(v, "z", 0), F(v, "w", 0));
			if (t == typeof(Rect)) return v.ValueKind == JsonValueKind.Array ? new Rect(F(v, 0), F(v, 1), F(v, 2), F(v, 3)) : new Rect(F(v, "x", 0), F(v, "y", 0), F(v, "width", 0), F(v, "height", 0));
			if (t == typeof(Color)) return v.ValueKind == JsonValueKind.Array ? new Color(F(v, 0), F(v, 1), F(v, 2), v.GetArrayLength() > 3 ? F(v, 3) : 1) : new Color(F(v, "r", 0), F(v, "g", 0), F(v, "b", 0), F(v, "a", 1));
			if (t == typeof(Quaternion))
			{
				if (v.ValueKind == JsonValueKind.Array && v.GetArrayLength() == 4) return new Quaternion(F(v, 0), F(v, 1), F(v, 2), F(v, 3));
				return Quaternion.Euler((Vector3)ToValue(v, typeof(Vector3), where));
			}
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) { a.SetValue(ToValue(e, et, where + "[" + i + "]"), i); i++; }
				return a;
			}
			if (Serialization.IsList(t))
			{
				Type et = t.GetGenericArguments()[0];
				IList l = (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) l.Add(ToValue(e, et, where + "[" + i++ + "]"));
				return l;
			}
			if (typeof(Object).IsAssignableFrom(t)) return ToObject(v, t, where);
			if (v.ValueKind != JsonValueKind.Object) throw new FormatException("Scene: " + where + ": cannot make a " + t.Name + " of " + v.GetRawText());
			object o = Activator.CreateInstance(t, true);
			foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, where);
			return o;
		}

		static object ToObject(JsonElement v, Type t, string where)
		{
			if (v.ValueKind == JsonValueKind.String)
			{
				string s = v.GetString();
				if (s.StartsWith("@"))
				{
					TextAsset ta = TextAsset.FromFile(s.Substring(1));
					if (ta == null) Console.Error.WriteLine("Scene: " + where + ": no file " + s.Substring(1) + " below " + StandIn.AssetsRoot);
					return ta;
				}
				if (s.StartsWith("#"))
				{
					int colon = s.LastIndexOf(':');
					int nth = colon > 0 ? int.Parse(s.Substring(colon + 1), CultureInfo.InvariantCulture) : 0;
					GameObject g = FindRef(colon > 0 ? s.Substring(1, colon - 1) : s.Substring(1));
					if (g == null) { Console.Error.WriteLine("Scene: " + where + ": no object " + s); return null; }
					if (t.IsAssignableFrom(typeof(GameObject))) return g;
					Component[] all = g.GetComponents(t);
					Component c = nth < all.Length ? all[nth] : null;
					if (c == null) Console.Error.WriteLine("Scene: " + where + ": object " + s + " has no " + t.Name);
					return c;
				}
				return Blank(t, s, where);
			}
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("components", out _))
			{
				World.loadDepth++;
				GameObject g;
				try { g = MakeObject(v, null, true); }
				finally { World.loadDepth--; }
				if (t.IsAssignableFrom(typeof(GameObject))) return g;
				return g.GetComponent(t);
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				Object asset = Blank(t, Str(v, "name", ""), where);
				if (asset != null) foreach (JsonProperty p in v.EnumerateObject()) if (p.Name != "name") SetMember(asset, p.Name, p.Value, where);
				return asset;
			}
			throw new FormatException("Scene: " + where + ": cannot make a " + t.Name + " of " + v.GetRawText());
		}

		// A blank asset of the field's type (Texture2D for Texture, and so on).
		static Object Blank(Type t, string name, string where)
		{
			Object o;
			if (t == typeof(Texture) || t == typeof(Texture2D)) o = new Texture2D(name);
			else if (t == typeof(Material)) o = new Material(name);
			else if (t == typeof(AudioClip)) o = new AudioClip(name, 1);
			else if (t == typeof(AnimationClip)) o = new AnimationClip(name, 1);
			else if (t == typeof(TextAsset)) o = new TextAsset(name, System.Text.Encoding.UTF8.GetBytes(""));
			else if (t == typeof(Shader)) o = Shader.Find(name);
			else if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				o = (Object)Activator.CreateInstance(t, true);
			else { Console.Error.WriteLine("Scene: " + where + ": a " + t.Name + " needs \"#Name\" or a prefab object"); return null; }
			o.name = name;
			return o;
		}

		// "Name" or "Name/Child/...": the scene being loaded first, then its prefabs, then the rest of the world (inactive objects too).
		static GameObject FindRef(string path)
		{
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			List<GameObject> candidates = new List<GameObject>(sceneObjects);
			candidates.AddRange(templates);
			candidates.AddRange(World.Objects());
			foreach (GameObject g in candidates)
			{
				if (g.destroyed || g.name != first) continue;
				if (slash < 0) return g;
				Transform t = g.transform.Find(path.Substring(slash + 1));
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}
}
