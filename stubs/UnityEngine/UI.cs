// Stand-in for the Unity engine's UI: the widgets hold their values and draw nothing.
namespace UnityEngine.UI {
    public class Text : Component {
        public string text = string.Empty;
    }

    public class Slider : Component {
        public float value;
    }

    public class InputField : Component {
        public string text = string.Empty;
    }

    public class Image : Component {
        public Color color;
    }
}
