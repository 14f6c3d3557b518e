using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Models.CommonResponse;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Models;
using Models.Response;


/// <summary>
/// Purpose: This class is used to maintain the Api Calls required from profilr on Menu Scene
/// </summary>
public class PurchaseAPI : CustomAPI
{
    #region(creating objects)
    /// <summary>
    /// Assign this in the Inspector. The shop and vehicle callbacks write its gemInfo text.
    /// </summary>
    public GemsHandler gmH;
    protected string purchaseType;
    /// <summary>
    /// Only one power-up request should be pending at a time, because the reply updates whichever
    /// item was stored here last.
    /// </summary>
    private PurchaseDetails _purchaseItem;


    #endregion


    #region(Monobehaviour)

    /// <summary>
    /// This function is called when instance of PurchaseAPI is created
    /// </summary>
    private void Start()
    {
        Debug.Log("Start Purchase API");
        // Start loads the items into the Globals sets, so later callbacks can look them up by id.
        CreatePurchaseList();
    }

    #endregion

    #region(API Functions)

    #region(Public Api Calls)

    /// <summary>
    /// This function is used to create list of availible purchase items
    /// </summary>
    public void CreatePurchaseList()
    {
        List<PurchaseDetails> purchaseList = dbHandler.ReadTable<PurchaseDetails>().ToList();
        FindPurchaseDetails(purchaseList);
    }

    /// <summary>
    /// This function is used to Add Availible power Ups To the inventory
    /// </summary>
    /// <param name="power">Powerup of type Purchase details</param>
    /// <param name="type">Type enum for Shop/Hit</param>
    public void PostPowerUp(PurchaseDetails power, string type)
    {
        // This sends the same request as PurchasePowerUp. Its callback only updates the gem count
        // and leaves the local quantity unchanged.
        _purchaseItem = power;
        Debug.Log("Power Up " + type);
        Debug.Log("Purchasing :" + _purchaseItem.PurchaseName);
        purchaseType = type;
        PurchaseRequest apiRequest = new PurchaseRequest
        {
            UserId = Globals.playerID,
            accessToken = Globals.accessToken,
            purchaseType = power.Id,
            transactionType = type,
            quantity = 1
        };
        apiHandler.EndPointName = "updatePowerup";
        apiHandler.SendRequest<PurchaseRequest, Response>(apiRequest, PurchaseResponse);
    }

    /// <summary>
    /// This function is used to perform Purchase API call for inventory Additioanl
    /// </summary>
    /// <param name="power">Powerup of type Purchase details</param>
    /// <param name="type">Type enum for Shop/Hit</param>
    public void PurchasePowerUp(PurchaseDetails power, string type)
    {
        // Each call asks for a quantity of 1. ShopResponse then adds exactly 1 to the local
        // quantity.
        _purchaseItem = power;
        Debug.Log("Power Up " + type);
        Debug.Log("Purchasing :" + _purchaseItem.PurchaseName);
        purchaseType = type;
        PurchaseRequest apiRequest = new PurchaseRequest
        {
            UserId = Globals.playerID,
            accessToken = Globals.accessToken,
            purchaseType = power.Id,
            transactionType = type,
            quantity = 1
        };
        apiHandler.EndPointName = "updatePowerup";
        apiHandler.SendRequest<PurchaseRequest, Response>(apiRequest, ShopResponse);
    }

    /// <summary>
    /// This function is used to purchase vehicle from shop
    /// </summary>
    /// <param name="id">Vehicle Id</param>
    /// <param name="type">Purcahse Type shop/Hit</param>
    public void PurchaseVehicle(int id, string type)
    {
        Debug.Log("Vehicle Id: "+id);
        // Vehicles do not set _purchaseItem. VehicleResponse updates gems only and never touches a
        // local vehicle quantity.
        purchaseType = type;
        PurchaseRequest apiRequest = new PurchaseRequest
        {
            UserId = Globals.playerID,
            accessToken = Globals.accessToken,
            purchaseType = id,
            transactionType = type,
            quantity = 1
        };
        apiHandler.EndPointName = "updatePowerup";
        // Power-ups and vehicles both go to "updatePowerup". The item id goes in purchaseType and
        // the shop/hit kind in transactionType.
        apiHandler.SendRequest<PurchaseRequest, Response>(apiRequest, VehicleResponse);
    }

    /// <summary>
    /// This function is callback from API Purchase Vehicle
    /// </summary>
    /// <param name="status">Status of API result</param>
    /// <param name="res">Obejct result from  API</param>
    /// <param name="message">Error meessage incase of failure</param>
    private void VehicleResponse(bool status, Response res, string message)
    {
        if (status)
        {
            if (res.Status.Equals("success"))
            {
                Debug.Log(res.data);
                Debug.Log(res.data["gems"]);
                // The balance is replaced by the server's value, not reduced locally. A reply of
                // "gems": "40" shows 40.
                Globals.profileDetails.Gems = int.Parse(res.data["gems"]);
                gmH.gemInfo.text = Globals.profileDetails.Gems + "";
                string mes = "You have successfully purchased the Item. \n " +
                    "You have " + Globals.profileDetails.Gems + " Gems remaining.";
                uiHandlerObject.messageHandler.UpdateMessage(mes, true);

               
            }
            else if (res.Status.Equals("failure"))
            {
                string mes;
                
                // This is an exact string match. Any other failure text shows the generic message,
                // and a status that is neither success nor failure shows nothing.
                if (res.Message == "User does not have enough gems")
                {
                    mes = "You don't have enough Gems!";
                }
                else
                {
                    mes = "Something went wrong, please try again later!";
                }
                uiHandlerObject.messageHandler.UpdateMessage(mes, true);
            }
        }
        else
        {
            Debug.Log("Not allowed to be here== apiresponse ==");
        }
    }

    /// <summary>
    /// This function is callback from API Purchase power up from shop
    /// </summary>
    /// <param name="status">Status of API result</param>
    /// <param name="res">Obejct result from  API</param>
    /// <param name="message">Error meessage incase of failure</param>
    private void ShopResponse(bool status, Response res, string message)
    {
        if (status)
        {
            if (res.Status.Equals("success"))
            {
                Debug.Log(res.data);
                Debug.Log(res.data["gems"]);
                Globals.profileDetails.Gems = int.Parse(res.data["gems"]);
                gmH.gemInfo.text = Globals.profileDetails.Gems + "";
                string mes = "You have successfully purchased the Item. \n " +
                    "You have " + Globals.profileDetails.Gems + " Gems remaining.";
                uiHandlerObject.messageHandler.UpdateMessage(mes, true);
                // The local quantity goes up by the same 1 that was requested. The row is saved,
                // then the sets are rebuilt from the table.
                _purchaseItem.Quantity += 1;
                Debug.Log("Purchasing New Quantity :" + _purchaseItem.Quantity);
                dbHandler.UpdateTable<PurchaseDetails>(_purchaseItem);
                dbHandler.dataServiceHandler.connection.Commit();
                CreatePurchaseList();
            }
            else if (res.Status.Equals("failure"))
            {
                string mes;
                
                if (res.Message == "User does not have enough gems")
                {
                    mes = "You don't have enough Gems!";
                }
                else
                {
                    mes = "Something went wrong, please try again later!";
                }
                uiHandlerObject.messageHandler.UpdateMessage(mes, true);
            }
        }
        else
        {
            Debug.Log("Not allowed to be here== apiresponse ==");
        }
    }

    /// <summary>
    /// This function is callback from API post power up to the inventory
    /// </summary>
    /// <param name="status">Status of API result</param>
    /// <param name="res">Obejct result from  API</param>
    /// <param name="message">Error meessage incase of failure</param>
    private void PurchaseResponse(bool status, Response res, string message)
    {
        if (status)
        {
            if (res.Status.Equals("success"))
            {
                Globals.profileDetails.Gems = int.Parse(res.data["gems"]);
            }
            else
            {
                Debug.Log("Something else happened");
            }
        }
        else
        {
            Debug.Log("Not allowed to be here== apiresponse ==");
        }
    }

    /// <summary>
    /// This function is used to Update Progress of User on server request
    /// </summary>
    public void UpdateProgress()
    {
        ProgressRequest apiRequest = new ProgressRequest
        {
            UserId = Globals.playerID,
            accessToken = Globals.accessToken
        };
        apiHandler.EndPointName = "getUserProgress";
        apiHandler.SendRequest<ProgressRequest, Response>(apiRequest, ProgressResponse);
    }

    #endregion

    #region(Utility)

    /// <summary>
    /// This function is used to create/load purchase item status to the memory
    /// </summary>
    /// <param name="purchaseList">List of purchase items read from the DB</param>
    private void FindPurchaseDetails(List<PurchaseDetails> purchaseList)
    {
        Debug.Log("Creating Purchase List");
        // Row order decides the role of each row: the first 6 are power-ups, the next 4 are
        // vehicles, and anything past 10 is ignored. With ids 1 to 10 in order, PowerUpSet gets
        // keys 1–6 and VehicleSet gets keys 7–10.
        List<PurchaseDetails> powerList = purchaseList.Take(6).ToList();

        // Both sets are cleared before refilling because Dictionary.Add throws on a key that is
        // already present.
        Globals.PowerUpSet.Clear();

        foreach (PurchaseDetails item in powerList)
        {
            Globals.PowerUpSet.Add(item.Id, item);
        }

        List<PurchaseDetails> vehicleList = purchaseList.Skip(6).Take(4).ToList();

        Globals.VehicleSet.Clear();

        foreach (PurchaseDetails item in vehicleList)
        {
            Globals.VehicleSet.Add(item.Id, item);
        }
    }

    /// <summary>
    /// Callback to the API result from Update progress
    /// </summary>
    /// <param name="status">Status of API result</param>
    /// <param name="res">Obejct result from  API</param>
    /// <param name="message">Error meessage incase of failure</param>
    private void ProgressResponse(bool status, Response res, string message)
    {
        if (status)
        {
            if (res.Status.Equals("success"))
            {
                Globals.profileDetails.Gems = int.Parse(res.data["gems"]);
                Debug.Log("Vehicle List Length: " + Globals.VehicleSet.Count);
                // The server sends purchase1 to purchase10, and i is used directly as the
                // dictionary key. Ids 1–6 must be in PowerUpSet and 7–10 in VehicleSet, so
                // purchase8 goes to VehicleSet[8].
                for (int i = 1; i <= 10; i++)
                {
                    int quant = int.Parse(res.data["purchase"+i]);
                    Debug.Log("Quantity: " +i+" : "+ quant);
                    PurchaseDetails temp;
                    if (i > 6)
                    {
                        Globals.VehicleSet[i].Quantity = quant;
                        temp = Globals.VehicleSet[i];
                        Debug.Log("Item Name: " + Globals.VehicleSet[i].PurchaseName+ " Qty: " + Globals.VehicleSet[i].Quantity);
                    }
                    else
                    {
                        Globals.PowerUpSet[i].Quantity = quant;
                        temp = Globals.PowerUpSet[i];
                    }
                    // Each item is written and committed on its own.
                    dbHandler.UpdateTable(temp);
                    dbHandler.dataServiceHandler.connection.Commit();
                }

                int towerkills = int.Parse(res.data["towerKills"]);
                int vehiclekills = int.Parse(res.data["vehicleKills"]);

                // Kill counts only go up: the larger of the local and server values is kept. A
                // local 12 with a server 9 stays 12.
                if(Globals.towerKills < towerkills)
                {
                    Globals.towerKills = towerkills;
                }
                if (Globals.vehicleKills < vehiclekills)
                {
                    Globals.vehicleKills = vehiclekills;
                }

                Debug.Log("Tower Kills: " + Globals.towerKills);
                Debug.Log("Vehicle Kills: " + Globals.vehicleKills);

                Globals.profileDetails.Gems = int.Parse(res.data["gems"]);
                dbHandler.UpdateTable<PlayerProfile>(Globals.profileDetails);
                dbHandler.dataServiceHandler.connection.Commit();
                UpdatePurchaseDB(Globals.PowerUpSet, Globals.VehicleSet);

                // A GemsHandler may not exist in the current scene. The label is refreshed only
                // when one is found.
                GemsHandler gh = FindObjectOfType<GemsHandler>();
                if (gh != null)
                {
                    gh.UpdateGemsInfo();
                }
            }
        }
        else
        {
        }
    }

    private void UpdatePurchaseDB(Dictionary<int, PurchaseDetails> powerUpSet, Dictionary<int, PurchaseDetails> vehicle)
    {
        
        // Writes every power-up row back to the table, committing after each one.
        foreach (int key in powerUpSet.Keys.ToList())
        {
            PurchaseDetails temp=null;
            if (key > 6)
            {
                temp = vehicle[key - 6];
            }
            else
            {
                temp = powerUpSet[key];
            }
            dbHandler.UpdateTable(temp);
            dbHandler.dataServiceHandler.connection.Commit();
        }
    }

    #endregion

    #endregion
}
