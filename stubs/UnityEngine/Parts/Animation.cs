// Stand-in for the engine's Animator, Animation and ParticleSystem (nothing animates here): they keep their parameters and play state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<int, bool> bools = new Dictionary<int, bool>();
		static readonly int openId = StringToHash("Open");

		public static int StringToHash(string name)
		{
			int h = 17;
			foreach (char c in name) h = h * 31 + c;
			return h;
		}

		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool v; return bools.TryGetValue(id, out v) && v; }
		// Transitions take no time here.
		public bool IsInTransition(int layerIndex) { return false; }
		// The panel controller's states: "Open" while the "Open" bool is set, else "Closed".
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(GetBool(openId) ? "Open" : "Closed");
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public AnimatorStateInfo(string name) { state = name; }
		public bool IsName(string name) { return state == name; }
	}

	public class Animation : Behaviour
	{
		// No script or package plays a legacy clip here (there are no clips), so none is ever playing.
		public bool isPlaying { get { return false; } }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true)
		{
			foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) ps.isPlaying = true;
		}
	}
}
