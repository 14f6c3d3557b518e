/*
 * Creates each scene's GameObjects one by one and fills in the inspector fields their components
 * read, so the scripts find the references a saved scene would give them. In Menu, the database,
 * the request handler and the UI handlers are made first because each API component looks them up
 * with FindObjectOfType in its Awake, which Unity runs inside AddComponent. Level reads
 * Globals.gameType, so the caller sets it before calling Level.
 */
using TowerDefense.Level;
using TowerDefense.Level.Data;
using TowerDefense.Towers;
using TowerDefense.Towers.Data;
using TowerDefense.UI;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's objects from its classes, the way the menu and level scenes would, and wires
/// their inspector fields. The art is left out.
/// </summary>
public static class Scenes
{
    public static void Menu(string serverUrl)
    {
        // DBHandler's Awake opens the database and fills Globals.profileDetails and appSettings,
        // so this comes before anything that reads them.
        Add<DBHandler>("Database");
        Add<APIHandler>("APIHandler").baseUrl = serverUrl;
        // The splash panel stays active because it is shown first; SplashHandler turns it off and
        // the menu panel on after a login is reported to it. The other panels start hidden through
        // Panel.
        GameObject splashPanel = new GameObject("SplashPanel"), menuPanel = Panel("MenuPanel"), playPanel = Panel("PlayPanel");
        MessageHandler message = Add<MessageHandler>("MessageHandler");
        message.messagePanel = Panel("MessagePanel");
        message.messageText = Add<Text>("MessageText", message.messagePanel.transform);
        GemsHandler gems = Add<GemsHandler>("GemsHandler");
        gems.gemInfo = Add<Text>("GemInfo");
        GameHandler game = Add<GameHandler>("GameHandler");
        game.messageHandler = message;
        game.playPanel = playPanel;
        SplashHandler splash = Add<SplashHandler>("SplashHandler");
        splash.splashPanel = splashPanel;
        splash.menuPanel = menuPanel;
        Add<MenuUI>("MenuUI").playPanel = playPanel;

        // All API components share one object and are added after every object their Awake looks
        // up.
        var api = new GameObject("API");
        api.AddComponent<RegisterAPI>();
        api.AddComponent<GuestAPI>();
        api.AddComponent<PlayGamesAPI>();
        api.AddComponent<ProfileAPI>();
        api.AddComponent<ScoreAPI>();
        // Purchases and rewards get the gems display through this field, not by lookup.
        api.AddComponent<PurchaseAPI>().gmH = gems;
        api.AddComponent<RewardAPI>().gmH = gems;
    }

    /// <summary>
    /// A level of Globals.gameType, with two towers: one available, one not.
    /// </summary>
    public static void Level()
    {
        // The tutorial gets the TutorialLevelManager subclass; either way the object is named
        // LevelManager.
        LevelManager manager = Globals.gameType == GameType.Game ? Add<LevelManager>("LevelManager") : Add<TutorialLevelManager>("LevelManager");
        // Three level entries, each with a 10-second countdown before the first wave.
        for (int i = 0; i < 3; i++)
            manager.levelListItem.Add(new LevelItem { countdownTimer = 10 });
        manager.towerLibrary = new TowerLibrary();
        // Two tower configurations, one with available true and one with available false.
        foreach ((string name, bool available) in new[] { ("Baseball Tower", true), ("Gum Tower", false) })
        {
            Tower tower = PlayerLoop.Prefab(name).AddComponent<Tower>();
            tower.towerName = name;
            manager.towerLibrary.configurations.Add(new TowerSpawnInstruction { tower = tower, available = available });
        }

        Add<UISound>("UISound");
        TowerUI towerUI = Add<TowerUI>("BuildInfo");
        towerUI.panel = Panel("TowerPanel");
        towerUI.towerName = Add<Text>("TowerName", towerUI.panel.transform);
        // BuildInfoUI goes on the same object as TowerUI because GameUI.isInfoDisplay reaches the
        // tower panel through buildInfoUI.GetComponent<TowerUI>().
        BuildInfoUI buildInfo = towerUI.gameObject.AddComponent<BuildInfoUI>();
        buildInfo.grid = new GameObject("Grid");
        // Four tiles, each given a child named Highlight as its first child, where a PlacementTile
        // keeps its highlight.
        for (int i = 0; i < 4; i++)
            new GameObject("Highlight").transform.parent = Add<PlacementTile>("Tile", buildInfo.grid.transform).transform;
        Add<GameUI>("GameUI").buildInfoUI = buildInfo;

        GameObject buttonPrefab = PlayerLoop.Prefab("TowerSpawnButton");
        TowerSpawnButton spawnButton = buttonPrefab.AddComponent<TowerSpawnButton>();
        spawnButton.buttonText = Add<Text>("Label", buttonPrefab.transform);
        BuildTowerMenu menu = Add<Animator>("BuildMenu").gameObject.AddComponent<BuildTowerMenu>();
        menu.buildInfoUI = buildInfo;
        menu.towerSpawnButton = spawnButton;

        CountDownScript countdown = Add<AudioSource>("CountDown").gameObject.AddComponent<CountDownScript>();
        countdown.countDown = Add<Text>("CountDownText", countdown.transform);
        Button startButton = Add<Button>("StartWaveButton");
        // On a click, the start-wave button hands its own GameObject to the build menu.
        startButton.onClick.AddListener(() => menu.StartWaveButtonPressed(startButton.gameObject));
        countdown.startBtn = startButton.gameObject;
        // The countdown and the build menu point at each other, so both fields are set only after
        // both exist.
        countdown._build = menu;
        menu._countdown = countdown;

        Add<AudioManager>("Music");
    }

    /// <summary>
    /// With no parent the new object sits at the root of the scene.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Made inactive so it stays hidden until a handler calls SetActive(true).
    /// </summary>
    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }
}
