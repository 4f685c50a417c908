// Stand-in for the game's server at Define.BASE_URL: accounts kept in memory, each reply computed
// from the request. Presents for a new account, the powerball products and the review-mode flag
// come from ServerData.json.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

public class StubServer
{
	public class Account
	{
		public int userId;
		public string loginHash;
		public JsonArray presents;
		public bool analyzed, serial;
		public int sex, age;
		public DateTime loginBonusDay;
		public int bonusType, bonusId;
		public List<string> purchases = new List<string>();
	}

	public readonly Dictionary<int, Account> accounts = new Dictionary<int, Account>();
	readonly JsonObject data;
	readonly HttpListener listener = new HttpListener();

	public StubServer(int port)
	{
		data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerData.json"))).AsObject();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch { return; }
				Answer(ctx);
			}
		});
	}

	public void Stop() { listener.Close(); }

	void Answer(HttpListenerContext ctx)
	{
		string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
		Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
			.Select(p => p.Split('=', 2)).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : ""));
		JsonObject reply;
		lock (accounts) reply = Handle(ctx.Request.Url.AbsolutePath.Split('/').Last(), form);
		Console.WriteLine(ctx.Request.Url.AbsolutePath + " -> " + reply.ToJsonString());
		byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
		ctx.Response.ContentType = "application/json";
		ctx.Response.OutputStream.Write(bytes);
		ctx.Response.Close();
	}

	JsonObject Handle(string api, Dictionary<string, string> form)
	{
		if (api == "create_account")
		{
			Account a = new Account { userId = accounts.Count + 1, loginHash = Guid.NewGuid().ToString("N"), presents = (JsonArray)data["presents"].DeepClone() };
			accounts[a.userId] = a;
			return new JsonObject { ["status"] = "OK", ["user_id"] = a.userId, ["login_hash"] = a.loginHash, ["pb"] = data["products"].DeepClone() };
		}
		Account user = accounts.TryGetValue(int.TryParse(form.GetValueOrDefault("user_id"), out int id) ? id : 0, out Account found)
			&& found.loginHash == form.GetValueOrDefault("login_hash") ? found : null;
		if (user == null) return NG();
		switch (api)
		{
			case "get_user_init_info":
				JsonArray pre = user.presents;
				user.presents = new JsonArray();
				return new JsonObject
				{
					["status"] = "OK", ["pre"] = pre, ["pb"] = data["products"].DeepClone(), ["analyze"] = user.analyzed,
					["serial"] = user.serial, ["login"] = user.loginBonusDay == DateTime.Today, ["ap"] = (bool)data["review"]
				};
			case "set_analyze":
				user.analyzed = true;
				user.sex = int.Parse(form["sex"]);
				user.age = int.Parse(form["age"]);
				return OK();
			case "set_prereg":
				user.serial = true;
				return OK();
			case "set_login_bonus":
				user.loginBonusDay = DateTime.Today;
				user.bonusType = int.Parse(form["type"]);
				user.bonusId = int.Parse(form["id"]);
				return OK();
			case "set_purchase_android":
			case "set_purchase_ios":
				JsonNode product = data["products"].AsArray().FirstOrDefault(p => (string)p["product_id"] == form.GetValueOrDefault("product_id"));
				if (product == null) return NG();
				user.purchases.Add((string)product["product_id"]);
				JsonObject ok = OK();
				ok["powerball"] = (int)product["powerball"];
				return ok;
		}
		return NG();
	}

	static JsonObject OK() { return new JsonObject { ["status"] = "OK" }; }
	static JsonObject NG() { return new JsonObject { ["status"] = "NG" }; }
}
