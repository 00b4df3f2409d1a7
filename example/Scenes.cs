using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu and Game scenes, built in code as the editor would lay them out. Blank objects stand
/// for the models, panels and effects. Prefabs live under the inactive "Prefabs" holder, so they
/// only run once Instantiate copies them.
/// </summary>
public static class Scenes
{
    /// <summary>The tube runs along +z; its panels stand this far from the axis, 45 degrees apart.</summary>
    public const float Radius = 5;
    /// <summary>The length of a ring, Generator_v2's Scale step.</summary>
    public const float RingLength = 29.565f;

    public static void Register()
    {
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("Game", BuildGame);
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        o.transform.localRotation = Quaternion.identity;
        return o;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text t = Make(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Box(GameObject o, float x, float y, float z, bool trigger)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return o;
    }

    static GameObject[] Prefabs(GameObject holder, string name, int count)
    {
        GameObject[] list = new GameObject[count];
        for (int i = 0; i < count; i++)
            list[i] = Make(name + " " + (i + 1), holder);
        return list;
    }

    static void BuildMenu()
    {
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);

        GameObject cam = Make("Main Camera", null, 413, -96, 400);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMenu>();

        GameObject manager = Make("Menu Manager", null, 413, -96, 400);
        manager.AddComponent<Camera>();
        manager.AddComponent<MenuManager>().camera = manager;

        GameObject music = Make("Music", null);
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<BackgroundMusic>();

        Shop(Make("Car Shop", null).AddComponent<ShopManagaer>(), Prefabs(prefabs, "Car", 6));
        Shop(Make("Player Shop", null).AddComponent<ShopManagaer1>(), Prefabs(prefabs, "Character", 6));

        BonusShopManager bonus = Make("Bonus Shop", null).AddComponent<BonusShopManager>();
        bonus.SpeedCost = 100;
        bonus.MagnetCost = 150;
        bonus.T_Money = Label(bonus.gameObject, "Money");
        bonus.T_SpeedAmount = Label(bonus.gameObject, "Speed Stock");
        bonus.T_MagnetAmount = Label(bonus.gameObject, "Magnet Stock");

        Records records = Make("Records", null).AddComponent<Records>();
        records.Score1 = Label(records.gameObject, "1st");
        records.Score2 = Label(records.gameObject, "2nd");
        records.Score3 = Label(records.gameObject, "3rd");
        records.Score4 = Label(records.gameObject, "4th");
        records.Score5 = Label(records.gameObject, "5th");

        LoadSceneButtonController play = Make("Play", null).AddComponent<LoadSceneButtonController>();
        play.SceneToLoad = Constants.Scenes.Game;
        play.Music = music;
    }

    /// <summary>
    /// The two shops have the same fields under the same names.
    /// </summary>
    static void Shop(dynamic shop, GameObject[] items)
    {
        GameObject o = shop.gameObject;
        o.AddComponent<AudioSource>();
        shop.Cars = Make("Items", o, 400, -100, 560);
        shop.Shops = items;
        shop.Prop = new Text[] { Label(o, "Speed"), Label(o, "Control"), Label(o, "Nitro") };
        shop.T_Name = Label(o, "Name");
        shop.T_Cost = Label(o, "Cost");
        shop.T_BuyStatus = Label(o, "Status");
        shop.T_ButtonText = Label(o, "Button");
        shop.T_Money = Label(o, "Money");
        shop.I_Lock = Make("Lock", o);
        shop.P_EventPanel = Make("Event Panel", o);
        shop.T_EventText = Label(shop.P_EventPanel, "Event");
    }

    /// <summary>
    /// Places a child at the panels' radius in lane i, turned about z like a panel.
    /// </summary>
    static GameObject Lane(GameObject o, int i, float z)
    {
        o.transform.localRotation = Quaternion.Euler(0, 0, 45 * i);
        o.transform.localPosition = o.transform.localRotation * new Vector3(0, -Radius, 0) + new Vector3(0, 0, z);
        return o;
    }

    /// <summary>
    /// A pivot at the axis with its trigger child at the panels' radius, so the pivot's turn
    /// places it in a lane.
    /// </summary>
    static GameObject Pivot(GameObject holder, string name, string child, float depth)
    {
        return Box(Make(child, Make(name, holder), 0, -Radius, 0), 3, 3, depth, true);
    }

    static void BuildGame()
    {
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);

        GameObject ring = Make("Ring", prefabs);
        ring.tag = "Bar";
        Box(ring, 2 * Radius + 2, 2 * Radius + 2, RingLength, false).GetComponent<BoxCollider>().center = new Vector3(0, 0, RingLength / 2);
        ring.AddComponent<Renderer>();
        ring.AddComponent<ShaderScript>();
        BarBorder bar = ring.AddComponent<BarBorder>();
        bar.Part = new GameObject[8];
        for (int i = 0; i < 8; i++)
            bar.Part[i] = Lane(Make("Panel " + i, ring), i, RingLength / 2);
        bar.DieArea = Box(Make("Kill Area", prefabs), 3, 3, RingLength, true);
        bar.DieArea.GetComponent<BoxCollider>().center = new Vector3(0, -Radius, RingLength / 2);
        bar.DieArea.AddComponent<FallScript>();

        GameObject hazard = Pivot(prefabs, "Hazard", "Spikes", 4);
        hazard.AddComponent<FallScript>();
        GameObject hazard2 = Pivot(prefabs, "Small Hazard", "Stone", 4);
        hazard2.AddComponent<FallScript>();
        GameObject coin = Pivot(prefabs, "Bonus Item", "Bonus", 2);
        coin.tag = "Bonus";
        Bonus bonus = coin.AddComponent<Bonus>();
        bonus.sound = Make("Bonus Sound", prefabs);
        bonus.sound.AddComponent<AudioSource>();
        bonus.Flame = Make("Flame", prefabs);
        GameObject finish = Box(Make("Finish", prefabs), 2 * Radius + 4, 2 * Radius + 4, 10, true);
        finish.AddComponent<Finish>();

        FireBall fireBall = Box(Make("FireBall", prefabs), 2, 2, 10, true).AddComponent<FireBall>();
        fireBall.Exp = Make("Explosion", prefabs);
        fireBall.Plus50 = Label(prefabs, "Plus50", "+50").gameObject;

        GameObject ui = Make("UI", null);
        ui.tag = "UI";
        UIGame uiGame = ui.AddComponent<UIGame>();
        uiGame.WinPanel = Make("Win Panel", ui);
        uiGame.WinPanel.SetActive(false);
        Label(uiGame.WinPanel, "Result", "You win");
        uiGame.T_Stars = Label(uiGame.WinPanel, "Stars");
        uiGame.LosePanel = Make("Lose Panel", ui);
        uiGame.LosePanel.SetActive(false);
        Label(uiGame.LosePanel, "Result", "You lose");
        ui.AddComponent<Score>().T_Score = Label(ui, "Score");
        BonusGameManager boosts = ui.AddComponent<BonusGameManager>();
        boosts.T_Speed = Label(ui, "Speed Stock");
        boosts.T_Magnet = Label(ui, "Magnet Stock");
        boosts.Image = Make("Speed Bar", ui);
        boosts.Image.AddComponent<Image>();
        boosts.T_SpeedTime = Label(ui, "Undie Time");
        boosts.T_SpeedTime.enabled = false;
        GameObject fade = Make("Fade", ui);
        fade.AddComponent<Image>();
        fade.AddComponent<Alpha>();
        Make("Panel", ui).tag = "Panel";
        LoadSceneButtonController menu = Make("Menu", ui).AddComponent<LoadSceneButtonController>();
        menu.SceneToLoad = Constants.Scenes.Menu;
        menu.MenuState = Constants.MenuState.MainMenu;

        GameObject start = Make("Start", null);
        GameObject playerRoot = Make("Player", null);
        playerRoot.tag = "Player";
        Player player = playerRoot.AddComponent<Player>();
        player.playerObj = Make("Model", playerRoot, 0, -Radius, 0);
        player.playerObj.AddComponent<Renderer>();
        player.playerObj.AddComponent<MainShaderScript>();
        GameObject board = Make("Board", player.playerObj);
        board.AddComponent<Renderer>();
        board.AddComponent<BorColor>();
        player.collider = Box(Make("Player Collider", playerRoot, 0, -Radius, 0), 1, 1, 2, true);
        player.collider.tag = "PlayerObj";
        player.camera = Make("Player Camera", playerRoot);
        player.camera.AddComponent<Camera>();
        player.camera.AddComponent<CameraGame>().CameraPos = player.camera;
        player.buton = Make("Nitro Button", ui);
        player.ui = uiGame;
        player.MainObj = start;
        player.FireBall = fireBall.gameObject;
        player.PlayerRag = Prefabs(prefabs, "Ragdoll", 6);
        foreach (GameObject rag in player.PlayerRag)
            rag.AddComponent<Rigidbody>();

        GameObject racerRag = Make("Racer Ragdoll", prefabs);
        racerRag.AddComponent<Rigidbody>();
        GameObject blu = Racer("BLU Racer", 10, 0, racerRag);
        GameObject yel = Racer("YEL Racer", 20, 2, racerRag);
        GameObject gre = Racer("GRE Racer", 30, 6, racerRag);

        Generator_v2 generator = Make("Generator", null).AddComponent<Generator_v2>();
        generator.StartObj = start;
        generator.Bars = new[] { ring };
        generator.Dangers = new[] { hazard.transform.parent.gameObject };
        generator.Dangers2 = new[] { hazard2.transform.parent.gameObject };
        generator.Bonus = new[] { coin.transform.parent.gameObject };
        generator.Finish = finish;
        generator.DangerSpawn = true;
        generator.BonusSpawn = true;

        GameObject standings = Make("Standings", null);
        ManagerGame places = standings.AddComponent<ManagerGame>();
        places.Players = new[] { blu, playerRoot, yel, gre };
        places.OnePlace = Place(standings, "1st");
        places.SecondPlace = Place(standings, "2nd");
        places.ThirdPlace = Place(standings, "3rd");
        places.FourthPlace = Place(standings, "4th");

        Box(Make("Sweeper", null, 0, 0, -200), 2 * Radius + 4, 2 * Radius + 4, 2, true).AddComponent<Destroy>();

        GameObject music = Make("Game Music", null);
        music.AddComponent<AudioSource>();
        music.AddComponent<GameMusic>();
    }

    static Text[] Place(GameObject standings, string place)
    {
        return new[] { Label(standings, place + " Place", place), Label(standings, place + " Name"), Label(standings, place + " Distance") };
    }

    /// <summary>
    /// A racer at the axis, turned into its lane; its capsule, body and collider stand at the lane.
    /// </summary>
    static GameObject Racer(string name, float z, int lane, GameObject rag)
    {
        GameObject o = Make(name, null, 0, 0, z);
        o.tag = "Enemy";
        o.transform.rotation = Quaternion.Euler(0, 0, 45 * lane);
        Enemy enemy = o.AddComponent<Enemy>();
        CapsuleCollider capsule = o.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, -Radius, 0);
        capsule.radius = 1;
        enemy.enemy = Make("Body", o, 0, -Radius, 0);
        enemy.Mesh = Make("Mesh", enemy.enemy);
        enemy.Mesh.AddComponent<SkinnedMeshRenderer>();
        enemy.collider = Make("Collider", o, 0, -Radius, 0);
        enemy.MidCheck = Make("MidCheck", o);
        enemy.MidCheck2 = Make("MidCheck2", o, 0, 0, 5);
        enemy.EnemyRag = rag;
        return o;
    }
}
