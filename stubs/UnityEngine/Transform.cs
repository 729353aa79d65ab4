// Stand-in for Unity's engine API (UnityEngine.dll): Transform — the hierarchy and 2D placement (position, scale, z rotation).
// A point's world position is composed through the parents: parent position + rotate(parent z, parent scale * local point).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Vector3 m_LocalPosition, m_LocalEuler, m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

		public Vector3 position {
			get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
		}

		public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale);

		/// <summary>Only z is composed through the parents; angles read back in [0, 360).</summary>
		public Vector3 localEulerAngles { get => Norm(m_LocalEuler); set => m_LocalEuler = value; }

		public Vector3 eulerAngles {
			get { Vector3 e = Norm(m_LocalEuler); e.z = Mathf.Repeat(WorldZ, 360f); return e; }
			// x and y are stored as local angles without going through the parents, where Unity
			// converts the whole world rotation.
			set => m_LocalEuler = new Vector3(value.x, value.y, value.z - (m_Parent is null ? 0f : m_Parent.WorldZ));
		}

		/// <summary>
		/// Only the z angle is kept: setting this drops any x and y rotation, and reading it gives
		/// a rotation about z alone, unlike Unity, which keeps the full 3D rotation.
		/// </summary>
		public Quaternion localRotation { get => Quaternion.FromZ(m_LocalEuler.z); set => m_LocalEuler = new Vector3(0f, 0f, value.ZAngle); }

		internal float WorldZ => (m_Parent is null ? 0f : m_Parent.WorldZ) + m_LocalEuler.z;

		public Transform parent { get => m_Parent; set => SetParent(value, true); }

		public void SetParent(Transform p) => SetParent(p, true);

		/// <summary>With worldPositionStays the world position, z rotation and scale are kept, as Unity does.</summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, m_Parent)) return;
			for (Transform t = p; t is not null; t = t.m_Parent)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a transform a child of itself."); return; }
			bool wasActive = m_GameObject.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			float wz = WorldZ;
			Detach();
			if (p is not null) { m_Parent = p; p.children.Add(this); }
			if (worldPositionStays) {
				m_LocalPosition = p is null ? wp : p.InverseTransformPoint(wp);
				m_LocalEuler.z = wz - (p is null ? 0f : p.WorldZ);
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (m_GameObject.activeInHierarchy != wasActive) Lifecycle.ActivationChanged(m_GameObject, !wasActive);
		}

		internal void Detach() {
			if (m_Parent is null) return;
			m_Parent.children.RemoveAll(c => ReferenceEquals(c, this));
			m_Parent = null;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform root {
			get { Transform t = this; while (t.m_Parent is not null) t = t.m_Parent; return t; }
		}

		/// <summary>A child by name, or a descendant by path "a/b"; inactive ones too.</summary>
		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				t = t.children.Find(c => c.m_GameObject.m_Name == part);
				if (t is null) return null;
			}
			return t;
		}

		internal Vector3 TransformPoint(Vector3 v) {
			// Only the z angle turns the point, where Unity also applies the x and y rotation.
			Vector3 p = m_LocalPosition + Rotate(Mul(m_LocalScale, v), m_LocalEuler.z);
			return m_Parent is null ? p : m_Parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 w) {
			Vector3 p = Rotate((m_Parent is null ? w : m_Parent.InverseTransformPoint(w)) - m_LocalPosition, -m_LocalEuler.z);
			return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
		}

		static Vector3 Rotate(Vector3 v, float deg) {
			if (deg % 360f == 0f) return v;
			double r = deg * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		static Vector3 Norm(Vector3 e) => new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));
	}
}
