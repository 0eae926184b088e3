// Stand-in of Unity's Object, Component, Behaviour and MonoBehaviour (destroyed objects compare equal to null, as in Unity).
// Leaves out hide flags, instance ids tied to assets and the editor-only members.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		int instanceId = nextId++;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return instanceId; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) && IsNull(b)) return true;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }
		public static void Destroy(Object obj) { World.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { World.DontDestroyOnLoad(target); }
		public static Object[] FindObjectsOfType(Type type) { return World.FindObjectsOfType(type); }

		// Copies this object's own state into a clone made by Instantiate (assets: a plain memberwise copy).
		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.instanceId = nextId++; o.destroyed = false; return o; }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Light light { get { return go.light; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		// Called by the engine once when the component is awoken (built-in components: e.g. AudioSource.playOnAwake).
		internal virtual void EngineAwake() { }

		// Instantiate of a built-in component: all its fields, references inside the clone remapped.
		internal virtual void CopyStateTo(Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					f.SetValue(dst, Serialization.Copy(f.GetValue(this), map, 0));
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// The setter only stores the flag, whereas Unity's also calls OnEnable or OnDisable on the
		/// behaviour when the value changes.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int guiDepth;

		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { World.StopCoroutines(this); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}


	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal float waitUntil = -1;
		internal int yieldedFrame;
		internal Coroutine waitFor;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
