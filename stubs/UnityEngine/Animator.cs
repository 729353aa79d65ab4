// Stand-in for Unity's engine API (UnityEngine.dll): Animator with its controller (states played by name or picked by an int
// parameter), AnimationClip (length, looping, events) and AnimationEvent. Events are sent by name to the animator's GameObject
// when play passes their time. AnimatorController is the stand-in's way for scenes to describe a controller (spec.md).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationEvent {
		public float time;
		public string functionName;
		public string stringParameter;
		public int intParameter;
		public float floatParameter;
	}

	public sealed class AnimationClip : Object {
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; }
		public bool isLooping { get; set; }

		public AnimationEvent[] events {
			get => m_Events.ToArray();
			set { m_Events.Clear(); foreach (AnimationEvent e in value) AddEvent(e); }
		}

		public void AddEvent(AnimationEvent evt) {
			int i = m_Events.FindLastIndex(e => e.time <= evt.time);
			m_Events.Insert(i + 1, evt);
		}

		internal List<AnimationEvent> Events => m_Events;
	}

	public class RuntimeAnimatorController : Object {
		internal readonly Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
		internal readonly List<(string param, int value, string state)> transitions = new List<(string, int, string)>();
		internal string m_DefaultState;
	}

	/// <summary>Stand-in only: states are clips (state name = clip name), int transitions, an optional default state.</summary>
	public class AnimatorController : RuntimeAnimatorController {
		public string defaultState { get => m_DefaultState; set => m_DefaultState = value; }
		public void AddState(AnimationClip clip) => states[clip.name] = clip;
		public void AddIntTransition(string parameter, int value, string state) => transitions.Add((parameter, value, state));
	}

	public class Animator : Behaviour {
		RuntimeAnimatorController m_Controller;
		[NonSerialized] readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		[NonSerialized] string m_State;
		[NonSerialized] AnimationClip m_Clip;
		[NonSerialized] float m_Time;
		[NonSerialized] bool m_Fresh;
		[NonSerialized] int m_Version;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController {
			get => m_Controller;
			set { m_Controller = value; if (enableCalled) PlayDefault(); }
		}

		/// <summary>Restarts the state (at normalizedTime when given). Ignored while the animator is not enabled and active.</summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			if (!enableCalled) return;
			m_State = stateName;
			m_Clip = null;
			if (m_Controller is not null) m_Controller.states.TryGetValue(stateName, out m_Clip);
			m_Time = float.IsInfinity(normalizedTime) ? 0f : normalizedTime * (m_Clip?.length ?? 0f);
			m_Fresh = true;
			m_Version++;
		}

		/// <summary>Plays the state of a matching transition unless it is already the current one.</summary>
		public void SetInteger(string name, int value) {
			if (!enableCalled) return;
			m_Ints[name] = value;
			if (m_Controller is null) return;
			foreach (var t in m_Controller.transitions)
				if (t.param == name && t.value == value) { if (t.state != m_State) Play(t.state); return; }
		}

		public int GetInteger(string name) => m_Ints.TryGetValue(name, out int v) ? v : 0;

		/// <summary>As Unity (keepAnimatorControllerStateOnDisable off): enabling starts the default state, disabling forgets state and parameters.</summary>
		internal override void EngineEnable() => PlayDefault();
		internal override void EngineDisable() { m_Ints.Clear(); m_State = null; m_Clip = null; }

		void PlayDefault() {
			m_State = null;
			m_Clip = null;
			if (m_Controller?.m_DefaultState != null) Play(m_Controller.m_DefaultState);
		}

		/// <summary>Frame step (7): advances play by scaled time and sends the events passed (each loop again for looping clips).</summary>
		internal void Advance(float dt) {
			if (m_Clip is null) return;
			float len = m_Clip.length, from = m_Time;
			m_Time += dt * speed;
			if (len <= 0f) return;
			int version = m_Version;
			if (m_Clip.isLooping)
				while (m_Time >= len) {
					if (!Fire(from, len, version)) return;
					m_Time -= len;
					from = 0f;
					m_Fresh = true;
				}
			else if (m_Time > len) m_Time = len;
			Fire(from, m_Time, version);
		}

		bool Fire(float from, float to, int version) {
			foreach (AnimationEvent e in m_Clip.Events.ToArray()) {
				if (e.time > to || (m_Fresh ? e.time < from : e.time <= from)) continue;
				Send(e);
				if (m_Version != version || !enableCalled || !isActiveAndEnabled) return false;
			}
			m_Fresh = false;
			return true;
		}

		void Send(AnimationEvent e) {
			Func<Type, object> arg = t => t == typeof(string) ? e.stringParameter : t == typeof(int) ? e.intParameter
				: t == typeof(float) ? e.floatParameter : t == typeof(AnimationEvent) ? e : null;
			if (!Lifecycle.Send(m_GameObject, e.functionName, arg))
				Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + m_Clip.name + "' has no receiver!");
		}
	}
}
