/*
 * Holds the game-wide state in static fields that last the whole run and are shared by scenes, API
 * classes and handlers. DataService fills profileDetails and appSettings only while they are null,
 * DBHandler.SaveLogin overwrites playerID, accessToken and the profile's identity after each
 * login, and Scenes.Level reads gameType to pick a level manager.
 */
using System.Collections.Generic;
using Models;

/// <summary>
/// Purpose: Game-wide state shared by the scenes and the API classes
/// </summary>
public static class Globals
{
    public enum KilledBy
    {
        Tower,
        Vehicle
    }

    public enum PlayerType
    {
        Guest,
        Google,
        PlayGames
    }

    public enum ActivePanel
    {
        Menu,
        InGame
    }

    public static AppSettings appSettings;
    public static GameType gameType;
    public static int levelSelected;
    public static string playerID;
    public static string accessToken;
    public static PlayerProfile profileDetails;
    public static PlayerType playerType;
    public static string firstName;
    public static string lastName;
    public static Dictionary<int, LevelData> levelDetailsList = new Dictionary<int, LevelData>();
    public static Dictionary<int, PurchaseDetails> PowerUpSet = new Dictionary<int, PurchaseDetails>();
    public static Dictionary<int, PurchaseDetails> VehicleSet = new Dictionary<int, PurchaseDetails>();
    /// <summary>
    /// Enemy.TakeDamage adds one here, or to vehicleKills, when a hit takes an enemy's health to
    /// zero or below.
    /// </summary>
    public static int towerKills;
    public static int vehicleKills;
    public static ActivePanel activePanel;
    public static bool Map1Unlocked;
    public static bool Map2Unlocked;
    public static bool Map3Unlocked;
}

public enum GameType
{
    Game,
    Tutorial
}
