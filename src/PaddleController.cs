/*
 * Each frame, passes the raw, unsmoothed Vertical input axis to the assigned paddle.
 */
using UnityEngine;

public class PaddleController : MonoBehaviour
{
    public Paddle paddle;

    void Awake()
    {
    }

    void Update()
    {
        if ( paddle == null )
        {
            return;
        }
        float vert = Input.GetAxisRaw( "Vertical" );
        paddle.Move( vert );
    }
}
