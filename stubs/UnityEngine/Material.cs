// Stand-in for UnityEngine.Material, Shader, Texture, Texture2D and Sprite: they keep their names, sizes and
// rects so that the game's code can read them; what is set on a material is not kept, as nothing reads it;
// nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Material() { }

        public Material(Shader shader)
        {
            name = shader == null ? string.Empty : shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
        }

        public void SetColor(string name, Color value) { }

        public void SetTextureOffset(string name, Vector2 value) { }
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
        private Rect rectValue;

        private Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.rectValue = rect;
            s.name = texture == null ? string.Empty : texture.name;
            return s;
        }

        public Rect rect { get { return rectValue; } }
    }
}
