/*
 * Data record on UnitData with the same fields as AudioData; its constructors fill either a path
 * with an optional overlay, or a texture and a clip, and leave the rest at their defaults.
 */
using UnityEngine;
 
public class VideoData : UnitData
{
    public MovieTexture movieTexture;
    public AudioClip audioClip;
    public string path;
    public int nextID;
    public GameObject overlayPrefab;
 
	public VideoData()
	{

	}
	public VideoData( int id, string loc , int next_id) : base(id)
	{
        path = loc;
        nextID = next_id;
     
	}

    public VideoData( int id, string loc, GameObject overlay, int next_id) : base(id)
	{
        path = loc;
        nextID = next_id;
        overlayPrefab = overlay;
     
	}

	/// <summary>
	/// path and overlayPrefab stay null with this constructor.
	/// </summary>
	public VideoData(int id, MovieTexture movieTexture, AudioClip audioClip, int next_id) : base(id)
	{
        this.movieTexture = movieTexture;
        this.audioClip = audioClip;
        this.nextID = next_id;
	}


}
