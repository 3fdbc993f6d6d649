using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneUnit : MonoBehaviour
{
    public GameSceneData data;

    void Start()
    {
        SceneManager.LoadScene(data.scene_name);
    }

    public void FinishGame()
    {
        // Scenes call this each frame until they are unloaded; only the live unit moves on.
        if( this != null )
        {
            Singleton<GameControl>.instance.NextNodeChosen(data.nextID);
        }
    }
}
