// Stand-in for Unity's rendering assets (Material, Shader, Texture, Texture2D, RenderTexture, Sprite, Mesh) and Graphics/Gizmos: they keep what they are given, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Mesh : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.props) props[p.Key] = p.Value;
        }

        T Get<T>(string key) { object v; return props.TryGetValue(key, out v) ? (T)v : default(T); }
        public Color color { get { return props.ContainsKey("_Color") ? GetColor("_Color") : Color.white; } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        /// <summary>
        /// The ID is stored under its own key, "#" followed by the number, so GetTexture by name
        /// never sees it, unlike Unity, where the ID names the same property as its string.
        /// </summary>
        public void SetTexture(int nameID, Texture value) { props["#" + nameID] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
        public void SetTextureScale(string name, Vector2 value) { props[name + ".scale"] = value; }
        public void SetTextureOffset(string name, Vector2 value) { props[name + ".offset"] = value; }
    }

    public class Texture : Object
    {
        internal int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture2D : Texture
    {
        // EncodeToJPG writes this header and the size instead of a picture, and LoadImage reads it back.
        static readonly byte[] magic = { (byte)'S', (byte)'T', (byte)'U', (byte)'B', (byte)'I', (byte)'M', (byte)'G' };

        Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { w = width; h = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void Apply() { }
        /// <summary>
        /// Nothing is copied and the size stays the same, unlike Unity, which reads pixels from the
        /// active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public byte[] EncodeToJPG()
        {
            var bytes = new byte[magic.Length + 8];
            magic.CopyTo(bytes, 0);
            BitConverter.GetBytes(w).CopyTo(bytes, magic.Length);
            BitConverter.GetBytes(h).CopyTo(bytes, magic.Length + 4);
            return bytes;
        }

        // Reads back EncodeToJPG's bytes, or the size of a real PNG; anything else is not an image.
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (data.Length == magic.Length + 8 && data.AsSpan(0, magic.Length).SequenceEqual(magic))
            {
                w = BitConverter.ToInt32(data, magic.Length); h = BitConverter.ToInt32(data, magic.Length + 4);
                return true;
            }
            // JPEG data gives false here, unlike Unity, which loads JPEG as well as PNG; for a
            // PNG, only the width and height in its header are read.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { w = width; h = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
    }

    public class Sprite : Object
    {
        Texture2D _texture;
        Rect _rect;
        public Texture2D texture { get { return _texture; } }
        public Rect rect { get { return _rect; } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { _texture = texture, _rect = rect }; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
