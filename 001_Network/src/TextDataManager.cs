/*
 * Looks up the client's display texts by id in the text_resources table, which the generic manager
 * base loads, and falls back to the id itself when a text is missing. The string constants give
 * callers the ids, Change does the lookup through the inherited Get, and getRankText joins two
 * Change results with StringUtility.Format into a rank range. HyphenationString passes its text
 * through untouched, so wrapping to fit is left to the Text component that shows it.
 */
using UnityEngine;

/// <summary>
/// The client's texts in the user's language (table text_resources, one file per language),
/// keyed by text id. Change("MSG_COMMON_B_OK") gives the text; the constants below are text ids
/// that code passes to Change.
/// </summary>
public class TextDataManager : DataBase.ManagerBase<TextDataManager, TextData> {

	/// <summary>
	/// Each value is its constant name with the MSG_ prefix added, e.g. ERROR_97 holds
	/// MSG_ERROR_97; a value must match an id in the table, or Change shows the id on screen
	/// instead of a text.
	/// </summary>
	public const string CLUBINFO_T_HOMENAME = "MSG_CLUBINFO_T_HOMENAME";
	public const string CUPMENU_D_06 = "MSG_CUPMENU_D_06";
	public const string CUPTOP_D_02 = "MSG_CUPTOP_D_02";
	public const string ERROR_130 = "MSG_ERROR_130";
	public const string ERROR_97 = "MSG_ERROR_97";
	public const string GUILDCUP_D_GUILDCUPKICKOFFBEFORE1 = "MSG_GUILDCUP_D_GUILDCUPKICKOFFBEFORE1";
	public const string GUILDCUP_D_GUILDCUPKICKOFFBEFORE3 = "MSG_GUILDCUP_D_GUILDCUPKICKOFFBEFORE3";
	public const string GUILDCUP_D_GUILDCUPUSERMAIN3 = "MSG_GUILDCUP_D_GUILDCUPUSERMAIN3";
	public const string GUILDCUP_T_ENEMYCHANGE2 = "MSG_GUILDCUP_T_ENEMYCHANGE2";
	public const string GUILDCUP_T_LEVELBONUS = "MSG_GUILDCUP_T_LEVELBONUS";
	public const string MATCH_BEFORE_B_MATCH_POINT = "MSG_MATCH_BEFORE_B_MATCH_POINT";
	public const string MATCH_BEFORE_B_MATCH_POINT_02 = "MSG_MATCH_BEFORE_B_MATCH_POINT_02";
	public const string MATCH_BEFORE_D_JUSTBEFORE_03 = "MSG_MATCH_BEFORE_D_JUSTBEFORE_03";
	public const string MATCH_BEFORE_T_EXPLAIN_01 = "MSG_MATCH_BEFORE_T_EXPLAIN_01";
	public const string MATCH_BEFORE_T_EXPLAIN_01_EX = "MSG_MATCH_BEFORE_T_EXPLAIN_01_EX";
	public const string MATCH_BEFORE_T_EXPLAIN_02 = "MSG_MATCH_BEFORE_T_EXPLAIN_02";
	public const string MATCH_BEFORE_T_EXPLAIN_05 = "MSG_MATCH_BEFORE_T_EXPLAIN_05";
	public const string MATCH_BEFORE_T_EXPLAIN_06 = "MSG_MATCH_BEFORE_T_EXPLAIN_06";
	public const string MATCH_BEFORE_T_EXPLAIN_07 = "MSG_MATCH_BEFORE_T_EXPLAIN_07";
	public const string MATCH_BEFORE_T_INFO_01 = "MSG_MATCH_BEFORE_T_INFO_01";
	public const string MATCH_BEFORE_T_INFO_02 = "MSG_MATCH_BEFORE_T_INFO_02";
	public const string MATCH_BEFORE_T_INFO_ENEMY_TITLE = "MSG_MATCH_BEFORE_T_INFO_ENEMY_TITLE";
	public const string MATCH_BEFORE_T_INFO_ENEMY_UNION = "MSG_MATCH_BEFORE_T_INFO_ENEMY_UNION";
	public const string MATCH_BEFORE_T_INFO_TITLE = "MSG_MATCH_BEFORE_T_INFO_TITLE";
	public const string MATCH_BEFORE_T_INFO_UNION = "MSG_MATCH_BEFORE_T_INFO_UNION";
	public const string MATCH_BEFORE_T_MATCHCLASS_01 = "MSG_MATCH_BEFORE_T_MATCHCLASS_01";
	public const string MATCH_BEFORE_T_MATCHCLASS_02 = "MSG_MATCH_BEFORE_T_MATCHCLASS_02";
	public const string MATCH_BEFORE_T_MATCHCLASS_03 = "MSG_MATCH_BEFORE_T_MATCHCLASS_03";
	public const string MATCH_BEFORE_T_MATCHCLASS_04_WITH_CUP = "MSG_MATCH_BEFORE_T_MATCHCLASS_04_WITH_CUP";
	public const string MATCH_BEFORE_T_MATCHCLASS_05 = "MSG_MATCH_BEFORE_T_MATCHCLASS_05";
	public const string MATCH_BEFORE_T_MATCHCLASS_06 = "MSG_MATCH_BEFORE_T_MATCHCLASS_06";
	public const string MATCH_BEFORE_T_TEAMNAME_01 = "MSG_MATCH_BEFORE_T_TEAMNAME_01";
	public const string MATCH_BEFORE_T_TEAMNAME_02 = "MSG_MATCH_BEFORE_T_TEAMNAME_02";
	public const string MATCH_BEFORE_T_UNION_SCORE_01 = "MSG_MATCH_BEFORE_T_UNION_SCORE_01";
	public const string MATCH_BEFORE_T_UNION_SCORE_02 = "MSG_MATCH_BEFORE_T_UNION_SCORE_02";
	public const string MATCH_BEFORE_T_UNION_SCORE_03 = "MSG_MATCH_BEFORE_T_UNION_SCORE_03";
	public const string MATCH_BEFORE_T_UNION_SCORE_04 = "MSG_MATCH_BEFORE_T_UNION_SCORE_04";
	public const string MATCH_RESULT_D_JUSTBEFORE_01 = "MSG_MATCH_RESULT_D_JUSTBEFORE_01";
	public const string MATCH_RESULT_D_JUSTBEFORE_02 = "MSG_MATCH_RESULT_D_JUSTBEFORE_02";
	public const string MATCH_RESULT_D_LAYOUT_01 = "MSG_MATCH_RESULT_D_LAYOUT_01";
	public const string MATCH_RESULT_D_LAYOUT_02 = "MSG_MATCH_RESULT_D_LAYOUT_02";
	public const string MATCH_RESULT_T_DROPAWARD_01 = "MSG_MATCH_RESULT_T_DROPAWARD_01";
	public const string MATCH_RESULT_T_RAIDAWARD_02 = "MSG_MATCH_RESULT_T_RAIDAWARD_02";
	/// <summary>
	/// From here the names already carry the MSG_ prefix, so name and value are the same string;
	/// editing the string changes the text looked up, renaming the constant does not.
	/// </summary>
	public const string MSG_COMMON_B_ENTRY = "MSG_COMMON_B_ENTRY";
	public const string MSG_COMMON_D_NGWORD = "MSG_COMMON_D_NGWORD";
	public const string MSG_COMMON_D_WINDOWCLOSE = "MSG_COMMON_D_WINDOWCLOSE";
	public const string MSG_COMMON_T_GUILDLANGUAGE10 = "MSG_COMMON_T_GUILDLANGUAGE10";
	public const string MSG_COMMON_T_HOPECOUNTRYSPACETITLE = "MSG_COMMON_T_HOPECOUNTRYSPACETITLE";
	public const string MSG_COMMON_T_HOPELANGUAGESPACETITLE = "MSG_COMMON_T_HOPELANGUAGESPACETITLE";
	public const string MSG_COMMON_T_HOPESTANCESPACETITLE = "MSG_COMMON_T_HOPESTANCESPACETITLE";
	public const string MSG_COMMON_T_REQUIREMENT = "MSG_COMMON_T_REQUIREMENT";
	public const string MSG_ERROR_31 = "MSG_ERROR_31";
	public const string MSG_GUILD_B_AGREEMENT = "MSG_GUILD_B_AGREEMENT";
	public const string MSG_GUILD_B_CANCEL = "MSG_GUILD_B_CANCEL";
	public const string MSG_GUILD_B_GUILDBUILDTITLE = "MSG_GUILD_B_GUILDBUILDTITLE";
	public const string MSG_GUILD_B_GUILDOFFERTITLE = "MSG_GUILD_B_GUILDOFFERTITLE";
	public const string MSG_GUILD_B_GUILDSEARCHTITLE = "MSG_GUILD_B_GUILDSEARCHTITLE";
	public const string MSG_GUILD_B_REQUESTCANCEL = "MSG_GUILD_B_REQUESTCANCEL";
	public const string MSG_GUILD_D_DFFERCANCEL = "MSG_GUILD_D_DFFERCANCEL";
	public const string MSG_GUILD_D_GUILDSCOUT1 = "MSG_GUILD_D_GUILDSCOUT1";
	public const string MSG_GUILD_D_GUILDSCOUT2 = "MSG_GUILD_D_GUILDSCOUT2";
	public const string MSG_GUILD_T_GUIDE01 = "MSG_GUILD_T_GUIDE01";
	public const string MSG_GUILD_T_GUILDBUILDINFO = "MSG_GUILD_T_GUILDBUILDINFO";
	public const string MSG_GUILD_T_GUILDCOUNTRY = "MSG_GUILD_T_GUILDCOUNTRY";
	public const string MSG_GUILD_T_GUILDLANGUAGE = "MSG_GUILD_T_GUILDLANGUAGE";
	public const string MSG_GUILD_T_GUILDOFFERINFO = "MSG_GUILD_T_GUILDOFFERINFO";
	public const string MSG_GUILD_T_GUILDSEARCHINFO = "MSG_GUILD_T_GUILDSEARCHINFO";
	public const string MSG_GUILD_T_GUILDSTANCE = "MSG_GUILD_T_GUILDSTANCE";
	public const string MSG_GUILD_T_OFFERCANCELGUID = "MSG_GUILD_T_OFFERCANCELGUID";
	public const string MSG_GUILD_T_OFFERCANCEL_TITLE = "MSG_GUILD_T_OFFERCANCEL_TITLE";
	public const string MSG_GUILD_T_OFFERENTRYGUID = "MSG_GUILD_T_OFFERENTRYGUID";
	public const string MSG_GUILD_T_OFFERENTRY_TITLE = "MSG_GUILD_T_OFFERENTRY_TITLE";
	public const string MSG_GUILD_T_OFFERMESSAGE = "MSG_GUILD_T_OFFERMESSAGE";
	public const string MSG_GUILD_T_OFFERMESSAGE2 = "MSG_GUILD_T_OFFERMESSAGE2";
	public const string MSG_GUILD_T_REGISTRATIONCOMMENT = "MSG_GUILD_T_REGISTRATIONCOMMENT";
	public const string MSG_TOP_MENU_T_GUILD = "MSG_TOP_MENU_T_GUILD";
	public const string TOP_S_ADVICE = "MSG_TOP_S_ADVICE";
	public const string TUTORIAL_D_COST01 = "MSG_TUTORIAL_D_COST01";

	/// <summary>
	/// Names the table this manager serves; the remaining arguments are settings of the base class.
	/// </summary>
	public TextDataManager() : base("text_resources", 1, false, false, true) {
	}

	/// <summary>
	/// The text of id, or id itself when the table has no such text, so a missing text shows its
	/// id instead of nothing.
	/// </summary>
	public static string Change(string id) {
		// Get gives null for an id the table lacks, e.g. Change("MSG_UNKNOWN") returns
		// "MSG_UNKNOWN"; a row whose text is null still returns null, since only a missing row
		// falls back to the id.
		TextData data = Get(id);
		if (data == null) {
			// Showing the id keeps the UI from going blank, so a caller that wants to detect a
			// missing text must compare the result with the id, not with null.
			return id;
		}
		// TextData.AfterSetup has already turned the table's literal \n into line breaks here.
		return data.text;
	}

	/// <summary>
	/// The text to show in the Text component of target. Line breaks for its width are left to the
	/// component, which wraps the text itself, so the text comes back as it is whatever the two
	/// options say.
	/// </summary>
	public static string HyphenationString(string text, GameObject target, bool option1 = true, bool option2 = false) {
		// The same string reference comes back, so null in gives null out and no copy is made.
		return text;
	}

	/// <summary>
	/// The range of ranks shown on one ranking page, e.g. ranks 1 and 10 give the rank text of 1,
	/// the hyphen text and the rank text of 10.
	/// </summary>
	public static string getRankText(int top_rank, int bottom_rank) {
		// The rank format is fetched once and used for both ends, e.g. top 11 and bottom 20 give
		// the format filled with 11, then the hyphen text, then the format filled with 20; a
		// missing id shows as the id itself.
		string rank_format = Change("MSG_RANKING_T_RANKINGNUMBER");
		return StringUtility.Format(rank_format, top_rank) + Change("MSG_COMMON_T_HYPHEN") + StringUtility.Format(rank_format, bottom_rank);
	}
}
