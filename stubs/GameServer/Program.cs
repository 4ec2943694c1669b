// Stands in for the game's server (ServerMN._url, _globalServerUrl), the promotion server
// (SolvinixSDK), the dust monitor (ServerMN.GetMicroDust) and image hosts: a console web server
// on 127.0.0.1 that keeps its state in memory and reads its few fixed values from data.json.
// With GAME_SERVER_STATE set, the state is also kept in that file, so a later start finds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;

public class User
{
    public int Index;
    public string No, Uuid, Name, Locale, Presenter;
    public int Endorsements, Level;
    public long Gold;
    public List<Reward> Rewards = new List<Reward>();
}

public class Reward
{
    public int Index, Code, Count;
    public bool Got;
}

public static class Program
{
    static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

    static JsonNode data;
    static readonly object gate = new object();
    static readonly List<User> users = new List<User>();                      // index = position + 1
    static readonly Dictionary<string, int> devices = new Dictionary<string, int>();   // uuid -> store type
    static readonly HashSet<string> blackUuids = new HashSet<string>(), blackIndexes = new HashSet<string>();
    static readonly HashSet<string> couponsUsed = new HashSet<string>();      // "code/index"
    static readonly Dictionary<string, int> couponUses = new Dictionary<string, int>();
    static readonly Dictionary<string, string> receipts = new Dictionary<string, string>();   // TransactionID -> pid
    static readonly List<string> logs = new List<string>();
    static readonly string stateFile = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
    static readonly JsonSerializerOptions stateOptions = new JsonSerializerOptions { IncludeFields = true };

    class State
    {
        public List<User> Users;
        public Dictionary<string, int> Devices, CouponUses;
        public HashSet<string> BlackUuids, BlackIndexes, CouponsUsed;
        public Dictionary<string, string> Receipts;
    }

    static void LoadState()
    {
        if (string.IsNullOrEmpty(stateFile) || !File.Exists(stateFile)) return;
        State st = JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile), stateOptions);
        users.AddRange(st.Users);
        foreach (var d in st.Devices) devices[d.Key] = d.Value;
        foreach (var c in st.CouponUses) couponUses[c.Key] = c.Value;
        foreach (var r in st.Receipts) receipts[r.Key] = r.Value;
        blackUuids.UnionWith(st.BlackUuids);
        blackIndexes.UnionWith(st.BlackIndexes);
        couponsUsed.UnionWith(st.CouponsUsed);
    }

    static void SaveState()
    {
        if (string.IsNullOrEmpty(stateFile)) return;
        var st = new State { Users = users, Devices = devices, CouponUses = couponUses, Receipts = receipts, BlackUuids = blackUuids, BlackIndexes = blackIndexes, CouponsUsed = couponsUsed };
        File.WriteAllText(stateFile, JsonSerializer.Serialize(st, stateOptions));
    }

    public static void Main()
    {
        var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), null, options);
        foreach (JsonNode uuid in data["blacklist"].AsArray())
            blackUuids.Add((string)uuid);
        string promo = Environment.GetEnvironmentVariable("GAME_PROMO_PROJECTS");
        if (!string.IsNullOrEmpty(promo))   // the promoted projects' names, in place of the placeholders in order
        {
            List<string> placeholders = data["promoIndex"].AsArray().Select(x => (string)x["ProjectName"]).ToList();
            string[] names = promo.Split(',');
            foreach (JsonNode x in data["promoIndex"].AsArray().Concat(data["promoCampaigns"].AsArray()))
            {
                int i = placeholders.IndexOf((string)x["ProjectName"]);
                if (i >= 0 && i < names.Length) x["ProjectName"] = names[i];
            }
        }
        LoadState();

        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        if (string.IsNullOrEmpty(port)) port = "8088";

        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, int.Parse(port)));
        var app = builder.Build();
        app.Run(Handle);
        app.Start();
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
        app.WaitForShutdown();
    }

    // Requests that come through it as a proxy (absolute-form) are answered by their path alike.
    static async Task Handle(HttpContext ctx)
    {
        string body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
        Dictionary<string, StringValues> form = QueryHelpers.ParseQuery(body);
        string path = ctx.Request.Path.Value ?? "";

        if (path.EndsWith(".png") || path.EndsWith(".jpg") || path.EndsWith(".jpeg"))
        {
            ctx.Response.ContentType = "image/png";
            await ctx.Response.Body.WriteAsync(BlankPng);
            return;
        }
        if (path == "/datetime.php")
        {
            ctx.Response.ContentType = "text/plain";
            await ctx.Response.WriteAsync(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            return;
        }

        string json;
        lock (gate)
        {
            object answer = Answer(path.Trim('/').Split('/'), form);
            if (answer == null)
            {
                ctx.Response.StatusCode = 404;
                answer = Result(404);
            }
            json = JsonSerializer.Serialize(answer);
            SaveState();
        }
        ctx.Response.ContentType = "application/json; charset=utf-8";
        await ctx.Response.WriteAsync(json);
    }

    static string Field(Dictionary<string, StringValues> form, string name)
    {
        return form.TryGetValue(name, out StringValues v) ? v.ToString() : "";
    }

    static string At(string[] p, int i)
    {
        return i < p.Length ? p[i] : "";
    }

    // The player a request names by index and number; null when there is none (a first session
    // sends index 0 and an empty number, as the game learns its own only at the next start).
    static User Player(string index, string no)
    {
        User u = users.FirstOrDefault(x => x.Index.ToString() == index);
        return u != null && u.No == no ? u : null;
    }

    static object Result(int code)
    {
        return new { result = code };
    }

    static object Answer(string[] p, Dictionary<string, StringValues> form)
    {
        string route = string.Join("/", p.Take(2));
        switch (route)
        {
            case "info/gameData":           // info/gameData/list
                return new { result = 0, list = new[] { data["gameData"] } };

            case "device/check":
                return DeviceCheck(At(p, 2));

            case "device/add":              // device/add/{uuid}/{store}
                int store;
                devices[At(p, 2)] = int.TryParse(At(p, 3), out store) ? store : 0;
                return Result(0);

            case "users/add":
                return AddUser(At(p, 2), Field(form, "nickname"), Field(form, "Locale"));

            case "users/update":            // users/update/status/{index}/{userNum}
            {
                User u = Player(At(p, 3), At(p, 4));
                if (u == null) return Result(991);
                int level;
                long gold;
                if (int.TryParse(Field(form, "Level"), out level)) u.Level = level;
                if (long.TryParse(Field(form, "Gold"), out gold)) u.Gold = gold;
                return Result(0);
            }

            case "users/presenter":
                return SetPresenter(Player(At(p, 2), At(p, 3)), Field(form, "presenter").Trim());

            case "notification/list":
                return new { result = 0, list = data["notices"] };

            case "coupon/use":
                return UseCoupon(At(p, 2), Player(At(p, 3), At(p, 4)));

            case "rank/top":
            {
                int count;
                if (!int.TryParse(At(p, 2), out count)) count = 100;
                return new { result = 0, list = Ranked().Take(count).Select((u, i) => new { UserID = int.Parse(u.No), index = u.Index, Gold = u.Gold, Rank = i + 1, Level = u.Level, nickname = u.Name }) };
            }

            case "reward/list":
            {
                User u = Player(At(p, 2), At(p, 3));
                if (u == null) return new object[0];
                return u.Rewards.Select(r => new { getFlag = r.Got, rewardCode = r.Code, count = r.Count, index = r.Index });
            }

            case "reward/used":             // usedIndex: "[n]" or "[n,m]"
            {
                User u = Player(At(p, 2), At(p, 3));
                if (u == null) return Result(991);
                foreach (string s in Field(form, "usedIndex").Trim('[', ']').Split(','))
                {
                    Reward r = u.Rewards.FirstOrDefault(x => x.Index.ToString() == s.Trim());
                    if (r != null) r.Got = true;
                }
                return Result(0);
            }

            case "validation/aos":
            case "validation/onestore":
                return Result(CheckReceipt(Field(form, "RawReceipt"), Field(form, "pid")));

            case "v3/PurchaseVerification":     // msgcode 10000 accepted, 10001 not paid, 10002 used
                int check = CheckReceipt(Field(form, "json"), "");
                return new { Item = new[] { new { msgcode = (9990 + check).ToString() } } };

            case "gm/blacklist":            // gm/blacklist/add
                (Field(form, "inlineRadioOptions") == "uuid" ? blackUuids : blackIndexes).Add(Field(form, "inputWord"));
                return Result(0);

            case "log/add":
                logs.Add(At(p, 2) + "/" + At(p, 3) + ": " + Field(form, "err"));
                Console.WriteLine("GameServer log " + logs[logs.Count - 1]);
                return Result(0);

            case "sssdk/sssdk_index.php":
                return Numbered(data["promoIndex"]);

            case "sssdk/sssdk_campaign.php":
                return Numbered(data["promoCampaigns"]);

            case "monitor/return.php":
                return data["dust"].AsArray().Select(v => new { value = v });
        }
        if (p.Length == 2 && p[0] == "v2.7")   // the photo service: v2.7/{photo id}?fields=images
            return new { id = p[1], images = new[] { new { source = "http://photos.example/" + p[1] + ".png", width = 1, height = 1 } } };
        if (p.Length == 2 && p[0] == "rank")   // rank/{index}
        {
            int rank = Ranked().FindIndex(u => u.Index.ToString() == p[1]) + 1;
            return rank > 0 ? new { result = 0, rank = rank } : Result(991);
        }
        return null;
    }

    // 991 unknown device (the game adds it and asks for a shop name), 993 device without a shop
    // name yet, 0 known player, "asshole" blacklisted device or player.
    static object DeviceCheck(string uuid)
    {
        User u = users.FirstOrDefault(x => x.Uuid == uuid);
        if (blackUuids.Contains(uuid) || (u != null && blackIndexes.Contains(u.Index.ToString())))
            return new { result = "asshole" };
        if (u != null)
            return new { result = 0, nickname = u.Name, userNo = u.No, presenter = u.Presenter, index = u.Index, endorsementCount = u.Endorsements };
        return Result(devices.ContainsKey(uuid) ? 993 : 991);
    }

    // 902 when another player has the name; a device that has a player renames it.
    static object AddUser(string uuid, string name, string locale)
    {
        User u = users.FirstOrDefault(x => x.Uuid == uuid);
        if (users.Any(x => x.Name == name && x != u))
            return Result(902);
        if (u == null)
        {
            u = new User { Index = users.Count + 1, Uuid = uuid };
            u.No = (100000 + u.Index).ToString();
            users.Add(u);
            if (!devices.ContainsKey(uuid)) devices[uuid] = 0;
        }
        u.Name = name;
        u.Locale = locale;
        return Result(0);
    }

    // The code a player enters is another player's number: 921 already entered one, 922 own
    // number, 923 no such player, 991 unknown player. The code's owner gets presenterReward.
    static object SetPresenter(User u, string code)
    {
        if (u == null) return Result(991);
        if (!string.IsNullOrEmpty(u.Presenter)) return Result(921);
        if (code == u.No) return Result(922);
        User owner = users.FirstOrDefault(x => x.No == code);
        if (owner == null) return Result(923);
        u.Presenter = code;
        owner.Endorsements++;
        JsonNode reward = data["presenterReward"];
        owner.Rewards.Add(new Reward { Index = owner.Rewards.Count + 1, Code = (int)reward["rewardCode"], Count = (int)reward["count"] });
        return Result(0);
    }

    // 921 unknown code, 922 this player used it, 923 past its "until", 924 its "uses" are taken,
    // 991 unknown player.
    static object UseCoupon(string code, User u)
    {
        JsonNode c = data["coupons"].AsArray().FirstOrDefault(x => (string)x["code"] == code);
        if (c == null) return Result(921);
        if (u == null) return Result(991);
        if (couponsUsed.Contains(code + "/" + u.Index)) return Result(922);
        if (c["until"] != null && DateTime.UtcNow.Date > DateTime.Parse((string)c["until"], System.Globalization.CultureInfo.InvariantCulture)) return Result(923);
        int used;
        couponUses.TryGetValue(code, out used);
        if (c["uses"] != null && used >= (int)c["uses"]) return Result(924);
        couponUses[code] = used + 1;
        couponsUsed.Add(code + "/" + u.Index);
        return new { result = 0, rewardCode = (int)c["rewardCode"], count = (int)c["count"] };
    }

    // The paid-receipt rule: the receipt text is (or holds, in a string field that is itself JSON
    // text, such as Unity's "Payload" or Google's "json", at any depth) a JSON object with
    // "Paid": true and a non-empty "TransactionID". 10 accepted (each TransactionID once),
    // 11 not a paid receipt, 12 TransactionID already accepted.
    static int CheckReceipt(string receipt, string pid)
    {
        string id = PaidTransaction(receipt);
        if (id == null) return 11;
        if (receipts.ContainsKey(id)) return 12;
        receipts[id] = pid;
        return 10;
    }

    static string PaidTransaction(string text)
    {
        try
        {
            return PaidTransaction(JsonNode.Parse(text));
        }
        catch (Exception)
        {
            return null;
        }
    }

    static string PaidTransaction(JsonNode node)
    {
        if (node is JsonValue v && v.TryGetValue(out string s))
            return s.TrimStart().StartsWith("{") ? PaidTransaction(s) : null;
        if (!(node is JsonObject o))
            return null;
        if (o["Paid"] is JsonValue paid && paid.TryGetValue(out bool b) && b && o["TransactionID"] is JsonValue t && t.TryGetValue(out string id) && id.Length > 0)
            return id;
        return o.Select(kv => PaidTransaction(kv.Value)).FirstOrDefault(x => x != null);
    }

    static List<User> Ranked()
    {
        return users.OrderByDescending(u => u.Gold).ThenBy(u => u.Index).ToList();
    }

    static IEnumerable<JsonNode> Numbered(JsonNode list)
    {
        return list.AsArray().Select((x, i) =>
        {
            JsonNode copy = x.DeepClone();
            copy["no"] = i + 1;
            return copy;
        });
    }
}
