// Stand-in for UnityEngine.UI's graphics: Graphic, Text and Image keep what the scripts set; a
// Graphic with raycastTarget takes the pointer (and blocks what lies behind it), as in Unity.
using System;

namespace UnityEngine.UI
{
    public enum HorizontalWrapMode { Wrap = 0 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow = VerticalWrapMode.Truncate;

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
    }

    public class Image : Graphic
    {
        public enum Type { Simple = 0, Filled = 3 }
        public Sprite sprite;
        public Type type = Type.Simple;
        public float fillAmount = 1f;
    }
}
