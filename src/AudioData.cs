/*
 * Data record extending UnitData with a path, next id, overlay prefab and media references; each
 * constructor passes the id to the base and sets only some fields, leaving the rest at their
 * defaults.
 */
using UnityEngine;
 
public class AudioData : UnitData
{
    public MovieTexture movieTexture;
    public AudioClip audioClip;
    public string path;
    public int nextID;
    public GameObject overlayPrefab;
 
	public AudioData()
	{

	}
	public AudioData( int id, string loc , int next_id) : base(id)
	{
        path = loc;
        nextID = next_id;
     
	}

    public AudioData( int id, string loc, GameObject overlay, int next_id) : base(id)
	{
        path = loc;
        nextID = next_id;
        overlayPrefab = overlay;
     
	}

    /// <summary>
    /// path and overlayPrefab stay null with this constructor.
    /// </summary>
    public AudioData(int id, AudioClip audioClip, int next_id) : base(id)
    {
        this.audioClip = audioClip;
        this.nextID = next_id;
    }


}
