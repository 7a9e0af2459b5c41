// The scene the editor would load: every object the game's scripts are wired to, each field set, and
// each button a tk2dUIItem named after the message it sends, under the panel that shows it. Art and
// sound are blank placeholders; Level_1 to Level_24 share one placeholder layout (see README.md).
using System;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Engine.Load holds back Awake and OnEnable while Build runs, so every script has its fields
    /// set before it first wakes; afterwards only objects active in the scene are woken.
    /// </summary>
    public static void Load(string[] debugScripts) { Engine.Load(() => Build(debugScripts)); }

    static void Build(string[] debugScripts)
    {
        // It sits at z -10 and carries the tag that Camera.main goes by in the engine; Tap and
        // Swipe reach it that way.
        var camera = Obj("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dUICamera>();
        // The four views start inactive, so their scripts stay asleep until one is shown; ViewMng
        // gets them in this order.
        GameObject enter = View("EnterGame"), chose = View("ChoseLevel"), main = View("MainGame"), end = View("EndGame");

        var sdk = Obj("EasySDK");
        var easySDK = sdk.AddComponent<EasySDK>();
        easySDK.andGameObject = sdk;
        easySDK.endGameObj = end;
        easySDK.choseLevel = chose;
        easySDK.shareimg = new Texture2D(64, 64);
        // There is one clip per name of SoundMng.soundName, ordered by the enum's values, so with
        // default numbering clip i is named after value i.
        Obj("SoundMng").AddComponent<SoundMng>().sound = Array.ConvertAll(Enum.GetNames(typeof(SoundMng.soundName)), n => new AudioClip(n));
        var viewMng = Obj("ViewMng").AddComponent<ViewMng>();
        viewMng.ViewObjs = new[] { enter, chose, main, end };
        Obj("ClickMng").AddComponent<ClickMng>();
        Obj("LevelOprater").AddComponent<LevelOprater>();
        var cutter = Obj("Cutter");
        cutter.tag = "_mouse";
        cutter.AddComponent<Rmove>();
        Box(cutter, 0.5f, 0.5f, false);
        cutter.AddComponent<TrailRenderer>();
        cutter.AddComponent<Rigidbody>().isKinematic = true;

        var shopObj = Obj("Shop");
        var shop = shopObj.AddComponent<Shop>();
        shop.shopCandyPoketObj = Obj("ShopCandyPocket", shopObj);
        // The pack buttons sit under the ShopCandyPocket panel but send to the Shop object: hiding
        // the panel keeps them from taps, and Shop's methods named after them get the clicks.
        foreach (var pack in new[] { "Btn_0_1", "Btn_1", "Btn_2", "Btn_3", "Btn_4", "Btn_5", "Btn_6", "Btn_8", "Btn_Back" })
            Button(pack, shop.shopCandyPoketObj, shopObj);
        shop.shopUnlockedLevelObj = Obj("ShopUnlockedLevel", shopObj);
        Button("BtnClick2_10", shop.shopUnlockedLevelObj, shopObj);
        Button("BtnClick2_Back", shop.shopUnlockedLevelObj, shopObj);

        var enterGame = enter.AddComponent<EnterGame>();
        enterGame.red_rope = Sprite(Obj("red_rope", enter), "red_rope");
        enterGame.EnterObj = Obj("Enter", enter);
        Button("BtnClick_Enter_Start", enterGame.EnterObj, enter);
        Button("BtnClick_Enter_Music", enterGame.EnterObj, enter);
        enterGame.IntroductionObj = Obj("Introduction", enter);
        Button("BtnClick_Introduction_GO", enterGame.IntroductionObj, enter);

        var levelChose = chose.AddComponent<LevelChoseMng>();
        // The prefab is kept out of the scene; a copy made by Instantiate has these fields pointed
        // at its own children.
        levelChose.Button_Prefab = LevelButton();
        levelChose.BtnsContainer = Obj("BtnsContainer", chose).transform;
        // Both shop panels live under Shop, not under a view: this one belongs to the level
        // chooser, and the candy pocket panel is the main game's buyObj below.
        levelChose.shopObj = shop.shopUnlockedLevelObj;
        Button("BtnClick_shop", chose, chose);

        var mainGame = main.AddComponent<MainGameMng>();
        mainGame.red_rope = Sprite(Obj("red_rope", main), "red_rope");
        mainGame.FailedObj = Text(Obj("Failed", main), "Failed").gameObject;
        mainGame.levelNameTM = Text(Obj("LevelName", main));
        mainGame.scoreInLevelTM = Text(Obj("Time", main));
        mainGame.TipConfirmQuickPassObj = Obj("TipConfirmQuickPass", main);
        Button("Btn_QuickPassFirstUseCancel", mainGame.TipConfirmQuickPassObj, main);
        mainGame.buyObj = shop.shopCandyPoketObj;
        // One text mesh is shared by the main game and ViewMng.
        mainGame.numberOfPocketTm = viewMng.inGameTm = Text(Obj("PocketCount", main));
        var pocket = Obj("CandyPocket", main);
        pocket.AddComponent<SpriteRenderer>();
        var candyPocket = pocket.AddComponent<CandyPocket>();
        candyPocket.sprite1 = new Sprite("pocket1");
        candyPocket.sprite2 = new Sprite("pocket2");
        foreach (var message in new[] { "BtnClick_Music", "BtnClick_Replay", "BtnClick_BackToLevelChose", "Btn_QuickPass" })
            Button(message, main, main);

        var endGame = end.AddComponent<EndGameMng>();
        endGame.buyObj = Obj("BuyNext", end);
        Button("BtnCLick_BuyNext", endGame.buyObj, end);
        Button("BtnClick_BuyCancel", endGame.buyObj, end);
        // Each game-over panel is placed at the from position given with it, 8 above and 8 below
        // the centre.
        endGame.positionGameOver1From = new Vector3(0, 8, 0);
        endGame.gameOver1 = Obj("gameOver1", end, 0, 8);
        endGame.positionGameOver2From = new Vector3(0, -8, 0);
        endGame.gameOver2 = Obj("gameOver2", end, 0, -8);
        // The three stars sit at x -1.5, 0 and 1.5, with the middle one raised to y 1.3.
        endGame.star1 = Sprite(Obj("star1", end, -1.5f, 1), "star");
        endGame.star2 = Sprite(Obj("star2", end, 0, 1.3f), "star");
        endGame.star3 = Sprite(Obj("star3", end, 1.5f, 1), "star");
        endGame.scoreInGameTM = Text(Obj("Score", end));
        endGame.recordThisLevel = Text(Obj("Record", end));
        endGame.starParticle = Draw<ParticleSystem>(Obj("starParticle", end));
        foreach (var message in new[] { "BtnClick_BackToMain", "BtnClick_Restart", "BtnClick_NextLevel" })
            Button(message, end, end);

        // Each level is built on its own, so the 24 are separate trees with one layout. Register
        // takes each out of the scene, and Resources.Load("Level_7") returns that tree, while an
        // unregistered name gives null.
        for (int i = 1; i <= 24; i++) Resources.Register("Level_" + i, Level("Level_" + i));

        // Each argument gets its own root object named after it. One is made even for an unknown
        // name, which only logs an error, and a name given twice makes two.
        foreach (var script in debugScripts)
        {
            var debug = Obj(script);
            switch (script)
            {
                case "DeleteAll": debug.AddComponent<DeleteAll>(); break;
                case "TestControler": debug.AddComponent<TestControler>().choseLevel = chose; break;
                case "Demo": debug.AddComponent<Demo>(); break;
                case "tk2dDemoButtonController":
                    debug.AddComponent<tk2dDemoButtonController>();
                    // The demo buttons sit under the debug object and send to its script.
                    foreach (var message in new[] { "SpinLeft", "SpinRight", "StopSpinning" }) Button(message, debug, debug);
                    break;
                case "tk2dDemoReloadController":
                    debug.AddComponent<tk2dDemoReloadController>();
                    Button("Reload", debug, debug);
                    break;
                default: Debug.LogError("no debug script " + script); break;
            }
        }
    }

    // A level button: its label and star strip are children; a tap sends OnBtnClick to itself.
    static GameObject LevelButton()
    {
        var button = new GameObject("LevelButton");
        var level = button.AddComponent<btnLevel>();
        level.btnBG = Sprite(button, "open");
        level.textTM = Text(Obj("Label", button));
        level.starSprite = Draw<tk2dClippedSprite>(Obj("Stars", button));
        Item(button, button, "OnBtnClick");
        // It is taken out of the roots only after its children are attached; they go with it.
        Engine.Asset(button);
        return button;
    }

    // The candy hangs on the rope above the character; a swipe across the rope at y 4 in the first
    // seconds drops it into the mouth. The two wave rods below the character kick back a candy that
    // misses it.
    static GameObject Level(string name)
    {
        var level = new GameObject(name);
        // The ball is at y 2.5; its rope sprite at local y 1.5 sits at world y 4, level with the
        // Rope trigger.
        var ball = Obj("Ball", level, 0, 2.5f);
        ball.AddComponent<BallControl>();
        ball.AddComponent<Rigidbody>();
        Box(ball, 0.6f, 0.6f, false);
        Sprite(ball, "candy");
        Sprite(Obj("Sprite0", ball), "knot");
        Sprite(Obj("Sprite1", ball, 0, 1.5f), "rope");
        ball.AddComponent<FixedJoint>();
        var rope = Obj("Rope", level, 0, 4);
        rope.AddComponent<TriggerControl>().White = ball;
        // A 0.4 by 2 trigger centred at (0, 4) spans x -0.2 to 0.2 and y 3 to 5.
        Box(rope, 0.4f, 2, true);
        var character = Obj("Character", level);
        character.AddComponent<CharacterControl>();
        Draw<tk2dSpriteAnimator>(character);
        // A 2 by 1.5 trigger at the origin covers x -1 to 1 and y -0.75 to 0.75.
        Box(character, 2, 1.5f, true);
        character.AddComponent<Move_Character>();
        var rod = Obj("WaveRod", level, -0.4f, -3);
        rod.AddComponent<Wave_Rod>();
        var rod1 = Obj("WaveRod1", level, 0.4f, -3);
        rod1.AddComponent<Wave_Rod1>();
        // Each rod, at y -3 and x -0.4 or 0.4, gets the 1 by 1.5 trigger first and the 0.8 by 0.4
        // solid box second, so GetComponent<BoxCollider> returns the trigger.
        foreach (var r in new[] { rod, rod1 })
        {
            Box(r, 1, 1.5f, true);
            Box(r, 0.8f, 0.4f, false);
        }
        return level;
    }

    static GameObject View(string name)
    {
        var view = Obj(name);
        // While Engine.Load runs, this only clears the flag and no OnDisable is sent.
        view.SetActive(false);
        return view;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // Parenting keeps the world position, so localPosition is set after it; the x, y and z
        // given are thus relative to the parent.
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Draw<T>(GameObject go) where T : Component, new()
    {
        // The Renderer comes first and stays enabled; Host.Show reads it to print hidden and
        // otherwise lists the drawn component.
        go.AddComponent<Renderer>();
        return go.AddComponent<T>();
    }

    static tk2dSprite Sprite(GameObject go, string sprite)
    {
        var drawn = Draw<tk2dSprite>(go);
        drawn.SetSprite(sprite);
        return drawn;
    }

    static tk2dTextMesh Text(GameObject go, string text = "")
    {
        var drawn = Draw<tk2dTextMesh>(go);
        drawn.text = text;
        return drawn;
    }

    /// <summary>
    /// The button object is named after its message and placed under the panel; its clicks go to
    /// target.
    /// </summary>
    static void Button(string message, GameObject panel, GameObject target) { Item(Obj(message, panel), target, message); }

    static void Item(GameObject button, GameObject target, string message)
    {
        var item = button.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = message;
    }

    static void Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
    }
}
