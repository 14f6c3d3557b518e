using System.Collections.Generic;
using Models.Response;
using UnityEngine;

/// <summary>
/// Purpose: The scene's access to the local database
/// </summary>
public class DBHandler : MonoBehaviour
{
    public DataService dataServiceHandler;

    private void Awake()
    {
        dataServiceHandler = new DataService("game.db");
    }

    /// <summary>
    /// Rows of the table, in Id order
    /// </summary>
    public List<T> ReadTable<T>() where T : new()
    {
        string table = dataServiceHandler.connection.GetMapping<T>().TableName;
        return dataServiceHandler.connection.Query<T>("SELECT * FROM \"" + table + "\" ORDER BY Id");
    }

    /// <summary>
    /// Begins a transaction and updates the row; the caller commits.
    /// </summary>
    public void UpdateTable<T>(T row)
    {
        dataServiceHandler.connection.BeginTransaction();
        dataServiceHandler.connection.Update(row);
    }

    /// <summary>
    /// Keeps the identity of a login reply in Globals and in the stored profile
    /// </summary>
    public void SaveLogin(Response res, Globals.PlayerType playerType)
    {
        Globals.playerID = res.data["userId"];
        Globals.accessToken = res.data["accessToken"];
        Globals.profileDetails.EmailAddress = res.data["email"];
        Globals.profileDetails.UserId = Globals.playerID;
        Globals.profileDetails.Token = Globals.accessToken;
        Globals.profileDetails.IsGuest = playerType == Globals.PlayerType.Guest ? 1 : 0;
        UpdateTable(Globals.profileDetails);
        dataServiceHandler.connection.Commit();
    }
}
