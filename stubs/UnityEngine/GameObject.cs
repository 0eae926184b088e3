// Stand-in of Unity 3's GameObject: components, Unity 3 activity (`active` per object, SetActiveRecursively), Find, SendMessage.
// Leaves out tags other than a plain string and static batching.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true;
		internal bool template;      // a prefab from a scene file: not part of the world
		internal bool keepOnLoad;    // DontDestroyOnLoad on the root
		Transform tr;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool template)
		{
			this.name = name;
			this.template = template;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (!template) World.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }

		// Unity 3: each object has its own active flag; a child of an inactive parent still runs.
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				if (value && !template) World.AwakeObject(this);
				if (!value) World.StopCoroutines(this);
			}
		}
		public void SetActive(bool value) { active = value; }
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform c in tr.ChildList()) c.gameObject.SetActiveRecursively(state);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = World.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> l = new List<Component>();
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }
		public Component GetComponentInChildren(Type type)
		{
			if (isActive)
			{
				Component c = GetComponent(type);
				if (c != null) return c;
			}
			foreach (Transform child in tr.ChildList())
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> l = new List<Component>();
			CollectInChildren(type, includeInactive, l);
			Array a = Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Component[])a;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return (T[])GetComponentsInChildren(typeof(T), false); }
		void CollectInChildren(Type type, bool includeInactive, List<Component> l)
		{
			if (isActive || includeInactive) l.AddRange(GetComponents(type));
			foreach (Transform child in tr.ChildList()) child.gameObject.CollectInChildren(type, includeInactive, l);
		}

		public Component AddComponent(Type type) { return World.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)World.AddComponent(this, typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = World.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no script or class named '" + className + "'"); return null; }
			return World.AddComponent(this, t);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!World.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// "name" finds any active object of that name; "a/b/c" a path below an object named a; "/a/b" a path from a root.
		// Of several objects with that name, the one created last is found (as Unity finds a just loaded scene's object first).
		public static GameObject Find(string name)
		{
			if (name == null) throw new NullReferenceException("GameObject.Find: name is null");
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			List<GameObject> all = World.Objects();
			all.Reverse();
			foreach (GameObject g in all)
			{
				if (g.name != first || (fromRoot && g.tr.parent != null)) continue;
				if (slash < 0) { if (g.isActive) return g; continue; }
				Transform t = g.tr.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.isActive) return t.gameObject;
			}
			return null;
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			// Only a MeshRenderer is added here, so the primitive has no mesh. Unity also gives
			// each primitive a MeshFilter holding that shape's mesh.
			g.AddComponent<MeshRenderer>();
			switch (type)
			{
				case PrimitiveType.Sphere: g.AddComponent<SphereCollider>(); break;
				case PrimitiveType.Plane: g.AddComponent<MeshCollider>(); break;
				// Capsule and Cylinder fall through to a BoxCollider in this stub, whereas Unity
				// gives a Capsule a CapsuleCollider.
				default: g.AddComponent<BoxCollider>(); break;
			}
			return g;
		}
	}
}
