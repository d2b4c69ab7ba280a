// Stand-in for Unity's rendering and media components as plain state: nothing is drawn or heard.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>The last state played; clips are not run.</summary>
        public string state = "";
        public void Play(string stateName) { state = stateName; }
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public sealed class ParticleSystem : Component { }

    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
