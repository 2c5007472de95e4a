// Stand-in for the game's server (not rebuilt), answering on 127.0.0.1.
// The game API (/api/...), the master data (/master/...) and the connect calls (/fwskyseanetwork-connect/...).
// A request is a JSON object with "sessionId" and the parameters LorvariaWebManager names; an answer uses the field
// names of the client's elrinex.response / elrinex.entity classes. Each user id gets one player, made from
// data/seed.json at its first game request and kept in memory; its lists hold JSON objects shaped like the entities.
//
// Error answers are {"error":{"code":N,"message":"..."}} with:
//   1001 invalid session (HTTP 401)
//   1002 invalid request (HTTP 400): a bad or missing parameter, or a step the player's state does not allow
//   1003 not enough currency or items (HTTP 400)
//   1004 not found (HTTP 400 for an unknown id; 404 for an unknown master file or path)
//   1005 maintenance (HTTP 503, with the maintenance text in "message"): every game path but the maintenance message while Maintenance is set
// Reward types (seed presents, shops, works): 1 money, 2 free diamond, 3 item, 4 god, 5 orb, 6 gift.
// Pay types (gacha buy, seed shops): 0 free, 1 diamond (free diamonds first), 2 money, 3 help point, 4 item.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace StubServer
{
	public sealed partial class StandInServer
	{
		private const int ErrSession = 1001, ErrRequest = 1002, ErrShort = 1003, ErrNotFound = 1004, ErrMaintenance = 1005;

		/// <summary>One player's game state.</summary>
		internal sealed class Player
		{
			public JsonObject Data, Option;	// PlayerData, OptionData
			public string Birthday, Message = "", MultiMessage = "";
			public long HelpPoint, TitleId, NextId;	// NextId: next unique id for gods, orbs and presents
			public JsonArray Gods, Students, Items, Orbs, Gifts, Decks, Presents, Received, Works;
			public readonly List<long> Titles = new List<long>();
			public readonly Dictionary<long, long> ShopBought = new Dictionary<long, long>();
			public readonly Dictionary<long, long> GachaDrawn = new Dictionary<long, long>();
			public long MonthlyCharge;	// what this month's store purchases cost
		}

		/// <summary>A refused request; the route wrapper turns it into the error answer.</summary>
		private sealed class GameError : Exception
		{
			public readonly int Status, Code;

			public GameError(int status, int code, string message) : base(message) { Status = status; Code = code; }
		}

		private readonly string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
		private readonly Dictionary<string, JsonArray> master = new Dictionary<string, JsonArray>();
		private readonly Dictionary<ulong, Player> players = new Dictionary<ulong, Player>();
		private readonly Random rng = new Random();
		private readonly HashSet<string> storeTransactions = new HashSet<string>();
		private JsonObject seed;
		private long nextPlayId = 1, nextRoomId = 1;

		/// <summary>
		/// While set, the game server is in maintenance: every game path (/api, /master and the connect
		/// calls) answers 503 with this text, but the maintenance message answers it; the auth server's
		/// paths stay open. Null when it is not.
		/// </summary>
		public string Maintenance { get; set; }

		/// <summary>The maintenance answer for a game path, or null when the server is not in maintenance.</summary>
		private Reply MaintenanceReply(string path)
		{
			if (Maintenance == null || path == "/fwskyseanetwork-connect/maintenance_message" || !(path.StartsWith("/api/", StringComparison.Ordinal) || path.StartsWith("/master/", StringComparison.Ordinal)
				|| path.StartsWith("/fwskyseanetwork-connect/", StringComparison.Ordinal)))
				return null;
			JsonObject body = new JsonObject { ["error"] = new JsonObject { ["code"] = ErrMaintenance, ["message"] = "maintenance" }, ["message"] = Maintenance };
			return new Reply(503, body.ToJsonString());
		}

		private void AddGameRoutes()
		{
			LoadData();
			Fallback = GameFallback;

			// Auth group and the top background: no session needed.
			Open("/api/auth/login", b => AuthAnswer(Field(b, "sessionId"), null));
			Open("/api/auth/logout", b => AuthAnswer(Field(b, "sessionId"), null));
			Open("/api/auth/signup", b => AuthAnswer(Field(b, "sessionId"), NewPassword()));
			Open("/api/auth/new_session", NewGameSession);
			Open("/api/auth/sns_register", b => AuthAnswer(Field(b, "sessionId"), null));
			Open("/api/auth/check_version", b => AuthAnswer(Field(b, "sessionId"), null));
			Open("/api/bg/get", b => Answer());

			// Connect calls.
			Open("/fwskyseanetwork-connect/maintenance_end", b => AuthAnswer(Field(b, "sessionId"), null));
			Open("/fwskyseanetwork-connect/maintenance_message", b => Answer(("message", Maintenance ?? "No maintenance is scheduled.")));
			Open("/fwskyseanetwork-connect/url", b => Answer(("url", Url)));

			// Player.
			Api("/player/info", (p, b) => PlayerAnswer(p));
			Api("/stamina/detail", (p, b) => PlayerAnswer(p));
			Api("/player/set_progress", (p, b) => PlayerAnswer(p));
			Api("/player/set_info", SetPlayerInfo);
			Api("/player/set_message", (p, b) => { p.Message = Field(b, "message") ?? ""; return PlayerAnswer(p); });
			Api("/player/set_multi_message", (p, b) => { p.MultiMessage = Field(b, "message") ?? ""; return PlayerAnswer(p); });

			// Gods and orbs.
			Api("/god/my_god", (p, b) => GodAnswer(p));
			Api("/god_compose/get_top_info", (p, b) => GodAnswer(p));
			Api("/orb/get", (p, b) => GodAnswer(p));
			Api("/god_compose/strengthen", Strengthen);
			Api("/god_compose/over", Over);
			Api("/god_compose/evolve", Evolve);
			Api("/god_compose/ability", Ability);
			Api("/god_compose/virtue", Virtue);
			Api("/orb/set", SetOrb);
			Api("/orb/sell", SellOrb);
			Api("/god/favorite", (p, b) => { UserGod(p, b)["favoriteFlag"] = Flag(b, "favorite"); return GodAnswer(p); });

			// Students, costumes and gifts.
			Api("/student/student_list", (p, b) => StudentAnswer(p, p.Students));
			Api("/gift/get_info", (p, b) => StudentAnswer(p, p.Students));
			Api("/student/student_profile", (p, b) => StudentAnswer(p, new JsonArray(Copy(UserStudent(p, b)))));
			Api("/student/set_favorite", (p, b) => { UserStudent(p, b)["favoriteFlag"] = Flag(b, "favorite"); return StudentAnswer(p, p.Students); });
			Api("/student/set_reaction", (p, b) => StudentAnswer(p, p.Students));
			Api("/student/costume_list", (p, b) => Answer());
			Api("/student/costume_set", SetCostume);
			Api("/gift/send_present", SendGift);

			// Decks.
			Api("/deck/get", (p, b) => DeckAnswer(p));
			Api("/deck/set_deck", SetDeck);
			Api("/deck/set_name", (p, b) => { Deck(p, b)["name"] = Field(b, "name") ?? ""; return DeckAnswer(p); });
			Api("/deck/set_main", SetMainDeck);

			// Enemies, friends, events, home, titles, scenarios: answers that carry no state.
			Api("/enemy/get", (p, b) => Answer());
			foreach (string path in new[] { "friend_list", "offer_list", "offer", "accept", "delete", "search", "favorite" })
				Api("/friend/" + path, (p, b) => Answer(("friendData", new JsonArray())));
			foreach (string path in new[] { "/event/get_info", "/event/get_detail", "/event/reward_info" })
				Api(path, (p, b) => Answer());
			foreach (string path in new[] { "/player/main_info", "/banner/get", "/telop/get", "/bg_secure/get" })
				Api(path, (p, b) => Answer());
			Api("/scenario/get_info", (p, b) => ScenarioAnswer());
			Api("/scenario/send_read_info", (p, b) => ScenarioAnswer());
			Api("/title/title_list", (p, b) => Answer());
			Api("/title/set_title", SetTitle);

			// Areas (battlefields).
			Api("/ikesu/get_info", (p, b) => AreaAnswer(p, false, false, true, 0));
			Api("/ikesu/get_help_player", (p, b) => AreaAnswer(p, false, false, true, 0));
			foreach (string path in new[] { "/ikesu/set_gate_info", "/ikesu_mh/set_gate_info", "/ikesu_mg/set_gate_info", "/ikesu/restart", "/ikesu_m/restart" })
				Api(path, (p, b) => AreaAnswer(p, false, false, false, nextPlayId++));
			foreach (string path in new[] { "/ikesu/set_result", "/ikesu_mh/set_result", "/ikesu_mg/set_result" })
				Api(path, (p, b) => AreaAnswer(p, false, false, false, Num(b["result"], "userPlayId")));
			Api("/ikesu/continue", (p, b) => AreaAnswer(p, false, false, false, Num(b, "userPlayId")));
			Api("/ikesu_m/continue", (p, b) => AreaAnswer(p, false, false, false, Num(b, "userPlayId")));
			Api("/banner/ikesu_get", (p, b) => AreaAnswer(p, false, true, false, 0));
			Api("/ikesu_top/get", (p, b) => AreaAnswer(p, true, true, false, 0));
			Api("/ikesu_schedule/get", (p, b) => AreaAnswer(p, false, false, false, 0));
			Api("/ikesu/set_checked_id", (p, b) => AreaAnswer(p, false, false, false, 0));

			// Items and presents.
			Api("/item/get_item_info", ItemList);
			Api("/item/get_item_size", (p, b) => ItemAnswer(new JsonArray(Copy(Find(p.Items, "itemId", Num(b, "itemId")) ?? new JsonObject { ["itemId"] = Num(b, "itemId"), ["quantity"] = 0 }))));
			Api("/item/use_item", UseItem);
			Api("/present/list", PresentAnswer);
			Api("/present/receive", ReceivePresents);

			// Shop, gacha, rooms, options, works, purchases.
			Api("/shop/list", (p, b) => ShopAnswer(p));
			Api("/banner/shop_get", (p, b) => ShopAnswer(p));
			Api("/shop/buy", BuyShop);
			Api("/gacha/gacha_list", (p, b) => GachaAnswer(new JsonArray(), new JsonArray()));
			Api("/gacha/gacha_detail", GachaDetail);
			Api("/gacha/purchase_gacha", BuyGacha);
			Api("/gacha/reset_gacha", (p, b) => { GachaSeed(Num(b, "gachaId")); p.GachaDrawn.Remove(Num(b, "gachaId")); return GachaAnswer(new JsonArray(), new JsonArray()); });
			Api("/room/create", (p, b) => Answer(("roomData", new JsonObject { ["id"] = nextRoomId++ })));
			foreach (string path in new[] { "/room/leave", "/room/change_state", "/room/join", "/room/get_deck" })
				Api(path, (p, b) => Answer(("roomData", new JsonObject { ["id"] = Num(b, "roomId") })));
			Api("/option/get", (p, b) => Answer(("optionData", Copy(p.Option))));
			Api("/option/set", SetOption);
			Api("/work/get", (p, b) => WorkAnswer(p, Num(b, "workType")));
			Api("/work/start", StartWork);
			Api("/work/receive", ReceiveWorks);
			foreach (string path in new[] { "/purchase/list", "/purchase/history" })
				Api(path, (p, b) => PurchaseAnswer(p));
			foreach (string path in new[] { "/purchase/android", "/purchase/ios", "/purchase/shopandroid", "/purchase/shopios" })
				Api(path, Purchase);

			// Debug grants.
			Api("/debug/add_yen", DebugAddYen);
			Api("/debug/add_item", (p, b) => { Need(Row("item", Num(b, "itemId")), "item"); AddItem(p, Num(b, "itemId"), Num(b, "count")); return Answer(); });
			Api("/debug/add_title", (p, b) => { Check(Num(b, "titleId") > 0, ErrRequest, "titleId must be positive"); if (!p.Titles.Contains(Num(b, "titleId"))) p.Titles.Add(Num(b, "titleId")); return Answer(); });
			Api("/debug/add_god", DebugAddGod);
		}

		// ---- Routing, sessions and data ----

		private void Open(string path, Func<JsonObject, JsonObject> handler) => Routes[path] = b => Run(() => handler(b));
		private void Api(string path, Func<Player, JsonObject, JsonObject> handler) => Routes["/api" + path] = b => Run(() => handler(SessionPlayer(b), b));

		private static Reply Run(Func<JsonObject> handler)
		{
			try { return Reply.Ok(handler()); }
			catch (GameError e) { return Fail(e.Status, e.Code, e.Message); }
		}

		private static Reply Fail(int status, int code, string message)
			=> new Reply(status, new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } }.ToJsonString());

		private static void Check(bool ok, int code, string message)
		{
			if (!ok)
				throw new GameError(code == ErrSession ? 401 : 400, code, message);
		}

		private static JsonObject Need(JsonObject found, string what)
		{
			Check(found != null, ErrNotFound, what + " not found");
			return found;
		}

		/// <summary>Master files (/master/&lt;file&gt;, GET or POST) and the game's 404 for unknown game paths.</summary>
		private Reply GameFallback(string path, JsonObject body)
		{
			if (path.StartsWith("/master/", StringComparison.Ordinal))
			{
				string name = path.Substring("/master/".Length);
				bool plain = name.EndsWith(".json", StringComparison.Ordinal) && !name.StartsWith(".", StringComparison.Ordinal)
					&& name.All(c => char.IsAsciiLetterOrDigit(c) || c == '_' || c == '-' || c == '.');
				string file = Path.Combine(dataDir, name);
				if (plain && name != "seed.json" && File.Exists(file))
					return new Reply(200, File.ReadAllText(file));
				return Fail(404, ErrNotFound, "master file " + name + " not found");
			}
			if (path.StartsWith("/api/", StringComparison.Ordinal) || path.StartsWith("/fwskyseanetwork-connect/", StringComparison.Ordinal))
				return Fail(404, ErrNotFound, "path " + path + " not found");
			return null;
		}

		/// <summary>Reads the master tables named in data/index.json and the seed.</summary>
		private void LoadData()
		{
			JsonObject index = ReadData("index.json");
			foreach (JsonObject entry in ((JsonArray)index["masterData"]).OfType<JsonObject>())
				foreach (KeyValuePair<string, JsonNode> pair in ReadData(Field(entry, "path")).Where(pair => pair.Key != "masterData"))
					master[Field(entry, "name")] = (JsonArray)pair.Value;
			seed = ReadData("seed.json");
		}

		private JsonObject ReadData(string file) => (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, file)));

		/// <summary>True with the user id when the session id is live (session → uuid → user).</summary>
		private bool LiveSession(string sessionId, out ulong userId)
		{
			userId = 0;
			string uuid;
			return !string.IsNullOrEmpty(sessionId) && Sessions.TryGetValue(sessionId, out uuid) && UuidToUser.TryGetValue(uuid, out userId);
		}

		/// <summary>The player of the request's session, made from the seed at its first request; 401 if the session is not live.</summary>
		private Player SessionPlayer(JsonObject body)
		{
			ulong userId;
			Check(LiveSession(Field(body, "sessionId"), out userId), ErrSession, "invalid session");
			Player p;
			if (!players.TryGetValue(userId, out p))
				players[userId] = p = NewPlayer(userId);
			return p;
		}

		private Player NewPlayer(ulong userId)
		{
			Player p = new Player
			{
				Data = (JsonObject)Copy(seed["playerData"]), Option = (JsonObject)Copy(seed["option"]),
				Birthday = Field(seed, "birthday"), HelpPoint = Num(seed, "helpPoint"),
				Gods = Seed("gods"), Students = Seed("students"), Items = Seed("items"), Orbs = Seed("orbs"), Gifts = Seed("gifts"),
				Presents = Seed("presents"), Received = new JsonArray(), Decks = new JsonArray(), Works = new JsonArray(),
			};
			p.Data["userId"] = (long)userId;
			p.Titles.AddRange(Nums(seed, "titles"));
			p.NextId = 1 + new[] { p.Gods, p.Orbs, p.Presents }.SelectMany(list => list).Select(o => Num(o, "id")).DefaultIfEmpty(0).Max();
			for (int i = 0; i < 10; i++)
				p.Decks.Add(new JsonObject
				{
					["deckNo"] = i, ["name"] = "Deck " + (i + 1), ["mainFlag"] = i == 0,
					["userGodIds"] = Ids3(i == 0 ? p.Gods.Select(g => Num(g, "id")) : null),
					["userStudentIds"] = Ids3(i == 0 ? p.Students.Select(st => Num(st, "id")) : null),
				});
			foreach (JsonObject work in master["work"].OfType<JsonObject>())
				p.Works.Add(new JsonObject { ["workId"] = Num(work, "id"), ["workState"] = Num(Find((JsonArray)seed["works"], "workId", Num(work, "id")), "workState"), ["achievementLevel"] = 0 });
			return p;
		}

		/// <summary>The first three ids, padded with 0.</summary>
		private static JsonArray Ids3(IEnumerable<long> ids) => Longs((ids ?? new long[0]).Concat(new long[3]).Take(3));
		private JsonArray Seed(string name) => (JsonArray)Copy(seed[name]);
		private JsonObject Row(string table, long id) => Find(master[table], "id", id);

		// ---- JSON helpers ----

		private static JsonNode Copy(JsonNode node) => node?.DeepClone();

		/// <summary>A success answer: error code 0 and the given fields.</summary>
		private static JsonObject Answer(params (string Name, JsonNode Value)[] fields)
		{
			JsonObject body = new JsonObject { ["error"] = new JsonObject { ["code"] = 0, ["message"] = "" } };
			foreach ((string name, JsonNode value) in fields)
				body[name] = value;
			return body;
		}

		/// <summary>A field as a whole number (JSON number or numeric string); 0 if missing.</summary>
		private static long Num(JsonNode obj, string name) => obj is JsonObject o ? Val(o[name]) : 0;

		/// <summary>A value as a whole number; 0 if it is not one.</summary>
		private static long Val(JsonNode node)
		{
			if (!(node is JsonValue value))
				return 0;
			string text = value.TryGetValue(out string str) ? str : value.ToJsonString();
			if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole))
				return whole;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double real) ? (long)real : 0;
		}

		private static bool Flag(JsonNode obj, string name)
			=> obj is JsonObject o && o[name] is JsonValue value && (value.ToJsonString() == "true" || value.ToJsonString() == "\"true\"");

		/// <summary>An array field as whole numbers; empty if missing or null.</summary>
		private static List<long> Nums(JsonNode obj, string name)
			=> obj is JsonObject o && o[name] is JsonArray array ? array.Select(Val).ToList() : new List<long>();
		private static JsonArray Longs(IEnumerable<long> values) => new JsonArray(values.Select(v => (JsonNode)v).ToArray());
		private static JsonObject Find(JsonArray list, string key, long id) => list.OfType<JsonObject>().FirstOrDefault(o => Num(o, key) == id);
		private static void Add(JsonObject obj, string name, long amount) => obj[name] = Num(obj, name) + amount;

		// ---- Answers ----

		private static JsonObject PlayerAnswer(Player p) => Answer(("playerData", WithRecovery(p.Data)), ("birthday", p.Birthday));

		/// <summary>The player data with its stamina recovery times: one point every ApRecoverSec.</summary>
		private static JsonNode WithRecovery(JsonObject data)
		{
			JsonObject copy = (JsonObject)Copy(data);
			long missing = Math.Max(0, Num(data, "staminaMax") - Num(data, "stamina"));
			copy["nextRecoverApSec"] = missing > 0 ? ApRecoverSec : 0;
			copy["allRecoverApSec"] = missing * ApRecoverSec;
			return copy;
		}

		private const int ApRecoverSec = 300;
		private static JsonObject GodAnswer(Player p) => Answer(("godData", Copy(p.Gods)), ("orbData", Copy(p.Orbs)));
		private static JsonObject StudentAnswer(Player p, JsonArray students) => Answer(("studentData", Copy(students)), ("giftData", Copy(p.Gifts)));
		private static JsonObject DeckAnswer(Player p) => Answer(("deckData", Copy(p.Decks)));
		private static JsonObject ItemAnswer(JsonArray items) => Answer(("itemData", Copy(items)));

		/// <summary>One made-up scenario with one playable chapter.</summary>
		private static JsonObject ScenarioAnswer()
			=> Answer(("data", new JsonArray(new JsonObject { ["detailData"] = new JsonArray(new JsonObject { ["playPossibleFlag"] = true }) })));

		/// <summary>AreaResponse: the master area tops and banners and the player's decks (as user deck id deckNo + 1) when asked for.</summary>
		private JsonObject AreaAnswer(Player p, bool tops, bool banners, bool decks, long playId)
			=> Answer(
				("areaTopData", IdRows(tops ? master["areaTop"] : null, "id", "areaTopId", 0)),
				("areaBannerData", IdRows(banners ? master["areaBanner"] : null, "id", "areaBannerId", 0)),
				("userDeckData", IdRows(decks ? p.Decks : null, "deckNo", "id", 1)),
				("userPlayId", playId));

		/// <summary>One {field: id + offset} object per row of a list (none for null).</summary>
		private static JsonArray IdRows(JsonArray rows, string key, string field, long offset)
			=> new JsonArray((rows ?? new JsonArray()).Select(r => (JsonNode)new JsonObject { [field] = Num(r, key) + offset }).ToArray());

		private JsonObject ShopAnswer(Player p)
		{
			JsonArray rows = new JsonArray();
			foreach (JsonObject row in master["shop"].OfType<JsonObject>())
			{
				long id = Num(row, "id"), times = Num(row, "times"), bought = p.ShopBought.GetValueOrDefault(id);
				rows.Add(new JsonObject { ["shopId"] = id, ["count"] = bought, ["buyState"] = times > 0 && bought >= times ? 1 : 0 });
			}
			return Answer(("playerData", WithRecovery(p.Data)), ("shopData", rows));
		}

		/// <summary>GachaResponse: every master gacha as GachaRecieveData, plus a line-up and draws when given.</summary>
		private JsonObject GachaAnswer(JsonArray appear, JsonArray detail)
		{
			JsonNode[] list = master["gacha"].OrderBy(r => Num(r, "orderNo")).Select(r => (JsonNode)new JsonObject { ["gachaMasterData"] = Copy(r) }).ToArray();
			return Answer(("data", new JsonArray(list)), ("detailData", detail), ("gachaAppearData", appear));
		}

		/// <summary>The player's works of one screen, as the seed's works name it (1 side jobs, 2 trainings; 0: all).</summary>
		private JsonObject WorkAnswer(Player p, long workType)
			=> Answer(("workData", new JsonArray(p.Works.Where(w => workType == 0 || WorkType(Num(w, "workId")) == workType).Select(Copy).ToArray())));

		private long WorkType(long workId) => Num(Find((JsonArray)seed["works"], "workId", workId), "workType");

		private JsonObject AuthAnswer(string sessionId, string password)
		{
			ulong userId;
			bool live = LiveSession(sessionId, out userId);
			return Answer(("statusCode", "0"), ("sessionId", live ? sessionId : ""), ("publicUserId", live ? Accounts[userId].PublicUserId : ""), ("userId", (long)userId),
				("expireDatetime", live ? DateTime.UtcNow.AddDays(1).ToString("s", CultureInfo.InvariantCulture) + "Z" : ""), ("password", password ?? ""));
		}

		// ---- Auth and player ----

		private JsonObject NewGameSession(JsonObject b)
		{
			string uuid = Field(b, "uuid");
			Check(!string.IsNullOrEmpty(uuid) && UuidToUser.ContainsKey(uuid), ErrNotFound, "uuid not found");
			return AuthAnswer(NewSession(uuid), null);
		}

		/// <summary>A made-up device-change password for signup.</summary>
		private static string NewPassword() => new string(Enumerable.Range(0, 8).Select(i => Alphabet[Random.Shared.Next(Alphabet.Length)]).ToArray());

		private static JsonObject SetPlayerInfo(Player p, JsonObject b)
		{
			string name = Field(b, "name"), birthday = Field(b, "birthday");
			DateTime parsed;
			Check(!string.IsNullOrEmpty(name), ErrRequest, "name is empty");
			Check(string.IsNullOrEmpty(birthday) || DateTime.TryParse(birthday, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed), ErrRequest, "birthday is not a date");
			p.Data["name"] = name;
			if (!string.IsNullOrEmpty(birthday))
				p.Birthday = birthday;
			return PlayerAnswer(p);
		}

		private static JsonObject SetTitle(Player p, JsonObject b)
		{
			Check(p.Titles.Contains(Num(b, "titleId")), ErrNotFound, "title not found");
			p.TitleId = Num(b, "titleId");
			return Answer();
		}

		/// <summary>Stores each OptionData field (the seed option's keys) that the request carries, as a bool or an int array.</summary>
		private static JsonObject SetOption(Player p, JsonObject b)
		{
			foreach (string name in p.Option.Select(pair => pair.Key).Where(b.ContainsKey).ToList())
				p.Option[name] = p.Option[name] is JsonArray ? Longs(Nums(b, name)) : Flag(b, name);
			return Answer(("optionData", Copy(p.Option)));
		}

		// ---- Currency, items and rewards ----

		/// <summary>Spends an amount by pay type (0 free, 1 diamond: free ones first, 2 money, 3 help point, 4 the item itemId).</summary>
		private static void Pay(Player p, long payType, long amount, long itemId)
		{
			if (payType == 4)
			{
				TakeItems(p, new[] { itemId }, new[] { amount });
				return;
			}
			long free = Num(p.Data, "freeDiamond"), paid = Num(p.Data, "diamond"), money = Num(p.Data, "money");
			Check(payType >= 0 && payType <= 3, ErrRequest, "unknown pay type " + payType);
			Check(payType != 1 || free + paid >= amount, ErrShort, "not enough diamonds");
			Check(payType != 2 || money >= amount, ErrShort, "not enough money");
			Check(payType != 3 || p.HelpPoint >= amount, ErrShort, "not enough help points");
			if (payType == 1)
			{
				p.Data["freeDiamond"] = free - Math.Min(free, amount);
				p.Data["diamond"] = paid - (amount - Math.Min(free, amount));
			}
			if (payType == 2)
				p.Data["money"] = money - amount;
			if (payType == 3)
				p.HelpPoint -= amount;
		}

		/// <summary>Takes items (ids and counts side by side); checks all of them before taking any.</summary>
		private static void TakeItems(Player p, IList<long> ids, IList<long> counts)
		{
			Check(ids.Count == counts.Count && counts.All(c => c >= 0), ErrRequest, "item ids and counts do not match");
			Dictionary<long, long> need = new Dictionary<long, long>();
			for (int i = 0; i < ids.Count; i++)
				need[ids[i]] = need.GetValueOrDefault(ids[i]) + counts[i];
			foreach (KeyValuePair<long, long> n in need)
				Check(Num(Find(p.Items, "itemId", n.Key), "quantity") >= n.Value, ErrShort, "not enough of item " + n.Key);
			foreach (KeyValuePair<long, long> n in need)
				AddItem(p, n.Key, -n.Value);
		}

		/// <summary>Adds (or with a negative count takes) items; a row that reaches 0 goes.</summary>
		private static void AddItem(Player p, long itemId, long count)
		{
			JsonObject row = Find(p.Items, "itemId", itemId);
			if (row == null)
				p.Items.Add(row = new JsonObject { ["itemId"] = itemId, ["quantity"] = 0 });
			long quantity = Num(row, "quantity") + count;
			if (quantity <= 0)
				p.Items.Remove(row);
			else
				row["quantity"] = quantity;
		}

		private static long NewGod(Player p, long godId, long level, long getOver, IList<bool> abilityFlags)
		{
			List<bool> flags = (abilityFlags ?? new bool[0]).Take(3).ToList();
			while (flags.Count < 3)
				flags.Add(false);
			long id = p.NextId++;
			p.Gods.Add(new JsonObject
			{
				["id"] = id, ["godId"] = godId, ["level"] = Math.Max(1, level), ["exp"] = (Math.Max(1, level) - 1) * 100,
				["getOver"] = Math.Max(0, getOver), ["virtue"] = 0, ["favoriteFlag"] = false,
				["orbId"] = Longs(new long[3]), ["abilityFlag"] = new JsonArray(flags.Select(f => (JsonNode)f).ToArray()),
			});
			return id;
		}

		/// <summary>Gives one reward (see the reward types at the top).</summary>
		private static void Give(Player p, long rewardType, long rewardId, long quantity)
		{
			Check(rewardType >= 1 && rewardType <= 6, ErrRequest, "unknown reward type " + rewardType);
			if (rewardType == 1 || rewardType == 2)
				Add(p.Data, rewardType == 1 ? "money" : "freeDiamond", quantity);
			else if (rewardType == 3)
				AddItem(p, rewardId, quantity);
			else if (rewardType == 4)
			{
				for (long i = 0; i < quantity; i++)
					NewGod(p, rewardId, 1, 0, null);
			}
			else if (rewardType == 5)
				p.Orbs.Add(new JsonObject { ["id"] = p.NextId++, ["orbId"] = rewardId, ["quantity"] = quantity });
			else if (Find(p.Gifts, "giftId", rewardId) is JsonObject gift)
				Add(gift, "quantity", quantity);
			else
				p.Gifts.Add(new JsonObject { ["giftId"] = rewardId, ["quantity"] = quantity });
		}

		/// <summary>The player's items; an itemType other than 0 keeps the items of that master category.</summary>
		private JsonObject ItemList(Player p, JsonObject b)
		{
			long type = Num(b, "itemType");
			return ItemAnswer(new JsonArray(p.Items.Where(i => type == 0 || Num(Row("item", Num(i, "itemId")), "category") == type).Select(Copy).ToArray()));
		}

		private JsonObject UseItem(Player p, JsonObject b)
		{
			long itemId = Num(b, "itemId"), count = Num(b, "count");
			JsonObject item = Need(Row("item", itemId), "item");
			Check(count >= 1, ErrRequest, "count must be 1 or more");
			Check(Flag(item, "allowUseFlag"), ErrRequest, "this item cannot be used");
			TakeItems(p, new[] { itemId }, new[] { count });
			if (Num(item, "category") == Num(seed, "staminaCategory"))
				p.Data["stamina"] = Math.Min(Num(p.Data, "staminaMax"), Num(p.Data, "stamina") + count * Num(seed, "staminaPerItem"));
			return ItemAnswer(p.Items);
		}

		private static JsonObject PresentAnswer(Player p, JsonObject b)
		{
			IEnumerable<JsonNode> rows = (Flag(b, "history") ? p.Received : p.Presents).Skip((int)Math.Max(0, Num(b, "offset")));
			if (Num(b, "limit") > 0)
				rows = rows.Take((int)Num(b, "limit"));
			return Answer(("presentData", new JsonArray(rows.Select(Copy).ToArray())));
		}

		private static JsonObject ReceivePresents(Player p, JsonObject b)
		{
			bool all = Flag(b, "all");
			List<JsonObject> chosen = all ? p.Presents.OfType<JsonObject>().ToList()
				: Nums(b, "presentIds").Distinct().Select(id => Need(Find(p.Presents, "id", id), "present " + id)).ToList();
			Check(all || chosen.Count > 0, ErrRequest, "no present chosen");
			foreach (JsonObject present in chosen)
			{
				Give(p, Num(present, "rewardType"), Num(present, "rewardId"), Num(present, "quantity"));
				p.Presents.Remove(present);
				p.Received.Add(present);
			}
			return PresentAnswer(p, b);
		}

		// ---- Gods and orbs ----

		private static JsonObject UserGod(Player p, JsonObject b) => Need(Find(p.Gods, "id", Num(b, "userGodId")), "god");
		private JsonObject Rarity(JsonObject god) => Need(Row("rarity", Num(Row("god", Num(god, "godId")), "rarityId")), "rarity");

		private JsonObject Strengthen(Player p, JsonObject b)
		{
			JsonObject god = UserGod(p, b);
			List<long> ids = Nums(b, "materialIds"), counts = Nums(b, "materialCounts");
			Check(ids.Count > 0 && counts.All(c => c > 0), ErrRequest, "no materials given");
			TakeItems(p, ids, counts);
			long exp = Num(god, "exp") + counts.Sum() * Num(seed, "expPerMaterial");
			List<long> caps = Nums(Rarity(god), "levelMax");
			long cap = caps.Count == 0 ? 99 : caps[(int)Math.Min(Num(god, "getOver"), caps.Count - 1)];
			god["exp"] = exp;
			god["level"] = Math.Min(cap, 1 + exp / 100);
			return GodAnswer(p);
		}

		private JsonObject Over(Player p, JsonObject b)
		{
			JsonObject god = UserGod(p, b), rarity = Rarity(god);
			long getOver = Num(god, "getOver"), elementNo = Num(b, "elementNo"), materialNo = Num(b, "materialNo");
			Check(getOver + 1 < Nums(rarity, "levelMax").Count, ErrRequest, "limit break is at its maximum");
			JsonObject recipe = Need(master["godOver"].OfType<JsonObject>()
				.FirstOrDefault(r => Num(r, "rarityId") == Num(rarity, "id") && Num(r, "elementNo") == elementNo), "limit break recipe");
			// One break, paid with the material set the player chose (1 or 2) and that break's cost.
			List<long> materials = Nums(recipe, "materialId" + materialNo), numbers = Nums(recipe, "materialNum" + materialNo);
			List<long> prices = Nums(rarity, "getOverYen");
			long yen = prices.Count == 0 ? 0 : prices[(int)Math.Min(getOver, prices.Count - 1)];
			Check(Num(p.Data, "money") >= yen, ErrShort, "not enough money");
			TakeItems(p, materials.Take(numbers.Count).ToList(), numbers.Take(materials.Count).ToList());
			Add(p.Data, "money", -yen);
			god["getOver"] = getOver + 1;
			return GodAnswer(p);
		}

		private JsonObject Evolve(Player p, JsonObject b)
		{
			JsonObject god = UserGod(p, b);
			Check(Num(god, "level") >= Num(Rarity(god), "evolPossibleLevel"), ErrRequest, "level is too low to evolve");
			JsonObject evolution = Need(Find((JsonArray)seed["evolutions"], "godId", Num(god, "godId")), "evolution");
			god["godId"] = Num(evolution, "toGodId");
			god["level"] = 1;
			god["exp"] = 0;
			return GodAnswer(p);
		}

		/// <summary>Unlocks the god's next locked ability slot; the ability must exist.</summary>
		private JsonObject Ability(Player p, JsonObject b)
		{
			JsonObject god = UserGod(p, b);
			Need(Row("ability", Num(b, "abilityId")), "ability");
			JsonArray flags = (JsonArray)god["abilityFlag"];
			int slot = flags.Select((f, i) => f.ToJsonString() == "true" ? -1 : i).Where(i => i >= 0).DefaultIfEmpty(-1).First();
			Check(slot >= 0, ErrRequest, "all abilities are unlocked");
			flags[slot] = true;
			return GodAnswer(p);
		}

		/// <summary>Raises virtue to virtueNo, one virtue material a step.</summary>
		private JsonObject Virtue(Player p, JsonObject b)
		{
			JsonObject god = UserGod(p, b);
			long virtue = Num(b, "virtueNo"), now = Num(god, "virtue");
			Check(virtue > now, ErrRequest, "virtueNo must be above the god's virtue");
			TakeItems(p, new[] { Num(seed, "virtueItemId") }, new[] { virtue - now });
			god["virtue"] = virtue;
			return GodAnswer(p);
		}

		/// <summary>Puts orbs (unique ids; 0 empties the slot) into the god's slots, paying the rarity's orbYen an orb.</summary>
		private JsonObject SetOrb(Player p, JsonObject b)
		{
			JsonObject god = UserGod(p, b);
			List<long> orbs = Nums(b, "orbIds"), slots = Nums(b, "slotNos");
			JsonArray held = (JsonArray)god["orbId"];
			Check(orbs.Count > 0 && orbs.Count == slots.Count, ErrRequest, "orbIds and slotNos do not match");
			Check(slots.All(s => s >= 0 && s < held.Count), ErrRequest, "slot out of range");
			foreach (long orb in orbs)
				Check(orb == 0 || Find(p.Orbs, "id", orb) != null, ErrNotFound, "orb " + orb + " not found");
			Pay(p, 2, Num(Rarity(god), "orbYen") * orbs.Count(o => o != 0), 0);
			for (int i = 0; i < orbs.Count; i++)
				held[(int)slots[i]] = orbs[i];
			return GodAnswer(p);
		}

		/// <summary>Sells one orb of each unique id for its master sellPrice; a row sold out goes, and off every god.</summary>
		private JsonObject SellOrb(Player p, JsonObject b)
		{
			List<long> ids = Nums(b, "orbIds").Distinct().ToList();
			Check(ids.Count > 0, ErrRequest, "no orb chosen");
			List<JsonObject> rows = ids.Select(id => Need(Find(p.Orbs, "id", id), "orb " + id)).ToList();
			foreach (JsonObject row in rows)
			{
				Add(p.Data, "money", Num(Row("orb", Num(row, "orbId")), "sellPrice"));
				Add(row, "quantity", -1);
				if (Num(row, "quantity") <= 0)
					p.Orbs.Remove(row);
			}
			foreach (JsonArray held in p.Gods.Select(g => (JsonArray)g["orbId"]))
				for (int i = 0; i < held.Count; i++)
					if (ids.Contains(Val(held[i])) && Find(p.Orbs, "id", Val(held[i])) == null)
						held[i] = 0;
			return GodAnswer(p);
		}

		private JsonObject DebugAddGod(Player p, JsonObject b)
		{
			Need(Row("god", Num(b, "godId")), "god");
			List<bool> flags = b["abilityFlags"] is JsonArray array ? array.Select(f => f?.ToJsonString() == "true").ToList() : null;
			NewGod(p, Num(b, "godId"), Num(b, "level"), Num(b, "overCount"), flags);
			return Answer();
		}

		private static JsonObject DebugAddYen(Player p, JsonObject b)
		{
			foreach (string name in new[] { "money", "diamond", "freeDiamond" })
				p.Data[name] = Math.Max(0, Num(p.Data, name) + Num(b, name));
			return Answer();
		}

		// ---- Students ----

		private static JsonObject UserStudent(Player p, JsonObject b) => Need(Find(p.Students, "id", Num(b, "userStudentId")), "student");

		/// <summary>Dresses a student in a costume of that student (0 takes it off).</summary>
		private JsonObject SetCostume(Player p, JsonObject b)
		{
			JsonObject student = UserStudent(p, b);
			long costumeId = Num(b, "costumeId");
			if (costumeId != 0)
				Check(Num(Need(Row("costume", costumeId), "costume"), "studentId") == Num(student, "studentId"), ErrRequest, "the costume is not this student's");
			student["costumeId"] = costumeId;
			return Answer();
		}

		/// <summary>Gives count of a gift to a student: the gift is used up, the student gains exp.</summary>
		private JsonObject SendGift(Player p, JsonObject b)
		{
			JsonObject student = UserStudent(p, b);
			long count = Num(b, "count");
			JsonObject gift = Need(Find(p.Gifts, "giftId", Num(b, "giftId")), "gift");
			Check(count >= 1, ErrRequest, "count must be 1 or more");
			Check(Num(gift, "quantity") >= count, ErrShort, "not enough gifts");
			Add(gift, "quantity", -count);
			if (Num(gift, "quantity") == 0)
				p.Gifts.Remove(gift);
			Add(student, "exp", count * Num(seed, "expPerGift"));
			return Answer();
		}

		// ---- Decks ----

		private static JsonObject Deck(Player p, JsonObject b) => Need(Find(p.Decks, "deckNo", Num(b, "deckNo")), "deck");

		private static JsonObject SetDeck(Player p, JsonObject b)
		{
			JsonObject deck = Deck(p, b);
			List<long> gods = Nums(b, "userGodIds"), students = Nums(b, "userStudentIds");
			Check(gods.Count <= 3 && students.Count <= 3, ErrRequest, "a deck holds three gods and three students");
			foreach (long id in gods)
				Check(id == 0 || Find(p.Gods, "id", id) != null, ErrNotFound, "god " + id + " not found");
			foreach (long id in students)
				Check(id == 0 || Find(p.Students, "id", id) != null, ErrNotFound, "student " + id + " not found");
			deck["userGodIds"] = Ids3(gods);
			deck["userStudentIds"] = Ids3(students);
			return DeckAnswer(p);
		}

		private static JsonObject SetMainDeck(Player p, JsonObject b)
		{
			JsonObject main = Deck(p, b);
			foreach (JsonObject deck in p.Decks.OfType<JsonObject>())
				deck["mainFlag"] = deck == main;
			return DeckAnswer(p);
		}

		// ---- Shop, gacha and works ----

		private JsonObject PurchaseAnswer(Player p) => Answer(("purchaseData", Copy(master["purchase"])), ("monthlyCharge", p.MonthlyCharge));

		/// <summary>
		/// Asks the store whether it delivered a transaction (id, product id), as a game server asks the store about a receipt.
		/// The host and the tests point it at the store stand-in; unset, every receipt is refused.
		/// </summary>
		public Func<string, string, bool> StoreDelivered { get; set; }

		/// <summary>
		/// A store purchase that the client confirms with its receipt: the pack's pieces become paid diamonds and its price
		/// counts towards the month's charge; with a shopId, that shop row counts as bought once. The stand-in cannot check a
		/// store's signature; it refuses an unknown pack, a Google receipt for another product, a transaction that the store
		/// did not deliver for this pack, and a transaction it has seen.
		/// </summary>
		private JsonObject Purchase(Player p, JsonObject b)
		{
			JsonObject pack = Need(Row("purchase", Num(b, "purchaseId")), "purchase row");
			string transaction = Field(b, "transactionId");
			if (b.ContainsKey("signature"))
			{
				JsonObject receipt = null;
				try { receipt = JsonNode.Parse(Field(b, "receipt")) as JsonObject; } catch (System.Text.Json.JsonException) { }
				Check(receipt != null && Field(receipt, "productId") == Field(pack, "productId"), ErrRequest, "the receipt is not for this pack");
				transaction = Field(receipt, "orderId");
			}
			Check(StoreDelivered != null && StoreDelivered(transaction, Field(pack, "productId")), ErrRequest, "the store did not deliver this receipt");
			Check(!string.IsNullOrEmpty(transaction) && storeTransactions.Add(transaction), ErrRequest, "the receipt has no transaction or was used before");
			long shopId = Num(b, "shopId");
			if (shopId > 0)
			{
				Need(Row("shop", shopId), "shop row");
				p.ShopBought[shopId] = p.ShopBought.GetValueOrDefault(shopId) + 1;
			}
			Add(p.Data, "diamond", Num(pack, "pieces"));
			p.MonthlyCharge += Num(pack, "price");
			return PurchaseAnswer(p);
		}

		private JsonObject BuyShop(Player p, JsonObject b)
		{
			long shopId = Num(b, "shopId"), count = Num(b, "count");
			JsonObject row = Need(Row("shop", shopId), "shop row");
			Check(count >= 1, ErrRequest, "count must be 1 or more");
			Check(Num(row, "yen") == 0, ErrRequest, "this row is sold through the store");
			JsonObject deal = Need(Find((JsonArray)seed["shops"], "shopId", shopId), "shop reward");
			long bought = p.ShopBought.GetValueOrDefault(shopId), times = Num(row, "times");
			Check(times == 0 || bought + count <= times, ErrRequest, "purchase limit reached");
			Pay(p, Num(deal, "payType"), Num(row, "price") * count, 0);
			Give(p, Num(deal, "rewardType"), Num(deal, "rewardId"), Num(deal, "quantity") * count);
			p.ShopBought[shopId] = bought + count;
			return ShopAnswer(p);
		}

		/// <summary>The seed entry of a gacha that is in the master table.</summary>
		private JsonObject GachaSeed(long gachaId)
		{
			Need(Row("gacha", gachaId), "gacha");
			return Need(Find((JsonArray)seed["gachas"], "gachaId", gachaId), "gacha line-up");
		}

		/// <summary>RewardData of a line-up row: a god (id 0) or an item (id = the row's orderNo), with what a draw of it gives.</summary>
		private static JsonObject RewardOf(JsonObject row)
		{
			bool god = Num(row, "godId") != 0;
			return new JsonObject
			{
				["id"] = god ? 0 : Num(row, "orderNo"), ["godId"] = Num(row, "godId"), ["level"] = god ? Math.Max(1, Num(row, "level")) : 0, ["getOver"] = 0,
				["abilityFlag"] = god ? new JsonArray(false, false, false) : new JsonArray(), ["costumeId"] = 0, ["itemId"] = Num(row, "itemId"),
				["quantity"] = god ? 1 : Math.Max(1, Num(row, "quantity")),
			};
		}

		private JsonObject GachaDetail(Player p, JsonObject b)
		{
			JsonArray lineup = (JsonArray)GachaSeed(Num(b, "gachaId"))["lineup"];
			double total = lineup.Sum(r => Num(r, "weight"));
			JsonArray detail = new JsonArray();
			foreach (JsonObject row in lineup.OfType<JsonObject>())
				detail.Add(new JsonObject
				{
					["orderNo"] = Num(row, "orderNo"), ["rate"] = Math.Round(Num(row, "weight") * 100 / total, 2), ["newFlag"] = Flag(row, "newFlag"),
					["rewardData"] = RewardOf(row), ["bonusRewardData"] = new JsonArray(),
				});
			return GachaAnswer(new JsonArray(), detail);
		}

		/// <summary>Draws buyCount times from the line-up by weight, after paying price × buyCount by payType.</summary>
		private JsonObject BuyGacha(Player p, JsonObject b)
		{
			long gachaId = Num(b, "gachaId"), count = Num(b, "buyCount"), payType = Num(b, "payType"), useItemId = Num(b, "useItemId");
			JsonObject gacha = GachaSeed(gachaId);
			Check(count >= 1 && count <= 100, ErrRequest, "buyCount must be 1 to 100");
			JsonNode price = gacha["prices"]?[payType.ToString(CultureInfo.InvariantCulture)];
			Check(price != null, ErrRequest, "this gacha does not take pay type " + payType);
			Check(payType != 4 || useItemId == Num(gacha, "useItemId"), ErrRequest, "this gacha does not take item " + useItemId);
			long drawn = p.GachaDrawn.GetValueOrDefault(gachaId), limit = Num(gacha, "limit");
			Check(limit == 0 || drawn + count <= limit, ErrRequest, "the gacha is used up; reset it");
			Pay(p, payType, Val(price) * count, useItemId);
			p.GachaDrawn[gachaId] = drawn + count;

			List<JsonObject> lineup = ((JsonArray)gacha["lineup"]).OfType<JsonObject>().ToList();
			long total = lineup.Sum(r => Num(r, "weight"));
			JsonArray appear = new JsonArray();
			for (long n = 0; n < count; n++)
			{
				long roll = rng.NextInt64(total);
				JsonObject row = lineup.First(r => (roll -= Num(r, "weight")) < 0);
				if (Num(row, "godId") != 0)
					NewGod(p, Num(row, "godId"), Num(row, "level"), 0, null);
				else
					AddItem(p, Num(row, "itemId"), Math.Max(1, Num(row, "quantity")));
				appear.Add(new JsonObject { ["rewardData"] = RewardOf(row), ["bonusRewardData"] = new JsonArray(), ["itemId"] = new JsonArray() });
			}
			return GachaAnswer(appear, new JsonArray());
		}

		private JsonObject StartWork(Player p, JsonObject b)
		{
			JsonObject work = Need(Find(p.Works, "workId", Num(b, "workId")), "work");
			Check(Num(work, "workState") == 0, ErrRequest, "the work is already started");
			// A student runs one work of a type at a time: the running one stops.
			long workId = Num(work, "workId"), student = Num(Row("work", workId), "studentId");
			foreach (JsonObject other in p.Works.OfType<JsonObject>().Where(w => Num(Row("work", Num(w, "workId")), "studentId") == student && WorkType(Num(w, "workId")) == WorkType(workId)))
				other["workState"] = 0;
			work["workState"] = 1;
			return WorkAnswer(p, Num(b, "workType"));
		}

		/// <summary>Collects started works: each goes back to state 0, one achievement level up, and gives its seed reward.</summary>
		private JsonObject ReceiveWorks(Player p, JsonObject b)
		{
			List<JsonObject> works = Nums(b, "workIds").Distinct().Select(id => Need(Find(p.Works, "workId", id), "work " + id)).ToList();
			Check(works.Count > 0, ErrRequest, "no work chosen");
			Check(works.All(w => Num(w, "workState") != 0), ErrRequest, "the work is not started");
			foreach (JsonObject work in works)
			{
				JsonObject reward = Find((JsonArray)seed["works"], "workId", Num(work, "workId"));
				if (reward != null)
					Give(p, Num(reward, "rewardType"), Num(reward, "rewardId"), Num(reward, "quantity"));
				work["workState"] = 0;
				Add(work, "achievementLevel", 1);
			}
			return WorkAnswer(p, Num(b, "workType"));
		}
	}
}
