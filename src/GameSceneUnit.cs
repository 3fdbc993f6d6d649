/*
 * Loads its node's scene on Start and, when FinishGame is called, advances GameControl to
 * data.nextID.
 */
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
        Singleton<GameControl>.instance.NextNodeChosen(data.nextID);
    }
}
