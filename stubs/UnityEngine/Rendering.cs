// Stand-in for UnityEngine's rendering types (Unity 4.6 API): renderers, materials, textures with real pixels and PNG output, meshes, sprites, text meshes; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		// The renderer's own copy, made on first access (a copy made for another renderer, e.g. before Instantiate, does not count).
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = OwnCopy(m_Materials[0]);
				return m_Materials[0];
			}
			set { sharedMaterial = value; }
		}

		Material OwnCopy(Material m)
		{
			if (m != null && ReferenceEquals(m.m_InstanceOf, this))
				return m;
			Material copy = m == null ? new Material() : new Material(m);
			if (m != null)
				copy.name = m.name + " (Instance)";
			copy.m_InstanceOf = this;
			return copy;
		}

		public Bounds bounds
		{
			// Unity gives the world-space box around the drawn mesh; this stub centres a box on
			// the transform with the lossy scale as its size, whatever mesh or sprite is drawn.
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
		public int renderQueue = 2000;

		Shader()
		{
		}

		Shader(string name)
		{
			this.name = name;
		}

		// No shaders are compiled here: any name is "found", one stand-in per name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!s_Found.TryGetValue(name, out s))
				s_Found[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		internal Renderer m_InstanceOf;
		public Shader shader;
		int m_RenderQueue = -1;
		// A copy made by Instantiate shares these dictionaries at first: it takes its own before any change.
		Material m_PropsOwner;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Material()
		{
			m_PropsOwner = this;
		}

		public Material(Shader shader) : this()
		{
			this.shader = shader;
		}

		public Material(Material source) : this()
		{
			name = source.name;
			shader = source.shader;
			m_RenderQueue = source.m_RenderQueue;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
		}

		void Own()
		{
			if (ReferenceEquals(m_PropsOwner, this))
				return;
			m_PropsOwner = this;
			m_Colors = new Dictionary<string, Color>(m_Colors);
			m_Floats = new Dictionary<string, float>(m_Floats);
			m_Textures = new Dictionary<string, Texture>(m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(m_Offsets);
		}

		public int renderQueue
		{
			get { return m_RenderQueue >= 0 ? m_RenderQueue : shader != null ? shader.renderQueue : 2000; }
			set { m_RenderQueue = value; }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color)
		{
			Own();
			m_Colors[propertyName] = color;
		}

		// A colour never set reads as white, like the usual shader default.
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetFloat(string propertyName, float value)
		{
			Own();
			m_Floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return m_Floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			Own();
			m_Textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			Own();
			m_Offsets[propertyName] = offset;
		}
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width
		{
			get { return m_Width; }
		}

		public virtual int height
		{
			get { return m_Height; }
		}
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels = new Color[0];
		TextureFormat m_Format = TextureFormat.ARGB32;

		Texture2D()
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
		{
		}

		/// <summary>
		/// The mipmap argument is ignored here, unlike Unity, which gives the texture a mip chain
		/// when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Format = format;
			Allocate(width, height);
		}

		bool HasAlpha
		{
			get { return m_Format != TextureFormat.RGB24; }
		}

		void Allocate(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new Color[m_Width * m_Height];
			Color blank = HasAlpha ? new Color(0f, 0f, 0f, 0f) : new Color(0f, 0f, 0f, 1f);
			for (int i = 0; i < m_Pixels.Length; i++)
				m_Pixels[i] = blank;
		}

		Color Stored(Color c)
		{
			if (!HasAlpha)
				c.a = 1f;
			return c;
		}

		int Wrap(int v, int size)
		{
			v %= size;
			return v < 0 ? v + size : v;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels.Length == 0)
				return Color.clear;
			return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
				return;
			m_Pixels[y * m_Width + x] = Stored(color);
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length < m_Pixels.Length)
				throw new ArgumentException("Array size must be at least width*height");
			for (int i = 0; i < m_Pixels.Length; i++)
				m_Pixels[i] = Stored(colors[i]);
		}

		// As in Unity, the contents after a resize are undefined: here they are blank.
		public bool Resize(int width, int height)
		{
			Allocate(width, height);
			return true;
		}

		/// <summary>
		/// An empty body in this stub: in Unity, Apply uploads pixel changes to the GPU, while here
		/// the pixels live only in this array, so reads see changes without it.
		/// </summary>
		public void Apply()
		{
		}

		// Nothing is drawn, so the screen (or RenderTexture.active) reads back as opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width, h = (int)source.height;
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++)
					SetPixel(destX + i, destY + j, Color.black);
		}

		// A real PNG: 8-bit RGBA (RGB for formats without alpha), rows top to bottom, zlib via ZLibStream.
		public byte[] EncodeToPNG()
		{
			bool alpha = HasAlpha;
			int channels = alpha ? 4 : 3;
			byte[] raw = new byte[m_Height * (1 + m_Width * channels)];
			int p = 0;
			for (int y = m_Height - 1; y >= 0; y--)
			{
				raw[p++] = 0;
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = m_Pixels[y * m_Width + x];
					raw[p++] = c.r;
					raw[p++] = c.g;
					raw[p++] = c.b;
					if (alpha)
						raw[p++] = c.a;
				}
			}
			MemoryStream idat = new MemoryStream();
			using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Optimal, true))
				z.Write(raw, 0, raw.Length);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			WriteBigEndian(ihdr, 0, (uint)m_Width);
			WriteBigEndian(ihdr, 4, (uint)m_Height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(alpha ? 6 : 2);
			WriteChunk(png, "IHDR", ihdr);
			WriteChunk(png, "IDAT", idat.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static uint[] s_CrcTable;

		static uint Crc(byte[] type, byte[] data)
		{
			if (s_CrcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				s_CrcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in type)
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			foreach (byte b in data)
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBigEndian(head, 0, (uint)data.Length);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			Array.Copy(typeBytes, 0, head, 4, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc(typeBytes, data));
			s.Write(crc, 0, 4);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;

		RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
		}
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// Unlike Unity, which duplicates a shared mesh on first access to mesh, this stub hands
		/// back the shared mesh itself, so changes to it reach every filter that shares it.
		/// </summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
					sharedMesh = new Mesh();
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The rect and pivot are ignored and the texture is not kept, unlike Unity, whose sprite
		/// shows that part of the texture about that pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			if (texture != null)
				s.name = texture.name;
			return s;
		}
	}

	public class Font : Object
	{
		Material m_Material;

		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material { name = "Font Material" };
				return m_Material;
			}
		}
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		MiddleLeft = 3,
		LowerLeft = 6
	}

	public class TextMesh : Component
	{
		string m_Text = "";
		// As in Unity, the text is never null: a null one reads back empty.
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Color color = Color.white;
		public Font font;
		public TextAnchor anchor = TextAnchor.UpperLeft;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	// Immediate-mode GUI draws nothing and is never clicked.
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color fogColor = Color.gray;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}
}
