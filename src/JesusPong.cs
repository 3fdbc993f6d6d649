/*
 * Runs a pong match inside boundSize. Awake builds the top and bottom walls, and the first Update
 * calls Init. Init finds scene objects, then either spawns a Ball and resets the match, or, when
 * the scene data marks the game broken, spawns a Tumbleweed, enables the camera glitch and plays
 * distorted audio. Ball calls Score on each side exit. Reaching winScore asks UIInputController
 * for the end dialog, whose handler may call ResetMatch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;
using UnityEngine.EventSystems;

public class JesusPong : MonoBehaviour
{    
    /// <summary>
    /// These are the field's half extents: the walls sit at ±y and the side exits at ±x.
    /// </summary>
    public Vector2 boundSize;

    public GameObject ballPrefab;
    public GameObject wallPrefab;
    public GameObject tumbleweedPrefab;
    public AudioClip moanClip;
    public AudioClip scoreClip;
    public AudioClip lossClip;

    [HideInInspector]
    public Ball ball;
    public PaddleAI ai;
    public ScoreCanvas scoreCanvas;
    public UIInputController uiController;

    public int winScore = 5;

    /// <summary>
    /// Index 0 is player 1 and index 1 is player 2, matching Ball's EndRound.
    /// </summary>
    int[] score = new int[2];
    /// <summary>
    /// Stays -1 until a side reaches winScore; EndMatch then passes winner + 1, which is 1 or 2.
    /// </summary>
    int winner = -1;

    bool isBroken;
    bool firstUpdate = true;

    Tumbleweed tumbleweed;

    [HideInInspector]
    public MainCamera mainCam;
    [HideInInspector]
    public GameSceneUnit unit;

    void Awake()
    {
        CreateWalls();
    }

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // By the first Update, scene objects present at load have run Awake and Start, so the
        // lookups in Init find them initialized.
        if( firstUpdate )
        {
            Init();
            firstUpdate = false;
        }
	}

    public void Init()
    {
        mainCam = GameObject.FindObjectOfType<MainCamera>();

        if( unit == null )
        {
            unit = GameObject.FindObjectOfType<GameSceneUnit>();
            // unit.data is read only when unit is found here, so a unit assigned in the Inspector
            // leaves isBroken false.
            if ( unit.data != null )
            {
                isBroken = unit.data.isBroken;
            }
        }
        if (uiController == null)
        {
            uiController = GameObject.FindObjectOfType<UIInputController>();
        }
        // ai is not looked up, so it must be assigned in the Inspector.
        ai.Init( this );

        if ( !isBroken )
        {
            ball = Object.Instantiate(ballPrefab).GetComponent<Ball>();
            ball.Init( this );
            ResetMatch();
        } else
        {
            // The tumbleweed starts at x -18, and Tumbleweed finishes the game once it leaves past
            // +boundSize.x.
            tumbleweed = Object.Instantiate(tumbleweedPrefab, new Vector3(-18f,0,0f), Quaternion.identity).GetComponent<Tumbleweed>();
            tumbleweed.Init( this );
            mainCam.EnableGlitch(true, 1f);
            GlitchRandomAudio();
        }
    }

    void StartGame()
    {
        ball = Object.Instantiate(ballPrefab).GetComponent<Ball>();
        ball.Init( this );
        ResetMatch();
    }

    void CreateWalls()
	{
		GameObject top = Instantiate(wallPrefab);
        top.transform.SetParent( transform );
        top.transform.localPosition = new Vector3(0, boundSize.y, 0f);
        // Each wall spans the full width, 2 * boundSize.x. The bottom wall is also rotated 180
        // degrees about z.
        top.transform.localScale = new Vector3(boundSize.x * 2, 0.5f, 0f);
        GameObject bottom = Instantiate(wallPrefab);
        bottom.transform.SetParent( transform );
        bottom.transform.localRotation = Quaternion.Euler(0,0,180);
        bottom.transform.localPosition = new Vector3(0, -boundSize.y, 0f);
        bottom.transform.localScale = new Vector3(boundSize.x * 2, 0.5f, 0f);
	}

    public void Score(int pnum)
    {
        // pnum must be 0 or 1, because score holds two entries.
        score[ pnum ] += 1;
        if ( pnum == 0 )
        {
            scoreCanvas.p1ScoreLabel.text = score[ pnum ].ToString();
            GetComponent<AudioSource>().PlayOneShot(scoreClip);
        } else if ( pnum == 1 )
        {
            scoreCanvas.p2ScoreLabel.text = score[ pnum ].ToString();
            GetComponent<AudioSource>().PlayOneShot(lossClip);
        }
        // The >= test ends the match on reaching winScore, for example on the fifth point when
        // winScore is 5.
        if( score[ pnum ] >= winScore )
        {
            winner = pnum;
            EndMatch();
        }
    }

    public void ResetMatch()
    {
        // Needs a spawned ball, and only the non-broken Init path creates one.
        ball.Reset();
        score[ 0 ] = 0;
        score[ 1 ] = 0;
        scoreCanvas.p1ScoreLabel.text = "0";
        scoreCanvas.p2ScoreLabel.text = "0";
    }

    public void EndMatch()
    {
        uiController.CreateMatchEndDialog(winner + 1);
    }

    public void GlitchRandomAudio()
    {
        StartCoroutine( GlitchAudioOverTime() );
    }

    /// <summary>
    /// Plays moanClip several times over about 3.1 seconds while changing the source's pitch, which
    /// also bends one-shots still playing. The pitch stays at 0.2 afterward.
    /// </summary>
    IEnumerator GlitchAudioOverTime()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.PlayOneShot(moanClip);
        audioSource.pitch = 0.3f;
        yield return new WaitForSeconds(0.5f);
        audioSource.PlayOneShot(moanClip);
        audioSource.pitch = 0.4f;
        yield return new WaitForSeconds(0.2f);
        audioSource.pitch = 0.3f;
        yield return new WaitForSeconds(0.3f);
        yield return new WaitForSeconds(0.5f);
        audioSource.PlayOneShot(moanClip);
        yield return new WaitForSeconds(1f);
        audioSource.PlayOneShot(moanClip);
        audioSource.pitch = 0.2f;
        yield return new WaitForSeconds(0.6f);
        audioSource.PlayOneShot(moanClip);
        yield return null;
    }
}
