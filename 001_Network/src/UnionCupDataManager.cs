/*
 * Holds union cup state across scenes. A singleton MonoBehaviour is created on demand and owns a
 * Messanger used for the server calls. Entering the cup runs in order: a master data check, an
 * optional wait for master setup, then a guild cup info request. The info callback picks the
 * reward scene, the top menu or a dialog from the result and status code. GoToMatch copies the
 * Messanger's opponent, point, ranking, day and schedule values into static properties before
 * switching to the match scene. Those values therefore stay reachable without this instance after
 * the scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnionCup;
using DataBase;
using UnionClient;
using Network;
using XMLModel.Units;

public class UnionCupDataManager : MonoBehaviour
{
    #region Construction
    // ハードコーディング治安が悪いが、
    // マスタールールで固定してくれないのが悪い
    static readonly string[] GAME_CONSTANTS_LEVEL_DIFFERENCE =
    {
		"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_0",
		"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_1",
        "GUILD_CUP_MATCH_LEVEL_DIFF_WIN_2",
        "GUILD_CUP_MATCH_LEVEL_DIFF_WIN_3",
        "GUILD_CUP_MATCH_LEVEL_DIFF_WIN_4",
        "GUILD_CUP_MATCH_LEVEL_DIFF_WIN_5"
    };
    #endregion //Construction

    public delegate void CallBackSceneChange();

    #region Property
    public UnionCup.Messanger mMessanger { get; private set; }

    // 試合に行くフラグ
    public static bool mGoToMatch { get; set; }

    /// <summary>
    /// Defaults to TOP. GoToUnionCupSceneFromResult returns to this scene when the current schedule
    /// is not in session.
    /// </summary>
    static SceneChanger.SceneName m_unionCupTopMenuFromScene = SceneChanger.SceneName.TOP;
    public static SceneChanger.SceneName mUnionCupTopMenuFromScene
    {
        get { return m_unionCupTopMenuFromScene; }
        set { m_unionCupTopMenuFromScene = value; }
    }

    public static bool mFinishMatch { get; set; }
    public static Opponent mOpponent{ get; private set;}
    public static FieldGuildUniformItems mOpponentFieldGuildUniformItems{ get; set;}
    public static KeeperGuildUniformItems mOpponentKeeperGuildUniformItems{ get; set;}
    public static FieldGuildUniformItems mFieldGuildUniformItems{ get; set;}
    public static KeeperGuildUniformItems mKeeperGuildUniformItems{ get; set;}
    public static int? mWeekMaxPoint{ get; private set;} // 今週の自分の最大獲得ポイント(結果がnullの時は0で返す)
    public static int? mOpponentWeekMaxPoint { get; private set; } // 今週の相手の最大獲得ポイント
    public static int? mGuildRanking{ get; private set;} // 自分のギルドランキング
    public static int? mOpponentGuildRanking { get; private set; }  // 相手のギルドランキング
    public static int mGuildCupDay{ get; private set;} // 今日はギルドカップ何日目か
    public static int mMatchCount{ get; private set;} // 今日何試合目か
    public static GuildCupSchedulesData mSchedule{ get; private set;} // 選ばれているスケジュール
    public static string mTransactionKey{ get; private set;} // ゲーム進行のトランザクションキー
    #endregion //Property

    #region Instance
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, never in GetInstance itself.
    /// </summary>
    static UnionCupDataManager s_instance = null;

    /// <summary>
    /// AddComponent on a new, active GameObject runs Awake immediately, and Awake sets s_instance.
    /// That is why the value returned right after creation is not null.
    /// </summary>
    public static UnionCupDataManager GetInstance()
    {
        if (s_instance == null)
        {
            GameObject go = new GameObject();
            Component component = go.AddComponent<UnionCupDataManager>();
            go.name = component.GetType().Name;
            CommonObject.Instance.Attach(go);
        }

        return s_instance;
    }

    public static bool HasInstance()
    {
        return (s_instance != null);
    }
    #endregion

    #region MonoBehaviour

    void Awake()
    {
        s_instance = this;

        mMessanger = new Messanger();
    }

    void OnApplicationQuit()
    {
        // Destroying the component triggers OnDestroy, which drops the static reference.
        Destroy(this);
    }

    void OnDestroy()
    {
        // The identity check stops a stray second component from clearing the reference held by
        // the live instance.
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    /// <summary>
    /// Each data manager is loaded only when its Count is zero, so enabling again does not reload
    /// data that is already present.
    /// </summary>
    void OnEnable()
    {
        if(MaxFootballerDataManager.Count == 0)
        {
            MaxFootballerDataManager.Instance.Load();
        }
        if (GuildCupPraiseTextsDataManager.Count == 0)
        {
            GuildCupPraiseTextsDataManager.Instance.Load();
        }
        if (NickNameDataManager.Count == 0)
        {
            NickNameDataManager.Instance.Load();
        }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
        // Deactivation resets the three data managers, and only when each one has an instance.
        if (!active)
        {
            if (NickNameDataManager.IsExistInstance)
            {
                NickNameDataManager.Instance.Reset();
            }
            if (GuildCupPraiseTextsDataManager.IsExistInstance)
            {
                GuildCupPraiseTextsDataManager.Instance.Reset();
            }
            if (MaxFootballerDataManager.IsExistInstance)
            {
                MaxFootballerDataManager.Instance.Reset();
            }
        }
    }
    #endregion //MonoBehaviour


    /// <summary>
    /// gameconstants に定義されているレベル差分に基づくボーナスを取得する
    /// </summary>
    /// <param name="player_lv"></param>
    /// <param name="opponent_lv"></param>
    /// <returns></returns>
    public static int GetWinLvBonus(int player_lv,int opponent_lv)
    {
		// A unit of zero returns no bonus. This also keeps the division below from running with
		// zero.
		int unit_lv     =  GameConstantDataManager.GetConstantData( "GUILD_CUP_MATCH_LEVEL_DIFF_UNIT" ).intValue;
		if( unit_lv == 0 ){ return 0; }
		int lv_diff_max =  GameConstantDataManager.GetConstantData( "GUILD_CUP_MATCH_LEVEL_DIFF_MAX" ).intValue;

		// A weaker opponent clamps the difference to 0, and a larger gap clamps it to the constant
		// maximum.
		int level_diff = opponent_lv - player_lv	;
		if( level_diff < 0 ){
			level_diff = 0;
		}else
		if( level_diff > lv_diff_max ){
			level_diff = lv_diff_max;
		}

        // The clamped difference is rounded up to whole units. For example, unit 5 and difference
        // 12 give Ceil(2.4) = 3, which selects WIN_3. Difference 0 selects WIN_0. Difference 40
        // with unit 5 gives 8, which is capped to 5 below.
        int level_index = (int)Mathf.Ceil( (float)level_diff / (float)unit_lv );
		// 規定以上にならないようにする
		int lv_diff_max_index = GAME_CONSTANTS_LEVEL_DIFFERENCE.Length;
		if( level_index >= lv_diff_max_index ){
			level_index = lv_diff_max_index -1;
		}

		int bonus       = GameConstantDataManager.GetConstantData( GAME_CONSTANTS_LEVEL_DIFFERENCE[ level_index ] ).intValue;

        return bonus;
    }

	/// <summary>
	/// A missing schedule id becomes 0. With no Messanger, the last cached day is returned
	/// unchanged.
	/// </summary>
	public int GetGuildCupDay()
    {
        if (mMessanger != null)
        {
            int schedule_id = mMessanger.mCurrentGuildCupScheduleId.HasValue ? mMessanger.mCurrentGuildCupScheduleId.Value : 0;
            mGuildCupDay = mMessanger.GetGuildCupDay(schedule_id);
        }

        return mGuildCupDay;
    }

    /// <summary>
    /// Refreshes the cached day as a side effect. Without a Messanger it returns 0, not the cached
    /// day plus one.
    /// </summary>
    public int GetNextGuildCupDay()
    {
        if (mMessanger != null)
        {
            int schedule_id = mMessanger.mCurrentGuildCupScheduleId.HasValue ? mMessanger.mCurrentGuildCupScheduleId.Value : 0;
            mGuildCupDay = mMessanger.GetGuildCupDay(schedule_id);

            return mGuildCupDay + 1;
        }

        return 0;
    }

    /// <summary>
    /// Snapshots the Messanger's state into the static properties before changing scene. A missing
    /// user result gives a week max point of 0. An opponent without a guild (guild_id 0) gives a
    /// null opponent ranking.
    /// </summary>
    public void GoToMatch()
    {
        mGoToMatch = true;
        mFinishMatch = false;
        mOpponent = mMessanger.mOpponent;
        mWeekMaxPoint = mMessanger.mCurrentUserGuildCupResult != null ? mMessanger.mCurrentUserGuildCupResult.week_max_point : 0;
        mOpponentWeekMaxPoint = mMessanger.mOpponentWeekMaxPoint;
        mGuildRanking = mMessanger.mCurrentGuildCupResult != null ? mMessanger.mCurrentGuildCupResult.guild_ranking : null;
        mOpponentGuildRanking = (mMessanger.mOpponent != null && mMessanger.mOpponent.other_user != null && mMessanger.mOpponent.other_user.guild_id != 0) ? mMessanger.mOpponentGuildRanking : null;
        mGuildCupDay = GetGuildCupDay();
        // The stored count is the Messanger's count plus one, meaning the match about to be
        // played.
        mMatchCount = mMessanger.GetMatchCount() + 1;

        // With no current schedule id, mSchedule keeps whatever value it held before.
        if (mMessanger.mCurrentGuildCupScheduleId != null)
        {
            mSchedule = GuildCupSchedulesDataManager.Get(mMessanger.mCurrentGuildCupScheduleId.Value);
        }
        mTransactionKey = mMessanger.mTransactionKey;

        // サーバーから取得した相手の相手データを設定しておく
        MatchSceneData.GetInstance().m_OpponentOtherUser = mMessanger.mOpponent.other_user;
        SceneChanger.Instance.SceneChange(SceneChanger.SceneName.MATCH);
        GameStateManager.mGameMode = GameStateManager.GameMode.Guild;
    }

    /// <summary>
    /// Refreshes only the opponent fields after the opponent changes. The day, match count,
    /// schedule and transaction key from GoToMatch stay as they were.
    /// </summary>
    public void UpdateChangeOpponent()
    {
        mOpponent = mMessanger.mOpponent;
        mOpponentWeekMaxPoint = mMessanger.mOpponentWeekMaxPoint;
        mOpponentGuildRanking = (mMessanger.mOpponent != null && mMessanger.mOpponent.other_user != null && mMessanger.mOpponent.other_user.guild_id != 0) ? mMessanger.mOpponentGuildRanking : null;
        // サーバーから取得した相手の相手データを設定しておく
        MatchSceneData.GetInstance().m_OpponentOtherUser = mMessanger.mOpponent.other_user;
    }

	/// <summary>
	/// ユニオンカップメニューへ行きます
	/// </summary>
	public void GoToUnionCupSceneFromMenu(){
        // First step of the entry chain. The master check reply goes to
        // callbackMessageMasterCheck.
        var check = new MessageGetMaster(new Core.NetworkMessage.MessageCallback(callbackMessageMasterCheck), SceneDefine.GetGuildEventSceneMasterCheckList());
        check.Send();
	}
	
	/// <summary>
	/// The reward scene is hidden and deleted before choosing a destination. An OK status goes to
	/// the top menu when the schedule is in session. Otherwise it shows the wait dialog and returns
	/// to mUnionCupTopMenuFromScene. The two guild error statuses only show a dialog and change no
	/// scene.
	/// </summary>
	public void GoToUnionCupSceneFromResult()
    {
        SceneChanger changer = SceneChanger.Instance;
        changer.SceneSetActive(SceneChanger.SceneName.UNION_CUP_REWARD, false);
        changer.DeleteScene(SceneChanger.SceneName.UNION_CUP_REWARD);

        Messanger messanger = GetInstance().mMessanger;
        if (messanger.mStatusCode == Network.StatusCode.OK)
        {
            if (isInsession())
            {
                changer.SceneChange(SceneChanger.SceneName.UNION_CUP_TOP_MENU);
            }
            else
            {
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_GUILDCUP_B_NEXTWAIT"),
                    BaseDialog.ButtonType.Ok, null, true);
                changer.SceneChange(mUnionCupTopMenuFromScene);
            }
        }
        else if (messanger.mStatusCode == Network.StatusCode.GUILD_NOT_BELONG)
        {
            DialogManager.mInstance.CallAppliDialogBase( StringUtility.Format( TextDataManager.Change( "MSG_ERROR_33" ) ),BaseDialog.ButtonType.Ok, null, true);
        }
        else if (messanger.mStatusCode == Network.StatusCode.GUILD_CUP_NOT_JOIN)
        {
            DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format( TextDataManager.Change( "MSG_GUILDCUP_D_GUILDCUPBEFORE4" ) ), BaseDialog.ButtonType.Ok, null, true);
        }
	}
    /// <summary>
    /// Returns false for a null message or a failed check. A non-null version list means masters
    /// must be set up before the info request, so that request is left to checkUpdateMaster.
    /// </summary>
    private bool callbackMessageMasterCheck(Core.NetworkMessage message)
    {
        bool result = false;
        if (message == null)
        {
            return result;
        }
            // マスタ更新確認
        MessageGetMaster check = message as MessageGetMaster;
        if (check != null && check.IsSuccess)
        {
            if (check.VersionList != null)
            {
                GameTotalDataManager.mInstance.SetupAll(check.VersionList, true);
                StartCoroutine(checkUpdateMaster());
            }
            else
            {
                mMessanger.GetGuildCupInfo(new Core.NetworkMessage.MessageCallback(callbackGetUnionCupInfo));
            }
            result = true;
        }

        return result;
    }
    
    /// <summary>
    /// Polls once per frame until master setup succeeds, then requests guild cup info. If the
    /// version-up dialog was opened earlier, the request is skipped and pressing OK in that dialog
    /// sends the user to the title.
    /// </summary>
    private IEnumerator checkUpdateMaster()
    {
        bool mDialog = false;
        while (true)
        {
            if (GameTotalDataManager.mInstance.IsSetupSuccess())
            {
                if (!mDialog)
                {
                    mMessanger.GetGuildCupInfo(new Core.NetworkMessage.MessageCallback(callbackGetUnionCupInfo));
                }
                yield return true;
                yield break;
            }
            // This check runs each frame while setup is not done; the flag keeps the dialog to a
            // single opening.
            if (!mDialog && GameTotalDataManager.mInstance.mIsDlAstMaster)
            {
                mDialog = true;
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok, ((dialog, result) =>
                {
                    if (result == 0)
                    {
                        GameStateManager.GotoTitle();
                    }
                }), true);
            }
            yield return 0;
        }
    }
    /// <summary>
    /// The Messanger parses the reply first. Branches are checked in order: a finished cup result
    /// (reward scene), then an OK status, then the login bonus scene, and finally the raw message
    /// status.
    /// </summary>
    private bool callbackGetUnionCupInfo(Core.NetworkMessage message)
    {
        mMessanger.callbackGetGuildCupInfo(message);
        bool result = false;
        if (mMessanger.mFinishedGuildCupResult != null)
        {
            SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.UNION_CUP_REWARD);
            // SceneLoad only starts loading; the coroutine activates the reward scene once loading
            // has finished.
            StartCoroutine(awardSceneLoadWaiting());
            result = true;
        }
        else if (mMessanger.mStatusCode == StatusCode.OK)
        {
            if (mMessanger.mCurrentGuildCupScheduleId.HasValue)
            {
                SceneChanger.Instance.SceneChange(SceneChanger.SceneName.UNION_CUP_TOP_MENU);
            }
            else
            {
                // No current schedule: a wait dialog is shown. Closing it with OK leaves the login
                // bonus scene for TOP and re-enables the footer sub menu.
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_GUILDCUP_B_NEXTWAIT"),
                    BaseDialog.ButtonType.Ok, 
                    (dialog, result2) =>
                    {
                        if (result2 == 0)
                        {
                            if(SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.LOGIN_BONUS)
                            {
                                SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP);
                            }
                            MenuCommon.Instance.SetFooterSubMenuState(MenuCommon.FOOTER_SUB_MENU_STATE.ENABLE);
                        }
                    }, true);
            }
            result = true;
        }
        else if (SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.LOGIN_BONUS) // ログインボーナス後のユニオンカップ自動遷移 //
        {
            if (mMessanger.mStatusCode == StatusCode.GUILD_NOT_BELONG)
            {
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPBEFORE1"),
                        BaseDialog.ButtonType.Ok,
                        (dialog, result2) =>
                        {
                            if (result2 == 0)
                            {
                                SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP);
                            }
                        }, true);
                result = true;
            }
            else if (mMessanger.mStatusCode == StatusCode.GUILD_CUP_NOT_JOIN)
            {
                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPBEFORE4"),
                        BaseDialog.ButtonType.Ok,
                        (dialog, result2) =>
                        {
                            if (result2 == 0)
                            {
                                SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP);
                            }
                        }, true);
                result = true;
            }
        }else
        if (message.Status == StatusCode.GUILD_NOT_BELONG) {
			DialogManager.mInstance.CallAppliDialogBase( StringUtility.Format( TextDataManager.Change( "MSG_GUILDCUP_D_GUILDCUPBEFORE1" ) ),BaseDialog.ButtonType.Ok, null, true);
            result = true;
		}else
        if (message.Status == StatusCode.GUILD_CUP_NOT_JOIN) {
			DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format( TextDataManager.Change( "MSG_GUILDCUP_D_GUILDCUPBEFORE4" ) ), BaseDialog.ButtonType.Ok, null, true);
            result = true;
		}

        return result;
    }

    // schedule_idの期間内に今は入っているか //
    private bool isInsession()
    {
        // In session here only means the schedule master has an entry for the current id, or for
        // id 0 when there is none.
        var schedule_id = mMessanger.mCurrentGuildCupScheduleId.HasValue ? mMessanger.mCurrentGuildCupScheduleId.Value : 0;
        var schedule = GuildCupSchedulesDataManager.Get(schedule_id);
        if (schedule != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks once per frame and activates the reward scene after it reports loaded.
    /// </summary>
    IEnumerator awardSceneLoadWaiting()
    {
        while (true)
        {
            if (SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.UNION_CUP_REWARD))
            {
                SceneChanger.Instance.SceneSetActive(SceneChanger.SceneName.UNION_CUP_REWARD, true);
                yield return true;
                break;
            }

            yield return 0;
        }
    }

}
