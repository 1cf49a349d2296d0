// Stand-in for the Unity engine (UnityEngine): renderers, meshes, materials, shaders and textures - they keep what is set, nothing is drawn. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }

    public class Shader : Object
    {
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
        public static void SetGlobalVector(string name, Vector4 v) => globals[name] = v;
        public static void SetGlobalTexture(string name, Texture v) => globals[name] = v;
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        /// <summary>
        /// The shader argument is ignored and not stored, whereas Unity's Material uses it as its
        /// shader.
        /// </summary>
        public Material(Shader shader) { name = ""; }
        public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }
        internal override Object CloneAsset() { var m = new Material(this); m.name = name + "(Clone)"; return m; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        T Get<T>(string n, T d) => props.TryGetValue(n, out object v) && v is T t ? t : d;
        public void SetFloat(string n, float v) => props[n] = v;
        public void SetColor(string n, Color v) => props[n] = v;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public void SetMatrix(string n, Matrix4x4 v) => props[n] = v;
        public void SetTextureOffset(string n, Vector2 v) => props[n + "_ST.offset"] = v;
        public void SetTextureScale(string n, Vector2 v) => props[n + "_ST.scale"] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public Color GetColor(string n) => props.TryGetValue(n, out object v) ? v is Color c ? c : v is Vector4 w ? (Color)w : Color.white : Color.white;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// Format and mipmap are ignored and pixels are always kept as Color values, whereas in
        /// Unity they set the texture's storage format and whether it has a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); name = ""; }
        internal override Object CloneAsset() { var t = (Texture2D)base.CloneAsset(); t.pixels = (Color[])pixels.Clone(); return t; }
        public bool Resize(int w, int h) { width = Math.Max(0, w); height = Math.Max(0, h); pixels = new Color[width * height]; return true; }
        /// <summary>
        /// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        /// <summary>
        /// Takes the single nearest pixel after wrapping u and v into [0, 1), with no blending,
        /// unlike Unity, which interpolates between neighbouring pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(Mathf.Repeat(u, 1f) * width), (int)(Mathf.Repeat(v, 1f) * height));
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        /// <summary>
        /// Does nothing here: reads come straight from the pixel array, while Unity uploads the
        /// changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        /// <summary>
        /// Leaves the pixels unchanged, unlike Unity, which copies the given rectangle of the
        /// active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>An uncompressed PNG of the pixels (RGBA, 8 bits).</summary>
        public byte[] EncodeToPNG() => Png.Encode(width, height, pixels);
        /// <summary>Reads a PNG (8-bit, non-interlaced); other data keeps Unity's answer for a broken image: an 8x8 texture, false.</summary>
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            // markNonReadable is ignored and the pixels stay readable, whereas Unity drops the CPU
            // copy when it is true.
            if (Png.TryDecode(data, out int w, out int h, out Color[] px)) { width = w; height = h; pixels = px; return true; }
            Resize(8, 8);
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; name = ""; }
        public static RenderTexture active { get; set; }
        /// <summary>
        /// Returns a new texture on every call and ReleaseTemporary does nothing, whereas Unity
        /// reuses textures from a pool of temporaries.
        /// </summary>
        public static RenderTexture GetTemporary(int w, int h, int depth = 0) => new RenderTexture(w, h, depth);
        public static void ReleaseTemporary(RenderTexture t) { }
    }

    public class Mesh : Object
    {
        public Mesh() { name = ""; }
        /// <summary>
        /// The getter hands out the stored array itself, so edits to it change the mesh, whereas
        /// Unity returns a copy; the triangles setter does no index check against the vertex count,
        /// which Unity does.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Returns the shared mesh itself, creating one only when none is set, whereas Unity's mesh
        /// getter gives this filter its own copy of the shared mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] mats;
        public bool enabled { get; set; } = true;
        Material[] Mats => mats ?? (mats = new[] { new Material((Shader)null) { name = "Default-Material" } });
        public Material sharedMaterial { get { return Mats.Length > 0 ? Mats[0] : null; } set { if (Mats.Length == 0) mats = new Material[1]; Mats[0] = value; } }
        public Material material
        {
            get { Material m = sharedMaterial; if (m != null && !m.name.EndsWith(" (Instance)")) { m = new Material(m) { name = m.name + " (Instance)" }; sharedMaterial = m; } return m; }
            set { sharedMaterial = value; }
        }
        internal override void OnCloned() { if (mats != null) mats = (Material[])mats.Clone(); }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Small PNG writer/reader (zlib via System.IO.Compression).</summary>
    internal static class Png
    {
        static readonly uint[] crcTable = Enumerable.Range(0, 256).Select(n => { uint c = (uint)n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; return c; }).ToArray();
        static uint Crc(byte[] b, int off, int len) { uint c = 0xFFFFFFFFu; for (int i = off; i < off + len; i++) c = crcTable[(c ^ b[i]) & 0xFF] ^ (c >> 8); return c ^ 0xFFFFFFFFu; }
        static void BE(System.IO.Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            BE(s, (uint)data.Length);
            byte[] td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            Array.Copy(data, 0, td, 4, data.Length);
            s.Write(td, 0, td.Length);
            BE(s, Crc(td, 0, td.Length));
        }
        internal static byte[] Encode(int w, int h, Color[] px)
        {
            var raw = new System.IO.MemoryStream();
            for (int y = h - 1; y >= 0; y--)   // PNG rows go top-down, Unity's go bottom-up
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) { Color32 c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
            }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var o = new System.IO.MemoryStream();
            o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ih = new System.IO.MemoryStream();
            BE(ih, (uint)w); BE(ih, (uint)h); ih.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(o, "IHDR", ih.ToArray());
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        internal static bool TryDecode(byte[] d, out int w, out int h, out Color[] px)
        {
            w = h = 0; px = null;
            try
            {
                if (d == null || d.Length < 33 || d[0] != 137 || d[1] != 80 || d[2] != 78 || d[3] != 71) return false;
                int pos = 8, depth = 0, ctype = 0, interlace = 0; byte[] palette = null, trns = null;
                var idat = new System.IO.MemoryStream();
                while (pos + 8 <= d.Length)
                {
                    int len = (d[pos] << 24) | (d[pos + 1] << 16) | (d[pos + 2] << 8) | d[pos + 3];
                    string type = System.Text.Encoding.ASCII.GetString(d, pos + 4, 4);
                    int data = pos + 8;
                    if (type == "IHDR") { w = (d[data] << 24) | (d[data + 1] << 16) | (d[data + 2] << 8) | d[data + 3]; h = (d[data + 4] << 24) | (d[data + 5] << 16) | (d[data + 6] << 8) | d[data + 7]; depth = d[data + 8]; ctype = d[data + 9]; interlace = d[data + 12]; }
                    else if (type == "PLTE") palette = d.Skip(data).Take(len).ToArray();
                    else if (type == "tRNS") trns = d.Skip(data).Take(len).ToArray();
                    else if (type == "IDAT") idat.Write(d, data, len);
                    else if (type == "IEND") break;
                    pos = data + len + 4;
                }
                if (depth != 8 || interlace != 0 || w <= 0 || h <= 0) return false;
                int ch = ctype == 0 ? 1 : ctype == 2 ? 3 : ctype == 3 ? 1 : ctype == 4 ? 2 : 4;
                idat.Position = 0;
                var raw = new System.IO.MemoryStream();
                using (var zs = new System.IO.Compression.ZLibStream(idat, System.IO.Compression.CompressionMode.Decompress)) zs.CopyTo(raw);
                byte[] r = raw.ToArray();
                int stride = w * ch;
                byte[] prev = new byte[stride], cur = new byte[stride];
                px = new Color[w * h];
                for (int y = 0; y < h; y++)
                {
                    int f = r[y * (stride + 1)];
                    Array.Copy(r, y * (stride + 1) + 1, cur, 0, stride);
                    for (int i = 0; i < stride; i++)
                    {
                        int a = i >= ch ? cur[i - ch] : 0, b = prev[i], c = i >= ch ? prev[i - ch] : 0;
                        int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                        int add = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                        cur[i] = (byte)(cur[i] + add);
                    }
                    for (int x = 0; x < w; x++)
                    {
                        int o = x * ch; byte R, G, B, A = 255;
                        if (ctype == 3) { int k = cur[o]; R = palette[k * 3]; G = palette[k * 3 + 1]; B = palette[k * 3 + 2]; if (trns != null && k < trns.Length) A = trns[k]; }
                        else if (ch <= 2) { R = G = B = cur[o]; if (ch == 2) A = cur[o + 1]; }
                        else { R = cur[o]; G = cur[o + 1]; B = cur[o + 2]; if (ch == 4) A = cur[o + 3]; }
                        px[(h - 1 - y) * w + x] = new Color32(R, G, B, A);
                    }
                    var t = prev; prev = cur; cur = t;
                }
                return true;
            }
            catch { w = h = 0; px = null; return false; }
        }
    }
}
