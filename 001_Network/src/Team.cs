using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of a match or of the formation screen. TeamManager creates it (the player's team or
/// the opposing team) and fills its slots with player objects: the goalkeeper, ten field players,
/// five bench slots and the reserves. The formation is held twice: mSelectedFormationID is the
/// 0-based Formation.FormationType index and mOriginalFormationID the 1-based formation id that
/// TeamData.formation_id stores.
/// </summary>
public class Team : MonoBehaviour
{
	/// <summary>
	/// Position role groups: mRoleIndex[(int)role] lists the field-player slots that belong to the
	/// group. The finish-pattern tables (position_role_group1/2) and the cut scenes pick players by
	/// these numbers. Lines and sides come from the formation's pitch points (Formation.mFormations,
	/// x forward and y across): the defence line is x up to 6, the front line x from 24, sides are
	/// beyond 3 to the left or right of the centre.
	/// </summary>
	public enum Roles
	{
		FORWARD = 0,			// 前線
		MIDFIELDER = 1,			// 中盤
		DEFENDER = 2,			// 守備ライン
		LEFT_SIDE = 3,			// 左サイド
		CENTER = 4,				// 中央
		RIGHT_SIDE = 5,			// 右サイド
		LEFT_FORWARD = 6,		// 前線 左
		CENTER_FORWARD = 7,		// 前線 中央
		RIGHT_FORWARD = 8,		// 前線 右
		LEFT_MIDFIELDER = 9,	// 中盤 左
		CENTER_MIDFIELDER = 10,	// 中盤 中央
		RIGHT_MIDFIELDER = 11,	// 中盤 右
		CENTER_BACK = 12,		// 守備 中央
		BACK_LAST_LINE = 13,	// 最終ライン (Formation.GetLastLineNum 人)
		ALL = 99,				// 全フィールドプレイヤー
	}

	private const int ROLE_INDEX_NUM = (int)Roles.ALL + 1;
	private const float DEFENCE_LINE_X = 6f;
	private const float FRONT_LINE_X = 24f;
	private const float SIDE_Y = 3f;

	// 選手
	public GameObject mGoalKeeper;
	public GameObject[] mFieldPlayers = new GameObject[(int)Formation.SpecialNum.FIELD_PLAYER];
	public GameObject[] mSubPlayers = new GameObject[(int)Formation.SpecialNum.BENCH_PLAYER];
	public GameObject[] mReserves;

	// チーム情報
	public string mTeamName;
	public string m_ShortTeamName;
	public int mEmblermID;
	public int mNationalityID;
	public AppDefines.Match.MatchUserType mTeamType;
	public OpponentType mUserOrNPC;
	public OpponentData mTeamSource;		// ユーザーチームの元データ
	public NpcClubData mNpcTeamSource;		// NPCチームの元データ
	public TeamResult mResult = new TeamResult();

	// フォーメーション
	public int mSelectedFormationID;		// 0始まり
	public int mOriginalFormationID;		// 1始まり
	public List<int> mFormationList;		// 所持フォーメーションID (1始まり)
	public bool[] mSelectableFormatons = new bool[(int)Formation.FormationType.All];
	public int[][] mRoleIndex;

	// 状態
	public bool mTeamSetUp;
	public bool mIsUseGuildUniform;
	public bool mIsSwitchingTeamList;

	// 合計値 (SumTheTotal)
	public int mTotalParameter;
	public int mTotalBonus;

	/// <summary>
	/// The deck regulation the cost label was last set up with (SetTeamCostLabel); null when the
	/// match has no regulation.
	/// </summary>
	public DeckRegulation mDeckLimit;
	public bool mIsCostLabelOwner;

	#region UniformNumber
	/// <summary>
	/// 背番号を取得する
	/// The keeper wears the lowest number; a field player wears its slot index plus 2, as
	/// FieldPlayer.UpdateUniformNumber does (slot 0 wears 2). The avatar has numbers 1 to 11 only,
	/// so a bench player takes the number of the same slot index and anything above is capped.
	/// </summary>
	public static int GetUniformNumber(int index, bool isBench, bool isKeeper)
	{
		if (isKeeper)
		{
			return PlayerAvatar.AvatarDefine.UNIFORM_NUMBER_MIN;
		}
		int number = index + 2;
		if (number < PlayerAvatar.AvatarDefine.UNIFORM_NUMBER_MIN)
		{
			number = PlayerAvatar.AvatarDefine.UNIFORM_NUMBER_MIN;
		}
		if (number > PlayerAvatar.AvatarDefine.UNIFORM_NUMBER_MAX)
		{
			number = PlayerAvatar.AvatarDefine.UNIFORM_NUMBER_MAX;
		}
		return number;
	}

	/// <summary>
	/// フィールドプレイヤーの背番号を現在のポジションに合わせる
	/// </summary>
	public void UpdateFieldUniformNumber()
	{
		for (int i = 0; i < mFieldPlayers.Length; ++i)
		{
			FieldPlayer player = GetPlayer<FieldPlayer>(mFieldPlayers[i]);
			if (player != null)
			{
				player.UpdateUniformNumber(player.mPositionID);
			}
		}
	}
	#endregion

	#region Role
	/// <summary>
	/// フォーメーションから役割グループを決める
	/// Each group lists its field-player slots in ascending order of the player's raw power
	/// (FieldPlayer.mPlayerPower), slot order breaking ties, so a finish pattern's LowIndex order
	/// takes the weaker player first and HighIndex (the reversed list) the stronger. An empty group
	/// is an empty array.
	/// </summary>
	public void DefineTheRole(int formation_id)
	{
		List<int>[] groups = new List<int>[ROLE_INDEX_NUM];
		for (int i = 0; i < ROLE_INDEX_NUM; ++i)
		{
			groups[i] = new List<int>();
		}

		Vector2[] points = null;
		if (formation_id >= 0 && formation_id < (int)Formation.FormationType.All)
		{
			points = Formation.mInstance.mFormations[formation_id];
		}

		int lastLineNum = 0;
		if (points != null)
		{
			lastLineNum = Formation.GetLastLineNum(formation_id);
		}

		for (int index = 0; index < mFieldPlayers.Length; ++index)
		{
			groups[(int)Roles.ALL].Add(index);
			if (points == null || index >= points.Length)
			{
				continue;
			}

			Vector2 point = points[index];
			// 前後のライン
			Roles line;
			if (point.x <= DEFENCE_LINE_X)
			{
				line = Roles.DEFENDER;
			}
			else if (point.x >= FRONT_LINE_X)
			{
				line = Roles.FORWARD;
			}
			else
			{
				line = Roles.MIDFIELDER;
			}
			groups[(int)line].Add(index);

			// 左右
			Roles side;
			if (point.y < -SIDE_Y)
			{
				side = Roles.LEFT_SIDE;
			}
			else if (point.y > SIDE_Y)
			{
				side = Roles.RIGHT_SIDE;
			}
			else
			{
				side = Roles.CENTER;
			}
			groups[(int)side].Add(index);

			// ラインと左右の組み合わせ
			switch (line)
			{
			case Roles.FORWARD:
				groups[(int)(side == Roles.LEFT_SIDE ? Roles.LEFT_FORWARD : (side == Roles.RIGHT_SIDE ? Roles.RIGHT_FORWARD : Roles.CENTER_FORWARD))].Add(index);
				break;
			case Roles.MIDFIELDER:
				groups[(int)(side == Roles.LEFT_SIDE ? Roles.LEFT_MIDFIELDER : (side == Roles.RIGHT_SIDE ? Roles.RIGHT_MIDFIELDER : Roles.CENTER_MIDFIELDER))].Add(index);
				break;
			case Roles.DEFENDER:
				if (side == Roles.CENTER)
				{
					groups[(int)Roles.CENTER_BACK].Add(index);
				}
				break;
			}

			// Formations list their back line first, so the last line is the first slots.
			if (index < lastLineNum)
			{
				groups[(int)Roles.BACK_LAST_LINE].Add(index);
			}
		}

		mRoleIndex = new int[ROLE_INDEX_NUM][];
		for (int i = 0; i < ROLE_INDEX_NUM; ++i)
		{
			List<int> group = groups[i];
			group.Sort((a, b) =>
			{
				int power = GetPlayerPower(a).CompareTo(GetPlayerPower(b));
				return (power != 0) ? power : a.CompareTo(b);
			});
			mRoleIndex[i] = group.ToArray();
		}
	}

	private int GetPlayerPower(int index)
	{
		FieldPlayer player = GetPlayer<FieldPlayer>(mFieldPlayers[index]);
		return (player != null) ? player.mPlayerPower : 0;
	}
	#endregion

	#region Position
	/// <summary>
	/// 選手のポジションを決める
	/// Field players take their slot index as position id and the team's formation, and their
	/// position bonuses are measured again; bench and reserve players take the position ids of
	/// their ranges (Formation.SpecialNum). _tex_update also refreshes the field players' uniform
	/// numbers.
	/// </summary>
	public void SetupPosition(bool _tex_update)
	{
		for (int i = 0; i < mFieldPlayers.Length; ++i)
		{
			FieldPlayer player = GetPlayer<FieldPlayer>(mFieldPlayers[i]);
			if (player == null)
			{
				continue;
			}
			player.mHisTeam = this;
			player.mFormationID = mSelectedFormationID;
			player.mPositionID = i;
			player.mStartingListIndex = i;
			player.Positioning(_tex_update);
		}

		Player keeper = GetPlayer<Player>(mGoalKeeper);
		if (keeper != null)
		{
			keeper.mHisTeam = this;
		}

		for (int i = 0; i < mSubPlayers.Length; ++i)
		{
			Player player = GetPlayer<Player>(mSubPlayers[i]);
			if (player != null)
			{
				player.mHisTeam = this;
				player.mPositionID = i + (int)Formation.SpecialNum.BENCH_PLAYER_OFFSET;
			}
		}

		if (mReserves != null)
		{
			for (int i = 0; i < mReserves.Length; ++i)
			{
				Player player = GetPlayer<Player>(mReserves[i]);
				if (player != null)
				{
					player.mHisTeam = this;
					player.mPositionID = i + (int)Formation.SpecialNum.RESERVE_PLAYER;
				}
			}
		}

		SumTheTotal();
	}

	/// <summary>
	/// 選手を入れ替える
	/// _player and _target exchange their slots (keeper, field, bench or reserve), position ids,
	/// starting-list indexes and world positions. A target outside every slot (a child of the team
	/// not in the lineup) simply takes _player's slot. Reserves are hidden, the others shown.
	/// _update measures the field players' position bonuses again and sums the team totals.
	/// </summary>
	public void ChangePlayer(Player _player, Player _target, bool _update)
	{
		if (_player == null || _target == null || _player == _target)
		{
			return;
		}

		GameObject objA = _player.gameObject;
		GameObject objB = _target.gameObject;

		if (mGoalKeeper == objA)
		{
			mGoalKeeper = objB;
		}
		else if (mGoalKeeper == objB)
		{
			mGoalKeeper = objA;
		}
		SwapSlot(mFieldPlayers, objA, objB);
		SwapSlot(mSubPlayers, objA, objB);
		SwapSlot(mReserves, objA, objB);

		int positionID = _player.mPositionID;
		_player.mPositionID = _target.mPositionID;
		_target.mPositionID = positionID;

		int startingListIndex = _player.mStartingListIndex;
		_player.mStartingListIndex = _target.mStartingListIndex;
		_target.mStartingListIndex = startingListIndex;

		Vector3 position = objA.transform.position;
		objA.transform.position = objB.transform.position;
		objB.transform.position = position;

		_player.mHisTeam = this;
		_target.mHisTeam = this;

		BuildModelOnField(_player);
		BuildModelOnField(_target);
		_player.ShowOrHide(!IsReserve(objA));
		_target.ShowOrHide(!IsReserve(objB));

		if (_update)
		{
			UpdateTheTotal();
		}
	}

	private static void SwapSlot(GameObject[] slots, GameObject objA, GameObject objB)
	{
		if (slots == null)
		{
			return;
		}
		for (int i = 0; i < slots.Length; ++i)
		{
			if (slots[i] == objA)
			{
				slots[i] = objB;
			}
			else if (slots[i] == objB)
			{
				slots[i] = objA;
			}
		}
	}

	/// <summary>
	/// A bench player is made without his model (TeamManager builds the keeper's and the starters');
	/// one who takes the keeper's or a starter's place gets it here, before the match's scenes show him.
	/// </summary>
	private void BuildModelOnField(Player player)
	{
		if ((mGoalKeeper == player.gameObject || Array.IndexOf(mFieldPlayers, player.gameObject) >= 0)
			&& player.AvatarCtrl.IsClean(PlayerAvatar.AvatarController.AccessFlag.Normal))
		{
			player.AvatarCtrl.Generate(true, PlayerAvatar.AvatarController.AccessFlag.Normal);
		}
	}

	private bool IsReserve(GameObject obj)
	{
		return mReserves != null && Array.IndexOf(mReserves, obj) >= 0;
	}
	#endregion

	#region Total
	/// <summary>
	/// 総合値を更新する
	/// Measures every field player's position bonus again, then sums the team totals.
	/// </summary>
	public void UpdateTheTotal()
	{
		for (int i = 0; i < mFieldPlayers.Length; ++i)
		{
			FieldPlayer player = GetPlayer<FieldPlayer>(mFieldPlayers[i]);
			if (player != null)
			{
				player.mFormationID = mSelectedFormationID;
				player.Positioning(false);
			}
		}
		SumTheTotal();
	}

	/// <summary>
	/// 総合値を合計する
	/// mTotalParameter is the field players' totals (bonus included) plus the keeper's total;
	/// mTotalBonus is the field players' position bonuses.
	/// </summary>
	public void SumTheTotal()
	{
		int total = 0;
		int bonus = 0;
		for (int i = 0; i < mFieldPlayers.Length; ++i)
		{
			FieldPlayer player = GetPlayer<FieldPlayer>(mFieldPlayers[i]);
			if (player != null)
			{
				total += player.mTotal;
				bonus += player.mBonusTotal;
			}
		}
		GoalKeeper keeper = GetPlayer<GoalKeeper>(mGoalKeeper);
		if (keeper != null)
		{
			total += keeper.mTotal;
		}
		mTotalParameter = total;
		mTotalBonus = bonus;
	}

	/// <summary>
	/// 前半の間に発動したポジションボーナスを保存する
	/// </summary>
	public void SaveParametersAndTacticalPointsInFirstHalf()
	{
		for (int i = 0; i < mFieldPlayers.Length; ++i)
		{
			FieldPlayer player = GetPlayer<FieldPlayer>(mFieldPlayers[i]);
			if (player != null)
			{
				player.SaveParametersAndTacticalPointsInFirstHalf();
			}
		}
	}

	/// <summary>
	/// チーム力を求める (デッキと所持選手から)
	/// barePower is the sum of the starters' parameter totals (OwnedFootballerData.GetTotal);
	/// dividPower adds each field player's position bonus for its slot in the deck's formation,
	/// the defenders' with the keeper's coaching. Slots whose footballer is not in footballers
	/// count 0. Both values are added to what the caller passes in.
	/// </summary>
	public static void GetPower(TeamData team, OwnedFootballerData[] footballers, ref int dividPower, ref int barePower)
	{
		if (team == null || footballers == null)
		{
			return;
		}
		team.ParamToWork();

		OwnedFootballerData keeper = FindFootballer(footballers, team.goalKeeper);
		int keeperCoaching = 0;
		if (keeper != null)
		{
			int total = keeper.GetTotal();
			barePower += total;
			dividPower += total;
			if (keeper.dynamicData != null)
			{
				keeperCoaching = keeper.dynamicData.coarching;
			}
		}

		for (int i = 0; i < team.fieldPlayers.Length; ++i)
		{
			OwnedFootballerData footballer = FindFootballer(footballers, team.fieldPlayers[i]);
			if (footballer == null)
			{
				continue;
			}
			int total = footballer.GetTotal();
			barePower += total;
			dividPower += total + FieldPlayer.GetBonusTotalPoint(footballer, team, i, keeperCoaching);
		}
	}

	/// <summary>
	/// 対戦相手のチーム力を求める
	/// </summary>
	public static void GetPower(Opponent opponent, ref int dividPower, ref int barePower)
	{
		if (opponent == null || opponent.user_footballers == null)
		{
			return;
		}
		GetPower(opponent.user_team, opponent.user_footballers.ToArray(), ref dividPower, ref barePower);
	}

	private static OwnedFootballerData FindFootballer(OwnedFootballerData[] footballers, long owned_id)
	{
		if (owned_id == 0)
		{
			return null;
		}
		foreach (OwnedFootballerData footballer in footballers)
		{
			if (footballer != null && footballer.id == owned_id)
			{
				return footballer;
			}
		}
		return null;
	}

	/// <summary>
	/// コスト表示を設定する
	/// Keeps the deck regulation the formation screen checks this side against (null: no
	/// regulation) and whether the label is the player's side.
	/// </summary>
	public void SetTeamCostLabel(DeckRegulation deckLimit, bool isPlayerTeam)
	{
		mDeckLimit = deckLimit;
		mIsCostLabelOwner = isPlayerTeam;
		SumTheTotal();
	}
	#endregion

	#region TeamData
	/// <summary>
	/// 編成データを更新する
	/// Writes this team's lineup into the deck being edited (TeamManager.mEditTeam), and marks the
	/// deck as edited when it now differs from the saved one. Only the player's team has a deck.
	/// Helpers are not part of the deck: the bench keeps the user's own players in slot order,
	/// followed by the deck's earlier substitutes that the lineup no longer holds.
	/// </summary>
	public void UpdateTeamData()
	{
		TeamManager manager = TeamManager.mInstance;
		if (manager == null || manager.mPlayerTeam != this)
		{
			return;
		}
		EditTeamData edit = manager.mEditTeam;
		TeamData data = edit.m_CurrentTeamData;
		if (data == null)
		{
			return;
		}

		data.formation_id = mSelectedFormationID + 1;

		Player keeper = GetPlayer<Player>(mGoalKeeper);
		if (keeper != null && !keeper.IsHelper)
		{
			data.goalKeeper = keeper.mNumberInTheClub;
		}

		for (int i = 0; i < mFieldPlayers.Length && i < data.fieldPlayers.Length; ++i)
		{
			Player player = GetPlayer<Player>(mFieldPlayers[i]);
			if (player != null && !player.IsHelper)
			{
				data.fieldPlayers[i] = player.mNumberInTheClub;
			}
		}

		List<long> bench = new List<long>();
		for (int i = 0; i < mSubPlayers.Length; ++i)
		{
			Player player = GetPlayer<Player>(mSubPlayers[i]);
			if (player != null && !player.IsHelper)
			{
				bench.Add(player.mNumberInTheClub);
			}
		}
		foreach (long id in data.subPlayers)
		{
			if (bench.Count >= data.subPlayers.Length)
			{
				break;
			}
			if (id != 0 && !bench.Contains(id) && id != data.goalKeeper && Array.IndexOf(data.fieldPlayers, id) < 0)
			{
				bench.Add(id);
			}
		}
		for (int i = 0; i < data.subPlayers.Length; ++i)
		{
			data.subPlayers[i] = (i < bench.Count) ? bench[i] : 0;
		}

		data.WorkToParam();

		if (!edit.IsEqualsOriginalTeamData())
		{
			edit.m_IsEditing = true;
		}
	}

	/// <summary>
	/// 助っ人 (ヘルパー) の人数 (GK、スタメン、ベンチ)
	/// </summary>
	public int GetSettingFriendPlayerNum()
	{
		int num = 0;
		Player keeper = GetPlayer<Player>(mGoalKeeper);
		if (keeper != null && keeper.IsHelper)
		{
			++num;
		}
		foreach (GameObject obj in mFieldPlayers)
		{
			Player player = GetPlayer<Player>(obj);
			if (player != null && player.IsHelper)
			{
				++num;
			}
		}
		foreach (GameObject obj in mSubPlayers)
		{
			Player player = GetPlayer<Player>(obj);
			if (player != null && player.IsHelper)
			{
				++num;
			}
		}
		return num;
	}

	/// <summary>
	/// ベンチの人数
	/// </summary>
	public int GetBenchCount()
	{
		int count = 0;
		foreach (GameObject obj in mSubPlayers)
		{
			if (obj != null)
			{
				++count;
			}
		}
		return count;
	}

	/// <summary>
	/// ベンチから助っ人を外す (リプレイで助っ人がチームに残らないように)
	/// </summary>
	public void CleanBenchPlayer()
	{
		for (int i = 0; i < mSubPlayers.Length; ++i)
		{
			Player player = GetPlayer<Player>(mSubPlayers[i]);
			if (player != null && player.IsHelper)
			{
				Destroy(mSubPlayers[i]);
				mSubPlayers[i] = null;
			}
		}
	}
	#endregion

	#region Players
	/// <summary>
	/// GKとフィールドプレイヤー全員にスクリプトが付いているか (選手は非同期で作られる)
	/// </summary>
	public bool IsExistPlayerScript()
	{
		if (GetPlayer<Player>(mGoalKeeper) == null)
		{
			return false;
		}
		foreach (GameObject obj in mFieldPlayers)
		{
			if (GetPlayer<Player>(obj) == null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// スタミナを全快にする (GK、スタメン、ベンチ)
	/// </summary>
	public void ResetPlayersStamina()
	{
		foreach (Player player in GetMatchPlayers())
		{
			player.ResetEnergy();
		}
	}

	/// <summary>
	/// 試合中の値 (経験値、評価、得点) を戻す (GK、スタメン、ベンチ)
	/// </summary>
	public void ResetPlayersParamInGame()
	{
		foreach (Player player in GetMatchPlayers())
		{
			player.mEXPinTheGame = 0;
			player.mRatingOnThePlay = 0f;
			player.m_backupEXPinTheGame = 0;
			player.m_backupRatingOnThePlay = 0f;
			player.mScore = 0;
		}
	}

	private List<Player> GetMatchPlayers()
	{
		List<Player> list = new List<Player>();
		Player keeper = GetPlayer<Player>(mGoalKeeper);
		if (keeper != null)
		{
			list.Add(keeper);
		}
		foreach (GameObject obj in mFieldPlayers)
		{
			Player player = GetPlayer<Player>(obj);
			if (player != null)
			{
				list.Add(player);
			}
		}
		foreach (GameObject obj in mSubPlayers)
		{
			Player player = GetPlayer<Player>(obj);
			if (player != null)
			{
				list.Add(player);
			}
		}
		return list;
	}

	public void HidePlayers()
	{
		gameObject.SetActive(false);
	}

	public void ShowPlayers()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// チームと選手を破棄する (選手はチームの子なので一緒に消える)
	/// </summary>
	public void ResetTeamAndPlayers()
	{
		mTeamSetUp = false;
		mGoalKeeper = null;
		Array.Clear(mFieldPlayers, 0, mFieldPlayers.Length);
		Array.Clear(mSubPlayers, 0, mSubPlayers.Length);
		mReserves = null;
		mRoleIndex = null;
		Destroy(gameObject);
	}

	private static T GetPlayer<T>(GameObject obj) where T : Player
	{
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<T>();
	}
	#endregion
}
