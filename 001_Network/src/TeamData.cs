using System;
using System.Collections.Generic;

/// <summary>
/// ユーザーのチーム（デッキ）データ
/// The reply fields (user_team, user_teams) carry owned footballer ids per slot; ParamToWork copies
/// them into the work arrays (goalKeeper, fieldPlayers, subPlayers) that the formation screen and
/// TeamManager read, and WorkToParam writes the work arrays back before a save. An empty slot is 0
/// in the work arrays and null in the reply fields.
/// </summary>
[JsonSerializable]
public class TeamData : ICloneable, IDataAfterSetup
{
	public const int FIELD_PLAYER_NUM = 10;		// フィールドプレイヤー数
	public const int BENCH_PLAYER_NUM = 5;		// ベンチ数

	// デッキ番号
	public int deck_num;
	// デッキ名
	public string deck_name;
	// フォーメーションID (1始まり)
	public int formation_id;

	// スタメン (所持選手ID)
	public long? user_footballer_id1;
	public long? user_footballer_id2;
	public long? user_footballer_id3;
	public long? user_footballer_id4;
	public long? user_footballer_id5;
	public long? user_footballer_id6;
	public long? user_footballer_id7;
	public long? user_footballer_id8;
	public long? user_footballer_id9;
	public long? user_footballer_id10;
	// GK
	public long? user_footballer_id_keeper;
	// ベンチ
	public long? user_footballer_id_bench1;
	public long? user_footballer_id_bench2;
	public long? user_footballer_id_bench3;
	public long? user_footballer_id_bench4;
	public long? user_footballer_id_bench5;

	// 役割 (スタメンの番号)
	public int? roll_captain_num;
	public int? roll_kicker_pk_num;
	public int? roll_kicker_fk_long_num;
	public int? roll_kicker_fk_short_num;
	public int? roll_kicker_ck_left_num;
	public int? roll_kicker_ck_right_num;

	// デッキの種類フラグ (0:なし 1:あり)
	public int main_deck_flag;
	public int cup_deck_flag;
	public int regulation_cup_deck_flag;
	public int guild_cup_deck_flag;
	public int spare_deck_flag1;
	public int spare_deck_flag2;
	public int spare_deck_flag3;
	public int spare_deck_flag4;
	public int spare_deck_flag5;
	public int spare_deck_flag6;

	// 作業用 (所持選手ID、空きは0)
	[JsonNonSerialized]
	public long goalKeeper;
	[JsonNonSerialized]
	public long[] fieldPlayers = new long[FIELD_PLAYER_NUM];
	[JsonNonSerialized]
	public long[] subPlayers = new long[BENCH_PLAYER_NUM];
	/// <summary>
	/// Owned footballers outside the deck. Filled by AfterSetup for the user's own decks only
	/// (SetIsUser(true)); an opponent's or NPC deck has none.
	/// </summary>
	[JsonNonSerialized]
	public long[] reserves = new long[0];

	[JsonNonSerialized]
	private bool m_isUser;

	public TeamData()
	{

	}

	/// <summary>
	/// Implements IDataAfterSetup; rebuilds the work arrays from the reply fields, and for the
	/// user's own deck the reserve list from the owned footballers.
	/// </summary>
	public void AfterSetup()
	{
		ParamToWork();

		List<long> reserveList = new List<long>();
		if (m_isUser && GameStateManager.mOwnedFootballerData.mValue != null)
		{
			foreach (OwnedFootballerData footballer in GameStateManager.mOwnedFootballerData.mValue.Values)
			{
				if (!IsPlayerInTeam(footballer.id))
				{
					reserveList.Add(footballer.id);
				}
			}
		}
		reserves = reserveList.ToArray();
	}

	/// <summary>
	/// ユーザー自身のデッキかどうかを設定する
	/// </summary>
	public void SetIsUser(bool is_user)
	{
		m_isUser = is_user;
	}

	/// <summary>
	/// 受信データを作業用配列に移す
	/// </summary>
	public void ParamToWork()
	{
		goalKeeper = user_footballer_id_keeper ?? 0;

		fieldPlayers = new long[FIELD_PLAYER_NUM];
		fieldPlayers[0] = user_footballer_id1 ?? 0;
		fieldPlayers[1] = user_footballer_id2 ?? 0;
		fieldPlayers[2] = user_footballer_id3 ?? 0;
		fieldPlayers[3] = user_footballer_id4 ?? 0;
		fieldPlayers[4] = user_footballer_id5 ?? 0;
		fieldPlayers[5] = user_footballer_id6 ?? 0;
		fieldPlayers[6] = user_footballer_id7 ?? 0;
		fieldPlayers[7] = user_footballer_id8 ?? 0;
		fieldPlayers[8] = user_footballer_id9 ?? 0;
		fieldPlayers[9] = user_footballer_id10 ?? 0;

		subPlayers = new long[BENCH_PLAYER_NUM];
		subPlayers[0] = user_footballer_id_bench1 ?? 0;
		subPlayers[1] = user_footballer_id_bench2 ?? 0;
		subPlayers[2] = user_footballer_id_bench3 ?? 0;
		subPlayers[3] = user_footballer_id_bench4 ?? 0;
		subPlayers[4] = user_footballer_id_bench5 ?? 0;
	}

	/// <summary>
	/// 作業用配列を送信データに戻す (ParamToWork の逆)
	/// An empty slot (0) becomes null, so MessageSaveUserTeam leaves it out of the request.
	/// </summary>
	public void WorkToParam()
	{
		user_footballer_id_keeper = ToParam(goalKeeper);

		user_footballer_id1 = ToParam(fieldPlayers[0]);
		user_footballer_id2 = ToParam(fieldPlayers[1]);
		user_footballer_id3 = ToParam(fieldPlayers[2]);
		user_footballer_id4 = ToParam(fieldPlayers[3]);
		user_footballer_id5 = ToParam(fieldPlayers[4]);
		user_footballer_id6 = ToParam(fieldPlayers[5]);
		user_footballer_id7 = ToParam(fieldPlayers[6]);
		user_footballer_id8 = ToParam(fieldPlayers[7]);
		user_footballer_id9 = ToParam(fieldPlayers[8]);
		user_footballer_id10 = ToParam(fieldPlayers[9]);

		user_footballer_id_bench1 = ToParam(subPlayers[0]);
		user_footballer_id_bench2 = ToParam(subPlayers[1]);
		user_footballer_id_bench3 = ToParam(subPlayers[2]);
		user_footballer_id_bench4 = ToParam(subPlayers[3]);
		user_footballer_id_bench5 = ToParam(subPlayers[4]);
	}

	private static long? ToParam(long id)
	{
		return (id != 0) ? (long?)id : null;
	}

	/// <summary>
	/// 指定した所持選手がスタメン、GK、ベンチにいるか (控えは含まない)
	/// </summary>
	public bool IsPlayerInTeam(long owned_id)
	{
		if (owned_id == 0)
		{
			return false;
		}
		if (goalKeeper == owned_id)
		{
			return true;
		}
		if (fieldPlayers != null && Array.IndexOf(fieldPlayers, owned_id) >= 0)
		{
			return true;
		}
		if (subPlayers != null && Array.IndexOf(subPlayers, owned_id) >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// デッキの種類 (GameConstant の DECK_TYPE_*) のフラグが立っているか
	/// </summary>
	public bool CheckDeckType(int deck_type)
	{
		if (deck_type == GameConstantDataManager.Get("DECK_TYPE_MAIN").intValue)
		{
			return main_deck_flag != 0;
		}
		if (deck_type == GameConstantDataManager.Get("DECK_TYPE_CUP").intValue)
		{
			return cup_deck_flag != 0;
		}
		if (deck_type == GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue)
		{
			return regulation_cup_deck_flag != 0;
		}
		return false;
	}

	/// <summary>
	/// デッキの種類フラグをコピーする。null は無視する
	/// </summary>
	public void SetDeckFlag(TeamData src)
	{
		if (src == null)
		{
			return;
		}
		main_deck_flag = src.main_deck_flag;
		cup_deck_flag = src.cup_deck_flag;
		regulation_cup_deck_flag = src.regulation_cup_deck_flag;
		guild_cup_deck_flag = src.guild_cup_deck_flag;
		spare_deck_flag1 = src.spare_deck_flag1;
		spare_deck_flag2 = src.spare_deck_flag2;
		spare_deck_flag3 = src.spare_deck_flag3;
		spare_deck_flag4 = src.spare_deck_flag4;
		spare_deck_flag5 = src.spare_deck_flag5;
		spare_deck_flag6 = src.spare_deck_flag6;
	}

	/// <summary>
	/// Clone; the work arrays are copied, not shared, so editing the clone leaves the source as it
	/// was.
	/// </summary>
	public object Clone()
	{
		TeamData clone = (TeamData)this.MemberwiseClone();
		clone.fieldPlayers = (fieldPlayers != null) ? (long[])fieldPlayers.Clone() : null;
		clone.subPlayers = (subPlayers != null) ? (long[])subPlayers.Clone() : null;
		clone.reserves = (reserves != null) ? (long[])reserves.Clone() : null;
		return clone;
	}

	/// <summary>
	/// 同じ編成か (デッキ名、フォーメーション、GK、スタメン、ベンチ、役割を比べる)
	/// Two nulls are equal; null and a deck are not.
	/// </summary>
	public static bool Equals(TeamData a, TeamData b)
	{
		if (a == null || b == null)
		{
			return a == b;
		}
		if (a.deck_name != b.deck_name || a.formation_id != b.formation_id || a.goalKeeper != b.goalKeeper)
		{
			return false;
		}
		if (!SameIds(a.fieldPlayers, b.fieldPlayers) || !SameIds(a.subPlayers, b.subPlayers))
		{
			return false;
		}
		return a.roll_captain_num == b.roll_captain_num
			&& a.roll_kicker_pk_num == b.roll_kicker_pk_num
			&& a.roll_kicker_fk_long_num == b.roll_kicker_fk_long_num
			&& a.roll_kicker_fk_short_num == b.roll_kicker_fk_short_num
			&& a.roll_kicker_ck_left_num == b.roll_kicker_ck_left_num
			&& a.roll_kicker_ck_right_num == b.roll_kicker_ck_right_num;
	}

	private static bool SameIds(long[] a, long[] b)
	{
		if (a == null || b == null)
		{
			return a == b;
		}
		if (a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; ++i)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}
		return true;
	}
}
