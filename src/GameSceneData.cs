/*
 * Data record on UnitData holding a scene name, a flag, one next id and an id array, all set by
 * its only constructor.
 */
using UnityEngine;

public class GameSceneData : UnitData
{
    public string scene_name;
    public int nextID;
    public int[] nextIDs;
    public bool isBroken;
 
   
	public GameSceneData(int id, string scene_name, int next_id, bool isBroken, int[] next_ids) : base(id)
	{
        this.scene_name = scene_name;
        nextID = next_id;
        this.isBroken = isBroken;
        this.nextIDs = next_ids;
     
	}

}
