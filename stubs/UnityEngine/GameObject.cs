// Stand-in for Unity's engine API (UnityEngine.dll): GameObject — components, activation (OnEnable/OnDisable through the
// hierarchy), AddComponent/GetComponent*, SendMessage/BroadcastMessage, GameObject.Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset, dontDestroy;
		internal bool m_ActiveSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			m_Name = name;
			transform = new Transform();
			EngineHost.RegisterObject(this);
			Attach(transform);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t is not null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			if (m_ActiveSelf == value) return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			if (activeInHierarchy != before) Lifecycle.ActivationChanged(this, !before);
		}

		/// <summary>
		/// Tags are compared as plain strings here, so a tag that was never defined simply gives
		/// false; Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		internal void Attach(Component c) {
			c.m_GameObject = this;
			components.Add(c);
			EngineHost.RegisterComponent(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>Awake runs at once (then OnEnable) when the object is active; deferred while a scene is built; never for assets.</summary>
		public Component AddComponent(Type componentType) {
			if (componentType == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Lifecycle.Wake(new List<Component> { c });
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() {
			var r = new List<T>();
			foreach (Component c in components) if (c is T t) r.Add(t);
			return r.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			if (!includeInactive && !activeInHierarchy) return default;
			foreach (GameObject g in Tree(!includeInactive)) { T c = g.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		public T GetComponentInParent<T>() {
			// This walk does not look at whether each object is active, so it can return a
			// component on an inactive parent. Unity's GetComponentInParent with no argument skips
			// components on inactive objects.
			for (Transform t = transform; t is not null; t = t.m_Parent) { T c = t.m_GameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>Calls the method of that name (private and inherited ones too) on every component of this object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!Lifecycle.Send(this, methodName, _ => value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		/// <summary>SendMessage to this object and every active descendant.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			bool any = false;
			if (activeInHierarchy) foreach (GameObject g in Tree(true)) any |= Lifecycle.Send(g, methodName, _ => parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object by name, or by path "A/B" (B whose parent is A; a leading "/" means A is a root).</summary>
		public static GameObject Find(string name) {
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in EngineHost.objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 1; ok && i >= 0; i--, t = t.m_Parent) ok = t is not null && t.m_GameObject.m_Name == parts[i];
				if (ok && (!name.StartsWith("/") || t is null)) return g;
			}
			return null;
		}

		/// <summary>This object and its descendants, depth first; activeOnly skips inactive children and their subtrees.</summary>
		internal List<GameObject> Tree(bool activeOnly) {
			var list = new List<GameObject>();
			void Walk(GameObject g) {
				list.Add(g);
				foreach (Transform c in g.transform.children.ToArray()) if (!activeOnly || c.m_GameObject.m_ActiveSelf) Walk(c.m_GameObject);
			}
			Walk(this);
			return list;
		}

		internal List<Component> TreeComponents(bool activeOnly) {
			var r = new List<Component>();
			foreach (GameObject g in Tree(activeOnly)) r.AddRange(g.components);
			return r;
		}
	}
}
