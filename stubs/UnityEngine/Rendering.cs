// Stand-in for UnityEngine's rendering types (Texture2D, Sprite, Shader, Material, Mesh, MeshFilter, Renderer, Camera, Gizmos): state and maths only, no picture.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		[SerializeField] int w, h;
		[SerializeField] TextureFormat textureFormat;
		[SerializeField] Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		// A new texture is blank white, the placeholder look of the scenes' art.
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			w = Math.Max(1, width);
			h = Math.Max(1, height);
			this.textureFormat = textureFormat;
			pixels = new Color[w * h];
			Array.Fill(pixels, Color.white);
		}

		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }

		public TextureFormat format => textureFormat;

		static int Wrap(int i, int n) => ((i % n) + n) % n;

		/// <summary>
		/// Out-of-range coordinates always repeat here. Unity follows the texture's wrap mode,
		/// which may clamp instead.
		/// </summary>
		public Color GetPixel(int x, int y) => pixels[Wrap(y, h) * w + Wrap(x, w)];

		public void SetPixel(int x, int y, Color c)
		{
			if (x >= 0 && y >= 0 && x < w && y < h)
			{
				pixels[y * w + x] = c;
			}
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		}

		// Bilinear filtering between texel centres, repeating at the edges.
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * w - 0.5f, fy = v * h - 0.5f;
			int x0 = (int)MathF.Floor(fx), y0 = (int)MathF.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.LerpUnclamped(bottom, top, ty);
		}

		// The screen shows nothing here, so its pixels read as opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					SetPixel(destX + x, destY + y, Color.black);
				}
			}
		}

		/// <summary>
		/// Does nothing here, since pixels are only kept in memory. Unity uploads the changes to
		/// the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

		public byte[] EncodeToPNG()
		{
			bool alpha = textureFormat != TextureFormat.RGB24;
			int channels = alpha ? 4 : 3;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + w * channels];
				// PNG rows run top to bottom; texture row 0 is the bottom.
				for (int y = h - 1; y >= 0; y--)
				{
					for (int x = 0; x < w; x++)
					{
						Color c = pixels[y * w + x];
						int o = 1 + x * channels;
						row[o] = Byte(c.r);
						row[o + 1] = Byte(c.g);
						row[o + 2] = Byte(c.b);
						if (alpha)
						{
							row[o + 3] = Byte(c.a);
						}
					}
					z.Write(row, 0, row.Length);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)w);
			BigEndian(ihdr, 4, (uint)h);
			ihdr[8] = 8;
			ihdr[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255);

		static void BigEndian(byte[] b, int o, uint v)
		{
			b[o] = (byte)(v >> 24);
			b[o + 1] = (byte)(v >> 16);
			b[o + 2] = (byte)(v >> 8);
			b[o + 3] = (byte)v;
		}

		static uint[] crcTable;

		static void Chunk(Stream s, string type, byte[] data)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					crcTable[n] = c;
				}
			}
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				byte b = i < 8 ? head[i] : data[i - 8];
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, crc ^ 0xFFFFFFFFu);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			s.Write(tail, 0, 4);
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader, made on first use and reused after that. Unity returns null for
		/// a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s))
			{
				shaders[name] = s = new Shader { name = name };
			}
			return s;
		}
	}

	public class Material : Object
	{
		[SerializeField] Shader materialShader;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		[NonSerialized] internal Renderer owner;

		public Material() { }

		public Material(Shader shader)
		{
			materialShader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			materialShader = source.materialShader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Shader shader { get { return materialShader; } set { materialShader = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		// An unset colour reads white, an unset float 0, an unset scale (1, 1).
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetColor(string name, Color c) => colors[name] = c;
		public float GetFloat(string name) => floats.TryGetValue(name, out float f) ? f : 0;
		public void SetFloat(string name, float f) => floats[name] = f;
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetInt(string name, int i) => floats[name] = i;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
		public void SetTexture(string name, Texture t) => textures[name] = t;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string name, Vector2 v) => offsets[name] = v;
		public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one;
		public void SetTextureScale(string name, Vector2 v) => scales[name] = v;

		/// <summary>
		/// True only for properties that have been set on this material. Unity answers from the
		/// shader's declared properties.
		/// </summary>
		public bool HasProperty(string name)
		{
			return colors.ContainsKey(name) || floats.ContainsKey(name) || textures.ContainsKey(name) || offsets.ContainsKey(name) || scales.ContainsKey(name);
		}
	}

	// Arrays here are never changed in place, so copies may share them.
	public sealed class Mesh : Object
	{
		[SerializeField] Vector3[] meshVertices = new Vector3[0];
		[SerializeField] Vector3[] meshNormals = new Vector3[0];
		[SerializeField] Vector2[] meshUv = new Vector2[0];
		[SerializeField] int[] meshTriangles = new int[0];
		[SerializeField] Bounds meshBounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set
			{
				meshVertices = (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public Vector3[] normals { get { return (Vector3[])meshNormals.Clone(); } set { meshNormals = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])meshUv.Clone(); } set { meshUv = (Vector2[])value.Clone(); } }

		public int[] triangles
		{
			get { return (int[])meshTriangles.Clone(); }
			set
			{
				meshTriangles = (int[])value.Clone();
				RecalculateBounds();
			}
		}

		public int vertexCount => meshVertices.Length;

		public Bounds bounds { get { return meshBounds; } set { meshBounds = value; } }

		public void RecalculateBounds()
		{
			Bounds b = new Bounds(meshVertices.Length > 0 ? meshVertices[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 v in meshVertices)
			{
				b.Encapsulate(v);
			}
			meshBounds = b;
		}

		// Each vertex takes the sum of the normals of its triangles (clockwise front faces).
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[meshVertices.Length];
			for (int i = 0; i + 2 < meshTriangles.Length; i += 3)
			{
				int a = meshTriangles[i], b = meshTriangles[i + 1], c = meshTriangles[i + 2];
				Vector3 f = Vector3.Cross(meshVertices[b] - meshVertices[a], meshVertices[c] - meshVertices[a]);
				n[a] += f;
				n[b] += f;
				n[c] += f;
			}
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = n[i].normalized;
			}
			meshNormals = n;
		}

		public void Clear()
		{
			meshVertices = new Vector3[0];
			meshNormals = new Vector3[0];
			meshUv = new Vector2[0];
			meshTriangles = new int[0];
			meshBounds = new Bounds();
		}

		internal Mesh Copy()
		{
			return new Mesh { name = name + " Instance", meshVertices = meshVertices, meshNormals = meshNormals, meshUv = meshUv, meshTriangles = meshTriangles, meshBounds = meshBounds };
		}
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh filterMesh;
		[NonSerialized] Mesh ownMesh;

		public Mesh sharedMesh { get { return filterMesh; } set { filterMesh = value; } }

		// The first read makes the filter's own copy of the shared mesh, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (filterMesh != null && !ReferenceEquals(filterMesh, ownMesh))
				{
					filterMesh = ownMesh = filterMesh.Copy();
				}
				return filterMesh;
			}
			set { filterMesh = ownMesh = value; }
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool rendererEnabled = true;
		[SerializeField] Material[] rendererMaterials = new Material[0];

		public bool enabled { get { return rendererEnabled; } set { rendererEnabled = value; } }

		public Material sharedMaterial
		{
			get { return rendererMaterials.Length > 0 ? rendererMaterials[0] : null; }
			set
			{
				Material[] m = rendererMaterials.Length > 0 ? (Material[])rendererMaterials.Clone() : new Material[1];
				m[0] = value;
				rendererMaterials = m;
			}
		}

		public Material[] sharedMaterials { get { return (Material[])rendererMaterials.Clone(); } set { rendererMaterials = value != null ? (Material[])value.Clone() : new Material[0]; } }

		// On first read the renderer gets its own copy of its shared material.
		public Material material
		{
			get
			{
				Material m = sharedMaterial;
				if (m != null && m.owner != this)
				{
					sharedMaterial = m = Own(m);
				}
				return m;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				Material[] m = (Material[])rendererMaterials.Clone();
				bool changed = false;
				for (int i = 0; i < m.Length; i++)
				{
					if (m[i] != null && m[i].owner != this)
					{
						m[i] = Own(m[i]);
						changed = true;
					}
				}
				if (changed)
				{
					rendererMaterials = (Material[])m.Clone();
				}
				return m;
			}
			set { sharedMaterials = value; }
		}

		Material Own(Material source)
		{
			return new Material(source) { name = source.name + " (Instance)", owner = this };
		}

		protected virtual Mesh BoundsMesh
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return f != null ? f.sharedMesh : null;
			}
		}

		// The mesh's bounds carried through the object's matrix (the box around the eight corners).
		public Bounds bounds
		{
			get
			{
				Mesh mesh = BoundsMesh;
				if (mesh == null)
				{
					return new Bounds(transform.position, Vector3.zero);
				}
				Matrix4x4 m = transform.localToWorldMatrix;
				Bounds local = mesh.bounds;
				Vector3 lo = local.min, hi = local.max;
				Bounds world = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					world.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
				}
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		[SerializeField] Mesh skinnedMesh;

		public Mesh sharedMesh { get { return skinnedMesh; } set { skinnedMesh = value; } }

		protected override Mesh BoundsMesh => skinnedMesh ?? base.BoundsMesh;
	}

	public class Camera : Behaviour
	{
		[SerializeField] float fov = 60, near = 0.3f, far = 1000, orthoSize = 5, cameraAspect;
		[SerializeField] bool ortho, aspectSet, worldToCameraSet, projectionSet;
		[SerializeField] Color background = new Color(0.19f, 0.3f, 0.47f, 0);
		[SerializeField] Matrix4x4 worldToCamera, projection;

		// The first enabled camera among the live objects.
		public static Camera main
		{
			get
			{
				// Takes the first enabled camera, whatever its tag. Unity returns only an enabled
				// camera tagged MainCamera.
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		public float fieldOfView { get { return fov; } set { fov = value; } }
		public float nearClipPlane { get { return near; } set { near = value; } }
		public float farClipPlane { get { return far; } set { far = value; } }
		public bool orthographic { get { return ortho; } set { ortho = value; } }
		public float orthographicSize { get { return orthoSize; } set { orthoSize = value; } }
		public Color backgroundColor { get { return background; } set { background = value; } }

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public float aspect
		{
			get { return aspectSet ? cameraAspect : (float)Screen.width / Screen.height; }
			set
			{
				cameraAspect = value;
				aspectSet = true;
			}
		}

		public void ResetAspect()
		{
			aspectSet = false;
		}

		// By default the inverse of the camera's pose with z flipped (the camera looks down -z in camera space).
		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				if (worldToCameraSet)
				{
					return worldToCamera;
				}
				return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
			set
			{
				worldToCamera = value;
				worldToCameraSet = true;
			}
		}

		public void ResetWorldToCameraMatrix()
		{
			worldToCameraSet = false;
		}

		public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (projectionSet)
				{
					return projection;
				}
				if (ortho)
				{
					float w = orthoSize * aspect;
					return Matrix4x4.Ortho(-w, w, -orthoSize, orthoSize, near, far);
				}
				return Matrix4x4.Perspective(fov, aspect, near, far);
			}
			set
			{
				projection = value;
				projectionSet = true;
			}
		}

		public void ResetProjectionMatrix()
		{
			projectionSet = false;
		}

		// Half the view's height at distance d.
		float HalfHeight(float d) => ortho ? orthoSize : d * MathF.Tan(fov * Mathf.Deg2Rad / 2);

		// Screen x, y in pixels (0,0 bottom left); z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = 2 * p.x / pixelWidth - 1, ny = 2 * p.y / pixelHeight - 1, hh = HalfHeight(p.z);
			return cameraToWorldMatrix.MultiplyPoint(new Vector3(nx * hh * aspect, ny * hh, -p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = worldToCameraMatrix.MultiplyPoint(p);
			float d = -c.z, hh = HalfHeight(d);
			return new Vector3((c.x / (hh * aspect) + 1) / 2 * pixelWidth, (c.y / hh + 1) / 2 * pixelHeight, d);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z));

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		}
	}

	// Editor drawing aids: nothing is drawn or recorded.
	public static class Gizmos
	{
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
