// A plain stand-in for the Unity engine's UI: a slider's value and a text's string, not drawn.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }
}
