/*
 * Steers a paddle toward the ball. Outside a dead zone of a quarter paddle height, the target is 1
 * or -1, and inside it the target is 0. vert eases toward the target over about 0.15 s, and the
 * rounded value drives Paddle.Move.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PaddleAI : MonoBehaviour
{
    public Paddle paddle;
    public Ball currentBall;
    public JesusPong jp;

    float vert;

    public void Init( JesusPong jpong)
    {
        jp = jpong;
    }

    void Update()
    {
        PopulateBall();
        if ( currentBall == null || paddle == null )
        {
            return;
        }
        float ballPos = currentBall.transform.position.y;
		float cpuPos = paddle.transform.position.y;
        float target = 0;
		if ( ballPos - cpuPos > paddle.coll.bounds.size.y / 4) 
		{
            target = 1;
        }
		else if ( ballPos - cpuPos < -paddle.coll.bounds.size.y / 4) 
		{
            target = -1;
        }
        // After rounding, Move receives only -1, 0 or 1, so the paddle starts moving only once
        // vert passes ±0.5.
        vert = Mathf.Lerp( vert, target, Time.deltaTime / 0.15f );
		float dir = Mathf.Round( vert );
		paddle.Move( dir );
	}

    void PopulateBall()
    {
        currentBall = jp.ball;
        if ( currentBall == null )
        {
            currentBall = FindObjectOfType<Ball>();
        }
    }
}
