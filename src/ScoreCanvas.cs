/*
 * Holds the two players' score labels, which Show prints as p1 : p2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCanvas : MonoBehaviour
{
    public Text p1ScoreLabel;
    public Text p2ScoreLabel;
}
