/*
 * Fills a player profile panel with the player's level, total, a badge for unspent points and a
 * warning overlay, each time SetPlayerParams is called. The base ProfileInfo setup runs first and
 * then each setter in turn. getNgPlayerText reads m_player rather than the argument, so the player
 * it checks is whatever m_player holds after that base call. The selection frame is hidden on
 * every refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInfo : ProfileInfo {

	public Text eLv;
	public Text eTotal;
	public CountBadge eBadge;
	public GameObject eFrontParts;
	public GameObject e_SelectFrame;
	public Text eNgText;

	protected override void OnDestroy() {
		eLv = null;
		eTotal = null;
		eBadge = null;

		eFrontParts = null;
		eNgText = null;

		base.OnDestroy();
	}

	public override void SetPlayerParams(Player _player) {

		base.SetPlayerParams(_player);

		//Lv
		setLvText(_player);

		//イマージュ
		setTotal(_player);

		// 残りポイント
		setAllocateBadge(_player);

		//注意テキスト
		updateFrontText();

		if (e_SelectFrame != null) {
			e_SelectFrame.SetActive(false);
		}

	}

	protected virtual void setLvText(Player _player) {
		if (eLv != null) {
			var tmpFormat = TextDataManager.Change("MSG_PLAYERLIST_T_PLAYER_INFO_02_NUM");
			eLv.text = TextDataManager.Change("MSG_PLAYERLIST_T_PLAYER_INFO_02") + 
				 string.Format(tmpFormat, _player.mCurrentLevel.ToString());
		}
	}

	/// <summary>
	/// A FieldPlayer shows mPlayerPower and a GoalKeeper shows mTotal. Any other Player type leaves
	/// total empty, so eTotal keeps its previous text. For example, a goalkeeper with mTotal 120
	/// has "120" inserted into the format.
	/// </summary>
	protected void setTotal(Player _player) {
		var total = string.Empty;
		if (eTotal != null) {

			var fieldPlayer = _player as FieldPlayer;
			if (fieldPlayer != null) {
				total = fieldPlayer.mPlayerPower.ToString();
			} else {
				var gPlayer = _player as GoalKeeper;
				if(gPlayer != null) {
					total = gPlayer.mTotal.ToString();
				}
			}

			if(0 < total.Length) {
				var format = TextDataManager.Change("MSG_PLAYERLIST_T_PLAYER_INFO_06");
				eTotal.text = string.Format(format, total);
			}
		}
	}

	/// <summary>
	/// The count comes from the owned record's ability_bonus_point, and the badge is shown only
	/// when it is above zero. A count of 0 hides the badge; a count of 3 is passed to SetCount and
	/// the badge is shown.
	/// </summary>
	protected void setAllocateBadge(Player _player) {
		if (_player != null && eBadge != null) {
			var ownedPlayer = getOwnedFootballerData(_player);
			if (ownedPlayer != null) {
				int badgeCount = ownedPlayer.ability_bonus_point;
				bool isActive = (0 < badgeCount) && true;

				eBadge.SetCount(badgeCount, false);
				eBadge.gameObject.SetActive(isActive);
			}
		}
	}

	/// <summary>
	/// mNumberInTheClub is the key into the owned footballer collection. The method is virtual, so
	/// subclasses can supply the record in another way.
	/// </summary>
	protected virtual OwnedFootballerData getOwnedFootballerData(Player _player) {

		if (_player == null) {
			return null;
		}
		return GameStateManager.mOwnedFootballerData.mValue[_player.mNumberInTheClub];
	}

	protected void updateFrontText() {

		if (eFrontParts != null) {
			var text = getNgPlayerText();
			// Empty text hides the overlay. Non-empty text shows it only when eNgText is assigned;
			// otherwise the overlay's active state is left as it was.
			if (string.IsNullOrEmpty(text)) {
				eFrontParts.SetActive(false);
			} else {
				if (eNgText != null) {
					eFrontParts.SetActive(true);
					eNgText.gameObject.SetActive(true);
					eNgText.text = text;
				}
			}

		}
	}

	/// <summary>
	/// Returns the message for the first check that matches, in this order: starting member,
	/// trading, studying abroad, not sellable. Returns empty when no player is set or no check
	/// matches.
	/// </summary>
	protected string getNgPlayerText() {

		if(m_player == null) {
			return string.Empty;
		}

		//スタメン登録チェック
		var registNumberList = TeamManager.CheckStartingMemberPlayer(m_player);
		if (registNumberList != null) {
			return TextDataManager.Change("MSG_PLAYERLIST_D_INFO_01");
		}

		//移籍依頼のあるプレイヤー
		if (TeamManager.IsTrading(m_player)) {
			return TextDataManager.Change("MSG_PLAYERLIST_D_INFO_02");
		}

		//留学チェック
		if (TeamManager.IsStudyingAbroad(m_player)) {
			return TextDataManager.Change("MSG_PLAYERLIST_D_INFO_03");
		}


		//チーム戦成長期間中の選手
		if (!TeamManager.IsCanSell(m_player)) {
			return TextDataManager.Change("MSG_PLAYERLIST_D_INFO_04");
		}

		return string.Empty;
	}


}
