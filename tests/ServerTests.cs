/*
 * Tests that drive the game's server-backed API components inside a running menu scene, one
 * request at a time. Each test calls a component found in the scene, then calls Frame() before
 * asserting anything. The checks then read the static Globals, the single PlayerProfile row in the
 * local table, and panels and labels in the scene. Globals and that table carry state from one
 * call to the next within a test, so the order of the calls matters.
 */
using System.Linq;
using Google;
using Models;
using Models.CommonResponse;
using Models.Response;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test runs only after a fresh menu load
    /// against Server and one frame.
    /// </summary>
    public ServerTests()
    {
        Scenes.Menu(Server);
        Frame();
    }

    static GameObject PlayPanel => Find<GameHandler>().playPanel;

    static string Message => Find<GameHandler>().messageHandler.messageText.text;

    static string GemLabel => Find<GemsHandler>().gemInfo.text;

    /// <summary>
    /// Single() throws unless the table holds exactly one profile, so every assert that reads it
    /// also checks that no duplicate row was written.
    /// </summary>
    static PlayerProfile StoredProfile => Find<DBHandler>().ReadTable<PlayerProfile>().Single();

    static void RegisterGuest()
    {
        Find<GuestAPI>().RegisterGuest();
        Frame();
    }

    /// <summary>
    /// The stored row and Globals must agree on both the id and the token. isGuest is compared as
    /// an int against the stored flag.
    /// </summary>
    static void AssertLoggedIn(Globals.PlayerType playerType, int isGuest)
    {
        Assert.Equal(playerType, Globals.playerType);
        Assert.Equal(isGuest, StoredProfile.IsGuest);
        Assert.Equal(Globals.playerID, StoredProfile.UserId);
        Assert.Equal(Globals.accessToken, StoredProfile.Token);
        Assert.NotNull(Globals.playerID);
    }

    /// <summary>
    /// A silent login ends with the splash panel hidden and the menu panel shown.
    /// </summary>
    static void AssertSilentLoginDone()
    {
        Assert.False(Find<SplashHandler>().splashPanel.activeSelf);
        Assert.True(Find<SplashHandler>().menuPanel.activeSelf);
    }

    /// <summary>
    /// Fixed credentials that tests use when they skip registration and work with an already
    /// existing player.
    /// </summary>
    static void UseStartingPlayer()
    {
        Globals.playerID = "1";
        Globals.accessToken = "token-1";
    }

    [Fact]
    public void FailedCallReportsItsError()
    {
        APIHandler api = Find<APIHandler>();
        api.EndPointName = "noSuchEndpoint";
        (bool status, Response res, string message) reply = (true, new Response(), null);
        api.SendRequest<ProgressRequest, Response>(new ProgressRequest { UserId = "1", accessToken = "token-1" }, (status, res, message) => reply = (status, res, message));
        Frame();
        Assert.False(reply.status);
        Assert.Null(reply.res);
        Assert.Contains("404", reply.message);
    }

    [Fact]
    public void GuestRegisterKeepsTheNewGuest()
    {
        RegisterGuest();
        AssertLoggedIn(Globals.PlayerType.Guest, 1);
        Assert.Equal("Guest@studio.example", StoredProfile.EmailAddress);
        Assert.True(PlayPanel.activeSelf);
    }

    [Fact]
    public void GuestLoginNeedsTheStoredToken()
    {
        RegisterGuest();
        // The panel is hidden and the player type is set to Google first. The asserts then only
        // pass if the login itself reopens the panel and sets the type back to Guest.
        PlayPanel.SetActive(false);
        Globals.playerType = Globals.PlayerType.Google;
        // With a token that does not match, the login must leave the play panel closed.
        Globals.accessToken = "wrong";
        Find<GuestAPI>().LoginGuest();
        Frame();
        Assert.False(PlayPanel.activeSelf);

        // Registration stored the real token in profileDetails; this second login uses it.
        Globals.accessToken = Globals.profileDetails.Token;
        Find<GuestAPI>().LoginGuest();
        Frame();
        Assert.True(PlayPanel.activeSelf);
        AssertLoggedIn(Globals.PlayerType.Guest, 1);
    }

    [Fact]
    public void GuestSilentLoginGoesToTheMenu()
    {
        RegisterGuest();
        Find<GuestAPI>().SilentLoginGuest();
        Frame();
        AssertSilentLoginDone();
        AssertLoggedIn(Globals.PlayerType.Guest, 1);
    }

    [Fact]
    public void PlayGamesLoginOpensPlay()
    {
        Find<PlayGamesAPI>().PlayServiceLogin(new SubmitLoginRequest { Email = "pg@example.com", GoogleId = "pg-15" });
        Frame();
        AssertLoggedIn(Globals.PlayerType.PlayGames, 0);
        Assert.Equal("pg@example.com", StoredProfile.EmailAddress);
        Assert.True(PlayPanel.activeSelf);
    }

    [Fact]
    public void PlayGamesConversionTurnsTheGuestIntoTheAccount()
    {
        RegisterGuest();
        string guestId = Globals.playerID;
        Find<PlayGamesAPI>().ConvertHit(new ConvertGuestRequest { UserId = guestId, accessToken = Globals.accessToken, Email = "conv@example.com", GoogleId = "pg-16" });
        Frame();
        AssertLoggedIn(Globals.PlayerType.PlayGames, 0);
        Assert.Equal(guestId, Globals.playerID);
        Assert.Equal("conv@example.com", StoredProfile.EmailAddress);
    }

    [Fact]
    public void PlayGamesSilentLoginGoesToTheMenu()
    {
        Find<PlayGamesAPI>().PlayGamesSilentLogin(new SubmitLoginRequest { Email = "pg@example.com", GoogleId = "pg-17" });
        Frame();
        AssertSilentLoginDone();
        AssertLoggedIn(Globals.PlayerType.PlayGames, 0);
    }

    [Fact]
    public void GoogleCallbacksRecordGoogleAndHandOn()
    {
        RegisterAPI register = Find<RegisterAPI>();
        APIHandler api = Find<APIHandler>();
        api.EndPointName = "userlogin";
        // RegisterAPI's callbacks are handed straight to SendRequest, so each one is tested on its
        // own reply.
        api.SendRequest<SubmitLoginRequest, Response>(new SubmitLoginRequest { Email = "g@example.com", GoogleId = "g-18" }, register.LoginResponse);
        Frame();
        AssertLoggedIn(Globals.PlayerType.Google, 0);
        Assert.True(PlayPanel.activeSelf);

        api.EndPointName = "playSilentLogin";
        api.SendRequest<SubmitLoginRequest, Response>(new SubmitLoginRequest { GoogleId = "g-18" }, register.SilentLoginResponse);
        Frame();
        AssertSilentLoginDone();

        // A guest is registered first so the convert request has a guest id and token to send.
        RegisterGuest();
        api.EndPointName = "convertGoogle";
        api.SendRequest<ConvertGuestRequest, Response>(new ConvertGuestRequest { UserId = Globals.playerID, accessToken = Globals.accessToken, Email = "c@example.com", GoogleId = "g-18c" }, register.ConvertResponse);
        Frame();
        AssertLoggedIn(Globals.PlayerType.Google, 0);
    }

    [Fact]
    public void GoogleLoginSavesTheNewProfileAndKeepsItsProgress()
    {
        Globals.profileDetails.Coins = 30;
        Globals.profileDetails.Gems = 140;
        Globals.profileDetails.TutorialCheck = 0;
        Find<DBHandler>().UpdateTable(Globals.profileDetails);
        Find<DBHandler>().dataServiceHandler.connection.Commit();
        Find<ProfileAPI>().LoginSucessGoogle(new GoogleSignInUser { DisplayName = "Ann", FamilyName = "Lee", Email = "ann@example.com", UserId = "g-19", IdToken = "id" });
        Frame();
        Assert.True(Find<MenuUI>().playPanel.activeSelf);
        PlayerProfile stored = StoredProfile;
        Assert.Equal(("Ann", "Lee", "ann@example.com", 30, 140, 0), (stored.FirstName, stored.LastName, stored.EmailAddress, stored.Coins, stored.Gems, stored.TutorialCheck));
        Assert.Equal(Globals.playerID, stored.UserId);
        Assert.Equal(Globals.accessToken, stored.Token);
    }

    [Fact]
    public void BuyingAPowerUpChargesGemsAndStoresOneMore()
    {
        RegisterGuest();
        // A guest starts with 100 gems. This power-up leaves 90, and the gem label and the message
        // both show 90.
        Find<PurchaseAPI>().PurchasePowerUp(Globals.PowerUpSet[2], "shop");
        Frame();
        Assert.Equal(90, Globals.profileDetails.Gems);
        Assert.Equal("90", GemLabel);
        Assert.Contains("90 Gems remaining", Message);
        Assert.True(Find<GameHandler>().messageHandler.messagePanel.activeSelf);
        Assert.Equal(1, Globals.PowerUpSet[2].Quantity);
        Assert.Equal(1, Find<DBHandler>().ReadTable<PurchaseDetails>()[1].Quantity);

        // A wrong token makes the purchase fail with the generic message, and the quantity stays
        // at 1.
        Globals.accessToken = "wrong";
        Find<PurchaseAPI>().PurchasePowerUp(Globals.PowerUpSet[2], "shop");
        Frame();
        Assert.Equal("Something went wrong, please try again later!", Message);
        Assert.Equal(1, Globals.PowerUpSet[2].Quantity);
    }

    [Fact]
    public void PostingAPowerUpTakesOnlyTheGems()
    {
        RegisterGuest();
        // The local count of 5 is replaced by 100 after the reply, so the gems come from the
        // server. The power-up quantity stays 0.
        Globals.profileDetails.Gems = 5;
        Find<PurchaseAPI>().PostPowerUp(Globals.PowerUpSet[1], "hit");
        Frame();
        Assert.Equal(100, Globals.profileDetails.Gems);
        Assert.Equal(0, Globals.PowerUpSet[1].Quantity);
    }

    [Fact]
    public void BuyingVehiclesStopsWhenGemsRunOut()
    {
        RegisterGuest();
        // Vehicle 7 takes 100 down to 50. Vehicles 8 and 9 are then sent before a single frame:
        // together they end at 0 gems with the not-enough-gems message.
        Find<PurchaseAPI>().PurchaseVehicle(7, "shop");
        Frame();
        Assert.Equal("50", GemLabel);
        Assert.Contains("50 Gems remaining", Message);
        Find<PurchaseAPI>().PurchaseVehicle(8, "shop");
        Find<PurchaseAPI>().PurchaseVehicle(9, "shop");
        Frame();
        Assert.Equal("You don't have enough Gems!", Message);
        Assert.Equal(0, Globals.profileDetails.Gems);
    }

    [Fact]
    public void UpdateProgressTakesQuantitiesKillsAndGems()
    {
        // The starting player's stored progress is pulled in. towerKills stays 50 while
        // vehicleKills goes from 2 to 7, and the gems become 250.
        UseStartingPlayer();
        Globals.towerKills = 50;
        Globals.vehicleKills = 2;
        Find<PurchaseAPI>().UpdateProgress();
        Frame();
        Assert.Equal(2, Globals.PowerUpSet[1].Quantity);
        Assert.Equal(1, Globals.VehicleSet[7].Quantity);
        // All ten purchase rows are compared in table order.
        Assert.Equal(new[] { 2, 0, 1, 0, 0, 0, 1, 0, 0, 0 }, Find<DBHandler>().ReadTable<PurchaseDetails>().Select(p => p.Quantity));
        Assert.Equal((50, 7), (Globals.towerKills, Globals.vehicleKills));
        Assert.Equal(250, StoredProfile.Gems);
        Assert.Equal("250", GemLabel);
    }

    [Fact]
    public void RewardResumesTimeAndShowsTheGemsInMenuOrGame()
    {
        RegisterGuest();
        // A timeScale of 0 stands for a paused game, and the reward must restore it to 1.
        Time.timeScale = 0;
        Find<RewardAPI>().HitReward("gameover");
        Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(120, StoredProfile.Gems);
        Assert.Equal("You have been rewarded 20 Gems.", Message);
        Assert.Equal("120", GemLabel);

        // Second pass, in game: GameHandler's message handler is moved to RewardAPI, and its text
        // is cleared so the assert proves the reward rewrote it.
        Globals.activePanel = Globals.ActivePanel.InGame;
        MessageHandler inGame = Find<GameHandler>().messageHandler;
        Find<GameHandler>().messageHandler = null;
        Find<RewardAPI>().messageHandler = inGame;
        inGame.messageText.text = null;
        Find<RewardAPI>().HitReward("gameover");
        Frame();
        Assert.Equal(140, Globals.profileDetails.Gems);
        Assert.Equal("You have been rewarded 20 Gems.", inGame.messageText.text);
        // Gems rise to 140, but the menu gem label stays at 120 while the in-game panel is active.
        Assert.Equal("120", GemLabel);
    }

    [Fact]
    public void ScoresUnlockTheirLevelsAndRebuildTheList()
    {
        UseStartingPlayer();
        // Level 3 is added only locally. After the fetch only keys 1 and 2 remain, so the list is
        // rebuilt from the scores. The table holds levels 1 and 2 unlocked with 1200 and 800, plus
        // a third row that stays locked with a score of 0.
        Globals.levelDetailsList[3] = new LevelData { Id = 3 };
        Find<ScoreAPI>().getUserScores();
        Frame();
        Assert.Equal(new[] { 1, 2 }, Globals.levelDetailsList.Keys);
        Assert.Equal(new[] { (1, 1200), (1, 800), (0, 0) }, Find<DBHandler>().ReadTable<LevelData>().Select(l => (l.Unlock, l.Score)));
    }
}
