// Stand-in for the Unity engine (not Unity itself): components that only hold state. Nothing is
// drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays nothing; isPlaying holds for the clip's length in game time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        float playEnd = -1;

        public bool isPlaying
        {
            get { return Time.time < playEnd; }
        }

        public void Play()
        {
            playEnd = clip == null ? -1 : Time.time + clip.length;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Set by the host: whether a camera sees it.
        /// </summary>
        public bool isVisible = true;
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Canvas : Behaviour
    {
    }
}
