// Stand-in for Unity's engine API (UnityEngine.dll): 2D colliders and trigger detection (world boxes from the transform's
// position and scale; OnTriggerEnter2D on both objects when an overlap begins), plus the few 3D collider members used.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal virtual Vector2 Size => Vector2.zero;

		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale, p = transform.position;
				return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(Math.Abs(s.x * Size.x), Math.Abs(s.y * Size.y), 0f));
			}
		}

		/// <summary>A collider turned off forgets its overlaps, so turning it on again lets it fire again.</summary>
		internal override void EngineDisable() => Triggers2D.Forget(this);
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 Size => size;
	}

	public class Rigidbody2D : Component { }

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	internal static class Triggers2D {
		static HashSet<(int, int)> overlapping = new HashSet<(int, int)>();

		internal static void Forget(Collider2D c) {
			int id = c.GetInstanceID();
			overlapping.RemoveWhere(p => p.Item1 == id || p.Item2 == id);
		}

		internal static void Reset() => overlapping.Clear();

		/// <summary>Frame step (8): every pair of enabled colliders on active objects whose boxes overlap now and did not before.</summary>
		internal static void Step() {
			var cols = new List<Collider2D>();
			var boxes = new List<Bounds>();
			foreach (Component c in EngineHost.all)
				if (c is Collider2D k && k.isActiveAndEnabled) { cols.Add(k); boxes.Add(k.bounds); }
			var now = new HashSet<(int, int)>();
			var enters = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					if (ReferenceEquals(cols[i].m_GameObject, cols[j].m_GameObject)) continue;
					Bounds a = boxes[i], b = boxes[j];
					if (Math.Abs(a.center.x - b.center.x) * 2f >= a.size.x + b.size.x || Math.Abs(a.center.y - b.center.y) * 2f >= a.size.y + b.size.y) continue;
					var key = (cols[i].GetInstanceID(), cols[j].GetInstanceID());
					now.Add(key);
					if (!overlapping.Contains(key)) enters.Add((cols[i], cols[j]));
				}
			overlapping = now;
			foreach ((Collider2D a, Collider2D b) in enters) {
				if (a.Alive && b.Alive) Lifecycle.Send(a.m_GameObject, "OnTriggerEnter2D", _ => b);
				if (a.Alive && b.Alive) Lifecycle.Send(b.m_GameObject, "OnTriggerEnter2D", _ => a);
			}
		}
	}
}
