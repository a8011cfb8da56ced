/*
 * Shows one player's level, total value, current experience, experience still needed for the next
 * level and an experience gauge on a list panel, and passes a click on the panel to a registered
 * callback. SetPlayerParams scans the owned footballer records for the one whose id equals the
 * player's club number, reads the experience needed from the level data for its rarity and level,
 * and fills only the Text and Image fields that are assigned. SetButtonEvent stores the callback
 * that OnClickButton calls, and each SetPlayerParams call allows the panel to be clicked once
 * more.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingPlayerPanelInfo : ProfileInfo
{
	/// <summary>
	/// Index into the owning list's sorted players that this panel currently shows;
	/// TrainingPlayerPanelList compares it with the wanted index to skip panels that need no
	/// refresh.
	/// </summary>
	public int eListNo;
	public Text eTotalLabel;
	public Text eTotal;
	public Text eLv;
	public Text eNowExp;
	public Text eNextLvExpLabel;
	public Text eNextLvExp;
	public Image eExpGuage;

	/// <summary>
	/// Fetched on the first SetPos call and reused after that.
	/// </summary>
	private RectTransform m_RectTransform;
	private Player m_PlayerData;
	/// <summary>
	/// Clicks accepted since the last SetPlayerParams; any value above zero blocks further clicks.
	/// </summary>
	int m_button_press;

	//ボタン押下
	public delegate void buttonEvent( Player _player);
	private buttonEvent m_button_event;

	//パネルセット
	public void SetPos( float x , float y )
	{
		if( m_RectTransform == null )
		{
			m_RectTransform = gameObject.GetComponent<RectTransform>();
		}
		m_RectTransform.localPosition = new Vector2( x , y );
	}

	//選手情報セット
	public override void SetPlayerParams( Player _player )
	{
		m_PlayerData = _player;
		base.SetPlayerParams( _player );
		string text_str = string.Empty;
		string label_str = string.Empty;

		// Linear scan that stops at the first matching record; if none matches, the labels keep
		// whatever text they showed before.
		foreach (OwnedFootballerData data in GameStateManager.mOwnedFootballerData.mValue.Values)
		{
			if (data.id == _player.mNumberInTheClub)
			{
				int nowExp = 0;
				int nextExp = 0;
				float expper = 0.0f;
				int nextlv = 0;

				FootballerLevelData levelData = FootballerLevelDataManager.Get(data.commonData.rarity_id, data.level);
				nextExp = levelData.experience;
				nowExp = data.level_experience;
				// A zero requirement leaves the gauge at 0 instead of dividing by zero; for
				// example 30 of 120 gives a fill of 0.25.
				if (nextExp != 0)
				{
					expper = ((float)nowExp / (float)nextExp);
				}
	
				//◇Lv
				if (eLv != null)
				{
					text_str = "MSG_COMMON_T_LEVEL";
					text_str = TextDataManager.Change(text_str);
					label_str = "MSG_COMMON_T_LEVELNUM";
					label_str = TextDataManager.Change(label_str);
					// The level label joins two localized templates and then formats the level
					// into the joined string.
					text_str = text_str + label_str;
					text_str = string.Format(text_str, data.level);
					eLv.text = text_str;
				}
				//◇総合ｐ
				if (eTotalLabel != null)
				{
					text_str = "MSG_COMMON_T_PARAM";
					text_str = TextDataManager.Change(text_str);
					eTotalLabel.text = text_str;
				}
				if (eTotal != null)
				{
					int data_total = data.GetTotal();
					text_str = "MSG_COMMON_T_PARAM_NUM";
					text_str = TextDataManager.Change(text_str);
					text_str = string.Format(text_str, data_total);
					eTotal.text = text_str;
				}
				//◇現在経験値
				if (eNowExp != null)
				{
					text_str = "MSG_COMMON_T_NOWEXP";
					text_str = TextDataManager.Change(text_str);
					string splitter = "MSG_COMMON_T_PARTITION4INDEX";
					splitter = TextDataManager.Change(splitter);
					label_str = "MSG_COMMON_T_NOWEXP_NUM";
					label_str = TextDataManager.Change(label_str);
					// The experience text is a label, a localized separator and a number template
					// joined, then formatted with the current experience.
					text_str = text_str + splitter + label_str;
					text_str = string.Format(text_str, nowExp);
					eNowExp.text = text_str;
				}
				//■次のレベルまで
				if (eNextLvExpLabel != null)
				{
					text_str = "MSG_COMMON_T_NEXTEXP";
					text_str = TextDataManager.Change(text_str);
					eNextLvExpLabel.text = text_str;
				}
				if (eNextLvExp != null)
				{
					label_str = "MSG_COMMON_T_NEXTEXP_NUM";
					label_str = TextDataManager.Change(label_str);
					// The remaining experience is the requirement minus the current amount; for
					// example 120 - 30 shows 90.
					nextlv = ( nextExp - nowExp );
					label_str = string.Format( label_str, nextlv );
					eNextLvExp.text = label_str;
				}
				//◇現在経験値ゲージ
				if(eExpGuage != null)
				{
					eExpGuage.fillAmount = expper;
				}
				break;
			}
		}

		// Reset here so a panel that is given a new player can be clicked again.
		m_button_press = 0;
	}
	//ボタン押下設定
	public virtual void OnClickButton()
	{
		// Only the first click after a SetPlayerParams call fires the callback and the sound.
		if( m_button_press > 0 )
		{
			return;
		}

		if( m_button_event != null )
		{
			// The callback receives the player passed in the last SetPlayerParams call.
			m_button_event( m_PlayerData );
		}

		Sound.PlayDecideSE();
		m_button_press ++;
	}
	//ボタン押下設定
	public void SetButtonEvent( buttonEvent eventMethod )
	{
		m_button_event = eventMethod;
	}
}
