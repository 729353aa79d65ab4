// Stand-in for Unity's engine API (UnityEngine.dll): coroutines and what they yield — null/0 (next frame), WaitForSeconds
// (scaled time), WaitUntil/WaitWhile and other CustomYieldInstructions (WWW), a nested Coroutine or IEnumerator, AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction {
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction {
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	/// <summary>A scene load (see SceneManager): progress stops at 0.9 while allowSceneActivation is false.</summary>
	public class AsyncOperation : YieldInstruction {
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool finished;
		Coroutine waiter;
		object wait;
		int waitFrame;
		double until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		/// <summary>Steps the routine until it yields something not yet satisfied, or ends (then a routine waiting on it goes on at once).</summary>
		internal void Resume() {
			while (!finished) {
				bool more;
				try { more = routine.MoveNext(); } catch (Exception e) { EngineHost.Report(e); more = false; }
				if (!more) {
					finished = true;
					if (waiter != null && !waiter.finished && ReferenceEquals(waiter.wait, this) && waiter.owner.Alive && waiter.owner.m_GameObject.activeInHierarchy)
						waiter.Resume();
					return;
				}
				if (finished) return;
				wait = routine.Current;
				if (wait is IEnumerator nested && !(wait is CustomYieldInstruction)) wait = owner.StartCoroutine(nested);
				else if (wait is WaitForSeconds w) until = Time.timeD + w.seconds;
				if (wait is Coroutine inner) inner.waiter = this;
				waitFrame = Time.frameCount;
				if (!Ready(true)) return;
			}
		}

		bool Ready(bool atYield) {
			try {
				switch (wait) {
					case Coroutine c: return c.finished;
					case AsyncOperation op: return op.isDone;
					case CustomYieldInstruction y: return !y.keepWaiting;
					case WaitForSeconds _: return !atYield && Time.timeD >= until;
					default: return !atYield && Time.frameCount > waitFrame;
				}
			} catch (Exception e) { EngineHost.Report(e); finished = true; return false; }
		}

		/// <summary>Frame step (6): every coroutine whose wait is over goes on; ones of dead or inactive objects end.</summary>
		internal static void ResumeAll() {
			var list = EngineHost.coroutines;
			for (int i = 0; i < list.Count; i++) {
				Coroutine c = list[i];
				if (c.finished) continue;
				if (!c.owner.Alive || !c.owner.m_GameObject.activeInHierarchy) { c.finished = true; continue; }
				if (c.Ready(false)) c.Resume();
			}
		}

		internal static void StopAll(MonoBehaviour m) {
			foreach (Coroutine c in EngineHost.coroutines) if (ReferenceEquals(c.owner, m)) c.finished = true;
		}
	}
}
