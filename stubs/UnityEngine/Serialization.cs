// Stand-in of Unity's serializer as far as the game sees it: the defaults Unity gives serialized fields, and Instantiate
// (a clone of the serialized fields, references inside the cloned hierarchy remapped). Leaves out the 7-level depth rules' details.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Public or [SerializeField], not static, const, readonly or [NonSerialized]: the fields Unity serializes.
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					l.Add(f);
				}
			return l;
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
				&& t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && !t.IsArray;
		}

		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// A fresh "empty" value for a serialized field that holds null, or null when Unity leaves it null.
		internal static object DefaultFor(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (IsList(t)) return Activator.CreateInstance(t);
			if (t == typeof(GUIStyle)) return new GUIStyle();
			if (IsSerializableClass(t) && depth < 7)
			{
				object o = Activator.CreateInstance(t);
				FillFields(o, depth + 1);
				return o;
			}
			return null;
		}

		internal static void FillDefaults(Component c) { FillFields(c, 0); }

		static void FillFields(object o, int depth)
		{
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				object v = DefaultFor(f.FieldType, depth);
				if (v != null) f.SetValue(o, v);
			}
		}

		// Deep copy of a serialized value; Unity objects are remapped to their clones.
		internal static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(Copy(e, map, depth));
				return r;
			}
			if (t == typeof(GUIStyle)) return new GUIStyle((GUIStyle)v);
			if (IsSerializableClass(t) && depth < 7)
			{
				object r = Activator.CreateInstance(t);
				foreach (FieldInfo f in SerializedFields(t)) f.SetValue(r, Copy(f.GetValue(v), map, depth + 1));
				return r;
			}
			// Any other value, such as a Dictionary, a class without [Serializable], or one past
			// depth 7, is passed back as the same reference, so the original and the clone share
			// it. Unity does not serialize such fields, so the clone keeps whatever value its own
			// constructor gives.
			return v;
		}
	}

	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcComp != null) srcGo = srcComp.gameObject;
			if (srcGo == null) return original.CloneAsset();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			World.loadDepth++;
			GameObject clone;
			try
			{
				clone = CloneTree(srcGo, null, map, pairs);
				clone.name = srcGo.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);
			}
			finally { World.loadDepth--; }
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			AwakeTree(clone);
			if (srcComp != null) return map[srcComp];
			return clone;
		}

		static void AwakeTree(GameObject g)
		{
			World.AwakeObject(g);
			foreach (Transform c in g.transform.ChildList()) AwakeTree(c.gameObject);
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name, false);
			g.layer = src.layer; g.tag = src.tag; g.isActive = src.isActive;
			map[src] = g;
			Transform st = src.transform, t = g.transform;
			map[st] = t;
			t.SetParentRaw(parent);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.ChildList()) CloneTree(child.gameObject, t, map, pairs);
			return g;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is MonoBehaviour)
			{
				foreach (FieldInfo f in Serialization.SerializedFields(src.GetType())) f.SetValue(dst, Serialization.Copy(f.GetValue(src), map, 0));
				((Behaviour)dst).enabled = ((Behaviour)src).enabled;
				Serialization.FillDefaults(dst);
			}
			else src.CopyStateTo(dst, map);
		}
	}
}
