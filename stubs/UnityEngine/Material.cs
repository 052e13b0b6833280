// Stand-in for UnityEngine.Material, Shader, Texture, Texture2D and Sprite: they keep what is set on them (colours,
// texture offsets, sizes, names) so that the game's code and the host can read it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Shader shaderValue;
        private Texture mainTextureValue;
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        private Material() { }

        public Material(Shader shader)
        {
            shaderValue = shader;
            name = shader == null ? string.Empty : shader.name;
        }

        public Material(Material source)
        {
            shaderValue = source.shaderValue;
            mainTextureValue = source.mainTextureValue;
            colors = new Dictionary<string, Color>(source.colors);
            textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
            name = source.name;
        }

        public Shader shader
        {
            get { return shaderValue; }
            set { shaderValue = value; }
        }

        public Texture mainTexture
        {
            get { return mainTextureValue; }
            set { mainTextureValue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name)
        {
            Color c;
            return colors.TryGetValue(name, out c) ? c : Color.white;
        }

        public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 v;
            return textureOffsets.TryGetValue(name, out v) ? v : Vector2.zero;
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        private Shader() { }

        /// <summary>Every shader name is found: there are no shader files, only their names.</summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!found.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                found[name] = s;
            }
            return s;
        }
    }

    public class Texture : Object
    {
        private int widthValue;
        private int heightValue;

        protected Texture() { }

        internal Texture(int width, int height)
        {
            widthValue = width;
            heightValue = height;
        }

        public virtual int width { get { return widthValue; } }
        public virtual int height { get { return heightValue; } }
    }

    public class Texture2D : Texture
    {
        private Texture2D() { }

        public Texture2D(int width, int height) : base(width, height) { }
    }

    public sealed class Sprite : Object
    {
        private Texture2D textureValue;
        private Rect rectValue;

        private Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.textureValue = texture;
            s.rectValue = rect;
            s.name = texture == null ? string.Empty : texture.name;
            return s;
        }

        public Texture2D texture { get { return textureValue; } }
        public Rect rect { get { return rectValue; } }
    }
}
