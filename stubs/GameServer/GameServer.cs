// Stand-in for the game's server: a small HTTP program on localhost that answers the endpoints the
// game's API classes call, keeping its players in memory. Not the real server.
// Usage: GameServer <port> [starting-users.json]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class Player
{
    public string userId { get; set; }
    public string email { get; set; }
    public string googleId { get; set; }
    public string accessToken { get; set; }
    public int gems { get; set; } = 100;

    /// <summary>
    /// Quantity of each item, by item id 1 to 10.
    /// </summary>
    public int[] purchases { get; set; } = new int[11];
    public int towerKills { get; set; }
    public int vehicleKills { get; set; }
    public Dictionary<int, int> scores { get; set; } = new Dictionary<int, int>();
}

public class GameServer
{
    const int RewardGems = 20;
    readonly Dictionary<string, Player> players;
    readonly HttpListener listener = new HttpListener();

    public GameServer(string usersFile)
    {
        players = usersFile == null ? new Dictionary<string, Player>()
            : JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(usersFile)).ToDictionary(p => p.userId);
    }

    public static void Main(string[] args)
    {
        new GameServer(args.Length > 1 ? args[1] : null).Start(int.Parse(args[0]));
        Console.WriteLine("Game server stand-in on http://localhost:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start(int port)
    {
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                try
                {
                    object reply;
                    lock (players)
                        reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), JsonNode.Parse(context.Request.InputStream).AsObject());
                    context.Response.StatusCode = reply == null ? 404 : 200;
                    JsonSerializer.Serialize(context.Response.OutputStream, reply);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        });
    }

    /// <summary>
    /// Gems an item costs in the shop: power-ups (1 to 6) 10, vehicles (7 to 10) 50.
    /// </summary>
    static int Price(int item) => item <= 6 ? 10 : 50;

    object Answer(string endpoint, JsonObject request)
    {
        string Field(string name) => (string)request[name];
        switch (endpoint)
        {
            case "guestLogin" when Field("UserId") == "0":
                return Login(NewPlayer(Field("email"), null));
            case "userlogin":
            case "playServiceLogin":
            case "playSilentLogin":
                return Login(players.Values.FirstOrDefault(p => p.googleId == Field("GoogleId")) ?? NewPlayer(Field("Email"), Field("GoogleId")));
        }
        if (!players.TryGetValue(Field("UserId") ?? "", out Player player) || player.accessToken != Field("accessToken"))
            return Failure("Invalid access token");
        switch (endpoint)
        {
            case "guestLogin":
                return Login(player);
            case "convertGoogle":
                player.email = Field("Email");
                player.googleId = Field("GoogleId");
                return Login(player);
            case "updatePowerup":
                int item = (int)request["purchaseType"], quantity = (int)request["quantity"];
                if (Field("transactionType") == "shop")
                {
                    if (player.gems < Price(item) * quantity)
                        return Failure("User does not have enough gems");
                    player.gems -= Price(item) * quantity;
                }
                player.purchases[item] += quantity;
                return Success(new Dictionary<string, string> { ["gems"] = player.gems.ToString() });
            case "getUserProgress":
                var progress = new Dictionary<string, string>
                {
                    ["gems"] = player.gems.ToString(),
                    ["towerKills"] = player.towerKills.ToString(),
                    ["vehicleKills"] = player.vehicleKills.ToString()
                };
                for (int i = 1; i <= 10; i++)
                    progress["purchase" + i] = player.purchases[i].ToString();
                return Success(progress);
            case "rewardGems":
                player.gems += RewardGems;
                return Success(new Dictionary<string, string> { ["updatedGems"] = player.gems.ToString(), ["gemsRewarded"] = RewardGems.ToString() });
            case "getUserScore":
                return Success(player.scores.OrderBy(s => s.Key).Select(s => new { levelId = s.Key, score = s.Value }));
        }
        return null;
    }

    Player NewPlayer(string email, string googleId)
    {
        var player = new Player { userId = Guid.NewGuid().ToString("N"), email = email, googleId = googleId, accessToken = Guid.NewGuid().ToString("N") };
        players[player.userId] = player;
        return player;
    }

    static object Login(Player player) =>
        Success(new Dictionary<string, string> { ["email"] = player.email, ["userId"] = player.userId, ["accessToken"] = player.accessToken });

    static object Success(object data) => new { Status = "success", Message = "Success", data };

    static object Failure(string message) => new { Status = "failure", Message = message };
}
