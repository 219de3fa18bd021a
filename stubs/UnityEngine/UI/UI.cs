// Stand-in for the Unity engine's UI: recorded state, nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;

        internal override string Describe() => "text \"" + text + "\" " + color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override string Describe() => "sprite " + (sprite ? sprite.name : "none");
    }

    public class Button : Behaviour
    {
        internal override string Describe() => enabled ? "button enabled" : "button disabled";
    }

    public class InputField : Behaviour
    {
        public string text = "";

        internal override string Describe() => "input \"" + text + "\"";
    }
}

namespace TMPro
{
    // Stand-in for TextMesh Pro's UI text: recorded, not drawn.
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";

        /// <summary>
        /// Only stores the string; TextMesh Pro's SetText also marks the text dirty so it is laid
        /// out and redrawn.
        /// </summary>
        public void SetText(string value) => text = value;

        internal override string Describe() => "text \"" + text + "\"";
    }
}
