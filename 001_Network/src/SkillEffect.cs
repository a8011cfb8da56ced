/*
 * Plays skill effects and their sounds during a cut scene when a player enters this trigger
 * volume. Start switches any named move triggers and reads this object's skill emit step.
 * OnTriggerEnter records the entering object and starts a wait, which FixedUpdate counts in fixed
 * time steps before running InstatiateSkillEffect once. That method adjusts the cut scene's
 * success rate for the attacking or defending step, spawns body effects on the player and a ball
 * effect on the ball, and plays each requested sound once. DebugSkillEmitter does the same work
 * driven by the editor debug fields instead of the emit data list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


/// <summary>
/// スキルエフェクト.
/// </summary>
public class SkillEffect : SkillTriggerBase
{
    private static int SKILL_BODY_EFFECT_TYPE;
    private static int INTERCEPT_EFFECT_NUM;

    [SerializeField]
    public Color gizmoColor = Color.blue;       //! エディタ表示色.
    /// <summary>
    /// When false, body effects stay unparented at the spawn position, and their emitter duration
    /// is not set.
    /// </summary>
    [SerializeField]
    public bool isChildOfTarget = true;         //! エフェクトをオブジェクトの子にするか.
    //! スキル発動(アニメーション開始)から発動開始までの時間.
    [SerializeField]
    public float waitTime = 0;                  
    /// <summary>
    /// Copied into the EffectEmitter of each newly spawned effect. For an existing ball effect of
    /// the same side it is passed to Extend instead.
    /// </summary>
    [SerializeField]
    public float duration = 0;                  //! エミッターの持続時間.

    /// <summary>
    /// A bit mask over the four body effects, with the same layout as effect_player. Zero or less
    /// sends DebugSkillEmitter to the defence success-rate branch instead.
    /// </summary>
    public int e_debugPlayerSkillID;            //! エディタ用プレイヤースキルID.
    /// <summary>
    /// A 1-based index into the ball prefab lists. Zero or less spawns no ball effect.
    /// </summary>
    public int e_debugBallSkillID;              //! エディタ用ボールスキルID.
    public bool e_DebugSkillEmition;            //! エディタ用スキル発動.
    /// <summary>
    /// Read from SkillEmitPositionsData in Start and turned into an attack step by FinishPattern.
    /// It stays 0 when no data row is found.
    /// </summary>
    private int m_skillEmitStep;                //! スキル発動ステップ.
    /// <summary>
    /// Lets DebugSkillEmitter also remove shooter effects when the result is ShotFailed, not only
    /// ShotSaved.
    /// </summary>
    public bool e_IsShooterSkillDestroy;        //! シュートが外れた場合にシュータースキルを消すか.

    //! SE(効果音)の種類.
    private enum SeType
    {
        /// <summary>
        /// Each member's numeric value is used as an index into EFFECT_SE_LIST, so the member order
        /// has to match that list.
        /// </summary>
        Afterimage = 0,     //! 残像.
        Particle,           //! 粒子.
        Aura,               //! オーラ.
        Max,
    }

    #region const
    //! プレハブ名など.
    private static readonly string m_EffectPrefabPath = "Scene/CutScene/Prefab/";
    //! プレイヤーのボディーエフェクトのプレハブ名リスト.
    private static readonly string[] PLAYER_BODY_EFFECT_PREFAB_NAMES = {
                                                                           "Skill Effect Emitter BodyA (Player)",
                                                                           "Skill Effect Emitter BodyB (Player)",
                                                                           "Skill Effect Emitter BodyC (Player)",
                                                                           "Skill Effect Emitter BodyD (Player)"
                                                                       };
    //! プレイヤーのボールエフェクトのプレハブ名リスト.
    private static readonly string[] PLAYER_BALL_EFFECT_PREFAB_NAMES = { "Skill Effect Emitter Ball (Player)" };
    //! 相手プレイヤーのボディーエフェクトのプレハブ名リスト.
    private static readonly string[] OPPONENT_BODY_EFFECT_NAMES = {
                                                                      "Skill Effect Emitter BodyA (Opposing)",
                                                                      "Skill Effect Emitter BodyB (Opposing)",
                                                                      "Skill Effect Emitter BodyC (Opposing)",
                                                                      "Skill Effect Emitter BodyD (Opposing)"
                                                                  };
    //! 相手プレイヤーのボールエフェクトのプレハブ名リスト.
    private static readonly string[] OPPONENT_BALL_EFFECT_NAMES = { "Skill Effect Emitter Ball (Opposing)" };
    //! 各エフェクトの効果音リスト.
    private static readonly Sound.SE[] EFFECT_SE_LIST = {
                                                            Sound.SE.ID_029,
                                                            Sound.SE.ID_030,
                                                            Sound.SE.ID_031
                                                        };
    //! スキル発動エフェクトの種類.
    private static readonly SeType[][] PLAY_SE_TYPE = {
                                                          new SeType[] { SeType.Aura, SeType.Particle },
                                                          new SeType[] { SeType.Aura },
                                                          new SeType[] { SeType.Afterimage },
                                                          new SeType[] { SeType.Aura, SeType.Particle }
                                                      };
    #endregion
    /*! 起動処理
    */
    void Start ()
    {
        base.Start ();

        //移動型の前処理
        if( m_skillEmitData != null ) {
            // Each emit entry that names a move trigger looks up that GameObject and switches it.
            // A missing object or a missing MoveTriggerSwitcher is passed over without effect.
            foreach( var emitData in m_skillEmitData ) {
                if( emitData.prop_move_trigger != null ) {
                    GameObject MoveTrigger;
                    // GameObject.Find only searches active objects, so an inactive trigger object
                    // is treated as missing.
                    MoveTrigger = ( GameObject )GameObject.Find( emitData.prop_move_trigger );
                    if( MoveTrigger != null ) {
                        MoveTriggerSwitcher TrigSw = MoveTrigger.GetComponent<MoveTriggerSwitcher>();
                        if( TrigSw != null ) {
                            TrigSw.SwitchMoveTrigger();
                        } else {
                            //移動型初期設定失敗.
                        }
                    } else {
                        //スキル発動条件が間違っている.
                    }
                }
            }
        }

            //skill_emit_step取得
            SkillEmitPositionsData skillEmitPositionsData = SkillEmitPositionsDataManager.GetSkillEmitPositionsData( m_cutScene.GetCutSceneID(), this.gameObject.name );
			// The lookup is keyed by the cut scene ID and this GameObject's name, so renaming the
			// object changes which data row applies.
			if ( skillEmitPositionsData != null ) {
				m_skillEmitStep = skillEmitPositionsData.skill_emit_step;
			}
    }

    /*! トリガー処理.
    *    @param  target  衝突しているオブジェクト.
    */
    IEnumerator OnTriggerEnter(Collider target)
    {        
        //スンマセン。スキップします
        if (SceneSkipButton.pushed == true)
            yield break;
        // Unity runs this as a coroutine because it returns IEnumerator. Each entry replaces
        // m_targetObj, so the latest collider is the one the effect targets.
        m_targetObj = target.gameObject;
        //待機処理
        m_waitStart = true;

        yield return true;
    }

    private void InstantiatePlayerSkillEffect(GameObject target, int id)
    {
        string path = m_EffectPrefabPath;
        // The prefab side is chosen by whether the target's team is the cut scene's playerTeam,
        // not by attack or defence.
        if ( target.GetComponent<Player>().mHisTeam == m_cutScene.playerTeam )
        {
            //プレイヤーの場合.
            path += PLAYER_BODY_EFFECT_PREFAB_NAMES[id];
        }
        else
        {
            //相手プレイヤーの場合.
            path += OPPONENT_BODY_EFFECT_NAMES[id];
        }

        // The effect spawns at the target's position with no rotation. Placement and duration
        // apply only when the cast succeeds and isChildOfTarget is set.
        GameObject effect = UnityEngine.Object.Instantiate( Resources.Load(path), target.gameObject.transform.position, Quaternion.identity ) as GameObject;
        if( effect != null && isChildOfTarget )
        {
            //エフェクトの配置.
            if( id == 3 )
            {
                // Body effect 3 is parented directly and keeps its spawn position. Ids 0 to 2 go
                // through setEffectTransForm, which first moves their glow parts to the chest
                // bone.
                effect.transform.parent = target.gameObject.transform;
            }
            else
            {
                setEffectTransForm(target, effect);
            }

            //エミッターの持続時間を入れる.
            EffectEmitter emitter = effect.GetComponent<EffectEmitter>();
            emitter.duration = duration;
        }

    }
    /*! エディタ用スキル発動.
     *  
     */
    private void DebugSkillEmitter()
    {
           if (SceneSkipButton.pushed)
            return;
        // isAttack compares the target's team with the cut scene's attacking team. This differs
        // from the playerTeam test used to pick prefab sides.
        Player player = m_targetObj.gameObject.GetComponent<Player>();
        bool isAttack = ( player.mHisTeam == m_cutScene.team ) ? true : false;
        int attackStep  = 0;

        // On layer 9, a ShotSaved result removes the shooter's effects before any new effect is
        // spawned.
        if( gameObject.layer == 9 )
        {
            //シュートが止められた場合.
            if( m_cutScene.theResult.LevelOfSuccess == FinishPattern.Result.ShotSaved )
            {
                destroyShooterSkill();
            }
        }
        if (e_IsShooterSkillDestroy)
        { //シュートが外れた場合
            if(m_cutScene.theResult.LevelOfSuccess == FinishPattern.Result.ShotFailed )
            {
                destroyShooterSkill();
            }
        }

        //SE再生リスト.
        List<SeType> playSeList = new List<SeType>();

        //プレイヤーのスキルエフェクトの発動.
        if( e_debugPlayerSkillID > 0 )
        {
            // Each set bit selects one body effect. For e_debugPlayerSkillID 5 (binary 101), keys
            // 0 and 2 spawn BodyA and BodyC and queue Aura, Particle and Afterimage.
            for( int key = 0; key < 4; ++key )
            {
                if( ( (1 << key) & e_debugPlayerSkillID) > 0 )
                {
                    //プレイヤーのボディーとボールでエフェクトが違う.
                    InstantiatePlayerSkillEffect( m_targetObj.gameObject, key );

                    playSeList.AddRange(PLAY_SE_TYPE[key]);
                }
            }
        }
        else
        {
            // The defence success rate is updated here only when no debug body mask is set, and
            // only when that step has not already logged a defence skill.
            if(!isAttack)
            {
                //緊張エフェクトは防御側で調整.
                attackStep = FinishPattern.GetAttackStepFromDefenseSkillEmitStep(m_skillEmitStep);
                //求められているstepかどうかを判定し、詠唱するか検討する
                if(!m_cutScene.theResult.m_SuccessRateLog[attackStep].is_EmitDefenseSkill)
                {
                    m_cutScene.UpdateSuccessRate(FinishPattern.SuccessRateType.DEFENSE_PARAM,attackStep);
                }
            }
        }

        //スキルエフェクトの発動.
        if( e_debugBallSkillID > 0 )
        {
            //ボールスキル.
            bool isTargetPlayer = false;
            bool isPlayerBallEffect = false;

            // The ball skill ID is 1-based, and each ball prefab list has one entry, so 1 selects
            // it.
            string path = m_EffectPrefabPath;
            if( m_targetObj.GetComponent<Player>().mHisTeam == m_cutScene.playerTeam )
            {
                //プレイヤーの場合.
                path += PLAYER_BALL_EFFECT_PREFAB_NAMES[e_debugBallSkillID - 1];
                isTargetPlayer = true;
            }
            else
            {
                //相手プレイヤーの場合.
                path += OPPONENT_BALL_EFFECT_NAMES[e_debugBallSkillID - 1];
            }

            //ボールエフェクトを発生させる.
            GameObject ballEffect = m_cutScene.GetBallEffect();
            if( ballEffect != null )
            {
                //プレイヤーのエフェクトか.
                if( ballEffect.name.IndexOf("Player") != -1 )
                {
                    isPlayerBallEffect = true;
                }
            }

            // A new ball effect replaces the old one when none exists or the existing one belongs
            // to the other side. Otherwise the existing one is only extended.
            if( ballEffect == null || isTargetPlayer != isPlayerBallEffect )
            {
                //ボール型がないか、ボールエフェクトを持っているキャラが違う場合
                m_cutScene.DestroyBallEffect();

                GameObject effect = UnityEngine.Object.Instantiate( Resources.Load(path), m_cutScene.theBall.transform.position, Quaternion.identity ) as GameObject;

                if( effect != null )
                {
                    //エミッターの持続時間を入れる.
                    EffectEmitter emitter = effect.GetComponent<EffectEmitter>();
                    emitter.duration = duration;
                    BallEffectController bl = effect.GetComponent<BallEffectController>();
                    bl.m_Ball = m_cutScene.theBall.transform;
                    // The offence flag is true when the target is on the attacking team.
                    // destroyShooterSkill later reads it to decide whether to remove this ball
                    // effect.
                    bl.m_IsOffenceSkill = ( m_cutScene.team == player.mHisTeam );
                    m_cutScene.SetBallEffectObj( effect );
                }
            }
            else
            {
                //同じエフェクトがあった場合はその持続時間を延長
                GameObject ballEffectObject = m_cutScene.GetBallEffect();

                if( ballEffectObject  != null )
                {
                    EffectEmitter emitter = ballEffectObject.GetComponent<EffectEmitter>();
                    emitter.Extend( duration );
                }
            }
        }
        
        //debugスキル発動
        if (e_DebugSkillEmition)
        {
            // e_DebugSkillEmition forces a success-rate update for the target's side. Unlike the
            // defence branch above, it does not check is_EmitDefenseSkill first.
            if (isAttack)
            {
                attackStep = FinishPattern.GetAttackStepFromOffenseSkillEmitStep(m_skillEmitStep);
                m_cutScene.UpdateSuccessRate(FinishPattern.SuccessRateType.ATTACK_SKILL, attackStep);
            }
            else
            {
                attackStep = FinishPattern.GetAttackStepFromDefenseSkillEmitStep(m_skillEmitStep);
                m_cutScene.UpdateSuccessRate(FinishPattern.SuccessRateType.DEFENSE_PARAM,attackStep);
            }
        }

        //SE再生.
        playSeList = playSeList.Distinct().ToList();
        // Distinct keeps first-seen order, so Aura, Particle and Afterimage play as EFFECT_SE_LIST
        // entries 2, 1 and 0. Each sound plays once however many body effects asked for it.
        foreach( SeType key in playSeList )
        {                    
            Sound.GetInstance();
            Sound.Play( EFFECT_SE_LIST[(int)key] );
        }
    }

    void OnDrawGizmos()
    {
        // Needs a BoxCollider on this object. The cube uses the collider's size, centred on the
        // transform position.
        Vector3 a = this.gameObject.GetComponent<BoxCollider>().size;
        Gizmos.color = gizmoColor;
        Gizmos.DrawCube(transform.position, a);
    }

    /// <summary>
    /// エフェクトのトランスフォームを変更するメソッド
    /// </summary>
    private void setEffectTransForm(GameObject target, GameObject effect)
    {

        // The chest bone is looked up under the target. When it is absent, the effect is only
        // parented and none of its parts move.
        Transform TargetBodyBit    = target.gameObject.transform.Find("PlayerAvatar/root/Upperbody/chest");
        if (TargetBodyBit != null)
        {
            Transform[] effectTiles = new Transform[5];
            effectTiles[0] = effect.gameObject.transform.FindChild("Hit Glow 01");
            effectTiles[1] = effect.gameObject.transform.FindChild("Hit Glow 02");
            effectTiles[2] = effect.gameObject.transform.FindChild("Hit Glow 03");
            effectTiles[3] = effect.gameObject.transform.FindChild("Hit Glow 04");
            effectTiles[4] = effect.gameObject.transform.FindChild("Hit Twinkle");

            // Each part is tried as a direct child first, then under a child named Hit.
            if (effectTiles[0] == null)
            { // 子の子にあった場合サーチ
                effectTiles[0] = effect.gameObject.transform.FindChild("Hit/Hit Glow 01");
            }
            if (effectTiles[1] == null)
            { // 子の子にあった場合サーチ
                effectTiles[1] = effect.gameObject.transform.FindChild("Hit/Hit Glow 02");
            }
            if (effectTiles[2] == null)
            { // 子の子にあった場合サーチ
                effectTiles[2] = effect.gameObject.transform.FindChild("Hit/Hit Glow 03");
            }
            if (effectTiles[3] == null)
            { // 子の子にあった場合サーチ
                effectTiles[3] = effect.gameObject.transform.FindChild("Hit/Hit Glow 04");
            }
            if (effectTiles[4] == null)
            { // 子の子にあった場合サーチ
                effectTiles[4] = effect.gameObject.transform.FindChild("Hit/Hit Twinkle");
            }

            // Parts move only when Hit Glow 01 was found. If it is missing, the other parts stay
            // where they are even when they exist.
            if (effectTiles[0] != null)
            {
                if (effectTiles[0] != null) { effectTiles[0].transform.position = TargetBodyBit.position; }
                if (effectTiles[1] != null) { effectTiles[1].transform.position = TargetBodyBit.position; }
                if (effectTiles[2] != null) { effectTiles[2].transform.position = TargetBodyBit.position; }
                if (effectTiles[3] != null) { effectTiles[3].transform.position = TargetBodyBit.position; }
                if (effectTiles[4] != null) { effectTiles[4].transform.position = TargetBodyBit.position; }
            }
        }

        // Assigning parent keeps the world position, so moved parts stay on the chest and then
        // follow the target.
        effect.transform.parent   = target.gameObject.transform;
    }
    
    /*
     * ボールを止めたシュートに関わるスキルを消すメソッド.
     */
    private void destroyShooterSkill()
    {
        // GetComponentsInChildren covers the shooter and its active children, so effects on
        // inactive children are left alone.
        EffectEmitter[] effectObjects = m_cutScene.shooter.GetComponentsInChildren<EffectEmitter>();
        if( effectObjects != null )
        {
            //シュート打ったシュータースキルを削除
            for( int i = 0; i < effectObjects.Length; ++i )
            {
                Destroy( effectObjects[i].gameObject );
            }            
        }
        //シュートしたボールエフェクトを削除
        GameObject ball = m_cutScene.GetBallEffect();
        if ( ball != null  )
        {
            // Only a ball effect flagged as offence is removed, so a defender's ball effect
            // survives the saved shot.
            if ( ball.GetComponent<BallEffectController>().m_IsOffenceSkill == true ) 
            {
                //攻勢スキルなら
                m_cutScene.DestroyBallEffect();   
            }
        }
        
    }

    /*! スキルエフェクトの発生、SEの発声処理.
     * 
     */
    void FixedUpdate()
    {            
        // Time accumulates only while waiting. Clearing m_waitStart at the threshold makes the
        // effect fire a single time per trigger entry.
        if(m_waitStart)
        {
            m_nowWaitTime += Time.fixedDeltaTime;
            // m_useBranchWait chooses e_BranchWaitTime as the threshold instead of waitTime.
            if (!m_useBranchWait)
            {
                //一律の時間
                if (m_nowWaitTime >= waitTime)
                {
                    //待機中終了
                    m_waitStart = false;
                    InstatiateSkillEffect();
                }
            }
            else
            {
                //条件分岐時間
                if (m_nowWaitTime >= e_BranchWaitTime)
                {
                    //待機中終了
                    m_waitStart = false;
                    InstatiateSkillEffect();
                }
            }
        }
    }

    /*! スキルの発声処理
     * 
     */
    private void InstatiateSkillEffect()
    {

        // This repeats destroyShooterSkill inline: on layer 9 with ShotSaved, the shooter's
        // effects and an offence ball effect are removed first.
        if (gameObject.layer == 9)
        {
            //シュートが止められた場合.
            if (m_cutScene.theResult.LevelOfSuccess == FinishPattern.Result.ShotSaved)
            {
                EffectEmitter[] effectObjects = m_cutScene.shooter.GetComponentsInChildren<EffectEmitter>();
                if (effectObjects != null)
                {
                    //シュート打ったシュータースキルを削除
                    for (int i = 0; i < effectObjects.Length; ++i)
                    {
                        Destroy(effectObjects[i].gameObject);
                    }
                }
                //シュートしたボールエフェクトを削除
                GameObject ball = m_cutScene.GetBallEffect();
                if (ball != null)
                {
                    if (ball.GetComponent<BallEffectController>().m_IsOffenceSkill == true)
                    {
                        //攻勢スキルなら
                        m_cutScene.DestroyBallEffect();
                    }
                }
            }
        }
        
        Player player = m_targetObj.GetComponent<Player>();
        bool isAttack = ( player.mHisTeam == m_cutScene.team ) ? true : false;
        int attackStep  = 0;


        // With no emit data, only the defence success rate can change, and only if that step has
        // no defence skill logged yet. The skip check below is never reached on this path.
        if (m_skillEmitData.Count == 0 )
        {
            if( !isAttack )
            {
                //緊張エフェクトは防御側で実装.
                attackStep = FinishPattern.GetAttackStepFromDefenseSkillEmitStep(m_skillEmitStep);
                //求められているstepかどうかを判定し、詠唱するか検討する
                if(!m_cutScene.theResult.m_SuccessRateLog[attackStep].is_EmitDefenseSkill)
                {
                     m_cutScene.UpdateSuccessRate(FinishPattern.SuccessRateType.DEFENSE_PARAM,attackStep);
                }
            }
            return;
        }
        //ここからスキルのみを発声する。
        //スンマセン。スキップします。
        if (SceneSkipButton.pushed == true)
            return ;

        // Attack and defence map m_skillEmitStep to an attack step through different FinishPattern
        // conversions before the success rate is updated.
        if( isAttack )
        {
            //攻撃スキル成功率 & 緊張
            attackStep = FinishPattern.GetAttackStepFromOffenseSkillEmitStep(m_skillEmitStep);
            m_cutScene.UpdateSuccessRate(FinishPattern.SuccessRateType.ATTACK_SKILL, attackStep);
        }
        else
        {
            //緊張の調整
            attackStep = FinishPattern.GetAttackStepFromDefenseSkillEmitStep(m_skillEmitStep);
            m_cutScene.UpdateSuccessRate(FinishPattern.SuccessRateType.DEFENSE_PARAM,attackStep);
        }

        //SE再生リスト.
        List<SeType> playSeList = new List<SeType>();

        foreach( var emitData in m_skillEmitData )
        {            
            //プレイヤーのスキルエフェクトの発動.
            if( emitData.effect_player > 0 )
            {
                // This uses the same four-bit body mask as the debug path. Every set bit spawns
                // its body effect and queues that effect's sound types.
                for( int key = 0; key < 4; ++key )
                {
                    if( ( (1 << key ) & emitData.effect_player) > 0 )
                    {
                        InstantiatePlayerSkillEffect(m_targetObj, key);
                        playSeList.AddRange(PLAY_SE_TYPE[key]);
                    }
                }
            }

            //スキルエフェクトの発動.
            if( emitData.effect_ball > 0 )
            {
                //ボールスキル.
                bool isTargetPlayer = false;
                bool isPlayerBallEffect = false;

                string path = m_EffectPrefabPath;
                // effect_ball is 1-based into one-entry lists. The side here is chosen by
                // playerTeam, while the offence flag below uses the attacking team.
                if( m_targetObj.GetComponent<Player>().mHisTeam == m_cutScene.playerTeam )
                {
                    //プレイヤーの場合.
                    path += PLAYER_BALL_EFFECT_PREFAB_NAMES[emitData.effect_ball - 1];
                    isTargetPlayer = true;
                }
                else
                {
                    //相手プレイヤーの場合.
                    path += OPPONENT_BALL_EFFECT_NAMES[emitData.effect_ball - 1];
                }

                //ボールエフェクトを発生させる.
                GameObject ballEffect = m_cutScene.GetBallEffect();
                if( ballEffect != null )
                {
                    //プレイヤーのエフェクトか.
                    if( ballEffect.name.IndexOf("Player") != -1 )
                    {
                        isPlayerBallEffect = true;
                    }
                }

                // With several emit entries, a later entry of the same side extends the ball
                // effect that an earlier entry just created.
                if( ballEffect == null || isTargetPlayer != isPlayerBallEffect )
                {
                    //ボール型がないか、ボールエフェクトを持っているキャラが違う場合
                    m_cutScene.DestroyBallEffect();

                    GameObject effect = UnityEngine.Object.Instantiate( Resources.Load(path), m_cutScene.theBall.transform.position, Quaternion.identity ) as GameObject;

                    if( effect != null )
                    {
                        //エミッターの持続時間を入れる.
                        EffectEmitter emitter = effect.GetComponent<EffectEmitter>();
                        emitter.duration = duration;
                        BallEffectController bl = effect.GetComponent<BallEffectController>();
                        bl.m_Ball = m_cutScene.theBall.transform;
                        bl.m_IsOffenceSkill = ( m_cutScene.team == player.mHisTeam );
                        m_cutScene.SetBallEffectObj( effect );
                    }
                }
                else
                {
                    //同じエフェクトがあった場合はその持続時間を延長
                    GameObject ballEffectObject = m_cutScene.GetBallEffect();

                    if( ballEffectObject  != null )
                    {
                        EffectEmitter emitter = ballEffectObject.GetComponent<EffectEmitter>();
                        emitter.Extend( duration );
                    }
                }
            }
        }


        //SE再生.
        playSeList = playSeList.Distinct().ToList();
        // Sounds play only after every emit entry has been handled, once per distinct type.
        foreach( SeType key in playSeList )
        {                    
            Sound.Play( EFFECT_SE_LIST[(int)key] );
        }
    }

}
