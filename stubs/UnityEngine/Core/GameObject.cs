// Stand-in for the engine's GameObject (no engine here): components, tag, activation, lookups and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeField = true, keep, prefab;
		string goName;
		Transform tr;

		public GameObject(string name, params Type[] components)
		{
			goName = name;
			Engine.objects.Add(this);
			AddComponentRaw(typeof(Transform), false);
			foreach (Type t in components) AddComponent(t);
		}

		public override string name { get { return goName; } set { goName = value; } }
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
		/// defined is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy { get { return activeField && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		internal bool IsPrefab { get { return tr.root.gameObject.prefab; } }

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			activeField = value;
			Engine.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return AddComponentRaw(type, true); }
		internal Component AddComponentRaw(Type type, bool required)
		{
			// Only the first type of each RequireComponent attribute is added here, whereas Unity
			// adds every type the attribute names, up to three.
			if (required)
				foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			if (c is Transform && tr != null)
			{
				if (tr.GetType() == type) return tr;
				var old = tr;
				var n = (Transform)c;
				n.localPosition = old.localPosition; n.localRotation = old.localRotation; n.localScale = old.localScale;
				n.parentT = old.parentT; n.children = old.children;
				if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = n;
				foreach (Transform ch in n.children) ch.parentT = n;
				components[0] = n;
				old.destroyed = true;
				tr = n;
				return n;
			}
			components.Add(c);
			if (c is Transform) tr = (Transform)c; else Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c; return null; }
		public T[] GetComponents<T>() { var r = new List<T>(); foreach (Component c in components) if (c is T) r.Add((T)(object)c); return r.ToArray(); }

		internal void Collect<T>(List<T> into, Type type, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) { into.Add((T)(object)c); if (firstOnly) return; }
			foreach (Transform ch in tr.children.ToArray())
			{
				ch.gameObject.Collect(into, type, includeInactive, firstOnly);
				if (firstOnly && into.Count > 0) return;
			}
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, typeof(T), includeInactive, true); return l.Count > 0 ? l[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, typeof(T), includeInactive, false); return l.ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Send(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		bool Send(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value != null);
				if (m == null) continue;
				any = true;
				Engine.Call(c, m, value);
			}
			return any;
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.IsPrefab || !go.activeInHierarchy || go.goName != path[path.Length - 1]) continue;
				Transform t = go.tr;
				int i = path.Length - 2;
				for (; i >= 0 && t.parent != null && path[i] == t.parent.name; i--) t = t.parent;
				if (i < 0 || (i == 0 && path[0] == "" && t.parent == null)) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined just finds nothing here, whereas Unity throws a UnityException
		/// for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(g => !g.destroyed && !g.IsPrefab && g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public enum SendMessageOptions { RequireReceiver }
}
