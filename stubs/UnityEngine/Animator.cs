// Stand-in for the Unity engine's Animator and animator controllers (the engine is not in this
// repository): parameters kept by name hash, and per layer a small state machine with timed states,
// transitions on parameter conditions or at a state's end, animation events sent with SendMessage, and
// property curves that switch a child's Behaviour on or off.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
		public int tagHash;
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>The plainest form of an animator controller, built in code by the host.</summary>
	public class AnimatorController : RuntimeAnimatorController
	{
		internal class StateNode
		{
			public string name;
			public int hash, tagHash;
			public float length;
			public List<KeyValuePair<float, Action<Animator>>> events = new List<KeyValuePair<float, Action<Animator>>>();
		}
		/// <summary>A parsed condition: op is "exit", "set", "unset", "==", "!=", "&gt;" or "&lt;".</summary>
		internal class Condition { public string op; public int hash; public float value; }
		internal class TransitionNode { public StateNode from, to; public Condition[] conditions; }
		internal class LayerNode
		{
			public string name;
			public List<StateNode> states = new List<StateNode>();
			public List<TransitionNode> transitions = new List<TransitionNode>();
			public StateNode Find(string stateName)
			{
				foreach (StateNode s in states) if (s.name == stateName) return s;
				throw new ArgumentException("No state " + stateName + " in layer " + name);
			}
		}
		internal readonly List<LayerNode> layers = new List<LayerNode>();

		public AnimatorController(string name) { this.name = name; }
		LayerNode Current { get { return layers[layers.Count - 1]; } }

		public AnimatorController Layer(string layerName)
		{
			layers.Add(new LayerNode { name = layerName });
			return this;
		}

		/// <summary>Adds a state to the last layer; the first state of a layer is its default.</summary>
		public AnimatorController State(string stateName, float length = 1f, string tag = null)
		{
			Current.states.Add(new StateNode
			{
				name = stateName,
				hash = Animator.StringToHash(Current.name + "." + stateName),
				tagHash = tag == null ? 0 : Animator.StringToHash(tag),
				length = length
			});
			return this;
		}

		/// <summary>From "*" means from any state. Conditions: "Name" (bool or trigger set), "!Name",
		/// "Name&gt;v", "Name&lt;v", "Name==v", "Name!=v", or "exit" (the state has played its length).</summary>
		public AnimatorController Transition(string from, string to, params string[] conditions)
		{
			Condition[] parsed = Array.ConvertAll(conditions, Parse);
			Current.transitions.Add(new TransitionNode { from = from == "*" ? null : Current.Find(from), to = Current.Find(to), conditions = parsed });
			return this;
		}

		static Condition Parse(string text)
		{
			if (text == "exit") return new Condition { op = "exit" };
			foreach (string op in new[] { "==", "!=", ">", "<" })
			{
				int at = text.IndexOf(op, StringComparison.Ordinal);
				if (at > 0)
					return new Condition { op = op, hash = Animator.StringToHash(text.Substring(0, at)), value = float.Parse(text.Substring(at + op.Length), CultureInfo.InvariantCulture) };
			}
			return new Condition { op = text.StartsWith("!") ? "unset" : "set", hash = Animator.StringToHash(text.TrimStart('!')) };
		}

		public AnimatorController Event(string stateName, float time, string method, object arg = null)
		{
			Current.Find(stateName).events.Add(new KeyValuePair<float, Action<Animator>>(time, a => a.gameObject.SendMessage(method, arg)));
			return this;
		}

		/// <summary>A clip's property curve: at that time in the state, sets enabled on the Behaviour of that type
		/// on the animator's child of that name (e.g. a collider a swing switches on and off).</summary>
		public AnimatorController Property(string stateName, float time, string childName, Type type, bool enabled)
		{
			Action<Animator> set = a => { Transform child = a.transform.Find(childName); if (child != null) ((Behaviour)child.GetComponent(type)).enabled = enabled; };
			Current.Find(stateName).events.Add(new KeyValuePair<float, Action<Animator>>(time, set));
			return this;
		}
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		[NonSerialized] Dictionary<int, float> values = new Dictionary<int, float>();
		[NonSerialized] HashSet<int> triggers = new HashSet<int>();
		[NonSerialized] AnimatorController.StateNode[] current;
		[NonSerialized] float[] stateTime;

		/// <summary>CRC-32 of the name, as Unity's hash is.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (char ch in name)
			{
				crc ^= (byte)ch;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}

		float Get(int id) { float v; return values.TryGetValue(id, out v) ? v : 0f; }
		public void SetBool(int id, bool value) { values[id] = value ? 1f : 0f; }
		public bool GetBool(int id) { return Get(id) != 0f; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public void SetFloat(int id, float value) { values[id] = value; }
		/// <summary>Moves the value toward the target, reaching it in about dampTime.</summary>
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float now = Get(id);
			values[id] = dampTime <= 0 ? value : now + (value - now) * Mathf.Clamp01(deltaTime / dampTime);
		}
		public void SetInteger(int id, int value) { values[id] = value; }
		public void SetTrigger(int id) { values[id] = 1f; triggers.Add(id); }

		AnimatorController Controller { get { return runtimeAnimatorController as AnimatorController; } }

		void EnsureStates()
		{
			AnimatorController c = Controller;
			if (c == null || current != null) return;
			current = new AnimatorController.StateNode[c.layers.Count];
			stateTime = new float[c.layers.Count];
			for (int i = 0; i < current.Length; i++)
				current[i] = c.layers[i].states.Count > 0 ? c.layers[i].states[0] : null;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			EnsureStates();
			if (current == null || layerIndex >= current.Length || current[layerIndex] == null) return new AnimatorStateInfo();
			AnimatorController.StateNode s = current[layerIndex];
			return new AnimatorStateInfo { nameHash = s.hash, tagHash = s.tagHash };
		}

		/// <summary>Advances each layer: the state's time and events, then the first transition whose conditions hold.</summary>
		internal void Tick(float dt)
		{
			EnsureStates();
			if (current == null) return;
			AnimatorController c = Controller;
			for (int i = 0; i < current.Length; i++)
			{
				AnimatorController.StateNode s = current[i];
				if (s == null) continue;
				float before = stateTime[i];
				stateTime[i] += dt;
				foreach (var e in s.events)
					if (Crossed(before, stateTime[i], e.Key, s.length)) e.Value(this);
				if (destroyed || current == null) return;
				foreach (AnimatorController.TransitionNode t in c.layers[i].transitions)
				{
					if (t.from != null ? t.from != s : t.to == s) continue;
					if (!Holds(t.conditions, stateTime[i], s.length)) continue;
					foreach (AnimatorController.Condition cond in t.conditions)
						if (cond.op == "set" && triggers.Remove(cond.hash)) values[cond.hash] = 0f;
					current[i] = t.to;
					stateTime[i] = 0;
					break;
				}
			}
		}

		static bool Crossed(float before, float after, float at, float length)
		{
			if (length <= 0) return before <= at && at < after || (before == 0 && at == 0);
			for (float cycle = (float)Math.Floor(before / length) * length; cycle <= after; cycle += length)
			{
				float t = cycle + at;
				if (t > before && t <= after || (before == 0 && t == 0)) return true;
			}
			return false;
		}

		bool Holds(AnimatorController.Condition[] conditions, float time, float length)
		{
			foreach (AnimatorController.Condition c in conditions)
			{
				float v = Get(c.hash);
				bool ok;
				switch (c.op)
				{
					case "exit": ok = time >= length; break;
					case "set": ok = v != 0f; break;
					case "unset": ok = v == 0f; break;
					case "==": ok = v == c.value; break;
					case "!=": ok = v != c.value; break;
					case ">": ok = v > c.value; break;
					default: ok = v < c.value; break;
				}
				if (!ok) return false;
			}
			return true;
		}
	}
}
