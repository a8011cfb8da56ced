/*
 * Holds a working copy of one stored team deck for editing: Reset clones the stored deck picked by
 * m_currentEditDeckNum, SetReserve then builds the reserve list from owned footballers, and Reload
 * runs both in that order. The clone is built on first read of m_CurrentTeamData or
 * m_OriginTeamData, and m_OriginTeamData reads the stored deck so the two can be compared.
 * m_isEditing is set by SetDeckName and cleared by Reset, and while it is set the deck cannot be
 * switched. Static helpers report the cup entry state and default deck names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// チーム編集情報
public class EditTeamData
{
	/*
	 * 編集状態
	 */
	private bool m_isEditing;
	public bool m_IsEditing
	{
		set { m_isEditing = value; }
		get { return m_isEditing; }
	}

	/*
	 * 編集用データ
	 */
	private TeamData m_editTeam;
	public TeamData m_CurrentTeamData
	{
		get
		{
			if (m_editTeam == null)
				Reload();
			return m_editTeam;
		}
	}

	/// <summary>
	/// Returns the stored deck from GameStateManager, not the clone; the null check only makes sure
	/// the clone exists first.
	/// </summary>
	public TeamData m_OriginTeamData
	{
		get
		{
			if (m_editTeam == null)
				Reload();
			return GameStateManager.GetTeamData(m_currentEditDeckNum);
		}
	}

	/*
	 * エントリー情報
	 */
	public int mEntryCupType;
	public int? mEntryScheduleValue;

	//このデッキは元のデッキと同じか
	public bool IsEqualsOriginalTeamData()
	{
		return TeamData.Equals(m_CurrentTeamData, m_OriginTeamData);
	}

	/*
	 * 編集中のデッキ番号
	 */
	private int m_currentEditDeckNum = 1;
	public int GetCurrentEditDeckNum()
	{
		return m_currentEditDeckNum;
	}

	// リロード
	public void Reload()
	{
		Reset();
		SetReserve();
	}

	/// <summary>
	/// 編集中のデッキを変更する
	/// </summary>
	/// <param name="select_type">セレクトタイプ</param>
	public void ChangeCurrentDeck(SelectType select_type)
	{
		switch (select_type )
		{
		case SelectType.MAIN:
			int main_deck_num = GameStateManager.GetCurrentMainDeckNum();
			ChangeCurrentDeck(main_deck_num);
			break;

		case SelectType.CUP_ENTRY:
		case SelectType.REGULATION_ENTRY:
			// Picks the deck whose type marks a cup or regulation entry; if no such deck is
			// stored, it falls back to the main deck.
			int check_deck_type = -1;
			if (select_type == SelectType.CUP_ENTRY)
			{
				check_deck_type = GameConstantDataManager.Get("DECK_TYPE_CUP").intValue;
			}
			else
			{
				check_deck_type = GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue;
			}
			TeamData teamData = GameStateManager.SearchTeamData(check_deck_type);
			if ( teamData!= null )
			{
				ChangeCurrentDeck(teamData.deck_num);
			}
			else
			{
				ChangeCurrentDeck(SelectType.MAIN);
			}
			break;
		}
	}

	/// <summary>
	/// 編集中のデッキを変更する
	/// </summary>
	public void ChangeCurrentDeck(int deck_num)
	{
		// While edits are pending the request is ignored, so the clone and mReserves stay as they
		// were.
		if (m_isEditing) return;
		m_currentEditDeckNum = deck_num;
		Reload();
	}

	/// <summary>
	/// デッキ名の変更
	/// </summary>
	public void SetDeckName(string deck_name)
	{
		if (deck_name != null)
		{
			// Writes straight to m_editTeam, so the clone must already exist; a null name changes
			// nothing, not even the editing flag.
			m_editTeam.deck_name = deck_name;
			m_isEditing = true;
		}
	}

	/*
	 * 控え選手セット
	 */
	public long[] mReserves = new long[0];
	public void SetReserve(bool trade_out = false)
	{
		List<long> reserves = new List<long>();

		// If there is no owned data or no loaded clone, mReserves becomes an empty array.
		if (GameStateManager.mOwnedFootballerData.mValue != null && m_editTeam != null)
		{
			//所持選手の中から
			foreach (OwnedFootballerData footballer in GameStateManager.mOwnedFootballerData.mValue.Values)
			{
				long footballerId = footballer.id;
				//スタメンの選手、GKの選手、サブの選手は控え選手リスト(reserves)に入っていないこと
				if (Array.IndexOf(m_editTeam.fieldPlayers, footballerId) >= 0)
					continue;
				if (m_editTeam.goalKeeper == footballerId)
					continue;
				if (Array.IndexOf(m_editTeam.subPlayers, footballerId) >= 0)
					continue;
				// With trade_out true, footballers whose other_trade is above zero are also left
				// out.
				if (footballer.other_trade > 0 && trade_out)
				{
					continue;
				}
				reserves.Add(footballerId);
			}
		}

		mReserves = reserves.ToArray();
	}

	/// <summary>
	/// チュートリアル用のデッキを並べ直す
	/// </summary>
	public void ShuffleInTutorial()
	{
		if (m_editTeam == null || m_editTeam.subPlayers == null)
		{
			return;
		}
		//今のデッキは並んでいるかチェックする。（途中で止めた場合に対応）
		int[] subPlayersRarity = new int[5];
		//1.レアリティを取得
		for(int i=0;i<5;i++)
		{
			// A null entry keeps rarity 0, so that slot sorts toward the front.
			subPlayersRarity[i] = 0;
			OwnedFootballerData tmpData = GameStateManager.mOwnedFootballerData.mValue[m_editTeam.subPlayers[i]];
			if(tmpData != null)
			{
				RarityData rData = RarityDataManager.Get (tmpData.commonData.rarity_id);
				subPlayersRarity[i] = rData.id;
			}
		}

		//2.レアリティで並び替え
		for(int co1 = 0;co1 <4;co1++)
		{
			// One pass of adjacent swaps over the five slots moves the highest rarity id to the
			// last slot but does not fully sort: ids 3,1,2,5,4 become 1,2,3,4,5, while 3,2,1,5,4
			// become 2,1,3,4,5.
			if(subPlayersRarity[co1] > subPlayersRarity[co1 + 1])
			{
				long tmpId = m_editTeam.subPlayers[co1];
				m_editTeam.subPlayers[co1] = m_editTeam.subPlayers[co1 + 1];
				m_editTeam.subPlayers[co1 + 1] = tmpId;
				int tmpRarityId = subPlayersRarity[co1];
				subPlayersRarity[co1] = subPlayersRarity[co1 + 1];
				subPlayersRarity[co1 + 1] = tmpRarityId;
			}
		}
	}

	// リセット
	public void Reset()
	{
		TeamData teamData = GameStateManager.GetTeamData(m_currentEditDeckNum);
		createEditTeam(teamData);
		// Cleared after cloning, so a fresh copy counts as unedited.
		m_isEditing = false;
	}

	public void AfterSetup()
	{
		m_CurrentTeamData.AfterSetup();
		bool f1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");
		// Reorders the subs only when the gacha tutorial flag is set and the team save tutorial
		// flag is not.
		if (!f1)
		{
			f1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
			if(f1)
			{
				ShuffleInTutorial ();
			}
		}
	}

	// デッキのロック状態の更新
	public void UpdateUserDeckFlag()
	{
		m_CurrentTeamData.SetDeckFlag(m_OriginTeamData);
	}


	/// <summary>
	/// エントリーチームが含まれているか
	/// </summary>
	public static bool IsEntryFlag()
	{
		bool containCheck = false;
		//エントリー状態のチームがあるか
		switch (GameStateManager.mCurrentCupData.cup_type)
		{
		case CupType.CUP:     // チャンピオンズカップ
			containCheck = GameStateManager.SearchTeamData(GameConstantDataManager.Get("DECK_TYPE_CUP").intValue ) != null;
			break;
		case CupType.REGULATION:     // レギュレーションカップ
			containCheck = GameStateManager.SearchTeamData(GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue) != null;
			break;
		default:
			break;
		}
		// Also counts as entered when the edit team's mEntryCupType equals the current cup type,
		// even if no entry deck is stored.
		if (!containCheck && TeamManager.mInstance.mEditTeam.mEntryCupType == (int)GameStateManager.mCurrentCupData.cup_type)
		{   // 編集中のチームがチャンピオンズカップ/レギュレーションカップにエントリー
			containCheck = true;
		}
		return containCheck;
	}

	// デッキ名のデフォルトを取得
	public static string GetDefaultDeckName(int deck_num)
	{
		string deckName = string.Empty;
		switch (deck_num)
		{
		case 1:     // 1.チームデッキ
			deckName = TextDataManager.Change("MSG_FORMATION_T_DEFAULT_NAME_01");
			break;
		case 2:     // 2.チームデッキ
			deckName = TextDataManager.Change("MSG_FORMATION_T_DEFAULT_NAME_02");
			break;
		case 3:     // 3.チームデッキ
			deckName = TextDataManager.Change("MSG_FORMATION_T_DEFAULT_NAME_03");
			break;
		case 4:     // 4.チームデッキ
			deckName = TextDataManager.Change("MSG_FORMATION_T_DEFAULT_NAME_04");
			break;
		case 5:     // 5.チームデッキ
			deckName = TextDataManager.Change("MSG_FORMATION_T_DEFAULT_NAME_05");
			break;
		// Numbers outside 1 to 5 give an empty string.
		default:
			break;
		}
		return deckName;
	}

	// チームの作成
	private void createEditTeam(TeamData origin_team)
	{
		m_editTeam = null;
		if (origin_team != null)
		{
			// Edits go to this clone, and the stored deck from GetTeamData stays as it was, so it
			// can still be compared.
			m_editTeam = origin_team.Clone() as TeamData;
		}
	}

	// 選択タイプ
	public enum SelectType
	{
		MAIN = 0,           // メイン
		CUP_ENTRY = 1,      // CUPエントリー
		REGULATION_ENTRY = 2,   // レギュレーションカップエントリー
		ALL = 3,
	}
}
