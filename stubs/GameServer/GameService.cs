// Stand-in for the game's HTTP server: the endpoints (status, login, cloud save, stage ranks, friends, coupons, push, purchases) and the data they keep.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// The server's logic, apart from HTTP. A request body is the client's JSON passed through
	/// ServerEncryptor.EncryptData; the answer is JSON passed through the same encoding, and every
	/// answer carries "result". Endpoints that the client calls with user_id and access_token
	/// refuse a token that is not the one /game/login/ gave that user (result "invalid_token").
	/// </summary>
	public sealed class GameService
	{
		public struct Answer
		{
			public int Status;
			public string Reason;
			public string Body;
		}

		public sealed class StageScore
		{
			public int Episode { get; set; }
			public int Stage { get; set; }
			public long Score { get; set; }
			public DateTime Time { get; set; }
		}

		public sealed class User
		{
			public string Id { get; set; }
			public string Token { get; set; }
			public string Name { get; set; }
			public string ImageUrl { get; set; }
			public string SaveData { get; set; }
			public string Os { get; set; }
			public string RegistrationId { get; set; }
			public List<string> Friends { get; set; } = new List<string>();
			public List<StageScore> Records { get; set; } = new List<StageScore>();
		}

		public sealed class Coupon
		{
			public int ItemType { get; set; }
			public int ItemValue { get; set; }
			public List<string> UsedBy { get; set; } = new List<string>();
		}

		public sealed class Purchase
		{
			public string UserId { get; set; }
			public string ItemName { get; set; }
			public string ReceiptId { get; set; }
			public string OsName { get; set; }
			public string MarketName { get; set; }
			public int Price { get; set; }
			public string Idfa { get; set; }
			public DateTime Time { get; set; }
		}

		public sealed class Store
		{
			public Dictionary<string, User> Users { get; set; } = new Dictionary<string, User>();
			public Dictionary<string, Coupon> Coupons { get; set; } = new Dictionary<string, Coupon>();
			public List<Purchase> Purchases { get; set; } = new List<Purchase>();
		}

		// 0 = valid for both receipt checks; anything else is "not valid".
		const int NotValid = 1;

		readonly object sync = new object();
		readonly string dataFile;
		readonly Store store;

		public GameService(string dataFile)
		{
			this.dataFile = dataFile;
			store = Load(dataFile) ?? new Store();
			ClientVersion = string.Empty;
			StressLevel = 1;
			StressLevelForSaveData = 1;
			EventOpens = TimeSpan.FromDays(-14);
			EventCloses = TimeSpan.FromDays(-7);
			OpenCoupon = 1;
			CashBonus = 1;
		}

		/// <summary>Answered as c_version and c_version2 unless the request names a version.</summary>
		public string ClientVersion { get; set; }

		/// <summary>stress_level: the client waits 10 + 10·level s between rank/friend fetches.</summary>
		public int StressLevel { get; set; }

		/// <summary>stress_level1: the client waits 20 + 20·level s between cloud saves.</summary>
		public int StressLevelForSaveData { get; set; }

		/// <summary>How far the server's clock (cur_time) is ahead of this machine's.</summary>
		public TimeSpan ClockOffset { get; set; }

		/// <summary>When the pet event opens and closes, from the server's now (by default it closed a week ago).</summary>
		public TimeSpan EventOpens { get; set; }
		public TimeSpan EventCloses { get; set; }

		/// <summary>open_coupon: 1 shows the coupon box, 0 hides it.</summary>
		public int OpenCoupon { get; set; }

		/// <summary>cash_bonus: the gem bonus rate the client keeps (Mng_Server.CashBonusRate).</summary>
		public double CashBonus { get; set; }

		/// <summary>Makes a coupon code that /backup/use_coupon/ accepts once per user.</summary>
		public void AddCoupon(string code, int itemType, int itemValue)
		{
			lock (sync)
			{
				Coupon coupon;
				if (!store.Coupons.TryGetValue(code, out coupon))
				{
					coupon = new Coupon();
					store.Coupons[code] = coupon;
				}
				coupon.ItemType = itemType;
				coupon.ItemValue = itemValue;
				Persist();
			}
		}

		/// <summary>The cloud save the server holds for a user, or null.</summary>
		public string GetSaveData(string userId)
		{
			lock (sync)
			{
				User user;
				return store.Users.TryGetValue(userId ?? "", out user) ? user.SaveData : null;
			}
		}

		/// <summary>The best score the server holds for a user's stage (hard episodes +1000), or null.</summary>
		public long? GetBestScore(string userId, int episode, int stage)
		{
			lock (sync)
			{
				User user;
				if (!store.Users.TryGetValue(userId ?? "", out user))
					return null;
				StageScore record = user.Records.FirstOrDefault(r => r.Episode == episode && r.Stage == stage);
				return record == null ? (long?)null : record.Score;
			}
		}

		/// <summary>Answers one request: path as sent, body as the encoded text the client posted.</summary>
		public Answer Handle(string path, string encodedBody)
		{
			string route = path.TrimEnd('/');
			Func<JsonObject, JsonObject> endpoint = Route(route);
			if (endpoint == null)
				return new Answer { Status = 404, Reason = "Not Found", Body = "" };

			JsonObject request;
			try
			{
				string text = new ServerEncryptor().DecryptData((encodedBody ?? "").Trim());
				request = string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text) as JsonObject;
			}
			catch (FormatException)
			{
				request = null;
			}
			catch (JsonException)
			{
				request = null;
			}
			if (request == null)
				return new Answer { Status = 400, Reason = "Bad Request", Body = "" };

			JsonObject response;
			lock (sync)
			{
				response = endpoint(request);
			}
			return new Answer
			{
				Status = 200,
				Reason = "OK",
				Body = new ServerEncryptor().EncryptData(response.ToJsonString())
			};
		}

		Func<JsonObject, JsonObject> Route(string route)
		{
			switch (route)
			{
				case "/game/get_serverstatus": return ServerStatus;
				case "/game/login": return Login;
				case "/backup/save_data": return SaveData;
				case "/backup/load_data": return LoadData;
				case "/game/update_new_stage_record": return UpdateNewStageRecord;
				case "/game/get_stage_rank": return GetStageRank;
				case "/game/get_friends_status": return GetFriendsStatus;
				case "/game/update_friend_list": return UpdateFriendList;
				case "/backup/use_coupon": return UseCoupon;
				case "/backup/register_noti_device": return RegisterNotiDevice;
				case "/backup/new_purchase": return NewPurchase;
				case "/backup/verify_google_purchase": return VerifyGooglePurchase;
				case "/backup/verify_ios_purchase": return VerifyIosPurchase;
				default: return null;
			}
		}

		// ---- endpoints ----------------------------------------------------------------------

		JsonObject ServerStatus(JsonObject request)
		{
			string version = Text(request, "c_version") ?? Text(request, "client_version") ?? ClientVersion ?? string.Empty;
			DateTime now = DateTime.Now + ClockOffset;

			JsonObject answer = Result("success");
			answer["c_version"] = version;
			answer["c_version2"] = version;
			answer["noticeimg_url"] = "";
			answer["notice_url"] = "";
			answer["cur_time"] = Stamp(now);
			answer["stress_level"] = StressLevel;
			answer["stress_level1"] = StressLevelForSaveData;
			answer["sevent_opentime"] = Stamp(now + EventOpens);
			answer["sevent_closetime"] = Stamp(now + EventCloses);
			answer["sevent_type"] = 31;
			answer["sevent_scale"] = 1;
			answer["cash_bonus"] = CashBonus;
			answer["open_coupon"] = OpenCoupon;
			return answer;
		}

		JsonObject Login(JsonObject request)
		{
			string userId = Text(request, "user_id");
			if (string.IsNullOrEmpty(userId) || userId == "0")
				return Result("fail");

			User user;
			if (!store.Users.TryGetValue(userId, out user))
			{
				user = new User { Id = userId };
				store.Users[userId] = user;
			}
			if (string.IsNullOrEmpty(user.Token))
				user.Token = NewToken();

			string name = Text(request, "user_name");
			if (name != null)
				user.Name = name;
			string url = Text(request, "user_url");
			if (url != null)
				user.ImageUrl = url;
			Persist();

			JsonObject answer = Result("success");
			answer["access_token"] = user.Token;
			return answer;
		}

		JsonObject SaveData(JsonObject request)
		{
			User user;
			if (!Authorized(request, out user))
				return Result("invalid_token");

			string data = Text(request, "data");
			if (string.IsNullOrEmpty(data))
				return Result("fail");

			user.SaveData = data;
			Persist();
			return Result("success");
		}

		JsonObject LoadData(JsonObject request)
		{
			User user;
			if (!Authorized(request, out user))
				return Result("invalid_token");

			JsonObject answer = Result("success");
			answer["data"] = user.SaveData ?? "";
			return answer;
		}

		JsonObject UpdateNewStageRecord(JsonObject request)
		{
			User user;
			if (!Authorized(request, out user))
				return Result("invalid_token");

			int episode, stage;
			long score;
			if (!Int(request, "episode", out episode) || !Int(request, "stage", out stage) || !Long(request, "score", out score))
				return Result("fail");

			StageScore record = user.Records.FirstOrDefault(r => r.Episode == episode && r.Stage == stage);
			if (record == null)
			{
				user.Records.Add(new StageScore { Episode = episode, Stage = stage, Score = score, Time = DateTime.Now });
			}
			else if (score > record.Score)
			{
				record.Score = score;
				record.Time = DateTime.Now;
			}
			Persist();
			return Result("success");
		}

		/// <summary>
		/// The stage's board among the user and the user's friends who hold a record for it, best
		/// score first (an equal score goes to the earlier record): "ranks" maps "1", "2", ... to
		/// [user_id, name, image url, score].
		/// </summary>
		JsonObject GetStageRank(JsonObject request)
		{
			User user;
			if (!Authorized(request, out user))
				return Result("invalid_token");

			int episode, stage;
			if (!Int(request, "episode", out episode) || !Int(request, "stage", out stage))
				return Result("fail");

			List<KeyValuePair<User, StageScore>> board = new List<KeyValuePair<User, StageScore>>();
			foreach (User member in Circle(user))
			{
				StageScore record = member.Records.FirstOrDefault(r => r.Episode == episode && r.Stage == stage);
				if (record != null)
					board.Add(new KeyValuePair<User, StageScore>(member, record));
			}
			board = board
				.OrderByDescending(e => e.Value.Score)
				.ThenBy(e => e.Value.Time)
				.ThenBy(e => e.Key.Id, StringComparer.Ordinal)
				.ToList();

			JsonObject ranks = new JsonObject();
			for (int i = 0; i < board.Count; i++)
			{
				User member = board[i].Key;
				ranks[(i + 1).ToString(CultureInfo.InvariantCulture)] = new JsonArray(
					member.Id, member.Name ?? "", member.ImageUrl ?? "", board[i].Value.Score);
			}

			JsonObject answer = Result("success");
			answer["ranks"] = ranks;
			return answer;
		}

		/// <summary>
		/// For each friend the server knows: [id, name, image url, normal episode, normal stage,
		/// hard episode (+1000), hard stage], the furthest stage the friend has a record for in each
		/// mode (episode 0 stage 0 when none).
		/// </summary>
		JsonObject GetFriendsStatus(JsonObject request)
		{
			User user;
			if (!Authorized(request, out user))
				return Result("invalid_token");

			JsonArray friends = new JsonArray();
			foreach (string friendId in user.Friends)
			{
				User friend;
				if (!store.Users.TryGetValue(friendId, out friend))
					continue;

				int normalEpisode, normalStage, hardEpisode, hardStage;
				Furthest(friend, 0, out normalEpisode, out normalStage);
				Furthest(friend, 1, out hardEpisode, out hardStage);
				friends.Add(new JsonArray(friend.Id, friend.Name ?? "", friend.ImageUrl ?? "",
					normalEpisode, normalStage, hardEpisode, hardStage));
			}

			JsonObject answer = Result("success");
			answer["friends_status"] = friends;
			return answer;
		}

		JsonObject UpdateFriendList(JsonObject request)
		{
			User user;
			if (!Authorized(request, out user))
				return Result("invalid_token");

			foreach (string id in Texts(request, "friends_new"))
			{
				if (id != user.Id && !user.Friends.Contains(id))
					user.Friends.Add(id);
			}
			foreach (string id in Texts(request, "friends_deleted"))
				user.Friends.Remove(id);
			Persist();
			return Result("success");
		}

		JsonObject UseCoupon(JsonObject request)
		{
			string userId = Text(request, "user_id");
			if (string.IsNullOrEmpty(userId))
				userId = "0";
			string code = (Text(request, "uuid_str") ?? "").Trim();

			Coupon coupon;
			if (code.Length == 0 || !store.Coupons.TryGetValue(code, out coupon))
				return Result("WrongCouponID");
			if (coupon.UsedBy.Contains(userId))
				return Result("UsedCoupon");

			coupon.UsedBy.Add(userId);
			Persist();

			JsonObject answer = Result("success");
			answer["item_type"] = coupon.ItemType;
			answer["item_value"] = coupon.ItemValue;
			return answer;
		}

		JsonObject RegisterNotiDevice(JsonObject request)
		{
			string userId = Text(request, "user_id");
			string registrationId = Text(request, "registration_id");
			if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(registrationId))
				return Result("fail");

			User user;
			if (!store.Users.TryGetValue(userId, out user))
			{
				user = new User { Id = userId };
				store.Users[userId] = user;
			}
			user.Os = Text(request, "os");
			user.RegistrationId = registrationId;
			Persist();
			return Result("success");
		}

		JsonObject NewPurchase(JsonObject request)
		{
			int price;
			Int(request, "price", out price);
			store.Purchases.Add(new Purchase
			{
				UserId = Text(request, "user_id"),
				ItemName = Text(request, "item_name"),
				ReceiptId = Text(request, "receipt_id"),
				OsName = Text(request, "os_name"),
				MarketName = Text(request, "market_name"),
				Price = price,
				Idfa = Text(request, "idfa"),
				Time = DateTime.Now
			});
			Persist();
			return Result("success");
		}

		// No store account is reachable from here, so no receipt can be proved: never valid.
		JsonObject VerifyGooglePurchase(JsonObject request)
		{
			JsonObject answer = Result("success");
			answer["is_valid"] = NotValid;
			return answer;
		}

		JsonObject VerifyIosPurchase(JsonObject request)
		{
			JsonObject answer = Result("success");
			answer["valid_code"] = NotValid;
			return answer;
		}

		// ---- helpers ------------------------------------------------------------------------

		bool Authorized(JsonObject request, out User user)
		{
			user = null;
			string userId = Text(request, "user_id");
			string token = Text(request, "access_token");
			if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(token))
				return false;
			if (!store.Users.TryGetValue(userId, out user))
				return false;
			if (string.IsNullOrEmpty(user.Token) || !FixedTimeEquals(user.Token, token))
			{
				user = null;
				return false;
			}
			return true;
		}

		IEnumerable<User> Circle(User user)
		{
			yield return user;
			foreach (string id in user.Friends)
			{
				User friend;
				if (store.Users.TryGetValue(id, out friend))
					yield return friend;
			}
		}

		// mode 0: episodes 0..999 (normal); mode 1: 1000..1999 (hard, sent with the +1000).
		static void Furthest(User user, int mode, out int episode, out int stage)
		{
			episode = mode * 1000;
			stage = 0;
			foreach (StageScore record in user.Records)
			{
				if (record.Episode / 1000 != mode)
					continue;
				if (record.Episode > episode || (record.Episode == episode && record.Stage > stage))
				{
					episode = record.Episode;
					stage = record.Stage;
				}
			}
		}

		static JsonObject Result(string result)
		{
			JsonObject answer = new JsonObject();
			answer["result"] = result;
			return answer;
		}

		static string Stamp(DateTime time)
		{
			return time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		}

		static string NewToken()
		{
			byte[] bytes = new byte[18];
			RandomNumberGenerator.Fill(bytes);
			return Convert.ToHexString(bytes).ToLowerInvariant();
		}

		static bool FixedTimeEquals(string a, string b)
		{
			byte[] x = System.Text.Encoding.UTF8.GetBytes(a);
			byte[] y = System.Text.Encoding.UTF8.GetBytes(b);
			return x.Length == y.Length && CryptographicOperations.FixedTimeEquals(x, y);
		}

		/// <summary>A field as text, whether the client sent it as a string or a number; null when absent.</summary>
		static string Text(JsonObject request, string name)
		{
			JsonNode node;
			if (!request.TryGetPropertyValue(name, out node) || node == null)
				return null;
			JsonValue value = node as JsonValue;
			if (value == null)
				return null;
			if (value.GetValueKind() == JsonValueKind.String)
				return value.GetValue<string>();
			if (value.GetValueKind() == JsonValueKind.Number)
				return value.ToJsonString();
			if (value.GetValueKind() == JsonValueKind.True)
				return "true";
			if (value.GetValueKind() == JsonValueKind.False)
				return "false";
			return null;
		}

		static IEnumerable<string> Texts(JsonObject request, string name)
		{
			JsonNode node;
			if (!request.TryGetPropertyValue(name, out node))
				yield break;
			JsonArray array = node as JsonArray;
			if (array == null)
				yield break;
			foreach (JsonNode item in array)
			{
				JsonValue value = item as JsonValue;
				if (value == null)
					continue;
				string text = value.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : value.ToJsonString();
				if (!string.IsNullOrEmpty(text))
					yield return text;
			}
		}

		static bool Long(JsonObject request, string name, out long number)
		{
			number = 0;
			string text = Text(request, name);
			if (text == null)
				return false;
			double d;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || double.IsNaN(d) || double.IsInfinity(d))
				return false;
			number = (long)Math.Round(d);
			return true;
		}

		static bool Int(JsonObject request, string name, out int number)
		{
			long value;
			number = 0;
			if (!Long(request, name, out value) || value < int.MinValue || value > int.MaxValue)
				return false;
			number = (int)value;
			return true;
		}

		// ---- storage ------------------------------------------------------------------------

		static Store Load(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return null;
			string text = File.ReadAllText(path);
			if (string.IsNullOrWhiteSpace(text))
				return null;
			return JsonSerializer.Deserialize<Store>(text);
		}

		void Persist()
		{
			if (string.IsNullOrEmpty(dataFile))
				return;
			string temp = dataFile + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(temp, dataFile, true);
		}
	}
}
