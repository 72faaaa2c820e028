// The console host: does Unity's part on the engine stand-in. It registers the six scenes in build order,
// each built in code with the objects and fields that the scripts use (art is a blank placeholder), opens
// Menu, then reads one command a line: click NAME [N] (flips a toggle where no button has that name),
// swipe left|right|up|down, slide NAME VALUE, wait SECONDS, show, quit.
using System;
using System.Linq;
using System.Reflection;
using ElnoLia;
using ElnoLia.Options;
using ElnoLia.Player;
using ElnoLia.Shop;
using ElnoLia.Track;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using VacuumShaders.CurvedWorld.Water;
using Environment = ElnoLia.Player.Environment;

public static class Host
{
    /// <summary>
    /// Reads commands until input ends or Do returns false for quit; Open runs first so that a
    /// scene is loaded before the first command looks for objects.
    /// </summary>
    public static void Main()
    {
        Open();
        string line;
        while ((line = Console.ReadLine()) != null && Do(line)) { }
    }

    /// <summary>Registers the scenes once and opens the menu.</summary>
    public static void Open()
    {
        // The guard makes a second Open reuse the scenes already registered instead of adding all
        // six again; only the load of Menu repeats.
        if (SceneManager.sceneCountInBuildSettings == 0)
        {
            Engine.AddScene(Scenes.Menu, Menu);
            Engine.AddScene(Scenes.Loading, () => Add<LoadingUI>("Loading"));
            Engine.AddScene(Scenes.Game, Game);
            Engine.AddScene(Scenes.Shop, Shop);
            Engine.AddScene(Scenes.Options, Options);
            Engine.AddScene(Scenes.Stats, Stats);
        }
        // One Engine.Step follows the load, as one follows most commands.
        SceneManager.LoadScene(Scenes.Menu);
        Engine.Step();
    }

    public static bool Do(string line)
    {
        // Runs of spaces are dropped, so "click  Play" gives the same two words as "click Play"; a
        // blank line returns true without stepping.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "click":
                // The optional third word picks among same-named objects, so "click Sound 2"
                // presses the second active match that Find returns; without it the first match is
                // used.
                int n = w.Length > 2 ? int.Parse(w[2]) : 1;
                Button button = Find<Button>(w[1], n);
                // Toggles are tried only when no active button has the name, so a button wins over
                // a toggle of the same name.
                Toggle toggle = button == null ? Find<Toggle>(w[1], n) : null;
                // Setting isOn goes through the toggle's setter, so its onValueChanged listeners
                // run, which is how the shop's SkinsTab toggle reaches ShopUI.SkinsActive.
                if (toggle != null) toggle.isOn = !toggle.isOn;
                else if (button == null || !button.interactable) Engine.Print("No button " + w[1] + " to press");
                else button.onClick.Invoke();
                // A missing or non-interactable button only prints a message, yet the engine still
                // steps once.
                Engine.Step();
                break;
            case "swipe":
                // Each direction gives a 200-unit drag on one axis, for example left is (-200, 0)
                // and up is (0, 200); any other word leaves both at 0.
                float x = w[1] == "left" ? -200 : w[1] == "right" ? 200 : 0, y = w[1] == "down" ? -200 : w[1] == "up" ? 200 : 0;
                Engine.Swipe(new Vector2(x, y));
                // The swipe is followed by four steps, where the click and slide commands take
                // one.
                Engine.Step(4);
                break;
            case "slide":
                Slider slider = Find<Slider>(w[1]);
                // The value is parsed with the invariant culture, so it needs a dot as decimal
                // mark, as in "slide PlayerSpeed 0.5", whatever the machine's locale; it is set
                // through the slider's value, so the listener added by Sld runs.
                if (slider == null) Engine.Print("No slider " + w[1]);
                else slider.value = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture);
                Engine.Step();
                break;
            case "wait":
                // The wait becomes a whole number of steps: seconds divided by Engine.FrameTime,
                // rounded to the nearest integer with a midpoint going to the even neighbour, so a
                // wait below half a frame time steps nothing.
                Engine.Step((int)Math.Round(double.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) / Engine.FrameTime));
                break;
            case "show":
                Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                // Only Text components on objects active in the hierarchy are printed, in
                // Engine.SceneObjects order, each as its object name and its text.
                foreach (Text text in Engine.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null))
                    Console.WriteLine(text.name + ": " + text.text);
                break;
            case "quit":
                return false;
            default:
                // Any unknown first word prints this help and keeps the loop going.
                Console.WriteLine("Commands: click NAME [N], swipe left|right|up|down, slide NAME VALUE, wait SECONDS, show, quit");
                break;
        }
        return true;
    }

    /// <summary>The n-th active object of that name (a copy's "(Clone)" aside) that has a T.</summary>
    public static T Find<T>(string name, int n = 1) where T : Component
    {
        // A copy named with "(Clone)" matches its base name too. n counts from 1: with n = 2,
        // Skip(1) passes over the first match; n of 1 or less gives the first; asking past the
        // last match gives null.
        return Engine.SceneObjects.Where(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)"))
            .Select(g => g.GetComponent<T>()).Where(c => c != null).Skip(n - 1).FirstOrDefault();
    }

    private static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        // Every object gets a RectTransform, so scene objects and UI objects are built the same
        // way and can hang under a canvas.
        GameObject g = new GameObject(name, typeof(RectTransform));
        // worldPositionStays false keeps local values, so a localPosition set afterwards is
        // relative to the parent.
        if (parent != null) g.transform.SetParent(parent, false);
        // Passing active false creates objects such as the pickup and death effects hidden.
        g.SetActive(active);
        return g;
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // Returns only the new component; its gameObject and transform stay reachable through it.
        return Obj(name, parent).AddComponent<T>();
    }

    private static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    private static Button Btn(string name, Transform parent, UnityAction click)
    {
        Button b = Add<Button>(name, parent);
        // The Image becomes the button's target graphic, the visual a UI button tints when
        // pressed.
        b.targetGraphic = b.gameObject.AddComponent<Image>();
        b.onClick.AddListener(click);
        return b;
    }

    private static Slider Sld(string name, Transform parent, UnityAction changed)
    {
        Slider s = Add<Slider>(name, parent);
        // The lambda drops the slider's float, so the GameSettings handlers are called with no
        // argument.
        s.onValueChanged.AddListener(v => changed());
        return s;
    }

    private static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        // Needs a parameterless constructor; only the name is set, so these assets carry no
        // content.
        return new T { name = name };
    }

    private static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        // Names are numbered from zero: Assets<Mesh>("SkinMesh", 3) gives SkinMesh0, SkinMesh1 and
        // SkinMesh2.
        return Enumerable.Range(0, count).Select(i => Asset<T>(name + i)).ToArray();
    }

    private static SoundButton SoundButton(Transform parent)
    {
        // SoundButton is made with new, not added as a component; it bundles an image under the
        // parent with the on and off sprites.
        return new SoundButton { SoundImage = Add<Image>("SoundImage", parent), OnSprite = Asset<Sprite>("SoundOn"), OffSprite = Asset<Sprite>("SoundOff") };
    }

    private static void Currency(Transform parent)
    {
        // Menu and Shop both call this, so both scenes hold Diamonds, Coins and HighScore texts
        // next to the controller.
        CurrencyMenuController c = Add<CurrencyMenuController>("Currency", parent);
        c.HardCurText = Txt("Diamonds", parent);
        c.SoftCurText = Txt("Coins", parent);
        c.ScoreText = Txt("HighScore", parent);
    }

    private static void Menu()
    {
        // Every UI object of the menu hangs under one Canvas; MenuUI's fields are filled just
        // after it is added.
        Transform canvas = Obj("Canvas").transform;
        MenuUI menu = Add<MenuUI>("MenuUI", canvas);
        menu.soundButton = SoundButton(canvas);
        Btn("Play", canvas, menu.StartGame);
        Btn("Shop", canvas, menu.SwitchShop);
        Btn("Options", canvas, menu.SwitchOptions);
        Btn("Stats", canvas, menu.SwitchStats);
        Btn("Sound", canvas, menu.SwitchSound);
        // MenuUI gets two fade animations, one for the buttons and one for the logo.
        menu.FadeOutAnimations = new[] { Add<Animation>("ButtonsFade", canvas), Add<Animation>("LogoFade", canvas) };
        Currency(canvas);

        PressMeWindow window = Add<PressMeWindow>("PressMeWindow", canvas);
        // The window starts hidden; the PressMe button shows it and its Close button hides it
        // again.
        window.gameObject.SetActive(false);
        menu.PressMeButton = (RectTransform)Btn("PressMe", canvas, () => window.gameObject.SetActive(true)).transform;
        menu.PlacesForPressMe = (RectTransform)Obj("PlacesForPressMe", canvas).transform;
        // Three place markers inside PlacesForPressMe, at x -300, 0 and 300, all at y 200.
        for (int i = 0; i < 3; i++) Obj("Place" + i, menu.PlacesForPressMe).transform.localPosition = new Vector3(-300 + 300 * i, 200, 0);
        // The row is built at the root rather than under the window, then turned into
        // NamePositionPrefab; its Link button calls OpenLink on that row.
        PositonNameitem row = Add<PositonNameitem>("Row");
        row.NameText = Txt("Name", row.transform);
        row.PositionText = Txt("Position", row.transform);
        Btn("Link", row.transform, row.OpenLink);
        window.NamePositionPrefab = Engine.Prefab(row.gameObject);
        window.NamesParent = Obj("Names", window.transform).transform;
        // Names, Positions and LInLinks are matched by index, so all three hold five entries in
        // the same order, each link built from the lowercased name.
        window.Names = new[] { "Anna", "Boris", "Clara", "Dmitri", "Elena" };
        window.Positions = new[] { "Code", "Art", "Music", "Design", "Tests" };
        window.LInLinks = window.Names.Select(n => "https://www.linkedin.com/in/" + n.ToLowerInvariant()).ToArray();
        Btn("ShareFB", window.transform, window.ShareFB);
        Btn("ShareTwitter", window.transform, window.ShareTwitter);
        Btn("RateApp", window.transform, window.RateApp);
        Btn("Close", window.transform, () => window.gameObject.SetActive(false));

        StoryController story = Add<StoryController>("Story", canvas);
        story.GoOutAnim = story.gameObject.AddComponent<Animation>();
        Txt("StoryText", story.transform, "Long ago, the runner set out...");
        story.ButtonContinue = Btn("Continue", story.transform, story.CloseCanvas).gameObject;
        // ButtonContinue starts inactive, so "click Continue" finds nothing until the story shows
        // it.
        story.ButtonContinue.SetActive(false);

        // SoundManager sits at the scene root, outside the canvas.
        SoundManager sounds = Add<SoundManager>("SoundManager");
        // Reflection collects every public static field of Sounds; each must hold a string or the
        // cast throws, and Distinct keeps one AudioClip per name when two fields share a value.
        sounds.Clips = typeof(Sounds).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null))
            .Distinct().Select(n => new AudioClip(n)).ToArray();
    }

    private static ElementPrefab Element<T>(string name, int layer, float size) where T : ElementPrefab
    {
        // The element is the root object and its trigger a child, which is why PlayerCollision and
        // MagnetCollision reach the element through GetComponentInParent.
        T element = Add<T>(name);
        GameObject body = Obj(name + "Collider", element.transform);
        // The child's layer decides how the runner treats the element: coin, wall or power-up.
        body.layer = layer;
        BoxCollider box = body.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // A size of 0.2 gives a 0.2-unit cube, the same as the runner's own trigger box.
        box.size = Vector3.one * size;
        // The prefab is returned as ElementPrefab whatever T was, so a caller that needs the
        // subtype casts it.
        return Engine.Prefab(element);
    }

    private static TrackPart Piece(string name, params (ElementPrefab prefab, float x, float y, float z)[] elements)
    {
        TrackPart part = Add<TrackPart>(name);
        // EndPoint sits 10 units ahead along z; the element positions given to the pieces below
        // run from 2 to 8, inside that span.
        part.EndPoint = Obj("EndPoint", part.transform).transform;
        part.EndPoint.localPosition = new Vector3(0, 0, 10);
        // Each tuple becomes a PrefabSpawner child at its local position; with no tuples, as for
        // InitialTrack, the part gets an empty spawner array.
        part.prefabs = elements.Select(e =>
        {
            PrefabSpawner spawner = Add<PrefabSpawner>("Spawner", part.transform);
            spawner.Prefab = e.prefab;
            spawner.transform.localPosition = new Vector3(e.x, e.y, e.z);
            return spawner;
        }).ToArray();
        return Engine.Prefab(part);
    }

    private static void Game()
    {
        Transform player = Obj("Player").transform;
        // PlayerMovement sits on the Player root, while the animator, collider and PlayerCollision
        // sit on the Character child.
        PlayerMovement movement = player.gameObject.AddComponent<PlayerMovement>();
        movement.CharacterTransform = Obj("Character", player).transform;
        movement.CharacterTransform.gameObject.layer = Layers.Player;
        movement.CharacterAnimator = movement.CharacterTransform.gameObject.AddComponent<Animator>();
        // The trigger box on Character is what makes its trigger calls reach PlayerCollision on
        // the same object.
        BoxCollider body = movement.CharacterTransform.gameObject.AddComponent<BoxCollider>();
        body.isTrigger = true;
        body.size = Vector3.one * 0.2f;
        movement.CharacterTransform.gameObject.AddComponent<PlayerCollision>();
        movement.CameraMovementTransform = Obj("CameraMovement", player).transform;
        // The camera chain is CameraMovement two units behind the player, then CameraRotation,
        // then CameraShaker holding Main Camera, so movement, rotation and shake each have their
        // own transform.
        movement.CameraMovementTransform.localPosition = new Vector3(0, 0, -2);
        movement.CameraTransform = Obj("CameraRotation", movement.CameraMovementTransform).transform;
        movement.CameraShakerTransform = Obj("CameraShaker", movement.CameraTransform).transform;
        Add<Camera>("Main Camera", movement.CameraShakerTransform);
        // Three skin meshes and nine skin materials, named by Assets.
        movement.SkinsMeshes = Assets<Mesh>("SkinMesh", 3);
        movement.SkinsMaterials = Assets<Material>("SkinMaterial", 9);

        PlayerPrefab skin = Add<PlayerPrefab>("Player1");
        skin.Animator = skin.gameObject.AddComponent<Animator>();
        skin.Trail = Add<ParticleSystem>("Trail", skin.transform);
        skin.Center = Obj("Center", skin.transform).transform;
        skin.Shield = Obj("Shield", skin.transform);
        skin.PickUpCoin = Obj("PickUpCoin", skin.transform, false);
        skin.DeathParticles = Obj("DeathParticles", skin.transform, false);
        skin.MagnetParticles = Obj("MagnetParticles", skin.transform, false);
        skin.Mesh = Add<SkinnedMeshRenderer>("Mesh", skin.transform);
        // The skin prefab is registered as a resource under PlayerSkins/Player1 rather than placed
        // in the scene.
        Engine.AddResource("PlayerSkins/Player1", Engine.Prefab(skin.gameObject));

        Add<MyPrefabPool>("Pool");
        ElementPrefab coin = Element<CoinPrefab>("Coin", Layers.Coin, 0.2f);
        // Walls use the ElementPrefab base type itself; HitObstacle only hides them through
        // SetActive.
        ElementPrefab wall = Element<ElementPrefab>("Wall", Layers.Wall, 0.2f);
        TrackManager track = Add<TrackManager>("TrackManager");
        track.InitialTrack = Piece("InitialTrack").gameObject;
        PowerUpType[] powers = { PowerUpType.Boost, PowerUpType.Magnet, PowerUpType.Turbo, PowerUpType.Shield, PowerUpType.Bounce, PowerUpType.Diamond };
        // One track group per power-up type, six in all, each holding a single part named after
        // its type, such as TrackBoost.
        track.Groups = powers.Select(type =>
        {
            // The cast holds because Element<PowerUpPrefab> added a PowerUpPrefab; the name
            // follows the type, as in MagnetPowerUp.
            PowerUpPrefab power = (PowerUpPrefab)Element<PowerUpPrefab>(type + "PowerUp", Layers.Power, 0.2f);
            power.Type = type;
            // Coins in the left lane, a wall in the middle one, the power-up in the right one; all on the bottom track.
            TrackPart part = Piece("Track" + type, (coin, -0.25f, -0.45f, 2), (coin, -0.25f, -0.45f, 4), (coin, -0.25f, -0.45f, 6),
                (coin, -0.25f, -0.45f, 8), (wall, 0, -0.45f, 5), (power, 0.25f, -0.45f, 5));
            // The wall and the power-up share z 5, so at that depth the middle lane is blocked
            // while the right lane holds the pickup.
            return new TrackGroup { Tracks = new[] { part }, TrackCount = 2 };
        }).ToArray();

        Transform hud = Obj("HUD").transform;
        ScoreManager score = Add<ScoreManager>("ScoreManager", hud);
        score.ScoreText = Txt("Score", hud);
        score.CoinsText = Txt("CoinCount", hud);
        score.DiamondText = Txt("DiamondCount", hud);
        score.ScoreFactorText = Txt("ScoreFactor", hud, "1x");
        score.FactorRadialImage = Add<Image>("FactorRadial", hud);
        score.ScoreFactorAnimation = Add<Animation>("ScoreFactorAnim", hud);
        score.ScoreFactorAnimText = Txt("ScoreFactorAnimText", score.ScoreFactorAnimation.transform);
        // The factor animation and the milestone text start hidden.
        score.ScoreFactorAnimation.gameObject.SetActive(false);
        score.DistanceMailStoneAnim = Add<Animation>("MileStoneAnim", hud);
        score.DistanceMailStoneText = Txt("MileStone", hud);
        score.DistanceMailStoneText.gameObject.SetActive(false);
        // Two power-up timer panels, each with a radial image and an icon image under it.
        score.PowerUpTimers = Enumerable.Range(0, 2).Select(i =>
        {
            GameObject panel = Obj("PowerUpTimer" + i, hud);
            return new PowerUpTimerUI { PowerUpPanel = panel, PuTimerRadialImage = Add<Image>("Radial", panel.transform), PowerUpImage = Add<Image>("Icon", panel.transform) };
        }).ToArray();
        score.PowersSprites = Assets<Sprite>("PowerSprite", 3);
        score.PowerUpBonusRadial = Add<Image>("BonusRadial", hud);
        score.PowerUpBonusIcon = Add<Image>("BonusIcon", hud);
        score.PowerUpBonusSprites = Assets<Sprite>("BonusSprite", 4);
        // Four bonus sprites and four values of 10, as many as BoostBonusEnum has members.
        score.PowerUpBonusValues = new[] { 10, 10, 10, 10 };
        score.CoinPickUpAudio = score.GetComponent<AudioSource>();
        score.DestroyObstalesAudio = score.gameObject.AddComponent<AudioSource>();

        ResultUI result = Add<ResultUI>("ResultUI", hud);
        // ResultPanel is a sibling of ResultUI under the HUD, not its child.
        result.UIPanel = Obj("ResultPanel", hud);
        Transform rp = result.UIPanel.transform;
        result.ResultLabel = Txt("ResultLabel", rp, "Result");
        result.NewRecord = Txt("NewRecord", rp, "New record!").gameObject;
        result.CurrentScore = Txt("ResultScore", rp);
        result.CurrentCoins = Txt("ResultCoins", rp);
        result.CurrentHighscore = Txt("ResultHighScore", rp);
        result.HardCurrencyText = Txt("ResultDiamonds", rp);
        result.SoftCurrencyText = Txt("ResultSoftCurrency", rp);
        Btn("PlayAgain", rp, result.PlayAgain);
        Btn("Menu", rp, result.GoToTheMenu);
        Btn("Leaderboard", rp, result.ShowLeaderBoard);
        Btn("ShareScore", rp, result.FBSharing);

        GameUI game = Add<GameUI>("GameUI", hud);
        game.snapshots.Game = Asset<AudioMixerSnapshot>("Game");
        // SaveMePanel is created active; GameUI.Awake is what hides it.
        game.SaveMePanel = Obj("SaveMePanel", hud);
        Transform sp = game.SaveMePanel.transform;
        game.CountdownText = Txt("Countdown", sp);
        game.PriceText = Txt("SaveMePrice", sp);
        // The three save-me buttons pay diamonds, play a video or decline; each path stops
        // GameUI's countdown.
        Btn("PaySaveMe", sp, game.PaySaveMe);
        Btn("WatchSaveMe", sp, game.WatchSaveMeVideo);
        Btn("NoThanks", sp, game.Decline);

        HeadStartUI head = Add<HeadStartUI>("HeadStartUI", hud);
        // HeadStartUI.Start shows this panel and hides it after ShowTime seconds.
        head.Panel = Obj("HeadStartPanel", head.transform);
        Btn("HeadStart", head.Panel.transform, head.WatchVideo);

        Add<MiniGestureRecognizer>("Gestures");

        GameSettings settings = Add<GameSettings>("GameSettings", hud);
        settings.SettingsPanel = Obj("SettingsPanel", hud);
        Transform gp = settings.SettingsPanel.transform;
        // The HUD's Settings button and CloseSettings inside the panel both call TogglePanel on
        // the same panel, so either one flips it.
        Btn("Settings", hud, () => settings.TogglePanel(settings.SettingsPanel));
        Btn("CloseSettings", gp, () => settings.TogglePanel(settings.SettingsPanel));
        settings.SpeedText = Txt("SpeedLabel", gp, "Speed");
        // Each speed setting pairs a slider, reachable by the slide command through its name, with
        // a value text; moving the slider calls its GameSettings handler.
        settings.playerSpeed = new SliderPanelSettings { slider = Sld("PlayerSpeed", gp, settings.PlayerSpeedChangeSlider), textValue = Txt("PlayerSpeedValue", gp) };
        settings.boostSpeed = new SliderPanelSettings { slider = Sld("BoostSpeed", gp, settings.PlayerBoostSpeedChange), textValue = Txt("BoostSpeedValue", gp) };
        settings.boostTime = new SliderPanelSettings { slider = Sld("BoostTime", gp, settings.PlayerBoostTimeChange), textValue = Txt("BoostTimeValue", gp) };
        settings.turboSpeed = new SliderPanelSettings { slider = Sld("TurboSpeed", gp, settings.TurboSpeedChange), textValue = Txt("TurboSpeedValue", gp) };
        settings.turboTime = new SliderPanelSettings { slider = Sld("TurboTime", gp, settings.TurboTimeChange), textValue = Txt("TurboTimeValue", gp) };

        Add<CurvedRandomTurn>("CurvedWorld");
        Environment environment = Add<Environment>("Environment");
        environment.Particles = new[] { Add<ParticleSystem>("Dust", environment.transform) };
        GameObject water = Obj("Water");
        // The water carries its material on WaterBase, plus Displace and SpecularLighting, whose
        // light is the Sun transform, turned 50 degrees about x and -30 about y.
        water.AddComponent<WaterBase>().sharedMaterial = Asset<Material>("WaterMaterial");
        water.AddComponent<Displace>();
        SpecularLighting lighting = water.AddComponent<SpecularLighting>();
        lighting.specularLight = Obj("Sun").transform;
        lighting.specularLight.rotation = Quaternion.Euler(50, -30, 0);
    }

    private static void Shop()
    {
        Transform canvas = Obj("Canvas").transform;
        ShopUI shop = Add<ShopUI>("ShopUI", canvas);
        // FBButtons is a plain object with no fields filled.
        shop.FBButtons = new FBButtonsShop();
        Currency(canvas);
        TakeYourMoneyPopup popup = Add<TakeYourMoneyPopup>("TakeYourMoneyPopup", canvas);
        popup.Panel = Obj("PopupPanel", popup.transform);
        popup.AmountText = Txt("PopupAmount", popup.Panel.transform);
        Btn("ClosePopup", popup.Panel.transform, popup.Close);

        // The assignment chain stores the same SkinsTab instance in shop.SkinTab and in skins.
        SkinsTab skins = shop.SkinTab = new SkinsTab();
        skins.GridLayout = Add<GridLayoutGroup>("SkinGrid", canvas);
        CharSkinItem item = Add<CharSkinItem>("SkinItem");
        item.Button = item.gameObject.AddComponent<Button>();
        item.Button.targetGraphic = item.gameObject.AddComponent<Image>();
        item.ButtonText = Txt("SkinButtonText", item.transform);
        item.DiamondImage = Obj("DiamondIcon", item.transform);
        item.CoinImage = Obj("CoinIcon", item.transform);
        skins.SkinPrefab = Engine.Prefab(item);
        // Skin i costs prices[i]; the first six are in coins and the last three in diamonds, so
        // SkinModel5 costs 3000 coins and SkinModel6 costs 5 diamonds.
        int[] prices = { 0, 500, 1000, 1500, 2000, 3000, 5, 10, 20 };
        skins.SkinObjects = prices.Select((price, i) =>
        {
            CharSkinItem model = Add<CharSkinItem>("SkinModel" + i);
            model.SkinId = i;
            model.Price = price;
            model.UsedCurrency = i < 6 ? CurrencyType.Coins : CurrencyType.Diamonds;
            model.SkinAnim = model.gameObject.AddComponent<Animation>();
            return Engine.Prefab(model.gameObject);
        }).ToArray();
        // Three colours: green, white and mid grey.
        skins.Colors = new[] { new Color(0, 1, 0), new Color(1, 1, 1), new Color(0.5f, 0.5f, 0.5f) };
        Toggle skinsTab = Add<Toggle>("SkinsTab", canvas);
        // isOn is set before the listener is added, so this starting value does not call
        // SkinsActive; a later click does.
        skinsTab.isOn = true;
        skinsTab.onValueChanged.AddListener(shop.SkinsActive);

        BoostTab boosts = shop.BoostTab = new BoostTab();
        boosts.Panel = Add<VerticalLayoutGroup>("BoostPanel", canvas);
        BoostUpgrades upgrades = Add<BoostUpgrades>("BoostUpgrade");
        Transform up = upgrades.transform;
        upgrades.BoostImage = Add<Image>("BoostImage", up);
        upgrades.BoostNameImage = Add<Image>("BoostName", up);
        upgrades.ModelPlace = Obj("ModelPlace", up).transform;
        upgrades.UpgradesSlider = Add<Slider>("UpgradesSlider", up);
        upgrades.Description = Txt("BoostDescription", up);
        // Five level toggles, Level1 to Level5, one per upgrade price below.
        upgrades.UpgradeProgress = Enumerable.Range(0, 5).Select(i => Add<Toggle>("Level" + (i + 1), up)).ToArray();
        upgrades.PricePanel = Obj("PricePanel", up);
        upgrades.PriceText = Txt("BoostPrice", upgrades.PricePanel.transform);
        upgrades.UpgradeButton = Add<Button>("Upgrade", upgrades.PricePanel.transform);
        boosts.BoostPanelPrefab = Engine.Prefab(upgrades.gameObject);
        boosts.BoostImages = Assets<Sprite>("Boost", 3);
        boosts.BoostNameImages = Assets<Sprite>("BoostName", 3);
        // In the order of the upgrade keys: 0 turbo, 1 boost, 2 magnet; each level shows the next duration.
        float[][] times = { GameVariables.TurboTimes, GameVariables.BoostTimes, GameVariables.MagnetTimes };
        // Adds drops the first duration of each array, so an array of n times gives n - 1 entries;
        // the five prices double from 1000 to 16000.
        boosts.BoostInfos = times.Select(t => new BoostTab.BoostInfo
        {
            Adds = t.Skip(1).Select(s => s.ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray(),
            Prices = new[] { 1000, 2000, 4000, 8000, 16000 }
        }).ToArray();
        boosts.Descriptions = new[] { "Turbo", "Boost", "Magnet" };

        // One bonus item per BoostBonusEnum value, None included; the price is 1000 times the
        // value, so Shield costs 0, Boost 1000, Turbo 2000 and None 3000.
        foreach (BoostBonusEnum type in Enum.GetValues(typeof(BoostBonusEnum)))
        {
            BoostBonusItem bonus = Add<BoostBonusItem>("Bonus" + type, canvas);
            bonus.Type = type;
            bonus.price = 1000 * (int)type;
            // Button names carry the type, as in SelectTurbo or BuyShield, which is how the click
            // command tells the items apart.
            bonus.SelectButton = Btn("Select" + type, bonus.transform, bonus.SelectItemCallback);
            bonus.SelectedText = Txt("Selected" + type, bonus.SelectButton.transform);
            bonus.BuyButton = Btn("Buy" + type, bonus.transform, bonus.BuyItemCallback).gameObject;
            bonus.PriceText = Txt("Price" + type, bonus.BuyButton.transform);
        }

        Btn("Video", canvas, shop.ShowReawardedVideo);
        Btn("Diamonds1", canvas, shop.BuyDiamonds1);
        Btn("Diamonds2", canvas, shop.BuyDiamonds2);
        Btn("Pearl1", canvas, shop.BuyPearl1);
        Btn("Pearl2", canvas, shop.BuyPearl2);
        Btn("Back", canvas, shop.SwitchMenu);
    }

    private static void Options()
    {
        Transform canvas = Obj("Canvas").transform;
        // The options scene holds only a sound switch and a way back to the menu.
        OptionUI options = Add<OptionUI>("OptionUI", canvas);
        options.soundButton = SoundButton(canvas);
        Btn("Sound", canvas, options.SwitchSound);
        Btn("Back", canvas, options.SwitchMenu);
    }

    private static void Stats()
    {
        Transform canvas = Obj("Canvas").transform;
        StatsUI stats = Add<StatsUI>("StatsUI", canvas);
        // The Stats scene reuses the name HighScore, which the Currency texts also use in Menu and
        // Shop.
        stats.HihgScoreText = Txt("HighScore", canvas);
        stats.LongRideText = Txt("LongestRide", canvas);
        stats.TotalDeathText = Txt("TotalDeaths", canvas);
        stats.TotalDistanceText = Txt("TotalDistance", canvas);
        stats.TotalCoinsText = Txt("TotalCoins", canvas);
        Btn("Achievements", canvas, stats.OpenAchievmentsUI);
        Btn("Leaderboards", canvas, stats.OpenLeaderBoardUI);
        Btn("Back", canvas, stats.SwitchMenu);
    }
}
