/*
 * Moves a paddle vertically within JesusPong's bounds. On a ball hit it spawns blood at the
 * contact point and plays a slice of moanClip. The clip is split into start slots moanSpacing
 * seconds apart: Bleed picks one slot, and Update stops playback once the source passes the span
 * end.
 */
using UnityEngine;

public class Paddle : MonoBehaviour
{
    public JesusPong jp;

    public float speed = 4;  // Speed in units/sec
    /// <summary>
    /// Expected to be 1 or -1. Ball compares it with the ball's offset to decide which side returns
    /// the ball, and Bleed uses it to flip the blood 180 degrees about y.
    /// </summary>
    public float dir = 1;
    public GameObject bloodPrefab;
    public float moanSpacing = 1f;

    public AudioClip moanClip;

    [HideInInspector]
    public BoxCollider2D coll;
    AudioSource audioSource;
    AudioObject audioObject;

    int moanClipLen;

	void Init (  JesusPong jpong )
    {
        jp = jpong;
    }

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioObject = new AudioObject(moanClip, audioSource);
        // Counts whole spacing slots in the clip. For example, a 5.5 s clip with spacing 1 gives
        // 5, so start times run from 0 to 4 s.
        moanClipLen = (int)(moanClip.length/moanSpacing);


        if( jp == null )
        {
            jp = GameObject.FindObjectOfType<JesusPong>();
        }
        coll = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update () 
	{
        if ( audioObject.isSpan && audioObject.audioSource.time > audioObject.span.y)
        {
            audioObject.Stop();
        }
    }

	public void Move ( float vert ) 
	{ 
        // The paddle moves only while its leading edge is inside the bound, so it can overshoot by
        // at most one step.
        Vector3 translation = Vector3.up * speed * Time.deltaTime * vert;
		if ( vert > 0 ) 
		{
            if ( transform.localPosition.y + ( coll.bounds.size.y / 2 ) < jp.boundSize.y )
            {
                transform.Translate(translation);
            }
		} 
		else if ( vert < 0 ) 
		{
            if ( transform.localPosition.y - ( coll.bounds.size.y / 2 ) > -jp.boundSize.y )
            {
                transform.Translate(translation);
            }
		}
	}

	void OnTriggerEnter2D	( Collider2D c ) 
	{
	}

    public void Bleed( Vector3 position )
    {
        float rot = dir == 1 ? 0: 180;
        GameObject bleed = GameObject.Instantiate( bloodPrefab, position, Quaternion.Euler( 0,rot, 0) );
        bleed.transform.SetParent( transform );
        float n = Random.Range( 0, moanClipLen) * moanSpacing;
        audioObject.PlayForSpan(n, n+0.8f);
    }
}
