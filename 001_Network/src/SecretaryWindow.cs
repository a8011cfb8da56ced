/*
 * Shows an assistant dialog that pages through a message and plays in award items in batches of up
 * to five. SetAwardItemData copies the award list and builds the first batch of hidden frames.
 * StartAnimation and setLoadData start a one-second wait, after which Update shows the frames and
 * plays their entry animation, then waits for the OK button or a screen touch depending on the
 * button type. OnButtonClick moves to the next message page first, then to the next item batch,
 * and only when both are used up finishes the dialog or runs the callback. m_itemOffset is the
 * shared cursor into m_awardDataList that setLoadData advances and OnButtonClick tests.
 */
using UnityEngine;
using System.Collections.Generic;
using DeviceEventLibrary;
using System;
using System.Linq.Expressions;
using UnityEngine.UI;

/// <summary>
/// アシスタントウィンドウ.
/// </summary>
public class SecretaryWindow : Dialog
{
	/// <summary>アニメを開始させる時間</summary>
	private static float	ITEM_IN_WAIT			= 1.0f;
	/// <summary>一度に表示するアイテムの数</summary>
	private static int		ITEM_DRAW_NUM			= 5;

	/// <summary>タイトルテキスト</summary>
	public Text eTitleText						= null;
	/// <summary>リストレイアウトオブジェクト</summary>
	public GameObject eLayoutPanel				= null;
	/// <summary>アイテムフレームプレハブ</summary>
	public GameObject eItemFramePrefab			= null;
	/// <summary>ボタンオブジェクト</summary>
	public	GameObject eButton				    = null;
	/// <summary>次へオブジェクト</summary>
	public	GameObject eDown				    = null;
	/// <summary>アシスタントメッセージテキスト</summary>
	public	Text eSecretaryText	 				= null;
	/// <summary>アシスタントメッセージアイテムテキスト</summary>
	public	Text eSecretaryTextItem	 			= null;

	/// <summary>状態</summary>
	private State m_state						= State.NONE;
	/// <summary>構造体[AnimeData]List</summary>
	private List<AnimeData> m_leagueAnimeDataList	= new List<AnimeData>();
	/// <summary>ボタンタイプ</summary>
	private ButtonType			m_buttonType	= ButtonType.SYSTEM_NOT_SET;
	/// <summary>コールバック</summary>
	private Callback			m_callback		= null;
	/// <summary>待機時間</summary>
	private float m_waitTime						= 0;
	/// <summary>メッセージ/string型配列</summary>
	private string[]			m_messages			= null;
	/// <summary>ページ数</summary>
	private int m_page								= 0;
	/// <summary>表示中のページメッセージ</summary>
	private	string m_pageMessage					= string.Empty;

	/// <summary>獲得したリーグアイテム.</summary>
	private	List<AwardItem>		m_awardDataList	= new List<AwardItem>();
	/// <summary>アイテムの配列数と一致する値</summary>
	private	int		m_itemOffset				= 0;

	/// <summary>
	/// ========================
	/// [外部]リーグ報酬アニメ
	/// </summary>
	public void StartAnimation()
	{
		m_state = State.WAIT;
		// Restarts the wait, so the current frames play in again after one second.
		m_waitTime = ITEM_IN_WAIT;

		if(eButton != null)
		{
			eButton.SetActive(false);
		}

		// Hides the current frames so they appear only when Update ends the wait.
		setData();
	}

	/// <summary>
	/// 報酬アイテム読み込みをセットする
	/// </summary>
	private void setLoadData()
	{
		m_state = State.WAIT;
		m_waitTime = ITEM_IN_WAIT;
		
		if(eButton != null)
		{
			eButton.SetActive(false);
		}

		//表示中のアイテムを破棄する.
		for (int i = m_leagueAnimeDataList.Count, j = 0; j < i; j++)
		{
			// Always takes the first entry and removes it; the count captured at loop start bounds
			// the loop, and the list ends empty.
			AnimeData data = m_leagueAnimeDataList[0];

			// Detaches the frame first, because Destroy only takes effect at the end of the frame
			// and the layout would otherwise still include it.
			data.mObj.transform.SetParent(null);
			UnityEngine.GameObject.Destroy(data.mObj);
			m_leagueAnimeDataList.Remove(data);
		}
		
		if (eLayoutPanel != null && eItemFramePrefab != null)
		{
			for (int i = 0; i < ITEM_DRAW_NUM; i++)
			{
				// Stops when the awards run out, so the last batch may be short. Example: 12
				// awards load as 5, 5 and 2.
				if(m_itemOffset >= m_awardDataList.Count)
				{
					break;
				}

				AwardItem reward = m_awardDataList[m_itemOffset];
				
				GameObject obj = GameObject.Instantiate(eItemFramePrefab) as GameObject;
				LeagueItemFrame item = obj.GetComponent<LeagueItemFrame>();

		
				//構造体を作って格納する
				AnimeData data;
				data				= new AnimeData();
				data.mObj			= obj;
				data.mLeagueItemFrame		= item;
				data.mAnim			= obj.GetComponent<Animator>();
				data.mAnimCtrl		= obj.GetComponent<AnimationControler>();

				//データをセットする
				item.SetData(reward.target_type, reward.target_value, reward.cnt);

				//レイアウトオブジェクトの子にする
				Vector3 localScale = obj.transform.localScale;

				// Keeps the local values when parenting; the scale is restored just after.
				obj.transform.SetParent(eLayoutPanel.transform, false);

				obj.transform.localScale	= localScale;

				//位置をリセットする
				Vector3 localPosition		= obj.transform.localPosition;
				// Only x and y are reset; z is kept.
				localPosition.x				= 0;
				localPosition.y				= 0;
				obj.transform.localPosition = localPosition;

				//先にオブジェクトを非表示にする
				obj.SetActive(false);

				//リストに追加
				m_leagueAnimeDataList.Add(data);

				// Advances the shared cursor by one for each frame built.
				m_itemOffset++;
			}
		}		

		
	}

	/// <summary>
	/// パネルを初期化.
	/// </summary>
	private void setData()
	{
		foreach (AnimeData data in m_leagueAnimeDataList)
		{
			if (data.mObj)
			{
				data.mObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 報酬アイテムを設定する
	/// </summary>
	/// <param name="list"></param>
	public void SetAwardItemData(List<AwardItem> list)
	{
		// Copies the entries into the window's own list, replacing any earlier awards.
		m_awardDataList.Clear();

		if(list != null)
		{
			foreach(AwardItem item in list)
			{
				m_awardDataList.Add(item);
			}
		}

		m_itemOffset = 0;

		// Builds the first batch at once and starts the one-second wait.
		setLoadData();
	}

	/// <summary>
	/// リーグアニメデータの構造体
	/// </summary>
	struct AnimeData
	{
		/// <summary>ゲームオブジェクト</summary>
		public GameObject			mObj;
		/// <summary>フレームファブスクリプト</summary>
		public LeagueItemFrame mLeagueItemFrame;
		/// <summary>アニメーター</summary>
		public Animator				mAnim;
		/// <summary>アニメーションコントローラー</summary>
		public AnimationControler	mAnimCtrl;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		switch ( m_state )
		{
		case State.NONE:
			break;
		case State.WAIT:
			// Uses unscaled time, so the wait also runs while Time.timeScale is 0.
			m_waitTime -= Time.unscaledDeltaTime;

			if ( m_waitTime <= 0 )
			{
				m_state = State.ITEM_IN;
				
				foreach ( AnimeData data in m_leagueAnimeDataList )
				{
					// Every frame in the batch is shown and plays "ItemFrameIn" at the same time.
					data.mObj.SetActive(true);
					data.mAnim.enabled = true;
					data.mAnim.Play("ItemFrameIn");
				}

				foreach ( AnimeData data in m_leagueAnimeDataList )
				{
					// Clears the finish flags so that ITEM_IN waits for the new animations.
					data.mAnimCtrl.m_IsFinish = false;
				}

				//開く音
				if (m_leagueAnimeDataList.Count > 0)
				{
					Sound.Play(Sound.SE.ID_003);
				}
			}
			break;
		case State.ITEM_IN:
			{
				// With an empty batch this stays true, so ITEM_IN ends on its first update.
				bool IsFinish = true;
				
				foreach ( AnimeData data in m_leagueAnimeDataList )
				{
					if ( data.mAnimCtrl.m_IsFinish == false )
					{
						IsFinish		= false;
						break;
					}
				}
				
				if ( IsFinish )
				{
					// Only ButtonType.OK shows the button; every other type waits for a touch.
					if(m_buttonType == ButtonType.OK)
					{
						m_state = State.BUTTON_WAIT;
						if(eButton != null)
						{
							eButton.SetActive(true);
						}
					}
					else
					{
						m_state = State.TOUCH_WAIT;
					}
				}
			}
			break;
		case State.BUTTON_WAIT:
			// The back key also routes to OnButtonClick.
			BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClick);
			break;
		case State.TOUCH_WAIT:
			// Only the start of the first touch counts, so a held finger does not repeat the
			// click.
			if (isTouchBegan())
			{
				OnButtonClick();
			}
			else
			{
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClick);
			}
			break;
		}

	}

	/// <summary>
	/// ボタン押下時コールバック.
	/// </summary>
	public void OnButtonClick()
	{
		Sound.PlayDecideSE();

		// The order is: next page, then next item batch, then finish.
		if (m_messages != null)
		{ 
			if (m_page < m_messages.Length - 1)
			{
				setPage(m_page + 1);
			}
			else if(m_itemOffset < m_awardDataList.Count)
			{
				// Loads the next batch and restarts the wait; the message stays on its last page.
				setLoadData();
			}
			else
			{
				if(m_callback == null)
				{
					// Without a callback, the dialog closes with Result.OK.
					Finish((int)Result.OK);
				}
				else
				{
					m_callback();
				}
			}
		}
		else
		{
			if(m_itemOffset < m_awardDataList.Count)
			{
				setLoadData();
			}
			else if(m_callback == null)
			{
				Finish((int)Result.OK);
			}
			else
			{
				m_callback();
			}
		}
    }

	/// <summary>
	/// タッチ
	/// </summary>
	/// <returns></returns>
	private bool isTouchBegan()
	{
		bool is_touch_began = false;

		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				is_touch_began = true;
			}
		}

		return is_touch_began;
	}

	/// <summary>
	/// タイトルのセット
	/// </summary>
	/// <param name="title"></param>
	public void SetTitle(string title)
	{
		if (eTitleText != null)
		{
			eTitleText.text = title;
		}
	}

	/// <summary>
	/// メッセージのセット
	/// </summary>
	/// <param name="message"></param>
	public void SetMessage(string message)
	{
		//強制的に改行を入れる
		if (message != null)
		{
			// Splits on the page-break code; StringSplitOptions.None keeps empty pages as pages.
			m_messages = message.Split(new string[] { SecretaryManager.CODE_NEW_PAGE }, StringSplitOptions.None);
		}
		else
		{
			m_messages = null;
		}

		//先頭のページしか表示しない
		m_page = 0;
		
		//画面に設定する
		setMessageProcess(m_messages != null ? m_messages[m_page] : string.Empty);
	}

	private void setMessageProcess(string message)
	{
		m_pageMessage = message;

		updateMessage();
	}

	private void updateMessage()
	{
		// With awards the message goes to the item text and the plain text is hidden; without
		// awards it is the other way round.
		if (m_awardDataList.Count > 0)
		{
			eSecretaryTextItem.gameObject.SetActive(true);

			if (eSecretaryText != null)
			{
				eSecretaryText.gameObject.SetActive(false);
			}

			eSecretaryTextItem.text = m_pageMessage;
		}
		else
		{
			if (eSecretaryTextItem != null)
			{
				eSecretaryTextItem.gameObject.SetActive(false);
			}

			eSecretaryText.gameObject.SetActive(true);
			eSecretaryText.text = m_pageMessage;
		}
	}

	/// <summary>
	/// ページの設定
	/// </summary>
	/// <param name="page"></param>
	private void setPage(int page)
	{

		m_page = page;

		if (m_messages != null)
		{
			// Unlike updateMessage, this leaves both texts active and empties the unused one.
			m_pageMessage = m_messages[m_page];

			if (m_awardDataList.Count > 0)
			{
				if (eSecretaryTextItem != null)
				{
					eSecretaryTextItem.text = m_pageMessage;
				}

				if (eSecretaryText != null)
				{
					eSecretaryText.text = string.Empty;
				}
			}
			else
			{
				if (eSecretaryText != null)
				{
					eSecretaryText.text = m_pageMessage;
				}

				if (eSecretaryTextItem != null)
				{
					eSecretaryTextItem.text = string.Empty;
				}
			}

			// The next-page marker shows only when a later page remains.
			if (m_messages.Length == 1 || m_page == m_messages.Length - 1)
			{
				eDown.SetActive(false);
			}
			else
			{
				eDown.SetActive(true);
			}
		}
		else
		{
			eDown.SetActive(false);
		}
	}

	//コールバックを設定する
	public void SetCallback(Callback call)
	{
		m_callback = call;
	}

	//ボタンタイプを設定する
	public void SetButtonType(ButtonType type)
	{
		m_buttonType = type;
	}	

	public enum ButtonType
	{
		/// <summary>
		/// The default; like every type except OK, it leads to waiting for a touch.
		/// </summary>
		SYSTEM_NOT_SET = -1,
		OK,
		TOUCH,
		KIND,
	}

	/// <summary>
	/// When set, this runs instead of Finish once all pages and items are done.
	/// </summary>
	public delegate void Callback();

	/// <summary>
	/// ダイアログの戻り値.
	/// </summary>
	public enum Result
	{
		OK,
		KIND,
	}

	/// <summary>
	/// 状態.
	/// </summary>
	private enum State
	{
		NONE,
		WAIT,			// 待機.
		ITEM_IN,		// アイテムフレームイン.
		BUTTON_WAIT,	//ボタン待機
		TOUCH_WAIT,		//画面タッチ待機
	}
}
