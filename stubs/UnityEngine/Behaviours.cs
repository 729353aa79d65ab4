// Stand-in for Unity's engine API (UnityEngine.dll): Component, Behaviour, MonoBehaviour, and the lifecycle that drives them —
// messages (Awake, OnEnable, OnDisable, Start, Update, OnDestroy, ...) are found by name, private and inherited ones too, cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool awoken, started, enableCalled;

		internal override bool Alive => !destroyed && m_GameObject is not null && !m_GameObject.destroyed;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => m_GameObject.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => m_GameObject.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, parameter, options);
	}

	public class Behaviour : Component {
		bool m_Enabled = true;

		/// <summary>Changing it on an awake component of an active object calls OnEnable/OnDisable.</summary>
		public bool enabled {
			get => m_Enabled;
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!awoken || !Alive || !m_GameObject.activeInHierarchy) return;
				if (value) Lifecycle.Enable(this); else Lifecycle.Disable(this);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && Alive && m_GameObject.activeInHierarchy;

		/// <summary>The engine's own reaction to OnEnable/OnDisable (animator reset, trigger overlaps forgotten).</summary>
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the routine to its first yield at once; it ends when this object is destroyed or deactivated.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			if (!Alive || !m_GameObject.activeInHierarchy || m_GameObject.isAsset) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			EngineHost.coroutines.Add(co);
			co.Resume();
			return co;
		}

	}

	/// <summary>Awake/OnEnable/OnDisable/OnDestroy as Unity calls them.</summary>
	internal static class Lifecycle {
		/// <summary>
		/// For the components not yet awake on active objects: the engine's own come alive first (as Unity sets up built-in
		/// components before scripts), then Awake for every script, then OnEnable for the enabled ones.
		/// </summary>
		internal static void Wake(List<Component> comps) {
			if (EngineHost.building) { EngineHost.deferred.AddRange(comps); return; }
			bool Ready(Component c) => !c.awoken && c.Alive && !c.m_GameObject.isAsset && c.m_GameObject.activeInHierarchy;
			foreach (Component c in comps)
				if (!(c is MonoBehaviour) && Ready(c)) {
					c.awoken = true;
					if (c is Behaviour b && b.enabled) Enable(b);
				}
			foreach (Component c in comps)
				if (c is MonoBehaviour && Ready(c)) { c.awoken = true; Messages.Send(c, "Awake"); }
			foreach (Component c in comps)
				if (c is Behaviour b && b.awoken && b.enabled && b.Alive && b.m_GameObject.activeInHierarchy) Enable(b);
		}

		internal static void Enable(Behaviour b) {
			if (b.enableCalled) return;
			b.enableCalled = true;
			b.EngineEnable();
			Messages.Send(b, "OnEnable");
		}

		internal static void Disable(Behaviour b) {
			if (!b.enableCalled) return;
			b.enableCalled = false;
			b.EngineDisable();
			Messages.Send(b, "OnDisable");
		}

		/// <summary>The object's activeInHierarchy changed: wake or disable it and its active descendants.</summary>
		internal static void ActivationChanged(GameObject go, bool active) {
			if (go.isAsset) return;
			List<Component> comps = go.TreeComponents(true);
			if (active) { Wake(comps); return; }
			foreach (Component c in comps) {
				if (c is Behaviour b) Disable(b);
				if (c is MonoBehaviour m) Coroutine.StopAll(m);
			}
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) {
				List<Component> comps = go.TreeComponents(false);
				foreach (Component c in comps) if (c is Behaviour b) Disable(b);
				foreach (Component c in comps) if (c.awoken) Messages.Send(c, "OnDestroy");
				go.transform.Detach();
				foreach (Component c in comps) {
					c.destroyed = c.m_GameObject.destroyed = true;
					if (c is MonoBehaviour m) Coroutine.StopAll(m);
				}
			} else if (o is Component c) {
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is Behaviour b) Disable(b);
				if (c.awoken) Messages.Send(c, "OnDestroy");
				c.m_GameObject.components.RemoveAll(x => ReferenceEquals(x, c));
				c.destroyed = true;
				if (c is MonoBehaviour m) Coroutine.StopAll(m);
			} else o.destroyed = true;
		}

		/// <summary>Sends the message to every component of the object; true when one had the method.</summary>
		internal static bool Send(GameObject go, string name, Func<Type, object> arg) {
			bool any = false;
			foreach (Component c in go.components.ToArray()) if (c.Alive && Messages.Send(c, name, arg)) any = true;
			return any;
		}
	}

	/// <summary>Script methods found by name on the game's own types (not the engine's), cached per type.</summary>
	internal static class Messages {
		internal sealed class Msg { public MethodInfo method; public Type param; }
		static readonly Dictionary<(Type, string), Msg> cache = new Dictionary<(Type, string), Msg>();

		internal static Msg Find(Type type, string name) {
			if (cache.TryGetValue((type, name), out Msg msg)) return msg;
			for (Type t = type; msg == null && t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1 || (msg != null && msg.param == null)) continue;
					msg = new Msg { method = m, param = ps.Length == 1 ? ps[0].ParameterType : null };
				}
			return cache[(type, name)] = msg;
		}

		/// <summary>arg picks the value for a one-parameter method from its parameter type.</summary>
		internal static bool Send(Component c, string name, Func<Type, object> arg = null) {
			Msg m = Find(c.GetType(), name);
			if (m == null) return false;
			Call(c, m, arg);
			return true;
		}

		internal static object Call(Component c, Msg m, Func<Type, object> arg) {
			object[] args = null;
			if (m.param != null) {
				object v = arg?.Invoke(m.param);
				if (v == null ? m.param.IsValueType : !m.param.IsInstanceOfType(v)) v = m.param.IsValueType ? Activator.CreateInstance(m.param) : null;
				args = new[] { v };
			}
			try { return m.method.Invoke(c, args); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException ?? e); }
			catch (Exception e) { EngineHost.Report(e); }
			return null;
		}
	}
}
