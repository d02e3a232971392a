// Stand-in for the Unity engine (not rebuilt): asset objects (textures, sprites, audio clips,
// GUI skins) as blank placeholders that only carry a name.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;

        Sprite()
        {
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture };
        }
    }

    public sealed class AudioClip : Object
    {
        AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public sealed class GUISkin : Object
    {
    }
}
