/*
 * Drives the game through text commands passed to Game.Run (frames, hold and release of an input,
 * click on a labelled button, type, axis), then checks shared engine state: Engine.scene,
 * Engine.played, Engine.log, Time.timeScale and the live objects found by type. Most tests jump to
 * a node with GoTo, advance a counted number of frames and assert on what that node's scene has
 * done. Helpers wrap the frame stepping, and Send places the ball by hand so a test can aim it at
 * a side or a paddle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, each run from the start as example/ builds and joins it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so Game.Start runs before each one and every test
    /// begins at the game's start.
    /// </summary>
    public JobTests()
    {
        Game.Start();
    }

    /// <summary>
    /// Commands run in the given order. Afterwards, any line of Engine.log that contains
    /// "Exception" fails the test, even when every command returned normally.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Run(command);
        }
        Assert.DoesNotContain(Engine.log, line => line.Contains("Exception"));
    }

    /// <summary>
    /// For example, Frames(55) sends the command "frames 55".
    /// </summary>
    static void Frames(int n)
    {
        Run("frames " + n);
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    // Runs until the node changes from the one running, at most max frames.
    static int FramesUntilNodeChanges(int max)
    {
        // The return value is the number of frames counted. A change on the 150th frame gives 150,
        // and no change gives max, so an InRange check on the result also catches a node that
        // never ends.
        int start = Game.Node().id;
        int frames = 0;
        while (frames < max && Game.Node().id == start)
        {
            Frames(1);
            frames++;
        }
        return frames;
    }

    /// <summary>
    /// The three frames after the choice give the queued scene change time to happen before tests
    /// look up the new node's objects.
    /// </summary>
    static void GoTo(int node)
    {
        Frames(1);
        Find<GameControl>().NextNodeChosen(node);
        Frames(3);
    }

    /// <summary>
    /// The direction has no y part. For example, (-7.9, 3, -1) starts near the left edge, heading
    /// left.
    /// </summary>
    static void Send(Ball ball, float x, float y, float dirX)
    {
        ball.transform.position = new Vector3(x, y);
        ball.dir = new Vector3(dirX, 0);
    }

    [Fact]
    public void StartPlaysTheFirstNodeInTheMainScene()
    {
        Frames(2);
        Assert.StartsWith("node 0 (VideoData), scene Main", Game.Run("show"));
        Assert.NotNull(Find<UIInputController>());
        Assert.NotNull(EventSystem.current);
        // An unknown command returns a message rather than throwing.
        Assert.StartsWith("Unknown command", Game.Run("jump"));
    }

    [Fact]
    public void UnitsMoveOnToTheirNextNode()
    {
        Frames(1);
        // The first node lasts about 150 frames. The range allows two frames either way.
        Assert.InRange(FramesUntilNodeChanges(200), 148, 152);
        Frames(2);
        Assert.Equal("Pong", Engine.scene);
        // Finishing the Pong unit by hand moves on to node 2 in the KickMe scene.
        Find<GameSceneUnit>().FinishGame();
        Frames(2);
        Assert.Equal(2, Game.Node().id);
        Assert.Equal("KickMe", Engine.scene);
        GoTo(5);
        FramesUntilNodeChanges(250);
        Assert.Equal(0, Game.Node().id);
    }

    [Fact]
    public void BallLeavingASideScoresAndWinScoreEndsTheMatch()
    {
        GoTo(1);
        Ball ball = Find<Ball>();
        ScoreCanvas score = Find<ScoreCanvas>();
        // From x -7.9 heading left, the ball leaves the left side within 55 frames. Player 2
        // scores, "loss" plays and the ball comes back near the centre.
        Send(ball, -7.9f, 3, -1);
        Frames(55);
        Assert.Equal("1", score.p2ScoreLabel.text);
        Assert.Contains("loss", Engine.played);
        Assert.InRange(ball.transform.position.x, -1, 1);
        // Five goals for player 1 reach the winning score, which plays "score", opens the win
        // dialog and sets timeScale to 0.
        for (int i = 1; i <= 5; i++)
        {
            Send(ball, 7.9f, 3, 1);
            Frames(55);
            Assert.Equal(i.ToString(), score.p1ScoreLabel.text);
        }
        Assert.Contains("score", Engine.played);
        Assert.Equal("You've won. Shall we move on or try again?", Find<ConfirmDialog>().questionLabel.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayerPaddleMovesWithTheAxisAndStopsAtTheBound()
    {
        GoTo(1);
        Run("axis Vertical 1");
        // After 100 frames at full axis, the paddle sits at its upper bound near y 3.5.
        Frames(100);
        Assert.InRange(Find<PaddleController>().paddle.transform.position.y, 3.4f, 3.6f);
    }

    [Fact]
    public void ComputerPaddleFollowsTheBallOutsideItsDeadZone()
    {
        GoTo(1);
        Ball ball = Find<Ball>();
        Transform computer = Find<PaddleAI>().paddle.transform;
        // At y 0.4 the ball is inside the computer paddle's dead zone, so the paddle stays at 0.
        // At y 3 it moves toward the ball.
        Send(ball, 0, 0.4f, 1);
        Frames(20);
        Assert.Equal(0, computer.position.y);
        Send(ball, 0, 3, 1);
        Frames(30);
        Assert.InRange(computer.position.y, 1, 3);
    }

    [Fact]
    public void PaddleHitBouncesTheBallByItsOffsetBleedsAndMoansForASpan()
    {
        GoTo(1);
        Ball ball = Find<Ball>();
        Paddle player = Find<PaddleController>().paddle;
        Engine.played.Clear();
        // The ball reaches the player paddle from the front. The hit 0.5 off the centre turns
        // dir.y to 0.64 to three places, adds one Blood child to the paddle, and plays "flesh" and
        // then the moan.
        Send(ball, -6, 0.5f, -1);
        Frames(6);
        Assert.Equal(1, ball.dir.x);
        Assert.Equal(0.64f, ball.dir.y, 3);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Blood" && t.parent == player.transform);
        Assert.Equal("flesh", Engine.played[0]);
        Assert.StartsWith("moan", Engine.played[1]);
        AudioSource moan = player.GetComponent<AudioSource>();
        Assert.True(moan.isPlaying);
        // The moan has stopped within the next 45 frames.
        Frames(45);
        Assert.False(moan.isPlaying);
    }

    [Fact]
    public void BallTouchingAPaddleFromBehindPassesThrough()
    {
        GoTo(1);
        Ball ball = Find<Ball>();
        // The ball starts at x -7.9 moving right, so it touches the left paddle from behind. Its
        // direction is kept and no "flesh" plays.
        Send(ball, -7.9f, 0, 1);
        Frames(5);
        Assert.Equal(1, ball.dir.x);
        Assert.DoesNotContain("flesh", Engine.played);
    }

    [Fact]
    public void BrokenMatchRollsTheTumbleweedPastTheBoundAndMovesOn()
    {
        // Node 4 is the broken match. It has no ball, the camera glitches, and the moan plays at
        // pitch 0.3.
        GoTo(4);
        Assert.Null(Find<Ball>());
        Assert.True(Find<MainCamera>().isGlitching);
        Frames(100);
        Assert.Contains("moan at pitch 0.3", Engine.played);
        // Once the tumbleweed has passed, node 5 stops the glitch and leaves the paddles
        // non-kinematic. That node then returns to node 0 within 250 frames.
        FramesUntilNodeChanges(3000);
        Assert.Equal(5, Game.Node().id);
        Assert.False(Find<MainCamera>().isGlitching);
        Assert.All(Object.FindObjectsOfType<Paddle>(), paddle => Assert.False(paddle.GetComponent<Rigidbody2D>().isKinematic));
        FramesUntilNodeChanges(250);
        Assert.Equal(0, Game.Node().id);
    }

    [Fact]
    public void EndDialogTriesAgainOrMovesOn()
    {
        GoTo(1);
        JesusPong jp = Find<JesusPong>();
        for (int i = 0; i < 5; i++)
        {
            // Five points for index 1 make the player lose.
            jp.Score(1);
        }
        Assert.StartsWith("You've lost.", Find<ConfirmDialog>().questionLabel.text);
        // "Try again" resets the scores and the ball to the origin, restores timeScale and closes
        // the dialog.
        Run("click Try again");
        Assert.Equal("0", Find<ScoreCanvas>().p2ScoreLabel.text);
        Assert.Equal(Vector3.zero, Find<Ball>().transform.position);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find<ConfirmDialog>());
        for (int i = 0; i < 5; i++)
        {
            jp.Score(0);
        }
        // After a win, this button moves on to the KickMe scene within two frames.
        Run("click I have awoken");
        Frames(2);
        Assert.Equal("KickMe", Engine.scene);
    }

    [Fact]
    public void QuitDialogOpensOnceClosesOnNoAndQuitsOnYes()
    {
        // Quit is pressed twice while the dialog is open, but only one dialog exists. The dialog
        // also pauses time.
        Run("frames 2", "hold Quit", "frames 1", "release Quit", "frames 1", "hold Quit", "frames 1");
        Assert.Equal("Are you certain???", Assert.Single(Object.FindObjectsOfType<ConfirmDialog>()).questionLabel.text);
        Assert.Equal(0, Time.timeScale);
        // Quit is released here so that the next hold counts as a new press.
        Run("click NO", "release Quit", "frames 1");
        Assert.Null(Find<ConfirmDialog>());
        Assert.Equal(1, Time.timeScale);
        Run("hold Quit", "frames 1", "click YES");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FirstTierAsksForMoreThanFiveThenGoesToItsNode()
    {
        GoTo(2);
        // Tier 1 rejects an empty amount and exactly 5. The amount must be more than five, so 5.01
        // is thanked and the game goes to the Loader scene.
        Run("click Tier 1");
        AmountDialog dialog = Find<AmountDialog>();
        Assert.True(dialog.amountPanelObject.activeSelf);
        Run("click OK");
        Assert.True(dialog.errorPanelObject.activeSelf);
        Run("click OK", "type 5", "click OK");
        Assert.True(dialog.errorPanelObject.activeSelf);
        Run("click OK", "type 5.01", "click OK");
        Assert.True(dialog.thanksPanelObject.activeSelf);
        Run("click OK", "frames 2");
        Assert.Equal("Loader", Engine.scene);
    }

    [Fact]
    public void OtherTiersThankAtOnceAndCancelHidesTheDialog()
    {
        // Without a scene unit the screen still builds its buttons.
        Frames(1);
        // KickMe is loaded directly, not through a node.
        SceneManager.LoadScene("KickMe");
        Frames(2);
        Assert.Equal(3, Object.FindObjectsOfType<AnswerButton>().Length);
        GoTo(2);
        Run("click Tier 2");
        AmountDialog dialog = Find<AmountDialog>();
        Assert.True(dialog.thanksPanelObject.activeSelf);
        Run("click Cancel");
        Assert.False(dialog.gameObject.activeSelf);
        // A second Tier 2 choice, confirmed, leads to node 4, where a Tumbleweed exists.
        Run("click Tier 2", "click OK", "frames 3");
        Assert.Equal(4, Game.Node().id);
        Assert.NotNull(Find<Tumbleweed>());
    }

    [Fact]
    public void LoaderFillsThenMovesOn()
    {
        GoTo(3);
        // After 600 frames the bar is between 0.3 and 0.6 full. The node changes between 400 and
        // 800 frames later.
        Frames(600);
        LoaderBar loader = Find<LoaderBar>();
        Assert.EndsWith(" seconds remain", loader.timeText.text);
        Assert.InRange(loader.slider.value, 0.3f, 0.6f);
        Assert.InRange(FramesUntilNodeChanges(1000), 400, 800);
        Assert.Equal(4, Game.Node().id);
    }

    [Fact]
    public void CheatFinishesTheCurrentUnitOncePerHold()
    {
        GoTo(5);
        // Holding I, V and G together finishes node 5 and goes to 0. Holding on does not finish 0
        // as well, but releasing V and pressing it again finishes 0 and goes to 1.
        Run("hold I", "hold V", "hold G", "frames 3");
        Assert.Equal(0, Game.Node().id);
        Run("release V", "frames 1", "hold V", "frames 1");
        Assert.Equal(1, Game.Node().id);
    }

    [Fact]
    public void ConfigsHandTheirValuesToPaddleAndBall()
    {
        // The configs give the computer paddle speed 5, dir -1 and the Blood prefab. They give the
        // ball speed 6 and an image parented to the ball itself.
        GoTo(1);
        Paddle computer = Find<PaddleAI>().paddle;
        Assert.Equal(5, computer.speed);
        Assert.Equal(-1, computer.dir);
        Assert.Equal("Blood", computer.bloodPrefab.name);
        Ball ball = Find<Ball>();
        Assert.Equal(6, ball.speed);
        Assert.Equal(ball.transform, ball.imgTrans.parent);
    }
}
