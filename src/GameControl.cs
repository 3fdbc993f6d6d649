using UnityEngine;

/// <summary>
/// Carries the player through the node graph, one unit at a time. A node's id is its index in nodes.
/// </summary>
public class GameControl : Singleton<GameControl>
{
    public MovieTexture movieTexture;
    public AudioClip movieAudioClip;
    public AudioClip audioClip;

    UnitData[] nodes;
    GameObject unit;

    void Start()
    {
        DontDestroyOnLoad(this);
        nodes = new UnitData[]
        {
            new VideoData(0, movieTexture, movieAudioClip, 1),
            new GameSceneData(1, "Pong", 2, false, null),
            // KickMe's tier buttons lead to nextIDs[tier].
            new GameSceneData(2, "KickMe", 3, false, new int[] { 3, 4, 5 }),
            new GameSceneData(3, "Loader", 4, false, null),
            new GameSceneData(4, "Pong", 5, true, null),
            new AudioData(5, audioClip, 0)
        };
        NextNodeChosen(0);
    }

    /// <summary>
    /// Ends the current unit and starts the one for node id. Units outlive the scenes they load.
    /// </summary>
    public void NextNodeChosen(int id)
    {
        if( unit != null )
        {
            Destroy(unit);
        }
        unit = new GameObject("Node " + id);
        DontDestroyOnLoad(unit);
        UnitData data = nodes[id];
        if( data is VideoData )
        {
            unit.AddComponent<VideoUnit>().data = (VideoData)data;
        }
        else if( data is AudioData )
        {
            unit.AddComponent<AudioUnit>().data = (AudioData)data;
        }
        else
        {
            unit.AddComponent<GameSceneUnit>().data = (GameSceneData)data;
        }
    }
}
