/*
 * Holds an answer's caption and the node id it leads to.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerButton : MonoBehaviour
{
    public int idAssoc;
    public Text text;
}
