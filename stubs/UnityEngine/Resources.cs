// Stand-in for Unity's engine API (UnityEngine.dll): Resources (registered prefabs, text files under EngineHost.ResourcesPath,
// blank placeholders for art and sound), the asset types (TextAsset, Sprite, Texture2D, Material, Font, AudioClip) and
// AssetBundle (a bundle file here is a text file listing its asset names, one a line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>
		/// A registered prefab (its root GameObject, or that root's component of the type); a TextAsset from
		/// ResourcesPath/path.txt|.json|.bytes; another asset type: a blank placeholder named after the last path part; else null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			Type type = systemTypeInstance;
			bool component = typeof(Component).IsAssignableFrom(type);
			if (type.IsAssignableFrom(typeof(GameObject)) || component) {
				GameObject prefab = EngineHost.LoadPrefab(path);
				if (prefab is not null) return component ? prefab.GetComponent(type) : prefab;
			}
			if (cache.TryGetValue((path, type), out Object found) && found) return found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset) || type == typeof(Object)) {
				foreach (string ext in new[] { ".txt", ".json", ".bytes" }) {
					string file = Path.Combine(EngineHost.ResourcesPath, path + ext);
					if (File.Exists(file)) return cache[(path, type)] = new TextAsset(File.ReadAllBytes(file)) { name = name };
				}
				return null;
			}
			if (type == typeof(GameObject) || component || type.IsAbstract) return null;
			var placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = name;
			return cache[(path, type)] = placeholder;
		}

		internal static void Reset() => cache.Clear();
	}

	public class TextAsset : Object {
		readonly byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text => Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
		public byte[] bytes => m_Bytes;
	}

	public sealed class Sprite : Object {
		Sprite() { }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture {
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; }
		public int height { get; }
	}

	public class Material : Object {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		internal Material() { }
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
	}

	public sealed class Font : Object {
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public sealed class AudioClip : Object {
		AudioClip() { }
	}

	public sealed class AssetBundle : Object {
		readonly List<string> names = new List<string>();
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		AssetBundle() { }

		/// <summary>The bundle file lists its asset names one a line; null (with an error logged) when the file is missing.</summary>
		public static AssetBundle LoadFromFile(string path) {
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			var bundle = new AssetBundle { name = Path.GetFileName(path) };
			foreach (string line in File.ReadAllLines(path)) if (line.Trim().Length > 0) bundle.names.Add(line.Trim());
			return bundle;
		}

		public string[] GetAllAssetNames() => names.ToArray();

		/// <summary>Without a type the asset is taken for a Font: fonts are what the game's bundles hold.</summary>
		public Object LoadAsset(string name) => LoadAsset(name, typeof(Font));
		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

		/// <summary>A blank placeholder of the type named after the asset (the same one each time), or null when the bundle lacks it.</summary>
		public Object LoadAsset(string name, Type type) {
			if (destroyed) return null;
			string key = Path.GetFileNameWithoutExtension(name);
			string entry = names.Find(n => string.Equals(Path.GetFileNameWithoutExtension(n), key, StringComparison.OrdinalIgnoreCase));
			if (entry == null) return null;
			string id = entry + "|" + type.FullName;
			if (!loaded.TryGetValue(id, out Object asset) || !asset) {
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = Path.GetFileNameWithoutExtension(entry);
				loaded[id] = asset;
			}
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects) {
			if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) o.destroyed = true;
			destroyed = true;
		}
	}
}
