/*
 * Static helpers that answer yes/no questions about another user, mostly by comparing that user's
 * fields with the player's own UserData from GameStateManager. They also filter and sort lists of
 * such users in place. SortList picks one of six comparers from the setting's type and rule; each
 * compares one key and, on a tie, falls back to ascending user_id so that equal keys get a fixed
 * order. FilterList removes non-matching entries directly from the list it is given.
 */
using System;
using System.Collections.Generic;

namespace FriendList {
	public class OtherUserUtil {
		public static int FRIENDSHIP_STATUS_NONE;
		public static int FRIENDSHIP_STATUS_INVITING;
		public static int FRIENDSHIP_STATUS_INVITED;
		public static int FRIENDSHIP_STATUS_FRIEND;

		public static int TRADE_STATUS_NONE;
		public static int TRADE_STATUS_TRADE;
		public static int TRADE_STATUS_LOGIN_RESTRICTION;

		public static int GUILD_ID_NONE;

		/// <summary>
		/// 取引中かどうか
		/// </summary>
		public static bool IsTrading(OtherUser other_user) {
			bool rent = false;
			if (other_user != null) {
				// Only a trade_alive value of exactly 1 counts as trading; a null user is reported
				// as not trading.
				rent = (other_user.trade_alive == 1) ? true : false;
			}
			return rent;
		}

		/// <summary>
		/// フレンドかどうか
		/// </summary>
		public static bool IsFriendship(OtherUser other_user) {
			bool rent = false;
			if (other_user != null) {
				rent = (other_user.friendship == 3) ? true : false;
			}
			return rent;
		}

		/// <summary>
		/// ギルドに加入しているかどうか
		/// </summary>
		public static bool IsGuildMember(OtherUser other_user) {
			bool rent = false;
			// A user with no guild never matches, even if the player also has none; a missing
			// player record also gives false.
			if (other_user != null && other_user.guild_id != GUILD_ID_NONE) {
				var user_data = GameStateManager.mUserData.mValue;
				if (user_data != null) {
					rent = (other_user.guild_id == user_data.guild_id) ? true : false;
				}
			}
			return rent;
		}

		public static bool IsCanEnrolling(OtherUser other_user) {
			bool rent = false;

			var user_data = GameStateManager.mUserData.mValue;
			if (user_data != null && other_user != null) {
				var limit_level = GameConstantDataManager.Get("LIMIT_DISCIPLE_LEVEL").intValue;

				// True only when the player is below the LIMIT_DISCIPLE_LEVEL constant and the
				// other user is at or above it. With a limit of 10 and player level 5, other level
				// 10 gives true and other level 9 gives false.
				rent = (user_data.level < limit_level) && (!(other_user.level < limit_level));
			}

			return rent;
		}

		/// <summary>
		/// 発売元が同じかどうか
		/// </summary>
		public static bool IsSamePublisher(OtherUser other_user) {
			bool rent = false;
			if (other_user != null) {
				// The comparison itself is left to ClientEditionGroupsDataManager, for one fixed
				// edition group and the other user's client_edition.
				rent = ClientEditionGroupsDataManager.IsSamePublisher(ClientEditionGroupType.TENCENT, other_user.client_edition);
			}
			return rent;
		}

		/// <summary>
		/// ディビジョンが同じかどうか
		/// </summary>
		public static bool IsSameDivision(OtherUser other_user) {
			bool rent = false;
			UserData user_data = GameStateManager.mUserData.mValue;
			if (other_user != null && user_data != null) {
				rent = (other_user.division_id == user_data.division_id) ? true : false;
			}
			return rent;
		}

		/// <summary>
		/// 初回メッセージ送信済みかどうか
		/// </summary>
		public static bool IsCreatedFriendChatRoom(OtherUser other_user) {
			bool rent = false;
			if (other_user != null) {
				// A non-null room number is the only thing checked, so an empty string still
				// counts as created.
				rent = (other_user.friend_chat_room_no == null) ? false : true;
			}
			return rent;
		}

		/// <summary>
		/// 指定の絞込み方法で、リストを絞り込む
		/// </summary>
		public static void FilterList(List<OtherUser> list, FilterSetting setting) {
			// A null setting leaves the list unchanged, a null list is handled inside the filter
			// itself, and any type other than NATIONALITY_ID does nothing.
			if (setting == null) {
				return;
			}

			switch (setting.m_Type) {
			case FilterSetting.Type.NATIONALITY_ID:
				filterNationalityId(list, setting.m_Value);
				break;
			default:
				break;
			}
		}

		private static void filterNationalityId(List<OtherUser> list, int id) {
			if (list == null) {
				return;
			}
			// Walks from the end so that removing an entry does not shift the entries still to be
			// visited.
			for (int i = list.Count - 1; i >= 0; i--) {
				var user = list[i];
				if (user.nationality_id != id) {
					list.Remove(user);
				}
			}
		}

		/// <summary>
		/// 指定の並び替え方法で、リストをソートする
		/// </summary>
		public static void SortList(List<OtherUser> list, SortSetting setting) {
			if (list == null || setting == null) {
				return;
			}

			switch (setting.m_Type) {
			case SortSetting.Type.LAST_PLAY_TIME:
				if (setting.m_Rule == SortSetting.Rule.UP) {
					list.Sort(compareLastPlayTimeUp);
				}
				else {
					list.Sort(compareLastPlayTimeDown);
				}
				break;
			case SortSetting.Type.NATIONALITY_ID:
				if (setting.m_Rule == SortSetting.Rule.UP) {
					list.Sort(compareNationalityIdUp);
				}
				else {
					list.Sort(compareNationalityIdDown);
				}
				break;
			case SortSetting.Type.CLUB_LEVEL:
				if (setting.m_Rule == SortSetting.Rule.UP) {
					list.Sort(compareClubLevelUp);
				}
				else {
					list.Sort(compareClubLevelDown);
				}
				break;
			default:
				break;
			}
		}

		private static int compareLastPlayTime(OtherUser user_a, OtherUser user_b) {
			int rent = 0;

			string played_at_a = user_a.played_at;
			string played_at_b = user_b.played_at;

			DateTime time_a;
			DateTime time_b;

			// If either played_at string fails to parse, the two users compare equal and the
			// callers fall back to user_id.
			if (DateTime.TryParse(played_at_a, out time_a) &&
				DateTime.TryParse(played_at_b, out time_b)) {
				rent = time_a.CompareTo(time_b);
			}

			return rent;
		}

		private static int compareLastPlayTimeUp(OtherUser user_a, OtherUser user_b) {
			int rent = compareLastPlayTime(user_a, user_b);
			if (rent == 0) {
				rent = compareUserId(user_a, user_b);
			}
			return rent;
		}

		private static int compareLastPlayTimeDown(OtherUser user_a, OtherUser user_b) {
			// 引数を入れ替えて大小関係を逆にする
			int rent = compareLastPlayTime(user_b, user_a);
			// The user_id tie-break keeps its argument order, so equal keys list the lower id
			// first in both directions.
			if (rent == 0) {
				rent = compareUserId(user_a, user_b);
			}
			return rent;
		}

		private static int compareNationalityId(OtherUser user_a, OtherUser user_b) {
			int value_a = user_a.nationality_id;
			int value_b = user_b.nationality_id;
			return value_a.CompareTo(value_b);
		}

		private static int compareNationalityIdUp(OtherUser user_a, OtherUser user_b) {
			int rent = compareNationalityId(user_a, user_b);
			if (rent == 0) {
				rent = compareUserId(user_a, user_b);
			}
			return rent;
		}

		private static int compareNationalityIdDown(OtherUser user_a, OtherUser user_b) {
			// 引数を入れ替えて大小関係を逆にする
			int rent = compareNationalityId(user_b, user_a);
			if (rent == 0) {
				rent = compareUserId(user_a, user_b);
			}
			return rent;
		}

		private static int compareClubLevel(OtherUser user_a, OtherUser user_b) {
			int value_a = user_a.level;
			int value_b = user_b.level;
			return value_a.CompareTo(value_b);
		}

		private static int compareClubLevelUp(OtherUser user_a, OtherUser user_b) {
			int rent = compareClubLevel(user_a, user_b);
			if (rent == 0) {
				rent = compareUserId(user_a, user_b);
			}
			return rent;
		}

		/// <summary>
		/// Descending example: levels 3 and 7 give compareClubLevel(7, 3) = 1, so the level 7 user
		/// sorts first. Two level 5 users with ids 10 and 20 keep id 10 first.
		/// </summary>
		private static int compareClubLevelDown(OtherUser user_a, OtherUser user_b) {
			// 引数を入れ替えて大小関係を逆にする
			int rent = compareClubLevel(user_b, user_a);
			if (rent == 0) {
				rent = compareUserId(user_a, user_b);
			}
			return rent;
		}

		/// <summary>
		/// Final tie-break for every comparer. Equal ids leave the pair's order to List.Sort, which
		/// is not stable.
		/// </summary>
		private static int compareUserId(OtherUser user_a, OtherUser user_b) {
			int value_a = user_a.user_id;
			int value_b = user_b.user_id;
			return value_a.CompareTo(value_b);
		}
	}
}
