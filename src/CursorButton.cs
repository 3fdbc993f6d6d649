/*
 * Pairs a Button with its caption Text, both set when the prefab is built.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorButton : MonoBehaviour
{
    public Text text;
    public Button button;
}
