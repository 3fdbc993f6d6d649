/*
 * Plays its node's clip on an AudioSource it adds in Awake, and once the clip is no longer
 * playing, asks GameControl to move on to data.nextID.
 */
using UnityEngine;

public class AudioUnit : MonoBehaviour
{
    public AudioData data;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        audioSource.clip = data.audioClip;
        audioSource.Play();
    }

    void Update()
    {
        if( !audioSource.isPlaying )
        {
            FinishVideo();
        }
    }

    public void FinishVideo()
    {
        audioSource.Stop();
        Singleton<GameControl>.instance.NextNodeChosen(data.nextID);
    }
}
