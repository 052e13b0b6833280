// Stand-in for UnityEngine.UI's Graphic, Text, Image and CanvasScaler: they keep what is set on them (texts,
// colours, sprites, fill) and draw nothing; a Graphic's object gets a RectTransform, as in Unity. The host's
// show prints a text in quotes and an image as its sprite's name with its fill.
using System.Globalization;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : Behaviour
    {
        private Color colorValue = Color.white;

        public virtual Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)gameObject.AddComponent(typeof(RectTransform)); }
        }
    }

    public class Text : Graphic, IDescribed
    {
        private string textValue = string.Empty;

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value ?? string.Empty; }
        }

        /// <summary>The text in quotes.</summary>
        public string Describe() { return "\"" + textValue.Replace("\n", "\\n") + "\""; }
    }

    public class Image : Graphic, IDescribed
    {
        private Sprite spriteValue;
        private float fillAmountValue = 1f;

        public Sprite sprite
        {
            set { spriteValue = value; }
        }

        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = Mathf.Clamp01(value); }
        }

        /// <summary>Sizes the rect to the sprite's own size.</summary>
        public void SetNativeSize()
        {
            if (spriteValue == null) return;
            rectTransform.sizeDelta = new Vector2(spriteValue.rect.width, spriteValue.rect.height);
        }

        /// <summary>The sprite's name and the fill, in brackets.</summary>
        public string Describe()
        {
            string fill = "fill " + fillAmountValue.ToString("0.##", CultureInfo.InvariantCulture);
            return "[" + (spriteValue == null ? fill : spriteValue.name + " " + fill) + "]";
        }
    }

    public class CanvasScaler : Behaviour
    {
        private Vector2 referenceResolutionValue = new Vector2(800f, 600f);

        public Vector2 referenceResolution
        {
            get { return referenceResolutionValue; }
        }
    }
}
