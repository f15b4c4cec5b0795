// Stand-in for Unity's audio (no Unity here): nothing is heard; AudioSource and AudioListener only record what they
// were asked (clip, volume, playing), and AudioClip is a named asset (`new AudioClip(name)` is the host's).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;

        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp01(value); }
        }

        public void Play()
        {
            isPlaying = clip != null && enabled && gameObject.activeInHierarchy;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        static float level = 1f;

        public static float volume
        {
            get { return level; }
            set { level = Mathf.Clamp01(value); }
        }
    }
}
