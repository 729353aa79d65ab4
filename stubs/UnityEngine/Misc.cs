// Stand-in for Unity's engine API (UnityEngine.dll): script attributes, renderers, AudioSource (plays are printed through
// EngineHost.Print), Camera, immediate-mode GUI (labels kept in GUI.drawnLabels) and JsonUtility.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	/// <summary>
	/// The menu name is discarded here, while Unity keeps it for the editor's Add Component menu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>Recorded only: components are added by the scenes themselves.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }

	public class Renderer : Component {
		[NonSerialized] Material m_Material;
		public bool enabled { get; set; } = true;
		/// <summary>This renderer's own material.</summary>
		public Material material { get => m_Material ??= new Material { name = "Default-Material (Instance)" }; set => m_Material = value; }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		/// <summary>Prints "[sound] play NAME" and the volume below 1 (nothing when there is no clip or the source is off, as Unity refuses).</summary>
		public void Play() {
			if (clip is null || !isActiveAndEnabled) return;
			Print(clip, volume);
		}

		static void Print(AudioClip clip, float volume) => EngineHost.Print("[sound] play " + clip.name + (volume < 1f ? " volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : ""));

		/// <summary>
		/// The body is empty because nothing is ever left playing, whereas Unity halts the current
		/// clip. The loop setting is stored but never read, so a looping clip prints one line per
		/// Play call.
		/// </summary>
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip is not null && isActiveAndEnabled) Print(clip, volume * volumeScale); }
	}

	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;

		/// <summary>The first enabled Camera on an active object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (Component c in EngineHost.all) if (c is Camera cam && cam.isActiveAndEnabled && cam.m_GameObject.tag == "MainCamera") return cam;
				return null;
			}
		}
	}

	/// <summary>Nothing is drawn: the labels of the last OnGUI pass are kept with their screen rects in drawnLabels.</summary>
	public static class GUI {
		public static readonly List<(Rect rect, string text)> drawnLabels = new List<(Rect rect, string text)>();
		static readonly Stack<Vector2> origins = new Stack<Vector2>();
		static Vector2 Origin => origins.Count > 0 ? origins.Peek() : Vector2.zero;

		public static void BeginGroup(Rect position) => origins.Push(Origin + new Vector2(position.x, position.y));
		public static void EndGroup() { if (origins.Count > 0) origins.Pop(); }

		/// <summary>Returns the scroll position unchanged (nobody scrolls here).</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			origins.Push(Origin + new Vector2(position.x + viewRect.x - scrollPosition.x, position.y + viewRect.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { if (origins.Count > 0) origins.Pop(); }

		public static void Label(Rect position, string text) =>
			drawnLabels.Add((new Rect(Origin.x + position.x, Origin.y + position.y, position.width, position.height), text));

		internal static void BeginFrame() { drawnLabels.Clear(); origins.Clear(); }
	}

	/// <summary>Public fields and [SerializeField] fields (no properties), arrays included, as Unity's serializer sees them.</summary>
	public static class JsonUtility {
		static readonly JsonSerializerOptions plain = Options(false), pretty = Options(true);

		static JsonSerializerOptions Options(bool indented) {
			var resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info => {
				if (info.Kind != JsonTypeInfoKind.Object) return;
				info.Properties.Clear();
				var chain = new List<Type>();
				for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
				foreach (Type t in chain)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
						JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
						p.Get = f.GetValue;
						p.Set = f.SetValue;
						info.Properties.Add(p);
					}
			});
			return new JsonSerializerOptions {
				TypeInfoResolver = resolver, WriteIndented = indented, IndentSize = 4, AllowTrailingCommas = true,
				Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
			};
		}

		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, plain);
	}
}
