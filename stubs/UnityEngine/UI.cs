// Stand-in for Unity's UI components (UnityEngine.UI) as plain state: nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public sealed class Image : Graphic { }

    public sealed class RawImage : Graphic
    {
        public Texture texture;
    }

    public abstract class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public sealed class Button : Selectable { }

    public sealed class Toggle : Selectable
    {
        public bool isOn;
    }

    public sealed class Slider : Selectable
    {
        /// <summary>
        /// The value is stored as given, unlike Unity, which clamps a slider's value to its
        /// minValue and maxValue.
        /// </summary>
        public float value;
    }

    public sealed class Scrollbar : Selectable
    {
        public float value;
    }

    public sealed class InputField : Selectable
    {
        public string text = "";
    }
}
