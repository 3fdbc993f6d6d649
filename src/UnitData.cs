/*
 * Base record holding only an integer id; the parameterless constructor leaves it at zero.
 */
using UnityEngine;
 
public class UnitData
{
    public int id;
 
	public UnitData()
	{

	}
	public UnitData( int id)
	{
        this.id = id;
	}
}
