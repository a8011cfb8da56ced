using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 練習結果の共通ウィンドウ．
public class TrainingResultCommonWindow : Dialog
{
	/// <summary>
	/// Rows of label and value, an info line and an OK button that can be held back for a while
	/// after opening. OK ends with 0.
	/// </summary>
	public enum PanelInfoType
	{
		NORMAL,		// 通常
	}

	/// <summary>
	/// One row: label, value, kind, and whether a campaign raised the value (shown marked).
	/// </summary>
	public class PanelParam
	{
		public string			mLabel;
		public string			mValue;
		public PanelInfoType	mType;
		public bool				mIsCampaign;

		public PanelParam(string label, string value, PanelInfoType type, bool is_campaign)
		{
			mLabel = label;
			mValue = value;
			mType = type;
			mIsCampaign = is_campaign;
		}
	}

	private enum STATUS
	{
		None,
		In,
		Wait,		// OK ボタン表示待ち
		Normal,
		Out,
	}

	public	Text		e_TitleText		=	null;
	public	Text		e_InfoText		=	null;
	public	GameObject	e_ButtonOk		=	null;
	public	GameObject	e_PanelPrefab	=	null;	// Text（ラベル、値）と キャンペーン表示
	public	Transform	e_Content		=	null;

	private float		m_okDelayTime	=	0.0f;
	private STATUS		state			=	STATUS.None;

	public override void Start()
	{
		base.Start();
		e_ButtonOk.SetActive( m_okDelayTime <= 0.0f);
		state = STATUS.In;
	}

	private void Update()
	{
		switch (state)
		{
			default:
			case STATUS.None:
				break;
			case STATUS.In:
				state = STATUS.Wait;
				break;
			case STATUS.Wait:
				m_okDelayTime -= Time.deltaTime;
				if( m_okDelayTime <= 0.0f)
				{
					e_ButtonOk.SetActive( true);
					state = STATUS.Normal;
				}
				break;
			case STATUS.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickOk);
				break;
			case STATUS.Out:
				Finish( 0);
				break;
		}
	}

	public void SetTitle( string title)
	{
		if( e_TitleText != null)
		{
			e_TitleText.text	=	title;
		}
	}

	public void SetInfo( string message)
	{
		if( e_InfoText != null)
		{
			e_InfoText.text	=	message;
		}
	}

	/** OK ボタンを出すまでの時間（null で待たない） */
	public void SetOkButtonDelayTime( float? delay_time)
	{
		m_okDelayTime	=	delay_time.HasValue ? delay_time.Value : 0.0f;
	}

	/** 行をセット */
	public void SetPanelParam( List<PanelParam> param_list)
	{
		foreach( PanelParam param in param_list)
		{
			GameObject obj = Instantiate( e_PanelPrefab) as GameObject;
			obj.transform.SetParent( e_Content, false);
			obj.SetActive( true);
			Text[] texts = obj.GetComponentsInChildren<Text>( true);
			if( texts.Length > 0)
			{
				texts[0].text = param.mLabel;
			}
			if( texts.Length > 1)
			{
				texts[1].text = param.mValue;
				texts[1].color = param.mIsCampaign ? GameCommonManager.TRAINING_TEXT_COLOR_YELLOW : Color.white;
			}
		}
	}

	public void OnButtonClickOk()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		state = STATUS.Out;
	}
}
