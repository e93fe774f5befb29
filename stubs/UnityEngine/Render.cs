// owner: engrender
// Stand-in for the Unity engine's rendering: cameras, renderers, materials, shaders, textures,
// meshes, GL, Graphics and the render and quality settings. Nothing is drawn; the state that the
// game sets and reads back is kept, and meshes and pixels hold their data.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }
	public enum DepthTextureMode { None = 0 }
	public enum RenderingPath { UsePlayerSettings = -1 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT5 = 12, PVRTC_RGBA2 = 31, PVRTC_RGBA4 = 33, ATC_RGBA8 = 36 }
	public enum RenderTextureFormat { ARGB32 = 0 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
		public bool orthographic;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		// Viewport rectangle, 0 to 1 of the screen.
		public Rect rect = new Rect(0, 0, 1, 1);
		float[] mLayerCullDistances = new float[32];
		float mAspect = -1f;
		public float[] layerCullDistances { get { return (float[])mLayerCullDistances.Clone(); } set { if (value != null && value.Length == 32) mLayerCullDistances = (float[])value.Clone(); } }

		// The first enabled camera on an object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float aspect
		{
			get { if (mAspect > 0f) return mAspect; Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
			set { mAspect = value; }
		}
		public void ResetAspect() { mAspect = -1f; }
		public void CopyFrom(Camera other)
		{
			if (!other) return;
			fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane;
			depth = other.depth; orthographic = other.orthographic; orthographicSize = other.orthographicSize;
			backgroundColor = other.backgroundColor; clearFlags = other.clearFlags; depthTextureMode = other.depthTextureMode;
			renderingPath = other.renderingPath; cullingMask = other.cullingMask; targetTexture = other.targetTexture;
			rect = other.rect; mAspect = other.mAspect; mLayerCullDistances = (float[])other.mLayerCullDistances.Clone();
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}
		// Pixel x and y of a world point, and z its distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 l = inv * d;
			float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z;
			float halfW = halfH * aspect;
			Rect r = pixelRect;
			float nx = halfW != 0f ? l.x / halfW : 0f, ny = halfH != 0f ? l.y / halfH : 0f;
			return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, l.z);
		}
		public void Render() { }
		/// <summary>
		/// Nothing is rendered into the cubemap and faceMask is ignored: any non-null cubemap gives
		/// true here, while Unity returns whether the render actually happened.
		/// </summary>
		public bool RenderToCubemap(Cubemap cubemap, int faceMask) => cubemap != null;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
		// Shaders are not compiled: each name stands for one blank shader.
		public static Shader Find(string name)
		{
			// Unity's Shader.Find returns null for a name that matches no shader. This stub
			// returns a shader for any non-null name, creating one on first request and caching
			// it, so later calls with the same name return the same object.
			if (name == null) return null;
			if (!sShaders.TryGetValue(name, out Shader s) || !s) { s = new Shader(); s.name = name; sShaders[name] = s; }
			return s;
		}
	}

	// Keeps the properties that are set on it; a property exists once it has been set.
	public class Material : Object
	{
		Shader mShader;
		Dictionary<string, object> mProps = new Dictionary<string, object>();
		Material mPropsOf;
		// A copy made by Instantiate gets its own properties on first use.
		Dictionary<string, object> Props { get { if (mPropsOf != (object)this) { mProps = new Dictionary<string, object>(mProps); mPropsOf = this; } return mProps; } }
		public Material() { }
		public Material(Shader shader) { mShader = shader; name = shader ? shader.name : ""; }
		public Material(string shaderContents) { mShader = new Shader(); mShader.name = shaderContents; }
		internal Material(Material source) { mShader = source.mShader; name = source.name; mProps = new Dictionary<string, object>(source.mProps); }
		public Shader shader { get { return mShader; } set { mShader = value; } }
		public bool HasProperty(string propertyName) => Props.ContainsKey(propertyName);
		T Get<T>(string n, T def) => Props.TryGetValue(n, out object v) && v is T t ? t : def;
		public void SetColor(string n, Color c) { Props[n] = c; }
		public Color GetColor(string n) => Get(n, new Color(0, 0, 0, 0));
		public void SetFloat(string n, float f) { Props[n] = f; }
		public float GetFloat(string n) => Get(n, 0f);
		public void SetTexture(string n, Texture t) { Props[n] = t; }
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTextureOffset(string n, Vector2 o) { Props[n + "_ST.offset"] = o; }
		public void SetTextureScale(string n, Vector2 s) { Props[n + "_ST.scale"] = s; }
		public Vector2 GetTextureOffset(string n) => Get(n + "_ST.offset", Vector2.zero);
		public Vector2 GetTextureScale(string n) => Get(n + "_ST.scale", Vector2.one);
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		/// <summary>
		/// Unity's SetPass activates the given pass for drawing and can return false. This stub
		/// ignores the pass index and always returns true.
		/// </summary>
		public bool SetPass(int pass) => true;
	}

	public class Texture : Object
	{
		protected int mWidth, mHeight;
		public int width => mWidth;
		public int height => mHeight;
		public TextureWrapMode wrapMode;
	}

	// Holds its pixels (row 0 at the bottom), cleared to white.
	public class Texture2D : Texture
	{
		Color[] mPixels;
		public TextureFormat format { get; private set; }
		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The mipmap argument is ignored and only the top level's pixels are kept, whereas Unity
		/// allocates a mip chain when it is true. Sizes below 1 are raised to 1, so new
		/// Texture2D(0, 5) is 1 by 5.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			mWidth = Math.Max(width, 1); mHeight = Math.Max(height, 1); this.format = format;
			mPixels = new Color[mWidth * mHeight];
			for (int i = 0; i < mPixels.Length; i++) mPixels[i] = Color.white;
		}
		/// <summary>
		/// Out-of-range coordinates are always clamped to the edge here, so GetPixel(-3, 2) on a 4
		/// by 4 texture reads (0, 2). Unity clamps or repeats depending on wrapMode, but this stub
		/// does not read wrapMode.
		/// </summary>
		int Index(int x, int y) => Mathf.Clamp(y, 0, mHeight - 1) * mWidth + Mathf.Clamp(x, 0, mWidth - 1);
		public Color GetPixel(int x, int y) => mPixels[Index(x, y)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < mWidth && y < mHeight) mPixels[y * mWidth + x] = c; }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		// Nothing is allocated: the texture counts as created until it is released.
		bool mCreated = true;
		public RenderTextureFormat format;
		public bool isPowerOfTwo, isCubemap;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { mWidth = width; mHeight = height; this.format = format; }
		/// <summary>
		/// Unity's IsCreated is false until the texture is created or first used. Here it is true
		/// from construction and becomes false only after Release.
		/// </summary>
		public bool IsCreated() => mCreated;
		public void Release() { mCreated = false; }
	}

	public class Cubemap : Texture
	{
		public TextureFormat format { get; private set; }
		public Cubemap(int size, TextureFormat format, bool mipmap) { mWidth = mHeight = size; this.format = format; }
	}

	public class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0], mNormals = new Vector3[0];
		Vector2[] mUv = new Vector2[0];
		Color[] mColors = new Color[0];
		BoneWeight[] mBoneWeights = new BoneWeight[0];
		List<int[]> mSubMeshes = new List<int[]> { new int[0] };
		public Bounds bounds;
		public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
		public Vector3[] normals { get { return (Vector3[])mNormals.Clone(); } set { mNormals = (Vector3[])(value ?? new Vector3[0]).Clone(); } }
		public Vector2[] uv { get { return (Vector2[])mUv.Clone(); } set { mUv = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
		public Color[] colors { get { return (Color[])mColors.Clone(); } set { mColors = (Color[])(value ?? new Color[0]).Clone(); } }
		public BoneWeight[] boneWeights { get { return (BoneWeight[])mBoneWeights.Clone(); } set { mBoneWeights = (BoneWeight[])(value ?? new BoneWeight[0]).Clone(); } }
		public int vertexCount => mVertices.Length;
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public int subMeshCount
		{
			get { return mSubMeshes.Count; }
			set { while (mSubMeshes.Count < value) mSubMeshes.Add(new int[0]); if (value > 0) mSubMeshes.RemoveRange(value, mSubMeshes.Count - value); }
		}
		public int[] triangles
		{
			get { List<int> all = new List<int>(); foreach (int[] s in mSubMeshes) all.AddRange(s); return all.ToArray(); }
			set { mSubMeshes = new List<int[]> { (int[])(value ?? new int[0]).Clone() }; }
		}
		public int[] GetTriangles(int submesh) => (int[])mSubMeshes[submesh].Clone();
		public void SetTriangles(int[] triangles, int submesh) { mSubMeshes[submesh] = (int[])(triangles ?? new int[0]).Clone(); }
		public void Clear()
		{
			mVertices = new Vector3[0]; mNormals = new Vector3[0]; mUv = new Vector2[0]; mColors = new Color[0]; mBoneWeights = new BoneWeight[0];
			mSubMeshes = new List<int[]> { new int[0] }; bounds = new Bounds();
		}
		public void RecalculateBounds()
		{
			if (mVertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(mVertices[0], Vector3.zero);
			foreach (Vector3 v in mVertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[mVertices.Length];
			foreach (int[] s in mSubMeshes)
				for (int i = 0; i + 2 < s.Length; i += 3)
				{
					Vector3 f = Vector3.Cross(mVertices[s[i + 1]] - mVertices[s[i]], mVertices[s[i + 2]] - mVertices[s[i]]);
					n[s[i]] += f; n[s[i + 1]] += f; n[s[i + 2]] += f;
				}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			mNormals = n;
		}
		// Reorders for the GPU's caches only; the data stays the same.
		public void Optimize() { }
		// Appends each instance's submesh: as one submesh when merging, else one submesh each.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<Color> col = new List<Color>();
			List<BoneWeight> bw = new List<BoneWeight>();
			List<int[]> subs = new List<int[]>();
			foreach (CombineInstance ci in combine)
			{
				if (!ci.mesh) continue;
				int start = v.Count;
				foreach (Vector3 p in ci.mesh.mVertices) v.Add(useMatrices ? ci.transform.MultiplyPoint(p) : p);
				foreach (Vector3 p in ci.mesh.mNormals) n.Add(useMatrices ? ci.transform.MultiplyVector(p) : p);
				uv.AddRange(ci.mesh.mUv);
				col.AddRange(ci.mesh.mColors);
				bw.AddRange(ci.mesh.mBoneWeights);
				int[] src = ci.mesh.mSubMeshes[ci.subMeshIndex], tri = new int[src.Length];
				for (int i = 0; i < src.Length; i++) tri[i] = src[i] + start;
				subs.Add(tri);
			}
			if (mergeSubMeshes) { List<int> all = new List<int>(); foreach (int[] s in subs) all.AddRange(s); subs = new List<int[]> { all.ToArray() }; }
			if (subs.Count == 0) subs.Add(new int[0]);
			mVertices = v.ToArray(); mNormals = n.ToArray(); mUv = uv.ToArray(); mColors = col.ToArray(); mBoneWeights = bw.ToArray(); mSubMeshes = subs;
			RecalculateBounds();
		}
	}

	public class MeshFilter : Component
	{
		Mesh mMesh, mShared;
		public Mesh sharedMesh { get { return mShared; } set { mShared = value; mMesh = null; } }
		// The filter's own copy of the shared mesh, made on first use.
		public Mesh mesh
		{
			get
			{
				if (!mMesh && mShared) { mMesh = new Mesh(); mMesh.name = mShared.name + " Instance"; mMesh.CombineMeshes(Copy(mShared), false, false); mShared = mMesh; }
				return mMesh;
			}
			set { mMesh = value; mShared = value; }
		}
		static CombineInstance[] Copy(Mesh m)
		{
			CombineInstance[] c = new CombineInstance[m.subMeshCount];
			for (int i = 0; i < c.Length; i++) c[i] = new CombineInstance { mesh = m, subMeshIndex = i };
			return c;
		}
	}

	public class Renderer : Component
	{
		Material[] mShared = new Material[0];
		bool mOwn;
		public bool enabled = true;
		public Material[] sharedMaterials { get { return (Material[])mShared.Clone(); } set { mShared = (Material[])(value ?? new Material[0]).Clone(); mOwn = false; } }
		public Material sharedMaterial
		{
			get { return mShared.Length > 0 ? mShared[0] : null; }
			set { if (mShared.Length == 0) mShared = new Material[1]; mShared[0] = value; mOwn = false; }
		}
		// The renderer's own copies of its materials, made on first use (a blank one if it had none).
		public Material[] materials
		{
			get
			{
				if (!mOwn)
				{
					if (mShared.Length == 0) mShared = new Material[] { new Material((Shader)null) { name = "Default-Material" } };
					for (int i = 0; i < mShared.Length; i++)
						if (mShared[i]) { Material m = new Material(mShared[i]); m.name = mShared[i].name + " (Instance)"; mShared[i] = m; }
					mOwn = true;
				}
				return (Material[])mShared.Clone();
			}
			set { mShared = (Material[])(value ?? new Material[0]).Clone(); mOwn = true; }
		}
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { if (mShared.Length == 0) mShared = new Material[1]; mShared[0] = value; mOwn = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
	}

	// Legacy particles: nothing is simulated or emitted; the settings are kept.
	public class ParticleEmitter : Component
	{
		public bool enabled = true, emit = true;
		public float minEmission, maxEmission;
		public Vector3 localVelocity;
		public void Emit(int count) { }
		public void Simulate(float deltaTime) { }
	}

	public static class GL
	{
		public const int TRIANGLES = 4, TRIANGLE_STRIP = 5, QUADS = 7, LINES = 1;
		static readonly Stack<Matrix4x4> sStack = new Stack<Matrix4x4>();
		public static Matrix4x4 modelview = Matrix4x4.identity;
		/// <summary>
		/// Unity's PushMatrix and PopMatrix save and restore both the modelview and the projection
		/// matrices. This stub stacks only modelview, and PopMatrix on an empty stack leaves
		/// modelview unchanged.
		/// </summary>
		public static void PushMatrix() { sStack.Push(modelview); }
		public static void PopMatrix() { if (sStack.Count > 0) modelview = sStack.Pop(); }
		public static void LoadIdentity() { modelview = Matrix4x4.identity; }
		/// <summary>
		/// Unity's LoadOrtho sets up an orthographic projection that maps 0 to 1 onto the viewport.
		/// This stub only resets modelview to identity and keeps no projection state.
		/// </summary>
		public static void LoadOrtho() { modelview = Matrix4x4.identity; }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void TexCoord(Vector3 v) { }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat) { }
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Material skybox;
	}

	public static class QualitySettings
	{
		public static int currentLevel = 3;
	}
}
