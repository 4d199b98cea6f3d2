// Stand-in for Unity's audio: UnityEngine.AudioClip and AudioSource (playing is logged and lasts the clip's length in simulated time), and an empty UnityEngine.Audio.AudioMixer.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset; a placeholder lasts one second.
    /// </summary>
    public class AudioClip : Object
    {
        public float length
        {
            get { return 1f; }
        }
    }

    /// <summary>
    /// Plays clips: logs what it plays, and is playing for the clip's length (always when looping).
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [SerializeField] private float volumeValue = 1f;
        private bool playing;
        private double endAt;

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return playing && (loop || Engine.time < endAt); }
        }

        public void Play()
        {
            if (clip != null)
            {
                Debug.Log("Playing audio " + clip.name);
                playing = true;
                endAt = Engine.time + clip.length;
            }
        }

        public void Pause()
        {
            if (isPlaying)
            {
                playing = false;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// An audio mixer, with no parameters: it is here so that the namespace UnityEngine.Audio exists.
    /// </summary>
    public class AudioMixer : Object
    {
    }
}
