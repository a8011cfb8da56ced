/*
 * Runs one advertise scene. Awake saves the current fog, checks the animation root and registers
 * the scene with SceneChanger. Start applies this scene's fog and ambient light. Init starts a
 * coroutine that creates prop prefabs from asset bundles, waits for TeamManager, builds each
 * AdvertisePlayerSetting from the footballer array a few per frame, and then swaps in animator
 * controllers. The state goes from INIT to WAIT when loading ends, StartSceneAnimation moves WAIT
 * to PLAY and shows everything, and StopSceneAnimation ends and hides it; OnDestroy restores the
 * lighting and frees players and props.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class AdvertiseBase : SceneBase
{
    /// <summary>
    /// One asset bundle name and the prefab names to instantiate from it; null names are skipped.
    /// </summary>
    [System.Serializable]
    public struct AssetParam
    {
        public string e_AssetName;
        public string[] e_PrefabName;
    }

    /// <summary>
    /// INVALID if the animation root or its controller is missing; otherwise INIT, WAIT once
    /// InitProc has built the players, PLAY after StartSceneAnimation, END after
    /// StopSceneAnimation.
    /// </summary>
    private enum STATE
    {
        INVALID = 0,
        INIT,
        WAIT,
        PLAY,
        END
    }

    /// <summary>
    /// By the time another script can read true, the controller swaps after it in InitProc have
    /// also run, since no yield lies between them.
    /// </summary>
    public bool m_IsLoadFinish { get; private set; }

    private STATE m_state;
    private static readonly string ADVERTISE_ANIMATION_ASSET_NAME = "animator_advertise";
    /// <summary>
    /// Set by each subclass before base Awake registers the scene under it.
    /// </summary>
    protected SceneChanger.SceneName m_sceneName;
    private DataBase.Footballers[] m_player = null;
    private AdvertiseAnimationControler m_AdvertiseAnimationControler = null;
    /// <summary>
    /// Records whether Start changed the fog, so OnDestroy restores the backup only then.
    /// </summary>
    private bool m_isFogSetting = false;

    /// <summary>
    /// Prefab instances made by InitProc; owned here and destroyed in OnDestroy.
    /// </summary>
    private List<GameObject> m_parts = null;
    public AssetParam[] e_Parts;
    public AdvertisePlayerSetting[] e_FieldPlayers;
    public AdvertisePlayerSetting[] e_GKs;
    public GameObject e_RootAnimation;
    public FogManager.FogSetting e_FogSetting;
    /// <summary>
    /// Fog captured in Awake from RenderSettings, before Start can overwrite it.
    /// </summary>
    private FogManager.FogSetting e_BackUpFogSetting;
    public AmbientLightManager.AmbientLightSetting e_AmbientLightSetting;

    /// <summary>
    /// Players created before InitProc yields a frame; 0 and 1 both yield after every player.
    /// </summary>
    protected int mPlayerCreateCountPerFrame = 1;

    public virtual void Awake()
    {
        e_BackUpFogSetting.IsEnable = RenderSettings.fog;
        e_BackUpFogSetting.Color = RenderSettings.fogColor;
        e_BackUpFogSetting.Density = RenderSettings.fogDensity;
        e_BackUpFogSetting.Mode = RenderSettings.fogMode;
        e_BackUpFogSetting.StartDistance = RenderSettings.fogStartDistance;
        e_BackUpFogSetting.EndDistance = RenderSettings.fogEndDistance;

        m_IsLoadFinish = false;
        m_state = STATE.INIT;
        m_isFogSetting = false;
        m_parts = new List<GameObject>();

        // Without a root or its controller the scene stays INVALID and is neither hidden nor
        // registered, so StartSceneAnimation always refuses it.
        if (e_RootAnimation == null)
        {
            m_state = STATE.INVALID;
            return;
        }
        m_AdvertiseAnimationControler = e_RootAnimation.GetComponent<AdvertiseAnimationControler>();
        if (m_AdvertiseAnimationControler == null)
        {
            m_state = STATE.INVALID;
            return;
        }

        // Only the root is hidden here; players are hidden as InitProc creates them.
        ObjectSetActiveBase(false);
        SceneChanger.Instance.SetSceneObject(m_sceneName, this);
        ActivateScene(false, false);
    }

    public void Start()
    {
        // Fog changes only when this scene enables it, but ambient light is always set and always
        // reset to default on destroy.
        if (e_FogSetting.IsEnable)
        {
            FogManager.mInstance.SetFogSetting(e_FogSetting);
            m_isFogSetting = true;
        }

        AmbientLightManager.mInstance.SetAmbientLightSetting(e_AmbientLightSetting);
    }

    public void OnDestroy()
    {
        if (m_isFogSetting)
        { // フォグ設定の復元
            FogManager.mInstance.SetFogSetting(e_BackUpFogSetting);
        }
        AmbientLightManager.mInstance.SetDefault(); // 環境光のデフォルト設定

        foreach (var player in e_FieldPlayers)
        {
            player.ReleasePlayer();
        }
        foreach (var player in e_GKs)
        {
            player.ReleasePlayer();
        }
        for (int i = 0; i < m_parts.Count; i++)
        {
            Destroy(m_parts[i]);
        }
        m_parts.Clear();
        // Runs after the props are destroyed, so assets only they referenced can be freed.
        Resources.UnloadUnusedAssets();
    }

    public void Update()
    {
        switch (m_state)
        {
            case STATE.INVALID:
                break;

            case STATE.INIT:
                break;

            case STATE.WAIT:
                break;

            case STATE.PLAY:
                break;

            case STATE.END:
                break;
        }
    }

    /// <summary>
    /// Loading runs over several frames; StartSceneAnimation returns false until it ends.
    /// </summary>
    public void Init(DataBase.Footballers[] player)
    {
        m_player = player;
        StartCoroutine(InitProc());
    }

    private IEnumerator InitProc()
    {
        // One bundle per part, with a frame yielded after each; a null name or a bundle that fails
        // to load skips the part.
        for (int i = 0; i < e_Parts.Length; i++)
        {
            string AssetName = e_Parts[i].e_AssetName;
            if (AssetName == null)
            {
                continue;
            }
            AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(AssetName);
            if (bundle == null)
            {
                continue;
            }
            for (int j = 0; j < e_Parts[i].e_PrefabName.Length; j++)
            {
                string prefabName = e_Parts[i].e_PrefabName[j];
                if (prefabName == null)
                {
                    continue;
                }
                StadiumManager.DestroyStadium();  // スタジアムオブジェクト削除
                // Instances start at the origin under the animation root and are tracked for
                // OnDestroy.
                GameObject tmp = Instantiate(bundle.LoadAsset(prefabName, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                tmp.transform.SetParent(e_RootAnimation.transform);
                m_parts.Add(tmp);
            }
            AssetBundleLoader.UnLoadCurrentAssetBundle();
            yield return 0;
        }

        // Player building needs the team models, so this waits frame by frame until TeamManager
        // exists and reports its model setup done.
        while (TeamManager.IsExistInstance == false || TeamManager.GetInstance().IsTeamManagerSettingFinishWithModel == false)
        {
            yield return 0;
        }

        // The counter carries over from field players to goalkeepers: with a cap of 3 and ten
        // field players, yields follow the 3rd, 6th and 9th, and one goalkeeper brings the count
        // to 2 with no yield.
        int playerCreateCountPerFrame = 0;
        foreach (var tmp in e_FieldPlayers)
        {
            int index = indexTransTo(tmp.e_PositionIndex, true);
            UniformAvatarInfomation tmpUniformInfomation = new UniformAvatarInfomation();
            // An id of 0 leaves the uniform info at its default, and SetPlayer then copies an
            // in-game team player.
            if (m_player[index].pc_footballer_id != 0)
            {
                AdvertiseDemoDataManager.SettingUniformAvatarInfomation(ref tmpUniformInfomation, m_player[index], PlayerAvatarType.FieldPlayer);
            }
            tmp.SetPlayer(m_player[index].pc_footballer_id, tmpUniformInfomation, true);
            // Kept hidden until StartSceneAnimation shows it.
            tmp.gameObject.SetActive(false);
            ++playerCreateCountPerFrame;
            if (playerCreateCountPerFrame >= mPlayerCreateCountPerFrame)
            {
                playerCreateCountPerFrame = 0;
                yield return 0;
            }
        }
        foreach (var tmp in e_GKs)
        {
            int index = indexTransTo(tmp.e_PositionIndex, false);
            UniformAvatarInfomation tmpUniformInfomation = new UniformAvatarInfomation();
            if (m_player[index].pc_footballer_id != 0)
            {
                AdvertiseDemoDataManager.SettingUniformAvatarInfomation(ref tmpUniformInfomation, m_player[index], PlayerAvatarType.GoalKeeper);
            }
            tmp.SetPlayer(m_player[index].pc_footballer_id, tmpUniformInfomation, false);
            tmp.gameObject.SetActive(false);
            ++playerCreateCountPerFrame;
            if (playerCreateCountPerFrame >= mPlayerCreateCountPerFrame)
            {
                playerCreateCountPerFrame = 0;
                yield return 0;
            }
        }

        m_IsLoadFinish = true;
        m_state = STATE.WAIT;

        //アニメーションの差し替え
        AssetBundle tmp_bandle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(ADVERTISE_ANIMATION_ASSET_NAME);
        // Controllers are assigned only to Animators that have none, so one already set is kept.
        if (null != tmp_bandle)
        {
            foreach (var tmp_data in e_FieldPlayers)
            {
                if (null != tmp_data && null != tmp_data.e_AnimationName)
                {
                    Animator tmp_animator = tmp_data.gameObject.GetComponent<Animator>();
                    if (null != tmp_animator && null == tmp_animator.runtimeAnimatorController)
                    {
                        tmp_animator.runtimeAnimatorController = tmp_bandle.LoadAsset(tmp_data.e_AnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
                    }
                }
            }
            foreach (var tmp_data in e_GKs)
            {
                if (null != tmp_data && null != tmp_data.e_AnimationName)
                {
                    Animator tmp_animator = tmp_data.gameObject.GetComponent<Animator>();
                    if (null != tmp_animator && null == tmp_animator.runtimeAnimatorController)
                    {
                        tmp_animator.runtimeAnimatorController = tmp_bandle.LoadAsset(tmp_data.e_AnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
                    }
                }
            }
        }
    }

    public bool IsChangeSceneTiming()
    {
        return m_AdvertiseAnimationControler.IsChangeSceneTiming();
    }

    public bool IsEndAnimation()
    {
        return m_AdvertiseAnimationControler.IsEndAnimation();
    }

    /// <summary>
    /// Only WAIT can move to PLAY, so this fails both before loading ends and after the scene has
    /// ended.
    /// </summary>
    public bool StartSceneAnimation()
    {
        if (m_state != STATE.WAIT)
        {
            return false;
        }
        m_state = STATE.PLAY;
        ObjectSetActive(true);
        return true;
    }

    /// <summary>
    /// Moves to END from any state, so StartSceneAnimation cannot run again afterwards.
    /// </summary>
    public void StopSceneAnimation()
    {
        m_state = STATE.END;
        ObjectSetActive(false);
    }

    private void ObjectSetActiveBase(bool flg)
    {
        e_RootAnimation.SetActive(flg);
    }

    private void ObjectSetActive(bool flg)
    {
        ObjectSetActiveBase(flg);
        foreach (var player in e_FieldPlayers)
        {
            player.gameObject.SetActive(flg);
        }
        foreach (var player in e_GKs)
        {
            player.gameObject.SetActive(flg);
        }
    }

    /// <summary>
    /// Gives an index into the footballer array. Positions outside 0..10 give 0. For field players
    /// a reversed table is used, so position 0 takes the value of ID_10 and position 9 that of
    /// ID_1. Goalkeepers always get 10.
    /// </summary>
    private int indexTransTo(int positionIndex, bool is_field_player)
    {
        if (positionIndex < 0 || positionIndex >= 11)
        {
            return 0;
        }
        int retIndex = 0;
        if (is_field_player)
        {
            AdvertiseDemoData.PC_FOOTBALLER[] PC_ID =
            {
                AdvertiseDemoData.PC_FOOTBALLER.ID_10,
                AdvertiseDemoData.PC_FOOTBALLER.ID_9,
                AdvertiseDemoData.PC_FOOTBALLER.ID_8,
                AdvertiseDemoData.PC_FOOTBALLER.ID_7,
                AdvertiseDemoData.PC_FOOTBALLER.ID_6,
                AdvertiseDemoData.PC_FOOTBALLER.ID_5,
                AdvertiseDemoData.PC_FOOTBALLER.ID_4,
                AdvertiseDemoData.PC_FOOTBALLER.ID_3,
                AdvertiseDemoData.PC_FOOTBALLER.ID_2,
                AdvertiseDemoData.PC_FOOTBALLER.ID_1
            };
            retIndex = (int)PC_ID[positionIndex];
        }
        else
        {
            retIndex = 10;
        }
        return retIndex;
    }
}
