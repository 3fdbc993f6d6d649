/*
 * In Awake, copies its speed, direction and image transform onto the referenced Ball when one is
 * set, ahead of that Ball's Start.
 */
using UnityEngine;

public class BallConfig : MonoBehaviour
{
    public float speed = 2;  // Speed in units/sec
    public Vector3 dir = new Vector3(1.2f, 1.4f, 0);  // Direction
    public Transform imgTrans;

    public Ball ball;

    void Awake()
    {
        if( ball != null )
        {
            ball.speed = speed;
            ball.dir = dir;
            ball.imgTrans = imgTrans;
        }
    }
}
