/*
 * Builds and keeps the local user's team and one opposing team, each a Team component on a child
 * GameObject of a single TeamManager object, and creates one player avatar for every keeper,
 * field, bench and reserve slot. Start loads either the tutorial team or the deck selected in
 * mEditTeam, and IsTeamManagerSettingFinish turns true only when that load ends. InitOpposingTeam
 * takes the Team made earlier by InstantiateOpposingTeam or InstantiateNPCTeam (kept in a static
 * field) and fills it from user OpponentData or NPC club data. Every slot loader goes through
 * CreateFieldPlayerAvatarAsync, which reuses the Player already in a slot when its footballer id
 * matches and otherwise replaces it. Static helpers also answer trade, study-abroad, sale and
 * deck-membership questions about owned footballers.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Network;

using AppDefines;
using AppDefines.Club;
using AppDefines.Colosseum;
using AppDefines.Common;
using AppDefines.Converter;
using AppDefines.Footballer;
using AppDefines.Guild;
using AppDefines.Item;
using AppDefines.Normalize;
using AppDefines.Pc;
using AppDefines.UserData;
using GetUserDataApi.NullableOrConverter;
using PlayerAvatar;

public class TeamManager : MonoBehaviour
{
    /// <summary>
    /// Read-only from outside; inside, LoadPlayerTeam and LoadTutorialTeam assign it from
    /// createPlayerTeamObject when it is still null, and DestroyManager clears it.
    /// </summary>
    public Team mPlayerTeam
    {
        get
        {
            return m_playerTeam;
        }
        private set
        {
            m_playerTeam = value;
        }
    }
    /// <summary>
    /// Assigned in Awake and cleared in DestroyManager; HidePlayers and ShowPlayers read it
    /// directly so that they never create a manager as a side effect.
    /// </summary>
    private static TeamManager m_instance = null;
    public static TeamManager mInstance
    {
        get
        {
            return GetInstance();
        }
    }
    public static bool IsExistInstance
    {
        get
        {
            return m_instance != null;
        }
    }
    /// <summary>
    /// Lazily creates the manager: AddComponent runs Awake at once, and Awake stores the new
    /// component in m_instance, so the return value is not null. Start has not run yet, so the
    /// player team is not loaded when this returns; poll IsTeamManagerSettingFinish for that.
    /// </summary>
    public static TeamManager GetInstance()
    {
        if (m_instance == null)
        {
            GameObject obj = new GameObject();
            obj.AddComponent<TeamManager>();
            obj.name = "TeamManager";
        }

        return m_instance;
    }

    /// <summary>
    /// Teardown order matters: DestroyOpposingTeam runs first so that mNowShowing falls back to the
    /// player team, then the player team's players are reset, then the helper managers for
    /// formation and sorting are destroyed, and last the manager's own GameObject.
    /// </summary>
    public static void DestroyManager()
    {
        if (m_instance == null)
            return;

        m_instance.DestroyOpposingTeam();

        Team team = m_instance.mPlayerTeam;
        if (team != null)
        {
            team.ResetTeamAndPlayers();
            m_instance.mPlayerTeam = null;
        }

        Formation.DestroyManager();
        SortSkills.DestroyManager();
        SortRarelity.DestroyManager();
        SortNationalities.DestroyManager();

        Destroy(m_instance.gameObject);
        m_instance = null;
    }

    private Team m_playerTeam;
    /// <summary>
    /// Instance view of the opposing team; the static s_opposingTeamInstance holds the object
    /// created by the Instantiate helpers until InitOpposingTeam copies it here, and
    /// DestroyOpposingTeam clears both.
    /// </summary>
    private Team m_opposingTeam;
    public Team mOpposingTeam
    {
        get
        {
            return m_opposingTeam;
        }
        private set
        {
            m_opposingTeam = value;
        }
    }
    /// <summary>
    /// The team the UI is currently showing; DestroyOpposingTeam moves it back to the player team,
    /// ChangeFormation acts only while it is the player team, and ResetReserveAvatar works on its
    /// reserves.
    /// </summary>
    private Team m_nowShowing = null;
    public Team mNowShowing
    {
        get
        {
            return m_nowShowing;
        }
        set
        {
            m_nowShowing = value;
        }
    }

    // 以下は、元々スタジアムのドアでだけ使う物でしたが、データが作られている時点で
    // 試合データに残っていたらまずいと言う事で入れることになりました。
    public static bool mOtherClubInfo;

    public Transform eAnchor;
    public float eAdjuster;

    /// <summary>
    /// Deck editing state; its m_CurrentTeamData is the deck that LoadPlayerTeam builds from and
    /// that SwitchPlayerTeam applies to existing players.
    /// </summary>
    public EditTeamData mEditTeam = new EditTeamData();

    /// <summary>
    /// Users whose tutorial_status is below this value get the tutorial team instead of their own
    /// deck; for example a status of 10 makes IsTutorialTeam true and a status of 11 makes it
    /// false.
    /// </summary>
    private static readonly int STATUS_SIGNUP = 11;
    private bool IsTutorialTeam
    {
        get
        {
            return GameStateManager.mUserData.mValue.tutorial_status < STATUS_SIGNUP;
        }
    }

    /// <summary>
    /// One pending slot entry built by LoadPlayerTeam before any avatar is made: id is the bench
    /// slot index, PlayerID the owned footballer id (-1 for a helper slot), friend makes
    /// LoadSubPlayer take the footballer from the game's cup_helpers, and helperData is passed on
    /// to LoadReserves.
    /// </summary>
    public class playerIdData
    {
        public int id;
        public long PlayerID;
        public bool friend;
        public bool reserves;
        public CupHelper helperData;
    }

    public void OnApplicationQuit()
    {
        Destroy();
    }

    /// <summary>
    /// Destroys the manager's GameObject and component and clears both static team references, so
    /// FindPlayerTeam and FindOpposingTeam return null afterwards.
    /// </summary>
    public void Destroy()
    {
        if (m_instance != null)
        {
            Destroy(this.gameObject);
            Destroy(m_instance);
        }

        s_opposingTeamInstance = null;
        s_playerTeamInstance = null;
    }

    /// <summary>
    /// A second TeamManager destroys itself here, so only the first one becomes m_instance; the
    /// ready flag is reset so callers wait for the coming Start.
    /// </summary>
    void Awake()
    {
        if (m_instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        m_instance = this;
        GameStateManager.ias = false;

        IsTeamManagerSettingFinish = false;
    }

    private bool m_isTeamManagerSettingFinish;
    public bool IsTeamManagerSettingFinish
    {
        get
        {
            return m_isTeamManagerSettingFinish;
        }
        private set
        {
            m_isTeamManagerSettingFinish = value;
        }
    }

    /// <summary>
    /// Avatars are generated asynchronously by AvatarGenerator, so the team data can be ready while
    /// models are still pending; this is true only when both are done.
    /// </summary>
    public bool IsTeamManagerSettingFinishWithModel
    {
        get
        {
            return (IsTeamManagerSettingFinish && PlayerAvatar.AvatarGenerator.Instance.IsCompleted);
        }
    }

    /// <summary>
    /// Unity runs Start as a coroutine; it waits for the whole team load before raising the ready
    /// flag, and skips loading when a player team already exists.
    /// </summary>
    IEnumerator Start()
    {
        if(m_playerTeam == null)
        {
            if (IsTutorialTeam)
                yield return StartCoroutine(LoadTutorialTeam());
            else
                yield return StartCoroutine(LoadPlayerTeam());
        }

        mNowShowing = mPlayerTeam;
        IsTeamManagerSettingFinish = true;
    }


    /// <summary>
    /// Needs the opposing Team to have been created beforehand with InstantiateOpposingTeam or
    /// InstantiateNPCTeam, because it reads it through FindOpposingTeam. Nothing happens when
    /// mOpposingTeam is already set, or when there is no game and mOtherClubInfo is false.
    /// </summary>
    public IEnumerator InitOpposingTeam(TheGame game)
    {
        if (mOpposingTeam == null)
        {
            if (game)
            {
                mOpposingTeam = FindOpposingTeam;       //TeamManagerで作られる時によってはデータが無い時があるのでここで取得しなおす
                mOpposingTeam.mTeamType = AppDefines.Match.MatchUserType.DUEL_NPC;

                // When MatchSceneData holds a result record for the opponent, its win, draw, lose
                // and point values are copied into the team's result, with m_AdvantagePoint going
                // into mGoalDifference.
                var currentMatchData = MatchSceneData.GetInstance().m_OpponentMatchData;
                if (currentMatchData != null)
                {
                    var result = currentMatchData.m_Result;
                    if (result != null)
                    {
                        mOpposingTeam.mResult.mDraw = result.m_Draw;
                        mOpposingTeam.mResult.mGoalDifference = result.m_AdvantagePoint;
                        mOpposingTeam.mResult.mLose = result.m_Lose;
                        mOpposingTeam.mResult.mWin = result.m_Win;
                        mOpposingTeam.mResult.mHpoints = result.m_Point;
                    }
                }

                // Models are loaded for the first half; in the second half LoadOpposingTeam runs
                // only for a tutorial user, otherwise the Team found above is used as it stands.
                if (game.is2ndHalf == false)
                    yield return StartCoroutine(LoadOpposingTeam());
                else if (IsTutorialTeam)
                    yield return StartCoroutine(LoadOpposingTeam());
            }
            else if (mOtherClubInfo)
            {
                mOpposingTeam = FindOpposingTeam;
                mOpposingTeam.mTeamType = AppDefines.Match.MatchUserType.DUEL_RIVAL;

                yield return StartCoroutine(LoadOpposingTeam());
            }
        }
    }
    #region PlayerTeam
    private static Team s_opposingTeamInstance = null;
    private static Team s_playerTeamInstance = null;


    // PlayerTeamを新規作成
    private static Team createPlayerTeamObject()
    {
        // Parenting the team under the manager ties its lifetime to the manager; mInstance here
        // will create the manager if none exists yet. Passing false keeps the local transform
        // values.
        GameObject obj = new GameObject("Player Team");
        obj.transform.SetParent(mInstance.transform, false);

        Team team = obj.AddComponent<Team>();
        s_playerTeamInstance = team;
        return team;
    }

    // 既存のPlayerTeamを取得
    public static Team FindPlayerTeam
    {
        get
        {
            return s_playerTeamInstance;
        }
    }
    #endregion PlayerTeam

    #region OpposingTeam
    // データからOpposingTeamを新規作成し返す
    public static Team InstantiateOpposingTeam(OpponentData _oppData, OpponentType type)
    {
        Team team = createOpposingTeamObject();
        team.mTeamName = _oppData.user.club_name;
        team.m_ShortTeamName = _oppData.user.short_club_name;
        team.mTeamSource = _oppData;
        team.mUserOrNPC = type;
        team.mEmblermID = _oppData.user.emblem_item_id.Value;
        team.mNationalityID = _oppData.user.nationality_id.Value;
        team.mSelectedFormationID = _oppData.user_team.formation_id - 1;
        team.mOriginalFormationID = _oppData.user_team.formation_id;
        return team;
    }

    // NPCチーム作成
    public static Team InstantiateNPCTeam(NpcClubData _npcData, int _formation_id, int nationalityId = -1)
    {
        Team team = createOpposingTeamObject();
        team.mTeamName = _npcData.club_name;
        team.m_ShortTeamName = _npcData.short_club_name;
        team.mNpcTeamSource = _npcData;
        team.mUserOrNPC = OpponentType.NPC;
        team.mEmblermID = _npcData.emblem_item_id;
        var nationality_id = _npcData.nationality_id;
        if (nationalityId != -1) nationality_id = nationalityId;
        team.mNationalityID = nationality_id;
        team.mSelectedFormationID = _formation_id - 1;
        team.mOriginalFormationID = _formation_id;
        return team;
    }

    // OpposingTeamを新規作成
    private static Team createOpposingTeamObject()
    {
        GameObject obj = new GameObject("Opposing Team");
        obj.transform.SetParent(mInstance.transform, false);

        Team team = obj.AddComponent<Team>();
        s_opposingTeamInstance = team;
        return team;
    }

    // 既存のOpposingTeamを取得
    public static Team FindOpposingTeam
    {
        get
        {
            return s_opposingTeamInstance;
        }
    }

    // OpposingTeamを破棄
    public void DestroyOpposingTeam()
    {
        //こっち、シングルトンだし管理は自分でする
        if(mOpposingTeam != null)
        {
            if(mOpposingTeam == mNowShowing)
                mNowShowing = mPlayerTeam;

            mOpposingTeam = null;
        }


        if (s_opposingTeamInstance != null)
        {
            s_opposingTeamInstance.ResetTeamAndPlayers();
            s_opposingTeamInstance = null;
        }
    }
    #endregion

    /// <summary>
    /// Returns the entries of _list whose id matches no player in the team, comparing against
    /// mNumberInTheClub of the keeper, each field slot, then bench and reserves, and keeping the
    /// input order. For example, with the keeper owning id 40 and a reserve owning 52, a list of
    /// ids 40, 52, 77 returns only 77. Returns null when no player team exists; the keeper and
    /// every field slot must hold a Player.
    /// </summary>
    public List<OwnedFootballerData> CheckOutOfPlayer(List<OwnedFootballerData> _list)
    {
        var team = mPlayerTeam;

        if (team == null)
            return null;

        var retList = new List<OwnedFootballerData>();

        foreach (var footballer in _list)
        {
            var flag = false;
            
            var keeper = team.mGoalKeeper.GetComponent<Player>();
            if (footballer.id == keeper.mNumberInTheClub)
            {
                flag = true;
            }
            else
            {
                for (var i = 0; i < (int)Formation.SpecialNum.FIELD_PLAYER; ++i)
                {
                    var player = team.mFieldPlayers[i].GetComponent<Player>();
                    if (footballer.id == player.mNumberInTheClub)
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag && team.mSubPlayers != null)
                {
                    for (var i = 0; i < team.mSubPlayers.Length; ++i)
                    {
                        if (team.mSubPlayers[i] == null)
                            continue;

                        var player = team.mSubPlayers[i].GetComponent<Player>();
                        if (footballer.id == player.mNumberInTheClub)
                        {
                            flag = true;
                            break;
                        }
                    }
                }

                if (!flag && team.mReserves != null)
                {
                    for (var i = 0; i < team.mReserves.Length; ++i)
                    {
                        if (team.mReserves[i] == null)
                            continue;

                        var player = team.mReserves[i].GetComponent<Player>();
                        if (footballer.id == player.mNumberInTheClub)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }

            if (!flag)
            {
                retList.Add(footballer);
            }
        }

        return retList;
    }

    /// <summary>
    /// Re-reads each non-helper player's parameters from GameStateManager's owned footballer map,
    /// slot group by slot group; null slots and null arrays are skipped.
    /// </summary>
    public void ReloadPlayerTeamParameter()
    {
        if (mPlayerTeam == null)
            return;

        reloadPlayerParameter(mPlayerTeam.mGoalKeeper);

        if (mPlayerTeam.mFieldPlayers != null)
        {
            foreach (var player in mPlayerTeam.mFieldPlayers)
                reloadPlayerParameter(player);
        }
        if (mPlayerTeam.mSubPlayers != null)
        {
            foreach (var player in mPlayerTeam.mSubPlayers)
                reloadPlayerParameter(player);
        }
        if (mPlayerTeam.mReserves != null)
        {
            foreach (var player in mPlayerTeam.mReserves)
                reloadPlayerParameter(player);
        }
    }

    /// <summary>
    /// Helper players are left alone because their data comes from a CupHelper, not from the owned
    /// map; a player whose owned id is no longer in the map keeps its old parameters, as the
    /// KeyNotFoundException is swallowed.
    /// </summary>
    void reloadPlayerParameter(GameObject _obj)
    {
        if (_obj == null)
            return;

        var player = _obj.GetComponent<Player>();

        if (player && player.IsHelper == false)
        {
            OwnedFootballerData ofbData = null;

            try
            {
                ofbData = GameStateManager.mOwnedFootballerData.mValue[player.mNumberInTheClub];
                player.SetParameter(ofbData);
            }
            catch (KeyNotFoundException)
            {
            }
        }
    }

    // 控えを追加する
    public bool AddPlayerReserves(List<OwnedFootballerData> add_list)
    {
        if (mPlayerTeam == null)
            return false;

        if (add_list == null || add_list.Count <= 0)
            return false;

        // 既にチームにいる可能性もある
        var list = CheckOutOfPlayer(add_list);

        if (list == null || list.Count <= 0)
            return false;

        var list_count = list.Count;

        // ベンチが空いてたらいれてあげる
        if (mPlayerTeam.GetBenchCount() < 5)
        {
            // Bench capacity is five here; setBenchMaxCount is the smaller of the free slots and
            // the number of new footballers.
            var nowBenchMaxCount = mPlayerTeam.GetBenchCount();

            // Number of free bench slots to fill, at most the number of new players.
            var setBenchMaxCount = Math.Min(5 - nowBenchMaxCount, list_count);

            addPlayerBench(list.GetRange(0, setBenchMaxCount));

            if (list_count == setBenchMaxCount)
            {
                return true;
            }

            // Drops the footballers just sent to the bench so that only the rest go on to
            // reserves.
            list = list.GetRange(setBenchMaxCount, list_count - setBenchMaxCount);
        }

        list_count = list.Count;

        // 控えを用意（いつでもインスタンスを作らない様にする為）
        var nowCount = 0;
        if (mPlayerTeam.mReserves != null)
        {
            nowCount = mPlayerTeam.mReserves.Length;
            // Array.Resize keeps the existing reserve objects and appends null slots, which
            // LoadReserves then fills by index starting at the old length.
            System.Array.Resize<GameObject>(ref mPlayerTeam.mReserves, nowCount + list_count);
        }
        else
        {
            mPlayerTeam.mReserves = new GameObject[list_count];
        }
        var tmp_index = nowCount;
        UserData uData = GameStateManager.mUserData.mValue;
        foreach (var footballer in list)
        {

            // tData is passed as null because an explicit footballer id is given, and LoadReserves
            // reads tData only when that id is -1 and no helper is given.
            StartCoroutine(LoadReserves(tmp_index, null, uData, null, footballer.id));
            tmp_index++;
        }

        return true;
    }

    /// <summary>
    /// Bench slots are taken in order from index GetBenchCount(); a slot that already holds an
    /// object is left as it is. The request is refused when the bench would exceed five, and
    /// mSubPlayers must already exist.
    /// </summary>
    private void addPlayerBench(List<OwnedFootballerData> add_list)
    {
        if (mPlayerTeam == null)
            return;

        if (add_list == null || add_list.Count <= 0)
            return;

        var nowCount = mPlayerTeam.GetBenchCount();
        var add_count = add_list.Count;

        // 5より多いのはおかしい
        if (nowCount + add_count > 5)
        {
            return;
        }

        UserData uData = GameStateManager.mUserData.mValue;

        for (var i = 0; i < add_count; ++i)
        {

            var set_index = nowCount + i;

            if (mPlayerTeam.mSubPlayers[set_index] == null)
            {
                StartCoroutine(LoadSubPlayer(null, set_index, uData, add_list[i].id));
            }
        }
    }


    /// <summary>
    /// 引数の選手IDをプレイヤーチーム控えから削除する
    /// </summary>
    /// <param name="_id">ID.</param>
    public bool RemovePlayerReserves(long _id)
    {
        var ids = new long []{
            _id
        };
        return RemovePlayerReserves(ids);
    }

    /// <summary>
    /// 引数の選手IDをプレイヤーチーム控えから削除する
    /// </summary>
    /// <param name="_list">ID.</param>
    public bool RemovePlayerReserves(long[] _list)
    {
        if (mPlayerTeam == null)
            return false;

        var saveList = new List<GameObject>();
        var destroyList = new List<GameObject>();

        for (var i = 0; i < mPlayerTeam.mReserves.Length; ++i)
        {
            var flag = false;
            var player = mPlayerTeam.mReserves[i].GetComponent<Player>();

            for (var j = 0; j < _list.Length; ++j)
            {
                var _id = _list[j];
                if (player.mNumberInTheClub == _id && player.IsHelper == false)
                {
                    flag = true;
                    player.mPositionID = j + (int)Formation.SpecialNum.RESERVE_PLAYER;
                    saveList.Add(player.gameObject);
                    break;
                }
            }

            if (flag == false)
            {
                destroyList.Add(player.gameObject);
            }


            // Every old slot is cleared while scanning, so the array never points at a destroyed
            // object before it is replaced below.
            mPlayerTeam.mReserves[i] = null;
        }

        var destroyCount = destroyList.Count;
        for (int i = destroyCount - 1; i >= 0; --i)
        {
            var obj = destroyList[i];
            if (obj != null)
            {
                Destroy(obj);
                destroyList[i] = null;
            }

        }
        destroyList.Clear();

        mPlayerTeam.mReserves = null;
        mPlayerTeam.mReserves = saveList.ToArray();

        return true;
    }

    /// <summary>
    /// このメソッドをcallするのは初期化時のみ。具体的にいうとStart()及び編成画面でリセットを押した時。
    /// 編成画面で編成チーム変更した時はLoadPlayerTeam()を呼ぶ想定。
    /// </summary>
    public void LoadDefaultPlayerTeam()
    {
        mEditTeam.m_IsEditing = false;
        mEditTeam.ChangeCurrentDeck(EditTeamData.SelectType.MAIN);
        StartCoroutine(LoadPlayerTeam());
    }

    /// <summary>
    /// Builds the whole player team from the current deck: keeper, field players, bench and
    /// reserves, each awaited in turn except reserves and uniforms. mTeamSetUp stays false for the
    /// whole load, so readers can tell a half-built team. Bench layout depends on whether the
    /// running game has cup helpers and which match type it is.
    /// </summary>
    public IEnumerator LoadPlayerTeam()
    {
        if (mPlayerTeam == null)
            mPlayerTeam = createPlayerTeamObject();

        mPlayerTeam.mTeamSetUp = false;

        mNowShowing = mPlayerTeam;

        yield return true;     // 2017/04/03 SC-731 もし編成変更の直後に一度も編成画面が実行されないと、選手チームがNULLだったり、パラメーターのup済みデータ等がちゃんとセットアップされない
                               // 編成変更時に本処理がリロードされるので、Start()時点だとこちらが後に実行され編成変更が反映されない問題
                               // ワンフレ待って必ず編成変更が終わるタイミングで本処理が行われるようにする

        mEditTeam.AfterSetup();

        var tData = mEditTeam.m_CurrentTeamData;
        UserData uData = GameStateManager.mUserData.mValue;

        // The deck stores a one-based formation id; the team keeps it as mOriginalFormationID and
        // uses id - 1 as mSelectedFormationID.
        mPlayerTeam.mOriginalFormationID = tData.formation_id;
        mPlayerTeam.mTeamName = uData.club_name;
        mPlayerTeam.m_ShortTeamName = uData.short_club_name;
        mPlayerTeam.mEmblermID = uData.emblem_item_id.Value;

        TheGame game = FindObjectOfType(typeof(TheGame)) as TheGame;

        mPlayerTeam.mFormationList = GameStateManager.mFomationData.mValue;
        mPlayerTeam.mSelectedFormationID = tData.formation_id - 1;

        // Marks owned formations as selectable by zero-based index; a formation list of 1 and 4
        // sets entries 0 and 3.
        foreach (int index in mPlayerTeam.mFormationList)
        {
            mPlayerTeam.mSelectableFormatons[index - 1] = true;
        }

        // Keeper and field players are created one at a time, and each loader waits a frame after
        // creating its avatar before touching the Player.
        yield return StartCoroutine(LoadGoalKeeper(tData, uData));

        for (int index = 0; index < (int)Formation.SpecialNum.FIELD_PLAYER; index++)
        {
            yield return StartCoroutine(LoadFieldPlayer(index, tData, uData));
        }

        var sub_list = new List<playerIdData>();
        var reserve_list = new List<playerIdData>();

        int MAX_BENCH_COUNT = (int)Formation.SpecialNum.BENCH_PLAYER;

        var helperBenchCount = 0;
        var deckReservesListed = false;

        // Without a game or without cup helpers, the bench is simply the deck's sub players in
        // slot order.
        if (game != null && game.cup_helpers != null)  // cup試合ではヘルパーのデータが含まれる
        {
            if (game.matchType == TheGame.MatchType.RepresentationGame
                || game.matchType == TheGame.MatchType.GuildMatch
                || game.matchType == TheGame.MatchType.RegulationRepresentationGame) // 県大会、ギルド代表戦
            {
                // In representation and guild matches, helpers take the first bench slots and the
                // deck's sub players fill the rest. With a bench of five and two helpers, slots 0
                // and 1 are helpers and slots 2 to 4 get subPlayers[0] to subPlayers[2].
                // remainBenchCount drops once per deck player, so it ends equal to the helper
                // count.
                var remainBenchCount = MAX_BENCH_COUNT;
                var helperCount = 0;

                // ヘルパーを先にベンチへ入れる
                for (var i = 0; i < game.cup_helpers.Count; ++i)
                {
                    if (i >= MAX_BENCH_COUNT)
                        break;

                    var item = new playerIdData { id = i, PlayerID = -1, reserves = false, friend = true };
                    sub_list.Add(item);
                    helperCount++;
                }

                // 残りのベンチを編成データで埋める
                var subCount = 0;
                for (var i = 0; i < MAX_BENCH_COUNT - helperCount; ++i)
                {
                    if (i >= MAX_BENCH_COUNT || remainBenchCount <= 0)
                        break;

                    var item = new playerIdData { id = i + helperCount, PlayerID = tData.subPlayers[i], reserves = false, friend = false };
                    sub_list.Add(item);
                    remainBenchCount--;
                    subCount++;
                }

                // ownedCount is the number of owned footballers beyond eleven starters, capped at
                // the bench size. With two helpers and twenty owned footballers, ownedCount is 5
                // and helperBenchCount is 2 + 5 - 5 = 2; with fourteen owned it is 2 + 3 - 5 = 0,
                // floored at zero.
                var origCount = GameStateManager.mOwnedFootballerData.mValue.Count;
                var ownedCount = origCount - 11;       //先発11人以外の選手数
                if (ownedCount > MAX_BENCH_COUNT) ownedCount = MAX_BENCH_COUNT;

                helperBenchCount = remainBenchCount + (ownedCount - MAX_BENCH_COUNT);
                if (helperBenchCount < 0) helperBenchCount = 0;

                var memberListOffset = subCount;       //リスト上のオフセット

                long playerID = -1;
                CupHelper helperData = null;
                if (helperBenchCount > 0)
                {
                    // Deck bench players pushed off by helpers are moved to reserves, reading
                    // subPlayers from just after the last one placed; continuing the example,
                    // subPlayers[3] and subPlayers[4] become reserves. The loop stops once the
                    // helper count is used up, and these entries carry no helper data.
                    for (var i = 0; i < helperBenchCount; ++i)
                    {
                        playerID = -1;
                        helperData = null;

                        if (helperCount > 0)
                        {
                            playerID = tData.subPlayers[memberListOffset];
                        }
                        else
                            break;

                        var item = new playerIdData { PlayerID = playerID, helperData = helperData };
                        reserve_list.Add(item);

                        if (helperCount > 0)
                        {
                            helperCount--;
                            memberListOffset++;
                        }
                    }
                }

                // 控え選手作成
                if (game.matchType != TheGame.MatchType.GuildMatch)
                {
                    switch (GameStateManager.mCurrentCupData.cup_type)
                    {
                        case CupType.CUP:
                        case CupType.TUTORIAL:
                        case CupType.REGULATION:
                            var reserveLength = tData.reserves.Length;
                            if (reserveLength > 0)
                            {
                                for (var i = 0; i < reserveLength; ++i)
                                {
                                    var item = new playerIdData { PlayerID = tData.reserves[i], helperData = null };
                                    reserve_list.Add(item);
                                }

                                helperBenchCount += reserveLength;
                                deckReservesListed = true;
                            }
                            break;
                    }
                }
            }
            else
            {

                for (var i = 0; i < MAX_BENCH_COUNT; ++i)
                {
                    var item = new playerIdData { id = i, PlayerID = tData.subPlayers[i], reserves = false, friend = false };
                    sub_list.Add(item);
                }
            }
        }
        else
        {
            for (var i = 0; i < MAX_BENCH_COUNT; ++i)
            {
                var item = new playerIdData { id = i, PlayerID = tData.subPlayers[i], reserves = false, friend = false };
                sub_list.Add(item);
            }
        }

        // 控え選手情報作成
        if (!deckReservesListed && tData.reserves.Length > 0)
        {
            for (var i = 0; i < tData.reserves.Length; ++i)
            {
                var item = new playerIdData { PlayerID = tData.reserves[i], helperData = null };

                reserve_list.Add(item);
            }
        }


        // Bench slots load one by one; data.id is the slot index, and a friend entry makes
        // LoadSubPlayer take the helper at that index.
        for (var i = 0; i < MAX_BENCH_COUNT; ++i)
        {
            if (i >= sub_list.Count)
                break;

            var data = sub_list[i];
            if (data == null)
                break;

            yield return StartCoroutine(LoadSubPlayer(game, data.id, uData, data.PlayerID, data.friend));
        }

        yield return StartCoroutine(SetupReserve(tData, uData, reserve_list.Count, reserve_list));

        // Roles are defined from the selected formation before positions are set up; the uniform
        // refresh is started without waiting and the team is marked ready straight after.
        mPlayerTeam.DefineTheRole(mPlayerTeam.mSelectedFormationID);
        mPlayerTeam.SetupPosition(false);
        StartCoroutine(UpdateTeamUniform());
        mPlayerTeam.mTeamSetUp = true;

        yield return true;
    }

    // 控えの選手情報を作る
    IEnumerator SetupReserve(TeamData _tData, UserData _uData, int _reserve_length, List<playerIdData> _reserve_list)
    {
        if (_reserve_length > 0)
        {
            if (mPlayerTeam.mReserves == null)
            {
                mPlayerTeam.mReserves = new GameObject[_reserve_length];
            }
            else
            {
                //ベンチを外しているのでもともとの数がReserve_lengthより大きい場合なら削除する。
                if (mPlayerTeam.mReserves.Length > _reserve_length)
                {
                    var reserveOrigCount = mPlayerTeam.mReserves.Length;
                    for (int j = reserveOrigCount - 1; j >= _reserve_length; j--)
                    {
                        var obj = mPlayerTeam.mReserves[j];
                        Destroy(obj);
                        mPlayerTeam.mReserves[j] = null;
                    }
                }

                System.Array.Resize<GameObject>(ref mPlayerTeam.mReserves, _reserve_length);
            }

            for (var i = 0; i < _reserve_length; ++i)
            {
                if (i >= _reserve_list.Count)
                    break;

                var data = _reserve_list[i];
                if (data == null)
                    break;

                // An object already in slot i is passed on, so CreateFieldPlayerAvatarAsync reuses
                // it when the footballer matches and replaces it otherwise.
                StartCoroutine(LoadReserves(i, _tData, _uData, data.helperData, data.PlayerID));

            }
        }
        else if (_reserve_length == 0 && mPlayerTeam.mReserves != null)
        {
            for (var i = 0; i < mPlayerTeam.mReserves.Length; ++i)
            {
                mPlayerTeam.mReserves[i] = null;
            }
            mPlayerTeam.mReserves = null;
        }

        yield return true;
    }
    #region Sort
    /// <summary>
    /// ベンチ、控えをソート
    /// メンバーシートにいる人はソートしない
    /// </summary>
    public List<GameObject> Sort(PlayerSort.SettingData _data, bool _reserve_only = false)
    {
        List<GameObject> list;

        // mReservesにnullが挿入される事が無いように毎回生成
        if (mPlayerTeam.mReserves == null)
        {
            list = new List<GameObject>();
        }
        else
        {
            list = new List<GameObject>(mPlayerTeam.mReserves);
        }

        if (_reserve_only == false)
        {
            list.Add(mPlayerTeam.mGoalKeeper);
            var field_list = new List<GameObject>(mPlayerTeam.mFieldPlayers);
            list.AddRange(field_list);

            var bench_list = new List<GameObject>(mPlayerTeam.mSubPlayers);
            list.AddRange(bench_list);
        }

        return PlayerSort.Sort.Get(list, _data);
    }
    #endregion

    // tutorial
    IEnumerator LoadTutorialTeam()
    {
        if (mPlayerTeam == null)
            mPlayerTeam = createPlayerTeamObject();

        mPlayerTeam.mTeamSetUp = false;

        if (TutorialClubDataManager.Count == 0)
        {
            TutorialClubDataManager.Instance.Load();
        }

        if (TutorialFootballerDataManager.Count == 0)
        {
            TutorialFootballerDataManager.Instance.Load();
        }

        mNowShowing = mPlayerTeam;

        var data = TutorialClubDataManager.Get(1);
        UserData user = data.GetConvertUserData();
        GameStateManager.GetInstance().UpdateUserUniform(user);

        mPlayerTeam.mOriginalFormationID = data.formation_id;
        mPlayerTeam.mTeamName = data.club_name;
        mPlayerTeam.m_ShortTeamName = data.short_club_name;
        mPlayerTeam.mEmblermID = data.emblem_id;
        mPlayerTeam.mTeamType = AppDefines.Match.MatchUserType.TUTORIAL;

        mPlayerTeam.mSelectedFormationID = data.formation_id - 1;

        yield return StartCoroutine(LoadTutorialGoalKeeper(data, user));

        for (int index = 0; index < 10; index++)
        {
            yield return StartCoroutine(LoadTutorialFieldPlayer(index, data, user));
        }

        mPlayerTeam.DefineTheRole(mPlayerTeam.mSelectedFormationID);
        mPlayerTeam.SetupPosition(true);
        mPlayerTeam.mTeamSetUp = true;

        if (TutorialClubDataManager.IsExistInstance)
            TutorialClubDataManager.Instance.Reset();

        if (TutorialFootballerDataManager.IsExistInstance)
            TutorialFootballerDataManager.Instance.Reset();


        yield return true;
    }

    #region OpponentData

    // 対戦相手チーム情報を取得し、チーム作成
    IEnumerator LoadOpposingTeam()
    {
        mOpposingTeam.mTeamSetUp = false;

        if (mOpposingTeam.mTeamSource != null)
        {
            // 対戦相手チーム情報
            mOpposingTeam.mTeamName = mOpposingTeam.mTeamSource.user.club_name;
            mOpposingTeam.m_ShortTeamName = mOpposingTeam.mTeamSource.user.short_club_name;

            UniformItemSet keeperUniform = null;
            UniformItemSet fieldUniform = null;
            if(mOpposingTeam.mIsUseGuildUniform)
            {
                // ギルド戦
                FieldGuildUniformItems newUniform = UnionCupDataManager.mOpponentFieldGuildUniformItems;

                // 自分がAwayでシャツの色が被る場合の処理
                if(newUniform.shirt_guild_item_id == GameStateManager.GetInstance().mFieldGuildUniform.shirt_guild_item_id)
                {
                    newUniform.shirt_guild_item_id = GameConstantDataManager.Get("AWAY_UNION_UNIFORM_FP_TEXTURE_SHIRT").intValue;
                    newUniform.pants_guild_item_id = GameConstantDataManager.Get("AWAY_UNION_UNIFORM_FP_TEXTURE_PANTS").intValue;
                }

                m_opponentFieldBodyTextures = GameStateManager.GetInstance().GenerateGuildUniform(mOpposingTeam.mTeamSource.user.field_uniform_items, newUniform);
                // ここは上書き
                m_opponentKeeperBodyTextures = GameStateManager.GetInstance().GenerateGuildUniform(mOpposingTeam.mTeamSource.user.keeper_uniform_items, UnionCupDataManager.mOpponentKeeperGuildUniformItems);

            }
            else
            {
                keeperUniform = mOpposingTeam.mTeamSource.user.keeper_uniform_items;
                fieldUniform = mOpposingTeam.mTeamSource.user.field_uniform_items;

                LoadOpponendtUniformTexture(fieldUniform, keeperUniform );
            }



            var keeper_data = mOpposingTeam.mTeamSource.GetKeeperData();
            var keeper_uniform = mOpposingTeam.mTeamSource.user.keeper_uniform;
            var fieldPlayerUniform = mOpposingTeam.mTeamSource.user.field_uniform;
            LoadOpposingGoalKeeper(keeper_data, keeper_uniform);

            // フィールドプレイヤー情報表示
            for (int index = 0; index < (int)Formation.SpecialNum.FIELD_PLAYER; index++)
            {
                var footballer_data = mOpposingTeam.mTeamSource.GetFieldPlayerData(index);
                LoadOpposingFieldPlayer(index, footballer_data, fieldPlayerUniform);
                yield return null;
            }

            // ベンチ選手情報表示
            var userTeam = mOpposingTeam.mTeamSource.user_team;
            var user = mOpposingTeam.mTeamSource.user;
            // Bench players are made only when the opponent has team and user data, and only for
            // bench slots that have footballer data.
            if (userTeam != null && user != null)
            {
                for (int index = 0; index < (int)Formation.SpecialNum.BENCH_PLAYER; index++)
                {
                    var footballer_data = mOpposingTeam.mTeamSource.GetSubPlayerData(index);
                    if (footballer_data != null)
                    {
                        LoadOpposingSubPlayer(index, footballer_data);
                        yield return null;
                    }
                }
            }
        }
        else if (mOpposingTeam.mNpcTeamSource != null) // NPCチームであれば
        {
            // NPCチーム情報
            mOpposingTeam.mTeamName = mOpposingTeam.mNpcTeamSource.club_name;
            mOpposingTeam.m_ShortTeamName = mOpposingTeam.mNpcTeamSource.short_club_name;

            var correction = new NpcParamCorrection.NpcParamCorrectionData();
            var npcClub = mOpposingTeam.mNpcTeamSource;

            OfficialGameNpcClubId npcStatus = null;

            // During the tutorial cup, until the event flag for its first match is set, the NPC
            // gets a fixed club power from a game constant and all four skill levels at 0;
            // otherwise the status comes from CareerDataManager.
            var currentCup = GameStateManager.mCurrentCupData;
            if (currentCup.cup_type == CupType.TUTORIAL && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END"))
            {
                npcStatus = new OfficialGameNpcClubId();

                npcStatus.club_power = GameConstantDataManager.Get("TUTORIAL_CUP_1ST_POWER_CONTROL").intValue;
                npcStatus.skill1_level    
                = npcStatus.skill2_level
                = npcStatus.skill3_level
                = npcStatus.setplay_skill_level
                = 0;
            }
            else
            {
                npcStatus = CareerDataManager.Instance.GetNpcClubStatus();
            }


            // NpcParamCorrection receives club power, team power, the ten field footballer ids,
            // the keeper id and skill levels, and updates the same correction data by reference
            // for the NPC loaders below.
            correction.ClubPower = npcStatus.club_power;
            correction.TeamPower = npcClub.GetTotalPower();
            var tmp_footballer_list = new int[]{  npcClub.pc_footballer_id1,
                                                    npcClub.pc_footballer_id2,
                                                    npcClub.pc_footballer_id3,
                                                    npcClub.pc_footballer_id4,
                                                    npcClub.pc_footballer_id5,
                                                    npcClub.pc_footballer_id6,
                                                    npcClub.pc_footballer_id7,
                                                    npcClub.pc_footballer_id8,
                                                    npcClub.pc_footballer_id9,
                                                    npcClub.pc_footballer_id10};
                                                
            correction.FootballerID = tmp_footballer_list;
            correction.FootballerIDKeeper = npcClub.pc_footballer_id_keeper;
            correction.Skill1Level = npcStatus.skill1_level;
            correction.Skill2Level = npcStatus.skill2_level;
            correction.Skill3Level = npcStatus.skill3_level;
            correction.SetplaySkillLevel = npcStatus.setplay_skill_level;

            var paramCorrection = new NpcParamCorrection();
            paramCorrection.SetNpcParamCorrection(ref correction, npcClub.formation_id);


            if(mOpposingTeam.mIsUseGuildUniform)
            {
                FieldGuildUniformItems newUniform = UnionCupDataManager.mOpponentFieldGuildUniformItems;
                if(newUniform.shirt_guild_item_id == GameStateManager.GetInstance().mFieldGuildUniform.shirt_guild_item_id)
                {
                    newUniform.shirt_guild_item_id = GameConstantDataManager.Get("AWAY_UNION_UNIFORM_FP_TEXTURE_SHIRT").intValue;
                    newUniform.pants_guild_item_id = GameConstantDataManager.Get("AWAY_UNION_UNIFORM_FP_TEXTURE_PANTS").intValue;
                }

                // For an NPC in a guild match, the base uniform items come from the local user's
                // own uniform, with the opponent guild items laid over them.
                m_opponentFieldBodyTextures = GameStateManager.GetInstance().GenerateGuildUniform(GameStateManager.mUserData.mValue.field_uniform_items, newUniform);
                // ここは上書き
                m_opponentKeeperBodyTextures = GameStateManager.GetInstance().GenerateGuildUniform(GameStateManager.mUserData.mValue.keeper_uniform_items, UnionCupDataManager.mOpponentKeeperGuildUniformItems);
            }
            else
            {
                LoadOpponendtUniformTexture(mOpposingTeam.mNpcTeamSource.field_uniform, mOpposingTeam.mNpcTeamSource.keeper_uniform );
            }

            LoadNPCGoalKeeper(mOpposingTeam.mNpcTeamSource, correction);

            // フィールドプレイヤー情報を表示
            for(int index = 0; index < 10; index ++)
            {   
                // Field players are made one per frame, and each receives the same correction data
                // as the keeper.
                LoadNPCFieldPlayerAsync(index, mOpposingTeam.mNpcTeamSource, correction);
                yield return null;
            }
        }
        else // NPCチーム情報無ければ
        {
            yield break;
        }

        //フォーメーションに基づいて対戦相手の役割を決める
        mOpposingTeam.DefineTheRole(mOpposingTeam.mSelectedFormationID);
        GiveTactialPoints(mOpposingTeam);
        mOpposingTeam.mTeamSetUp = true;
    }

    // テクスチャロード
    Color32[] m_opponentFieldBodyTextures;
    Color32[] m_opponentKeeperBodyTextures;
    void LoadOpponendtUniformTexture(UniformAvatarInfomation _field, UniformAvatarInfomation _keeper)
    {
        m_opponentFieldBodyTextures = LoadUniformTextureCommon(_field.ToItemSet(), true);
        m_opponentKeeperBodyTextures = LoadUniformTextureCommon(_keeper.ToItemSet(), false);
    }
    void LoadOpponendtUniformTexture(UniformItemSet _field, UniformItemSet _keeper)
    {
        m_opponentFieldBodyTextures = LoadUniformTextureCommon(_field, true);
        m_opponentKeeperBodyTextures = LoadUniformTextureCommon(_keeper, false);
    }

    /// <summary>
    /// Starts from the local user's current body texture and re-atlases only the parts whose item
    /// differs from the user's own uniform, passing -1 for the rest. For example, if only the pants
    /// differ, the id array is the new pants id and four -1 entries. Field players never change
    /// gloves.
    /// </summary>
    public static Color32[] FastCreateUserUniformTexture(UniformItemSet uniform, bool isFieldPlayer)
    {
        Color32[] baseTexture;
        UniformItemSet match;
        if (isFieldPlayer)
        {
            baseTexture = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(false);
            match = GameStateManager.mUserData.mValue.field_uniform_items;
        }
        else
        {
            baseTexture = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(false);
            match = GameStateManager.mUserData.mValue.keeper_uniform_items;
        }

        // -1 は変化しない
        int[] ids =
        {
            (match.pants_item_id == uniform.pants_item_id)  ? -1 : uniform.pants_item_id,      // パンツ
            (match.shirt_item_id == uniform.shirt_item_id)  ? -1 : uniform.shirt_item_id,      // シャツ
            (match.socks_item_id == uniform.socks_item_id)  ? -1 : uniform.socks_item_id,      // ソックス
            (match.shoes_item_id == uniform.shoes_item_id)  ? -1 : uniform.shoes_item_id,      // シューズ
            (match.gloves_item_id == uniform.gloves_item_id)? -1 : uniform.gloves_item_id,      // グローブ
        };

        if (isFieldPlayer) {
            ids[(int)GameStateManager.BodyTex.GLOVE] = -1;
        }

        return GameStateManager.AtlasBodyTex(ids, baseTexture);
    }

    /// <summary>
    /// Builds an opponent texture from scratch (no base texture). If a field uniform's shirt equals
    /// the local user's field shirt, shirt and pants are replaced by the away textures from the
    /// game constants, so the two teams differ on the pitch; socks and shoes keep the opponent's
    /// items and keeper shirts are not compared.
    /// </summary>
    public static Color32[] LoadUniformTextureCommon(UniformItemSet uniform, bool isFieldPlayer)
    {
        var matchField = GameStateManager.mUserData.mValue.field_uniform_items;     // フィールド基準物
        var shirt = uniform.shirt_item_id;
        var pants = uniform.pants_item_id;

        if (isFieldPlayer) {
            if ( matchField.shirt_item_id == shirt) {
                shirt = GameConstantDataManager.Get("AWAY_UNIFORM_FP_TEXTURE_SHIRT").intValue;
                pants = GameConstantDataManager.Get("AWAY_UNIFORM_FP_TEXTURE_PANTS").intValue;
            }
        }

        int[] ids =
        {
            // アトラス生成用
            pants,      // パンツ
            shirt,      // シャツ
            uniform.socks_item_id,     // ソックス
            uniform.shoes_item_id,     // シューズ
            isFieldPlayer ? -1 : uniform.gloves_item_id,    // グローブフィールドプレイヤーの場合は-1
        };

        return GameStateManager.AtlasBodyTex(ids, null);
    }

    // GK情報を合成しモデル作成
    private void LoadOpposingGoalKeeper(OwnedFootballerData keeper, UniformAvatarInfomation uniformInfo)
    {
        var unifomr_number = Team.GetUniformNumber(0, false, true);
        Player keeperBaseRef = null;

        if (mOpposingTeam.mGoalKeeper != null)
        {
            keeperBaseRef = mOpposingTeam.mGoalKeeper.GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        newUniform.number = unifomr_number;
        newUniform.info = uniformInfo;
        newUniform.image = m_opponentKeeperBodyTextures;

        CreateFieldPlayerAvatarAsync(ref keeperBaseRef, keeper, newUniform, mOpposingTeam, true);
        keeperBaseRef.ShowOrHide(false);

        mOpposingTeam.mGoalKeeper = keeperBaseRef.gameObject;

    }

    // FP情報を合成しモデル作成
    void LoadOpposingFieldPlayer(int index, OwnedFootballerData player_data, UniformAvatarInfomation uniformInfo)
    {
        var unifomr_number =  Team.GetUniformNumber(index, false, false);

        Player fieldBaseRef = null;

        if (mOpposingTeam.mFieldPlayers[index] != null)
        {
            fieldBaseRef = mOpposingTeam.mFieldPlayers[index].GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        newUniform.number = unifomr_number;
        newUniform.info = uniformInfo;
        newUniform.image = m_opponentFieldBodyTextures;

        CreateFieldPlayerAvatarAsync(ref fieldBaseRef, player_data, newUniform, mOpposingTeam, true);
        fieldBaseRef.mPositionID = index;
        fieldBaseRef.ShowOrHide(false);

        mOpposingTeam.mFieldPlayers[index] = fieldBaseRef.gameObject;
    }

    // SUB情報を合成しモデル作成
    void LoadOpposingSubPlayer(int index, OwnedFootballerData player_data)
    {
        // GKかどうかで参考にするuniformを変更
        var mUser = mOpposingTeam.mTeamSource.user;

        Player subBaseRef = null;

        if (mOpposingTeam.mSubPlayers[index] != null)
        {
            subBaseRef = mOpposingTeam.mSubPlayers[index].GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        if (player_data.commonData.position_id == Player.category.GK)
        {
            newUniform.number = Team.GetUniformNumber(0, true, true);
            newUniform.info = mUser.keeper_uniform;
            newUniform.image = m_opponentKeeperBodyTextures;

        }
        else
        {
            newUniform.number = Team.GetUniformNumber(index, true, false);
            newUniform.info = mUser.field_uniform;
            newUniform.image = m_opponentFieldBodyTextures;
        }

        CreateFieldPlayerAvatarAsync(ref subBaseRef, player_data, newUniform, mOpposingTeam, false);
        subBaseRef.mPositionID = index + (int)Formation.SpecialNum.BENCH_PLAYER_OFFSET;
        subBaseRef.ShowOrHide(true);
        mOpposingTeam.mSubPlayers[index] = subBaseRef.gameObject;
    }


    /// <summary>
    /// Linear search of the opponent's footballers by footballer_id, returning the first match or
    /// null.
    /// </summary>
    OwnedFootballerData GetNpcOwnedFootballerData(int footballer_id)
    {
        OwnedFootballerData populeteData = null;
        foreach (var datas in mOpposingTeam.mTeamSource.user_footballers)
        {
            if (footballer_id == datas.footballer_id)
            {
                populeteData = datas;
                break;
            }
        }
        return populeteData;
    }

    // GK情報を合成しモデル作成
    void LoadNPCGoalKeeper(NpcClubData npcClub, NpcParamCorrection.NpcParamCorrectionData correction)
    {
        int footballer_id = npcClub.pc_footballer_id_keeper;
        PcFootballerData populeteData = PcFootballerDataManager.Get(footballer_id);

        // ユニフォーム
        AvatarController goalkeeper = CreateNPCAvatarAsync(Team.GetUniformNumber(0, false, true), populeteData, npcClub.keeper_uniform, m_opponentKeeperBodyTextures);

        // プレイヤー名
        goalkeeper.name = populeteData.name;
        goalkeeper.gameObject.tag = "Goal Keeper";
        goalkeeper.gameObject.transform.SetParent(m_opposingTeam.transform);  // 色プラスモデルを子オブジェクトに格納
        
        ChangeTargetLayer(goalkeeper.gameObject.transform, "Goal Keeper");
        GoalKeeper keeperBaseRef = goalkeeper.gameObject.AddComponent<GoalKeeper>();
        
        keeperBaseRef.SetNPCParameter(populeteData, correction);
        keeperBaseRef.mHisTeam = mOpposingTeam;

        mOpposingTeam.mGoalKeeper = goalkeeper.gameObject;
        AddCollider(goalkeeper.gameObject);
        keeperBaseRef.ShowOrHide(false);
    }


    // FP情報を合成しモデル作成
    void LoadNPCFieldPlayerAsync(int index, NpcClubData npcData, NpcParamCorrection.NpcParamCorrectionData correction)
    {
        int playerId = npcData.GetPlayerId(index);
        PcFootballerData populeteData = PcFootballerDataManager.Get(playerId);

        var uniform = npcData.field_uniform;

        // ユニフォーム　リスト取得
        AvatarController player = CreateNPCAvatarAsync(Team.GetUniformNumber(index, false, false), populeteData, uniform, m_opponentFieldBodyTextures);

        // プレイヤー名
        player.name = populeteData.name;
        player.gameObject.tag = "Field Player";
        player.gameObject.transform.SetParent(m_opposingTeam.transform);      // 色プラスモデルを子オブジェクトに格納

        ChangeTargetLayer(player.gameObject.transform, "Field Player");

        FieldPlayer playerBaseRef = player.gameObject.AddComponent<FieldPlayer>();
        playerBaseRef.SetNPCParameter(populeteData, correction, index);
        playerBaseRef.mPositionID = index;

        playerBaseRef.mHisTeam = mOpposingTeam;

        mOpposingTeam.mFieldPlayers[index] = player.gameObject;
        AddCollider(player.gameObject);
        playerBaseRef.ShowOrHide(false);
    }

#endregion

    #region ChangePlayer

    /// <summary>
    /// Applies the user's current uniform to every player; keeper and field players are done this
    /// frame and bench and reserves the next one. Slots holding null are skipped by
    /// updatePlayerUniform.
    /// </summary>
    public IEnumerator UpdateTeamUniform()
    {
        var team = mPlayerTeam;

        // ゴールキーパーを生成
        updatePlayerUniform(team.mGoalKeeper);

        // フィールドプレイヤーを生成
        for (int index = 0; index < team.mFieldPlayers.Length; index++)
        {
            updatePlayerUniform(team.mFieldPlayers[index]);
        }
        yield return false;     // 2017/04/18 SC-759 生成タイミングをワンフレーム伸ばして、他のapi通信に影響しない様に

        // ベンチ生成
        if (team.mSubPlayers != null)
        {
            for (int index = 0; index < team.mSubPlayers.Length; index++)
            {
                updatePlayerUniform(team.mSubPlayers[index]);
            }
        }

        // 控え生成
        if (team.mReserves != null)
        {
            for (int index = 0; index < team.mReserves.Length; ++index )
            {
                updatePlayerUniform(team.mReserves[index]);
            }
        }
    }

    // 控えのアバターでまだ片付いていないものを片付ける
    public bool ResetReserveAvatar()
    {
        var isNotYet = false;

        if (mNowShowing.mReserves != null)
        {
            for (var i = 0; i < mNowShowing.mReserves.Length; ++i)
            {
                var obj = mNowShowing.mReserves[i];
                if (obj != null)
                {
                    var avatar = obj.GetComponentInChildren<AvatarController>();
                    if (avatar != null && !avatar.IsClean(AvatarController.AccessFlag.Normal) )
                    {
                        avatar.CleanAvatar(AvatarController.AccessFlag.Normal);
                        isNotYet = true;
                    }
                }
            }
        }

        return isNotYet;
    }

    /// <summary>
    /// Keeper or field uniform is chosen by mPositionCategory, and the texture by whether the
    /// player team uses its guild uniform; objects without a Player or AvatarController are
    /// skipped.
    /// </summary>
    void updatePlayerUniform(GameObject _obj)
    {
        if (_obj == null)
            return;

        var player = _obj.GetComponent<Player>();
        if (player == null)
            return;

        var avatarCtrl = _obj.GetComponent<AvatarController>();
        if(avatarCtrl != null)
        {
            UniformAvatarInfomation uniformChange;
            Color32[] imageChange;

            if (player.mPositionCategory == (int)Player.category.GK)
            {
                uniformChange = GameStateManager.mUserData.mValue.keeper_uniform;
                imageChange = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(mPlayerTeam.mIsUseGuildUniform);
            }
            else
            {
                uniformChange = GameStateManager.mUserData.mValue.field_uniform;
                imageChange = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(mPlayerTeam.mIsUseGuildUniform); 
            }

            avatarCtrl.UpdateUniform(uniformChange, imageChange);
        }
    }

    /// <summary>
    /// メインデッキが変更されていた場合は、変更後のメインデッキの値が返ります
    /// 変更されていなかった場合は、nullが返ります。
    /// </summary>
    public int? GetNewMainDeckNum()
    {
        long mainDeckNum = GameStateManager.GetCurrentMainDeckNum();
        long editDeckNum = TeamManager.mInstance.mEditTeam.GetCurrentEditDeckNum();

        if (mainDeckNum != editDeckNum)
        {
            return (int)editDeckNum;
        }
        return null;
    }

    // 選手メモリで情報を入れ替える
    public void SwitchPlayerTeam()
    {
        if (m_playerTeam == null)
            return;

        var game = FindObjectOfType(typeof(TheGame)) as TheGame;

        var _tData = mEditTeam.m_CurrentTeamData;
        var _team = mPlayerTeam;

        mPlayerTeam.mOriginalFormationID = _tData.formation_id;
        mPlayerTeam.mSelectedFormationID = _tData.formation_id - 1;

        _team.mIsSwitchingTeamList = true;

        DeckSetGoalKeeper(_tData, _team);

        for (var i = 0; i < (int)Formation.SpecialNum.FIELD_PLAYER; ++i)
        {
            DeckSetFieldPlayer(i, _tData, _team);
        }

        for (var i = 0; i < (int)Formation.SpecialNum.BENCH_PLAYER; ++i)
        {
            DeckSetBenchPlayer(game, i, _tData, _team);
        }

        _team.mIsSwitchingTeamList = false;
    }

    // GKのデータを現在の編成データから取ってきて現在のプレイヤーチームに適応する
    void DeckSetGoalKeeper(TeamData tData, Team _team)
    {
        var goalkeeper_id = tData.goalKeeper;
        var keeper = _team.mGoalKeeper.GetComponent<Player>();
        if (keeper.mNumberInTheClub == goalkeeper_id)
            return;

        foreach (Transform child in _team.gameObject.transform)
        {
            var obj = child.gameObject;
            var keeperRef = obj.GetComponent<GoalKeeper>();
            if (keeperRef == null || 
                keeperRef.mNumberInTheClub != goalkeeper_id || 
                keeperRef.IsHelper == true)
            {
                continue;
            }
            
            keeper = _team.mGoalKeeper.GetComponent<Player>();
            mPlayerTeam.ChangePlayer(keeper, keeperRef, false);
            break;
        }
    }

    // FPのデータを現在の編成データから取ってきて現在のプレイヤーチームに適応する
    void DeckSetFieldPlayer(int _index, TeamData tData, Team _team)
    {
        var player_id = tData.fieldPlayers[_index];

        var player = _team.mFieldPlayers[_index].GetComponent<Player>();
        if (player.mNumberInTheClub == player_id)
            return;

        foreach (Transform child in _team.gameObject.transform)
        {
            var obj = child.gameObject;
            var playerRef = obj.GetComponent<FieldPlayer>();
            if (playerRef == null || 
                playerRef.mNumberInTheClub != player_id || 
                playerRef.IsHelper == true)
            {
                continue;
            }
            
            mPlayerTeam.ChangePlayer(player, playerRef, false);
            break;
        }
    }

    // ベンチのデータを現在の編成データから取ってきて現在のプレイヤーチームに適応する
    void DeckSetBenchPlayer(TheGame _game, int _index, TeamData tData, Team _team)
    {
        //ヘルパーのカウント計算

        var helperCount = 0;
        if (_game != null && _game.cup_helpers != null)
            helperCount = _game.cup_helpers.Count;

        var ownedFootBallerId = (long)0;
        OwnedFootballerData ofbData = null;

        if (_index < helperCount)
        {
            ownedFootBallerId = _game.cup_helpers[_index].user_footballer.id;   // ヘルパー
            ofbData = _game.cup_helpers[_index].user_footballer;
        }
        else
        {
            ownedFootBallerId = tData.subPlayers[_index - helperCount];     // 普通の選手
            if (ownedFootBallerId == 0)
                return;
            ofbData = GameStateManager.mOwnedFootballerData.mValue[ownedFootBallerId];
        }


        Player subPlayer = null;

        if (ofbData.commonData.position_id == Player.category.GK)
        {

            // ルールを満たせていない可能性もあります
            foreach (Transform child in _team.gameObject.transform)
            {
                var obj = child.gameObject;
                var keeperRef = obj.GetComponent<GoalKeeper>();
                if (keeperRef == null||
                    keeperRef.mNumberInTheClub != ownedFootBallerId || 
                    keeperRef.IsHelper)
                {
                    continue;
                }

                subPlayer = _team.mSubPlayers[_index].GetComponent<Player>();
                if (ownedFootBallerId != subPlayer.mNumberInTheClub)
                {
                    mPlayerTeam.ChangePlayer(subPlayer, keeperRef, false);
                }
                
                break;
            }
        }
        else
        {
            // ルールを満たせていない可能性もあります
            foreach (Transform child in _team.gameObject.transform)
            {
                var obj = child.gameObject;
                var playerRef = obj.GetComponent<FieldPlayer>();
                if (playerRef == null||
                    playerRef.mNumberInTheClub != ownedFootBallerId || 
                    playerRef.IsHelper)
                {
                    continue;
                }

                subPlayer = _team.mSubPlayers[_index].GetComponent<Player>();
                if (ownedFootBallerId != subPlayer.mNumberInTheClub)
                {
                    mPlayerTeam.ChangePlayer(subPlayer, playerRef, false);
                }

                break;
            }
        }
    }
    #endregion

    // 指定したownedIDの選手一人の情報を差し替える
    public delegate void CallbackLoadPlayer(Player player);
    /// <summary>
    /// Creates a new standalone player for one owned footballer and hands it to cb one frame later,
    /// or passes null at once when pData or its common data is missing. The object is a child of
    /// the player team but is placed in no slot array, and it uses uniform slot 1 for field players
    /// and position id 15.
    /// </summary>
    public IEnumerator LoadPlayer(UserData uData, OwnedFootballerData pData ,CallbackLoadPlayer cb)
    {
        CupHelper helperData = null;
        var FPStelt = 1;
        var playerPositionID = 15;
        if (pData == null)
        {
            cb(null);
        }
        else if(pData.commonData == null)
        {
            cb(null);
        }
        else
        {
            CreatePlayerUniformInfo newUniform;
            if (pData.commonData.position_id == Player.category.GK)
            {
                newUniform.number = Team.GetUniformNumber(0, false, true);
                newUniform.info = uData.keeper_uniform;
                newUniform.image = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(mPlayerTeam.mIsUseGuildUniform);

            }
            else
            {
                newUniform.number = Team.GetUniformNumber(FPStelt, false, false);
                newUniform.info = uData.field_uniform;
                newUniform.image = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(mPlayerTeam.mIsUseGuildUniform);

            }

            Player pPlayer = null;
            CreateFieldPlayerAvatarAsync(ref pPlayer, pData, newUniform, mPlayerTeam, false);
            yield return null;

            pPlayer.mPositionID = playerPositionID;
            pPlayer.mHelperData = helperData;
            cb(pPlayer);
        }
    }

    // 控え選手を読み込む
    IEnumerator LoadReserves(int index, TeamData tData, UserData uData, CupHelper helperData, long _playerID = -1)
    {
        long playerID = 0;
        OwnedFootballerData ofbData = null;

        if(index < 0 || index >= mPlayerTeam.mReserves.Length)
        {
            yield break;
        }

        if (helperData != null)
        {
            ofbData = helperData.user_footballer;
            playerID = ofbData.id;
        }
        else if (_playerID == -1)
        {
            playerID = tData.reserves[index];
        }
        else
        {
            playerID = _playerID;
        }

        if (playerID == 0)
            yield break;

        if (helperData == null)
        {
            ofbData = GameStateManager.mOwnedFootballerData.mValue[playerID];
        }

        // ここに来ることはあるのか・・・？
        if (ofbData == null)
            yield break;

        if (ofbData.commonData == null)
            yield break;

        Player subPlayer = null;
        if (mPlayerTeam.mReserves[index] != null)
        {
            subPlayer = mPlayerTeam.mReserves[index].GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        if (ofbData.commonData.position_id == Player.category.GK)
        {
            newUniform.number = Team.GetUniformNumber(0, true, true);
            newUniform.info = uData.keeper_uniform;
            newUniform.image = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(mPlayerTeam.mIsUseGuildUniform);
        }
        else
        {
            newUniform.number = Team.GetUniformNumber(index, true, false);
            newUniform.info = uData.field_uniform;
            newUniform.image = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(mPlayerTeam.mIsUseGuildUniform);
        }


        CreateFieldPlayerAvatarAsync(ref subPlayer, ofbData, newUniform, mPlayerTeam, false);
        yield return null;

        // Reserve position ids start at RESERVE_PLAYER, so slot 2 gets RESERVE_PLAYER + 2.
        subPlayer.mPositionID = index + (int)Formation.SpecialNum.RESERVE_PLAYER;
        subPlayer.mNumberInTheClub = playerID;
        subPlayer.mHelperData = helperData;

        subPlayer.ShowOrHide(false);

        mPlayerTeam.mReserves[index] = subPlayer.gameObject;
    }

    /// <summary>
    /// Throws KeyNotFoundException if the deck's keeper id is not owned. The keeper already in the
    /// slot is passed on, so the same footballer keeps its object and only gets new parameters.
    /// </summary>
    IEnumerator LoadGoalKeeper(TeamData tData, UserData uData)
    {
        long player_id = tData.goalKeeper;
        OwnedFootballerData ofbData = GameStateManager.mOwnedFootballerData.mValue[player_id];
        Player keeperBaseRef = null;

        if (mPlayerTeam.mGoalKeeper != null)
        {
            //パラメーター書き換える。
            keeperBaseRef = m_playerTeam.mGoalKeeper.GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        newUniform.number = Team.GetUniformNumber(0, false, true);
        newUniform.info = uData.keeper_uniform;
        newUniform.image = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(mPlayerTeam.mIsUseGuildUniform);

        CreateFieldPlayerAvatarAsync(ref keeperBaseRef, ofbData, newUniform, mPlayerTeam, true);
        yield return null;

        keeperBaseRef.ShowOrHide(true);

        mPlayerTeam.mGoalKeeper = keeperBaseRef.gameObject; ;
    }

    /// <summary>
    /// Keeper comes from tutorial footballer data rather than owned footballers; the uniform is the
    /// tutorial user's keeper uniform.
    /// </summary>
    IEnumerator LoadTutorialGoalKeeper(TutorialClubData tData, UserData uData)
    {
        var tutorial_footballer_id = tData.tutorial_footballer_id_keeper;
        var tuto_macth = TutorialFootballerDataManager.GetTutorialFootBaller(tutorial_footballer_id);
        tuto_macth.AfterSetup();        // ここになったのはセーブデータに依存しているから
        var ofbData = tuto_macth.GetOwnedFootballerData();

        Player keeperBaseRef = null;
        if (mPlayerTeam.mGoalKeeper != null)
        {
            keeperBaseRef = m_playerTeam.mGoalKeeper.GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        newUniform.number = Team.GetUniformNumber(0, false, true);
        newUniform.info = uData.keeper_uniform;
        newUniform.image = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(mPlayerTeam.mIsUseGuildUniform);

        CreateFieldPlayerAvatarAsync(ref keeperBaseRef, ofbData, newUniform, mPlayerTeam, true);
        yield return null;

        keeperBaseRef.ShowOrHide(true);
        mPlayerTeam.mGoalKeeper = keeperBaseRef.gameObject; ;
    }

    /// <summary>
    /// Same flow as LoadGoalKeeper for field slot index, with the field uniform, number and
    /// texture.
    /// </summary>
    IEnumerator LoadFieldPlayer(int index, TeamData tData, UserData uData)
    {

        long player_id = tData.fieldPlayers[index];
        OwnedFootballerData ofbData = GameStateManager.mOwnedFootballerData.mValue[player_id];

        Player fieldBaseRef = null;
        
        if (mPlayerTeam.mFieldPlayers[index] != null)
        {
            fieldBaseRef = m_playerTeam.mFieldPlayers[index].GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        newUniform.number = Team.GetUniformNumber(index, false, false);
        newUniform.info = uData.field_uniform;
        newUniform.image = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(mPlayerTeam.mIsUseGuildUniform);

        CreateFieldPlayerAvatarAsync(ref fieldBaseRef, ofbData, newUniform, mPlayerTeam, true);
        yield return null;

        fieldBaseRef.mPositionID = index;
        fieldBaseRef.ShowOrHide(true);
        mPlayerTeam.mFieldPlayers[index] = fieldBaseRef.gameObject;
    }

    IEnumerator LoadTutorialFieldPlayer(int index, TutorialClubData tData, UserData uData)
    {
        var tutorial_footballer_id = tData.GetPlayerId(index);
        var tuto_macth = TutorialFootballerDataManager.GetTutorialFootBaller(tutorial_footballer_id);
        tuto_macth.AfterSetup();        // ここになったのはセーブデータに依存しているから
        var ofbData = tuto_macth.GetOwnedFootballerData();

        Player fieldBaseRef = null;

        if (mPlayerTeam.mFieldPlayers[index] != null)
        {
            fieldBaseRef = m_playerTeam.mFieldPlayers[index].GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        newUniform.number = Team.GetUniformNumber(index, false, false);
        newUniform.info = uData.field_uniform;
        newUniform.image = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(mPlayerTeam.mIsUseGuildUniform);

        CreateFieldPlayerAvatarAsync(ref fieldBaseRef, ofbData, newUniform, mPlayerTeam, true); ;
        yield return null;

        fieldBaseRef.mPositionID = index;
        fieldBaseRef.ShowOrHide(true);
        mPlayerTeam.mFieldPlayers[index] = fieldBaseRef.gameObject; 
    }

    /// <summary>
    /// With a game and friend set, the footballer is the cup helper at index, and the slot is left
    /// alone when there is none. Otherwise an id of 0 leaves the slot empty and any other id is
    /// looked up in the owned map. The bench position id is the slot index plus
    /// BENCH_PLAYER_OFFSET, and helper data is stored on the player.
    /// </summary>
    IEnumerator LoadSubPlayer(TheGame _game, int index, UserData uData, long playerID , bool friend = false)
    {
        CupHelper helperData = null;
        OwnedFootballerData pData = null;

        if (_game != null && friend)
        {
            if (_game.matchType == TheGame.MatchType.RepresentationGame)
            {
                if (_game.cup_helpers != null && _game.cup_helpers.Count > index)
                {
                    helperData = _game.cup_helpers[index];
                    pData = helperData.user_footballer;
                    playerID = pData.id;
                }
                else
                {
                    yield break;
                }

            }
            else
            {
                if (_game.cup_helpers != null && _game.cup_helpers.Count > index)
                {
                    helperData = _game.cup_helpers[index];
                    pData = helperData.user_footballer;
                    playerID = pData.id;
                }
                else
                {
                    yield break;
                }
            }
        }
        else if (playerID == 0)
        {
            yield break;
        }
        else
        {
            pData = GameStateManager.mOwnedFootballerData.mValue[playerID];
        }

        if(pData == null)
        {
            yield break;
        }

        if (pData.commonData == null)
        {
            yield break;
        }

        Player subPlayer = null;
        if (mPlayerTeam.mSubPlayers[index] != null)
        {
            subPlayer = m_playerTeam.mSubPlayers[index].GetComponent<Player>();
        }

        CreatePlayerUniformInfo newUniform;
        if (pData.commonData.position_id == Player.category.GK)
        {
            newUniform.number = Team.GetUniformNumber(0, false, true);
            newUniform.info = uData.keeper_uniform;
            newUniform.image = GameStateManager.GetInstance().GetGoalKeeperBodyTexture(mPlayerTeam.mIsUseGuildUniform);

        }
        else
        {
            newUniform.number = Team.GetUniformNumber(index, false, false);
            newUniform.info = uData.field_uniform;
            newUniform.image = GameStateManager.GetInstance().GetFeildPlayerBodyTexture(mPlayerTeam.mIsUseGuildUniform);

        }

        CreateFieldPlayerAvatarAsync(ref subPlayer, pData, newUniform, mPlayerTeam, false);
        yield return null;

        subPlayer.mPositionID = index + (int)Formation.SpecialNum.BENCH_PLAYER_OFFSET;
        subPlayer.mNumberInTheClub = playerID;
        subPlayer.mHelperData = helperData;
        subPlayer.ShowOrHide(true);

        mPlayerTeam.mSubPlayers[index] = subPlayer.gameObject;
    }
    #region Avatar
    /// <summary>
    /// Bundles the shirt number, uniform description and body texture passed to avatar creation.
    /// </summary>
    private struct CreatePlayerUniformInfo
    {
        public int number;
        public UniformAvatarInfomation info;
        public Color32[] image;
    }

    /// <summary>
    /// Reuses player when its mID equals the footballer's master id, resetting it and regenerating
    /// its avatar only if generation is asked for and the avatar is clean. Otherwise the old object
    /// is destroyed and a new avatar is made under team, with a GoalKeeper or FieldPlayer component
    /// chosen by position. In both paths parameters and mHisTeam are set, so the ref variable
    /// always ends up holding a Player.
    /// </summary>
    private void CreateFieldPlayerAvatarAsync(ref Player player, OwnedFootballerData ofbData, 
        CreatePlayerUniformInfo uniform, Team team, bool isGenerate, bool simple = false)
    {
        bool isGK = ofbData.commonData.position_id == Player.category.GK;
        bool alreadyExists = player != null && player.mID == ofbData.footballer_id;

        if (alreadyExists)
        {
            player.ReuseReset();
            if (isGenerate == true && player.AvatarCtrl.IsClean(AvatarController.AccessFlag.Normal))
            {
                player.AvatarCtrl.Generate(true, AvatarController.AccessFlag.Normal);
            }
        }
        else
        {
            if (player != null)
            {
                Destroy(player.gameObject);
                player = null;
            }

            PersonAvatarInfomation person = null;
            // Appearance comes from PC data for PC footballers, from common data for NPC ones, and
            // a default PersonAvatarInfomation for any other type.
            if (ofbData.footballer_type == OwnedFootballerType.Pc)
            {
                person = ofbData.pcData.GetPersonAvatarInfomation();
            }
            else if (ofbData.footballer_type == OwnedFootballerType.NPC)
            {
                person = ofbData.commonData.GetPersonAvatarInfomation();
            }
            else
            {
                person = new PersonAvatarInfomation();
            }
            var avatar = CreateAvatarCommon(uniform.number, person, uniform.info, uniform.image, team.transform, isGenerate, true);

            string layerName;
            if (isGK)
            {
                layerName = "Goal Keeper";
                player = avatar.gameObject.AddComponent<GoalKeeper>();
            }
            else
            {
                layerName = "Field Player";
                player = avatar.gameObject.AddComponent<FieldPlayer>();
            }
            player.AvatarCtrl = avatar;

            avatar.name = ofbData.commonData.name;
            avatar.gameObject.tag = layerName;

            // A simple avatar gets neither the role layer nor a collider.
            if (simple == false)
            {
                ChangeTargetLayer(avatar.transform, layerName);
                AddCollider(avatar.gameObject);
            }
        }

        player.SetParameter(ofbData);

        player.mHisTeam = team;
    }

    /// <summary>
    /// Parents the avatar to the manager; the NPC loaders then move it under the opposing team.
    /// </summary>
    private AvatarController CreateNPCAvatarAsync(int number, PcFootballerData pData, UniformAvatarInfomation uniform, Color32[] _bodyTextures)
    {
        return CreateAvatarCommon(number, pData.GetPersonAvatarInfomation(), uniform, _bodyTextures, this.gameObject.transform, true, true); // 本体のモデルを解釈して外装をセットアップ
    }

    /// <summary>
    /// Wraps number, person and uniform in a PlayerAvatarInfomation, attaches the body textures,
    /// creates the controller and parents it; SetParent without a second argument keeps the world
    /// position.
    /// </summary>
    public static AvatarController CreateAvatarCommon(int number, 
        PersonAvatarInfomation person,
        UniformAvatarInfomation uniform, Color32[] _bodyTextures, Transform parent, bool isGenerate, bool isAsync = false)
    {
        var info = new PlayerAvatarInfomation();
        info.number = number;
        info.person = person;
        info.uniform = uniform;

        var infoNew = new AvatarInfomation();
        infoNew.SetInfomation(info, _bodyTextures);

        var avatar = AvatarController.Create(infoNew, isGenerate, isAsync);
        avatar.transform.SetParent(parent);
        return avatar;
    }

    /// <summary>
    /// Adds a trigger box one unit tall at its centre above the root, size 1 by 2 by 2.
    /// </summary>
    void AddCollider(GameObject player)
    {
        var playerCollider = player.AddComponent<BoxCollider>();
        playerCollider.isTrigger = true;
        playerCollider.center = new Vector3(0, 1, 0);
        playerCollider.size = new Vector3(1, 2, 2);
    }

    void ChangeTargetLayer(Transform target, string layerName)
    {
        ChangeTargetLayer(target, LayerMask.NameToLayer(layerName));
    }

    /// <summary>
    /// Sets the layer on target and, recursively, on every descendant.
    /// </summary>
    void ChangeTargetLayer(Transform target, int layer)
    {
        target.gameObject.layer = layer;

        foreach (Transform child in target)
        {
            child.gameObject.layer = layer;
            ChangeTargetLayer(child, layer);
        }
    }
    #endregion

    #region Cutscene
    // カットシーンが始まる前の準備
    public void ReadyForCutScene() 
    {
        Player[] player = FindObjectsOfType(typeof(Player)) as Player[];

        foreach (Player p in player)
        {
            p.ReadyForCutScene();
        }

    }


    // カットシーンが終わった後の準備
    public void ReadyForNormalScene() 
    {
        // 選手全員
        Player[] player = FindObjectsOfType(typeof(Player)) as Player[];

        foreach (Player p in player)
        {
            p.ReadyForNormalScene();
        }
    }

    // リセットの前に(Playerのステータスをアイドル状態にして再生しなおす)
    public void ResetAnimationState()
    {
        Player[] player = FindObjectsOfType(typeof(Player)) as Player[];

        foreach (Player p in player)
        {
            p.ResetAnimationState();
        }
    }
    #endregion Cutscene

    #region Formation
    /// <summary>
    /// Gives each field player the team's selected formation and positions it; every field slot
    /// must hold a FieldPlayer.
    /// </summary>
    void GiveTactialPoints(Team team)
    {
        for (int index = 0; index < (int)Formation.SpecialNum.FIELD_PLAYER; ++index)
        {
            var player = team.mFieldPlayers[index].GetComponent<FieldPlayer>();
            player.mFormationID = team.mSelectedFormationID;
            player.Positioning(true);
        }
    }

    /// <summary>
    /// Acts only while the player team is shown and the id differs from the current one. An open
    /// FormationEditMenu handles the change when present; otherwise the team is updated directly,
    /// keeping mOriginalFormationID as the zero-based id plus one.
    /// </summary>
    public void ChangeFormation(int _formation_id)
    {

        FormationMenu.FormationEditMenu formation_ref = null;
        formation_ref = FindObjectOfType(typeof(FormationMenu.FormationEditMenu)) as FormationMenu.FormationEditMenu;

        if (mNowShowing == mPlayerTeam)
        {
            int cur_form_id = mNowShowing.mSelectedFormationID;
            if (_formation_id != cur_form_id)
            {
                if (formation_ref != null)
                {
                    formation_ref.ChangeFormation(_formation_id, false);
                }
                else
                {
                    mNowShowing.mSelectedFormationID = _formation_id;
                    mNowShowing.mOriginalFormationID = _formation_id + 1;
                    mNowShowing.DefineTheRole(_formation_id);
                    mNowShowing.SetupPosition(true);
                    mNowShowing.UpdateTheTotal();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// ベンチに選手が入っているかの判定
    /// </summary>
    /// <returns></returns>
    private bool IsExistBenchMember()
    {
        foreach (var member in mPlayerTeam.mSubPlayers)
        {
            if (member != null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 選手の起動やトレードなどを簡易チェックするメソッドで使用
    /// </summary>
    /// <param name='_owned_id'>
    /// ID indexing from OwnedFootballerData.id
    /// </param>
    /// <returns>
    /// List of deck number，or null if none found
    /// </returns>
    public static List<int> CheckStartingMemberPlayer(long _owned_id)
    {
        var found_list = new List<int>();

        for (int i = 1; i <= GameConstantDataManager.Get("MAX_DECK_NUM").intValue; ++i)
        {
            TeamData t_data = GameStateManager.GetTeamData(i);

            if (t_data != null && t_data.IsPlayerInTeam(_owned_id))
            {
                found_list.Add(t_data.deck_num);
            }
        }

        if (found_list.Count == 0)
        {
            found_list = null;
        }

        return found_list;
    }

    // 上のダウンバージョン
    public static List<int> CheckStartingMemberPlayer(Player _player)
    {
        if (_player == null)
            return null;

        return CheckStartingMemberPlayer(_player.mNumberInTheClub);
    }
    #region 編成データチェック
    //上とほぼ同様
    public static bool IsTrading(Player _player)
    {
        if (_player != null)
        {
            return IsTrading(_player.mNumberInTheClub);
        }

        return false;
    }

    public static bool IsStudyingAbroad(Player _player)
    {
        if (_player != null)
        {
            return IsStudyingAbroad(_player.mNumberInTheClub);
        }

        return false;
    }

    public static bool IsCanSell(Player _player)
    {
        if (_player != null)
        {
            return IsCanSell(_player.mID);
        }

        return false;
    }

    /// <summary>
    /// False when the owned id is missing or its data is null; true when other_trade is anything
    /// but NotSale.
    /// </summary>
    public static bool IsTrading(long _id)
    {
        if (GameStateManager.mOwnedFootballerData.mValue.ContainsKey(_id))
        {
            var origData = GameStateManager.mOwnedFootballerData.mValue[_id];

            if (origData != null)
            {
                return origData.other_trade != (int)OwnedFootballerDataOtherTrade.NotSale ? true : false;
            }
        }

        return false;
    }

    /// <summary>
    /// False when the owned id is missing or its data is null; true when other_abroad is anything
    /// but NotLearning.
    /// </summary>
    public static bool IsStudyingAbroad(long _id)
    {
        if (GameStateManager.mOwnedFootballerData.mValue.ContainsKey(_id))
        {
            var origData = GameStateManager.mOwnedFootballerData.mValue[_id];

            if (origData != null)
            {
                return origData.other_abroad != (int)OwnedFootballerDataOtherAbroad.NotLearning ? true : false;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the master footballer exists and other_can_sell equals Possibility.
    /// </summary>
    public static bool IsCanSell(int _id)
    {
        var origData = PcFootballerDataManager.GetPcFootBaller(_id);

        if (origData != null)
        {
            return origData.other_can_sell == (int)OtherCanSell.Possibility;
        }
        return false;
    }
    #endregion


    #region Show/Hide
    // player有効無効
    public static void HidePlayers()
    {
        if (m_instance != null)
        {
            var team = m_instance.mPlayerTeam;

            if (team != null)
            {
                team.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reactivates the player team object hidden by HidePlayers.
    /// </summary>
    public static void ShowPlayers()
    {
        if (m_instance != null)
        {
            var team = m_instance.mPlayerTeam;

            if (team != null)
            {
                team.gameObject.SetActive(true);
            }
        }
    }
    #endregion

}
