using System.Linq;
using Models;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void MusicPlaysOnlyWhenTheStoredSettingsHaveItOn()
    {
        Assert.False(StartMusic());
        DBHandler db = Add<DBHandler>("Database");
        // Before any database object exists, Globals holds no settings and the music stays off;
        // the default stored settings turn it on.
        Assert.True(StartMusic());
        Globals.appSettings.IsMusic = false;
        db.UpdateTable(Globals.appSettings);
        db.dataServiceHandler.connection.Commit();
        // Clearing the loaded settings makes the next database object read them from storage
        // rather than keep the copy in memory, as the Assert.Same check below shows.
        Globals.appSettings = null;
        Add<DBHandler>("Database");
        Assert.False(StartMusic());
    }

    static bool StartMusic()
    {
        AudioSource music = Add<AudioManager>("Music").GetComponent<AudioSource>();
        Frame();
        return music.isPlaying;
    }

    [Fact]
    public void PurchaseListSplitsTheRowsIntoPowerUpsAndVehicles()
    {
        Scenes.Menu(Server);
        Frame();
        Find<PurchaseAPI>().CreatePurchaseList();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Globals.PowerUpSet.Keys);
        Assert.Equal(new[] { 7, 8, 9, 10 }, Globals.VehicleSet.Keys);
        Assert.All(Globals.PowerUpSet.Values.Concat(Globals.VehicleSet.Values), item => Assert.Equal(0, item.Quantity));
    }

    [Fact]
    public void StoredProfileReachesGlobalsAndCommittedRowsAreReadBack()
    {
        DBHandler db = Add<DBHandler>("Database");
        Assert.Equal(100, Globals.profileDetails.Gems);
        Assert.True(Globals.appSettings.IsSound);
        Assert.Equal(new[] { 0, 0, 0 }, db.ReadTable<LevelData>().Select(level => level.Unlock));
        Globals.profileDetails.UserId = "u7";
        Globals.profileDetails.Token = "t7";
        db.UpdateTable(Globals.profileDetails);
        db.dataServiceHandler.connection.Commit();

        PlayerProfile loaded = Globals.profileDetails;
        Add<DBHandler>("Database");
        Assert.Same(loaded, Globals.profileDetails);
        Globals.profileDetails = null;
        Add<DBHandler>("Database");
        Assert.NotSame(loaded, Globals.profileDetails);
        Assert.Equal("u7", Globals.playerID);
        Assert.Equal("t7", Globals.accessToken);
    }
}
