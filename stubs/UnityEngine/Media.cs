// A plain stand-in for the Unity engine's sound, animation and UI components. The game's art,
// sounds and animation clips are not in the project, so there is nothing for them to play or draw.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public bool mute;

        public void Play()
        {
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Button : Component
    {
    }
}
