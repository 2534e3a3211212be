// Stand-in for UnityEngine.UI's graphics: Graphic, Text and Image keep what the scripts set; a
// Graphic with raycastTarget takes the pointer (and blocks what lies behind it), as in Unity.
using System;

namespace UnityEngine.UI
{
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow = VerticalWrapMode.Truncate;
        public bool supportRichText = true;

        /// <summary>Estimated from the font size (no font metrics here): about 0.55 em per character
        /// of the longest line.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in (text ?? "").Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.55f;
            }
        }
        public float preferredHeight { get { return (text ?? "").Split('\n').Length * fontSize * 1.15f; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        public Sprite sprite;
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
        public float fillAmount = 1f;
        public bool preserveAspect;
        public void SetNativeSize() { if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
