// Stand-in of the game's server: the handlers of the paths whose request changes the player's
// state or whose reply is computed. It is not the real server; it applies no game rules beyond
// what the replies report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Network;

namespace LocalServer
{
	internal sealed partial class Api
	{
		//------------------------------------------------------------------------------
		// Start-up, login and account
		//------------------------------------------------------------------------------

		/// <summary>Every URL points back at this server; there is no chat server.</summary>
		private StatusCode GetUrlRedirect(IDictionary request, Dictionary<string, object> reply)
		{
			reply["api_url"] = m_baseUrl;
			reply["asset_url"] = m_baseUrl;
			reply["webview_url"] = m_baseUrl;
			reply["other_url"] = m_baseUrl;
			reply["env"] = m_baseUrl;
			reply["konnect_url"] = string.Empty;
			return StatusCode.SUCCESS;
		}

		/// <summary>The versions of the tables named in "data_names", or of all tables.</summary>
		private StatusCode GetMasterVersions(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> names = PlayerState.ListOf(request, "data_names");
			List<string> asked = null;
			if (names != null)
			{
				asked = new List<string>();
				foreach (object name in names)
				{
					asked.Add(Convert.ToString(name, CultureInfo.InvariantCulture));
				}
			}
			reply["master_versions"] = m_master.Versions(asked);
			return StatusCode.SUCCESS;
		}

		/// <summary>The versions of all tables and the one pack holding them.</summary>
		private StatusCode GetMasterPacks(IDictionary request, Dictionary<string, object> reply)
		{
			reply["master_versions"] = m_master.Versions(null);
			reply["packs"] = new List<object> { m_master.PackUrl };
			return StatusCode.SUCCESS;
		}

		/// <summary>Until the client has created its user, login answers that there is none.</summary>
		private StatusCode Login(IDictionary request, Dictionary<string, object> reply)
		{
			if (!State.Registered)
			{
				return StatusCode.OWNER_NOT_FOUND;
			}
			State["session_id"] = Guid.NewGuid().ToString("N");
			// The day's login bonuses come with its first login, then they are received.
			reply["login_bonuses"] = State["login_bonuses"];
			reply["login_specials"] = State["login_specials"];
			State["login_bonuses"] = null;
			State["login_specials"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Creates the user of this device: the seeded user, with the request's region and
		/// language, at the tutorial step of a created user.
		/// </summary>
		private StatusCode CreateDummyUser(IDictionary request, Dictionary<string, object> reply)
		{
			State.Registered = true;
			State["uuid"] = request["uuid"];
			State.User["region_id"] = PlayerState.Long(request, "region_id");
			State.User["language_id"] = PlayerState.Long(request, "language_id");
			SetTutorial("TUTORIAL_STATUS_CREATE_DUMMY_USER");
			State["session_id"] = Guid.NewGuid().ToString("N");
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Records that the user accepted the terms of its region's version (login reports it as
		/// "use_agreement"), and moves a new user past that tutorial step.
		/// </summary>
		private StatusCode SaveUseAgreement(IDictionary request, Dictionary<string, object> reply)
		{
			Dictionary<string, string> region = m_master.Row("regions", "id", PlayerState.Long(State.User, "region_id").ToString(CultureInfo.InvariantCulture));
			State["use_agreement"] = region == null ? 0L : long.Parse(region["use_agreement_version"], CultureInfo.InvariantCulture);
			if (PlayerState.Long(State.User, "tutorial_status") == TutorialId("TUTORIAL_STATUS_CREATE_DUMMY_USER"))
			{
				SetTutorial("TUTORIAL_STATUS_SAVE_USE_AGREEMENT");
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>The club the player named in the opening.</summary>
		private StatusCode SignUp(IDictionary request, Dictionary<string, object> reply)
		{
			CopyFields(request, State.User);
			reply["formation_id"] = PlayerState.Long((IDictionary)State.List("user_teams")[0], "formation_id");
			return StatusCode.SUCCESS;
		}

		/// <summary>Ends the tutorial. This reply lists the formations as bare ids.</summary>
		private StatusCode SkipTutorialStatus(IDictionary request, Dictionary<string, object> reply)
		{
			SetTutorial("TUTORIAL_STATUS_COMPLETE");
			List<object> formations = new List<object>();
			foreach (object formation in State.List("user_formations"))
			{
				formations.Add(((IDictionary)formation)["formation_id"]);
			}
			reply["user_formations"] = formations;
			return StatusCode.SUCCESS;
		}

		/// <summary>Takes every user field the request names (club name, emblem, uniforms, tutorial…).</summary>
		private StatusCode SaveUser(IDictionary request, Dictionary<string, object> reply)
		{
			CopyFields(request, State.User);
			reply["get_items"] = new List<object>();
			reply["get_awards"] = new List<object>();
			return StatusCode.SUCCESS;
		}

		/// <summary>The nickname (title) the user shows.</summary>
		private StatusCode SaveUserNickname(IDictionary request, Dictionary<string, object> reply)
		{
			State.User["nickname_id"] = PlayerState.Long(request, "id");
			return StatusCode.SUCCESS;
		}

		/// <summary>The password that moves the account to another device (change_user_terminal).</summary>
		private StatusCode SaveUserPassword(IDictionary request, Dictionary<string, object> reply)
		{
			State["password"] = request["password"];
			reply["terminal_changed_at"] = State["terminal_changed_at"];
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Moves the account to the requesting device when the invitation id names the player and
		/// the password is the one it saved: the reply lists the account (DivisionUser fields) and
		/// its division.
		/// </summary>
		private StatusCode ChangeUserTerminal(IDictionary request, Dictionary<string, object> reply)
		{
			if (!State.Registered || PlayerState.Long(request, "invitation_id") != PlayerState.Long(State.User, "invitation_id"))
			{
				return StatusCode.OWNER_NOT_FOUND;
			}
			if (State["password"] == null || !State["password"].Equals(request["password"]))
			{
				return StatusCode.TERMINAL_CHANGE_USER_PASSWORD_IS_NOT_CORRECT;
			}
			State["uuid"] = request["uuid"];
			State["terminal_changed_at"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			Dictionary<string, object> account = new Dictionary<string, object>();
			foreach (System.Reflection.FieldInfo field in typeof(DivisionUser).GetFields())
			{
				if (State.User.Contains(field.Name))
				{
					account[field.Name] = State.User[field.Name];
				}
			}
			reply["terminal_changed_at"] = State["terminal_changed_at"];
			reply["password_banned_at"] = null;
			reply["user_list"] = new List<object> { account };
			reply["division_list"] = new List<object> { State.User["division_id"] };
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Team, footballers, stocks
		//------------------------------------------------------------------------------

		/// <summary>Replaces the members and settings of the deck with the request's deck_num.</summary>
		private StatusCode SaveUserTeam(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> teams = State.List("user_teams");
			IDictionary team = PlayerState.Find(teams, "deck_num", PlayerState.Long(request, "deck_num"));
			if (team == null)
			{
				team = new Dictionary<string, object>();
				teams.Add(team);
			}
			foreach (DictionaryEntry entry in request)
			{
				string key = (string)entry.Key;
				if (key == "deck_num" || key == "deck_name" || key == "formation_id" || key.StartsWith("user_footballer_id", StringComparison.Ordinal) || key.StartsWith("roll_", StringComparison.Ordinal))
				{
					team[key] = entry.Value;
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>Spends the footballer's bonus points on the abilities the request raises.</summary>
		private StatusCode AssignBonusPoints(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			long spent = 0;
			foreach (DictionaryEntry entry in request)
			{
				if (((string)entry.Key).StartsWith("ability_", StringComparison.Ordinal))
				{
					spent += PlayerState.Long(request, (string)entry.Key);
				}
			}
			if (spent > PlayerState.Long(footballer, "ability_bonus_point"))
			{
				return StatusCode.NOT_ENOUGH_BONUS_POINT;
			}
			foreach (DictionaryEntry entry in request)
			{
				string key = (string)entry.Key;
				if (key.StartsWith("ability_", StringComparison.Ordinal))
				{
					footballer[key] = PlayerState.Long(footballer, key) + PlayerState.Long(request, key);
				}
			}
			footballer["ability_bonus_point"] = PlayerState.Long(footballer, "ability_bonus_point") - spent;
			reply["user_footballer"] = footballer;
			return StatusCode.SUCCESS;
		}

		private StatusCode GetStocks(IDictionary request, Dictionary<string, object> reply)
		{
			reply["total_count"] = (long)State.List("user_footballer_stocks").Count;
			reply["filter_count"] = reply["total_count"];
			return StatusCode.SUCCESS;
		}

		/// <summary>Moves a footballer who is in no deck to the club house (the stocks).</summary>
		private StatusCode SendStock(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			if (InDeck(PlayerState.Long(footballer, "id")))
			{
				return StatusCode.CANNOT_SEND_STOCK_ON_DECK;
			}
			State.List("user_footballers").Remove(footballer);
			State.List("user_footballer_stocks").Add(footballer);
			return StatusCode.SUCCESS;
		}

		/// <summary>Takes a footballer back from the club house.</summary>
		private StatusCode ReceiveStock(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> stocks = State.List("user_footballer_stocks");
			IDictionary footballer = PlayerState.Find(stocks, "id", PlayerState.Long(request, "user_footballer_id"));
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			stocks.Remove(footballer);
			State.List("user_footballers").Add(footballer);
			reply["total_count"] = (long)stocks.Count;
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Items, present box, shop, gacha
		//------------------------------------------------------------------------------

		/// <summary>Uses one of the item (use, exp ticket, skill items): the stack goes down by one.</summary>
		private StatusCode UseItem(IDictionary request, Dictionary<string, object> reply)
		{
			return State.AddItem(PlayerState.Long(request, "item_id"), -1, 0) ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_ITEM_COUNT;
		}

		/// <summary>Uses the coach items named on a footballer; the reply returns the footballer.</summary>
		private StatusCode UseCoach(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			// "item_ids" lists {item_id, cnt} (UserTicket).
			List<object> items = PlayerState.ListOf(request, "item_ids");
			if (items != null)
			{
				foreach (object item in items)
				{
					IDictionary ticket = (IDictionary)item;
					if (!State.AddItem(PlayerState.Long(ticket, "item_id"), -PlayerState.Long(ticket, "cnt"), 0))
					{
						return StatusCode.NOT_ENOUGH_ITEM_COUNT;
					}
				}
			}
			reply["user_footballer"] = footballer;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Sells items and footballers ("sell_items": {target_type 1 item / 2 footballer,
		/// target_value, cnt}) for their sell price in game points (items.sell_price,
		/// pc_footballers.other_sell_price).
		/// </summary>
		private StatusCode SellItem(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> sells = PlayerState.ListOf(request, "sell_items") ?? new List<object>();
			long price = 0;
			foreach (object entry in sells)
			{
				IDictionary sell = (IDictionary)entry;
				long value = PlayerState.Long(sell, "target_value");
				long cnt = PlayerState.Long(sell, "cnt");
				if (PlayerState.Long(sell, "target_type") == (long)MessageSellItem.ItemType.ITEM)
				{
					if (!State.AddItem(value, -cnt, 0))
					{
						return StatusCode.NOT_ENOUGH_ITEM_COUNT;
					}
					price += Cell("items", value, "sell_price") * cnt;
				}
				else
				{
					IDictionary footballer = PlayerState.Find(State.List("user_footballers"), "id", value);
					if (footballer == null)
					{
						return StatusCode.USER_FOOTBALLER_NOT_FOUND;
					}
					if (InDeck(value))
					{
						return StatusCode.ITEM_CANNOT_SELL_ON_DECK;
					}
					State.List("user_footballers").Remove(footballer);
					price += Cell("pc_footballers", PlayerState.Long(footballer, "footballer_id"), "other_sell_price");
				}
			}
			State.AddUser("game_point", price);
			return StatusCode.SUCCESS;
		}

		private StatusCode SendGift(IDictionary request, Dictionary<string, object> reply)
		{
			return State.AddItem(PlayerState.Long(request, "item_id"), -PlayerState.Long(request, "cnt"), 0) ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_ITEM_COUNT;
		}

		private StatusCode GetUserBoxItems(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> boxes = State.List("user_boxes");
			long footballers = 0;
			foreach (object box in boxes)
			{
				if (PlayerState.Long((IDictionary)box, "target_type") == m_master.Constant("TARGET_TYPE_PC_FOOTBALLER"))
				{
					footballers++;
				}
			}
			reply["total_count"] = (long)boxes.Count;
			reply["footballer_count"] = footballers;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Takes the present box entries named in "ids" (or "id"): items go to the stacks,
		/// footballers join the club. "receive_item_results" lists what was received.
		/// </summary>
		private StatusCode ReceiveUserBoxItem(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> ids = PlayerState.ListOf(request, "ids") ?? new List<object> { request["id"] };
			List<object> results = new List<object>();
			List<object> boxes = State.List("user_boxes");
			foreach (object id in ids)
			{
				IDictionary box = PlayerState.Find(boxes, "id", Convert.ToInt64(id, CultureInfo.InvariantCulture));
				if (box == null)
				{
					return StatusCode.ALREADY_RECEIVED;
				}
				boxes.Remove(box);
				results.Add(Give(PlayerState.Long(box, "target_type"), PlayerState.Long(box, "target_value"), PlayerState.Long(box, "cnt")));
			}
			reply["receive_item_results"] = results;
			reply["absorb_result"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>Sells a present box entry for its sell price; the reply reports the game points.</summary>
		private StatusCode SellUserBoxItem(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> boxes = State.List("user_boxes");
			IDictionary box = PlayerState.Find(boxes, "id", PlayerState.Long(request, "id"));
			if (box == null)
			{
				return StatusCode.ALREADY_RECEIVED;
			}
			boxes.Remove(box);
			long value = PlayerState.Long(box, "target_value");
			long price = PlayerState.Long(box, "target_type") == m_master.Constant("TARGET_TYPE_ITEM")
				? Cell("items", value, "sell_price") * PlayerState.Long(box, "cnt")
				: Cell("pc_footballers", value, "other_sell_price");
			State.AddUser("game_point", price);
			reply["game_point"] = State.User["game_point"];
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Buys "cnt" (default 1) of a shop item: pays its cost (cost_type 1 game points, 2 coins,
		/// free ones first, 3 medals; the sale price when set) and gives its contents.
		/// </summary>
		private StatusCode PurchaseShopItem(IDictionary request, Dictionary<string, object> reply)
		{
			long shopId = PlayerState.Long(request, "shop_item_id");
			long cnt = Math.Max(1, PlayerState.Long(request, "cnt"));
			Dictionary<string, string> shop = m_master.Row("shop_items", "id", shopId.ToString(CultureInfo.InvariantCulture));
			if (shop == null)
			{
				return StatusCode.SHOP_MASTER_NOT_MATCH;
			}
			long cost = Number(shop, "cost_sale_value") > 0 ? Number(shop, "cost_sale_value") : Number(shop, "cost_value");
			if (!Pay(Number(shop, "cost_type"), cost * cnt))
			{
				return StatusCode.NOT_ENOUGH_MONEY;
			}
			List<object> contents = MiniJSON.Json.Deserialize(shop["shop_item_contents"]) as List<object> ?? new List<object>();
			for (long i = 0; i < cnt; i++)
			{
				foreach (object content in contents)
				{
					IDictionary award = (IDictionary)content;
					Give(PlayerState.Long(award, "target_type"), PlayerState.Long(award, "target_value"), PlayerState.Long(award, "cnt"));
				}
			}
			List<object> shops = State.List("user_shops");
			IDictionary bought = PlayerState.Find(shops, "shop_item_id", shopId);
			if (bought == null)
			{
				bought = new Dictionary<string, object> { { "shop_item_id", shopId }, { "buy_count", 0L } };
				shops.Add(bought);
			}
			bought["buy_count"] = PlayerState.Long(bought, "buy_count") + cnt;
			return StatusCode.SUCCESS;
		}

		/// <summary>A payload for a store purchase. The purchase itself is refused (RefusePurchase).</summary>
		private StatusCode CreatePayload(IDictionary request, Dictionary<string, object> reply)
		{
			reply["payload"] = Guid.NewGuid().ToString("N");
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// There is no store here to verify a receipt with, so no purchase of paid coins is ever
		/// accepted.
		/// </summary>
		private StatusCode RefusePurchase(IDictionary request, Dictionary<string, object> reply)
		{
			return StatusCode.INVALID_TRANSACTION_PARAM;
		}

		/// <summary>
		/// Draws from the seeded pool of the request's gacha_schedule_id ("gacha_pool" in the
		/// state: cost_type, cost_value, draws, units of {target_type, target_value, cnt}): pays
		/// the cost, draws "draws" units with the seeded random sequence, gives them, and counts the
		/// play in user_gachas.
		/// </summary>
		private StatusCode PlayGacha(IDictionary request, Dictionary<string, object> reply)
		{
			long scheduleId = PlayerState.Long(request, "gacha_schedule_id");
			IDictionary pools = State["gacha_pool"] as IDictionary;
			IDictionary pool = pools == null ? null : pools[scheduleId.ToString(CultureInfo.InvariantCulture)] as IDictionary;
			if (pool == null)
			{
				return StatusCode.GACHA_MASTER_NOT_MATCH;
			}
			if (!Pay(PlayerState.Long(pool, "cost_type"), PlayerState.Long(pool, "cost_value")))
			{
				return StatusCode.NOT_ENOUGH_MONEY;
			}
			List<object> units = PlayerState.ListOf(pool, "units");
			List<object> results = new List<object>();
			for (long i = 0; i < Math.Max(1, PlayerState.Long(pool, "draws")); i++)
			{
				IDictionary unit = (IDictionary)units[State.Random(units.Count)];
				IDictionary got = Give(PlayerState.Long(unit, "target_type"), PlayerState.Long(unit, "target_value"), PlayerState.Long(unit, "cnt"));
				results.Add(new Dictionary<string, object> {
					{ "gacha_result", got["get_result"] },
					{ "target_type", got["target_type"] },
					{ "target_value", got["target_value"] },
					{ "cnt", got["cnt"] },
					{ "user_box_id", null },
				});
			}

			List<object> gachas = State.List("user_gachas");
			IDictionary played = PlayerState.Find(gachas, "gacha_schedule_id", scheduleId);
			if (played == null)
			{
				played = new Dictionary<string, object> { { "gacha_schedule_id", scheduleId }, { "step", 1L }, { "play_total", 0L } };
				gachas.Add(played);
			}
			played["play_total"] = PlayerState.Long(played, "play_total") + 1;

			reply["gacha_results"] = results;
			reply["transaction_key"] = Guid.NewGuid().ToString("N");
			reply["retry_end_time"] = null;
			reply["retry_num"] = 0L;
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Training, matches
		//------------------------------------------------------------------------------

		/// <summary>A transaction key that the later save names.</summary>
		private StatusCode Transaction(IDictionary request, Dictionary<string, object> reply)
		{
			reply["transaction_key"] = Guid.NewGuid().ToString("N");
			return StatusCode.SUCCESS;
		}

		/// <summary>The cup helpers the user chose; get_user_cup_helper_setting returns them.</summary>
		private StatusCode SaveCupHelperSetting(IDictionary request, Dictionary<string, object> reply)
		{
			foreach (DictionaryEntry entry in request)
			{
				string key = (string)entry.Key;
				if (key == "manual_mode" || key.StartsWith("cup_helper_user_id_", StringComparison.Ordinal))
				{
					State[key] = entry.Value;
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>The footballer the request names by user_footballer_id, if any.</summary>
		private StatusCode NamedFootballer(IDictionary request, Dictionary<string, object> reply)
		{
			reply["user_footballer"] = Footballer(request);
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// private
		//------------------------------------------------------------------------------

		/// <summary>The user's footballer named by the request's user_footballer_id, or null.</summary>
		private IDictionary Footballer(IDictionary request)
		{
			return PlayerState.Find(State.List("user_footballers"), "id", PlayerState.Long(request, "user_footballer_id"));
		}

		/// <summary>True when a deck holds the footballer.</summary>
		private bool InDeck(long footballerId)
		{
			foreach (object entry in State.List("user_teams"))
			{
				foreach (DictionaryEntry field in (IDictionary)entry)
				{
					if (((string)field.Key).StartsWith("user_footballer_id", StringComparison.Ordinal) && field.Value != null && PlayerState.Long((IDictionary)entry, (string)field.Key) == footballerId)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>Copies every request value whose key the target already has.</summary>
		private static void CopyFields(IDictionary request, IDictionary target)
		{
			foreach (DictionaryEntry entry in request)
			{
				if (target.Contains(entry.Key))
				{
					target[entry.Key] = entry.Value;
				}
			}
		}

		private long TutorialId(string name)
		{
			Dictionary<string, string> row = m_master.Row("tutorials", "parameter_name", name);
			return row == null ? 0 : long.Parse(row["id"], CultureInfo.InvariantCulture);
		}

		private void SetTutorial(string name)
		{
			State.User["tutorial_status"] = TutorialId(name);
		}

		/// <summary>A number column of the row with that id; 0 when missing.</summary>
		private long Cell(string table, long id, string column)
		{
			return Number(m_master.Row(table, "id", id.ToString(CultureInfo.InvariantCulture)), column);
		}

		private static long Number(Dictionary<string, string> row, string column)
		{
			string cell;
			long value;
			return row != null && row.TryGetValue(column, out cell) && long.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		/// <summary>Pays in game points (1), coins, free ones first (2), or medals (3).</summary>
		private bool Pay(long costType, long cost)
		{
			switch (costType)
			{
				case 1:
					return State.AddUser("game_point", -cost);
				case 2:
					long free = Math.Min(cost, PlayerState.Long(State.User, "free_money"));
					if (PlayerState.Long(State.User, "toll_money") < cost - free)
					{
						return false;
					}
					State.AddUser("free_money", -free);
					return State.AddUser("toll_money", -(cost - free));
				case 3:
					return State.AddUser("medal", -cost);
				default:
					return cost == 0;
			}
		}

		/// <summary>
		/// Gives an item (TARGET_TYPE_ITEM) or a new footballer (TARGET_TYPE_PC_FOOTBALLER, cnt
		/// times) and returns the GetItem entry that reports it.
		/// </summary>
		private IDictionary Give(long targetType, long targetValue, long cnt)
		{
			long isNew = 0;
			if (targetType == m_master.Constant("TARGET_TYPE_ITEM"))
			{
				State.AddItem(targetValue, cnt, Cell("items", targetValue, "category"));
			}
			else if (targetType == m_master.Constant("TARGET_TYPE_PC_FOOTBALLER"))
			{
				isNew = PlayerState.Find(State.List("user_footballers"), "footballer_id", targetValue) == null ? 1 : 0;
				for (long i = 0; i < cnt; i++)
				{
					State.List("user_footballers").Add(NewFootballer(targetValue));
				}
			}
			return new Dictionary<string, object> {
				{ "get_result", 1L },
				{ "target_type", targetType },
				{ "target_value", targetValue },
				{ "cnt", cnt },
				{ "is_new_footballer", isNew },
			};
		}

		/// <summary>A new footballer at level 1 with the abilities and skills of its pc_footballers row.</summary>
		private IDictionary NewFootballer(long pcFootballerId)
		{
			Dictionary<string, object> footballer = new Dictionary<string, object> {
				{ "id", State.NextId() },
				{ "footballer_type", (long)OwnedFootballerType.Pc },
				{ "footballer_id", pcFootballerId },
				{ "level", 1L },
				{ "level_experience", 0L },
				{ "experience", 0L },
				{ "limit_break", 0L },
				{ "ability_bonus_point", 0L },
			};
			Dictionary<string, string> row = m_master.Row("pc_footballers", "id", pcFootballerId.ToString(CultureInfo.InvariantCulture));
			if (row != null)
			{
				foreach (KeyValuePair<string, string> cell in row)
				{
					if (cell.Key.StartsWith("ability_", StringComparison.Ordinal) || cell.Key.StartsWith("skill_id", StringComparison.Ordinal) || cell.Key == "setplay_skill_id")
					{
						footballer[cell.Key] = Number(row, cell.Key);
					}
				}
			}
			return footballer;
		}
	}
}
