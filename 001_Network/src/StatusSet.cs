/*
 * Supplies the stat view settings a status panel reads for field players and keepers, plus a fixed
 * list of four skill labels. OnValidate switches both view lists between the compare and plain
 * settings by mUseMental, and leaves them as they are when mUseCustom is set.
 */
using UnityEngine;

/// <summary>
/// ステータスラベルセット（名称と表示条件の組）
/// </summary>
public class StatusSet : MonoBehaviour 
{
	private static readonly PlayerInformationText.StatusLabel[] m_skillList = {
		PlayerInformationText.StatusLabel.SKILL1,
		PlayerInformationText.StatusLabel.SKILL2,
		PlayerInformationText.StatusLabel.SKILL3,
		PlayerInformationText.StatusLabel.SETPLAY_SKILL
	};

	public bool mUseCustom = false;
	public bool mUseMental = false;

	/// <summary>
	/// Both lists start on the compare settings, and only OnValidate changes them, choosing the
	/// plain settings when mUseMental is off.
	/// </summary>
	private PlayerParameterDefine.View[] m_fieldList = PlayerParameterDefine.FIELD_PLAYER_COMPARE_VIEW_SETTING;
	private PlayerParameterDefine.View[] m_keeperList = PlayerParameterDefine.GOALKEEPER_COMPARE_VIEW_SETTING;

	private void OnValidate()
	{
		if( mUseCustom == true ) {
			//	カスタムは、それ用の表示設定を使ってもらうビハインドデザイン
			return;
		}

		if( mUseMental ) {
			m_fieldList = PlayerParameterDefine.FIELD_PLAYER_COMPARE_VIEW_SETTING;
			m_keeperList = PlayerParameterDefine.GOALKEEPER_COMPARE_VIEW_SETTING;
		}
		else {
			m_fieldList = PlayerParameterDefine.FIELD_PLAYER_VIEW_SETTING;
			m_keeperList = PlayerParameterDefine.GOALKEEPER_VIEW_SETTING;
		}
	}

	public PlayerParameterDefine.View[] mFiledList
	{
		get { return m_fieldList; }
	}

	public PlayerParameterDefine.View[] mKeeperList
	{
		get { return m_keeperList; }
	}
	
	public PlayerInformationText.StatusLabel[] mSkillList
	{
		get { return m_skillList; }
	}
}
