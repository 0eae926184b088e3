// Stand-in of Unity's player loop: the object registry, the life cycle (Awake, Start, FixedUpdate, one physics step, Update,
// coroutines, LateUpdate, OnMouse*, OnGUI), deferred Destroy and level loads. Leaves out OnEnable/OnDisable/OnDestroy and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives each frame from one static registry. Frame advances time and input and gives Start to
	/// behaviours not yet started. It then calls the remaining callbacks over the behaviour list
	/// taken at the frame's start, and EndOfFrame applies due destroys before queued level loads.
	/// Callbacks are found by reflection and cached per type and name, and their exceptions are
	/// recorded in errors instead of being thrown. Reset marks every old object and component
	/// destroyed, so references held from before read as destroyed.
	/// </summary>
	internal static class World
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		internal static List<string> errors = new List<string>();
		internal static int loadDepth;

		internal static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects = new List<GameObject>();
			coroutines = new List<Coroutine>();
			toDestroy = new List<KeyValuePair<Object, float>>();
			pendingLoads = new List<KeyValuePair<string, bool>>();
			errors = new List<string>();
			mouseOver = null; mouseDownOn = null;
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static List<GameObject> Objects() { objects.RemoveAll(o => o.destroyed); return new List<GameObject>(objects); }

		// ---- types and callbacks ----
		static Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t) && t != null) return t;
			t = Search(name);
			if (t == null && LoadAppAssemblies()) t = Search(name);
			typeCache[name] = t;
			return t;
		}
		static Type Search(string name)
		{
			Type t = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
					if (x != null && x.Name == name && typeof(Object).IsAssignableFrom(x)) { t = x; break; }
				if (t != null) break;
			}
			return t;
		}
		// Loads the program's own assemblies (e.g. the game's) that nothing has touched yet; true if any was new.
		static bool LoadAppAssemblies()
		{
			bool any = false;
			HashSet<string> loaded = new HashSet<string>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) loaded.Add(a.GetName().Name);
			foreach (string f in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				string n = System.IO.Path.GetFileNameWithoutExtension(f);
				if (loaded.Contains(n) || n.StartsWith("System.") || n.StartsWith("Microsoft.") || n.StartsWith("xunit")) continue;
				try { Assembly.Load(new AssemblyName(n)); any = true; } catch (Exception) { }
			}
			return any;
		}

		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		// The most derived method of that name, public or not, with no parameter or (when withArg) one parameter.
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (withArg && n == 1)) { if (found == null || n == 1) found = m; }
				}
			methodCache[key] = found;
			return found;
		}

		internal static void ReportException(Exception e, string where)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string trace = "";
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
			{
				if (line.Contains(" System.Reflection.") || line.Contains("InvokeStub_")) break;
				trace += "\n" + line.TrimEnd('\r');
			}
			string msg = e.GetType().Name + ": " + e.Message + " (in " + where + ")" + trace;
			errors.Add(msg);
			Console.Error.WriteLine(msg);
		}

		// Calls a message; the exception of a callback is printed and recorded, and the frame goes on.
		internal static object Call(MonoBehaviour b, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, withArg);
			if (m == null) return null;
			try
			{
				object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
				object r = m.Invoke(b, args);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
				return r;
			}
			catch (Exception e) { ReportException(e, b.GetType().Name + "." + name); return null; }
		}

		// Like Unity, messages go to every behaviour (enabled or not) of an active object only.
		internal static bool SendMessage(GameObject g, string name, object value)
		{
			bool any = false;
			if (!g.isActive) return false;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || FindMethod(b.GetType(), name, true) == null) continue;
				any = true;
				Call(b, name, value, true);
			}
			return any;
		}

		// ---- creation and the life cycle ----
		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == typeof(Transform)) return g.transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			if (c is MonoBehaviour) Serialization.FillDefaults(c);
			g.components.Add(c);
			if (g.isActive && !g.template && loadDepth == 0) AwakeComponent(c);
			return c;
		}

		internal static void AwakeComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) { c.EngineAwake(); return; }
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null, false);
		}

		internal static void AwakeObject(GameObject g)
		{
			if (loadDepth > 0 || g.template || g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (!c.destroyed && g.isActive) AwakeComponent(c);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in Objects())
				if (g.isActive)
					foreach (Component c in g.components)
						if (c is MonoBehaviour && !c.destroyed) l.Add((MonoBehaviour)c);
			return l;
		}
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go != null && b.go.isActive && !b.go.destroyed && b.awoken; }

		static void CallAll(List<MonoBehaviour> list, string name)
		{
			foreach (MonoBehaviour b in list)
				if (Runs(b) && b.started) Call(b, name, null, false);
		}

		internal static void Frame()
		{
			Time.Advance();
			Input.NextFrame();
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start", null, false); }
			// FixedUpdate and Physics.Step run exactly once per frame with the frame's deltaTime,
			// unlike Unity, which runs them zero or more times per frame on its fixed timestep.
			CallAll(list, "FixedUpdate");
			Physics.Step(Time.deltaTime);
			MouseMessages();
			CallAll(list, "Update");
			RunCoroutines();
			Animation.AdvanceAll();
			CallAll(list, "LateUpdate");
			GUI.RunFrame(Behaviours());
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			List<KeyValuePair<Object, float>> due = toDestroy.FindAll(p => p.Value <= Time.time);
			toDestroy.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
			List<KeyValuePair<string, bool>> loads = pendingLoads;
			pendingLoads = new List<KeyValuePair<string, bool>>();
			foreach (KeyValuePair<string, bool> l in loads) LoadLevelNow(l.Key, l.Value);
		}

		// ---- destroy ----
		internal static void Destroy(Object o, float delay)
		{
			if (o == null) return;
			toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform c in g.transform.ChildList()) DestroyNow(c.gameObject);
				g.transform.SetParentRaw(null);
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
				return;
			}
			Component comp = o as Component;
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			o.destroyed = true;
			if (comp != null && comp.go != null) comp.go.components.Remove(comp);
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject;
			if (g == null && target is Component) g = ((Component)target).gameObject;
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in Objects())
			{
				if (!g.isActive) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
			}
			Array a = Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Object[])a;
		}

		// ---- levels ----
		internal static void RequestLoad(string name, bool additive) { pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }

		internal static void LoadLevelNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject g in Objects())
					if (g.transform.parent == null && !g.transform.root.gameObject.keepOnLoad) DestroyNow(g);
			}
			if (SceneLoader.Load(name) && !additive) Application.levelName = name;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) { foreach (Coroutine c in coroutines) if (c.owner == owner) c.done = true; }
		internal static void StopCoroutines(GameObject g) { foreach (Coroutine c in coroutines) if (c.owner != null && c.owner.go == g) c.done = true; }

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner == null || c.owner.destroyed || c.owner.go == null || !c.owner.go.isActive) { c.done = true; continue; }
				if (c.yieldedFrame >= Time.frameCount) continue;
				if (c.waitUntil >= 0 && Time.time < c.waitUntil) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				c.waitUntil = -1; c.waitFor = null;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Advances a coroutine to its next yield.
		static void Step(Coroutine c)
		{
			c.yieldedFrame = Time.frameCount;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { ReportException(e, "coroutine of " + (c.owner == null ? "?" : c.owner.GetType().Name)); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds) { c.waitUntil = Time.time + ((WaitForSeconds)y).seconds; return; }
				if (y is Coroutine) { if (((Coroutine)y).done) continue; c.waitFor = (Coroutine)y; return; }
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				// Any other yielded value, null included, resumes after Update of a later frame.
				// Here WaitForEndOfFrame and WaitForFixedUpdate get no timing of their own, unlike
				// Unity, which resumes them after rendering or after the fixed step.
				return;
			}
			c.done = true;
		}

		// ---- OnMouse messages: the collider under the pointer; each enabled camera picks in its culling mask, and as in Unity
		// the hit of the camera drawn last (highest depth) wins ----
		static GameObject mouseOver, mouseDownOn;
		static void MouseMessages()
		{
			GameObject hitGo = null;
			float hitDepth = float.NegativeInfinity;
			RaycastHit hit;
			foreach (Object o in FindObjectsOfType(typeof(Camera)))
			{
				Camera cam = (Camera)o;
				if (!cam.enabled || cam.depth < hitDepth) continue;
				if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, cam.cullingMask & Physics.DefaultRaycastLayers))
				{
					hitGo = hit.collider.gameObject;
					hitDepth = cam.depth;
				}
			}
			if (mouseOver != null && (mouseOver != hitGo || mouseOver.destroyed))
			{
				if (!mouseOver.destroyed && mouseOver.isActive) SendMessage(mouseOver, "OnMouseExit", null);
				mouseOver = null;
			}
			if (hitGo != null)
			{
				if (mouseOver != hitGo) { mouseOver = hitGo; SendMessage(hitGo, "OnMouseEnter", null); }
				if (!hitGo.destroyed) SendMessage(hitGo, "OnMouseOver", null);
				if (Input.GetMouseButtonDown(0) && !hitGo.destroyed) { mouseDownOn = hitGo; SendMessage(hitGo, "OnMouseDown", null); }
			}
			if (Input.GetMouseButtonUp(0) && mouseDownOn != null)
			{
				if (!mouseDownOn.destroyed) SendMessage(mouseDownOn, "OnMouseUp", null);
				mouseDownOn = null;
			}
		}
	}
}
