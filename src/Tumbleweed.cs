/*
 * Rolls an object along dir at a fixed speed, turning its image by -3 * dir.x degrees about z each
 * physics step. Once its left edge passes the right bound, it turns off the camera glitch and
 * finishes the game one time. Touching a paddle makes that paddle's Rigidbody2D non-kinematic.
 */
using UnityEngine;

public class Tumbleweed : MonoBehaviour
{
    public JesusPong jp;

    public float speed = 0.5f;
    public Vector3 dir = new Vector3(1f, 0, 0);
    public Transform imgTrans;

    bool isResetting;
    float resetTimeRem;
    float resetTime = 1f;
    bool isFinished;

    Vector3 startPos;
    /// <summary>
    /// Half the width of the image collider, measured in Start, so the finish test waits until the
    /// whole object is past the bound.
    /// </summary>
    float halfWidth;

    public void Init( JesusPong jpong)
    {
        // Reset returns the object to this recorded position, so Init must run before any Reset.
        startPos = transform.position;
        jp = jpong;
    }

    void Start()
    {
        halfWidth = imgTrans.GetComponent<BoxCollider2D>().bounds.extents.x;
        dir = dir.normalized;
        if( jp == null )
        {
            jp = GameObject.FindObjectOfType<JesusPong>();
        }
    }

    void Update()
    {
        if( isResetting )
        {
            if( resetTimeRem > 0 )
            {
                resetTimeRem -= Time.deltaTime;
            } else
            {
                Reset();
                isResetting = false;
            }
        }
    }


    void FixedUpdate()
	{
        Vector3 rot = imgTrans.localRotation.eulerAngles + new Vector3(0, 0, -3 * dir.x);
        imgTrans.localRotation = Quaternion.Euler( rot );

        transform.Translate(speed * dir.normalized * Time.deltaTime);
        if ( !isFinished && transform.position.x - halfWidth > jp.boundSize.x )
        {
            // Finishes once; the scene stays on screen while the next unit runs.
            isFinished = true;
            jp.mainCam.EnableGlitch(false);
            jp.unit.FinishGame();
        }
    }

    public void Reset()
    {
        transform.position = startPos;
        transform.rotation = Quaternion.identity;
        resetTimeRem = 0;
    }

    public void OnTriggerEnter2D( Collider2D target )
    {
        ResolveCollision( target );
    }


    void ResolveCollision( Collider2D target )
    {
        Paddle paddle = target.GetComponent<Paddle>();
        if ( paddle != null )
        {
            // Turning off kinematic hands the paddle to physics, so forces and collisions can move
            // it, not only Translate.
            paddle.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
}
