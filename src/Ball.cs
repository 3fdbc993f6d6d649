/*
 * Moves a ball every physics step along a direction vector and turns its image toward the heading.
 * It bounces off the top and bottom bounds held by JesusPong and ends a round when it passes
 * either side bound. A paddle trigger flips the horizontal direction and sets a new vertical slope
 * from where the ball struck. A raycast then finds the paddle, plays a sound and spawns blood.
 * After a score, Update counts down resetTime before Reset recenters the ball with a random
 * direction.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public JesusPong jp;

    public float speed = 2;  // Speed in units/sec
    /// <summary>
    /// Start normalizes this, but Reset and paddle hits later set it to unnormalized values, so
    /// FixedUpdate normalizes it on every move.
    /// </summary>
    public Vector3 dir = new Vector3(1.2f, 1.4f, 0);  // Direction
    public Transform imgTrans;
    public GameObject bloodPrefab;

    public AudioClip fleshSound;

    Vector3 raystart = Vector3.zero;
    Vector3 rayend = new Vector3(1,1,0);


    /// <summary>
    /// While true, the ball keeps moving out of bounds, but further side exits do not score again
    /// until Reset runs.
    /// </summary>
    bool isResetting;
    float resetTimeRem;
    float resetTime = 1f;

    public void Init( JesusPong jpong)
    {
        jp = jpong;
    }

    void Start()
    {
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
        // This is the angle measured from the +y axis, for example PI/2 rad for dir (1,0) and 0
        // for dir (0,1).
        float rad = (Mathf.PI/2) - Mathf.Atan2(dir.y,dir.x);
        float deg = MathUtil.RadToDeg(rad);
        // Slerping 0.1 of the way each step eases the image toward the heading instead of snapping
        // to it.
        imgTrans.localRotation = LerpRot(imgTrans.localRotation, Quaternion.Euler(new Vector3(0,0,-deg)), 0.1f);

        transform.Translate(speed * dir.normalized * Time.deltaTime);
        // Side exits are tested first, so a ball that is past both a side bound and the top or
        // bottom scores instead of bouncing.
        if (transform.position.x > jp.boundSize.x || transform.position.x < -jp.boundSize.x)
        {
            if (!isResetting)
            {
                // A left exit credits index 1 and a right exit credits index 0.
                if (transform.position.x < 0)
                {
                    EndRound(1); //1 is player 2
                }
                else
                {
                    EndRound(0); //0 is player 1
                }
            }
        }
        else if (transform.position.y > jp.boundSize.y)
        {
            dir.y *= -1; // Y-axis mirror vector
            // Clamping back onto the bound keeps the ball from staying outside, which would flip
            // dir.y again on the next step.
            transform.position = new Vector3(transform.position.x, jp.boundSize.y, transform.position.z);
        }
        else if (transform.position.y < -jp.boundSize.y)
        {
            dir.y *= -1; // Y-axis mirror vector
            transform.position = new Vector3(transform.position.x, -jp.boundSize.y, transform.position.z);
        }
    }

    Quaternion LerpRot(Quaternion start, Quaternion end, float time_span)
    {
        return Quaternion.Slerp(start, end, time_span);
    }

    public void OnTriggerEnter2D( Collider2D target )
    {
        ResolveCollision( target );
    }

    private void ResolveCollision( Collider2D target )
    {
        Paddle paddle = target.GetComponent<Paddle>( );
        if ( paddle != null )
        {
            // This local dir shadows the field and holds the offset from the paddle's center to
            // the ball. this.dir is the motion.
            Vector3 dir = transform.position - target.transform.position;
            // The ball is only returned when it is on the side the paddle faces, per paddle.dir,
            // so a ball already behind the paddle passes on.
            if ( ( dir.x > 0 && paddle.dir == 1 ) || ( dir.x < 0 && paddle.dir == -1 ) )
            {
                this.dir.x *= -1;
                CircleCollider2D circleColl = GetComponent<CircleCollider2D>( );
                // h is the paddle height plus the ball's diameter, so the offset maps to -1..1.
                // For example, height 2 and radius 0.25 give h 2.5, an offset of 0.625 gives y
                // 0.5, and dir.y becomes 0.8.
                float h = target.bounds.size.y + ( circleColl.radius * 2 );
                float y = Mathf.Clamp( dir.y / ( h / 2 ), -1, 1 );
                this.dir.y = Mathf.Clamp( y * 1.6f, -2, 2 );
                raystart = transform.position;
                rayend = target.transform.position;
                Vector2 start = new Vector2( transform.position.x, transform.position.y );
                Vector2 end = new Vector2( target.transform.position.x, target.transform.position.y );
                // Casts up to 10 units from the ball toward the paddle's center to get a contact
                // point. Every Paddle hit along the ray plays the sound and bleeds.
                RaycastHit2D[ ] hits = Physics2D.RaycastAll( start, end - start, 10 );
                foreach ( RaycastHit2D hit in hits )
                {
                    paddle = hit.transform.GetComponent<Paddle>( );
                    if ( paddle != null )
                    {
                        GetComponent<AudioSource>( ).PlayOneShot( fleshSound );
                        paddle.Bleed( hit.point );
                    }
                }
            }
        }
    }

    void EndRound(int pnum)
    {
        jp.Score(pnum);
        isResetting = true;
        resetTimeRem = resetTime;
    }

    public void Reset()
    {
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        // randDir is -1, 0 or 1, because the int max is exclusive, and rand picks left or right,
        // so a serve may be flat or diagonal.
        int randDir = Random.Range(-1, 2);
        int rand = Random.Range(0, 2);
        float xDir = (rand == 0 ) ? 1 : -1;
        dir = new Vector3(xDir, randDir, 0);
        resetTimeRem = 0;
    }
}
