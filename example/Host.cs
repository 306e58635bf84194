// The host's part of the game: builds the two scenes, plays frames, and turns typed commands into the
// engine's messages. Usage: dotnet run --project example [width height]
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using TQLib;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Board cells are recognised by this exact sprite object: piece() gives it to every cell,
    /// ui.block gets it too, and screen() keeps only renderers whose sprite is this one.
    /// </summary>
    public static readonly Sprite block = new Sprite("block");
    /// <summary>
    /// The camera whose rect was last printed, so screen() prints the rect once per camera, and
    /// again after a scene load creates a new one.
    /// </summary>
    static Camera shownCamera;

    public static void Main(string[] args)
    {
        // Width and height are read only when at least two arguments are given, so a single
        // argument is ignored and 1080 x 1920 is used; a bad number throws here, outside the
        // loop's catch.
        start(args.Length > 1 ? int.Parse(args[0]) : 1080, args.Length > 1 ? int.Parse(args[1]) : 1920);
        Console.Write(screen());
        // Reading stops when the game quits or when input ends, where ReadLine gives null.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            // The catch below covers bad numbers, a missing argument (a[1] past the end), a piece
            // index past the pieces on offer (from ElementAt) and an unknown verb (the
            // FormatException thrown by command); other exceptions still end the program.
            try
            {
                command(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
            {
                Console.WriteLine("commands: drag N X Y, tap N, click NAME, back, wait S");
            }
            // After a quit the board is not printed again.
            if (!Application.hasQuit) Console.Write(screen());
        }
    }

    /// <summary>
    /// Registers the scenes, loads the splash scene and plays 4 s.
    /// </summary>
    public static void start(int width, int height)
    {
        // The screen size is set before any scene is built, since buildGame centres the canvas on
        // it and screen() filters Texts by it.
        Screen.width = width;
        Screen.height = height;
        // Registration order gives the indexes: Splash is 0 and Game is 1.
        Engine.AddScene("Splash", buildSplash);
        Engine.AddScene("Game", buildGame);
        Application.LoadLevel(0);
        // 4 s is 200 frames of 0.02 s each.
        Engine.Run(4);
    }

    /// <summary>
    /// Carries out one typed command, then lets 1 s pass.
    /// </summary>
    public static void command(string line)
    {
        // Empty entries are dropped, so repeated spaces are allowed; a blank line returns before
        // the 1 s run at the end.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "drag":
                // The typed Y is lowered by 2.5 before use: "drag 0 5 7" drops the leftmost piece
                // at (5, 4.5).
                touch(int.Parse(a[1]), new Vector3(number(a[2]), number(a[3]) - 2.5f, 0));
                break;
            case "tap":
                // With no drop point, no OnMouseDrag is sent and the piece is pressed and released
                // at its own place.
                touch(int.Parse(a[1]), null);
                break;
            case "click":
                // GetMethod without binding flags finds only public methods, and the name is
                // case-sensitive; the first of the two components that has one is chosen, and
                // SendMessage then calls that name on every component of its game object.
                MonoBehaviour button = new MonoBehaviour[] { uiController.instance, Spawner.Instance }.FirstOrDefault(b => b.GetType().GetMethod(a[1]) != null);
                if (button == null) Console.WriteLine("no button " + a[1]);
                else button.gameObject.SendMessage(a[1]);
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                break;
            case "wait":
                // "wait S" plays S seconds, and the 1 s below comes on top: "wait 2" plays 150
                // frames.
                Engine.Run(number(a[1]));
                break;
            default:
                throw new FormatException();
        }
        // Every non-empty command ends with 50 frames, so tweens, Invokes and coroutines it
        // started can run.
        Engine.Run(1);
    }

    static float number(string s)
    {
        // The invariant culture makes "2.5" parse the same whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Touches the n-th draggable piece from the left; with a drop point it is held past the tap limit and dragged there.
    static void touch(int n, Vector3? drop)
    {
        // A draggable piece is an active Group whose BoxCollider2D is enabled; inactive prefabs
        // are not found. Sorting by x makes n = 0 the leftmost, and an n past the last piece
        // throws.
        Group piece = UnityEngine.Object.FindObjectsOfType<Group>().Where(g => g.GetComponent<BoxCollider2D>().enabled)
            .OrderBy(g => g.transform.position.x).ElementAt(n);
        Input.mousePosition = piece.transform.position;
        // The pointer is placed on the piece before the press, so the handlers read the piece's
        // own position.
        piece.gameObject.SendMessage("OnMouseDown");
        if (drop != null)
        {
            // No frames run between these messages, so game time stands still; only the real time
            // slept here passes between the press and the drag.
            Thread.Sleep(150);
            Input.mousePosition = drop.Value;
            piece.gameObject.SendMessage("OnMouseDrag");
        }
        // Release is always sent: at the drop point after a drag, at the piece's own position
        // after a tap.
        piece.gameObject.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// The board and the pieces as text ('#' a cell, 'x' a grey cell, '.' an empty board cell), then
    /// the Texts on screen.
    /// </summary>
    public static string screen()
    {
        StringBuilder s = new StringBuilder();
        Camera camera = Camera.main;
        if (camera != null && camera != shownCamera)
        {
            shownCamera = camera;
            s.AppendFormat(CultureInfo.InvariantCulture, "camera rect x {0} y {1} width {2} height {3}\n", camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height);
        }
        // There are 12 columns and 17 rows: board rows 0 to 11 plus rows -5 to -1 below, stored at
        // index y + 5, so y = -5 goes to index 0 and y = 11 to index 16.
        char[,] cells = new char[12, 17];
        for (int y = -5; y < 12; y++)
        {
            // Rows below the board start as spaces, board rows as '.'.
            for (int x = 0; x < 12; x++) cells[x, y + 5] = y < 0 ? ' ' : '.';
        }
        foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.sprite == block))
        {
            // Positions round to the nearest cell, so a block at x 3.6 counts as column 4; blocks
            // outside the 12 x 17 area are skipped, and a later renderer on the same cell
            // overwrites an earlier one.
            int x = Mathf.RoundToInt(r.transform.position.x), y = Mathf.RoundToInt(r.transform.position.y);
            if (x >= 0 && x < 12 && y >= -5 && y < 12) cells[x, y + 5] = r.color.Equals(Color.gray) ? 'x' : '#';
        }
        // The top row is printed first, so higher y appears higher; labels are padded to three
        // characters, such as " -5".
        for (int y = 11; y >= -5; y--)
        {
            s.Append(y.ToString().PadLeft(3)).Append(' ');
            for (int x = 0; x < 12; x++) s.Append(cells[x, y + 5]);
            s.Append('\n');
        }
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            float x = t.transform.position.x;
            // A Text is listed only when it has text and its world x lies within the screen width.
            // On a 1080 wide screen the score at canvas x -300 sits at 240 and is listed, and a
            // panel moved off screen drops out.
            if (x >= 0 && x < Screen.width && t.text != "") s.Append(t.gameObject.name + ": " + t.text + "\n");
        }
        return s.ToString();
    }

    static void buildSplash()
    {
        // All the service components share this one game object.
        GameObject keep = new GameObject("nonDestruct");
        keep.AddComponent<nonDestruct>();
        keep.AddComponent<TQ_Ads>();
        keep.AddComponent<TQ_LeaderboardManager>();
        // With one ad in the list, TQ_CrossAdManager.Start raises OnAdReceived.
        keep.AddComponent<TQ_CrossAdManager>().Ads.Add(new TQ_CrossAd { ButtonTitle = "More games", link = "market://search?q=pub:Example" });
        keep.AddComponent<TQ_RateUs>();
        keep.AddComponent<TQ_Analytics>();
        keep.AddComponent<TQ_ShareManager>();
    }

    /// <summary>
    /// With a null parent the item is a root object; a Text is added only when text is given.
    /// </summary>
    static GameObject item(string name, Transform parent, float x, float y, string text = null)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector2(x, y);
        if (text != null) g.AddComponent<Text>().text = text;
        return g;
    }

    // A prefab: an inactive piece with a cell child per offset.
    static GameObject piece(bool rotationValid, params Vector2[] offsets)
    {
        GameObject p = new GameObject("piece");
        // The prefab is switched off before its components are added, so none of them wake, and
        // FindObjectsOfType and screen() skip it until a copy is made active.
        p.SetActive(false);
        // Only the 2 x 2 square below passes false.
        p.AddComponent<Group>().rotationValid = rotationValid;
        p.AddComponent<BoxCollider2D>();
        foreach (Vector2 offset in offsets)
        {
            item("cell", p.transform, offset.x, offset.y).AddComponent<SpriteRenderer>().sprite = block;
        }
        return p;
    }

    static void buildGame()
    {
        GameObject camera = new GameObject("camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<viewPort>();

        Transform canvas = new GameObject("canvas").transform;
        // The canvas sits at the screen's middle, (540, 960) on 1080 x 1920, and its children's
        // local positions are pixel offsets from there.
        canvas.position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        GameObject background = item("background", canvas, 0, 0);
        background.AddComponent<Image>();
        background.AddComponent<changeColor>();
        canvas.gameObject.AddComponent<AudioSource>();
        // The canvas is active, so uiController's Awake and OnEnable run inside AddComponent,
        // before any field below is set; its Start comes on the next frame, after they are all
        // filled.
        uiController ui = canvas.gameObject.AddComponent<uiController>();
        ui.beep = new AudioClip("beep");
        ui.gameOver = new AudioClip("gameOver");
        ui.laser = new AudioClip("laser");
        ui.placed = new AudioClip("placed");
        ui.tap = new AudioClip("tap");
        ui.block = block;
        ui.score = item("score", canvas, -300, 850, "0").GetComponent<Text>();
        ui.highscore = item("best", canvas, 300, 850, "0").GetComponent<Text>();

        ui.gameOverPanel = item("gameOverPanel", canvas, 0, 0);
        Transform over = ui.gameOverPanel.transform;
        ui.gameOverPanelObjects = new[] { item("gameOver", over, 0, 300, "Game over"), item("newBest", over, 0, 200, "New best score!"),
            item("scored", over, 0, 100, ""), item("bestScore", over, 0, 0, "") };

        ui.RateUsPanel = item("rateUsPanel", canvas, 0, 0);
        Transform rate = ui.RateUsPanel.transform;
        item("rateUsQuestion", rate, 0, 200, "Do you enjoy the game?");
        ui.rateUsPanelButtons = new[] { item("yesEnjoyingGame", rate, -200, 100, "Yes"), item("noNotEnjoyingGame", rate, 200, 100, "No") };
        foreach (GameObject b in ui.rateUsPanelButtons) b.AddComponent<Button>();
        // These texts name the methods that "click" can send.
        ui.rateUsYesPanel = new[] { item("rateUsYes", rate, 0, 0, "Rate us on the store? rateUs / userDontWantToRate") };
        ui.rateUsNoPanel = new[] { item("rateUsNo", rate, 0, 0, "Sorry to hear that. closeRateUsScreen") };

        ui.quit = item("quit", canvas, 0, -850, "Press back again to quit");
        ui.quit.SetActive(false);
        ui.WelcomePanel = item("welcomePanel", canvas, 0, 0);
        ui.welcomeObjs = new[] { item("welcome", ui.WelcomePanel.transform, 0, 100, "Welcome!"),
            item("showTutorial", ui.WelcomePanel.transform, 0, 0, "Learn to play") };
        ui.tutorialTextPanel = item("tutorialTextPanel", canvas, 0, 500);
        GameObject helpText = item("helpText", ui.tutorialTextPanel.transform, 0, 0, "");
        // Switching the panel off also hides helpText, which is its child.
        ui.tutorialTextPanel.SetActive(false);
        ui.adbutton = item("adbutton", canvas, 0, -700);
        ui.adbuttonText = item("openStroreLink", ui.adbutton.transform, 0, 0, "").GetComponent<Text>();
        ui.adbutton.SetActive(false);

        GameObject hand = new GameObject("hand");
        hand.SetActive(false);
        hand.AddComponent<SpriteRenderer>().sprite = new Sprite("hand");
        // As with uiController, Spawner wakes inside AddComponent, before groups, holders,
        // helpText and hand are assigned.
        Spawner spawner = new GameObject("spawner").AddComponent<Spawner>();
        // The five shapes are a single cell, a vertical pair, a 2 x 2 square, a vertical line of
        // three and an L of three.
        spawner.groups = new[] {
            piece(true, new Vector2(0, 0)),
            piece(true, new Vector2(0, 0), new Vector2(0, 1)),
            piece(false, new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1)),
            piece(true, new Vector2(0, -1), new Vector2(0, 0), new Vector2(0, 1)),
            piece(true, new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1)) };
        // Three root holders sit at x 2, 6 and 10 on y -7, below the board.
        spawner.ObjHolders = new[] { item("holder", null, 2, -7).transform, item("holder", null, 6, -7).transform, item("holder", null, 10, -7).transform };
        spawner.helpText = helpText;
        spawner.hand = hand;
    }
}
