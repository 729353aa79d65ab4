// Stand-in for Unity's engine API (UnityEngine.dll): UnityEngine.Object — identity, Unity's null rules for destroyed objects,
// Instantiate (a live copy of a hierarchy with the references inside it pointed at the copies), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object {
		static int nextId;
		[NonSerialized] readonly int m_Id = ++nextId;
		[NonSerialized] internal bool destroyed, pendingDestroy;
		internal string m_Name;

		public HideFlags hideFlags { get; set; }

		public string name {
			get => this is Component c ? c.m_GameObject?.m_Name : m_Name;
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		public int GetInstanceID() => m_Id;

		/// <summary>False once destroyed (and, for a component, when it was never attached to a GameObject).</summary>
		internal virtual bool Alive => !destroyed;

		static bool IsNull(Object o) => o is null || !o.Alive;

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive;
		public override int GetHashCode() => m_Id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Copy(original, null);
		public static Object Instantiate(Object original, Transform parent) => Copy(original, parent);
		public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent);

		/// <summary>Destroyed at the end of the frame (a component is removed from its GameObject).</summary>
		public static void Destroy(Object obj) {
			if (IsNull(obj) || IsAsset(obj)) return;
			obj.pendingDestroy = true;
			EngineHost.toDestroy.Add(obj);
		}

		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj) => Destroy(obj);

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Lifecycle.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if (go is not null) go.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		/// <summary>Every live object of the type on an active GameObject, in creation order; never an asset.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component {
			var found = new List<T>();
			foreach (Component c in EngineHost.all.ToArray())
				if (!c.destroyed && c is T t && c.m_GameObject.activeInHierarchy) found.Add(t);
			return found.ToArray();
		}

		/// <summary>The first (in creation order) live object of the type on an active GameObject; never an asset.</summary>
		public static Object FindObjectOfType(Type type) {
			if (type == typeof(GameObject)) {
				foreach (GameObject g in EngineHost.objects) if (!g.destroyed && g.activeInHierarchy) return g;
				return null;
			}
			foreach (Component c in EngineHost.all)
				if (!c.destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy) return c;
			return null;
		}

		static bool IsAsset(Object o) => (o as GameObject ?? (o as Component)?.m_GameObject)?.isAsset == true;

		static Object Copy(Object original, Transform parent) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if (src is null) {
				var o = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, o, map);
				return o;
			}
			GameObject root = CopyTree(src, map);
			root.m_Name = src.m_Name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
			if (parent is not null) root.transform.SetParent(parent, false);
			Lifecycle.Wake(root.TreeComponents(false));
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map) {
			var go = new GameObject(src.m_Name) { tag = src.tag, layer = src.layer, hideFlags = src.hideFlags };
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform s = src.transform, t = go.transform;
			t.m_LocalPosition = s.m_LocalPosition; t.m_LocalEuler = s.m_LocalEuler; t.m_LocalScale = s.m_LocalScale;
			map[src] = go;
			map[s] = t;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in s.children) {
				GameObject cg = CopyTree(child.m_GameObject, map);
				cg.transform.m_Parent = t;
				t.children.Add(cg.transform);
			}
			return go;
		}

		/// <summary>
		/// Copies what Unity's serialization would carry into a fresh instance: value-type and string fields, object references
		/// (pointed at the copy when they lead inside the copied hierarchy), arrays and List&lt;T&gt; (new containers). Readonly,
		/// [NonSerialized] and other reference fields (dictionaries, delegates...) keep the fresh instance's own values.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					Type ft = f.FieldType;
					bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
					object v = f.GetValue(src);
					if (ft.IsValueType || ft == typeof(string)) f.SetValue(dst, v);
					else if (v is Object o) f.SetValue(dst, Remap(o, map));
					else if (v is Array a) {
						var b = (Array)a.Clone();
						if (b.Rank == 1) for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e) b.SetValue(Remap(e, map), i);
						f.SetValue(dst, b);
					} else if (list && v is IList l) {
						var n = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) n.Add(e is Object eo ? Remap(eo, map) : e);
						f.SetValue(dst, n);
					} else if (v == null && (ft.IsArray || list || typeof(Object).IsAssignableFrom(ft))) f.SetValue(dst, null);
				}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map) => map.TryGetValue(o, out Object m) ? m : o;
	}
}
