/*
 * Builds and runs the scout top screen, a horizontal row of panel buttons. There is one panel for
 * each user gacha whose schedule and step data both resolve, followed by a history panel, all
 * centred inside ePanelLayout. OnEnable clears the row and regenerates it, and clear destroys the
 * panels again. Each Update runs updateScroll, which eases the scroll content toward the panel
 * chosen by a click handler, and then applyScroll, which performs a one-shot jump requested
 * through static fields that outlive the instance. Tutorial flags in save data can lock the row,
 * and Lock, LockTutorial and SetButton match panels to gachas by comparing list position i with
 * mUserGachas[i].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	public class ScoutTop : ScoutBase
	{
		[SerializeField]
		public ScoutScene eScoutScene;
		[SerializeField]
		public ScoutTutorial eScoutTutorial;
		[SerializeField]
		public CampaignTelopScroll eCampaign;
		[SerializeField]
		public Text eTitleText;
		[SerializeField]
		public ScrollRect eScrollRect;
		[SerializeField]
		public GameObject ePanelLayout;
		[SerializeField]
		public PanelButton eScoutButton;
		[SerializeField]
		public PanelButton eHistoryButton;
		[SerializeField]
		public float ePanelSpacing;
		[SerializeField]
		public LockButton eHelpLockButton;
		/// <summary>
		/// Selection value meaning the history panel; updateScroll and applyScroll resolve it to
		/// the last button, m_buttonArray.Count - 1.
		/// </summary>
		public static readonly int HISTORY_ID = -1;
		/// <summary>
		/// Selection value meaning nothing is selected; no scroll is started for it except the
		/// initial snap in updateScroll(true).
		/// </summary>
		public static readonly int NOT_GACHA_ID = -2;
		/// <summary>
		/// Read and reset to NOT_GACHA_ID by applyScroll; the jump happens only when s_jumpGacha is
		/// also set.
		/// </summary>
		private static int s_jumpGachaId = ScoutTop.NOT_GACHA_ID;//既に開いているガチャからガチャに戻って来た時に開いていたページに戻すための苦肉の策
		private static bool s_jumpGacha = false;//ジャンプフラグ。これが立っていないと戻って来た時にリセットする
		private RectTransform m_rect;
		/// <summary>
		/// True while an eased scroll toward a panel is in progress, so the distance is computed
		/// once and not recomputed every frame.
		/// </summary>
		private bool m_requestedScroll;
		/// <summary>
		/// Remaining distance still to scroll; when it reaches exactly 0, updateScroll ends the
		/// scroll and clears the selection.
		/// </summary>
		private float m_deltaScrollX;
		/// <summary>
		/// Per-step amount, the full distance divided by AUTO_SCROLL_TIME; each Update moves one
		/// step, so a scroll takes about that many Update calls.
		/// </summary>
		private float m_scrollSpeed;
		private static readonly float AUTO_SCROLL_TIME = 10.0f;//１０秒で切り替わるように設定する
		private List<PanelButton> m_buttonArray;
		/// <summary>
		/// Set by the click handlers and consumed by updateScroll, which puts it back to
		/// NOT_GACHA_ID once the scroll finishes.
		/// </summary>
		private int m_selectGachaId = ScoutTop.NOT_GACHA_ID;
		private void Awake()
		{
			m_buttonArray = null;
		}
		private void Update()
		{
			// Easing runs first; a pending static jump then sets the layout position directly in
			// the same frame.
			updateScroll();
			applyScroll();
		}
		private void OnDestroy()
		{
			clear();
		}

		//gui
		private void OnEnable()
		{
			// clear empties the title text, so the title must be set after it; clearing first also
			// stops a re-enable from stacking a second row of panels.
			this.clear();
			if(eTitleText != null){
				eTitleText.text = TextDataManager.Change("MSG_GACHAMENU_T_BADGE09");
			}
			this.generate();
		}
		public override void SetActive(bool active)
		{
			base.SetActive(active);
			if(!active){
				this.clear();
			}
		}
		//生成
		private void generate()
		{
			//スクロールパネルセット
			GameObject panelLayout = ePanelLayout;
			//メッセンジャーを取る
			ScoutScene scoutScene = eScoutScene;
			// Without the scene there is no gacha list, so nothing is built and m_buttonArray
			// keeps whatever clear left.
			if(scoutScene == null){
				//先回りして値が無ければエラー
				return;
			}
			Messanger messanger = scoutScene.GetMessanger();
			//このパネルの中に生成
			//生成する前にまず消す
			if(m_buttonArray != null){
				for(int i=0;i<this.m_buttonArray.Count;i++) {
					if(m_buttonArray[i] != null){
						m_buttonArray[i].SetActive(true);
						UnityEngine.Object.Destroy(m_buttonArray[i].gameObject);
					}
					m_buttonArray[i] = null;//とりあえずnull
				}
				m_buttonArray = null;
			}
			// Despite its name, average_width adds up the full row width: for each panel, its Init
			// width, its info button width and one ePanelSpacing.
			float same_offset_x = 0.0f;//同じオフセットにならないようにするため
			float scoll_width = 0.0f;//スクロールバーの幅
			float average_width = 0.0f;//それぞれの幅の平均
			m_buttonArray = new List<PanelButton>();
			//ガチャの部分
			if(messanger != null && messanger.mUserGachas != null) {
				for(int i = 0; i < messanger.mUserGachas.Count; i++) {
					if(messanger.mUserGachas[i] != null) {
						// Both lookups are keyed by gacha_schedule_id, and a panel is made only
						// when both succeed, so skipped entries make m_buttonArray shorter than
						// mUserGachas.
						GachaSchedulesData gachaSchedulesData = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(messanger.mUserGachas[i].gacha_schedule_id);
						GachaStepsData gachaStepsData = GachaStepsDataManager.GetGachaStepsDataWithGroupId(messanger.mUserGachas[i].gacha_schedule_id, messanger.mUserGachas[i].step);

						//両方あったら
						if(gachaSchedulesData != null && gachaStepsData != null) {
							//パネルを生成して
							PanelButton buttonPanel = (PanelButton)GameObject.Instantiate(this.eScoutButton.GetComponent<PanelButton>());
							if(buttonPanel != null){
								buttonPanel.transform.SetParent(panelLayout.transform, false);
								TopButton topButton = buttonPanel.GetComponent<TopButton>();
								if(topButton != null){
									Texture texture = gachaSchedulesData.LoadTexture();
									// Init receives the gacha's list index and the scene's count
									// for it, and returns the panel width added to the row total.
									average_width += topButton.Init(i, ref gachaSchedulesData, ref gachaStepsData, ref texture,eScoutScene.GetCount(i, true));
									if(topButton.eInfoButtonRect != null){
										average_width += topButton.eInfoButtonRect.sizeDelta.x;
									}
									average_width += this.ePanelSpacing;
									texture = null;
								}
								topButton = null;

								buttonPanel.SetActive(true);//さっきと同じ方式をとってみる

								//リストに登録する
								m_buttonArray.Add(buttonPanel);

							}
							buttonPanel = null;

						}
						gachaSchedulesData = null;
						gachaStepsData = null;

					}
				}
			}

			//履歴のボタン生成
			PanelButton buttonPanel2 = (PanelButton)GameObject.Instantiate(this.eHistoryButton.GetComponent<PanelButton>());
			if(buttonPanel2 != null){
				buttonPanel2.transform.SetParent(panelLayout.transform, false);
				HistoryButton historyButton = buttonPanel2.GetComponent<HistoryButton>();
				if(historyButton != null){
					Texture texture = GachaSchedulesData.LoadHistoryTexture();
					average_width += historyButton.Init(ref texture);
					if(historyButton.eInfoButtonRect != null){
						average_width += historyButton.eInfoButtonRect.sizeDelta.x;
					}
					average_width += this.ePanelSpacing;
					texture = null;
				}
				historyButton = null;

				//パネルをアクティブに
				buttonPanel2.SetActive(true);//さっきと同じ方式をとってみる

				//リストに登録する
				m_buttonArray.Add(buttonPanel2);

			}
			buttonPanel2 = null;

			//生成した後で位置を設定する
			same_offset_x = -(average_width / 2.0f);//重ねて登録するのですよ
			if(m_buttonArray != null) {
				//半分
				float half_panel_spacing = this.ePanelSpacing / 2.0f;
				for(int i = 0; i < m_buttonArray.Count; i++) {
					if(m_buttonArray[i] != null){
						//ここで画像を持っている
						RawImage raw = m_buttonArray[i].eThemeImage;
						if(raw != null && raw.texture != null){
							//テクスチャがちゃんとあるかをチェック
							float half_width = m_buttonArray[i].transform.gameObject.GetComponent<RectTransform>().sizeDelta.x / 2.0f;

							same_offset_x += half_panel_spacing;//右半分と左半分で半分ずつ
							same_offset_x += half_width;//幅の半分を足して
							m_buttonArray[i].transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(same_offset_x, 0.0f, 0.0f);
							same_offset_x += half_width;//もう半分
							//Iボタンの幅も足す
							if(m_buttonArray[i].eInfoButtonRect != null){
								same_offset_x += m_buttonArray[i].eInfoButtonRect.sizeDelta.x;
							}
							same_offset_x += half_panel_spacing;//右半分と左半分で半分ずつ
						}
						raw = null;
					}
				}
			}

			// Widens the layout by the screen width minus one average panel width. For a 640 total
			// over 2 panels, 320 is subtracted from GAME_SCREEN_WIDTH and the result is added to
			// 640.
			average_width += CommonParam.GAME_SCREEN_WIDTH - average_width / m_buttonArray.Count;//どんな時でも左右が７２０行くように

			//全体の幅を出して
			//１番目が初期位置
			scoll_width = (average_width - base.transform.GetComponent<RectTransform>().sizeDelta.x) / 2.0f;
			RectTransform layoutRect = panelLayout.GetComponent<RectTransform>();
			layoutRect.sizeDelta = new Vector2(average_width, layoutRect.sizeDelta.y);
			layoutRect.localPosition = new Vector2(scoll_width, layoutRect.localPosition.y);

			// With no selection, init snaps the content straight onto the first panel with no
			// easing; applyScroll then applies any pending jump.
			this.updateScroll(true);
			this.applyScroll();

			applyCampaign();//キャンペーンスクロールをセットする
			//ロックボタンを入れてタップできなくしてあげる
			bool flagCompulsory = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
			bool flagGacha1 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
			bool flagTeam = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_1");
			bool flagGacha2 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
			bool flagHelper = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_USE_COACH");
			if(flagCompulsory == false){
				if(flagGacha1 && flagTeam == false || flagGacha2 && flagHelper == false){
					LockTutorial();
					LockAllPanel();
					AllButtonDisable();
					return;
				}
			}
		}
		//全ボタンを有効にする
		public void AllButtonEnable()
		{
			setAllButton(true);
		}

		//全ボタンを殺す
		public void AllButtonDisable()
		{
			setAllButton(false);
		}

		/// <summary>
		/// Toggles only the TopButton info buttons at positions below mUserGachas.Count, so the
		/// trailing history panel is normally left alone.
		/// </summary>
		private void setAllButton(bool flag)
		{
			ScoutScene scoutScene = eScoutScene;
			Messanger messanger = scoutScene.GetMessanger();
			if(m_buttonArray != null) {
				for(int i = 0; i < m_buttonArray.Count; i++) {
					PanelButton buttonPanel = m_buttonArray[i];
					if(buttonPanel != null && messanger.mUserGachas != null && i < messanger.mUserGachas.Count) {
						TopButton topButton = buttonPanel.gameObject.GetComponent<TopButton>();
						if(topButton != null){
							topButton.eInfoButton.enabled = flag;
						}
					}
				}
			}
		}
		//クラスが死んでもアンカーを残しておくために、static変数で状態を覚えておく
		public static void SetJumpGachaId(int id)
		{
			s_jumpGachaId = id;
		}
		public static void ApplyScroll()
		{
			s_jumpGacha = true;
		}
		/// <summary>
		/// Moves the layout so the target panel is centred, clamped to the layout's overhang. With
		/// a layout width of 1600 and a view width of 720, the limit is 440, so a panel at x = 600
		/// gives -600, which clamps to -440. Both statics are reset even when the id is out of
		/// range.
		/// </summary>
		private void applyScroll()
		{
			//ガチャを開く時のみスクロールさせる
			if(s_jumpGacha){
				if(s_jumpGachaId != NOT_GACHA_ID && m_buttonArray != null && s_jumpGachaId < m_buttonArray.Count){
					//IDから位置を引き出して、リストに入っているボタンの位置を取っている
					int index = s_jumpGachaId;
					if(s_jumpGachaId == HISTORY_ID){
						index = m_buttonArray.Count - 1;
					}
					float scroll_limit = -((eScrollRect.gameObject.GetComponent<RectTransform>().sizeDelta.x - ePanelLayout.GetComponent<RectTransform>().sizeDelta.x) / 2.0f);
					float delta_scroll_x = -m_buttonArray[index].transform.localPosition.x;
					float current_y = ePanelLayout.transform.localPosition.y;
					delta_scroll_x = ((Mathf.Abs(delta_scroll_x) < scroll_limit) ? delta_scroll_x : ((delta_scroll_x < 0.0f)? -scroll_limit : scroll_limit));
					ePanelLayout.transform.localPosition = new Vector2(delta_scroll_x, current_y);
				}
				s_jumpGachaId = NOT_GACHA_ID;
				s_jumpGacha = false;
			}
		}
		/// <summary>
		/// The target is minus the selected panel's x, and the distance is current x minus target.
		/// From x 0 toward a panel at 300, the distance is 300 and the speed is 30, so ten steps of
		/// 30 reach -300. The last partial step takes the exact remainder and sets the distance to
		/// 0.
		/// </summary>
		private void updateScroll(bool init = false)
		{
			if(m_buttonArray != null) {
				int select = m_selectGachaId;
				//なんの指定もなかった時のみinitフラグは適用される
				if(m_selectGachaId == NOT_GACHA_ID && init){
					select = 0;
				}else if(m_selectGachaId == HISTORY_ID){
					select = m_buttonArray.Count - 1;
				}
				// An invalid selection starts nothing; the distance stays 0, so the check at the
				// end resets the selection immediately.
				if(m_requestedScroll == false && select >= 0 && select < m_buttonArray.Count && m_buttonArray[select] != null) {
					m_requestedScroll = true;
					m_rect = eScrollRect.content.gameObject.GetComponent<RectTransform>();

					//スクロールの差分を調べる
					float check_x = -m_buttonArray[select].transform.localPosition.x;
					if(m_rect != null) {
						m_deltaScrollX = m_rect.localPosition.x - check_x;//反転してあげる
						m_scrollSpeed = m_deltaScrollX / ScoutTop.AUTO_SCROLL_TIME;
						if(init){
							// In init mode the content jumps straight to the target and the
							// distance is zeroed, so the easing block below moves by 0 and the
							// scroll finishes the same frame.
							check_x = m_rect.localPosition.x - m_deltaScrollX;
							m_rect.localPosition = new Vector3(check_x, m_rect.localPosition.y, m_rect.localPosition.z);
							m_deltaScrollX = 0.0f;
						}
					}
				}

				if(m_requestedScroll && m_rect != null) {
					float delta = ((Mathf.Abs(m_deltaScrollX) < Mathf.Abs(m_scrollSpeed)) ? m_deltaScrollX : m_scrollSpeed);//反転してあげて
					float check_x = delta;
					check_x = m_rect.localPosition.x - delta;//計算
					m_rect.localPosition = new Vector3(check_x, m_rect.localPosition.y, m_rect.localPosition.z);

					// When the remainder is smaller than one step, it has just been applied in
					// full, so it is zeroed rather than subtracted to avoid overshoot.
					if(Mathf.Abs(m_deltaScrollX) < Mathf.Abs(m_scrollSpeed)) {
						m_deltaScrollX = 0.0f;
					}
					else {
						m_deltaScrollX -= m_scrollSpeed;
					}
				}

				//終わったら初期化する
				if(m_deltaScrollX == 0.0f){
					m_selectGachaId = NOT_GACHA_ID;
					m_requestedScroll = false;
					m_rect = null;
				}
			}
		}

		//キャンペーンのスクロールにオッズかイベント情報を入れてあげる
		private void applyCampaign()
		{
			if(eCampaign != null){
				eCampaign.AllClear();
				// Campaign lists are added only when no tutorial component is set or none of the
				// four gacha tutorial stages is active.
				if(eScoutTutorial == null || (eScoutTutorial.IsTutorialPlayGacha() == false && eScoutTutorial.IsTutorialPremiumGachaDescription() == false && eScoutTutorial.IsTutorialRetryGachaDescription() == false && eScoutTutorial.IsTutorialRetryGacha() == false)){
					eCampaign.AddType(ScoutScene.CAMPAIGN_TYPE_0800_LIST);//0800リストをもってくる
					eCampaign.AddType(ScoutScene.CAMPAIGN_TYPE_2800_LIST);//2800リストをもってくる
				}
				// If nothing was added, a single text message fills the telop, as long as the text
				// manager instance exists.
				if(eCampaign.Count() < 1 && DataBase.ManagerBase<TextDataManager, TextData>.IsExistInstance){
					eCampaign.AddString(TextDataManager.Change("MSG_GACHAMENU_T_BADGE10"));
				}
				eCampaign.startTelop(0);
			}
		}
		public void ClickScoutButton(int kind)
		{
			// Recording the selection lets the next updateScroll ease the row onto this panel.
			this.m_selectGachaId = kind;//何のガチャを回したがっているか
			eScoutScene.ClickScoutButton(kind, true);
		}
		public virtual void ClickDetailButton(int kind)
		{
			this.m_selectGachaId = kind;//何のガチャを回したがっているか
			this.eScoutScene.ClickDetailButton(kind);
		}
		public void ClickHistoriesButton()
		{
			this.m_selectGachaId = ScoutTop.HISTORY_ID;
			this.eScoutScene.ClickHistoriesButton();
		}

		/// <summary>
		/// Only panels that have a lock button are locked and have their info button hidden.
		/// </summary>
		public void LockAllPanel()
		{
			if(m_buttonArray != null) {
				for(int i = 0; i < m_buttonArray.Count; i++) {
					PanelButton buttonPanel = m_buttonArray[i];
					if(buttonPanel != null){
						if(buttonPanel.eLockButton != null) {
							buttonPanel.eLockButton.mLocked = true;
							if(buttonPanel.eInfoButton != null){
								GameObject infoButton = buttonPanel.eInfoButton.gameObject;
								if(infoButton != null){
									//表示を切る
									infoButton.SetActive(false);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Locks the theme and button of each panel whose position in mUserGachas carries this
		/// schedule id, and hides its tap icon.
		/// </summary>
		public void Lock(int gacha_id)
		{
			Messanger messanger = eScoutScene.GetMessanger();
			if(m_buttonArray != null) {
				for(int i = 0; i < m_buttonArray.Count; i++) {
					PanelButton buttonPanel = m_buttonArray[i];
					if(buttonPanel != null && messanger != null && messanger.mUserGachas != null && i < messanger.mUserGachas.Count && messanger.mUserGachas[i] != null && gacha_id == messanger.mUserGachas[i].gacha_schedule_id) {
						if(buttonPanel.eLockButton != null) {
							buttonPanel.eLockButton.mLocked = true;
						}
						if(buttonPanel.eLockThemeImage != null) {
							buttonPanel.eLockThemeImage.mLocked = true;
						}
						buttonPanel.SetActiveTapIcon(false);
					}
				}
			}
		}

		public void LockTutorial(int gacha_id)
		{
			Messanger messanger = eScoutScene.GetMessanger();
			if(m_buttonArray != null) {
				for(int i = 0; i < m_buttonArray.Count; i++) {
					PanelButton buttonPanel = m_buttonArray[i];
					if(buttonPanel != null ){
						bool flag = true;
						// The history panel and panels for other gachas get false; the matching
						// panel, and any panel past the end of mUserGachas, get true and show the
						// tap icon.
						if(buttonPanel.m_Index == ScoutTop.HISTORY_ID || (messanger != null && messanger.mUserGachas != null && i < messanger.mUserGachas.Count && messanger.mUserGachas[i] != null && gacha_id != messanger.mUserGachas[i].gacha_schedule_id)){
							flag = false;
						}
						buttonPanel.Lock(flag);
						if(flag != false) {
							buttonPanel.SetActiveTapIcon(true);
						}
					}
				}
			}
		}
		/// <summary>
		/// Disables the back button and locks the help button, but leaves the panels as they are;
		/// generate pairs it with LockAllPanel.
		/// </summary>
		public void LockTutorial()
		{
			MenuCommon.Instance.SetBackButtonEnable(false, false);
			if(eHelpLockButton != null){
				eHelpLockButton.mLocked = true;
			}
		}
		/// <summary>
		/// Unlocks every panel and hides its tap icon, then unlocks the help button.
		/// </summary>
		public void UnlockTutorial()
		{
			if(m_buttonArray != null) {
				for(int i = 0; i < m_buttonArray.Count; i++) {
					PanelButton buttonPanel = m_buttonArray[i];
					if(buttonPanel != null){
						buttonPanel.Unlock();
						buttonPanel.SetActiveTapIcon(false);
					}
				}
			}
			if(eHelpLockButton != null){
				eHelpLockButton.mLocked = false;
			}
		}

		public void SetButton(int gacha_id)
		{
			Messanger messanger = eScoutScene.GetMessanger();
			if(messanger != null && m_buttonArray != null) {
				for(int i = 0; i < m_buttonArray.Count; i++) {
					PanelButton buttonPanel = m_buttonArray[i];
					if(buttonPanel != null && messanger != null && messanger.mUserGachas != null && i < messanger.mUserGachas.Count && messanger.mUserGachas[i] != null && gacha_id == messanger.mUserGachas[i].gacha_schedule_id) {
						// The tutorial returns its copy of the panel, which is given the
						// original's m_Index so it refers to the same entry.
						GameObject gameObject = eScoutTutorial.SetButton(buttonPanel.gameObject, null, false);
						if(gameObject != null) {
							PanelButton copyPanel = gameObject.GetComponent<PanelButton>();
							if(copyPanel != null){
								copyPanel.m_Index = buttonPanel.m_Index;
							}
						}
					}
				}
			}
		}
		private void clear()
		{
			if(eTitleText != null){
				eTitleText.text = string.Empty;
			}
			// Dropping m_rect makes a running scroll stop moving, because the easing step needs
			// m_rect.
			m_rect = null;
			if(m_buttonArray != null){
				for(int i=0;i<this.m_buttonArray.Count;i++) {
					if(m_buttonArray[i] != null){
						m_buttonArray[i].SetActive(false);//次消すのでムービーを停止
						UnityEngine.Object.Destroy(m_buttonArray[i].gameObject);
					}
					m_buttonArray[i] = null;//とりあえずnull
				}
				m_buttonArray = null;
			}
		}
	}
}
