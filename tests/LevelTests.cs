/*
 * Plays level scripts frame by frame and checks their timing and state: bullet flight and hits,
 * the gum bullet's hold, the wave countdown, the minimap camera, power-up buttons, the exit button
 * and the build menu. Tests either build objects with Add or load the level with Scenes.Level and
 * reach scripts through Find. Times are whole frames of 1/64 s, so the expected distances come out
 * exactly.
 */
using System.Collections.Generic;
using System.Linq;
using TowerDefense.Level;
using TowerDefense.Towers;
using TowerDefense.UI;
using TowerDefense.UI.HUD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    static readonly PointerEventData click = new PointerEventData();

    /// <summary>
    /// Starts the bullet 5 units from its target (offset 3 by 4), with a prefab impact that
    /// Instantiate copies into the scene as Impact(Clone).
    /// </summary>
    static T Bullet<T>(Enemy target, float value) where T : Bullets
    {
        T bullet = Add<T>("Bullet");
        bullet.impactEffect = PlayerLoop.Prefab("Impact");
        bullet.transform.position = target.transform.position - new Vector3(3, 0, 4);
        bullet.Seek(target.transform, value);
        return bullet;
    }

    [Fact]
    public void BaseballBulletFliesToItsTargetAndDamagesIt()
    {
        Enemy enemy = Add<Enemy>("Enemy");
        enemy.transform.position = new Vector3(5, 0, 0);
        BaseballBullet bullet = Bullet<BaseballBullet>(enemy, 30);
        PlayerLoop.Run(3 * PlayerLoop.FrameTime);
        // The bullet closes 70/64 units per frame, so after three frames the gap is 5 - 3 × 70/64
        // ≈ 1.72.
        Assert.Equal(5 - 3 * 70f / 64, (enemy.transform.position - bullet.transform.position).magnitude, 3);
        Assert.NotEqual(Quaternion.identity, bullet.transform.rotation);

        // The 0.625 left after four frames is less than one step, so the fifth frame hits. The
        // bullet is gone, the enemy's 100 health drops by 30, and the impact stays at the bullet's
        // fourth-frame spot.
        PlayerLoop.Run(2 * PlayerLoop.FrameTime);
        Assert.True(bullet == null);
        Assert.Equal(70, enemy.health);
        Assert.Equal(5 - 4 * 70f / 64, (GameObject.Find("Impact(Clone)").transform.position - enemy.transform.position).magnitude, 3);
        PlayerLoop.Run(5);
        Assert.Null(GameObject.Find("Impact(Clone)"));

        // A bullet of value 70 placed on the enemy hits on its first frame and takes the last 70
        // health. This destroys the enemy and counts one tower kill.
        Bullet<BaseballBullet>(enemy, 70).transform.position = enemy.transform.position;
        Frame();
        Assert.True(enemy == null);
        Assert.Equal(1, Globals.towerKills);
    }

    [Fact]
    public void BulletWhoseTargetIsGoneRemovesItself()
    {
        Enemy enemy = Add<Enemy>("Enemy");
        BaseballBullet bullet = Bullet<BaseballBullet>(enemy, 30);
        // The enemy is removed only after the first frame's Updates, so the bullet finds its
        // target gone on the second frame and leaves no impact.
        Object.Destroy(enemy.gameObject);
        PlayerLoop.Run(2 * PlayerLoop.FrameTime);
        Assert.True(bullet == null);
        Assert.Null(GameObject.Find("Impact(Clone)"));
    }

    [Fact]
    public void GumBulletHoldsTheEnemyForTheValueGivenWithoutDamage()
    {
        Enemy enemy = Add<Enemy>("Enemy");
        enemy.goal = new GameObject("Goal").transform;
        enemy.goal.position = new Vector3(100, 0, 0);
        Bullet<ChewingGumTowerBullet>(enemy, 2).transform.position = new Vector3(0, 0, -1);
        Frame();
        Vector3 held = enemy.transform.position;
        Assert.Equal(held.x, GameObject.Find("Impact(Clone)").transform.position.x);
        // The value 2 is a hold in seconds. At 1.5 s the enemy has not moved and keeps all 100
        // health; by 2.5 s it walks on toward the goal at x = 100.
        PlayerLoop.Run(1.5f);
        Assert.Equal(held.x, enemy.transform.position.x);
        Assert.Equal(100, enemy.health);
        PlayerLoop.Run(1);
        Assert.True(enemy.transform.position.x > held.x);
    }

    [Fact]
    public void CountdownStartsTheWaveByItselfInGameMode()
    {
        Add<DBHandler>("Database");
        Scenes.Level();
        CountDownScript countdown = Find<CountDownScript>();
        GameObject startButton = countdown.startBtn;
        // In game mode the count runs without StartTimer. It reads 6 at five seconds and 0 just
        // after ten, when the wave starts, the start button hides and the countdown object is
        // destroyed.
        PlayerLoop.Run(5);
        Assert.Equal("6", countdown.countDown.text);
        Assert.True(countdown.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(LevelManager.State.Building, Find<LevelManager>().state);
        PlayerLoop.Run(5 + 2 * PlayerLoop.FrameTime);
        Assert.Equal("0", countdown.countDown.text);
        Assert.Equal(LevelManager.State.SpawningEnemies, Find<LevelManager>().state);
        Assert.False(startButton.activeSelf);
        Assert.True(countdown == null);
        Assert.Equal(Globals.ActivePanel.InGame, Globals.activePanel);
    }

    [Fact]
    public void TutorialCountdownWaitsForStartTimerAndStopStopsIt()
    {
        Globals.gameType = GameType.Tutorial;
        Scenes.Level();
        CountDownScript countdown = Find<CountDownScript>();
        // In tutorial mode nothing shows until StartTimer. Stop freezes the display at 8 and keeps
        // the level in Building.
        PlayerLoop.Run(3);
        Assert.Null(countdown.countDown.text);
        countdown.StartTimer();
        PlayerLoop.Run(2.5f);
        Assert.Equal("8", countdown.countDown.text);
        countdown.Stop();
        PlayerLoop.Run(12);
        Assert.Equal("8", countdown.countDown.text);
        Assert.Equal(LevelManager.State.Building, Find<TutorialLevelManager>().state);
    }

    [Fact]
    public void MiniCameraFollowsTheResearchFacility()
    {
        MiniCamera early = Add<MiniCamera>("EarlyCamera");
        early.transform.position = new Vector3(1, 2, 3);
        Frame();
        // The camera added after the facility sits 10 units above it at (4, 12, 6). The earlier
        // camera stays at x = 1. Once the facility is destroyed, the later camera keeps its last
        // x.
        GameObject facility = Object.Instantiate(PlayerLoop.Prefab("ResearchFacility"), new Vector3(4, 2, 6), Quaternion.identity);
        MiniCamera camera = Add<MiniCamera>("Camera");
        Frame();
        Assert.Equal((4f, 12f, 6f), (camera.transform.position.x, camera.transform.position.y, camera.transform.position.z));
        Assert.Equal(1, early.transform.position.x);

        Object.Destroy(facility);
        PlayerLoop.Run(3 * PlayerLoop.FrameTime);
        Assert.Equal(4, camera.transform.position.x);
    }

    /// <summary>
    /// Wires the click and buttonTapped by hand, collects each used purchase in the list, and runs
    /// one frame so Start has run before any click.
    /// </summary>
    static PowerUpItem PowerUp(int quantity, List<PurchaseDetails> used)
    {
        var go = new GameObject("PowerUp");
        go.AddComponent<Image>();
        go.AddComponent<AudioSource>();
        PowerUpItem item = go.AddComponent<PowerUpItem>();
        item.count = Add<Text>("Count", go.transform);
        item.icon = Add<Image>("Icon", go.transform);
        item.timerMask = Add<Image>("TimerMask", go.transform);
        go.GetComponent<Button>().onClick.AddListener(item.OnClick);
        item.buttonTapped += used.Add;
        item.Initialize(new PurchaseDetails { Id = 2, Quantity = quantity }, new Sprite());
        Frame();
        return item;
    }

    [Fact]
    public void PowerUpButtonUsesOneAndLocksFor15Seconds()
    {
        var used = new List<PurchaseDetails>();
        PowerUpItem item = PowerUp(2, used);
        Button button = item.GetComponent<Button>();
        Assert.Equal(0, item.timerMask.fillAmount);
        Assert.NotNull(item.icon.sprite);

        // One click uses one (2 → 1) and locks the button for 15 s. At 7.5 s the mask is half full
        // and a click is ignored; by 15.1 s the next click goes through and leaves 0.
        button.OnPointerClick(click);
        Assert.Equal(new[] { item.purchaseDetail }, used);
        Assert.Equal("1", item.count.text);
        PlayerLoop.Run(7.5f);
        Assert.Equal(0.5f, item.timerMask.fillAmount, 2);
        button.OnPointerClick(click);
        Assert.Single(used);
        PlayerLoop.Run(7.6f);
        button.OnPointerClick(click);
        Assert.Equal(2, used.Count);
        Assert.Equal("0", item.count.text);
    }

    [Fact]
    public void EmptyPowerUpIsDimmedAndIncreasePowerUpAddsOne()
    {
        Add<DBHandler>("Database");
        var used = new List<PurchaseDetails>();
        PowerUpItem item = PowerUp(0, used);
        // With none left, the click is ignored and the icon is dimmed to alpha 0.2.
        item.GetComponent<Button>().OnPointerClick(click);
        Assert.Empty(used);
        Assert.Equal(0.2f, item.icon.color.a);
        Assert.Equal("0", item.count.text);

        // StartCoroutine steps the routine at once, so the count is already 1. The routine plays
        // the sound and scales the button past 1.1 within a second. By 4.1 s the scale is back
        // near 1 and the sound has stopped.
        item.StartCoroutine(item.IncreasePowerUp());
        Assert.Equal("1", item.count.text);
        Assert.True(item.GetComponent<AudioSource>().isPlaying);
        PlayerLoop.Run(1);
        Assert.True(item.transform.localScale.x > 1.1f);
        PlayerLoop.Run(3.1f);
        Assert.Equal(1, item.transform.localScale.x, 1);
        Assert.False(item.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ExitButtonHidesWhilePlayingAndQuitsOnClick()
    {
        ExitButton exit = Add<ExitButton>("Exit");
        bool listened = false;
        exit.onClick.AddListener(() => listened = true);
        // The button is hidden right after Add, before any frame runs. A click quits without
        // calling the onClick listener.
        Assert.False(exit.gameObject.activeSelf);
        exit.OnPointerClick(click);
        Assert.False(Application.isPlaying);
        Assert.False(listened);
    }

    [Fact]
    public void BuildInfoTogglesTheGridAndTheTowerInfo()
    {
        Scenes.Level();
        Frame();
        BuildInfoUI info = Find<BuildInfoUI>();
        TowerUI towerUI = info.GetComponent<TowerUI>();
        LevelManager level = Find<LevelManager>();
        Tower tower = level.towerLibrary.configurations[0].tower;
        // Each placement tile's first child is its highlight; the level's four tiles start with
        // theirs off.
        GameObject[] highlights = info.grid.GetComponentsInChildren<PlacementTile>().Select(tile => tile.transform.GetChild(0).gameObject).ToArray();
        Assert.Equal(4, highlights.Length);
        Assert.All(highlights, h => Assert.False(h.activeSelf));
        info.ShowGrid(tower);
        Assert.All(highlights, h => Assert.True(h.activeSelf));
        info.TurnOffGrid();
        Assert.All(highlights, h => Assert.False(h.activeSelf));

        info.ShowInfo(tower);
        Assert.True(towerUI.panel.activeSelf);
        Assert.Equal("Baseball Tower", towerUI.towerName.text);
        // HideTowerInfo closes the panel without a tutorial event; HideInfo also sets the
        // TowerInfo event to true.
        info.HideTowerInfo();
        Assert.False(towerUI.panel.activeSelf);
        Assert.Empty(level.tutorialEvents);
        info.ShowInfo(tower);
        info.HideInfo();
        Assert.False(towerUI.panel.activeSelf);
        Assert.True(level.tutorialEvents[TutorialDataSet.TutorialEvents.TowerInfo]);
    }

    [Fact]
    public void BuildTowerMenuButtonsHandleTapsAndDragsOff()
    {
        Add<DBHandler>("Database");
        Scenes.Level();
        Frame();
        TowerSpawnButton[] buttons = Find<BuildTowerMenu>().GetComponentsInChildren<TowerSpawnButton>();
        Assert.Equal(new[] { "Baseball Tower", "Gum Tower" }, buttons.Select(b => b.buttonText.text));
        Assert.Equal(new[] { true, false }, buttons.Select(b => b.interactable));
        GameUI gameUI = Find<GameUI>();
        TowerUI towerUI = Find<TowerUI>();

        // A drag starts a ghost of the Baseball Tower. A tap cancels it and opens the tower panel
        // with a sound. A second drag resumes building, closes the panel and sets the TowerInfo
        // event.
        buttons[0].OnDrag(click);
        Assert.True(gameUI.isBuilding);
        Assert.Equal("Baseball Tower", gameUI.ghostTower.towerName);
        buttons[0].OnPointerClick(click);
        Assert.False(gameUI.isBuilding);
        Assert.True(towerUI.panel.activeSelf);
        Assert.True(Find<UISound>().GetComponent<AudioSource>().isPlaying);
        buttons[0].OnDrag(click);
        Assert.True(gameUI.isBuilding);
        Assert.False(towerUI.panel.activeSelf);
        Assert.True(Find<LevelManager>().tutorialEvents[TutorialDataSet.TutorialEvents.TowerInfo]);

        // The second button is not interactable, so its tap and drag do nothing.
        gameUI.CancelGhostPlacement();
        buttons[1].OnPointerClick(click);
        buttons[1].OnDrag(click);
        Assert.False(towerUI.panel.activeSelf);
        Assert.False(gameUI.isBuilding);
    }

    [Fact]
    public void StartWaveButtonCurrencyAndSlide()
    {
        Scenes.Level();
        Frame();
        BuildTowerMenu menu = Find<BuildTowerMenu>();
        LevelManager level = Find<LevelManager>();
        CountDownScript countdown = Find<CountDownScript>();
        Button startButton = countdown.startBtn.GetComponent<Button>();
        // While the game UI is paused the start button does nothing. In Normal state it hides
        // itself and the countdown and starts spawning, but leaves the StartGame event false.
        Find<GameUI>().state = GameUI.State.Paused;
        startButton.OnPointerClick(click);
        Assert.True(startButton.gameObject.activeSelf);
        Assert.Equal(LevelManager.State.Building, level.state);
        Find<GameUI>().state = GameUI.State.Normal;
        startButton.OnPointerClick(click);
        Assert.False(startButton.gameObject.activeSelf);
        Assert.False(countdown.gameObject.activeSelf);
        Assert.Equal(LevelManager.State.SpawningEnemies, level.state);
        Assert.False(level.tutorialEvents[TutorialDataSet.TutorialEvents.StartGame]);

        // The level's currency starts at 0 here, so adding 25 leaves exactly 25.
        menu.AddCurrency(25);
        Assert.Equal(25, level.currency.currentCurrency);

        TowerUI towerUI = Find<TowerUI>();
        Animator animator = menu.GetComponent<Animator>();
        // SlideBuildMenu toggles the SlideOut bool. Sliding out hides an open tower panel, and
        // sliding back in shows it again.
        menu.buildInfoUI.ShowInfo(level.towerLibrary.configurations[0].tower);
        menu.SlideBuildMenu();
        Assert.True(animator.GetBool("SlideOut"));
        Assert.False(towerUI.panel.activeSelf);
        menu.buildInfoUI.ShowInfo(level.towerLibrary.configurations[0].tower);
        menu.SlideBuildMenu();
        Assert.False(animator.GetBool("SlideOut"));
        Assert.True(towerUI.panel.activeSelf);
    }
}
