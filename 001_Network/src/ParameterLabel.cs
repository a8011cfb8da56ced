/*
 * Fills one status slot of a player-info view. SetUp stores the requested StatusLabel and, for
 * labels between INVALID and ALL, switches eParam to the keeper or field layout by the player's
 * tag, then tries SetNumber and, if that declines, SetSkill. SetNumber reads value strings from
 * PlayerParameter.textData through the static row table, so that shared array holds whatever the
 * last GetPlayerParameters call wrote. When a compare player is given, CheckParameterChangeArrow
 * runs before the text is set: it writes m_showIcon, which SetNumber hands to eParam, and its
 * return is passed on as the reverse flag. LEVEL and EXP pass through both branches with nothing
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステータス表示用のテキスト(スキルも含む)とステータスの値を変更するコンポーネント
/// </summary>
public class ParameterLabel : MonoBehaviour
{
	/// <summary>
	/// 表示するステータスの枠(数値部分は自動で変更される枠)
	/// </summary>
	public ParamSet eParam;

	/// <summary>
	/// スキルに関してテキストを省略するかどうか
	/// trueの場合は短いテキストを表示する
	/// </summary>
	public bool eIsShortSkillName = false;

	/// <summary>
	/// 表示するステータスの種類
	/// </summary>
	private PlayerInformationText.StatusLabel m_label = PlayerInformationText.StatusLabel.INVALID;

	/// <summary>
	/// 表示する上昇量のスプライト(上昇か？下落か？または特になしか？)
	/// (対象プレイヤーと比較対象プレイヤーのステータスを見て判断される)
	/// </summary>
	private ParamNumber.Show m_showIcon = ParamNumber.Show.ALL;

	/// <summary>
	/// 引数に対応したパラメータの減算方向マークが表示されるようになったかどうか
	/// </summary>
	public bool StartEnd
	{
		get
		{
			// Reports false while no ParamSet is assigned; otherwise it forwards eParam's own
			// flag.
			return (this.eParam == null) ? false : this.eParam.StartEnd;
		}
	}
	
	/// <summary>
	/// The row index is the int value of a StatusLabel, so the rows must stay in StatusLabel order
	/// from FP_KICK_POWER (0) to DEFENSE (18). Column 0 is the base entry in
	/// PlayerParameter.textData, and column 1 is the bonus entry, or Invalid where none exists.
	/// Example: FP_ASSIST is 5, and row 5 gives Assist and AssistBonus.
	/// </summary>
	private static PlayerParameter.StatusParameter[,] list = 
	{
		{ PlayerParameter.StatusParameter.Kick,				PlayerParameter.StatusParameter.KickBonus },
		{ PlayerParameter.StatusParameter.KickAccuracy,		PlayerParameter.StatusParameter.KickAccuracyBonus },
		{ PlayerParameter.StatusParameter.Header,			PlayerParameter.StatusParameter.HeaderBonus },
		{ PlayerParameter.StatusParameter.Speed,			PlayerParameter.StatusParameter.SpeedBonus },
		{ PlayerParameter.StatusParameter.Agilty,			PlayerParameter.StatusParameter.AgilityBonus },
		{ PlayerParameter.StatusParameter.Assist,			PlayerParameter.StatusParameter.AssistBonus },
		{ PlayerParameter.StatusParameter.Control,			PlayerParameter.StatusParameter.ControlBonus },
		{ PlayerParameter.StatusParameter.Vision,			PlayerParameter.StatusParameter.VisionBonus },
		{ PlayerParameter.StatusParameter.Tackle,			PlayerParameter.StatusParameter.TackleBonus },
		{ PlayerParameter.StatusParameter.Jump,				PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Saving,			PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Positioning,		PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Reaction,			PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Coarching,		PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Mental,			PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Captaincy,		PlayerParameter.StatusParameter.Invalid },
		{ PlayerParameter.StatusParameter.Toughness,		PlayerParameter.StatusParameter.ToughnessBonus },
		{ PlayerParameter.StatusParameter.Stamina,			PlayerParameter.StatusParameter.StaminaBonus },
		{ PlayerParameter.StatusParameter.Defense,			PlayerParameter.StatusParameter.DefenseBonus },
	};

	/// <summary>
	/// 表示したいステータスのidとそのテキストの種類を指定してステータスの表示を初期化する
	/// </summary>
	/// <param name="_id">ステータスの表示の枠に割り当てたid</param>
	/// <param name="_type">表示したいステータスのラベル</param>
	/// <param name="_compare_player">表示したいステータスを比較する相手のプレイヤー</param>
	public void SetUp(int _id, Player _player, PlayerInformationText.StatusLabel _type, Player _compare_player = null)
	{
		// Stored before the range check, because SetNumber, SetSkill and the arrow check all read
		// this field. INVALID and ALL are stored but change nothing on screen.
		this.m_label = _type;

		if (this.m_label > PlayerInformationText.StatusLabel.INVALID && this.m_label < PlayerInformationText.StatusLabel.ALL)
		{
			// Only the exact tag "Goal Keeper" selects the keeper layout; any other tag uses the
			// field layout and keeps the bonus text.
			bool keeper = (_player.gameObject.tag == "Goal Keeper") ? true : false;

			// 数値ステータス枠を(FP用or枠用)に差し替える
			this.eParam.SetView(keeper);

			// ステータスの表示の種類がFP、熟練度の時に設定する
			if (this.SetNumber(_id, _player, _compare_player, keeper))
			{
				//数値だったら処理しない
			}
			// スキルの種類の場合に限って設定する
			else if (this.SetSkill(_id, _player))
			{
				//スキルだったら処理しない
			}
		}
	}

	/// <summary>
	/// 数値を設定する
	/// </summary>
	/// <param name="_id"></param>
	/// <param name="_player"></param>
	/// <param name="_keeper"></param>
	/// <returns></returns>
	private bool SetNumber(int _id, Player _player, Player _compare_player, bool _keeper)
	{
		// Covers values 0 to 18, exactly the rows of the table, so the lookup below stays inside
		// it. LEVEL, EXP and the skill labels return false here.
		if (this.m_label > PlayerInformationText.StatusLabel.INVALID && this.m_label <= PlayerInformationText.StatusLabel.DEFENSE)
		{
			// Without a compare player no arrow check runs, and m_showIcon keeps whatever value it
			// last held, which is ALL on a fresh component.
			if (_compare_player != null)
			{
				ParamNumber paramNumber = this.eParam.GetParamNumber(_id);
				if (paramNumber != null)
				{
					// Must run before eParam.SetNumber below, because it sets m_showIcon, which
					// that call reads. The returned flag goes to both the single number and the
					// whole set.
					bool rev = this.CheckParameterChangeArrow(_player, _compare_player);
					paramNumber.SetReverseIcon(rev);
					this.eParam.SetReverseArrow(rev);
				}
			}

			// ステータス(アルファベット)の部分のテキストを取得する
			PlayerParameter.StatusParameter type1 = list[ (int)this.m_label, 0 ];
			// textData is the shared static array written by PlayerParameter.GetPlayerParameters,
			// so this is the value string of the last player passed there, or the question text
			// for a hidden opponent.
			string label1 = PlayerParameter.textData[(int)type1];
			string label2 = string.Empty;

			// Keepers never get the second label, even where the row has a bonus entry such as
			// Toughness.
			if (!_keeper)
			{
				// ステータスによってはステータス(アルファベット)の部分のテキストが二種類存在するものがある場合はそれを表示する
				PlayerParameter.StatusParameter type2 = list[ (int)this.m_label, 1 ];
				// Rows with Invalid leave label2 empty. Rows with a bonus entry still give empty
				// text when GetPlayerParameters stored no positive bonus.
				if (type2 != PlayerParameter.StatusParameter.Invalid)
				{
					// 表示する種類があったら取得する
					label2 = PlayerParameter.textData[(int)type2];
				}
			}

			this.eParam.SetNumber(_id, label1, label2, this.m_showIcon);

			// True tells SetUp not to try the skill branch.
			return true;
		}

		return false;
	}

	/// <summary>
	/// スキルの場合のテキストを設定する
	/// </summary>
	/// <param name="_id"></param>
	/// <param name="_player"></param>
	/// <returns></returns>
	private bool SetSkill(int _id, Player _player)
	{
		// SKILL1 to SETPLAY_SKILL are four consecutive enum values, so skillIndex runs from 0 to
		// 3; for example, SETPLAY_SKILL (24) minus SKILL1 (21) gives 3.
		if (this.m_label >= PlayerInformationText.StatusLabel.SKILL1 && this.m_label <= PlayerInformationText.StatusLabel.SETPLAY_SKILL)
		{
			// スキル取得するためのIndexを割り出す
			// SKILL1～SKILL3、SKILL_SETPLAYの4種類(^^)
			int skillIndex = (int)this.m_label - (int)PlayerInformationText.StatusLabel.SKILL1;
			
			// スキルを取得する
			if (!this.eIsShortSkillName)
			{
				// eIsShortSkillName picks between the full and the short skill name for the same
				// index.
				this.eParam.SetText(_id, _player.GetSkillNameByIndex(skillIndex));
			}
			else
			{
				this.eParam.SetText(_id, _player.GetSkillShortNameByIndex(skillIndex));
			}

			return true;
		}

		// パラメータか熟練度だったら取得したりしない
		return false;
	}

	/// <summary>
	/// 上昇したか下落したかの矢印を表示する処理
	/// </summary>
	/// <param name="_player"></param>
	/// <param name="_compare_player"></param>
	/// <returns></returns>
	private bool CheckParameterChangeArrow(Player _player, Player _compare_player)
	{
		// Column 0 of the row chosen by m_label decides which stat pair the switch below compares.
		PlayerParameter.StatusParameter type = list[ (int)this.m_label, 0 ];

		FieldPlayer fieldPlayer = null;
		FieldPlayer fieldCompPlayer = null;

		GoalKeeper keeper = null;
		GoalKeeper compKeeper = null;

		// 値を比較するために値を取得する
		// ごめんなさい、またまたキャストのVer.です！！
		// (enumの値がFPとGKでは＋してたり同じ値だったり、共通項目もあるので使ってません)
		if (_player.gameObject.tag == "Field Player")
		{
			// Both casts follow the first player's tag, so the compare player is cast to the same
			// type as the displayed one.
			fieldPlayer		= (FieldPlayer)_player;
			fieldCompPlayer = (FieldPlayer)_compare_player;
		}
		else
		{
			// Any tag other than "Field Player" is taken as a keeper here, which leaves
			// fieldPlayer and fieldCompPlayer null.
			keeper		= (GoalKeeper)_player;
			compKeeper	= (GoalKeeper)_compare_player;
		}

		// 値を取得する
		int value = 0;
		int comp = 0;

		// 何を比較するか？？を振り分けて決める
		switch (type)
		{
		// In every case value is the compare player's stat and comp the displayed player's, so
		// value > comp means the compare player is higher.
		case PlayerParameter.StatusParameter.Kick:				// 腕力
			value	= fieldCompPlayer.mShotPower;
			comp	= fieldPlayer.mShotPower;
			break;
		case PlayerParameter.StatusParameter.KickAccuracy:		// 精度
			value	= fieldCompPlayer.mShotAccuracy;
			comp	= fieldPlayer.mShotAccuracy;
			break;
		case PlayerParameter.StatusParameter.Header:			// 頭
			value	= fieldCompPlayer.mHeader;
			comp	= fieldPlayer.mHeader;
			break;
		case PlayerParameter.StatusParameter.Speed:				// スピード
			value	= fieldCompPlayer.mSpeed;
			comp	= fieldPlayer.mSpeed;
			break;
		case PlayerParameter.StatusParameter.Agilty:			// 敏捷
			value	= fieldCompPlayer.mAgility;
			comp	= fieldPlayer.mAgility;
			break;
		case PlayerParameter.StatusParameter.Assist:			// アシスト
			value	= fieldCompPlayer.mAssist;
			comp	= fieldPlayer.mAssist;
			break;
		case PlayerParameter.StatusParameter.Control:			// コントロール
			value	= fieldCompPlayer.mControl;
			comp	= fieldPlayer.mControl;
			break;
		case PlayerParameter.StatusParameter.Vision:			// 視野
			value	= fieldCompPlayer.mVision;
			comp	= fieldPlayer.mVision;
			break;
		case PlayerParameter.StatusParameter.Tackle:			// 当たり
			value	= fieldCompPlayer.mTackle;
			comp	= fieldPlayer.mTackle;
			break;
		case PlayerParameter.StatusParameter.Mental:			// メンタル
			// Mental, Captaincy and Toughness exist on both types, so a non-null compKeeper picks
			// the keeper fields. The keeper-only stats further down read compKeeper directly.
			if (compKeeper != null)
			{
				value	= compKeeper.mMental;
				comp	= keeper.mMental;
			}
			else
			{
				value	= fieldCompPlayer.mMental;
				comp	= fieldPlayer.mMental;
			}
			break;
		case PlayerParameter.StatusParameter.Captaincy:			// 統率力
			if (compKeeper != null)
			{
				value	= compKeeper.mCaptaincy;
				comp	= keeper.mCaptaincy;
			}
			else
			{
				value	= fieldCompPlayer.mCaptaincy;
				comp	= fieldPlayer.mCaptaincy;
			}
			break;
		case PlayerParameter.StatusParameter.Jump:				// ジャンプ
			value	= compKeeper.mJump;
			comp	= keeper.mJump;
			break;
		case PlayerParameter.StatusParameter.Saving:			// セービング
			value	= compKeeper.mSaving;
			comp	= keeper.mSaving;
			break;
		case PlayerParameter.StatusParameter.Positioning:		// ポジショニング
			value	= compKeeper.mPositioning;
			comp	= keeper.mPositioning;
			break;
		case PlayerParameter.StatusParameter.Reaction:			// リアクション
			value	= compKeeper.mReaction;
			comp	= keeper.mReaction;
			break;
		case PlayerParameter.StatusParameter.Coarching:			// コーチング
			value	= compKeeper.mCoarching;
			comp	= keeper.mCoarching;
			break;
		case PlayerParameter.StatusParameter.Toughness:			// タフネス
			if (compKeeper != null)
			{
				value	= compKeeper.mToughness;
				comp	= keeper.mToughness;
			}
			else
			{
				value	= fieldCompPlayer.mToughness;
				comp	= fieldPlayer.mToughness;
			}
			break;
		case PlayerParameter.StatusParameter.Stamina:			// スタミナ
			value	= fieldCompPlayer.mStamina;
			comp	= fieldPlayer.mStamina;
			break;
		case PlayerParameter.StatusParameter.Defense:			// ディフェンス
			value	= fieldCompPlayer.mDefense;
			comp	= fieldPlayer.mDefense;
			break;
		// Invalid leaves both values at 0, which ends in the equal branch and shows no arrow.
		default:												// Invalid
			break;
		}

		// Set when the compare player's mPositionID lies in a higher band than the displayed
		// player's. The bands are below 10, 10 to 14, and 15 and up.
		bool isGK = false;

		// ディフェンスエリアにいた時は、リバースフラグを設定する
		int value1 = 0;
		int value2 = 0;

		// 値を取るポジションを取得する
		if (compKeeper != null)
		{
			value1 = keeper.mPositionID;
			value2 = compKeeper.mPositionID;
		}
		else
		{
			value1 = fieldPlayer.mPositionID;
			value2 = fieldCompPlayer.mPositionID;
		}

		// Example: value1 = 4 and value2 = 12 gives true; value1 = 12 and value2 = 12, or value1 =
		// 16 and value2 = 3, gives false.
		if (value1 < 10)
		{
			if (value2 >= 10 && value2 < 15)
			{
				isGK = true;
			}
			else if (value2 >= 15)
			{
				isGK = true;
			}
		}
		else if (value1 < 15)
		{
			if (value2 >= 15)
			{
				isGK = true;
			}
		}

		// 値を比較して、矢印を表示する。
		if (value > comp)
		{
			// 上昇？下落？で表示マーク(^^)を変更する。
			if (!isGK)
			{
				// Example: a compare stat of 70 against a displayed 65 shows FALL with the flag
				// false; with the flag true, the same numbers show RISE.
				this.m_showIcon = ParamNumber.Show.FALL;
			}
			else
			{
				this.m_showIcon = ParamNumber.Show.RISE;

			}
		}
		else if (value < comp)
		{
			// 上昇？下落？で表示マーク(^^)を変更する。
			if (!isGK)
			{
				this.m_showIcon = ParamNumber.Show.RISE;
			}
			else
			{
				this.m_showIcon = ParamNumber.Show.FALL;

			}
		}
		else
		{
			// 等しいなら矢印なし
			this.m_showIcon = ParamNumber.Show.ALL;
		}

		// The flag both picked the icon above and is returned so that SetNumber can mark the
		// reverse state on eParam.
		return isGK;
	}
}
