using System.Collections.Generic;

namespace UnionClient
{
	/// <summary>
	/// Helpers of the guild screens: the member's post in the own guild, the free sub-leader slot,
	/// the scout condition dialogs and texts.
	/// </summary>
	public static class UnionUtility
	{
		// ギルド内の役職
		public enum UnionPosition
		{
			NONE,			// ギルド情報なし
			MEMBER,			// 団員
			LEADER,			// 団長
			SUB_LEADER1,	// 副団長（枠1）
			SUB_LEADER2,	// 副団長（枠2）
		}

		// 空いている副団長枠がない
		public const int NO_BLANK_SUB_LEADER = 0;

		/// <summary>
		/// Post of the user in the own guild (UnionMessenger's guild); NONE without guild data.
		/// </summary>
		public static UnionPosition CheckUnionPosition(int user_id)
		{
			Guild guild = UnionMessenger.Instance.mGuild;
			if (guild == null)
			{
				return UnionPosition.NONE;
			}
			if (guild.master_user_id == user_id)
			{
				return UnionPosition.LEADER;
			}
			if (guild.sub_master1_user_id == user_id)
			{
				return UnionPosition.SUB_LEADER1;
			}
			if (guild.sub_master2_user_id == user_id)
			{
				return UnionPosition.SUB_LEADER2;
			}
			return UnionPosition.MEMBER;
		}

		/// <summary>
		/// Whether the user may make offers for the guild (search players): the leader and the sub
		/// leaders may.
		/// </summary>
		public static bool IsGuildToOffer(int user_id)
		{
			UnionPosition position = CheckUnionPosition(user_id);
			return position == UnionPosition.LEADER
				|| position == UnionPosition.SUB_LEADER1
				|| position == UnionPosition.SUB_LEADER2;
		}

		/// <summary>
		/// The first free sub-leader slot: 1 or 2, or NO_BLANK_SUB_LEADER when both are taken or
		/// there is no guild data.
		/// </summary>
		public static int GetBlankSubLeaderPosition()
		{
			Guild guild = UnionMessenger.Instance.mGuild;
			if (guild == null)
			{
				return NO_BLANK_SUB_LEADER;
			}
			if (guild.sub_master1_user_id == 0)
			{
				return 1;
			}
			if (guild.sub_master2_user_id == 0)
			{
				return 2;
			}
			return NO_BLANK_SUB_LEADER;
		}

		/// <summary>
		/// Cuts the appeal comment from the end until it fits LENGTH_GUILD_COMMENT full-width
		/// characters (a full-width character counts as two half-width ones, as for club names).
		/// </summary>
		public static string LimitUnionComment(string comment)
		{
			if (comment == null)
			{
				return string.Empty;
			}
			string result = comment;
			int length = GameConstantDataManager.Get("LENGTH_GUILD_COMMENT").intValue * 2;
			while (result.Length > 0 && StringModify.GetStringLength(result) > length)
			{
				result = result.Substring(0, result.Length - 1);
			}
			return result;
		}

		/// <summary>
		/// Name of a guild language; the fixed "other language" label for an id the master data
		/// lacks.
		/// </summary>
		public static string GetUnionLanguageName(int language_id)
		{
			LanguageData data = LanguageDataManager.Get(language_id);
			if (data != null)
			{
				return data.name;
			}
			return TextDataManager.Change(TextDataManager.MSG_COMMON_T_GUILDLANGUAGE10);
		}

		/// <summary>
		/// Select window of the nationalities, the current one marked. The dialog's toggle id is the
		/// chosen nationality id.
		/// </summary>
		public static void OpenNationalitySelectDialog(int select_id, Dialog.Callback callback)
		{
			List<SelectWindowDialog.DataParam> list = new List<SelectWindowDialog.DataParam>();
			int select_no = -1;
			foreach (NationalityData data in NationalityDataManager.MakeList())
			{
				if (data.id == select_id)
				{
					select_no = list.Count;
				}
				list.Add(makeParam(data.id, data.name));
			}
			DialogManager.mInstance.CallSelectDialog(list.ToArray(), select_no, SelectWindowDialog.TitleType.Nationality, SelectWindowDialog.ButtonType.OkClose, callback);
		}

		/// <summary>
		/// Select window of the languages offered to this publisher, the current one marked.
		/// </summary>
		public static void OpenLanguageSelectDialog(int select_id, Dialog.Callback callback)
		{
			List<SelectWindowDialog.DataParam> list = new List<SelectWindowDialog.DataParam>();
			int select_no = -1;
			List<LanguageData> languages = LanguageDataManager.MakeList();
			if (languages != null)
			{
				foreach (LanguageData data in languages)
				{
					if (data.id == select_id)
					{
						select_no = list.Count;
					}
					list.Add(makeParam(data.id, data.name));
				}
			}
			string title = StringUtility.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDLANGUAGE), string.Empty);
			DialogManager.mInstance.CallSelectDialog(list.ToArray(), select_no, SelectWindowDialog.TitleType.Nationality, SelectWindowDialog.ButtonType.OkClose, callback, false, title);
		}

		/// <summary>
		/// Select window of the scout stances, the current one marked.
		/// </summary>
		public static void OpenUnionScoutStanceSelectDialog(int select_id, Dialog.Callback callback)
		{
			List<SelectWindowDialog.DataParam> list = new List<SelectWindowDialog.DataParam>();
			int select_no = -1;
			foreach (GuildScoutStanceData data in GuildScoutStanceDataManager.AllData)
			{
				if (data.id == select_id)
				{
					select_no = list.Count;
				}
				list.Add(makeParam(data.id, data.text));
			}
			string title = StringUtility.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDSTANCE), string.Empty);
			DialogManager.mInstance.CallSelectDialog(list.ToArray(), select_no, SelectWindowDialog.TitleType.Nationality, SelectWindowDialog.ButtonType.OkClose, callback, false, title);
		}

		private static SelectWindowDialog.DataParam makeParam(int id, string name)
		{
			SelectWindowDialog.DataParam param = new SelectWindowDialog.DataParam();
			param.id = id;
			param.name = name;
			param.text = string.Empty;
			return param;
		}
	}
}
