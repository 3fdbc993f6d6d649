// Does the engine's part: registers the scenes, builds them and the prefabs in code as the scene and
// prefab files would hold them (art is blank placeholders), and turns typed commands into frames,
// input and the screen printed as text.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Prefabs and the shared clip are built once by Start and read by every scene builder, so each
/// scene load wires fresh live objects to the same assets.
/// </summary>
public static class Game
{
    static GameObject ballPrefab, wallPrefab, tumbleweedPrefab, bloodPrefab, dialogPrefab, cursorPrefab, answerPrefab, amountDialogPrefab;
    static AudioClip moan;

    /// <summary>
    /// Order matters: Reset clears live objects and scenes left by an earlier run, the prefabs must
    /// exist before any builder reads them, and every scene must be registered before Load looks
    /// one up.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        moan = new AudioClip("moan", 5.5f);
        // Build holds Awake until BuildPrefabs returns, and by then Prefab has marked each object
        // as an asset, so no prefab component ever gets Awake; only the copies made from them do.
        Engine.Build(BuildPrefabs);
        // Keys must match the scene names GameControl's nodes load (Pong, KickMe, Loader); a name
        // with no entry makes Load throw.
        Engine.scenes["Main"] = MainScene;
        Engine.scenes["Pong"] = PongScene;
        Engine.scenes["KickMe"] = KickMeScene;
        Engine.scenes["Loader"] = LoaderScene;
        // Main is built now, but its GameControl gets Start, and so starts node 0, only on the
        // first Step.
        Engine.Load("Main");
    }

    /// <summary>
    /// Each prefab is finished before Prefab is called on it, since Prefab marks only the children
    /// present at that moment; a child added afterwards would stay a live object.
    /// </summary>
    static void BuildPrefabs()
    {
        bloodPrefab = Engine.Prefab(new GameObject("Blood"));
        wallPrefab = Engine.Prefab(new GameObject("Wall"));

        GameObject ball = new GameObject("Ball");
        ball.AddComponent<CircleCollider2D>().radius = 0.25f;
        ball.AddComponent<AudioSource>();
        Ball b = ball.AddComponent<Ball>();
        b.fleshSound = new AudioClip("flesh", 0.5f);
        BallConfig config = ball.AddComponent<BallConfig>();
        config.speed = 6;
        // Copy remaps references that point inside the copied hierarchy, so in each spawned ball
        // config.ball and imgTrans point at that ball's own Ball and Image.
        config.ball = b;
        config.imgTrans = UI("Image", ball.transform).transform;
        ballPrefab = Engine.Prefab(ball);

        GameObject weed = new GameObject("Tumbleweed");
        // The body is on the root and the collider on the Image child; Engine.Enter walks up to
        // the body, so Tumbleweed on the root also gets OnTriggerEnter2D when the image is hit.
        weed.AddComponent<Rigidbody2D>().isKinematic = true;
        GameObject image = UI("Image", weed.transform);
        image.AddComponent<BoxCollider2D>();
        weed.AddComponent<Tumbleweed>().imgTrans = image.transform;
        tumbleweedPrefab = Engine.Prefab(weed);

        GameObject dialog = UI("Dialog", null);
        ConfirmDialog cd = dialog.AddComponent<ConfirmDialog>();
        cd.questionLabel = Label(dialog.transform, "");
        cd.optionPanel = UI("Options", dialog.transform).transform;
        dialogPrefab = Engine.Prefab(dialog);

        // Captions start empty, so a copy whose text is never set is matched by "click" only when
        // the argument is empty.
        Button cursor = MakeButton(null, "");
        CursorButton cursorButton = cursor.gameObject.AddComponent<CursorButton>();
        cursorButton.button = cursor;
        cursorButton.text = cursor.GetComponentInChildren<Text>();
        cursorPrefab = Engine.Prefab(cursor.gameObject);

        Button answer = MakeButton(null, "");
        answer.gameObject.AddComponent<AnswerButton>().text = answer.GetComponentInChildren<Text>();
        answerPrefab = Engine.Prefab(answer.gameObject);

        GameObject amount = UI("Amount Dialog", null);
        AmountDialog ad = amount.AddComponent<AmountDialog>();
        ad.amountPanelObject = UI("Amount Panel", amount.transform);
        ad.questionLabel = Label(ad.amountPanelObject.transform, "");
        ad.input = UI("Input", ad.amountPanelObject.transform).AddComponent<InputField>();
        ad.okButton = MakeButton(ad.amountPanelObject.transform, "OK");
        ad.cancelButton = MakeButton(ad.amountPanelObject.transform, "Cancel");
        ad.errorPanelObject = UI("Error Panel", amount.transform);
        ad.errorOkButton = MakeButton(ad.errorPanelObject.transform, "OK");
        ad.thanksPanelObject = UI("Thanks Panel", amount.transform);
        ad.thanksOkButton = MakeButton(ad.thanksPanelObject.transform, "OK");
        ad.thanksCancelButton = MakeButton(ad.thanksPanelObject.transform, "Cancel");
        amountDialogPrefab = Engine.Prefab(amount);
    }

    static void MainScene()
    {
        new GameObject("Main Camera").AddComponent<MainCamera>();
        // The EventSystem is a child of this overlay, so once OverlayMetaCanvas keeps the overlay,
        // Load's sweep of unkept root objects spares the EventSystem too.
        GameObject overlay = UI("Overlay Canvas", null);
        overlay.AddComponent<OverlayMetaCanvas>();
        UI("EventSystem", overlay.transform).AddComponent<EventSystem>();

        GameObject ui = new GameObject("UI Input");
        UIInputController controller = ui.AddComponent<UIInputController>();
        controller.quitDialogPrefab = controller.endMatchDialogPrefab = dialogPrefab;
        controller.quitCursorPrefab = controller.endMatchCursorPrefab = cursorPrefab;
        controller.quitDialogOptionsScript = ui.AddComponent<QuitDialogOptionsScript>();

        GameObject control = new GameObject("Game Control");
        GameControl gameControl = control.AddComponent<GameControl>();
        // GameControl's Start builds its node list from these three clips, so they must be set
        // here, before the first Step.
        gameControl.movieTexture = new MovieTexture("intro movie", 3);
        gameControl.movieAudioClip = new AudioClip("intro sound", 3);
        gameControl.audioClip = new AudioClip("voice", 4);
        control.AddComponent<Cheats>();
    }

    static void PongScene()
    {
        new GameObject("Main Camera").AddComponent<MainCamera>();
        GameObject pong = new GameObject("JesusPong");
        pong.AddComponent<AudioSource>();
        JesusPong jp = pong.AddComponent<JesusPong>();
        jp.boundSize = new Vector2(8, 4.5f);
        jp.ballPrefab = ballPrefab;
        jp.wallPrefab = wallPrefab;
        jp.tumbleweedPrefab = tumbleweedPrefab;
        jp.moanClip = moan;
        jp.scoreClip = new AudioClip("score", 1);
        jp.lossClip = new AudioClip("loss", 1);

        GameObject canvas = UI("Score Canvas", null);
        jp.scoreCanvas = canvas.AddComponent<ScoreCanvas>();
        jp.scoreCanvas.p1ScoreLabel = Label(canvas.transform, "0");
        jp.scoreCanvas.p2ScoreLabel = Label(canvas.transform, "0");

        // The player sits on the left with dir 1 and a PaddleController; the computer sits on the
        // right with dir -1 and holds the PaddleAI that JesusPong keeps.
        Paddle player = MakePaddle("Player Paddle", -7, 1);
        player.gameObject.AddComponent<PaddleController>().paddle = player;
        Paddle computer = MakePaddle("Computer Paddle", 7, -1);
        jp.ai = computer.gameObject.AddComponent<PaddleAI>();
        jp.ai.paddle = computer;

        new GameObject("End Match Options").AddComponent<EndMatchDialogOptionsScript>();
    }

    /// <summary>
    /// Each paddle gets a 0.5 by 2 box, a kinematic body, its own AudioSource and a PaddleConfig
    /// that points back at its Paddle; Show notes a paddle whose body is later made non-kinematic.
    /// </summary>
    static Paddle MakePaddle(string name, float x, float dir)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 2);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        go.AddComponent<AudioSource>();
        Paddle paddle = go.AddComponent<Paddle>();
        paddle.moanClip = moan;
        PaddleConfig config = go.AddComponent<PaddleConfig>();
        config.speed = 5;
        config.dir = dir;
        config.bloodPrefab = bloodPrefab;
        config.paddle = paddle;
        return paddle;
    }

    static void KickMeScene()
    {
        GameObject canvas = UI("Canvas", null);
        GameObject screen = new GameObject("KickMe");
        screen.AddComponent<AudioSource>();
        KickMe kickMe = screen.AddComponent<KickMe>();
        kickMe.answerPrefab = answerPrefab;
        kickMe.answerPanel = UI("Answers", canvas.transform).transform;
        kickMe.dialogPrefab = amountDialogPrefab;
        kickMe.overlayCanvas = canvas;
        kickMe.Ugh11Clip = new AudioClip("ugh 1", 1);
        kickMe.Ugh22Clip = new AudioClip("ugh 2", 1);
        kickMe.Ugh31Clip = new AudioClip("ugh 3", 1);
    }

    static void LoaderScene()
    {
        GameObject canvas = UI("Canvas", null);
        LoaderBar loader = canvas.AddComponent<LoaderBar>();
        loader.timeText = Label(canvas.transform, "");
        loader.slider = UI("Slider", canvas.transform).AddComponent<Slider>();
    }

    /// <summary>
    /// Every UI object gets a RectTransform from the start; with a null parent it is a root, which
    /// the next Load ends unless something keeps it.
    /// </summary>
    static GameObject UI(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        return go;
    }

    static Text Label(Transform parent, string text)
    {
        Text label = UI("Text", parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// MakeButton(p, "OK") gives an object named "OK Button" with a Text child reading "OK"; click
    /// and Show look for that child's text.
    /// </summary>
    static Button MakeButton(Transform parent, string label)
    {
        GameObject go = UI(label + " Button", parent);
        Label(go.transform, label);
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// Returns the live unit's data, trying video, then audio, then game scene, or null when none
    /// is live; the cast gives the ?? chain the common type UnitData.
    /// </summary>
    public static UnitData Node()
    {
        return Object.FindObjectOfType<VideoUnit>()?.data ?? (UnitData)Object.FindObjectOfType<AudioUnit>()?.data ?? Object.FindObjectOfType<GameSceneUnit>()?.data;
    }

    /// <summary>
    /// Splits only at the first space, so "type 12 50" passes "12 50" whole as the argument; every
    /// command but show returns an empty string unless it fails.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames":
                // Stops early once the game quits; a count that is not an integer throws, and
                // Program prints the message.
                for (int i = int.Parse(rest); i > 0 && !Engine.quit; i--)
                {
                    Engine.Step();
                }
                return "";
            case "hold":
                // Step copies held into Input.before at the end of each frame, so a name held here
                // is missing from before until the next frame has ended.
                Input.held.Add(rest);
                return "";
            case "release":
                Input.held.Remove(rest);
                return "";
            case "axis":
                string[] axis = rest.Split(' ');
                // Expects a name and a number, as in "axis Vertical 0.5"; the invariant culture
                // makes the dot the decimal mark on any system, and a missing number throws.
                Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                return "";
            case "click":
                // Takes the first button found whose caption contains the argument, so part of a
                // word matches and an empty argument matches any button; prefab buttons are assets
                // and are not found.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.GetComponentInChildren<Text>().text.Contains(rest));
                if (button == null)
                {
                    return "No visible button says " + rest + "\n";
                }
                button.onClick.Invoke();
                return "";
            case "type":
                // Throws when nothing is selected or the selected object has no InputField;
                // Program then prints the error.
                EventSystem.current.currentSelectedGameObject.GetComponent<InputField>().text = rest;
                return "";
            case "show":
                return Show();
            default:
                return "Unknown command: " + line + "\n";
        }
    }

    /// <summary>
    /// Prints one line per live object of each kind, then the clips played and messages logged, and
    /// clears both lists, so each show covers only what happened since the previous one.
    /// </summary>
    static string Show()
    {
        StringBuilder s = new StringBuilder();
        UnitData node = Node();
        s.AppendLine($"node {node?.id} ({node?.GetType().Name}), scene {Engine.scene}, time scale {Time.timeScale}");
        foreach (ScoreCanvas score in Object.FindObjectsOfType<ScoreCanvas>())
        {
            s.AppendLine($"score {score.p1ScoreLabel.text} : {score.p2ScoreLabel.text}");
        }
        foreach (ConfirmDialog dialog in Object.FindObjectsOfType<ConfirmDialog>())
        {
            s.AppendLine($"dialog: {dialog.questionLabel.text} [{string.Join("] [", dialog.optionStrings)}]");
        }
        foreach (AmountDialog amount in Object.FindObjectsOfType<AmountDialog>())
        {
            // First throws when none of the three panels is active, so AmountDialog must keep one
            // of them shown while it exists.
            GameObject panel = new[] { amount.amountPanelObject, amount.errorPanelObject, amount.thanksPanelObject }.First(p => p.activeSelf);
            s.AppendLine($"amount dialog: {panel.name}, amount '{amount.input.text}'");
        }
        foreach (AnswerButton answer in Object.FindObjectsOfType<AnswerButton>())
        {
            // Prints only the first line of the trimmed caption, e.g. " Tier 1\n$5" gives "Tier
            // 1".
            s.AppendLine($"button: {answer.text.text.Trim().Split('\n')[0]} -> node {answer.idAssoc}");
        }
        foreach (LoaderBar loader in Object.FindObjectsOfType<LoaderBar>())
        {
            s.AppendLine($"loader: {loader.timeText.text}, bar {loader.slider.value:0.00}");
        }
        foreach (Ball ball in Object.FindObjectsOfType<Ball>())
        {
            s.AppendLine($"ball at {ball.transform.position}");
        }
        foreach (Paddle paddle in Object.FindObjectsOfType<Paddle>())
        {
            bool physics = !paddle.GetComponent<Rigidbody2D>().isKinematic;
            s.AppendLine($"{paddle.name} at {paddle.transform.position}{(physics ? ", handed to physics" : "")}");
        }
        foreach (Tumbleweed tumbleweed in Object.FindObjectsOfType<Tumbleweed>())
        {
            s.AppendLine($"tumbleweed at {tumbleweed.transform.position}");
        }
        foreach (MainCamera camera in Object.FindObjectsOfType<MainCamera>())
        {
            s.AppendLine("glitch " + (camera.isGlitching ? "on" : "off"));
        }
        s.AppendLine("played: " + string.Join(", ", Engine.played));
        s.AppendLine("log: " + string.Join(" | ", Engine.log));
        Engine.played.Clear();
        Engine.log.Clear();
        return s.ToString();
    }
}
