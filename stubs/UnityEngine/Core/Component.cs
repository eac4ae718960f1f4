// Stand-in for the engine's Component, Behaviour and MonoBehaviour (no engine here): forwarding, enabled, coroutines, Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, enableCalled, started;
		internal int order = Engine.NextOrder();

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// Any string is simply compared with the tag here, whereas Unity logs an error when the
		/// tag asked for is not defined.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }
		internal virtual bool EnabledState { get { return true; } }


		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal override bool EnabledState { get { return enabledField; } }
		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; Engine.Sync(this); }
		}
		public bool isActiveAndEnabled { get { return enabledField && !destroyed && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, c => c.method == methodName); }
		public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, c => c == routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this, c => true); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		/// <summary>
		/// Here a repeat rate of zero or less makes the call fire once and then stop, whereas
		/// Unity's InvokeRepeating throws for a rate that small.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
	}
}
