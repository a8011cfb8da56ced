// Stand-in of the engine (UnityEngine): assets and their loading. Nothing is drawn: textures hold pixels
// in memory, everything else holds its values. Resources and asset bundles answer blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32, Depth, Default = 7 }
	public enum RenderTextureReadWrite { Default, Linear, sRGB }

	public class Texture : Object
	{
		internal int m_width;
		internal int m_height;

		internal Texture() { }

		public int width { get { return m_width; } set { m_width = value; } }
		public int height { get { return m_height; } set { m_height = value; } }
		public int anisoLevel { get; set; } = 1;
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		internal Color32[] m_pixels;

		internal Texture2D() : this(2, 2) { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { Resize(width, height); }

		internal void Resize(int width, int height)
		{
			m_width = Math.Max(0, width);
			m_height = Math.Max(0, height);
			m_pixels = new Color32[m_width * m_height];
		}

		public static Texture2D blackTexture
		{
			get
			{
				Texture2D t = new Texture2D(4, 4);
				t.SetPixels32(new Color32[16]);
				return t;
			}
		}

		public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }

		public Color[] GetPixels()
		{
			Color[] colors = new Color[m_pixels.Length];
			for (int i = 0; i < colors.Length; i++) { colors[i] = m_pixels[i]; }
			return colors;
		}

		public void SetPixels32(Color32[] colors) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < colors.Length && i < m_pixels.Length; i++) { m_pixels[i] = colors[i]; }
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_width && y < m_height) { m_pixels[y * m_width + x] = color; }
		}

		// Nothing is rendered, so what is read is blank (transparent black).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++) { SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 0f)); }
			}
		}

		public void Apply() { }

		public byte[] EncodeToPNG() { return Png.Encode(m_width, m_height, m_pixels); }
	}

	public sealed class RenderTexture : Texture
	{
		static readonly List<RenderTexture> s_pool = new List<RenderTexture>();

		public static RenderTexture active { get; set; }

		public static RenderTexture GetTemporary(int width, int height)
		{
			return GetTemporary(width, height, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 1);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
		{
			lock (s_pool)
			{
				RenderTexture found = s_pool.Find(t => t.m_width == width && t.m_height == height);
				if (found != null) { s_pool.Remove(found); return found; }
			}
			return new RenderTexture { m_width = width, m_height = height };
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null)
			{
				lock (s_pool) { s_pool.Add(temp); }
			}
		}
	}

	public sealed class Sprite : Object
	{
		internal Texture2D m_texture;
		internal Rect m_rect;
		internal float m_pixelsPerUnit = 100f;

		public Texture2D texture { get { return m_texture; } }
		public Rect rect { get { return m_rect; } }
		public Rect textureRect { get { return m_rect; } }
		public float pixelsPerUnit { get { return m_pixelsPerUnit; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { m_texture = texture, m_rect = rect, m_pixelsPerUnit = pixelsPerUnit, m_name = texture != null ? texture.name : "" };
		}
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { m_name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		internal Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, Color> p in source.m_colors) { m_colors[p.Key] = p.Value; }
			foreach (KeyValuePair<string, Texture> p in source.m_textures) { m_textures[p.Key] = p.Value; }
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return m_textures.TryGetValue("_MainTex", out Texture t) ? t : null; } set { SetTexture("_MainTex", value); } }

		public Color GetColor(string name) { return m_colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetColor(string name, Color color) { m_colors[name] = color; }
		public void SetTexture(string name, Texture texture) { m_textures[name] = texture; }
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
	}

	public sealed class Mesh : Object
	{
		public int subMeshCount { get; set; } = 1;

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
		}
	}

	public sealed class Font : Object
	{
		// No fonts are installed here.
		public static string[] GetOSInstalledFontNames() { return new string[0]; }

		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { m_name = fontname }; }
	}

	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];

		public byte[] bytes { get { return m_bytes; } }
	}

	public sealed class AudioClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public sealed class Avatar : Object
	{
	}

	public class Motion : Object
	{
	}

	public sealed class AnimationClip : Motion
	{
		public float length { get; set; } = 1f;
	}

	// Each path answers a blank placeholder, the same one each time: a prefab GameObject (never awake;
	// Instantiate copies it; a component asked of it is added), or a blank asset of the asked type.
	// A prefab that the host registered (EngineHost.RegisterPrefab) is built by the host's builder.
	// A text asset reads its bytes from a file under EngineHost.ResourcesPath when one is there; a path
	// asked without a type is that text asset when its file is there.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Action<GameObject>> s_prefabs = new Dictionary<string, Action<GameObject>>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(Object) && TextFile(path) != null) { systemTypeInstance = typeof(TextAsset); }
			bool prefab = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
			string key = (prefab ? "prefab" : systemTypeInstance.FullName) + "|" + path;
			Object asset;
			lock (s_loaded)
			{
				if (!s_loaded.TryGetValue(key, out asset) || Object.IsNull(asset))
				{
					asset = prefab ? Prefab(name, path) : Blank(path, name, systemTypeInstance);
					s_loaded[key] = asset;
				}
			}
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) { return go.GetComponent(systemTypeInstance); }
			return asset;
		}

		internal static GameObject Prefab(string name, string path)
		{
			GameObject go = new GameObject(name, true);
			go.m_isPrefab = true;
			go.m_placeholder = true;
			Action<GameObject> build = null;
			lock (s_prefabs) { if (path != null) { s_prefabs.TryGetValue(path, out build); } }
			build?.Invoke(go);
			return go;
		}

		static Object Blank(string path, string name, Type type)
		{
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) { return null; }
			Object asset = Placeholders.Asset(type, name);
			string file = TextFile(path);
			if (asset is TextAsset text && file != null) { text.m_bytes = System.IO.File.ReadAllBytes(file); }
			return asset;
		}

		// The file under EngineHost.ResourcesPath of a path without extension, or null.
		static string TextFile(string path)
		{
			if (EngineHost.ResourcesPath == null) { return null; }
			string dir = System.IO.Path.Combine(EngineHost.ResourcesPath, System.IO.Path.GetDirectoryName(path) ?? "");
			if (!System.IO.Directory.Exists(dir)) { return null; }
			string[] files = System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*");
			return files.Length > 0 ? files[0] : null;
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_isDone = true, m_progress = 1f }; }

		internal static void Clear()
		{
			lock (s_loaded) { s_loaded.Clear(); }
			lock (s_prefabs) { s_prefabs.Clear(); }
		}
	}

	// A bundle file opens as a bundle whose assets are blank placeholders named after the asked names.
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		public static AssetBundle LoadFromFile(string path)
		{
			return System.IO.File.Exists(path) ? new AssetBundle { m_name = System.IO.Path.GetFileName(path) } : null;
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

		public Object LoadAsset(string name, Type type)
		{
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = (prefab ? "prefab" : type.FullName) + "|" + name;
			Object asset;
			lock (m_assets)
			{
				if (!m_assets.TryGetValue(key, out asset))
				{
					string leaf = System.IO.Path.GetFileNameWithoutExtension(name);
					asset = prefab ? Model(Resources.Prefab(leaf, null)) : (type.IsAbstract ? null : Placeholders.Asset(type, leaf));
					m_assets[key] = asset;
				}
			}
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) { return go.GetComponent(type); }
			return asset;
		}

		// A bundle's prefab is art: a blank model as a model file is imported, its root animated (an
		// Animator) and its skinned mesh (a blank mesh with one material) on a child.
		static GameObject Model(GameObject go)
		{
			go.AddComponent<Animator>();
			Placeholders.NewObject("mesh", go.m_transform, go.m_placeholderDepth + 1).AddComponent<SkinnedMeshRenderer>();
			return go;
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(LoadAsset(name)); }

		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}

	// A plain PNG writer (8-bit RGBA, no filtering), for EncodeToPNG, and a reader of a PNG's size.
	internal static class Png
	{
		internal static byte[] Encode(int width, int height, Color32[] pixels)
		{
			System.IO.MemoryStream raw = new System.IO.MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					raw.WriteByte(c.a);
				}
			}
			System.IO.MemoryStream packed = new System.IO.MemoryStream();
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Fastest, true))
			{
				raw.WriteTo(z);
			}
			System.IO.MemoryStream png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteInt(head, 0, data.Length);
			for (int i = 0; i < 4; i++) { head[4 + i] = (byte)type[i]; }
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) { crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1; }
			}
			byte[] tail = new byte[4];
			WriteInt(tail, 0, (int)~crc);
			s.Write(tail, 0, 4);
		}

		static void WriteInt(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		// The size in a PNG's header; false when the data is not a PNG.
		internal static bool ReadSize(byte[] data, out int width, out int height)
		{
			bool png = data != null && data.Length >= 24 && data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71;
			width = png ? (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19] : 0;
			height = png ? (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23] : 0;
			return png;
		}
	}
}
