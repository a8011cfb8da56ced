// Stand-in of the game's server: the handlers of the community paths (friends, teacher and
// disciples, trade, union, notices). It is not the real server; it keeps the relations the replies
// report and refuses what those replies' status codes name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Network;

namespace LocalServer
{
	internal sealed partial class Api
	{
		// OtherUser.friendship as the lists carry it: a request the player sent, one the player
		// received, a friend (FriendList.OtherUserUtil.IsFriendship reads 3).
		private const long FRIENDSHIP_INVITING = 1;
		private const long FRIENDSHIP_INVITED = 2;
		private const long FRIENDSHIP_FRIEND = 3;

		//------------------------------------------------------------------------------
		// Friends
		//------------------------------------------------------------------------------

		/// <summary>
		/// A friend request to another user the server knows ("other_users"): it joins "inviting".
		/// A user the server does not know (the player included) is USER_NOT_FOUND.
		/// </summary>
		private StatusCode ProposeFriendships(IDictionary request, Dictionary<string, object> reply)
		{
			long userId = PlayerState.Long(request, "user_id");
			IDictionary other = FindOtherUser(userId);
			if (other == null)
			{
				return StatusCode.USER_NOT_FOUND;
			}
			if (FindFriend("friends", userId) != null)
			{
				return StatusCode.ALREADY_FRIEND;
			}
			if (FindFriend("inviting", userId) != null || FindFriend("invited", userId) != null)
			{
				return StatusCode.ALREADY_INVITED;
			}
			State.List("inviting").Add(NewFriend(other, FRIENDSHIP_INVITING));
			return StatusCode.SUCCESS;
		}

		/// <summary>A request the player received becomes a friendship with the chat room named.</summary>
		private StatusCode AcceptFriendshipProposals(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary invited = FindFriend("invited", PlayerState.Long(request, "user_id"));
			if (invited == null)
			{
				return StatusCode.INCONSISTENT;
			}
			State.List("invited").Remove(invited);
			IDictionary other = (IDictionary)invited["other_user"];
			other["friendship"] = FRIENDSHIP_FRIEND;
			other["friend_chat_room_no"] = request["friend_chat_room_no"];
			State.List("friends").Add(invited);
			return StatusCode.SUCCESS;
		}

		/// <summary>A request the player received is turned down: it leaves "invited".</summary>
		private StatusCode DeclineFriendshipProposals(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveFriend("invited", PlayerState.Long(request, "user_id"));
		}

		/// <summary>A request the player sent is taken back: it leaves "inviting".</summary>
		private StatusCode WithdrawFriendshipProposals(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveFriend("inviting", PlayerState.Long(request, "user_id"));
		}

		/// <summary>A friendship ends: the friend leaves "friends".</summary>
		private StatusCode CancelFriendships(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveFriend("friends", PlayerState.Long(request, "user_id"));
		}

		/// <summary>
		/// The users the player may ask to be friends: those the server knows that are in none of the
		/// player's friend lists and match the search ("type" a FriendList.SearchSetting.Type, "value"):
		/// the invitation id searched for; no search (NONE) finds them all.
		/// </summary>
		private StatusCode GetFriendCandidates(IDictionary request, Dictionary<string, object> reply)
		{
			FriendList.SearchSetting.Type type = (FriendList.SearchSetting.Type)PlayerState.Long(request, "type");
			string value = Convert.ToString(request["value"], CultureInfo.InvariantCulture) ?? "";
			List<object> candidates = new List<object>();
			foreach (object entry in State.List("other_users"))
			{
				IDictionary user = (IDictionary)entry;
				long userId = PlayerState.Long(user, "user_id");
				if (FindFriend("friends", userId) != null || FindFriend("inviting", userId) != null || FindFriend("invited", userId) != null)
				{
					continue;
				}
				if (type == FriendList.SearchSetting.Type.NONE
					|| (type == FriendList.SearchSetting.Type.INVITATION_ID && PlayerState.Long(user, "invitation_id").ToString(CultureInfo.InvariantCulture) == value))
				{
					candidates.Add(NewFriend(user, 0)["other_user"]);
				}
			}
			reply["friend_candidates"] = candidates;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Whom the player can chat with: the members of the player's union (none outside a union)
		/// and the friends.
		/// </summary>
		private StatusCode GetChatMember(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> members = new List<object>();
			long guildId = PlayerState.Long(State.User, "guild_id");
			if (guildId != 0)
			{
				foreach (IDictionary user in GuildMembers(guildId))
				{
					members.Add(new Dictionary<string, object> { { "other_user", user }, { "comment", null }, { "propose_time", null } });
				}
			}
			reply["guild_members"] = members;
			return StatusCode.SUCCESS;
		}

		/// <summary>The chat room the client made for a friend is that friendship's; the friend lists name it from then on.</summary>
		private StatusCode SaveFriendChat(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary friend = FindFriend("friends", PlayerState.Long(request, "user_id"));
			if (friend == null)
			{
				return StatusCode.INCONSISTENT;
			}
			((IDictionary)friend["other_user"])["friend_chat_room_no"] = request["friend_chat_room_no"];
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Teacher and disciples
		//------------------------------------------------------------------------------

		/// <summary>
		/// The relation of the player: "student_count" is the number of disciples of the teacher it
		/// names; "student_total_count" the disciples the player has taken, those in "student_users"
		/// and those who left ("student_graduate_count", CancelDisciples). The teacher awards that
		/// total reaches go to the present box once ("teacher_award_count": the total they were given for).
		/// </summary>
		private StatusCode GetTeacherDisciples(IDictionary request, Dictionary<string, object> reply)
		{
			reply["student_count"] = PlayerState.Long(State["teacher_user"] as IDictionary, "student_count");
			long total = State.List("student_users").Count + StateLong("student_graduate_count");
			reply["student_total_count"] = total;
			BoxTeacherAwards(TeacherAwardData.AWARD_TYPE.TEACHER, StateLong("teacher_award_count"), total);
			State["teacher_award_count"] = total;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The player becomes the disciple of a known user: that user is "teacher_user" from then
		/// on. A teacher who already has "max_students" disciples ("student_count") is MAX_STUDENTS.
		/// </summary>
		private StatusCode ProposeDisciples(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary teacher = FindOtherUser(PlayerState.Long(request, "user_id"));
			if (teacher == null)
			{
				return StatusCode.USER_NOT_FOUND;
			}
			if (PlayerState.Long(teacher, "student_count") >= StateLong("max_students"))
			{
				return StatusCode.MAX_STUDENTS;
			}
			teacher["student_count"] = PlayerState.Long(teacher, "student_count") + 1;
			State["teacher_user"] = teacher;
			State.User["teacher_user_id"] = teacher["user_id"];
			reply["award_items"] = new List<object>();
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The clubs a player below LIMIT_DISCIPLE_LEVEL may ask to be the teacher: the known users at
		/// that level or above, each with the number of its disciples (a full one too: a proposal to
		/// it is MAX_STUDENTS).
		/// </summary>
		private StatusCode GetTeacherCandidates(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> candidates = new List<object>();
			foreach (object entry in State.List("other_users"))
			{
				IDictionary user = (IDictionary)entry;
				if (PlayerState.Long(user, "level") >= m_master.Constant("LIMIT_DISCIPLE_LEVEL"))
				{
					candidates.Add(new Dictionary<string, object> { { "other_user", user }, { "student_count", user["student_count"] } });
				}
			}
			reply["teacher_candidates"] = candidates;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The player, a teacher, dismisses a disciple: it leaves "student_users" and counts among
		/// those who left ("student_graduate_count"). The player's own teacher is left: "teacher_user"
		/// is none and the teacher has one disciple less.
		/// </summary>
		private StatusCode CancelDisciples(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary teacher = State["teacher_user"] as IDictionary;
			if (teacher != null && PlayerState.Long(teacher, "user_id") == PlayerState.Long(request, "user_id"))
			{
				teacher = FindOtherUser(PlayerState.Long(teacher, "user_id")) ?? teacher;
				teacher["student_count"] = PlayerState.Long(teacher, "student_count") - 1;
				State["teacher_user"] = null;
				State.User["teacher_user_id"] = null;
				return StatusCode.SUCCESS;
			}
			StatusCode status = RemoveFriend("student_users", PlayerState.Long(request, "user_id"));
			if (status == StatusCode.SUCCESS)
			{
				State["student_graduate_count"] = StateLong("student_graduate_count") + 1;
			}
			return status;
		}

		/// <summary>
		/// The player, a teacher, cheers a disciple: its cheer_release_time, when the next cheer is
		/// possible, is set "cheer_interval_hours" ahead; the cheer's award (the teacher_awards row of
		/// award_type 3, the client's TeacherAwardData.AWARD_TYPE.CHEER) is given and reported.
		/// </summary>
		private StatusCode Cheering(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary student = FindFriend("student_users", PlayerState.Long(request, "user_id"));
			if (student == null)
			{
				return StatusCode.INCONSISTENT;
			}
			student["cheer_release_time"] = DateTime.Now.AddHours(StateLong("cheer_interval_hours")).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			Dictionary<string, string> award = m_master.Row("teacher_awards", "award_type", "3");
			List<object> items = award == null ? new List<object>() : MiniJSON.Json.Deserialize(award["award_items"]) as List<object>;
			Award(items);
			reply["award_results"] = items;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The player, a teacher, spread the disciple invitation on a network ("spread_type", a
		/// SPREAD_TYPE_*): once that network's release time in "spread_time" has passed (or while it
		/// has none), its next one is set "spread_interval_hours" ahead and "spread_award_items" are
		/// given; before it, no award.
		/// </summary>
		private StatusCode TeacherDiscipleSpreadResult(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary times = (IDictionary)State["spread_time"];
			foreach (string sns in new[] { "facebook", "twitter", "line" })
			{
				string key = sns + "_spread_release_time";
				if (PlayerState.Long(request, "spread_type") == m_master.Constant("SPREAD_TYPE_" + sns.ToUpperInvariant())
					&& !(times[key] is string && DateTime.Parse((string)times[key], CultureInfo.InvariantCulture) > DateTime.Now))
				{
					times[key] = DateTime.Now.AddHours(StateLong("spread_interval_hours")).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					Award(State.List("spread_award_items"));
					reply["award_items"] = State["spread_award_items"];
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The teacher_awards rows of a type (a teacher's by the disciples' total, a disciple's by its
		/// level) whose award_value is above from and at most to: their items go to the present box.
		/// </summary>
		private void BoxTeacherAwards(TeacherAwardData.AWARD_TYPE type, long from, long to)
		{
			foreach (Dictionary<string, string> row in m_master.TableRows("teacher_awards"))
			{
				if (Number(row, "award_type") == (long)type && Number(row, "award_value") > from && Number(row, "award_value") <= to)
				{
					foreach (object entry in MiniJSON.Json.Deserialize(row["award_items"]) as List<object> ?? new List<object>())
					{
						IDictionary item = (IDictionary)entry;
						Box(item["target_type"], item["target_value"], item["cnt"]);
					}
				}
			}
		}

		/// <summary>A present stored in the user's box now (no reason of its own).</summary>
		private void Box(object targetType, object targetValue, object cnt)
		{
			State.List("user_boxes").Add(new Dictionary<string, object> {
				{ "id", State.NextId() },
				{ "present_reason_id", 0L },
				{ "target_type", targetType },
				{ "target_sub_type", null },
				{ "target_value", targetValue },
				{ "cnt", cnt },
				{ "clubhouse_level", 0L },
				{ "stored_at", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			});
		}

		//------------------------------------------------------------------------------
		// Trade
		//------------------------------------------------------------------------------

		/// <summary>The trade: the reply's item stacks are the trade tickets ("trade_ticket_item_id"), which the trade screen counts.</summary>
		private StatusCode GetTrade(IDictionary request, Dictionary<string, object> reply)
		{
			long ticket = StateLong("trade_ticket_item_id");
			reply["user_item_stacks"] = State.List("user_item_stacks").FindAll(stack => PlayerState.Long((IDictionary)stack, "item_id") == ticket);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A trade offer to a friend: the offered footballers are marked as on trade and the offer
		/// is the player's "trade"; it takes a trade ticket a footballer offered (NOT_ENOUGH_ITEM_COUNT
		/// when the player holds too few). Only a friend can be offered a trade (INCONSISTENT otherwise).
		/// </summary>
		private StatusCode ProposeTrade(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary friend = FindFriend("friends", PlayerState.Long(request, "user_id"));
			if (friend == null)
			{
				return StatusCode.INCONSISTENT;
			}
			List<IDictionary> offered = Offered(request);
			if (offered == null)
			{
				return StatusCode.USER_FOOTBALLER_NOT_FOUND;
			}
			if (!TakeTradeTickets(offered, request))
			{
				return StatusCode.NOT_ENOUGH_ITEM_COUNT;
			}
			Dictionary<string, object> trade = new Dictionary<string, object> {
				{ "id", State.NextId() },
				{ "from_user_id", State.User["user_id"] },
				{ "other_user", friend["other_user"] },
				{ "advance", m_master.Constant("TRADE_ADVANCE_PROPOSE") },
			};
			for (int i = 0; i < offered.Count; i++)
			{
				offered[i]["other_trade"] = 1L;
				trade["from_pc_footballer_id" + (i + 1)] = offered[i]["footballer_id"];
			}
			trade["user_footballers"] = new List<object>(offered);
			trade["from_user_trade_items"] = PlayerState.ListOf(request, "user_trade_item_list");
			trade["from_user_box_trade_footballers"] = PlayerState.ListOf(request, "user_box_trade_footballer_list");
			State["trade"] = trade;
			((IDictionary)friend["other_user"])["trade_alive"] = 1L;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Answers the player's trade ("trade_id"). Offered a trade by a friend (advance
		/// TRADE_ADVANCE_PROPOSE), the player puts in footballers and items of his own: they are the
		/// trade's to_* side, marked as on trade, each footballer takes a trade ticket as an offer's
		/// do, and the trade waits for the friend's decision. The
		/// player's own offer that the friend has answered is settled: the offered footballers and
		/// items go to the friend, the friend's footballers (to_pc_footballer_id*) go to the present
		/// box and his items to the player's, and the trade ends. Any other trade is INCONSISTENT.
		/// </summary>
		private StatusCode AcceptTrade(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary trade = PlayerTrade(request);
			if (trade == null)
			{
				return StatusCode.INCONSISTENT;
			}
			bool proposer = PlayerState.Long(trade, "from_user_id") == PlayerState.Long(State.User, "user_id");
			bool proposed = PlayerState.Long(trade, "advance") == m_master.Constant("TRADE_ADVANCE_PROPOSE");
			if (!proposer && proposed)
			{
				List<IDictionary> offered = Offered(request);
				if (offered == null)
				{
					return StatusCode.USER_FOOTBALLER_NOT_FOUND;
				}
				if (!TakeTradeTickets(offered, request))
				{
					return StatusCode.NOT_ENOUGH_ITEM_COUNT;
				}
				for (int i = 0; i < offered.Count; i++)
				{
					offered[i]["other_trade"] = 1L;
					trade["to_pc_footballer_id" + (i + 1)] = offered[i]["footballer_id"];
				}
				trade["user_footballers"] = new List<object>(offered);
				trade["to_user_trade_items"] = PlayerState.ListOf(request, "user_trade_item_list");
				trade["to_user_box_trade_footballers"] = PlayerState.ListOf(request, "user_box_trade_footballer_list");
				trade["advance"] = PlayerState.Long(trade, "advance") + 1;
				return StatusCode.SUCCESS;
			}
			if (!proposer || proposed)
			{
				return StatusCode.INCONSISTENT;
			}
			foreach (object footballer in PlayerState.ListOf(trade, "user_footballers") ?? new List<object>())
			{
				State.List("user_footballers").Remove(PlayerState.Find(State.List("user_footballers"), "id", PlayerState.Long((IDictionary)footballer, "id")));
			}
			for (int i = 1; i <= 3; i++)
			{
				if (PlayerState.Long(trade, "to_pc_footballer_id" + i) != 0)
				{
					Box(m_master.Constant("TARGET_TYPE_PC_FOOTBALLER"), PlayerState.Long(trade, "to_pc_footballer_id" + i), 1L);
				}
			}
			foreach (object item in PlayerState.ListOf(trade, "from_user_trade_items") ?? new List<object>())
			{
				State.AddItem(PlayerState.Long((IDictionary)item, "item_id"), -PlayerState.Long((IDictionary)item, "item_count"), 0);
			}
			foreach (object item in PlayerState.ListOf(trade, "to_user_trade_items") ?? new List<object>())
			{
				Give(m_master.Constant("TARGET_TYPE_ITEM"), PlayerState.Long((IDictionary)item, "item_id"), PlayerState.Long((IDictionary)item, "item_count"));
			}
			EndTrade(trade);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Ends the player's trade ("trade_id") with no exchange: the player's footballers in it are
		/// free again and the trade tickets they took come back. An unknown trade is INCONSISTENT.
		/// </summary>
		private StatusCode CancelTrade(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary trade = PlayerTrade(request);
			if (trade == null)
			{
				return StatusCode.INCONSISTENT;
			}
			bool proposer = PlayerState.Long(trade, "from_user_id") == PlayerState.Long(State.User, "user_id");
			Give(m_master.Constant("TARGET_TYPE_ITEM"), StateLong("trade_ticket_item_id"), TradeTickets(PlayerState.ListOf(trade, "user_footballers"), PlayerState.ListOf(trade, proposer ? "from_user_box_trade_footballers" : "to_user_box_trade_footballers")));
			EndTrade(trade);
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Union (guild)
		//------------------------------------------------------------------------------

		/// <summary>
		/// A union ("guilds") by the request's guild_id, or the player's own, with its union cup
		/// ("guild_cups" by guild id) and, for the player's own, the requests to join it
		/// ("guild_inviting"). The player's own when the player is in none is GUILD_NOT_BELONG; an
		/// unknown union is GUILD_NOT_FOUND.
		/// </summary>
		private StatusCode GetGuild(IDictionary request, Dictionary<string, object> reply)
		{
			long guildId = request.Contains("guild_id") ? PlayerState.Long(request, "guild_id") : PlayerState.Long(State.User, "guild_id");
			if (guildId == 0)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			IDictionary guild = FindGuild(guildId);
			if (guild == null)
			{
				return StatusCode.GUILD_NOT_FOUND;
			}
			guild["guild_member_count"] = (long)GuildMembers(guildId).Count;
			reply["guild"] = guild;
			IDictionary cups = State["guild_cups"] as IDictionary;
			IDictionary cup = cups == null ? null : cups[guildId.ToString(CultureInfo.InvariantCulture)] as IDictionary;
			reply["guild_inviting_count"] = guildId == PlayerState.Long(State.User, "guild_id") ? (long)State.List("guild_inviting").Count : 0L;
			reply["current_guild_cup_schedule_id"] = cup == null ? null : cup["current_guild_cup_schedule_id"];
			reply["current_guild_cup_result"] = cup == null ? null : MemberUsers(cup["current_guild_cup_result"]);
			reply["guild_notice"] = new List<object>();
			reply["total_count"] = 0L;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Founds a union led by the player, who joins it. A player already in a union is
		/// GUILD_ALREADY_BELONGS.
		/// </summary>
		private StatusCode GuildSignUp(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			long guildId = State.NextId();
			Dictionary<string, object> guild = new Dictionary<string, object> {
				{ "guild_id", guildId },
				{ "master_user_id", State.User["user_id"] },
				{ "master_club_name", State.User["club_name"] },
				{ "division_id", State.User["division_id"] },
			};
			foreach (string key in new[] { "guild_name", "field_guild_uniform_items", "keeper_guild_uniform_items", "nationality_id", "language_id", "guild_emblem_guild_item_id", "guild_stance_id", "guild_comment" })
			{
				object value = request[key];
				guild[key] = value is string && key.EndsWith("_items", StringComparison.Ordinal) ? MiniJSON.Json.Deserialize((string)value) : value;
			}
			State.List("guilds").Add(guild);
			State.User["guild_id"] = guildId;
			State.User["guild_name"] = request["guild_name"];
			State.User["guild_chat_room_no"] = request["chat_room_id"];
			State.User["guild_emblem_guild_item_id"] = request["guild_emblem_guild_item_id"];
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The settings of the player's union that the request names (each unnamed one is kept);
		/// a leader or sub leader named takes that user's club names. A player in no union is
		/// GUILD_NOT_BELONG.
		/// </summary>
		private StatusCode SaveGuild(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary guild = FindGuild(PlayerState.Long(State.User, "guild_id"));
			if (guild == null)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			foreach (string key in new[] { "field_guild_uniform_items", "keeper_guild_uniform_items", "nationality_id", "language_id", "guild_emblem_guild_item_id", "guild_stance_id", "guild_comment" })
			{
				if (request.Contains(key))
				{
					object value = request[key];
					guild[key] = value is string && key.EndsWith("_items", StringComparison.Ordinal) ? MiniJSON.Json.Deserialize((string)value) : value;
				}
			}
			foreach (string slot in new[] { "master", "sub_master1", "sub_master2" })
			{
				if (request.Contains(slot + "_user_id"))
				{
					GuildOfficer(guild, slot, PlayerState.Long(request, slot + "_user_id"));
				}
			}
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// A request of the player to join a union; "guild_join_proposals" lists the player's requests
		/// (apart from the unions' offers to him, "guild_statuses").
		/// A player in a union is GUILD_ALREADY_BELONGS; an unknown union is GUILD_NOT_FOUND.
		/// </summary>
		private StatusCode ProposeGuildJoins(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			IDictionary guild = FindGuild(PlayerState.Long(request, "guild_id"));
			if (guild == null)
			{
				return StatusCode.GUILD_NOT_FOUND;
			}
			List<object> statuses = State.List("guild_join_proposals");
			foreach (object entry in statuses)
			{
				if (PlayerState.Long((IDictionary)((IDictionary)entry)["guild"], "guild_id") == PlayerState.Long(guild, "guild_id"))
				{
					return StatusCode.GUILD_ALREADY_REQUEST;
				}
			}
			statuses.Add(new Dictionary<string, object> {
				{ "guild", guild },
				{ "comment", request["comment"] },
				{ "propose_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			});
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The unions' invitations to the player (type 1, "guild_statuses"), or else the player's
		/// requests to join ("guild_join_proposals").
		/// </summary>
		private StatusCode GetGuildUserProposals(IDictionary request, Dictionary<string, object> reply)
		{
			reply["guild_statuses"] = State[PlayerState.Long(request, "type") == 1 ? "guild_statuses" : "guild_join_proposals"];
			return StatusCode.SUCCESS;
		}

		/// <summary>The player withdraws a request to join a union ("guild_join_proposals").</summary>
		private StatusCode WithdrawGuildJoinProposals(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveGuildStatus(request, "guild_join_proposals");
		}

		/// <summary>The player declines a union's invitation ("guild_statuses").</summary>
		private StatusCode DeclineGuildScoutProposals(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveGuildStatus(request, "guild_statuses");
		}

		/// <summary>
		/// The union's entry leaves the list. An unknown union is GUILD_NOT_FOUND; one with no entry
		/// is GUILD_INCONSISTENT.
		/// </summary>
		private StatusCode RemoveGuildStatus(IDictionary request, string list)
		{
			if (FindGuild(PlayerState.Long(request, "guild_id")) == null)
			{
				return StatusCode.GUILD_NOT_FOUND;
			}
			List<object> statuses = State.List(list);
			foreach (object entry in statuses)
			{
				if (PlayerState.Long((IDictionary)((IDictionary)entry)["guild"], "guild_id") == PlayerState.Long(request, "guild_id"))
				{
					statuses.Remove(entry);
					return StatusCode.SUCCESS;
				}
			}
			return StatusCode.GUILD_INCONSISTENT;
		}

		/// <summary>
		/// The leader or a sub leader lets a user who asked to join ("guild_inviting") into the
		/// union. A user not asking is GUILD_INCONSISTENT, one in a union GUILD_ALREADY_BELONGS, a
		/// full union GUILD_LIMIT_JOIN; a player who leads none is REQUIREMENTS.
		/// </summary>
		private StatusCode AcceptGuildJoinProposals(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary entry = FindFriend("guild_inviting", PlayerState.Long(request, "user_id"));
			IDictionary user = FindOtherUser(PlayerState.Long(request, "user_id"));
			if (entry == null || user == null)
			{
				return StatusCode.GUILD_INCONSISTENT;
			}
			if (!IsGuildLeader())
			{
				return StatusCode.REQUIREMENTS;
			}
			if (PlayerState.Long(user, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			if (GuildMembers(PlayerState.Long(State.User, "guild_id")).Count >= m_master.Constant("MAX_GUILD_USER"))
			{
				return StatusCode.GUILD_LIMIT_JOIN;
			}
			State.List("guild_inviting").Remove(entry);
			user["guild_id"] = State.User["guild_id"];
			user["guild_name"] = State.User["guild_name"];
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The leader or a sub leader turns down a user's request to join ("guild_inviting"). A
		/// user not asking is GUILD_INCONSISTENT; a player who leads none is REQUIREMENTS.
		/// </summary>
		private StatusCode DeclineGuildJoinProposals(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveGuildProposal("guild_inviting", request);
		}

		/// <summary>
		/// The leader or a sub leader takes back an invitation ("guild_invited"). A user not invited
		/// is GUILD_INCONSISTENT; a player who leads none is REQUIREMENTS.
		/// </summary>
		private StatusCode WithdrawGuildScoutProposals(IDictionary request, Dictionary<string, object> reply)
		{
			return RemoveGuildProposal("guild_invited", request);
		}

		private StatusCode RemoveGuildProposal(string list, IDictionary request)
		{
			IDictionary entry = FindFriend(list, PlayerState.Long(request, "user_id"));
			if (entry == null)
			{
				return StatusCode.GUILD_INCONSISTENT;
			}
			if (!IsGuildLeader())
			{
				return StatusCode.REQUIREMENTS;
			}
			State.List(list).Remove(entry);
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The player puts an item (send_type TARGET_TYPE_ITEM, send_id its id, cnt) or a footballer
		/// of the club, not in a deck (TARGET_TYPE_PC_FOOTBALLER, send_id its user footballer id),
		/// into the union box ("guild_box_items"), and the box's history records it (type 2: sent).
		/// An item the union box does not take is INVALID_REQUEST_PARAMETER.
		/// </summary>
		private StatusCode SendGuildBoxes(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") == 0)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			long type = PlayerState.Long(request, "send_type");
			long id = PlayerState.Long(request, "send_id");
			long cnt = request.Contains("cnt") ? PlayerState.Long(request, "cnt") : 1;
			long value = id;
			if (type == m_master.Constant("TARGET_TYPE_ITEM"))
			{
				if (cnt < 1 || Cell("items", id, "can_send_guild_box") != 1)
				{
					return StatusCode.INVALID_REQUEST_PARAMETER;
				}
				if (!State.AddItem(id, -cnt, 0))
				{
					return StatusCode.NOT_ENOUGH_ITEM_COUNT;
				}
			}
			else if (type == m_master.Constant("TARGET_TYPE_PC_FOOTBALLER"))
			{
				IDictionary footballer = PlayerState.Find(State.List("user_footballers"), "id", id);
				if (footballer == null)
				{
					return StatusCode.USER_FOOTBALLER_NOT_FOUND;
				}
				if (InDeck(id))
				{
					return StatusCode.CANNOT_SEND_STOCK_ON_DECK;
				}
				State.List("user_footballers").Remove(footballer);
				value = PlayerState.Long(footballer, "footballer_id");
				cnt = 1;
			}
			else
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			State.List("guild_box_items").Add(new Dictionary<string, object> {
				{ "id", State.NextId() },
				{ "present_reason_id", 0L },
				{ "send_user_id", State.User["user_id"] },
				{ "send_club_name", State.User["club_name"] },
				{ "target_type", type },
				{ "target_value", value },
				{ "cnt", cnt },
				{ "stored_at", now },
				{ "name", null },
			});
			State.List("guild_box_histories").Add(new Dictionary<string, object> {
				{ "type", 2L },
				{ "user_id", State.User["user_id"] },
				{ "club_name", State.User["club_name"] },
				{ "target_type", type },
				{ "target_value", value },
				{ "cnt", cnt },
				{ "created_at", now },
			});
			return StatusCode.SUCCESS;
		}

		/// <summary>The members of the request's union or the player's own (other users and the player).</summary>
		private StatusCode GetGuildUsers(IDictionary request, Dictionary<string, object> reply)
		{
			long guildId = request.Contains("guild_id") ? PlayerState.Long(request, "guild_id") : PlayerState.Long(State.User, "guild_id");
			if (guildId == 0)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			List<object> members = new List<object>();
			foreach (IDictionary user in GuildMembers(guildId))
			{
				members.Add(new Dictionary<string, object> { { "other_user", user }, { "comment", null }, { "propose_time", null } });
			}
			reply["guild_members"] = members;
			bool own = guildId == PlayerState.Long(State.User, "guild_id");
			reply["guild_inviting"] = own ? State.List("guild_inviting") : new List<object>();
			reply["guild_invited"] = own ? State.List("guild_invited") : new List<object>();
			return StatusCode.SUCCESS;
		}

		/// <summary>The union box of the player's union ("guild_box_items") and its size.</summary>
		private StatusCode GetGuildBoxItems(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") == 0)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			reply["items"] = State.List("guild_box_items");
			reply["total_count"] = (long)State.List("guild_box_items").Count;
			return StatusCode.SUCCESS;
		}

		/// <summary>The unions a player in none can ask to join: those the server knows, at most "cnt", with their members counted.</summary>
		private StatusCode GetGuildCandidates(IDictionary request, Dictionary<string, object> reply)
		{
			List<object> candidates = new List<object>();
			foreach (object guild in State.List("guilds"))
			{
				if (PlayerState.Long((IDictionary)guild, "guild_id") != PlayerState.Long(State.User, "guild_id")
					&& (request["cnt"] == null || candidates.Count < PlayerState.Long(request, "cnt")))
				{
					((IDictionary)guild)["guild_member_count"] = (long)GuildMembers(PlayerState.Long((IDictionary)guild, "guild_id")).Count;
					candidates.Add(guild);
				}
			}
			reply["guild_join_candidates"] = candidates;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The player, in no union, posts the wish to be scouted ("guild_scout_user": the player with
		/// the wished conditions and message). A player in a union is GUILD_ALREADY_BELONGS.
		/// </summary>
		private StatusCode GuildScoutConditionSetting(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			State["guild_scout_user"] = new Dictionary<string, object> {
				{ "other_user", State.User },
				{ "hope_stance", request["guild_stance_id"] },
				{ "hope_nationality_id", request["nationality_id"] },
				{ "hope_language_id", request["language_id"] },
				{ "message", request["message"] },
				{ "set_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			};
			return StatusCode.SUCCESS;
		}

		/// <summary>The player takes back his wish to be scouted ("guild_scout_user"). A player in a union is GUILD_ALREADY_BELONGS.</summary>
		private StatusCode WithdrawGuildScoutConditionSetting(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			State["guild_scout_user"] = null;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The player, in no union, accepts a union's invitation ("guild_statuses") and joins it:
		/// his wish to be scouted, the other invitations and his requests to join end. A player in a
		/// union is GUILD_ALREADY_BELONGS, a full union GUILD_LIMIT_JOIN; an unknown union or one that
		/// did not invite him answers as RemoveGuildStatus does.
		/// </summary>
		private StatusCode AcceptGuildScoutProposals(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			if (GuildMembers(PlayerState.Long(request, "guild_id")).Count >= m_master.Constant("MAX_GUILD_USER"))
			{
				return StatusCode.GUILD_LIMIT_JOIN;
			}
			StatusCode status = RemoveGuildStatus(request, "guild_statuses");
			if (status != StatusCode.SUCCESS)
			{
				return status;
			}
			IDictionary guild = FindGuild(PlayerState.Long(request, "guild_id"));
			State.User["guild_id"] = guild["guild_id"];
			State.User["guild_name"] = guild["guild_name"];
			State.User["guild_emblem_guild_item_id"] = guild["guild_emblem_guild_item_id"];
			State["guild_scout_user"] = null;
			State.List("guild_statuses").Clear();
			State.List("guild_join_proposals").Clear();
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Takes one entry of the union box ("item_id") as a present box entry is taken (Give) and
		/// records it in the union box's history ("guild_box_histories", type 1: received). An entry
		/// that is gone is ALREADY_RECEIVED.
		/// </summary>
		private StatusCode ReceiveGuildBoxItem(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") == 0)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			List<object> boxes = State.List("guild_box_items");
			IDictionary box = PlayerState.Find(boxes, "id", PlayerState.Long(request, "item_id"));
			if (box == null)
			{
				return StatusCode.ALREADY_RECEIVED;
			}
			boxes.Remove(box);
			Give(PlayerState.Long(box, "target_type"), PlayerState.Long(box, "target_value"), PlayerState.Long(box, "cnt"));
			State.List("guild_box_histories").Add(new Dictionary<string, object> {
				{ "type", 1L },
				{ "user_id", State.User["user_id"] },
				{ "club_name", State.User["club_name"] },
				{ "target_type", box["target_type"] },
				{ "target_value", box["target_value"] },
				{ "cnt", box["cnt"] },
				{ "created_at", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			});
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The paging of the union box's history of a type (0: all): "guild_box_history_count_per_page"
		/// entries a page, the page asked.
		/// </summary>
		private StatusCode GetGuildBoxHistories(IDictionary request, Dictionary<string, object> reply)
		{
			if (PlayerState.Long(State.User, "guild_id") == 0)
			{
				return StatusCode.GUILD_NOT_BELONG;
			}
			long type = PlayerState.Long(request, "type");
			long count = 0;
			foreach (object entry in State.List("guild_box_histories"))
			{
				if (type == 0 || PlayerState.Long((IDictionary)entry, "type") == type)
				{
					count++;
				}
			}
			long perPage = StateLong("guild_box_history_count_per_page");
			reply["now_page"] = Math.Max(1, PlayerState.Long(request, "page"));
			reply["max_page"] = Math.Max(1, (count + perPage - 1) / perPage);
			reply["count_per_page"] = perPage;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// Users in no union whom the player's union can scout, by the search type
		/// (GUILD_SCOUT_SEARCH_TYPE_*: club level, hometown, invitation id) and its value.
		/// </summary>
		private StatusCode GetGuildScoutCandidates(IDictionary request, Dictionary<string, object> reply)
		{
			long type = PlayerState.Long(request, "type");
			string field = type == m_master.Constant("GUILD_SCOUT_SEARCH_TYPE_CLUB_LEVEL") ? "level"
				: type == m_master.Constant("GUILD_SCOUT_SEARCH_TYPE_HOMETOWN") ? "hometown_id" : "invitation_id";
			List<object> candidates = new List<object>();
			foreach (object entry in State.List("other_users"))
			{
				IDictionary user = (IDictionary)entry;
				if (PlayerState.Long(user, "guild_id") == 0 && PlayerState.Long(user, field) == PlayerState.Long(request, "value"))
				{
					candidates.Add(new Dictionary<string, object> { { "other_user", user }, { "message", null }, { "set_time", null } });
				}
			}
			reply["guild_scout_candidates"] = candidates;
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The leader or a sub leader invites a user in no union: the invitation joins
		/// "guild_invited". A user in a union is GUILD_ALREADY_BELONGS, one invited already
		/// GUILD_ALREADY_INVITED; a player who leads none is REQUIREMENTS.
		/// </summary>
		private StatusCode ProposeGuildScouts(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary user = FindOtherUser(PlayerState.Long(request, "user_id"));
			if (user == null)
			{
				return StatusCode.USER_NOT_FOUND;
			}
			if (!IsGuildLeader())
			{
				return StatusCode.REQUIREMENTS;
			}
			if (PlayerState.Long(user, "guild_id") != 0)
			{
				return StatusCode.GUILD_ALREADY_BELONGS;
			}
			if (FindFriend("guild_invited", PlayerState.Long(user, "user_id")) != null)
			{
				return StatusCode.GUILD_ALREADY_INVITED;
			}
			State.List("guild_invited").Add(new Dictionary<string, object> {
				{ "other_user", user },
				{ "comment", request["comment"] },
				{ "propose_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			});
			return StatusCode.SUCCESS;
		}

		/// <summary>
		/// The leader or a sub leader of the player's union removes a member from it. A user not in
		/// the union is GUILD_INCONSISTENT; a player who leads none is REQUIREMENTS.
		/// </summary>
		private StatusCode ForcedWithdrawGuilds(IDictionary request, Dictionary<string, object> reply)
		{
			long guildId = PlayerState.Long(State.User, "guild_id");
			IDictionary member = FindOtherUser(PlayerState.Long(request, "user_id"));
			if (guildId == 0 || member == null || PlayerState.Long(member, "guild_id") != guildId)
			{
				return StatusCode.GUILD_INCONSISTENT;
			}
			if (!IsGuildLeader())
			{
				return StatusCode.REQUIREMENTS;
			}
			member["guild_id"] = 0L;
			member["guild_name"] = "";
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// Notices
		//------------------------------------------------------------------------------

		/// <summary>Marks one of the player's notices read.</summary>
		private StatusCode SaveUserNotices(IDictionary request, Dictionary<string, object> reply)
		{
			IDictionary notice = PlayerState.Find(State.List("user_notices"), "id", PlayerState.Long(request, "id"));
			if (notice == null)
			{
				return StatusCode.INVALID_REQUEST_PARAMETER;
			}
			notice["read_flag"] = 1L;
			return StatusCode.SUCCESS;
		}

		//------------------------------------------------------------------------------
		// private
		//------------------------------------------------------------------------------

		private long StateLong(string key)
		{
			object value = State[key];
			return value == null ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}

		/// <summary>Another user the server knows ("other_users"), or null.</summary>
		private IDictionary FindOtherUser(long userId)
		{
			return PlayerState.Find(State.List("other_users"), "user_id", userId);
		}

		/// <summary>Takes a user's entry out of a list of the player's relations (as FindFriend finds it).</summary>
		private StatusCode RemoveFriend(string list, long userId)
		{
			IDictionary entry = FindFriend(list, userId);
			if (entry == null)
			{
				return StatusCode.INCONSISTENT;
			}
			State.List(list).Remove(entry);
			return StatusCode.SUCCESS;
		}

		/// <summary>The player's footballers a trade request offers (user_footballer_id1..3); null when one is unknown.</summary>
		private List<IDictionary> Offered(IDictionary request)
		{
			List<IDictionary> offered = new List<IDictionary>();
			for (int i = 1; i <= 3; i++)
			{
				string key = "user_footballer_id" + i;
				if (request[key] == null)
				{
					continue;
				}
				IDictionary footballer = PlayerState.Find(State.List("user_footballers"), "id", PlayerState.Long(request, key));
				if (footballer == null)
				{
					return null;
				}
				offered.Add(footballer);
			}
			return offered;
		}

		/// <summary>Takes the trade tickets of a request's offered footballers (the club's and the box's); false when too few are held.</summary>
		private bool TakeTradeTickets(IList offered, IDictionary request)
		{
			return State.AddItem(StateLong("trade_ticket_item_id"), -TradeTickets(offered, PlayerState.ListOf(request, "user_box_trade_footballer_list")), 0);
		}

		/// <summary>The trade tickets of the player's side of a trade: one a footballer, the club's and the box's.</summary>
		private static long TradeTickets(IList footballers, IList boxFootballers)
		{
			return (footballers == null ? 0 : footballers.Count) + (boxFootballers == null ? 0 : boxFootballers.Count);
		}

		/// <summary>The player's trade when the request's trade_id names it, or null.</summary>
		private IDictionary PlayerTrade(IDictionary request)
		{
			IDictionary trade = State["trade"] as IDictionary;
			return trade != null && PlayerState.Long(trade, "id") == PlayerState.Long(request, "trade_id") ? trade : null;
		}

		/// <summary>The trade is over: the player's footballers in it and the friend are free to trade again.</summary>
		private void EndTrade(IDictionary trade)
		{
			foreach (object footballer in PlayerState.ListOf(trade, "user_footballers") ?? new List<object>())
			{
				IDictionary own = PlayerState.Find(State.List("user_footballers"), "id", PlayerState.Long((IDictionary)footballer, "id"));
				if (own != null)
				{
					own["other_trade"] = 0L;
				}
			}
			IDictionary friend = FindFriend("friends", PlayerState.Long((IDictionary)trade["other_user"], "user_id"));
			if (friend != null)
			{
				((IDictionary)friend["other_user"])["trade_alive"] = 0L;
			}
			State["trade"] = null;
		}

		/// <summary>
		/// The entry of a list of the player's relations (friends, inviting, invited, student_users)
		/// for a user, or null.
		/// </summary>
		private IDictionary FindFriend(string list, long userId)
		{
			foreach (object entry in State.List(list))
			{
				IDictionary friend = (IDictionary)entry;
				if (PlayerState.Long((IDictionary)friend["other_user"], "user_id") == userId)
				{
					return friend;
				}
			}
			return null;
		}

		private static IDictionary NewFriend(IDictionary other, long friendship)
		{
			Dictionary<string, object> user = new Dictionary<string, object>();
			foreach (DictionaryEntry field in other)
			{
				user[(string)field.Key] = field.Value;
			}
			user["friendship"] = friendship;
			return new Dictionary<string, object> {
				{ "other_user", user },
				{ "propose_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
			};
		}

		/// <summary>Whether the player leads a union, or is one of its sub leaders.</summary>
		private bool IsGuildLeader()
		{
			IDictionary guild = FindGuild(PlayerState.Long(State.User, "guild_id"));
			long userId = PlayerState.Long(State.User, "user_id");
			return guild != null && (PlayerState.Long(guild, "master_user_id") == userId || PlayerState.Long(guild, "sub_master1_user_id") == userId || PlayerState.Long(guild, "sub_master2_user_id") == userId);
		}

		/// <summary>A union's leader or sub leader ("master", "sub_master1", "sub_master2") set to a user (0: none), with the user's club names.</summary>
		private void GuildOfficer(IDictionary guild, string slot, long userId)
		{
			IDictionary user = userId == PlayerState.Long(State.User, "user_id") ? State.User : FindOtherUser(userId);
			guild[slot + "_user_id"] = userId;
			guild[slot + "_club_name"] = user == null ? null : user["club_name"];
			guild[slot + "_short_club_name"] = user == null ? null : user["short_club_name"];
		}

		private IDictionary FindGuild(long guildId)
		{
			return PlayerState.Find(State.List("guilds"), "guild_id", guildId);
		}

		/// <summary>The other users in a union, and the player when the player is in it.</summary>
		private List<IDictionary> GuildMembers(long guildId)
		{
			List<IDictionary> members = new List<IDictionary>();
			if (PlayerState.Long(State.User, "guild_id") == guildId)
			{
				members.Add(State.User);
			}
			foreach (object entry in State.List("other_users"))
			{
				if (PlayerState.Long((IDictionary)entry, "guild_id") == guildId)
				{
					members.Add((IDictionary)entry);
				}
			}
			return members;
		}
	}
}
