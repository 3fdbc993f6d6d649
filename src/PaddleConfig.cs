/*
 * Awake copies speed, facing direction and, when set, a blood prefab onto the referenced Paddle,
 * which must be assigned.
 */
using UnityEngine;

public class PaddleConfig : MonoBehaviour
{
    public float speed = 4;  // Speed in units/sec
    public float dir = 1;
    public GameObject bloodPrefab;

    public Paddle paddle;

    void Awake()
    {
        paddle.speed = speed;
        paddle.dir = dir;
        paddle.bloodPrefab = bloodPrefab != null ? bloodPrefab : paddle.bloodPrefab;
    }
}
