// Stand-in for the Unity engine: audio (AudioClip holds samples, AudioSource/AudioListener hold settings, Microphone records silence) and UnityEngine.Video's VideoPlayer.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        float[] data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => Create(name, lengthSamples, channels, frequency, stream, false);
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[Math.Max(0, lengthSamples * channels)] };
        public bool GetData(float[] buffer, int offsetSamples)
        {
            if (data.Length == 0) return false;
            for (int i = 0; i < buffer.Length; i++) buffer[i] = data[(offsetSamples * channels + i) % data.Length];
            return true;
        }
        public bool SetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length && offsetSamples * channels + i < data.Length; i++) data[offsetSamples * channels + i] = buffer[i];
            return true;
        }
    }

    // Plays nothing: holds the clip and settings, and counts as playing for the clip's length.
    public class AudioSource : Behaviour
    {
        float startedAt = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; } = 1;
        public float maxDistance { get; set; } = 500;
        /// <summary>
        /// Setting time is ignored in this stub, unlike Unity, where it seeks playback. Reading it
        /// gives the seconds since Play, or 0 when not playing.
        /// </summary>
        public float time { get => isPlaying ? Time.time - startedAt : 0; set { } }
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() { startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored here, so playback starts at once; Unity waits for that delay first.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() { startedAt = -1; }
        public void Pause() { startedAt = -1; }
    }
    public sealed class AudioListener : Behaviour { public static float volume { get; set; } = 1; public static bool pause { get; set; } }

    public static class Microphone
    {
        public static string[] devices { get; set; } = { "Default Microphone" };
        /// <summary>
        /// This gives a silent clip that never fills, unlike Unity, which records from the device
        /// into it.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) => AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        public static void End(string deviceName) { }
    }
}

namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoSource { VideoClip, Url }
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }

    // Plays nothing: holds its settings; Prepare/Play just flip the flags a caller reads.
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public event EventHandler loopPointReached, prepareCompleted, started;
        public event ErrorEventHandler errorReceived;
        public string url { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public VideoSource source { get; set; }
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public RenderTexture targetTexture { get; set; }
        public ushort controlledAudioTrackCount { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public void SetDirectAudioMute(ushort track, bool mute) { }
        public void SetDirectAudioVolume(ushort track, float volume) { }
        /// <summary>
        /// This completes during the call and raises prepareCompleted at once; Unity prepares
        /// asynchronously and raises it on a later frame.
        /// </summary>
        public void Prepare() { isPrepared = true; prepareCompleted?.Invoke(this); }
        public void Play() { isPrepared = true; isPlaying = true; started?.Invoke(this); }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; isPrepared = false; }
    }
}
