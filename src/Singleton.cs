using UnityEngine;

/// <summary>
/// instance is the live T in the scene, found on first use, or created on a new object when none is.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T live;

    public static T instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a later scene's one is found again.
            if( live == null )
            {
                live = FindObjectOfType<T>();
                if( live == null )
                {
                    live = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return live;
        }
    }
}
