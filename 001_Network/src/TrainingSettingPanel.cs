/*
 * Runs a row of toggles as a single-choice group and fills a set of text blocks whose children are
 * named Num, Title and colon. UpdateToggleStatus turns the chosen active toggle on and disables it
 * so it cannot be clicked off, and turns the other active toggles off. ClickToggleButton drops
 * calls that arrive while m_is_toggle is set. The setters that take an index do nothing when it is
 * out of range.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingSettingPanel : MonoBehaviour
{
	public Toggle[] e_ToggleBtn;
	public LabelToggle[] e_LabelToggle;
	public GameObject[] e_TextBaseObj;

	public CanvasGroup e_CanvasGroup;

	public Text e_SubTitle;

	/// <summary>
	/// Set while a toggle update runs; ClickToggleButton returns early while it is true.
	/// </summary>
	bool m_is_toggle = false;
	/// <summary>
	/// Index of the last selected toggle, or -1 before any selection.
	/// </summary>
	int m_SelectToggle = -1;
	

	
	//サブタイトル更新
	public void SetSubTitle( string str)
	{
		if( e_SubTitle != null )
		{
			e_SubTitle.text = str;
		}
	}
//トグルボタン//
	//ボタン押下
	public void ClickToggleButton( int ofs)
	{
		if( m_is_toggle )
		{
			return;
		}
		else
		{
			m_is_toggle = true;
		}
		
		UpdateToggleStatus( ofs);
		Sound.PlayDecideSE();
	}
	//トグルステータスの更新
	public void UpdateToggleStatus( int selectofs)
	{
		m_SelectToggle = selectofs;
		m_is_toggle = true;

		for (int i=0; i<e_ToggleBtn.Length; i++)
		{
			// Inactive toggles are skipped and keep their state.
			if( e_ToggleBtn[i].gameObject.activeSelf == false)
			{
				continue;
			}

			if( i == selectofs)
			{
				//to True
				SetToggleControl( i , true );
			}
			else
			{
				// Only toggles that are on are switched off, which re-enables them.
				if( e_ToggleBtn[i].isOn )
				{
					SetToggleControl( i , false );
				}
			}
		}
		
		m_is_toggle = false;
	}

	//トグルステータスの更新
	public int GetSelectToggle()
	{
		// Returns the index stored by the last UpdateToggleStatus call, or -1 before any call.
		return m_SelectToggle;
	}

	//トグルテキスト設定
	public void SetToggleText( int ofs , string str )
	{
		if( ofs < 0 || ofs >= e_LabelToggle.Length )
		{
			return;
		}
		if( e_LabelToggle[ofs].view != null )
		{
			e_LabelToggle[ofs].view.text = str;
		}
	}

	//トグルボタン制御
	public void SwitchToggleButton( bool flag )
	{
		if( e_CanvasGroup != null )
		{
			//当たり判定無し
			e_CanvasGroup.blocksRaycasts = flag;
		}
	}

	//トグル表示設定
	public void SetToggleDisp(int ofs , bool flag)
	{
		if( ofs < 0 || ofs >= e_ToggleBtn.Length )
		{
			return;
		}
		e_ToggleBtn[ofs].gameObject.SetActive( flag );
	}
	//トグルコントロール設定
	public void SetToggleControl( int ofs , bool is_on)
	{
		if( ofs < 0 || ofs >= e_LabelToggle.Length)
		{
			return;
		}
		
		//to True
		if( is_on )
		{
			e_ToggleBtn[ofs].isOn = true;
			// The selected toggle is disabled so it cannot be turned off by hand; turning it off
			// enables it again, and UpdateView refreshes the label in both cases.
			e_ToggleBtn[ofs].enabled = false;
			e_LabelToggle[ofs].UpdateView();
		}
		else
		{
			e_ToggleBtn[ofs].isOn = false;
			e_ToggleBtn[ofs].enabled = true;
			e_LabelToggle[ofs].UpdateView();
		}
	}

	//文字列表示設定
	public void SetTextBaseDisp(int ofs , bool flag)
	{
		if( ofs < 0 || ofs >= e_TextBaseObj.Length )
		{
			return;
		}
		e_TextBaseObj[ofs].SetActive( flag );
	}

	//テキストベースのnum設定
	public void SetTextBaseNumText( int ofs , string str)
	{
		if( ofs < 0 || ofs >= e_TextBaseObj.Length )
		{
			return;
		}


		// Looks up the child named Num under the indexed block.
		GameObject objj = e_TextBaseObj[ofs].transform.Find("Num").gameObject;
		if( objj != null )
		{
			Text text = objj.GetComponent<Text>();
			if( text != null )
			{
				text.text = str;
			}
		}
	}
	//テキストベースのnum設定
	public void SetTextBaseNumColor( int offset , Color color)
	{
		if( offset < 0 || offset >= e_TextBaseObj.Length )
		{
			return;
		}


		// Same Num child as SetTextBaseNumText, but sets its color.
		GameObject objj = e_TextBaseObj[offset].transform.Find("Num").gameObject;
		if( objj != null )
		{
			Text text = objj.GetComponent<Text>();
			if( text != null )
			{
				text.color = color;
			}
		}
	}

	//テキストベースの日付設定
	public void SetTextBaseTitleText( int ofs , string str)
	{
		if( ofs < 0 || ofs >= e_TextBaseObj.Length )
		{
			return;
		}
	
		
		// Writes to the child named Title.
		GameObject objj = e_TextBaseObj[ofs].transform.Find("Title").gameObject;
		if( objj != null )
		{
			Text text = objj.GetComponent<Text>();
			if( text != null )
			{
				text.text = str;
			}
		}
	}

	//テキストベースのコロン設定
	public void SetTextBaseColonText( int ofs , string str)
	{
		if( ofs < 0 || ofs >= e_TextBaseObj.Length )
		{
			return;
		}
		
		// Writes to the child named colon, in lowercase.
		GameObject objj = e_TextBaseObj[ofs].transform.Find("colon").gameObject;
		if( objj != null )
		{
			Text text = objj.GetComponent<Text>();
			if( text != null )
			{
				text.text = str;
			}
		}
	}
}
