// The host's part, which Unity plays on a phone: builds scene 0 (variant: default, admob, adtest, splashtest),
// scene 1 and the prefabs in code as the scene and prefab files would hold them (blank art), steps frames on
// the game clock and reads the player's input from standard input, one command a line:
// wait SECONDS | click NAME | drag DY | key P | pause | resume | quit
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    /// <summary>
    /// One frame of the game clock, 1/30 s; wait, click, drag and key advance the engine only in
    /// whole steps of this length.
    /// </summary>
    const float Frame = 1 / 30f;

    static void Main(string[] args)
    {
        // With no argument the variant is "default". An unknown variant builds the same splash as
        // default, but with GameAd.isAutoLoadAll set, because that check only compares against
        // "default".
        string variant = args.Length > 0 ? args[0] : "default";
        // Builders are registered before the first LoadScene so it can build scene 0, and the
        // lambda carries the chosen variant into it.
        SceneManager.builders[0] = () => Splash(variant);
        SceneManager.builders[1] = Game;
        SceneManager.LoadScene(0);
        string line;
        // Input ends at the end of the stream or at a line that is just quit after trimming; both
        // paths reach the same closing echo and Application.Quit.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Words are split on single spaces. A command not in the switch advances no frame and
            // only shows the screen.
            string[] cmd = line.Trim().Split(' ');
            Debug.Flush();
            Console.WriteLine("> " + line.Trim());
            switch (cmd[0])
            {
                case "wait":
                    // The half-frame margin turns the seconds into the nearest whole number of
                    // frames despite float sums: wait 1 stops below 1 - 1/60, so t runs from 0 to
                    // 29/30 and steps exactly 30 frames.
                    for (float t = 0; t < float.Parse(cmd[1]) - Frame / 2; t += Frame)
                    {
                        Engine.Step(Frame);
                    }
                    break;
                case "click":
                    // Only an active and enabled button whose name matches exactly can be clicked,
                    // so buttons on hidden panels are skipped; the first match wins.
                    Button b = Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == cmd[1] && x.isActiveAndEnabled);
                    if (b == null)
                    {
                        Console.WriteLine("no button " + cmd[1]);
                    }
                    // The following frame is stepped even when no button matched.
                    b?.onClick.Invoke();
                    Engine.Step(Frame);
                    break;
                case "drag":
                    // A drag presses at the screen centre and holds for one frame, moves by DY
                    // screen heights (negative moves down) and steps, then releases and steps
                    // again.
                    Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                    Input.SetMouse(true);
                    Engine.Step(Frame);
                    // On the frame after the press, GameController shifts the figure by the move
                    // over Screen.height times shiftSpeed: drag 0.25 with shiftSpeed 2 stretches
                    // it by 0.5.
                    Input.mousePosition.y += float.Parse(cmd[1]) * Screen.height;
                    Engine.Step(Frame);
                    Input.SetMouse(false);
                    Engine.Step(Frame);
                    break;
                case "key":
                    // The argument is a KeyCode member name such as P; Enum.Parse throws on a name
                    // it does not know.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1]));
                    Engine.Step(Frame);
                    break;
                case "pause":
                case "resume":
                    // Pause and resume step no frame, and the screen is shown at once.
                    Engine.Pause(cmd[0] == "pause");
                    break;
            }
            // The screen is printed after every command, known or not.
            Show();
        }
        Debug.Flush();
        Console.WriteLine("> quit");
        Application.Quit();
    }

    // What the screen shows: the active UI by panel, and the figure.
    static void Show()
    {
        Debug.Flush();
        // Each screen starts with realtimeSinceStartup to two decimals and the current timeScale.
        Console.WriteLine("  t=" + Time.realtimeSinceStartup.ToString("F2") + " timeScale=" + Time.timeScale);
        Dictionary<string, List<string>> panels = new Dictionary<string, List<string>>();
        // Every Graphic or Button is grouped under its top UI object, the child of a root:
        // btn_Start under StartPanel under Canvas is listed under StartPanel. An object with both
        // a Text and a Button, such as btn_Skip, is listed once per component.
        foreach (Component c in Object.FindObjectsOfType<Component>().Where(c => c is Graphic || c is Button))
        {
            Transform top = c.transform;
            // Climbing stops at the object whose parent is a root, so a root or a child of a root
            // is its own group.
            while (top.parent != null && top.parent.parent != null)
            {
                top = top.parent;
            }
            if (!panels.ContainsKey(top.name))
            {
                panels[top.name] = new List<string>();
            }
            Text text = c as Text;
            Image image = c as Image;
            // A Text shows its string in quotes and an Image its fillAmount to two decimals. Any
            // other Graphic, or a Button, shows its name in brackets.
            string s = text != null ? c.name + " \"" + text.text + "\"" : image != null ? c.name + " " + image.fillAmount.ToString("F2") : "[" + c.name + "]";
            // Only a Graphic carrying a mesh effect, such as text_Level with its UIGradient, gets
            // the colours of its first two vertices added.
            if (c.GetComponent<BaseMeshEffect>() != null && c is Graphic)
            {
                List<UIVertex> v = ((Graphic)c).Vertices();
                s += " (gradient " + v[0].color + " to " + v[1].color + ")";
            }
            panels[top.name].Add(s);
        }
        foreach (var p in panels)
        {
            Console.WriteLine("  " + p.Key + ": " + string.Join(" | ", p.Value));
        }
        // One line per Player: its world position, its scale as width and height, and the
        // PlayerData energy, with (special) while IsSpecialState is set.
        foreach (Player player in Object.FindObjectsOfType<Player>())
        {
            Vector3 s = player.transform.localScale;
            Console.WriteLine("  figure at " + player.transform.position + ", shape " + s.x.ToString("F2") + " wide x " + s.y.ToString("F2") + " tall, energy " + PlayerData.GetInstance().Energy + (PlayerData.GetInstance().IsSpecialState ? " (special)" : ""));
        }
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        // With worldPositionStays false, every later localPosition is relative to the parent; a
        // null parent leaves the object at the root.
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go;
    }

    static T Ui<T>(string name, Transform parent) where T : Component
    {
        // RectTransform is listed before T, so every UI object is made with a RectTransform.
        return Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    // A child for each unset UI field of c, named as the field.
    static T Fill<T>(T c, Transform under = null) where T : Component
    {
        // Only public fields that are still null are filled, so fields set beforehand, such as
        // timeoutLoad and admob on GameSplashAd, are kept. Value fields and fields of other types
        // are left alone.
        foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
        {
            Type t = f.FieldType;
            if (typeof(Graphic).IsAssignableFrom(t) || t == typeof(Button) || t == typeof(Transform) || t == typeof(GameObject))
            {
                // Children go under under when it is given, otherwise under c itself. A GameObject
                // field takes the new object, a Transform field its transform, and a Graphic or
                // Button field a new component of the field's exact type.
                GameObject go = Make(f.Name, under ?? c.transform, typeof(RectTransform));
                f.SetValue(c, t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t));
            }
        }
        return c;
    }

    static UITimeout Timeout(string name, Transform parent, float seconds)
    {
        // The timeout's own UI fields are filled under it before its length in seconds is set.
        UITimeout timeout = Fill(Ui<UITimeout>(name, parent));
        timeout.timeout = seconds;
        return timeout;
    }

    static void Splash(string variant)
    {
        // Every variant starts with a root Canvas, even splashtest, which adds only
        // MopubNativeSplashTest beside it.
        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        if (variant == "splashtest")
        {
            Make("MopubNativeSplashTest", null, typeof(MopubNativeSplashTest));
            return;
        }
        GameNet net = Make("GameNet", null, typeof(GameNet)).GetComponent<GameNet>();
        net.gameAd = Make("GameAd", net.transform, typeof(GameAd)).GetComponent<GameAd>();
        net.gameAn = Make("GameAn", net.transform, typeof(GameAn)).GetComponent<GameAn>();
        // GameNet keeps its references to GameAd and GameAn while their objects are switched off.
        net.gameAd.gameObject.SetActive(false);
        net.gameAn.gameObject.SetActive(false);
        Make("UmengManager", null, typeof(UmengManager));
        // Auto loading is off only for the default variant.
        net.gameAd.isAutoLoadAll = variant != "default";
        if (variant == "admob")
        {
            GameSplashAd splash = Ui<GameSplashAd>("GameSplashAd", canvas);
            splash.timeoutLoad = Timeout("timeoutLoad", splash.transform, 3);
            splash.admob = Fill(Ui<AdMobNativeView>("admob", splash.transform));
            splash.admob.adUnitId = "YOUR_ADMOB_NATIVE_AD_UNIT_ID";
            Fill(splash.admob, splash.admob.goContent.transform);
            // Fields still unset on the splash are created under goContent, so they hide with it
            // at the end of this branch.
            Fill(splash, splash.admob.goContent.transform);
            splash.timeoutClose = Timeout("timeoutClose", splash.admob.goContent.transform, 5);
            splash.admob.goContent.SetActive(false);
        }
        else if (variant == "adtest")
        {
            Fill(Ui<GameAdTest>("GameAdTest", canvas));
        }
        else
        {
            MopubNativeSplash splash = Ui<MopubNativeSplash>("MopubNativeSplash", canvas);
            // The default splash gets only a 5 second UITimeout as its child.
            splash.timeout = Timeout("UITimeout", splash.transform, 5);
        }
    }

    static T Panel<T>(string name, Transform canvas, bool active) where T : Component
    {
        // Fill runs before SetActive, so even a hidden panel already holds all its UI children.
        T panel = Fill(Ui<T>(name, canvas));
        ((RectTransform)panel.transform).sizeDelta = new Vector2(1080, 1920);
        // Of the panels Game makes, only StartPanel starts active.
        panel.gameObject.SetActive(active);
        return panel;
    }

    static void Game()
    {
        // Prefabs must run first: GameController.Start builds the level by loading these pieces by
        // name, and the EffectManager fields below load effect objects that Prefabs registers.
        Prefabs();
        GameObject player = Make("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Player));
        player.tag = "Player";
        // With BoxCollider's default size of 1, this centre makes the box span y 0 to 1, from the
        // figure's origin upward.
        player.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        Make("ShiftTrans", player.transform);
        Make("SpecialEffect", player.transform, typeof(ParticleSystem));
        GameController game = Make("GameController", null, typeof(GameController)).GetComponent<GameController>();
        game.player = player.GetComponent<Player>();
        game.cameraCtrl = Make("Main Camera", null, typeof(CameraCtrl)).GetComponent<CameraCtrl>();
        // CameraCtrl follows this transform and turns with it.
        game.cameraCtrl.target = player.transform;
        EffectManager effects = Make("EffectManager", null, typeof(EffectManager)).GetComponent<EffectManager>();
        effects.coinGetEffect = Resources.Load<GameObject>("Effect_CoinGet");
        effects.strucExplodeEffect = Resources.Load<GameObject>("Effect_StrucExplode");
        Make("ScreenCut", null, typeof(ScreenCut));

        // GameController shows and hides the panels under this Canvas by name through UIManager.
        Transform canvas = Make("Canvas", null, typeof(RectTransform), typeof(UIManager)).transform;
        StartPanel start = Panel<StartPanel>("StartPanel", canvas, true);
        // btn_Start is added as a child outside Fill and wired to StartPanel.StartGame, so the
        // command click btn_Start begins play.
        Ui<Button>("btn_Start", start.transform).onClick.AddListener(start.StartGame);
        // btn_NotVibrate, made by Fill, is hidden.
        start.btn_NotVibrate.gameObject.SetActive(false);
        MainPanel main = Panel<MainPanel>("MainPanel", canvas, false);
        ((RectTransform)main.text_Level.transform).sizeDelta = new Vector2(300, 80);
        // The gradient runs from orange-red (1, 0.2, 0) to yellow (1, 0.9, 0); Show prints it
        // through the first two vertices.
        main.text_Level.gameObject.AddComponent<UIGradient>().gradient = new Gradient
        {
            colorKeys = new[] { new GradientColorKey(new Color(1, 0.2f, 0), 0), new GradientColorKey(new Color(1, 0.9f, 0), 1) }
        };
        Panel<PausePanel>("PausePanel", canvas, false);
        // btn_Skip gets a Text reading Skip on the same object as its Button, so Show lists it
        // twice.
        Panel<RevivePanel>("RevivePanel", canvas, false).btn_Skip.gameObject.AddComponent<Text>().text = "Skip";
        Panel<RestartPanel>("RestartPanel", canvas, false);
        Panel<NextPanel>("NextPanel", canvas, false).gameObject.AddComponent<UIBoxCollider>();
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        // Every box has a Renderer and a BoxCollider whose size is the one given. It is tagged
        // Untagged by default and is solid unless trigger is set.
        GameObject go = Make(name, parent, typeof(BoxCollider), typeof(Renderer));
        go.transform.localPosition = position;
        go.tag = tag;
        go.GetComponent<BoxCollider>().size = size;
        go.GetComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    // A level piece; child 0 of a straight one is its road, starting 0.23 below the surface, its mesh
    // modelled lying along Y, its length 10 along the piece's forward.
    static Transform Piece(string name, SubstanceType type, bool solid = true)
    {
        // The piece is a root object kept in Resources under its name, from which
        // GameController.BuildLevel loads and copies it.
        GameObject piece = new GameObject(name, typeof(Substance));
        piece.GetComponent<Substance>().type = type;
        Resources.Add(name, piece);
        if (SubstanceType.Straight == type || SubstanceType.DownStraight == type)
        {
            // The road box is 4 wide, 0.46 thick and 10 long. Placed 0.23 down with its collider
            // centre moved 5 forward, it spans y -0.46 to 0 and z 0 to 10.
            GameObject road = Box("Road", piece.transform, new Vector3(0, -0.23f, 0), new Vector3(4, 0.46f, 10));
            road.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5);
            // When solid is false the road collider is off, which leaves the bridge rails as the
            // only ground.
            road.GetComponent<BoxCollider>().enabled = solid;
            road.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(4, 10, 0.46f)) };
        }
        return piece.transform;
    }

    // A wall in the middle of a piece: pieces tagged Structure around a hole of the given size.
    static void Wall(string name, float holeWidth, float holeHeight)
    {
        // The wall is an untagged trigger holding a Structure, 4 wide, 3 tall and 0.6 deep at z 5;
        // its raised centre makes it span y 0 to 3.
        Transform wall = Box("Structure", Piece(name, SubstanceType.Straight), new Vector3(0, 0, 5), new Vector3(4, 3, 0.6f), "Untagged", true).transform;
        wall.GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);
        wall.gameObject.AddComponent<Structure>();
        // Each side post fills the space from the road edge to the hole: WallTall's 0.6 hole gives
        // posts 1.7 wide, from x -2 to -0.3 and from 0.3 to 2.
        float side = 2 - holeWidth / 2;
        Box("Left", wall, new Vector3(-2 + side / 2, 1.5f, 0), new Vector3(side, 3, 0.4f), "Structure");
        Box("Right", wall, new Vector3(2 - side / 2, 1.5f, 0), new Vector3(side, 3, 0.4f), "Structure");
        // The top fills from the hole's height up to 3: for WallTall it is centred at 2.4 and 1.2
        // tall, spanning 1.8 to 3.
        Box("Top", wall, new Vector3(0, (holeHeight + 3) / 2, 0), new Vector3(holeWidth, 3 - holeHeight, 0.4f), "Structure");
    }

    static void Prefabs()
    {
        Piece("Straight", SubstanceType.Straight);
        Piece("DownStraight", SubstanceType.DownStraight);
        Wall("WallTall", 0.6f, 1.8f);
        Wall("WallWide", 1.8f, 0.6f);
        Transform coins = Piece("Coins", SubstanceType.Straight);
        for (int i = 0; i < 5; i++)
        {
            // Five trigger coins sit at height 0.5 and at z 2, 3.5, 5, 6.5 and 8, each inside its
            // own child Coin0 to Coin4.
            Box("Coin", Make("Coin" + i, coins).transform, new Vector3(0, 0.5f, 2 + i * 1.5f), new Vector3(0.6f, 0.6f, 0.3f), "Untagged", true);
        }
        // Two rails with a gap between them that only a wide figure spans.
        Transform bridge = Piece("Bridge", SubstanceType.Straight, false);
        // Each rail spans from 0.7 to 2 out from the centre, leaving a 1.4 gap from x -0.7 to 0.7;
        // both are tagged Bridge.
        Box("Rail", bridge, new Vector3(-1.35f, -0.23f, 5), new Vector3(1.3f, 0.46f, 10), "Bridge");
        Box("Rail", bridge, new Vector3(1.35f, -0.23f, 5), new Vector3(1.3f, 0.46f, 10), "Bridge");
        // Turn pieces: entering along +z the left turn leaves along -x, entering along -x the right turn
        // leaves along +z; the turn trigger's child 0 is the ground of the new heading.
        Transform left = Piece("LeftTurn", SubstanceType.LeftTurn);
        // The left turn's road spans x -12.31 to 2 and z 0 to 7.25. Its trigger at z 2.8 is tagged
        // LeftTurn, and Ground sits at piece position (-6, 0, 5.25), on the road surface.
        Box("Road", left, new Vector3(-5.155f, -0.23f, 3.625f), new Vector3(14.31f, 0.46f, 7.25f));
        Make("Ground", Box("Turn", left, new Vector3(0, 0.5f, 2.8f), new Vector3(4, 1, 0.5f), "LeftTurn", true).transform).transform.localPosition = new Vector3(-6, -0.5f, 2.45f);
        Transform right = Piece("RightTurn", SubstanceType.RightTurn);
        // The right turn's road spans x 3.25 to 10.5 and z -2 to 12.31. Its RightTurn trigger sits
        // at x 8.2, and Ground at piece position (5.25, 0, 6).
        Box("Road", right, new Vector3(6.875f, -0.23f, 5.155f), new Vector3(7.25f, 0.46f, 14.31f));
        Make("Ground", Box("Turn", right, new Vector3(8.2f, 0.5f, 0), new Vector3(0.5f, 1, 4), "RightTurn", true).transform).transform.localPosition = new Vector3(-2.95f, -0.5f, 6);
        // The finish line is a 4 wide trigger tagged FinishLine, one unit into the Finish piece.
        Box("FinishLine", Piece("Finish", SubstanceType.Straight), new Vector3(0, 0.5f, 1), new Vector3(4, 1, 0.3f), "FinishLine", true);
        GameObject smash = new GameObject("Particle_Smash", typeof(ParticleSystem), typeof(Renderer));
        Resources.Add("Particle_Smash", smash);
        foreach (string name in new[] { "Effect_CoinGet", "Effect_StrucExplode" })
        {
            // Game loads these two into EffectManager.coinGetEffect and strucExplodeEffect.
            Resources.Add(name, new GameObject(name, typeof(ParticleSystem), typeof(SelfDesrtoy)));
        }
    }
}
