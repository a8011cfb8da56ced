/*
 * Runs the second part of the scout acquisition sequence for one target: a footballer, or an item
 * shown as a coach, trainer or mob model with its icon. Awake registers the scene with
 * SceneChanger under a name picked from PART_B_TABLE by ePartB and eTarget. The Init coroutine
 * stores the target and builds the models. Enabling the object resets the timer, and Update then
 * moves the state machine INIT→MAIN→TERM→IDLE. Callers poll IsChangeTiming and IsEnd. SetActive
 * shows only the model group that fits the target, and deletes the scene when it is turned off
 * with m_destroy set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Scout;
using Config;

/**
 * @brief シーン：スカウト演出パートB.
 */
public class ScoutDirectorPartBScene : SceneBaseInMenuCommon
{
    /// <summary>
    /// Picks the row of PART_B_TABLE; NUM is only a count, and using it as an index would be out of
    /// range.
    /// </summary>
    public enum PartB
    {
        NORMAL,
        RARE,

        NUM,
    }

    /// <summary>
    /// Picks the column of PART_B_TABLE; each row has exactly four entries, in this order.
    /// </summary>
    public enum Target
    {
        FOOTBALLER,
        ITEM,
        COACH,
        TRAINER,

        NUM,
    }

    /// <summary>
    /// initialize sets INIT, procInit moves to MAIN, procMain moves to TERM once the end time is
    /// reached, and procTerm raises m_term and parks in IDLE.
    /// </summary>
    enum State
    {
        IDLE,
        INIT,
        MAIN,
        TERM,
    }

    /// <summary>
    /// Set in the inspector; Awake and SetActive both index PART_B_TABLE with these two values, so
    /// they must stay the same while the scene exists.
    /// </summary>
    public PartB ePartB;
    public Target eTarget;

    /// <summary>
    /// Element 0 is built from the footballer id; every other element copies its avatar instead of
    /// building its own.
    /// </summary>
    public Footballer[] eFootballer;
    public MobPlayer[] eMobPlayer;
    public Coach[] eCoach;
    public Trainer[] eTrainer;

    public UnityEngine.UI.RawImage eImageItem;

    /// <summary>
    /// Seconds from enable until procMain ends the sequence; eChangeTime is the point where
    /// IsChangeTiming turns true. Both are pushed back by mLoopExtendedTime; with the defaults and
    /// a 2 second extension they become 6.5 and 5.5.
    /// </summary>
    public float eTotalTime = 4.5f;
    public float eChangeTime = 3.5f;

    /// <summary>
    /// While true, m_time stops growing and IsChangeTiming reports false.
    /// </summary>
    public bool IsPause { get; set; }

    public GameObject eTestData;

    /// <summary>
    /// Category code checked through ScoutScene; m_targetValue is the footballer or item id used to
    /// build models.
    /// </summary>
    int m_targetType;
    int m_targetValue = 1;
    /// <summary>
    /// Sum of unpaused Time.deltaTime since the last OnEnable.
    /// </summary>
    float m_time;
    State m_state;
    /// <summary>
    /// When set, SetActive(false) stops coroutines and deletes the scene from SceneChanger.
    /// </summary>
    bool m_destroy;
    bool m_term;

    //ループ演出を何秒長引かせるか
    private float mLoopExtendedTime = 0f;

    /// <summary>
    /// Indexed as [PartB][Target]; for example RARE with COACH gives row 1, index 2, which is
    /// SCOUT_DIRECTOR_B_01_03.
    /// </summary>
    private readonly SceneChanger.SceneName[][] PART_B_TABLE = new SceneChanger.SceneName[][]
    {
        new SceneChanger.SceneName[]
        {
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_01,
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_02,
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_03,
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_04,
        },
        new SceneChanger.SceneName[]
        {
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_02_01,
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_02,
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_03,
            SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_04,
        },
    };

    /// <summary>
    /// Moves both time thresholds by extend_time. With to_end the timer jumps to eChangeTime, so
    /// with an extension of 0 IsChangeTiming is true at once, and with 1 it turns true one unpaused
    /// second later.
    /// </summary>
    public void SetLoopExtendedTime(float extend_time, bool to_end = false)
    {
        mLoopExtendedTime = extend_time;
        
        if (to_end)
            m_time = eChangeTime;
    }

    /***********************************************************************************************/
    //獲得演出シーンの初期化
    /***********************************************************************************************/
    public IEnumerator Init(int target_type, int target_value)
    {
        // Stored first, because SetActive and the next initialize read these fields; initialize
        // passes whatever values are stored when the object is enabled.
        m_targetType = target_type;
        m_targetValue = target_value;

        // Without the constant data manager, no model is built and the coroutine just ends.
        if (DataBase.ManagerBase<GameConstantDataManager,GameConstantData>.IsExistInstance)
        {
            //サッカー選手の場合
            if ( ScoutScene.IsCategoryFootballer( m_targetType ) ){
                if (eFootballer != null)
                {
                    if (0 < eFootballer.Length)
                    {
                        if (eFootballer[0] != null)
                        {
                            eFootballer[0].eAnimator = eFootballer[0].gameObject.GetComponent<Animator>();

                            // Built hidden; initialize and SetActive turn it on later.
                            eFootballer[0].Init( m_targetValue, false, 0, null, Footballer.SHOES_TEX.NORMAL, true);

                            eFootballer[0].gameObject.SetActive(false);
                        }
                    }

                    // Waits frame by frame until the first avatar is fully built, because the
                    // copies below need a finished avatar.
                    yield return new WaitUntil(() => eFootballer[0].GetAvatar().IsBuiltModel);
                    
                    for (int i = 1; i < eFootballer.Length; ++i)
                    {
                        if (eFootballer[i] != null)
                        {
                            eFootballer[i].CopyAvatar(eFootballer[0].GetAvatar());

                            eFootballer[i].eAnimator = eFootballer[i].gameObject.GetComponent<Animator>();

                            eFootballer[i].gameObject.SetActive(false);
                        }
                    }
                }
                //目玉モブ
                if (eMobPlayer != null)
                {
                    // Mob players play no part in a footballer target, so they are hidden.
                    for (int i = 0; i < eMobPlayer.Length; ++i)
                    {
                        if (eMobPlayer[i] != null)
                        {
                            eMobPlayer[i].SetActive(false);
                        }
                    }
                }
            }
            //アイテムの場合
            else if ( ScoutScene.IsCategoryItem( m_targetType ) ){
                // If no item is found, the icon is left as it was.
                ItemData item_data = DataBase.ManagerBase<ItemDataManager,ItemData>.Get( m_targetValue );
                if (item_data != null)
                {
                    if (eImageItem != null)
                    {
                        eImageItem.texture = item_data.LoadIcon();
                        // The image stays hidden when the icon fails to load.
                        eImageItem.enabled = (eImageItem.texture != null);
                    }
                }

                // An item that is neither coach nor trainer falls through to the generic mob
                // player model.
                if (ScoutScene.IsCategoryCoach(ref item_data))
                {
                    if (eCoach != null)
                    {
                        if (0 < eCoach.Length)
                        {
                            if (eCoach[0] != null)
                            {
                                eCoach[0].eAnimator = eCoach[0].gameObject.GetComponent<Animator>();

                                eCoach[0].Init(m_targetValue);

                                eCoach[0].gameObject.SetActive(true);
                            }
                        }

                        // A non-wait yield value resumes the coroutine on the next frame, so the
                        // copies are made one frame after the first model's Init.
                        yield return false;

                        for (int i = 1; i < eCoach.Length; ++i)
                        {
                            if (eCoach[i] != null)
                            {
                                eCoach[i].CopyModel(eCoach[0].GetModel());

                                eCoach[i].eAnimator = eCoach[i].gameObject.GetComponent<Animator>();

                                eCoach[i].gameObject.SetActive(true);
                            }
                        }
                    }
                }
                else if(ScoutScene.IsCategoryTrainer(ref item_data))
                {
                    if (eTrainer != null)
                    {
                        if (0 < eTrainer.Length)
                        {
                            if (eTrainer[0] != null)
                            {
                                eTrainer[0].eAnimator = eTrainer[0].gameObject.GetComponent<Animator>();

                                eTrainer[0].Init(m_targetValue);

                                eTrainer[0].gameObject.SetActive(true);
                            }
                        }

                        // Same one-frame wait as for coaches, before the trainer model is copied.
                        yield return false;

                        for (int i = 1; i < eTrainer.Length; ++i)
                        {
                            if( eTrainer[i] != null ) 
                            {
                                eTrainer[i].CopyModel(eTrainer[0].GetModel());

                                eTrainer[i].eAnimator = eTrainer[i].gameObject.GetComponent<Animator>();

                                eTrainer[i].gameObject.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    if (eMobPlayer != null)
                    {
                        if (0 < eMobPlayer.Length)
                        {
                            if (eMobPlayer[0] != null)
                            {
                                eMobPlayer[0].eAnimator = eMobPlayer[0].gameObject.GetComponent<Animator>();

                                //即時構築
                                eMobPlayer[0].Init(false, MobPlayer.SHOES_TEX.NORMAL, true);

                                eMobPlayer[0].gameObject.SetActive(true);
                            }
                        }

                        // Same one-frame wait before the mob player model is copied to the other
                        // elements.
                        yield return false;

                        for (int i = 1; i < eMobPlayer.Length; ++i)
                        {
                            if (eMobPlayer[i] != null)
                            {
                                eMobPlayer[i].CopyModel(eMobPlayer[0].GetModel());

                                eMobPlayer[i].eAnimator = eMobPlayer[i].gameObject.GetComponent<Animator>();

                                eMobPlayer[i].gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }

        yield break;
    }

    public bool IsChangeTiming()
    {
        // Example: eChangeTime 3.5 with no extension is true from m_time 3.5 onward, unless
        // paused.
        return !IsPause ? (m_time >= eChangeTime + mLoopExtendedTime) : false;
    }

    public bool IsEnd()
    {
        return m_term;
    }

    void Awake()
    { 
        // The lookup uses the inspector values of ePartB and eTarget, so DeleteScene in SetActive
        // removes the same entry.
        SceneChanger.Instance.SetSceneObject( PART_B_TABLE[(int)ePartB][(int)eTarget], this );
        ActivateScene (false, false);
        
        if( eTestData != null){
           eTestData.SetActive( false );
        }

        // Mob players start hidden; Init or SetActive turns them on for item targets.
        if(eMobPlayer != null)
        {
            for (int i = 0; i < eMobPlayer.Length; ++i)
            {
                if (eMobPlayer[i] != null)
                {
                    eMobPlayer[i].SetActive(false);
                }
            }
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Runs each time the object is enabled, so every showing restarts the timer and the state
    /// machine.
    /// </summary>
    void OnEnable()
    {
        initialize();
    }

    /// <summary>
    /// Turns the whole object on or off, then gives the active flag to at most one model group and
    /// forces the rest off. For a coach item with active true, coaches turn on and footballers, mob
    /// players and trainers turn off.
    /// </summary>
    public override void SetActive(bool active)
    {
        gameObject.SetActive(active);

        //サッカー選手の場合
        bool is_active_footballer = false;
        if (DataBase.ManagerBase<GameConstantDataManager, GameConstantData>.IsExistInstance)
        {
            // True only for footballer targets; any other target keeps footballers off even when
            // the scene is shown.
            if (ScoutScene.IsCategoryFootballer(m_targetType))
            {
                is_active_footballer = active;
            }
        }
        if (eFootballer != null)
        {
            foreach (var target in eFootballer)
            {
                if (target != null)
                {
                    target.gameObject.SetActive(is_active_footballer);
                }
            }
        }

        //アイテムの場合
        bool is_active_mobplayer = false;
        bool is_active_coach = false;
        bool is_active_trainer = false;
        if ( DataBase.ManagerBase<GameConstantDataManager,GameConstantData>.IsExistInstance) {
            // If no item is found for the id, all three item groups stay off.
            if ( m_targetType == ScoutScene.TargetTypeItem ){
                ItemData item_data = DataBase.ManagerBase<ItemDataManager,ItemData>.Get( m_targetValue );
                if (item_data != null)
                {
                    if (ScoutScene.IsCategoryCoach(ref item_data))
                    {
                        is_active_coach = active;
                    }
                    else if (ScoutScene.IsCategoryTrainer(ref item_data))
                    {
                        is_active_trainer = active;
                    }
                    else
                    {
                        is_active_mobplayer = active;
                    }
                }
            }
        }
        if (eMobPlayer != null)
        {
            foreach (var target in eMobPlayer)
            {
                if (target != null)
                {
                    target.gameObject.SetActive(is_active_mobplayer);
                }
            }
        }

        if (eCoach != null)
        {
            foreach (var target in eCoach)
            {
                if (target != null)
                {
                    target.gameObject.SetActive(is_active_coach);
                }
            }
        }

        if (eTrainer != null)
        {
            foreach (var target in eTrainer)
            {
                if (target != null)
                {
                    target.gameObject.SetActive(is_active_trainer);
                }
            }
        }

        // Cleared before DeleteScene so the delete runs once per permit.
        if( !active && m_destroy ) {
            StopAllCoroutines();

            m_destroy = false;
            SceneChanger.Instance.DeleteScene( PART_B_TABLE[(int)ePartB][(int)eTarget] );
        }
    }

    public void SuicidePermit()
    {
        m_destroy = true;
    }

    void Update()
    {
        // Because Update sets m_destroy each frame, turning the scene off after its first Update
        // deletes it even without SuicidePermit.
        if( !IsPause ) {
            m_time += Time.deltaTime;
        }

        //消えるとリソース返却されないから
        m_destroy = true;

        // One step per frame, so INIT takes one frame before MAIN starts checking the end time.
        switch (m_state)
        {
            case State.IDLE:
                break;
            case State.INIT:
                procInit();
                break;
            case State.MAIN:
                procMain();
                break;
            case State.TERM:
                procTerm();
                break;
        }
    }

    void initialize()
    {
        m_time = 0.0f;
        m_state = State.INIT;
        m_term = false;

        // The 2D director scene is set up with this target and the part index as an int only when
        // it is not already active, then activated.
        if (!SceneChanger.Instance.IsActive(SceneChanger.SceneName.SCOUT_DIRECTOR_2D))
        {
            var parent = SceneChanger.Instance.GetScene(SceneChanger.SceneName.SCOUT_DIRECTOR_2D);
            if (parent != null)
            {
                var parent_scene = parent.GetComponent<ScoutDirector2DScene>();
                if (parent_scene != null) parent_scene.Init(m_targetType, m_targetValue, (int)ePartB);
            }
            SceneChanger.Instance.SceneSetActive(SceneChanger.SceneName.SCOUT_DIRECTOR_2D, true);
        }

        if (eFootballer != null)
        {
            for (int i = 0; i < eFootballer.Length; ++i)
            {
                if (eFootballer[i] != null)
                {
                    eFootballer[i].gameObject.SetActive(true);
                    // Scale is reset to 1 on each showing.
                    eFootballer[i].ChangeScale(1);
                }
            }
        }
    }

    void procInit()
    {
        m_state = State.MAIN;
    }

    void procMain()
    {
        // Uses the same extension as IsChangeTiming, so the gap between change and end stays at
        // eTotalTime minus eChangeTime, 1 second with the defaults.
        if ( m_time >= eTotalTime + mLoopExtendedTime ) {
            // Tweens are frozen before TERM, so the last pose holds while callers react to IsEnd.
            allPause();
            m_state = State.TERM;
        }
    }

    void procTerm()
    {
        // Stays true until the next OnEnable runs initialize.
        m_term = true;
        m_state = State.IDLE;
    }

    void allPause()
    {
        // The default GetComponentsInChildren skips inactive objects, so tweens under hidden
        // children are not paused.
        iTween[] tweens = gameObject.GetComponentsInChildren<iTween>();
        if( tweens != null ) {
            for( int i = 0; i < tweens.Length; i++ ) {
                if ( tweens[i] != null ) {
                    iTween.Pause( tweens[i].gameObject );
                }
            }
        }
    }
}
