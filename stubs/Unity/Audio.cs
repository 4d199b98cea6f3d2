// Stand-in for Unity's audio: UnityEngine.AudioClip and AudioSource (playing is logged and lasts the clip's length in simulated time), and UnityEngine.Audio.AudioMixer.
using System.Collections.Generic;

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
        public bool mute;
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

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Debug.Log("Playing audio " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                playing = false;
                endAt -= Engine.time;
            }
        }

        public void UnPause()
        {
            if (!playing && clip != null && endAt > 0)
            {
                playing = true;
                endAt += Engine.time;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Mixer parameters, stored.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }
}
