/*
 * Plays its node's movie and sound together, the sound on an AudioSource added in Awake, and once
 * the movie is no longer playing, stops both and asks GameControl to start data.nextID.
 */
using UnityEngine;

public class VideoUnit : MonoBehaviour
{
    public VideoData data;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        data.movieTexture.Play();
        audioSource.clip = data.audioClip;
        audioSource.Play();
    }

    void Update()
    {
        // The movie's end moves on; its sound stops with it.
        if( !data.movieTexture.isPlaying )
        {
            FinishVideo();
        }
    }

    public void FinishVideo()
    {
        data.movieTexture.Stop();
        audioSource.Stop();
        Singleton<GameControl>.instance.NextNodeChosen(data.nextID);
    }
}
