/*
 * Shows the career league standings as a scrollable list of CareerRankingPanel rows. Awake
 * registers the scene with SceneChanger and hides it. init uses the result-ranking flag in
 * CareerDataManager to choose between two setups: arriving after a match (next button, no back
 * key, tutorial prompts) or arriving from the menu (back button and back key). init then builds
 * m_rankingParamList through setData. Update runs setParam once in the INIT state to instantiate
 * the rows and fill the title, then stays in WAIT and handles the back key. Instantiated rows are
 * tracked in m_objectList so Reset can destroy them and shrink the content height again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャリアランキングシーンクラス
/// </summary>
public class CareerRankingScene : SceneBaseInMenuCommon
{
    // シーン内遷移ステート
    private enum State
    {
        /// <summary>
        /// NONE is the value before init runs, and Update does nothing in it.
        /// </summary>
        NONE = 0,
        INIT,
        WAIT  // 凍結
    }
    // ジュニアユースのリーグID
    private static int JUNIOR_LEAGUE_ID = 1;
    // チュートリアルの試合番号
    private static int TUTORIAL_GAME_NO = 2;

    //========================================================
    // メンバ変数
    //========================================================
    public Text eLeftTitle;                                 // 左揃えのタイトル
    public ScrollRect eScrollRect;                          // スクロールビュー
    public RectTransform eScrollRectTransform;              // スクロールビューのRectTransform
    public RectTransform eContentRectTransform;             // スクロールビューのコンテンツのRectTransform
    public GameObject eButton;       // ボタン
    public GameObject e_TapHere;        // タップ促進
    // ランキングパラメータのリスト
    private List<CareerRankingPanel.RankingParam> m_rankingParamList;
    private State m_state;           // ステート
    public CareerRankingPanel mPlayerScorePanelRanking;  // プレイヤーのパネル
    public GameObject ePanelPrefab;                      // 自分のパネル
    public GameObject ePanelPrefabOther;                   // 他のパネル
    public GameObject eScrollBar;                        // スクロールバーの表示物
    public Text eRankingText;          // ランキングのテキスト
    public Text eNationalityText;      // 国のテキスト
    public Text eTeamText;             // シーム名のテキスト
    public Text eWinText;              // 勝利数のテキスト
    public Text eDrawText;             // 引き分けのテキスト
    public Text eLoseText;             // 負けた数のテキスト
    public Text ePointText;            // 得点のテキスト
    public Text eWinPointText;         // 勝敗点のテキスト
    private bool m_isBackKeyEnable;   // バックキー有効フラグ
    /// <summary>
    /// Index in m_rankingParamList of the player's own row; it stays 0 if no entry matches, so the
    /// first row then gets the own-panel prefab.
    /// </summary>
    private int m_myId;               // 自分のID

    // カスタムパフォーマンス用
    public GridLayoutGroup eLayout;     // レイアウト用

    // CustomPerformance用
	private List<GameObject> m_objectList = new List<GameObject>();

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void init()
    {
        base.init();

		Sound.Play( Sound.BGM.ID_005, true );

        // The list is kept across activations and emptied by setData rather than recreated.
        if( m_rankingParamList == null )
        {
            m_rankingParamList = new List<CareerRankingPanel.RankingParam>();
        }

		//------------------------------------------------
		// リザルトから遷移してくる場合
		//------------------------------------------------
        // リザルトの順位表フラグ
        if( CareerDataManager.Instance.mIsResultRanking == false )
        {
            // ボタン非表示
            eButton.SetActive(false);

            // バックボタンを有効にする
            m_isBackKeyEnable = true;

            // メニューの設定
            MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
            MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickBack);
        }
        else
        {
            // Clearing the flag here makes the next entry into this scene take the menu branch
            // unless the flag is set again.
            CareerDataManager.Instance.mIsResultRanking = false;

            // ボタン表示
            eButton.SetActive(true);

            // Back Keyを無効
            m_isBackKeyEnable = false;

            // Both tutorial checks below read their event flags from this save data.
            var eventData = SaveDataManager.Data.m_TutorialEventData;

            // First tutorial case: match 1 has ended, team 2 is not yet saved, the league ID is
            // JUNIOR_LEAGUE_ID (1), and the official game count equals TUTORIAL_GAME_NO (2); the
            // next button is then passed to TutorialManager.SetButton.
            if (eventData.GetEventFlag("TUTORIAL_STATUS_MATCH_1_END") && // 1試合終わり
                !eventData.GetEventFlag("TUTORIAL_STATUS_SAVE_USER_TEAM_2") &&
                CareerDataManager.Instance.GetLeagueId() == JUNIOR_LEAGUE_ID && // ジュニアユース
                CareerDataManager.Instance.GetCareerLeagueOfficalGameNum() == TUTORIAL_GAME_NO)
            {
                // e_TapHere is switched on only around the SetButton call and is hidden again
                // right after it.
                if (e_TapHere != null)
                {
                    e_TapHere.SetActive(true);
                }
                TutorialManager.GetInstance().SetButton(eButton, true);
                if (e_TapHere != null)
                {
                    e_TapHere.SetActive(false);
                }
            }
            // Second tutorial case, checked independently of the first, so both can run on the
            // same entry.
            if (eventData.GetEventFlag("TUTORIAL_STATUS_SAVE_CAREER_MATCH_2") &&
            !eventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD"))
            {
                if (e_TapHere != null)
                {
                    e_TapHere.SetActive(true);
                }
                TutorialManager.GetInstance().SetButton(eButton, true);
                if (e_TapHere != null)
                {
                    e_TapHere.SetActive(false);
                }
            }

            // メニューの設定
            MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.NORETURN_NOFOOTER);
            // In this branch the return action is the menu default rather than OnButtonClickBack.
            MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);
        }


        eRankingText.text        = TextDataManager.Change( "MSG_RANKING_T_RANK" );      // ランキングのテキスト
        eNationalityText.text    = TextDataManager.Change( "MSG_RANKING_T_WORLD" );     // 国のテキスト
        eTeamText.text           = TextDataManager.Change( "MSG_RANKING_T_TEAMNAME" );  // チーム名のテキスト
        eWinText.text            = TextDataManager.Change( "MSG_RANKING_T_WIN" );       // 勝利数のテキスト
        eDrawText.text           = TextDataManager.Change( "MSG_RANKING_T_DRAW" );      // 引き分けのテキスト
        eLoseText.text           = TextDataManager.Change( "MSG_RANKING_T_LOSE" );      // 敗北数のテキスト
        ePointText.text          = TextDataManager.Change( "MSG_RANKING_T_GOAL" );      // 得点のテキスト
        eWinPointText.text       = TextDataManager.Change( "MSG_RANKING_T_POINTS" );    // 勝敗点のテキスト


        // 初期化
        Reset();
        // データを作成
        setData();

        // The panels are built on the next Update, not here.
        m_state = State.INIT;
    }

    /// <summary>
    /// 終了
    /// </summary>
    protected override void exit()
    {
        base.exit();
        Reset();
    }

    /// <summary>
    /// 開始
    /// </summary>
    void Awake()
    {
        // 自身をセット
        var manager = SceneChanger.Instance;
        // Registers the scene under LEAGUE_RANKING before it is ever shown, then keeps it hidden
        // until SceneChanger activates it.
        manager.SetSceneObject( SceneChanger.SceneName.LEAGUE_RANKING, this );

        // 自信を非表示で開始
        this.ActivateScene( false, false );
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        switch( m_state )
        {
        // setParam switches the state to WAIT, so rows are built only once per init.
        case State.INIT:
            // パラメータを設定
            setParam();
            break;

        // The back key is handled only when init enabled it, which happens in the menu branch.
        case State.WAIT:
            // 凍結状態
            if( m_isBackKeyEnable == true )
            {
                // バックキー専用の処理
                BackButtonManager.Instance.BackButtonProc( this.gameObject );
            }
            break;
        }
    }

	/// <summary>
	/// もどるボタンのコールバック関数
	/// </summary>
	public void OnButtonClickBack()
    {
        SceneChanger.Instance.SceneChange( SceneChanger.SceneName.LEAGUE_SITUATION , true );
    }

    /// <summary>
    /// データ設定
    /// ここで順位がかぶらないよう消している
    /// </summary>
    void setData()
    {
        m_rankingParamList.Clear();

        m_myId = 0;

        // Works on a copy, so sorting does not reorder CareerDataManager.mLeagueRanking.
        var rankingList = new List<LeagueRanking>( CareerDataManager.Instance.mLeagueRanking );
        // Sorts ascending only when the player has a rank. For example, rankings 3, 1, 2 become 1,
        // 2, 3, because the comparer returns a.ranking - b.ranking. With rank 0, the stored order
        // is kept.
        if ( CareerDataManager.Instance.GetMyRankingData().ranking != 0 )
        {
            rankingList.Sort((a, b) => a.ranking - b.ranking);
        }

        // 自身
        var myData = CareerDataManager.Instance.GetMyRankingData();
        bool isExcellenceFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END");

        if( rankingList != null && myData != null )
        {
            for (int index = 0; index < rankingList.Count; index++)
            {
                LeagueRanking data = rankingList[index];

                // When the player's rank is 0, every row gets rank 0, which the panel shows as a
                // hyphen.
                int rank = 0;
                if ( CareerDataManager.Instance.GetMyRankingData().ranking != 0 )
                {
                    rank = data.ranking;
                }
                int emblem_id = data.emblem_item_id;
                string name = data.club_name;
                int nationality_id = data.nationality_id;
                // Until TUTORIAL_STATUS_EXCELLENCE_AREA_END is set, every row shows the player's
                // own nationality.
                if (!isExcellenceFlag)
                {
                    nationality_id = myData.nationality_id;
                }

                int winCnt = data.win;
                int drawCnt = data.draw;
                int loseCnt = data.lose;
                int point = data.point;
                int goalDiff = data.goal_diff;
                CareerRankingPanel.RankingParam rankingData = new CareerRankingPanel.RankingParam();
                // mId equals the list index, which is what setParam compares with m_myId.
                rankingData.mId = index;
                rankingData.mRank = rank;
                rankingData.mEmblemId = emblem_id;
                rankingData.mName = name;
                rankingData.mNationalityId = nationality_id;
                rankingData.mWin = winCnt;
                rankingData.mDraw = drawCnt;
                rankingData.mLose = loseCnt;
                rankingData.mGoalDiff = goalDiff;
                rankingData.mPts = point;

                // 自信を特定
                if( myData == data )
                {
                    // The player's entry is the one that compares == to the object from
                    // GetMyRankingData. Its emblem is replaced with the user's current emblem
                    // item.
                    m_myId = rankingData.mId;
					rankingData.mEmblemId = GameStateManager.mUserData.mValue.emblem_item_id.Value;
                }

                m_rankingParamList.Add(rankingData);
            }
        }
    }

    void setParam()
    {
        // Destroys rows from any earlier build before new ones are added.
        Reset();

        LeagueRanking myData = CareerDataManager.Instance.GetMyRankingData();
        int myRank = myData.ranking;
        if (myRank <= 0)
        {
            myRank = 1;
        }

        for (int index = 0; index < m_rankingParamList.Count; index++)
        {
            CareerRankingPanel.RankingParam data = m_rankingParamList[index];

            GameObject go = null;
            // The player's row uses ePanelPrefab and every other row uses ePanelPrefabOther.
            if ( m_myId == data.mId )
            {
                go = AddObjectPrefab( ePanelPrefab );
            }
            else
            {
                go = AddObjectPrefab( ePanelPrefabOther );
            }

            CareerRankingPanel panel = go.GetComponent<CareerRankingPanel>();
            panel.SetParam( data );

            // The separate player panel, when assigned, shows the same data as the player's row.
            if (m_myId == data.mId && mPlayerScorePanelRanking != null)
            {
                // プレイヤーのスコアを更新
                mPlayerScorePanelRanking.SetParam(data);
            }
        }

        // スクロールバー演出
        if (eScrollBar != null)
        {
            RectTransform serect = eScrollRectTransform;
            RectTransform cered = eContentRectTransform;
            if ( serect != null && cered != null )
            {
                // The scroll bar is shown only when the content is taller than the viewport; the
                // content height was just grown by AddObject for each row.
                if ( serect.sizeDelta.y < cered.sizeDelta.y )
                {
                    eScrollBar.SetActive( true );
                }
                else
                {
                    eScrollBar.SetActive( false );
                }
            }
        }

        // テキストのレイアウトを作成
        string str = System.String.Format( TextDataManager.Change( "MSG_MATCH_BEFORE_T_MATCHCLASS_01" ),  CareerDataManager.Instance.GetAreaName(), CareerDataManager.Instance.GetLeagueName(), CareerDataManager.Instance.mLeagueStepNum, CareerDataManager.Instance.mLeagueStepMax);
        // The title combines the area name, league name, and the current and maximum league step.
        eLeftTitle.text = str;

        // WAIT stops Update from rebuilding the rows every frame.
        m_state = State.WAIT;
    }
    #region CustomPerformance

    /// <summary>
    /// プレハブを追加する
    /// </summary>
    /// <param name="prefab"></param>
    /// <returns></returns>
    public GameObject AddObjectPrefab(GameObject prefab)
    {
        // プレハブをnewする
        GameObject obj = GameObject.Instantiate(prefab);

        // newしたプレハブを追加する
        AddObject(obj);
        return obj;
    }

    /// <summary>
    /// オブジェクトの追加
    /// </summary>
    /// <param name="obj">追加するオブジェクト</param>
    public void AddObject(GameObject obj)
    {
        RectTransform rect = eContentRectTransform;
        float y = rect.sizeDelta.y;
        // Passing false keeps the prefab's local layout values under the content instead of
        // preserving its world position.
        obj.transform.SetParent(eScrollRect.content.transform, false);
        m_objectList.Add(obj);
        // The height grows by one cell plus spacing per row. With cell 100, spacing 10 and padding
        // 20, three rows give 20 + 3 × 110 = 350.
        y += eLayout.cellSize.y;
        y += eLayout.spacing.y;

        rect.sizeDelta = new Vector2(rect.sizeDelta.x, y);
    }

    /// <summary>
    /// 指定オブジェクトを削除
    /// </summary>
    /// <param name="obj">削除するオブジェクト</param>
    public void DeleteObject(GameObject obj)
    {
        RectTransform rect = eContentRectTransform;
        float y = rect.sizeDelta.y;
        m_objectList.Remove(obj);
        // Subtracts exactly what AddObject added, so the height stays matched to the row count.
        y -= eLayout.cellSize.y;
        y -= eLayout.spacing.y;

        rect.sizeDelta = new Vector2(rect.sizeDelta.x, y);
        // Unparented before Destroy, because Destroy only takes effect at the end of the frame and
        // the row would otherwise still sit under the content until then.
        obj.transform.SetParent(null);
        Destroy(obj);
    }

    /// <summary>
    /// 再初期化
    /// </summary>
    public void Reset()
    {
        // 子要素があれば消す
        if (m_objectList != null)
        {
            // Runs Count times but always deletes element 0, since DeleteObject removes it from
            // the list and the next row moves to the front.
            for (int i = m_objectList.Count - 1; i >= 0; i--)
            {
                DeleteObject(m_objectList[0]);
            }
            m_objectList.Clear();
            if (eScrollRect.content)
            {
                // Contentをすべて消したのでpaddingのみ登録する
                RectTransform rect = eContentRectTransform;
                // Resets the height to top plus bottom padding, the base that AddObject adds rows
                // onto.
                int padding = eLayout.padding.top + eLayout.padding.bottom;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, padding);
            }
        }
    }

    #endregion
    /// <summary>
    /// 次へ進むボタンコールバック
    /// </summary>
    public void OnButtonClickOk()
    {
        Sound.PlayDecideSE();
        SceneChanger manager = SceneChanger.Instance;
        CareerDataManager data = CareerDataManager.Instance;
        // With no next opponent, or in a league raid, the flow goes to the league result;
        // otherwise it returns to the league situation screen.
        if (data.mNextMatchUser == null)
        {
            manager.SceneChange(SceneChanger.SceneName.LEAGUE_RESULT, true);
        }
        else
        {
            if (data.IsLeagueRaid())
            {
                manager.SceneChange(SceneChanger.SceneName.LEAGUE_RESULT, true);
            }
            else
            {
                manager.SceneChange(SceneChanger.SceneName.LEAGUE_SITUATION, true);
            }
        }
        // Ends the tutorial button state that init may have set, after the scene change has been
        // requested.
        TutorialManager.GetInstance().EndButton();
    }
}
