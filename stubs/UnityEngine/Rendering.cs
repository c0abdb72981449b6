// Stand-in for the Unity engine: meshes, renderers, materials, textures, shaders, cameras and render settings (they hold values, render nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
    public enum SkinWeights { OneBone = 1, TwoBones = 2, FourBones = 4, Unlimited = 255 }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }
    // As in the engine, reading mesh on an empty filter gives it a new mesh.
    public sealed class MeshFilter : Component { Mesh _mesh; public Mesh mesh { get => _mesh ??= new Mesh(); set => _mesh = value; } }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// In this stub, reading material returns the shared material itself. In Unity, the getter
        /// gives the renderer its own copy on first use, so changes made through it don't reach
        /// other renderers.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public Material sharedMaterial { get => materials.Length > 0 ? materials[0] : null; set => materials = value == null ? new Material[0] : new[] { value }; }
        public Material[] materials { get; set; } = new Material[0];
    }
    public sealed class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        internal static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
        // Every shader name is known: Find hands back one shared shader per name.
        public static Shader Find(string name) { if (name == null) return null; if (!found.TryGetValue(name, out var s) || s.destroyed) found[name] = s = new Shader { name = name }; return s; }
        public int renderQueue { get; set; } = 2000;
        public static void SetGlobalFloat(string name, float value) => globals[name] = value;
        public static void SetGlobalMatrix(string name, Matrix4x4 value) => globals[name] = value;
        public static void SetGlobalTexture(string name, Texture value) => globals[name] = value;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        Shader _shader; int _queue = -1;
        public Material(Shader shader) { _shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { _shader = source._shader; _queue = source._queue; name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        internal Material() { }
        public Shader shader { get => _shader; set => _shader = value; }
        public int renderQueue { get => _queue >= 0 ? _queue : _shader?.renderQueue ?? 2000; set => _queue = value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetFloat(string name, float v) => props[name] = v;
        /// <summary>
        /// A float set by id is stored under a key apart from the names, so GetFloat by name never
        /// reads it back. In Unity, an id from Shader.PropertyToID and its string name refer to the
        /// same property.
        /// </summary>
        public void SetFloat(int id, float v) => props["#" + id] = v;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInt(string name, int v) => props[name] = (float)v;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color v) => props[name] = v;
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetTexture(string name, Texture t) => props[name] = t;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; pixels = new Color32[Math.Max(0, width * height)]; }
        // Reads the size from a PNG or JPEG header; the pixels stay blank (nothing is drawn).
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            int w = 0, h = 0;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') { w = BE(data, 16); h = BE(data, 20); }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    int m = data[i + 1], len = (data[i + 2] << 8) | data[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = (data[i + 5] << 8) | data[i + 6]; w = (data[i + 7] << 8) | data[i + 8]; break; }
                    i += 2 + len;
                }
            }
            else return false;
            if (w <= 0 || h <= 0) return false;
            // Both image kinds end as RGBA32 here, whereas Unity loads a PNG as ARGB32 and a JPEG
            // as RGB24.
            width = w; height = h; format = TextureFormat.RGBA32; pixels = new Color32[w * h]; return true;
        }
        static int BE(byte[] d, int o) => (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3];
        /// <summary>
        /// Does nothing and the pixels stay as they were, while Unity copies them from the active
        /// render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Nothing is compressed and format is left unchanged, unlike Unity, which turns the
        /// texture into a compressed format.
        /// </summary>
        public void Compress(bool highQuality) { }
        public byte[] GetRawTextureData() { var b = new byte[pixels.Length * 4]; for (int i = 0; i < pixels.Length; i++) { b[i * 4] = pixels[i].r; b[i * 4 + 1] = pixels[i].g; b[i * 4 + 2] = pixels[i].b; b[i * 4 + 3] = pixels[i].a; } return b; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge here, while Unity clamps or
        /// repeats them according to the texture's wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels.Length == 0 ? default : (Color)pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color32[w * h]; return true; }
        // Writes a valid PNG of the texture's size (blank RGBA pixels, stored uncompressed).
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--) { raw.WriteByte(0); for (int x = 0; x < width; x++) { var p = pixels[y * width + x]; raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b); raw.WriteByte(p.a); } }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var o = new System.IO.MemoryStream(); o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13]; PutBE(ihdr, 0, width); PutBE(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        static void PutBE(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }
        static void Chunk(System.IO.Stream o, string type, byte[] data)
        {
            var b = new byte[12 + data.Length]; PutBE(b, 0, data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, b, 8, data.Length);
            uint c = 0xFFFFFFFF; for (int i = 4; i < 8 + data.Length; i++) { c ^= b[i]; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            PutBE(b, 8 + data.Length, (int)~c); o.Write(b, 0, b.Length);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool useMipMap { get; set; }
        public static RenderTexture active { get; set; }
        /// <summary>
        /// Each call makes a fresh texture and ReleaseTemporary does nothing, whereas Unity hands
        /// these textures out from a pool and takes them back into it.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default) => new RenderTexture(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) => tex.LoadImage(data);
        public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable) => tex.LoadImage(data);
        public static byte[] EncodeToPNG(Texture2D tex) => tex.EncodeToPNG();
    }
    public static class GL
    {
        // The OpenGL convention: the projection is already what the GPU takes.
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) => proj;
    }
    public static class Graphics
    {
        /// <summary>
        /// The three Blit overloads copy and draw nothing. In Unity they render the source into the
        /// destination or the active target, through the material when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
        public static void Blit(Texture source, Material mat, int pass = -1) { }
    }

    public sealed class LightmapData { public Texture2D lightmapColor { get; set; } public Texture2D lightmapDir { get; set; } }
    public static class LightmapSettings { public static LightmapData[] lightmaps { get; set; } = new LightmapData[0]; }
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) { }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
        public static SkinWeights skinWeights { get; set; } = SkinWeights.FourBones;
        public static int masterTextureLimit { get; set; }
        public static bool softVegetation { get; set; }
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }
        // The enabled camera tagged "MainCamera" (as the engine does); failing that, the enabled camera on an object named "Main Camera".
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c.destroyed);
                foreach (var c in all) if (c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
                foreach (var c in all) if (c.isActiveAndEnabled && c.gameObject.name == "Main Camera") return c;
                return null;
            }
        }
        public static Camera[] allCameras { get { all.RemoveAll(c => c.destroyed); return all.FindAll(c => c.isActiveAndEnabled).ToArray(); } }
        /// <summary>
        /// Here this is simply the main camera at any time, while in Unity current is the camera
        /// that is rendering at that moment.
        /// </summary>
        public static Camera current => main;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect { get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)pixelRect.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)pixelRect.height;
        public float aspect { get => _aspect ?? (pixelHeight == 0 ? 1 : (float)pixelWidth / pixelHeight); set => _aspect = value; }
        float? _aspect;
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }
        public void Render() { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }

        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix;
        public Matrix4x4 projectionMatrix
        {
            get => _proj ?? (orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane));
            set => _proj = value;
        }
        Matrix4x4? _proj;
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = projectionMatrix * (worldToCameraMatrix * new Vector4(p.x, p.y, p.z, 1));
            float w = c.w == 0 ? 1 : c.w;
            return new Vector3((c.x / w + 1) / 2, (c.y / w + 1) / 2, -(worldToCameraMatrix.MultiplyPoint(p)).z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var inv = (projectionMatrix * worldToCameraMatrix).inverse;
            float z = v.z;
            // The point at view depth z along the ray through the viewport point.
            var near = inv.MultiplyPoint(new Vector3(v.x * 2 - 1, v.y * 2 - 1, -1)); var far = inv.MultiplyPoint(new Vector3(v.x * 2 - 1, v.y * 2 - 1, 1));
            var fwd = transform.forward; float dn = Vector3.Dot(near - transform.position, fwd), df = Vector3.Dot(far - transform.position, fwd);
            return df == dn ? near : near + (far - near) * ((z - dn) / (df - dn));
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.width == 0 ? 0 : (p.x - r.x) / r.width, r.height == 0 ? 0 : (p.y - r.y) / r.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Ray ViewportPointToRay(Vector3 v)
        {
            var a = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)); var b = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
            return new Ray(orthographic ? a : transform.position, b - (orthographic ? a : transform.position));
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
    }
}
