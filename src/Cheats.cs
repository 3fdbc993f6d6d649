/*
 * Holding I, V and G together calls FinishVideo on the first VideoUnit and AudioUnit found, when
 * present. vgPressed latches so that held keys fire only once, and releasing any of the three keys
 * clears it.
 */
using UnityEngine;

public class Cheats : MonoBehaviour
{
    bool vgPressed;

    void Update()
    {
		if ( Input.GetKey( KeyCode.I ) && Input.GetKey( KeyCode.V ) && Input.GetKey( KeyCode.G ) && !vgPressed )
		{	
            vgPressed = true;
			VideoUnit videoSceneUnit = GameObject.FindObjectOfType<VideoUnit>();
			if( videoSceneUnit != null )
            {
                videoSceneUnit.FinishVideo();
            }
			AudioUnit audioSceneUnit = GameObject.FindObjectOfType<AudioUnit>();
			if( audioSceneUnit != null )
            {
                audioSceneUnit.FinishVideo();
            }
        }
        else if( Input.GetKeyUp( KeyCode.I ) || Input.GetKeyUp( KeyCode.V ) || Input.GetKeyUp( KeyCode.G ) )
        {
            vgPressed = false;
        }
    }
}
