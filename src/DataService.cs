using System.IO;
using Models;
using SQLite;
using UnityEngine;

/// <summary>
/// Purpose: Opens the game's local database, making it with its default rows when it is new, and loads the stored profile and settings
/// </summary>
public class DataService
{
    /// <summary>
    /// One LevelData row is made for each level.
    /// </summary>
    private const int LevelCount = 3;

    public SQLiteConnection connection;

    public DataService(string databaseName)
    {
        string path = Path.Combine(Application.persistentDataPath, databaseName);
        bool isNew = !File.Exists(path);
        connection = new SQLiteConnection(path);
        if (isNew)
        {
            CreateDB();
        }

        // Values already loaded in this session are kept.
        if (Globals.profileDetails == null)
        {
            Globals.profileDetails = connection.Find<PlayerProfile>(1);
            Globals.playerID = Globals.profileDetails.UserId;
            Globals.accessToken = Globals.profileDetails.Token;
        }
        if (Globals.appSettings == null)
        {
            Globals.appSettings = connection.Table<AppSettings>().First();
        }
    }

    private void CreateDB()
    {
        connection.CreateTable<PlayerProfile>();
        connection.CreateTable<AppSettings>();
        connection.CreateTable<PurchaseDetails>();
        connection.CreateTable<LevelData>();
        connection.Insert(new PlayerProfile { Id = 1, Gems = 100, TutorialCheck = 1 });
        connection.Insert(new AppSettings { Id = 1, IsMusic = true, IsSound = true });
        for (int i = 1; i <= 10; i++)
        {
            connection.Insert(new PurchaseDetails { Id = i, PurchaseName = i <= 6 ? "PowerUp " + i : "Vehicle " + (i - 6) });
        }
        for (int i = 1; i <= LevelCount; i++)
        {
            connection.Insert(new LevelData { Id = i, LevelId = i });
        }
    }
}
