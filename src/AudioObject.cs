using UnityEngine;

/// <summary>
/// Plays one clip on a source, whole or for a span; the owner calls Stop once time passes span.y.
/// </summary>
public class AudioObject
{
    public bool isSpan;
    public AudioSource audioSource;
    public Vector2 span;

    AudioClip clip;

    public AudioObject(AudioClip clip, AudioSource audioSource)
    {
        this.clip = clip;
        this.audioSource = audioSource;
    }

    public void PlayForSpan(float start, float end)
    {
        span = new Vector2(start, end);
        isSpan = true;
        audioSource.clip = clip;
        audioSource.time = start;
        audioSource.Play();
    }

    public void Stop()
    {
        isSpan = false;
        audioSource.Stop();
    }
}
