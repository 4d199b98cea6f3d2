// Stand-in for Unity's UnityEngine.Video: VideoPlayer logs what it plays and plays for the clip's length in simulated time.
using UnityEngine;

namespace UnityEngine.Video
{
    /// <summary>
    /// A video asset; a placeholder lasts one second.
    /// </summary>
    public class VideoClip : Object
    {
        public double length
        {
            get { return 1.0; }
        }
    }

    /// <summary>
    /// Where a video player draws.
    /// </summary>
    public enum VideoRenderMode
    {
        CameraFarPlane,
        CameraNearPlane,
        RenderTexture,
    }

    /// <summary>
    /// Where a video player's sound goes.
    /// </summary>
    public enum VideoAudioOutputMode
    {
        AudioSource,
        Direct,
    }

    /// <summary>
    /// Plays a clip for its length.
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public VideoRenderMode renderMode = VideoRenderMode.RenderTexture;
        public VideoAudioOutputMode audioOutputMode = VideoAudioOutputMode.Direct;
        public float targetCameraAlpha = 1f;
        private AudioSource targetAudioSource;
        private double endAt;

        public bool isPlaying { get; private set; }

        public void Prepare()
        {
        }

        public void Play()
        {
            if (clip != null)
            {
                Debug.Log("Playing video " + clip.name);
                isPlaying = true;
                endAt = Engine.time + clip.length;
            }
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
        {
            targetAudioSource = source;
        }

        public AudioSource GetTargetAudioSource(ushort trackIndex)
        {
            return targetAudioSource;
        }

        private void OnDisable()
        {
            isPlaying = false;
        }

        private void Update()
        {
            if (isPlaying && Engine.time + 1e-6 >= endAt)
            {
                isPlaying = false;
            }
        }
    }
}
