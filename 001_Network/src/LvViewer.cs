/*
 * Fills in a player's level text, experience text and experience gauge. In ParameterMask mode it
 * shows question text and an empty gauge instead of the real values.
 */
using UnityEngine;
using UnityEngine.UI;
using P = PlayerParameter;

public class LvViewer : MonoBehaviour {

	public Text eLvText;
	public Text eNeedEXPText;

	public ExGauge eGauge;

	protected Player m_player;

	public virtual void SetPlayerParams(Player _player, ProfileWindow.DispType _type){
		// Stored first, because the helpers below read m_player.
		m_player = _player;

		SetLvText(_type);
		SetNeedEXPText(_type);
		SetExGauge(_type);
	}

	private void SetLvText(ProfileWindow.DispType _type){
		string lv_text = P.textData[(int)P.StatusParameter.Level];
		// When masked, the level shows question text alongside the player's max level, put
		// together with the LEVEL_NUM format.
		if (_type == ProfileWindow.DispType.ParameterMask) {
			lv_text = TextDataManager.Change("MSG_PLAYERSTATUS_T_QUESTION_02");
			string format = TextDataManager.Change("MSG_PLAYERSTATUS_T_LEVEL_NUM");
			lv_text = string.Format(format, lv_text, m_player.mMaxLevel.ToString());
		}

		eLvText.text = TextDataManager.Change("MSG_PLAYERSTATUS_T_LEVEL") + lv_text;
	}

	private void SetNeedEXPText(ProfileWindow.DispType _type){
		string exp_text = P.textData[(int)P.StatusParameter.Exp];
		if (_type == ProfileWindow.DispType.ParameterMask) {
			exp_text = TextDataManager.Change("MSG_PLAYERSTATUS_T_QUESTION_02");
		}

		eNeedEXPText.text = exp_text;
	}

	private void SetExGauge(ProfileWindow.DispType _type){
		if (_type == ProfileWindow.DispType.ParameterMask) {
			// 0 out of 1 shows an empty bar when masked.
			eGauge.SetPoint(0, 1);
		} else {
			eGauge.SetPoint(m_player.mCurrentEXP, m_player.mNeededEXP);
		}
	}
}
