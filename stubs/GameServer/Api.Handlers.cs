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

		/// <summary>
		/// The master check of the tables named in "data_names": those whose version differs from
		/// the one the device holds (null when none does); without names, the versions of all tables.
		/// </summary>
		private StatusCode GetMasterVersions(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> names = PlayerState.ListOf(request, "data_names");
			reply["master_versions"] = m_master.Versions(null);
			if (names != null)
			{
				Dictionary<string, long> held = new Dictionary<string, long>();
				foreach (object name in names)
				{
					string table = Convert.ToString(name, CultureInfo.InvariantCulture);
					held[table] = m_master.Held(table);
				}
				reply["master_versions"] = m_master.Changed(held);
			}
			reply["web_view_urls"] = WebViewUrls();
			return StatusCode.SUCCESS;
		}

		/// <summary>The versions of all tables and the one pack holding them.</summary>
		private StatusCode GetMasterPacks(IDictionary request, Dictionary<string, object> reply)
		{
			m_master.PackServed = true;
			reply["master_versions"] = m_master.Versions(null);
			reply["packs"] = new List<object> { m_master.PackUrl };
			reply["web_view_urls"] = WebViewUrls();
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The rows of the web_view_urls table, which these replies carry: the client keeps them
		/// as that table (the pack's copy of it is not read), numbers as numbers.
		/// </summary>
		private List<object> WebViewUrls()
		{
			List<object> rows = new List<object>();
			foreach (Dictionary<string, string> row in m_master.TableRows("web_view_urls"))
			{
				Dictionary<string, object> url = new Dictionary<string, object>();
				foreach (KeyValuePair<string, string> cell in row)
				{
					long number;
					url[cell.Key] = long.TryParse(cell.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : cell.Value;
				}
				rows.Add(url);
			}
			return rows;
		}

		/// <summary>Until the client has created its user, login answers that there is none.</summary>
		private StatusCode Login(IDictionary request, Dictionary<string, object> reply)
		{
			if (!State.Registered)
			{
				return StatusCode.OWNER_NOT_FOUND;
			}
			State["session_id"] = Guid.NewGuid().ToString("N");
			// The user plays now (his union's members see when he last played).
			State.User["played_at"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			// The day's login bonuses come with its first login, then they are received: the
			// items of the bonus's day and of each special's day are given.
			reply["login_bonuses"] = State["login_bonuses"];
			reply["login_specials"] = State["login_specials"];
			IDictionary bonuses = State["login_bonuses"] as IDictionary;
			foreach (object day in PlayerState.ListOf(bonuses, "login_bonus_five_days") ?? new List<object>())
			{
				if (PlayerState.Long((IDictionary)day, "login_day") == PlayerState.Long(bonuses, "get_login_bonus_day"))
				{
					Award(PlayerState.ListOf((IDictionary)day, "login_bonus_items"));
				}
			}
			foreach (object special in State["login_specials"] as List<object> ?? new List<object>())
			{
				Award(PlayerState.ListOf((IDictionary)special, "login_special_items"));
			}
			State["login_bonuses"] = null;
			State["login_specials"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>The division chosen on the title is the club's (login reports it).</summary>
		private StatusCode SaveUserActiveDivision(IDictionary request, Dictionary<string, object> reply)
		{
			State.User["division_id"] = PlayerState.Long(request, "division_id");
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Gives each {target_type, target_value, cnt} of a list.
		/// </summary>
		private void Award(List<object> items)
		{
			foreach (object entry in items ?? new List<object>())
			{
				IDictionary item = (IDictionary)entry;
				Give(PlayerState.Long(item, "target_type"), PlayerState.Long(item, "target_value"), PlayerState.Long(item, "cnt"));
			}
		}

		/// <summary>
		/// Creates the user of this device: the seeded user, with the request's region and
		/// language, at the tutorial step of a created user, its league entered afresh (no match
		/// played, as a league entry starts it).
		/// </summary>
		private StatusCode CreateDummyUser(IDictionary request, Dictionary<string, object> reply)
		{
			State.Registered = true;
			State["uuid"] = request["uuid"];
			State.User["region_id"] = PlayerState.Long(request, "region_id");
			State.User["language_id"] = PlayerState.Long(request, "language_id");
			SetTutorial("TUTORIAL_STATUS_CREATE_DUMMY_USER");
			SaveEntryLeague(new Dictionary<string, object> { { "league_id", StateLong("current_league_id") } }, new Dictionary<string, object>());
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
			// The tutorial's team saves before its first and second league matches.
			AdvanceTutorial("TUTORIAL_STATUS_PLAY_GACHA_1", "TUTORIAL_STATUS_SAVE_USER_TEAM_1");
			AdvanceTutorial("TUTORIAL_STATUS_MATCH_1_END", "TUTORIAL_STATUS_SAVE_USER_TEAM_2");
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
			StockPage(request, reply);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The request's page (limit footballers from offset, in the order of its sort) of the
		/// club house's footballers that pass its filters: one of the positions asked for that a
		/// field player suits (pc_footballers position_bonus_N above 0) or a keeper when "keeper" is
		/// asked; a rarity (filter_type 1: filter_value 2N-1 is "N stars or more", 2N "N or less"),
		/// a skill (filter_type 2, HasSkill) or a nationality (filter_type 3). total_count counts
		/// the club house, filter_count those that pass.
		/// </summary>
		private void StockPage(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> stocks = State.List("user_footballer_stocks");
			List<object> passed = SortStocks(stocks.FindAll(stock => StockPasses((IDictionary)stock, request)), request);
			int offset = (int)Math.Min(PlayerState.Long(request, "offset"), passed.Count);
			int limit = passed.Count - offset;
			if (request.Contains("limit"))
			{
				limit = (int)Math.Min(PlayerState.Long(request, "limit"), limit);
			}
			reply["user_footballer_stocks"] = passed.GetRange(offset, limit);
			reply["total_count"] = (long)stocks.Count;
			reply["filter_count"] = (long)passed.Count;
		}

		/// <summary>The request's position filters, in the order of the position bonus columns.</summary>
		private static readonly string[] POSITION_FILTERS =
		{
			"center_back", "left_side_back", "right_side_back", "defensive_half", "center_half", "left_mid_fielder",
			"right_mid_fielder", "left_side_half", "right_side_half", "left_side_attacker", "right_side_attacker", "offensive_half",
			"shadow_striker", "forward", "left_wing", "right_wing", "center_forward", "striker",
		};

		private bool StockPasses(IDictionary stock, IDictionary request)
		{
			long pc = PlayerState.Long(stock, "footballer_id");
			bool keeper = Cell("pc_footballers", pc, "position_id") == (long)Player.category.GK;
			bool filtered = request.Contains("keeper");
			bool suited = keeper && filtered;
			for (int i = 0; i < POSITION_FILTERS.Length; i++)
			{
				if (request.Contains(POSITION_FILTERS[i]))
				{
					filtered = true;
					suited |= !keeper && Cell("pc_footballers", pc, "position_bonus_" + (i + 1)) > 0;
				}
			}
			if (filtered && !suited)
			{
				return false;
			}
			long value = PlayerState.Long(request, "filter_value");
			switch (PlayerState.Long(request, "filter_type"))
			{
			case 1:
				long rarity = Cell("pc_footballers", pc, "rarity_id"), stars = (value + 1) / 2;
				return value % 2 == 1 ? rarity >= stars : rarity <= stars;
			case 2:
				return HasSkill(pc, value);
			case 3:
				return Cell("pc_footballers", pc, "nationality_id") == value;
			}
			return true;
		}

		/// <summary>
		/// Whether one of the footballer's skills (his pc_footballers row's skill_id1-3 and
		/// setplay_skill_id, rows of skills) is of the skill filter's choice: the skill logic of
		/// that seq (skill_logics), or with 0 a special skill, one whose skill_id is not its
		/// skill_logic_id.
		/// </summary>
		private bool HasSkill(long pc, long seq)
		{
			foreach (string column in new[] { "skill_id1", "skill_id2", "skill_id3", "setplay_skill_id" })
			{
				Dictionary<string, string> skill = m_master.Row("skills", "id", Cell("pc_footballers", pc, column).ToString(CultureInfo.InvariantCulture));
				long logic = Number(skill, "skill_logic_id");
				if (skill != null && (seq == 0 ? Number(skill, "skill_id") != logic : Cell("skill_logics", logic, "seq") == seq))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The columns of the request's sort_type (1-based, in the order of the client's sort
		/// types): the position, the joining (the footballer's id), the rarity, the level, then the
		/// abilities and the mental toughness.
		/// </summary>
		private static readonly string[] STOCK_SORTS =
		{
			"position_id", "id", "rarity_id", "level", "ability_finish", "ability_heading", "ability_control", "ability_assist",
			"ability_vision", "ability_deffense", "ability_tackle", "ability_kick_power", "ability_kick_accuracy", "ability_speed",
			"ability_toughness", "ability_stamina", "ability_saving", "ability_jump", "ability_positioning", "ability_reaction",
			"ability_coaching", "talent_mental_toughness",
		};

		/// <summary>
		/// The footballers in the order the request asks for: by the column of its sort_type, the
		/// footballer's record's value plus his pc_footballers row's (an ability of the record is
		/// what he has beyond the row's), up (sort_role 1) or down (2); those with the same value
		/// keep their stored order.
		/// </summary>
		private List<object> SortStocks(List<object> stocks, IDictionary request)
		{
			long type = PlayerState.Long(request, "sort_type");
			if (type < 1 || type > STOCK_SORTS.Length)
			{
				return stocks;
			}
			string column = STOCK_SORTS[type - 1];
			int direction = PlayerState.Long(request, "sort_role") == 2 ? -1 : 1;
			Func<object, long> key = stock => (((IDictionary)stock).Contains(column) ? PlayerState.Long((IDictionary)stock, column) : 0)
				+ (column == "id" ? 0 : Cell("pc_footballers", PlayerState.Long((IDictionary)stock, "footballer_id"), column));
			List<object> sorted = new List<object>(stocks);
			sorted.Sort((a, b) => key(a) != key(b) ? key(a).CompareTo(key(b)) * direction : stocks.IndexOf(a).CompareTo(stocks.IndexOf(b)));
			return sorted;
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

		/// <summary>Takes a footballer back from the club house; the reply holds the club house's page as it is then.</summary>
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
			StockPage(request, reply);
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Items, present box, shop, gacha
		//------------------------------------------------------------------------------

		/// <summary>The item stacks; only those of the request's category when it names one.</summary>
		private StatusCode GetItemStacks(IDictionary request, Dictionary<string, object> reply)
		{
			if (request.Contains("category"))
			{
				List<object> stacks = new List<object>();
				foreach (object stack in State.List("user_item_stacks"))
				{
					if (Cell("items", PlayerState.Long((IDictionary)stack, "item_id"), "category") == PlayerState.Long(request, "category"))
					{
						stacks.Add(stack);
					}
				}
				reply["items"] = stacks;
				reply["user_item_stacks"] = stacks;
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Uses one of the item: the stack goes down by one. A training (FOR_TRAINING) or match
		/// (FOR_MATCH) item fills those points up to the club level's maximum, which the reply's
		/// user reports; points already at the maximum need no item.
		/// </summary>
		private StatusCode UseItem(IDictionary request, Dictionary<string, object> reply)
		{
			long itemId = PlayerState.Long(request, "item_id");
			long category = Cell("items", itemId, "category");
			string points = category == (long)ItemCategoryId.FOR_TRAINING ? "training_point"
				: category == (long)ItemCategoryId.FOR_MATCH ? "match_point" : null;
			long max = points == null ? 0 : Cell("club_levels", PlayerState.Long(State.User, "level"), points + "_max");
			if (points != null && PlayerState.Long(State.User, points) >= max)
			{
				return StatusCode.ITEM_NEED_NOT_BE_USED;
			}
			if (!State.AddItem(itemId, -1, 0))
			{
				return StatusCode.NOT_ENOUGH_ITEM_COUNT;
			}
			if (points != null)
			{
				State.User[points] = max;
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A status reset: the item is used (UseItem) on the footballer it names, and the points
		/// allocated to his abilities (ability_*) are his bonus points again.
		/// </summary>
		private StatusCode StatusReset(IDictionary request, Dictionary<string, object> reply)
		{
			StatusCode used = UseItem(request, reply);
			IDictionary footballer = Footballer(request);
			foreach (object key in used != StatusCode.SUCCESS || footballer == null ? new ArrayList() : new ArrayList(footballer.Keys))
			{
				if (((string)key).StartsWith("ability_", StringComparison.Ordinal) && (string)key != "ability_bonus_point")
				{
					footballer["ability_bonus_point"] = PlayerState.Long(footballer, "ability_bonus_point") + PlayerState.Long(footballer, (string)key);
					footballer[key] = 0L;
				}
			}
			return used;
		}

		/// <summary>
		/// Uses an exp ticket (experience_tickets row of the item): the user's boost of its kind
		/// (1 footballer, 2 club, 3 union points) is that item until now (UTC) + experience_time.
		/// </summary>
		private StatusCode UseExpTicket(IDictionary request, Dictionary<string, object> reply)
		{
			long itemId = PlayerState.Long(request, "item_id");
			Dictionary<string, string> ticket = m_master.Row("experience_tickets", "item_id", itemId.ToString(CultureInfo.InvariantCulture));
			if (ticket == null)
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (!State.AddItem(itemId, -1, 0))
			{
				return StatusCode.NOT_ENOUGH_ITEM_COUNT;
			}
			string kind = Number(ticket, "experience_type") == 2 ? "club_exp" : Number(ticket, "experience_type") == 3 ? "guild_point" : "footballer_exp";
			TimeSpan time = TimeSpan.Parse(ticket["experience_time"], CultureInfo.InvariantCulture);
			State.User[kind + "_item_id"] = itemId;
			State.User[kind + "_up_time"] = DateTime.UtcNow.Add(time).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Uses a skill ball on a footballer: the skill of the ball (skills.item_id) goes into the
		/// slot the request names, which becomes the footballer's learned slot.
		/// </summary>
		private StatusCode GiveSkill(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			Dictionary<string, string> skill = m_master.Row("skills", "item_id", PlayerState.Long(request, "item_id").ToString(CultureInfo.InvariantCulture));
			long slot = PlayerState.Long(request, "skill_slot_number");
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			if (skill == null || slot < 1 || slot > 3)
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (!State.AddItem(PlayerState.Long(request, "item_id"), -1, 0))
			{
				return StatusCode.NOT_ENOUGH_ITEM_COUNT;
			}
			footballer["skill_id" + slot] = Number(skill, "id");
			footballer["skill_slot_number"] = slot;
			return StatusCode.SUCCESS;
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
		/// Coaching: the coach items named on a footballer ("item_ids": {item_id, cnt}) are used
		/// up. Each coach (the coaches row of its item) costs its club_money_cost in game points
		/// and gives its footballer_exp, times COACH_POSITIONMATCH_POINT_RATIO / 10 when the
		/// coach's position is 0 or the footballer's. His level follows his experience (the
		/// footballer_levels rows of his rarity).
		/// </summary>
		private StatusCode Coach(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			string pcId = PlayerState.Long(footballer, "footballer_id").ToString(CultureInfo.InvariantCulture);
			long position = Number(m_master.Row("pc_footballers", "id", pcId), "position_id");
			long cost = 0;
			long exp = 0;
			foreach (object item in PlayerState.ListOf(request, "item_ids") ?? new List<object>())
			{
				IDictionary ticket = (IDictionary)item;
				long cnt = PlayerState.Long(ticket, "cnt");
				Dictionary<string, string> coach = m_master.Row("coaches", "item_id", PlayerState.Long(ticket, "item_id").ToString(CultureInfo.InvariantCulture));
				if (coach == null)
				{
					return StatusCode.COACH_MASTER_NOT_MATCH;
				}
				if (PlayerState.Long(PlayerState.Find(State.List("user_item_stacks"), "item_id", PlayerState.Long(ticket, "item_id")), "cnt") < cnt)
				{
					return StatusCode.NOT_ENOUGH_ITEM_COUNT;
				}
				long each = Number(coach, "footballer_exp");
				if (Number(coach, "position_id") == 0 || Number(coach, "position_id") == position)
				{
					each = each * m_master.Constant("COACH_POSITIONMATCH_POINT_RATIO") / 10;
				}
				cost += Number(coach, "club_money_cost") * cnt;
				exp += each * cnt;
			}
			if (PlayerState.Long(State.User, "game_point") < cost)
			{
				return StatusCode.NOT_ENOUGH_GAME_POINT;
			}
			StatusCode used = UseCoach(request, reply);
			if (used != StatusCode.SUCCESS)
			{
				return used;
			}
			State.AddUser("game_point", -cost);

			AddExperience(footballer, exp);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Adds experience to a footballer; his level follows it (the footballer_levels rows of his
		/// rarity: a level's experience takes him to the next, and the level reached gives its
		/// bonus_point), level_experience is what he has into his level.
		/// </summary>
		private void AddExperience(IDictionary footballer, long exp)
		{
			long experience = PlayerState.Long(footballer, "level_experience") + exp;
			string pcId = PlayerState.Long(footballer, "footballer_id").ToString(CultureInfo.InvariantCulture);
			string rarity = Number(m_master.Row("pc_footballers", "id", pcId), "rarity_id").ToString(CultureInfo.InvariantCulture);
			long level = PlayerState.Long(footballer, "level");
			long need;
			Dictionary<string, string> next;
			while ((need = Number(m_master.Row("footballer_levels", "rarity_id", rarity, "level", level.ToString(CultureInfo.InvariantCulture)), "experience")) <= experience
				&& (next = m_master.Row("footballer_levels", "rarity_id", rarity, "level", (level + 1).ToString(CultureInfo.InvariantCulture))) != null)
			{
				experience -= need;
				level++;
				footballer["ability_bonus_point"] = PlayerState.Long(footballer, "ability_bonus_point") + Number(next, "bonus_point");
			}
			footballer["experience"] = PlayerState.Long(footballer, "experience") + exp;
			footballer["level"] = level;
			footballer["level_experience"] = experience;
		}

		/// <summary>
		/// Sells items and footballers ("sell_items": {target_type 1 item / 2 footballer,
		/// target_value, cnt}) for their sell price in game points (items.sell_price;
		/// pc_footballers.other_sell_price with the footballer_levels add_sell_price of his rarity
		/// and level) and medals (pc_footballers.other_sell_medal). A footballer is named by his
		/// pc_footballers id, as the client knows him (a scout's result, Player.mID): one of the
		/// club's footballers with that id who is in no deck is sold, else one of the club house's
		/// (the club house screen's sell mode).
		/// </summary>
		private StatusCode SellItem(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> sells = PlayerState.ListOf(request, "sell_items") ?? new List<object>();
			long price = 0;
			long medal = 0;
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
					IDictionary footballer = null;
					bool inDeck = false;
					foreach (object listed in State.List("user_footballers"))
					{
						IDictionary owned = (IDictionary)listed;
						if (PlayerState.Long(owned, "footballer_id") == value && footballer == null)
						{
							if (InDeck(PlayerState.Long(owned, "id")))
							{
								inDeck = true;
							}
							else
							{
								footballer = owned;
							}
						}
					}
					List<object> from = State.List("user_footballers");
					if (footballer == null)
					{
						from = State.List("user_footballer_stocks");
						footballer = PlayerState.Find(from, "footballer_id", value);
					}
					if (footballer == null)
					{
						return inDeck ? StatusCode.ITEM_CANNOT_SELL_ON_DECK : StatusCode.USER_FOOTBALLER_NOT_FOUND;
					}
					from.Remove(footballer);
					AddFootballerSale(value, PlayerState.Long(footballer, "level"), ref price, ref medal);
				}
			}
			State.AddUser("game_point", price);
			State.AddUser("medal", medal);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Adds what a footballer (a pc_footballers id) of that level sells for: his other_sell_price
		/// with the footballer_levels add_sell_price of his rarity and level, and his other_sell_medal.
		/// </summary>
		private void AddFootballerSale(long pcId, long level, ref long price, ref long medal)
		{
			Dictionary<string, string> row = m_master.Row("footballer_levels",
				"rarity_id", Cell("pc_footballers", pcId, "rarity_id").ToString(CultureInfo.InvariantCulture),
				"level", level.ToString(CultureInfo.InvariantCulture));
			price += Cell("pc_footballers", pcId, "other_sell_price") + Number(row, "add_sell_price");
			medal += Cell("pc_footballers", pcId, "other_sell_medal");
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
		/// footballers join the club. "receive_item_results" lists what was received; the club
		/// (user_footballers, user_teams, which the client takes as its whole list) comes back when
		/// a footballer joined, else null.
		/// </summary>
		private StatusCode ReceiveUserBoxItem(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> ids = PlayerState.ListOf(request, "ids") ?? new List<object> { request["id"] };
			List<object> results = new List<object>();
			List<object> boxes = State.List("user_boxes");
			bool joined = false;
			foreach (object id in ids)
			{
				IDictionary box = PlayerState.Find(boxes, "id", Convert.ToInt64(id, CultureInfo.InvariantCulture));
				if (box == null)
				{
					return StatusCode.ALREADY_RECEIVED;
				}
				boxes.Remove(box);
				results.Add(Give(PlayerState.Long(box, "target_type"), PlayerState.Long(box, "target_value"), PlayerState.Long(box, "cnt")));
				State.List("user_box_histories").Insert(0, new Dictionary<string, object> {
					{ "id", box["id"] },
					{ "type", (long)UserBoxScene.HistoriesType.RECEIPT },
					{ "present_reason_id", box["present_reason_id"] },
					{ "target_type", box["target_type"] },
					{ "target_value", box["target_value"] },
					{ "cnt", box["cnt"] },
					{ "received_at", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
				});
				joined |= PlayerState.Long(box, "target_type") != m_master.Constant("TARGET_TYPE_ITEM");
			}
			if (!joined)
			{
				reply["user_footballers"] = null;
				reply["user_teams"] = null;
			}
			reply["receive_item_results"] = results;
			reply["absorb_result"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Sells a present box entry: an item for its sell price times the count, a footballer (the
		/// entry's cnt is his level) as the footballers' sale does, points and medals. The reply
		/// reports the game points; the medals come back in its "user" block.
		/// </summary>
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
			long price = 0;
			long medal = 0;
			if (PlayerState.Long(box, "target_type") == m_master.Constant("TARGET_TYPE_ITEM"))
			{
				price = Cell("items", value, "sell_price") * PlayerState.Long(box, "cnt");
			}
			else
			{
				AddFootballerSale(value, PlayerState.Long(box, "cnt"), ref price, ref medal);
			}
			State.AddUser("game_point", price);
			State.AddUser("medal", medal);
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
			StatusCode paid = Pay(Number(shop, "cost_type"), cost * cnt);
			if (paid != StatusCode.SUCCESS)
			{
				return paid;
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
			reply["user_shops"] = UserShops();
			return StatusCode.SUCCESS;
		}

		/// <summary>The shop's items on sale now (UserShop entries: shop_item_id, the user's buy_count).</summary>
		private StatusCode GetUserShops(IDictionary request, Dictionary<string, object> reply)
		{
			reply["user_shops"] = UserShops();
			return StatusCode.SUCCESS;
		}

		private List<object> UserShops()
		{
			List<object> shops = new List<object>();
			foreach (Dictionary<string, string> row in OpenRows("shop_items"))
			{
				long id = Number(row, "id");
				IDictionary bought = PlayerState.Find(State.List("user_shops"), "shop_item_id", id);
				shops.Add(new Dictionary<string, object> { { "shop_item_id", id }, { "buy_count", PlayerState.Long(bought, "buy_count") } });
			}
			return shops;
		}

		/// <summary>The rows of a master table open now: start_at has come and end_at not yet.</summary>
		private IEnumerable<Dictionary<string, string>> OpenRows(string table)
		{
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			foreach (Dictionary<string, string> row in m_master.TableRows(table))
			{
				if (string.CompareOrdinal(row["start_at"], now) <= 0 && string.CompareOrdinal(now, row["end_at"]) < 0)
				{
					yield return row;
				}
			}
		}

		/// <summary>
		/// The medal exchanges open now with the user's exchange counts: UserExchanges entries
		/// (exchange_medal_id, now_exchange_count); the counts are kept in the state's
		/// "exchange_medal_counts" ({id: count}).
		/// </summary>
		private StatusCode GetUserExchanges(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> exchanges = new List<object>();
			IDictionary counts = State["exchange_medal_counts"] as IDictionary;
			foreach (Dictionary<string, string> row in OpenRows("exchange_medals"))
			{
				exchanges.Add(new Dictionary<string, object> {
					{ "exchange_medal_id", Number(row, "id") },
					{ "now_exchange_count", PlayerState.Long(counts, row["id"]) },
				});
			}
			reply["user_exchanges"] = exchanges;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Exchanges medals for "cnt" times the exchange_item of an exchange_medals row, at
		/// exchange_num medals each, within the row's limit_number (0: no limit) of exchanges; the
		/// reply's user reports the medals left.
		/// </summary>
		private StatusCode ExchangeMedalItem(IDictionary request, Dictionary<string, object> reply)
		{
			string id = PlayerState.Long(request, "id").ToString(CultureInfo.InvariantCulture);
			Dictionary<string, string> exchange = m_master.Row("exchange_medals", "id", id);
			long cnt = Math.Max(1, PlayerState.Long(request, "cnt"));
			IDictionary counts = State["exchange_medal_counts"] as IDictionary;
			if (counts == null)
			{
				counts = new Dictionary<string, object>();
				State["exchange_medal_counts"] = counts;
			}
			if (exchange == null)
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (Number(exchange, "limit_number") > 0 && PlayerState.Long(counts, id) + cnt > Number(exchange, "limit_number"))
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (!State.AddUser("medal", -Number(exchange, "exchange_num") * cnt))
			{
				return StatusCode.NOT_ENOUGH_MEDAL;
			}
			counts[id] = PlayerState.Long(counts, id) + cnt;
			List<object> items = MiniJSON.Json.Deserialize(exchange["exchange_item"]) as List<object> ?? new List<object>();
			for (long i = 0; i < cnt; i++)
			{
				foreach (object item in items)
				{
					IDictionary award = (IDictionary)item;
					Give(PlayerState.Long(award, "target_type"), PlayerState.Long(award, "target_value"), PlayerState.Long(award, "cnt"));
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>The ticket exchanges open now, with the user's exchange counts.</summary>
		private StatusCode GetUserExchangeTickets(IDictionary request, Dictionary<string, object> reply)
		{
			reply["user_exchange_tickets"] = UserExchangeTickets();
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// UserExchangeTickets entries (exchange_ticket_id, now_exchange_count) of the
		/// exchange_tickets rows open now; the counts are kept in the state's
		/// "exchange_ticket_counts" ({id: count}).
		/// </summary>
		private List<object> UserExchangeTickets()
		{
			List<object> tickets = new List<object>();
			IDictionary counts = State["exchange_ticket_counts"] as IDictionary;
			foreach (Dictionary<string, string> row in OpenRows("exchange_tickets"))
			{
				tickets.Add(new Dictionary<string, object> {
					{ "exchange_ticket_id", Number(row, "id") },
					{ "now_exchange_count", PlayerState.Long(counts, row["id"]) },
				});
			}
			return tickets;
		}

		/// <summary>
		/// Exchanges "cnt" times: each takes exchange_num of the row's ticket item and gives its
		/// exchange_item; "exchange_results" reports each gift (5 an item, 1 a footballer who joins
		/// the club).
		/// </summary>
		private StatusCode ExchangeTicketItem(IDictionary request, Dictionary<string, object> reply)
		{
			string id = PlayerState.Long(request, "id").ToString(CultureInfo.InvariantCulture);
			Dictionary<string, string> exchange = m_master.Row("exchange_tickets", "id", id);
			long cnt = Math.Max(1, PlayerState.Long(request, "cnt"));
			IDictionary counts = State["exchange_ticket_counts"] as IDictionary;
			if (counts == null)
			{
				counts = new Dictionary<string, object>();
				State["exchange_ticket_counts"] = counts;
			}
			if (exchange == null)
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (Number(exchange, "limit_number") > 0 && PlayerState.Long(counts, id) + cnt > Number(exchange, "limit_number"))
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			if (!State.AddItem(Number(exchange, "exchange_ticket_item_id"), -Number(exchange, "exchange_num") * cnt, 0))
			{
				return StatusCode.NOT_ENOUGH_ITEM_COUNT;
			}
			List<object> results = new List<object>();
			List<object> items = MiniJSON.Json.Deserialize(exchange["exchange_item"]) as List<object> ?? new List<object>();
			for (long i = 0; i < cnt; i++)
			{
				foreach (object item in items)
				{
					IDictionary award = (IDictionary)item;
					IDictionary got = Give(PlayerState.Long(award, "target_type"), PlayerState.Long(award, "target_value"), PlayerState.Long(award, "cnt"));
					results.Add(new Dictionary<string, object> {
						{ "exchange_result", PlayerState.Long(got, "target_type") == m_master.Constant("TARGET_TYPE_ITEM") ? 5L : 1L },
						{ "target_type", got["target_type"] },
						{ "target_value", got["target_value"] },
						{ "cnt", got["cnt"] },
					});
				}
			}
			counts[id] = PlayerState.Long(counts, id) + cnt;
			reply["exchange_results"] = results;
			reply["user_exchange_tickets"] = UserExchangeTickets();
			return StatusCode.SUCCESS;
		}

		/// <summary>The payloads CreatePayload issued and no purchase has used yet, with the iap shop item each was issued for.</summary>
		private readonly Dictionary<string, long> m_payloads = new Dictionary<string, long>();

		/// <summary>A payload for a store purchase of "iap_shop_item_id" (the store hands it back in the purchase).</summary>
		private StatusCode CreatePayload(IDictionary request, Dictionary<string, object> reply)
		{
			string payload = Guid.NewGuid().ToString("N");
			m_payloads[payload] = PlayerState.Long(request, "iap_shop_item_id");
			reply["payload"] = payload;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A Google Play purchase ("signed_purchase_json", the store's purchase record): accepted only
		/// with a payload CreatePayload issued for the pack of its productId and not used before. Gives
		/// the pack's quantity as paid coins and its additions on sale now (iap_shop_item_additions;
		/// the free-coin item as free coins); the reply lists the additions, its user the new coins.
		/// </summary>
		private StatusCode PurchaseMoneyGoogleplay(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary purchase = MiniJSON.Json.Deserialize(request["signed_purchase_json"] as string ?? "") as IDictionary;
			string payload = purchase == null ? null : purchase["developerPayload"] as string;
			long iapShopItemId;
			if (payload == null || !m_payloads.TryGetValue(payload, out iapShopItemId))
			{
				return StatusCode.INVALID_TRANSACTION_PARAM;
			}
			Dictionary<string, string> pack = m_master.Row("iap_shop_items", "id", iapShopItemId.ToString(CultureInfo.InvariantCulture));
			if (pack == null || pack["product_type"] != purchase["productId"] as string)
			{
				return StatusCode.INVALID_TRANSACTION_PARAM;
			}
			m_payloads.Remove(payload);
			State.AddUser("toll_money", Number(pack, "quantity"));
			List<object> additions = new List<object>();
			foreach (Dictionary<string, string> row in OpenRows("iap_shop_item_additions"))
			{
				if (Number(row, "iap_shop_item_id") == iapShopItemId)
				{
					foreach (object item in MiniJSON.Json.Deserialize(row["shop_addition_items"]) as List<object> ?? new List<object>())
					{
						IDictionary award = (IDictionary)item;
						Give(PlayerState.Long(award, "target_type"), PlayerState.Long(award, "target_value"), PlayerState.Long(award, "cnt"));
						additions.Add(award);
					}
				}
			}
			reply["iap_shop_item_additions"] = additions;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The other store paths (App Store, purchase status): no purchase of paid coins is accepted
		/// through them.
		/// </summary>
		private StatusCode RefusePurchase(IDictionary request, Dictionary<string, object> reply)
		{
			return StatusCode.INVALID_TRANSACTION_PARAM;
		}

		/// <summary>
		/// Draws from the seeded pool of the request's gacha_schedule_id ("gacha_pool" in the
		/// state: cost_type, cost_value, draws, units of {target_type, target_value, cnt}): pays
		/// the cost, draws "draws" units with the seeded random sequence, gives them, and counts the
		/// play in user_gachas. A schedule with retries (gacha_schedules.retry_num) keeps the draw
		/// pending instead ("retry_gacha_status", under a transaction_key): the same key draws again
		/// without paying, up to retry_num times, and CancelRetryGacha takes the draw.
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
			long retries = Number(m_master.Row("gacha_schedules", "id", scheduleId.ToString(CultureInfo.InvariantCulture)), "retry_num");
			IDictionary pending = PendingRetry(request);
			if (pending != null && PlayerState.Long(pending, "retry_num") >= retries)
			{
				return StatusCode.GACHA_UPPER_LIMIT_NUMBER_RETRY;
			}
			StatusCode paid = pending != null ? StatusCode.SUCCESS : Pay(PlayerState.Long(pool, "cost_type"), PlayerState.Long(pool, "cost_value"));
			if (paid != StatusCode.SUCCESS)
			{
				return paid;
			}
			List<object> units = PlayerState.ListOf(pool, "units");
			List<object> results = new List<object>();
			for (long i = 0; i < Math.Max(1, PlayerState.Long(pool, "draws")); i++)
			{
				IDictionary unit = (IDictionary)units[State.Random(units.Count)];
				results.Add(new Dictionary<string, object> {
					{ "gacha_result", m_master.Constant(PlayerState.Long(unit, "target_type") == m_master.Constant("TARGET_TYPE_ITEM") ? "ADD_ITEM_TO_STAKS" : "ADD_FOOTBALLER_TO_USER_FOOTBALLER") },
					{ "target_type", PlayerState.Long(unit, "target_type") },
					{ "target_value", PlayerState.Long(unit, "target_value") },
					{ "cnt", PlayerState.Long(unit, "cnt") },
					{ "user_box_id", null },
				});
			}

			if (retries > 0)
			{
				if (pending == null)
				{
					pending = new Dictionary<string, object> {
						{ "gacha_schedule_id", scheduleId },
						{ "transaction_key", Guid.NewGuid().ToString("N") },
						{ "retry_num", 0L },
						{ "retry_end_time", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
					};
					State["retry_gacha_status"] = pending;
				}
				else
				{
					pending["retry_num"] = PlayerState.Long(pending, "retry_num") + 1;
				}
				pending["gacha_results"] = results;
				reply["gacha_results"] = results;
				reply["transaction_key"] = pending["transaction_key"];
				reply["retry_end_time"] = pending["retry_end_time"];
				reply["retry_num"] = pending["retry_num"];
				return StatusCode.SUCCESS;
			}
			reply["gacha_results"] = GiveDrawn(scheduleId, results, pool);
			reply["transaction_key"] = null;
			reply["retry_end_time"] = null;
			reply["retry_num"] = 0L;
			return StatusCode.SUCCESS;
		}

		/// <summary>The pending retry draw of the request's transaction_key and gacha_schedule_id, or null.</summary>
		private IDictionary PendingRetry(IDictionary request)
		{
			IDictionary pending = State["retry_gacha_status"] as IDictionary;
			if (pending == null || PlayerState.Long(pending, "gacha_schedule_id") != PlayerState.Long(request, "gacha_schedule_id")
				|| !Equals(pending["transaction_key"], request["transaction_key"]))
			{
				return null;
			}
			return pending;
		}

		/// <summary>
		/// Takes a pending retry draw (PlayGacha of a schedule with retries): its footballers and
		/// items are given, the play is counted, and no retry is pending any more.
		/// </summary>
		private StatusCode CancelRetryGacha(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary pending = PendingRetry(request);
			if (pending == null)
			{
				return StatusCode.GACHA_EXPIRED_RETRY;
			}
			long scheduleId = PlayerState.Long(request, "gacha_schedule_id");
			IDictionary pool = ((IDictionary)State["gacha_pool"])[scheduleId.ToString(CultureInfo.InvariantCulture)] as IDictionary;
			reply["gacha_results"] = GiveDrawn(scheduleId, PlayerState.ListOf(pending, "gacha_results"), pool);
			State["retry_gacha_status"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Gives the drawn results of a scout (their gacha_result says where each went), counts
		/// the play in user_gachas and records each result in the scout history.
		/// </summary>
		private List<object> GiveDrawn(long scheduleId, List<object> results, IDictionary pool)
		{
			List<object> gachas = State.List("user_gachas");
			IDictionary played = PlayerState.Find(gachas, "gacha_schedule_id", scheduleId);
			if (played == null)
			{
				played = new Dictionary<string, object> { { "gacha_schedule_id", scheduleId }, { "step", 1L }, { "play_total", 0L } };
				gachas.Add(played);
			}
			played["play_total"] = PlayerState.Long(played, "play_total") + 1;

			foreach (object result in results)
			{
				IDictionary got = (IDictionary)result;
				Give(PlayerState.Long(got, "target_type"), PlayerState.Long(got, "target_value"), PlayerState.Long(got, "cnt"));
				State.List("gacha_histories").Insert(0, new Dictionary<string, object> {
					{ "gacha_schedule_id", scheduleId },
					{ "step", played["step"] },
					{ "target_type", got["target_type"] },
					{ "target_value", got["target_value"] },
					{ "cnt", got["cnt"] },
					{ "cost_type", PlayerState.Long(pool, "cost_type") },
					{ "cost_value", PlayerState.Long(pool, "cost_value") },
					{ "created", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
				});
			}
			return results;
		}

		/// <summary>
		/// Receives the award of a fulfilled achievement (get_achievements status 2 becomes 3,
		/// received): the award_items of its achievements row are given and reported in
		/// "award_results". A received one answers ALREADY_RECEIVED, any other
		/// REQUIREMENTS_NOT_ACHIEVED.
		/// </summary>
		private StatusCode ReceiveAchievementAward(IDictionary request, Dictionary<string, object> reply)
		{
			long id = PlayerState.Long(request, "achievement_id");
			IDictionary achievement = PlayerState.Find(State.List("get_achievements"), "id", id);
			Dictionary<string, string> row = m_master.Row("achievements", "id", id.ToString(CultureInfo.InvariantCulture));
			if (achievement != null && PlayerState.Long(achievement, "achievement_status") == 3)
			{
				return StatusCode.ALREADY_RECEIVED;
			}
			if (achievement == null || row == null || PlayerState.Long(achievement, "achievement_status") != 2)
			{
				return StatusCode.REQUIREMENTS_NOT_ACHIEVED;
			}
			List<object> results = new List<object>();
			foreach (object item in MiniJSON.Json.Deserialize(row["award_items"]) as List<object> ?? new List<object>())
			{
				IDictionary award = (IDictionary)item;
				results.Add(Give(PlayerState.Long(award, "target_type"), PlayerState.Long(award, "target_value"), PlayerState.Long(award, "cnt")));
			}
			achievement["achievement_status"] = 3L;
			achievement["last_updated"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			reply["award_results"] = results;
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

		/// <summary>
		/// A training's start: a transaction key, which the server keeps for the save
		/// ("training_transaction_key"), and the hash of the master versions the request names
		/// ("data_name:version;" each) that the save is sent against.
		/// </summary>
		private StatusCode StartTraining(IDictionary request, Dictionary<string, object> reply)
		{
			System.Text.StringBuilder hash = new System.Text.StringBuilder();
			foreach (object version in PlayerState.ListOf(request, "master_versions") ?? new List<object>())
			{
				hash.Append(((IDictionary)version)["data_name"]).Append(':').Append(PlayerState.Long((IDictionary)version, "version")).Append(';');
			}
			reply["master_versions_hash"] = hash.ToString();
			Transaction(request, reply);
			State["training_transaction_key"] = reply["transaction_key"];
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A training's save names the transaction key of the last start, once: another key, or a
		/// second save of that start, is not found.
		/// </summary>
		private bool EndTraining(IDictionary request)
		{
			if (State["training_transaction_key"] == null || !Equals(State["training_transaction_key"], request["transaction_key"]))
			{
				return false;
			}
			State["training_transaction_key"] = null;
			return true;
		}

		/// <summary>
		/// A daily game of the day's type ("daily_training_game_type"); another type is refused as
		/// an invalid request (the client reads it as the day's schedule having changed).
		/// </summary>
		private StatusCode StartDailyTraining(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(request, "daily_training_game_type") != Convert.ToInt64(State["daily_training_game_type"], CultureInfo.InvariantCulture))
			{
				return StatusCode.INVALID_REQUEST_BODY;
			}
			return StartTraining(request, reply);
		}

		/// <summary>
		/// The points of a daily game (the sum of its results' earn_point) add to the day's total;
		/// the day's best is the best game. The reply returns the game's status. It names its
		/// start's key (EndTraining).
		/// </summary>
		private StatusCode SaveDailyTraining(IDictionary request, Dictionary<string, object> reply)
		{
			if (!EndTraining(request))
			{
				return StatusCode.TRANSACTION_NOT_FOUND;
			}
			long points = 0;
			foreach (object result in PlayerState.ListOf(request, "daily_training_results") ?? new List<object>())
			{
				points += PlayerState.Long((IDictionary)result, "earn_point");
			}
			long total = Convert.ToInt64(State["daily_total_point"], CultureInfo.InvariantCulture) + points;
			long max = Math.Max(Convert.ToInt64(State["daily_max_point"], CultureInfo.InvariantCulture), points);
			State["daily_total_point"] = total;
			State["daily_max_point"] = max;
			reply["total_point"] = total;
			reply["max_point"] = max;
			object status = request["daily_training_status"];
			reply["daily_training_status"] = status is string ? MiniJSON.Json.Deserialize((string)status) : status;
			reply["transaction_status"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// An individual training of the user's footballer: not one who is abroad; it pays one
		/// training point (INDIVIDUAL_TRAINING_COST). The footballers' boost item it names is kept for
		/// its save ("individual_training_items").
		/// </summary>
		private StatusCode StartIndividualTraining(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			if (PlayerState.Long(footballer, "other_abroad") != 0)
			{
				return StatusCode.CANNOT_TRAINING_ON_ABROAD;
			}
			if (!State.AddUser("training_point", -INDIVIDUAL_TRAINING_COST))
			{
				return StatusCode.NOT_ENOUGH_TRAINING_POINT;
			}
			State["individual_training_items"] = new Dictionary<string, object> { { "footballer_exp_item_id", request["footballer_exp_item_id"] } };
			return StartTraining(request, reply);
		}

		private const long INDIVIDUAL_TRAINING_COST = 1;

		/// <summary>
		/// The save of an individual training: the footballer gains the game's points (the sum of
		/// its results' earn_point) as experience, at rates of 1, times the boost its start named
		/// (Boosted); the reply returns him after it with the start's cost. It names its start's key
		/// (EndTraining).
		/// </summary>
		private StatusCode SaveIndividualTraining(IDictionary request, Dictionary<string, object> reply)
		{
			if (!EndTraining(request))
			{
				return StatusCode.TRANSACTION_NOT_FOUND;
			}
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			long points = 0;
			foreach (object result in PlayerState.ListOf(request, "individual_training_results") ?? new List<object>())
			{
				points += PlayerState.Long((IDictionary)result, "earn_point");
			}
			points = Boosted((IDictionary)State["individual_training_items"], "footballer_exp", points);
			AddExperience(footballer, points);
			reply["user_footballer"] = footballer;
			reply["cost"] = INDIVIDUAL_TRAINING_COST;
			reply["training_num"] = 1L;
			reply["level_rate"] = 1L;
			reply["grade_rate"] = 1L;
			reply["campaign_rate"] = 1L;
			reply["add_footballer_exp"] = points;
			reply["add_club_exp"] = 0L;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// An entire training pays the training points of its entire_trainings row and draws the
		/// slot: a miss (0) or a position (1 FW, 2 MF, 3 DF, 4 GK). Every footballer who is not
		/// abroad gains the row's all_footballer_exp_min, those of the drawn position twice that;
		/// the club gains the row's club_exp in supporters, each times the boost the request names
		/// (Boosted). The reply returns the footballers after it; the client picks the one it shows
		/// for a position (slot_user_footballer_id 0).
		/// </summary>
		private StatusCode SaveEntireTraining(IDictionary request, Dictionary<string, object> reply)
		{
			Dictionary<string, string> training = m_master.Row("entire_trainings", "id", PlayerState.Long(request, "entire_training_id").ToString(CultureInfo.InvariantCulture));
			if (training == null)
			{
				return StatusCode.ENTIRE_TRAINING_MASTER_NOT_MATCH;
			}
			if (!State.AddUser("training_point", -Number(training, "training_point_cost")))
			{
				return StatusCode.NOT_ENOUGH_TRAINING_POINT;
			}
			long slot = State.Random(5);
			long exp = Boosted(request, "footballer_exp", Number(training, "all_footballer_exp_min"));
			foreach (object entry in State.List("user_footballers"))
			{
				IDictionary footballer = (IDictionary)entry;
				if (PlayerState.Long(footballer, "other_abroad") == 0)
				{
					long position = Number(m_master.Row("pc_footballers", "id", PlayerState.Long(footballer, "footballer_id").ToString(CultureInfo.InvariantCulture)), "position_id");
					AddExperience(footballer, position == slot ? exp * 2 : exp);
				}
			}
			AddClubExp(Boosted(request, "club_exp", Number(training, "club_exp")));
			reply["slot_result"] = slot;
			reply["slot_user_footballer_id"] = 0L;
			reply["get_items"] = new List<object>();
			reply["result_drop_items"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A gain of kind ("footballer_exp", "club_exp", "guild_point") times the experience_value of
		/// the exp ticket the request names (&lt;kind&gt;_item_id) while the user's boost of that
		/// ticket (UseExpTicket) runs.
		/// </summary>
		private long Boosted(IDictionary request, string kind, long gain)
		{
			long itemId = PlayerState.Long(request, kind + "_item_id");
			Dictionary<string, string> ticket = m_master.Row("experience_tickets", "item_id", itemId.ToString(CultureInfo.InvariantCulture));
			string until = State.User[kind + "_up_time"] as string;
			if (ticket == null || itemId != PlayerState.Long(State.User, kind + "_item_id") || until == null
				|| DateTime.Parse(until, CultureInfo.InvariantCulture) <= DateTime.UtcNow)
			{
				return gain;
			}
			return (long)(gain * double.Parse(ticket["experience_value"], CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The club's experience is its supporters: the level rises while the supporters of the
		/// level reach the club_levels row's supporter_cnt (and a next level exists). A disciple's
		/// awards of the levels reached go to the present box.
		/// </summary>
		private void AddClubExp(long exp)
		{
			State.AddUser("supporter_cnt", exp);
			State.AddUser("level_supporter_cnt", exp);
			long level = PlayerState.Long(State.User, "level");
			long need;
			while ((need = Cell("club_levels", level, "supporter_cnt")) > 0 && PlayerState.Long(State.User, "level_supporter_cnt") >= need
				&& m_master.Row("club_levels", "id", (level + 1).ToString(CultureInfo.InvariantCulture)) != null)
			{
				State.AddUser("level_supporter_cnt", -need);
				level++;
			}
			if (State["teacher_user"] != null)
			{
				BoxTeacherAwards(TeacherAwardData.AWARD_TYPE.DISCIPLE, PlayerState.Long(State.User, "level"), level);
			}
			State.User["level"] = level;
		}

		/// <summary>
		/// Study abroad: the reply's item stacks are the abroad passes ("abroad_ticket_item_id"),
		/// which the client counts.
		/// </summary>
		private StatusCode AbroadTickets(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> tickets = new List<object>();
			IDictionary stack = PlayerState.Find(State.List("user_item_stacks"), "item_id", Convert.ToInt64(State["abroad_ticket_item_id"], CultureInfo.InvariantCulture));
			if (stack != null)
			{
				tickets.Add(stack);
			}
			reply["user_item_stacks"] = tickets;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Sends a footballer who is neither abroad nor in a deck abroad in a slot: pays the
		/// passes of the abroad_trainings row and records the stay (user_abroads) until its end.
		/// </summary>
		private StatusCode UseAbroadTicket(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary footballer = Footballer(request);
			if (footballer == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			if (PlayerState.Long(footballer, "other_abroad") != 0)
			{
				return StatusCode.CANNOT_ABROAD_ON_ABROAD;
			}
			if (InDeck(PlayerState.Long(footballer, "id")))
			{
				return StatusCode.CANNOT_ABROAD_ON_DECK;
			}
			Dictionary<string, string> training = m_master.Row("abroad_trainings", "id", PlayerState.Long(request, "abroad_training_id").ToString(CultureInfo.InvariantCulture));
			if (training == null)
			{
				return StatusCode.ABROAD_MASTER_NOT_MATCH;
			}
			if (!State.AddItem(Convert.ToInt64(State["abroad_ticket_item_id"], CultureInfo.InvariantCulture), -Number(training, "ticket_cnt"), 0))
			{
				return StatusCode.NOT_ENOUGH_ABROAD_TICKET;
			}
			footballer["other_abroad"] = 1L;
			State.List("user_abroads").Add(new Dictionary<string, object> {
				{ "abroad_slot", PlayerState.Long(request, "abroad_slot") },
				{ "user_footballer_id", PlayerState.Long(footballer, "id") },
				{ "abroad_training_id", PlayerState.Long(request, "abroad_training_id") },
				{ "abroad_end_time", DateTime.Now.AddMinutes(Number(training, "time")).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			});
			reply["user_footballer"] = footballer;
			return AbroadTickets(request, reply);
		}

		/// <summary>
		/// Brings back the footballer of an abroad slot with the experience of his training, once
		/// his stay has ended (abroad_end_time); before, the request is refused as invalid.
		/// </summary>
		private StatusCode GetAbroadFootballer(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> abroads = State.List("user_abroads");
			IDictionary abroad = PlayerState.Find(abroads, "abroad_slot", PlayerState.Long(request, "abroad_slot"));
			if (abroad == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			if (DateTime.Parse((string)abroad["abroad_end_time"], CultureInfo.InvariantCulture) > DateTime.Now)
			{
				return StatusCode.INVALID_REQUEST_BODY;
			}
			abroads.Remove(abroad);
			IDictionary footballer = PlayerState.Find(State.List("user_footballers"), "id", PlayerState.Long(abroad, "user_footballer_id"));
			footballer["other_abroad"] = 0L;
			AddExperience(footballer, Cell("abroad_trainings", PlayerState.Long(abroad, "abroad_training_id"), "footballer_exp"));
			reply["user_footballer"] = footballer;
			reply["footballer_exp_campaign_coefficient"] = 1L;
			return AbroadTickets(request, reply);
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

		/// <summary>Moves the user at the tutorial step "from" on to the step "to" that the request saves.</summary>
		private void AdvanceTutorial(string from, string to)
		{
			if (PlayerState.Long(State.User, "tutorial_status") == TutorialId(from))
			{
				SetTutorial(to);
			}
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

		/// <summary>
		/// Pays in game points (1), coins, free ones first (2), or medals (3); the status names the
		/// currency that is short.
		/// </summary>
		private StatusCode Pay(long costType, long cost)
		{
			switch (costType)
			{
				case 1:
					return State.AddUser("game_point", -cost) ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_GAME_POINT;
				case 2:
					long free = Math.Min(cost, PlayerState.Long(State.User, "free_money"));
					if (PlayerState.Long(State.User, "toll_money") < cost - free)
					{
						return StatusCode.NOT_ENOUGH_MONEY;
					}
					State.AddUser("free_money", -free);
					State.AddUser("toll_money", -(cost - free));
					return StatusCode.SUCCESS;
				case 3:
					return State.AddUser("medal", -cost) ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_MEDAL;
				default:
					return cost == 0 ? StatusCode.SUCCESS : StatusCode.NOT_ENOUGH_MONEY;
			}
		}

		/// <summary>
		/// Gives an item (TARGET_TYPE_ITEM) or a new footballer (TARGET_TYPE_PC_FOOTBALLER, cnt
		/// times) and returns the GetItem entry that reports it (sent to the item stacks or to the
		/// club). The items that stand for the user's money, coins and medals add to those.
		/// </summary>
		private IDictionary Give(long targetType, long targetValue, long cnt)
		{
			string[] funds = { "GAME_POINT_ITEM_ID", "game_point", "FREE_MONEY_ITEM_ID", "free_money", "TOLL_MONEY_ITEM_ID", "toll_money", "MEDAL_ITEM_ID", "medal", "GUILD_POINT_ITEM_ID", "guild_point" };
			int fund = 0;
			while (fund < funds.Length && !(targetType == m_master.Constant("TARGET_TYPE_ITEM") && targetValue == m_master.Constant(funds[fund])))
			{
				fund += 2;
			}
			long isNew = 0;
			if (fund < funds.Length)
			{
				State.AddUser(funds[fund + 1], cnt);
			}
			else if (targetType == m_master.Constant("TARGET_TYPE_ITEM"))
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
				{ "get_result", (long)(targetType == m_master.Constant("TARGET_TYPE_ITEM") ? GetItem.SendType.POSSESSION_ITEM : GetItem.SendType.PLAYER_FRAME) },
				{ "target_type", targetType },
				{ "target_value", targetValue },
				{ "cnt", cnt },
				{ "is_new_footballer", isNew },
			};
		}

		/// <summary>
		/// A new footballer at level 1 with the skills and the trade flag of its pc_footballers row;
		/// his ability_* (what he has beyond the row's abilities) are 0.
		/// </summary>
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
					if (cell.Key.StartsWith("ability_", StringComparison.Ordinal) || cell.Key.StartsWith("skill_id", StringComparison.Ordinal) || cell.Key == "setplay_skill_id" || cell.Key == "other_can_trade")
					{
						footballer[cell.Key] = cell.Key.StartsWith("ability_", StringComparison.Ordinal) ? 0L : Number(row, cell.Key);
					}
				}
			}
			return footballer;
		}

		/// <summary>Rows of a present box history page (user_box_histories, newest first).</summary>
		private const int USER_BOX_HISTORY_PAGE = 20;

		/// <summary>
		/// One page ("page", from 1) of a history list, newest first, count rows a page: the rows,
		/// now_page, max_page (0 when there is none) and count_per_page.
		/// </summary>
		private static void HistoryPage(List<object> rows, IDictionary request, int count, string key, Dictionary<string, object> reply)
		{
			long maxPage = (rows.Count + count - 1) / count;
			long page = Math.Max(1, Math.Min(PlayerState.Long(request, "page"), maxPage));
			reply[key] = rows.GetRange((int)((page - 1) * count), (int)Math.Min(count, rows.Count - (page - 1) * count));
			reply["now_page"] = maxPage == 0 ? 0L : page;
			reply["max_page"] = maxPage;
			reply["count_per_page"] = (long)count;
		}

		/// <summary>The scout history (gacha_histories, which PlayGacha records), GACHA_HISTORY_NUMBER a page.</summary>
		private StatusCode GetGachaHistories(IDictionary request, Dictionary<string, object> reply)
		{
			HistoryPage(State.List("gacha_histories"), request, (int)m_master.Constant("GACHA_HISTORY_NUMBER"), "gacha_histories", reply);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The present box history of the request's type (receipts, which ReceiveUserBoxItem
		/// records, or dispatches), with that history's counts: its rows and its footballers' rows.
		/// </summary>
		private StatusCode GetUserBoxHistories(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> rows = State.List("user_box_histories").FindAll(row => PlayerState.Long((IDictionary)row, "type") == PlayerState.Long(request, "type"));
			HistoryPage(rows, request, USER_BOX_HISTORY_PAGE, "user_box_histories", reply);
			reply["total_count"] = (long)rows.Count;
			reply["footballer_count"] = (long)rows.FindAll(row => PlayerState.Long((IDictionary)row, "target_type") == m_master.Constant("TARGET_TYPE_PC_FOOTBALLER")).Count;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Refills the box scout of the request's gacha_schedule_id: the user's remaining count of
		/// each rarity goes back to its gacha_schedules amount.
		/// </summary>
		private StatusCode ResetBoxGacha(IDictionary request, Dictionary<string, object> reply)
		{
			long scheduleId = PlayerState.Long(request, "gacha_schedule_id");
			Dictionary<string, string> schedule = m_master.Row("gacha_schedules", "id", scheduleId.ToString(CultureInfo.InvariantCulture));
			IDictionary played = PlayerState.Find(State.List("user_gachas"), "gacha_schedule_id", scheduleId);
			if (schedule == null || played == null)
			{
				return StatusCode.GACHA_MASTER_NOT_MATCH;
			}
			foreach (string rarity in new[] { "rare1", "rare2", "rare3", "rare4", "rare5", "rare6", "rare7", "rare7s" })
			{
				played[rarity + "_num"] = Number(schedule, rarity + "_amount");
			}
			return StatusCode.SUCCESS;
		}
	}
}
