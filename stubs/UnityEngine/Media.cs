// Stand-in for the Unity engine: audio and movies, no sound. Time runs for what plays, and what is
// played is recorded in Engine.played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class MovieTexture : Object
    {
        public float duration;
        float startedAt = -1;

        public MovieTexture(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public bool isPlaying => startedAt >= 0 && Time.unscaledTime - startedAt < duration;

        public void Play()
        {
            startedAt = Time.unscaledTime;
            Engine.played.Add(name);
        }

        public void Stop()
        {
            startedAt = -1;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        float from;
        float startedAt = -1;

        // The position in the clip, in seconds; set before Play to start there.
        public float time
        {
            get => startedAt < 0 ? from : from + (Time.unscaledTime - startedAt) * pitch;
            set
            {
                from = value;
                startedAt = startedAt < 0 ? -1 : Time.unscaledTime;
            }
        }

        public bool isPlaying => startedAt >= 0 && time < clip.length;

        public void Play()
        {
            startedAt = Time.unscaledTime;
            Engine.played.Add(clip.name + (from > 0 ? $" from {from:0.0} s" : ""));
        }

        public void Stop()
        {
            startedAt = -1;
            from = 0;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.played.Add(oneShot.name + (pitch != 1 ? $" at pitch {pitch:0.0}" : ""));
        }
    }
}
