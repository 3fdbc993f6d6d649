using UnityEngine;

/// <summary>
/// Marks the overlay canvas that dialogs go under; it is kept across scene loads.
/// </summary>
public class OverlayMetaCanvas : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
