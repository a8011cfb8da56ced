/*
 * Plays background music, jingles and sound effects through one persistent Sound component, which
 * the static methods reach through mPlayer; a manager prefab is loaded from Resources when no
 * player exists. Clips come from one of two sources. SetupLocalSound fills small Resources-loaded
 * lists and sets mIsStartUpSound, while SetupSound fills full lists from an asset bundle and
 * clears it, and each play call picks its list by that flag. Music uses one AudioSource, jingles
 * another, and effects rotate across the eSeAudio channels, with m_seId recording which effect
 * each channel last took.
 */
using UnityEngine;

/// <summary>
/// サウンド再生管理
/// </summary>
public class Sound : MonoBehaviour
{
    /// <summary>
    /// BGM番号用
    /// </summary>
    public enum BGM
    {
        /// <summary>
        /// Each value is its position, not the number in its name, so ID_009 is 8, ID_014 is 12 and
        /// NUM is 13; that position is the index into eBgmNameList and the clip lists.
        /// </summary>
        ID_000,
        ID_001,
        ID_002,
        ID_003,
        ID_004,
        ID_005,
        ID_006,
        ID_007,
        ID_009,
        ID_010,
        ID_011,
        ID_013,
        ID_014,
        NUM,
    };

    /// <summary>
    /// Jingle番号用
    /// </summary>
    public enum JINGLE
    {
        ID_000,
        ID_001,
        ID_002,
        ID_003,
        ID_004,
        ID_005,
        NUM,
    };

    /// <summary>
    /// Se番号用
    /// </summary>
    public enum SE
    {
        /// <summary>
        /// As with BGM, the values are positions: ID_006 is 5 and ID_026 is 23, so gaps in the
        /// names leave no gaps in the eSeNameList indices.
        /// </summary>
        ID_000,
        ID_001,
        ID_002,
        ID_003,
        ID_004,
        ID_006,
        ID_007,
        ID_008,
        ID_009,
        ID_010,
        ID_011,
        ID_012,
        ID_013,
        ID_014,
        ID_015,
        ID_016,
        ID_017,
        ID_019,
        ID_021,
        ID_022,
        ID_023,
        ID_024,
        ID_025,
        ID_026,
        ID_027,
        ID_028,
        ID_029,
        ID_030,
        ID_031,
        ID_032,
        ID_033,
        ID_035,
        NUM,
    };

    public static Sound.SE DecideSE;
    public static Sound.SE CancelSE;

    private static int INVALID_VALUE;                      // 無効値

    /// <summary>
    /// Resources path of the prefab that GetInstance instantiates; the Sound component's Awake on
    /// that instance is what fills mPlayer.
    /// </summary>
    private static readonly string MANAGER_PREFAB = "Common/Sound/SoundManager";

    /// <summary>
    /// The running Sound that every static wrapper forwards to; only Awake assigns it.
    /// </summary>
    private static Sound mPlayer;

    private static bool m_enableBgm = true;

    private static bool m_enableSe = true;

    /// <summary>
    /// Switching off stops the current BGM at once. Switching on restarts nothing, so a new PlayBgm
    /// is needed. Both PlayBgmCore and PlayJingleCore read this flag.
    /// </summary>
    public static bool mEnableBgm
    {
        get
        {
            return m_enableBgm;
        }
        set
        {
            m_enableBgm = value;
            if (!m_enableBgm)
            {
                StopBgm();
            }
        }
    }

    /// <summary>
    /// Switching off stops the jingle and every SE channel, although jingle playback itself is
    /// gated by the BGM flag.
    /// </summary>
    public static bool mEnableSe
    {
        get
        {
            return m_enableSe;
        }
        set
        {
            m_enableSe = value;
            if (!m_enableSe)
            {
                StopJingle();
                StopSe();
            }
        }
    }

    /// <summary>
    /// Set by either setup coroutine once its clips are loaded. Only the enum Play overloads,
    /// PlayDecideSE, PlayCancelSE and DeleteSound check it, so PlayBgm, PlayJingle and PlaySe with
    /// an int run regardless of it.
    /// </summary>
    public static bool mIsSoundLoad;

    /// <summary>
    /// BGM名リスト
    /// </summary>
    [SerializeField]
    public string[] eBgmNameList;

    /// <summary>
    /// Jingle名リスト
    /// </summary>
    [SerializeField] 
    public string[] eJingleNameList;

    /// <summary>
    /// SE名リスト
    /// </summary>
    [SerializeField]
    public string[] eSeNameList;

    /// <summary>
    /// BGMリスト
    /// </summary>
    [SerializeField]
    public AudioClip[] eBgmList;

    /// <summary>
    /// Jingle clips, indexed like eJingleNameList; SetupSound rebuilds this array from the bundle,
    /// and jingles have no Resources-loaded counterpart.
    /// </summary>
    [SerializeField]
    public AudioClip[] eJingleList;

    [SerializeField]
    public AudioClip[] eSeList;

    /// <summary>
    /// True after SetupLocalSound, when BGM and SE playback read the m_resources lists instead of
    /// eBgmList and eSeList; SetupSound and DeleteResourcesSound set it back to false.
    /// </summary>
    private bool mIsStartUpSound;

    private static readonly string IN_APP_SOUND_DATA_PATH = "Common/Sound/";
    /// <summary>
    /// SetupLocalSound sizes these lists to the name lists but fills them only in part, so the
    /// unfilled slots stay null and requests for them play nothing.
    /// </summary>
    public AudioClip[] m_resourcesBgmList;
    private AudioClip[] m_resourcesSeList;

    //----------------------------------------
    //	オーディオソース
    //----------------------------------------
    /// <summary>
    /// BGM再生用
    /// </summary>
    public AudioSource eBgmAudio;
    /// <summary>
    /// A separate source from eBgmAudio, so starting a jingle does not stop the music.
    /// </summary>
    public AudioSource eJingleAudio;
    /// <summary>
    /// SE再生用
    /// </summary>
    public AudioSource[] eSeAudio;

    //----------------------------------------
    //	状態変数
    //----------------------------------------
    /// <summary>
    /// 再生されているBGMのID
    /// </summary>
    private int m_bgmId = -1;
    /// <summary>
    /// BGMがループ再生かどうか
    /// </summary>
    private bool m_bgmLoop = true;
    /// <summary>
    /// 再生されているSEのID
    /// </summary>
    private int[] m_seId;

    /// <summary>
    /// Channel where PlaySeCore starts looking for a free SE channel; it is moved past the channel
    /// just used, so effects rotate round the channels.
    /// </summary>
    private int m_nextPlaySeIndex;

    #region プレイヤー
    //	プレイヤー取得処理
    public static Sound GetInstance ()
    {
        // Creates the player lazily. When the prefab is active, Instantiate runs the new Sound's
        // Awake, which stores itself in mPlayer, so the return below sees it; if the prefab fails
        // to load, mPlayer stays null and null is returned.
        if (mPlayer == null)
        {
            Object soundManagerPrefab = Resources.Load(MANAGER_PREFAB);

            if(soundManagerPrefab != null)
            {
                Object.Instantiate(soundManagerPrefab);
            }
        }

        return mPlayer;
    }

    #endregion

    #region 初期化系
    /// <summary>
    /// ゲーム起動時に行われるが、この関数は最初に実行される。
    /// </summary>
    void Awake()
    {
        // Each new Sound replaces mPlayer, survives scene loads and is handed to CommonObject.
        mPlayer = this;
        DontDestroyOnLoad(this);
        CommonObject.Instance.Attach(gameObject);

        // 各チャンネルの初期化
        m_seId = new int[eSeAudio.Length];
        // m_seId, created just above with one slot per eSeAudio channel, starts at 0 in every
        // slot, the same value as SE.ID_000, until a stop writes -1; the search cursor starts at
        // channel 0.
        m_nextPlaySeIndex = 0;
    }
    #endregion 初期化系

    #region BGM用の処理
    //	BGMを再生する
    public static void PlayBgm(int nId, bool is_loop = true)
    {
        // Each static wrapper calls GetInstance first so that a player exists before it forwards
        // the call.
        GetInstance();
        mPlayer.PlayBgmCore(nId, is_loop);
    }

    //	BGMを停止する
    public static void StopBgm()
    {
        GetInstance();
        mPlayer.StopBgmCore();
    }

    //	サウンドが再生中かどうかを返す
    public static bool IsPlayBgm()
    {
        GetInstance();
        return mPlayer.IsPlayBgmCore();
    }
    #endregion

    #region Jingle用の処理
    //	Jingleを再生する
    public static void PlayJingle(int nId)
    {
        GetInstance();
        mPlayer.PlayJingleCore(nId);
    }

    //	Jingleを停止する
    public static void StopJingle()
    {
        GetInstance();
        mPlayer.StopJingleCore();
    }

    //	サウンドが再生中かどうかを返す
    public static bool IsPlayJingle()
    {
        GetInstance();
        return mPlayer.IsPlayJingleCore();
    }

    #endregion

    #region SE用の処理
    //	SEを再生する
    public static void PlaySe(int nId)
    {
        GetInstance();
        mPlayer.PlaySeCore(nId);
    }

    //	SEを停止する
    public static void StopSe()
    {
        GetInstance();
        mPlayer.StopSeCore();
    }

    //	サウンドが再生中かどうかを返す
    public static bool IsPlaySe()
    {
        GetInstance();
        return mPlayer.IsPlaySeCore();
    }
    #endregion
    #region BGM用関数の実体処理
    /// <summary>
    /// BGMを再生する
    /// </summary>
    private void PlayBgmCore(int nId, bool bLoop)
    {
        // Returns silently when music is switched off, when the id is outside eBgmNameList, or
        // when the active clip list has no clip at that id.
        if (!m_enableBgm)
        {
            return;
        }

        if (nId < 0 || nId >= eBgmNameList.Length)
        {
            return;
        }

        // The same flag chooses the list here and when the clip is assigned below, so the check
        // and the playback use one source.
        if (mIsStartUpSound)
        {
            if (m_resourcesBgmList[nId] == null)
            {
                return;
            }
        }
        else
        {
            if (eBgmList[nId] == null)
            {
                return;
            }
        }

        if (nId >= 0 )
        {
            // 引数で指定されたものと、再生されているものが同じかどうか
            if (m_bgmId == nId && m_bgmLoop == bLoop && eBgmAudio.isPlaying)
            {
                // Asking again for the current BGM with the same loop mode while it plays leaves
                // it running untouched. For example, PlayBgm(3) twice gives one unbroken track,
                // but PlayBgm(3, false) after a looping 3 restarts it, and so does PlayBgm(3) once
                // that track has finished.
                return;
            }

            // BGMを指定したものに切り替える
            if(mIsStartUpSound)
            {
                eBgmAudio.clip = m_resourcesBgmList[nId];
            }
            else
            {
                eBgmAudio.clip = eBgmList[nId];
            }
            eBgmAudio.loop = bLoop;
            eBgmAudio.Play();

            // 状態を記録しておく
            m_bgmId = nId;
            // Stored only after Play, so the same-track check above compares against what is
            // actually on the source.
            m_bgmLoop = bLoop;
        }
    }

    /// <summary>
    /// BGMを停止する
    /// </summary>
    private void StopBgmCore()
    {
        // Resetting m_bgmId to -1 makes the next PlayBgm restart even the same id, and the source
        // also releases its clip.
        eBgmAudio.Stop();

        // 状態を記録する
        m_bgmId = -1;

        eBgmAudio.clip = null;
    }

    /// <summary>
    /// サウンドが再生中かどうかを返す
    /// </summary>
    private bool IsPlayBgmCore()
    {
        return eBgmAudio.isPlaying;
    }
    #endregion

    #region Jingle用関数の実体処理
    /// <summary>
    /// Jingleを再生する
    /// </summary>
    private void PlayJingleCore(int nId)
    {
        // Jingles obey the BGM switch and always read eJingleList, whichever clip source
        // mIsStartUpSound selects.
        if (!m_enableBgm)
        {
            return;
        }

        if (nId < 0 || nId >= eJingleNameList.Length)
        {
            return;
        }
       
        if (eJingleList[nId] == null)
        {
            return;
        }

       
        if (nId >= 0)
        {
            
            // Jingleを指定したものに切り替える
            
            eJingleAudio.clip = eJingleList[nId];
            // A jingle never loops and has no same-id check, so a repeated call restarts it from
            // its beginning.
            eJingleAudio.loop = false;
            eJingleAudio.Play();
            
        }
    }

    /// <summary>
    /// Jingleを停止する
    /// </summary>
    private void StopJingleCore()
    {
        eJingleAudio.Stop();

        eJingleAudio.clip = null;
    }

    /// <summary>
    /// サウンドが再生中かどうかを返す
    /// </summary>
    private bool IsPlayJingleCore()
    {
        return eJingleAudio.isPlaying;
    }
    #endregion

    #region SE用関数の実体処理
    /// <summary>
    /// SEを再生する
    /// </summary>
    private void PlaySeCore(int nId)
    {
        // The same guards as for BGM, using the SE switch and the bounds of eSeNameList.
        if (!m_enableSe)
        {
            return;
        }

        if (nId < 0 || nId >= eSeNameList.Length)
        {
            return;
        }

        if(mIsStartUpSound)
        {
            if(m_resourcesSeList[nId] == null)
            {
                return;
            }
        }
        else
        {
            if (eSeList[nId] == null)
            {
                return;
            }
        }

        if(nId >= 0)
        {
            // Round-robin search from the cursor for a channel that is idle or already holds this
            // same id. For example, with 4 channels and the cursor at 2, where channels 2 and 3
            // play other ids and channel 0 is idle, the effect goes to channel 0 and the cursor
            // becomes 1.
            int playIndex = m_nextPlaySeIndex;
            int startIndex = m_nextPlaySeIndex;

            while (true)
            {
                // Stops searching at a channel that is not playing or whose recorded id equals
                // nId.
                if (!(eSeAudio[playIndex].isPlaying && nId != m_seId[playIndex])) 
                {
                    break;
                }

                playIndex = getNextSeIndex(playIndex);

                // The search has wrapped back to where it began, so every channel is busy with
                // other effects, and the starting channel is used anyway.
                if (startIndex == playIndex)
                {
                    playIndex = startIndex;
                    break;
                }
            }

            // Recorded before playing so that StopSeCore and IsPlaySeCore can find this channel by
            // id.
            m_seId[playIndex] = nId;

            // 指定されたSEを再生する
            if (mIsStartUpSound)
            {
                eSeAudio[playIndex].clip = m_resourcesSeList[nId];
                eSeAudio[playIndex].loop = false;
                // PlayOneShot plays the clip passed to it; setting clip and loop as well leaves
                // the channel holding the effect's clip until a stop clears it.
                eSeAudio[playIndex].PlayOneShot(m_resourcesSeList[nId]);
            }
            else
            {
                eSeAudio[playIndex].clip = eSeList[nId];
                eSeAudio[playIndex].loop = false;
                eSeAudio[playIndex].PlayOneShot(eSeList[nId]);
            }

            // The next search starts after the channel just used, not at the first free one.
            m_nextPlaySeIndex = getNextSeIndex(playIndex);
        }
    }

    /// <summary>
    /// Steps to the next channel and wraps after the last one; with 4 channels, 3 goes to 0.
    /// </summary>
    int getNextSeIndex(int index)
    {
        index++;
        if (index >= m_seId.Length) 
        {
            index = 0;
        }
        return index;
    }

    /// <summary>
    /// SEを停止する
    /// </summary>
    private void StopSeCore(int nId = -1, bool is_base_se_stop = true)
    {
        // nId -1 selects every channel, otherwise only the channels recorded with nId. With
        // is_base_se_stop false, channels holding SE.ID_000 or ID_001, the ids that PlayDecideSE
        // and PlayCancelSE use, keep playing, so StopSe(false) stops everything but those two.
        for (int iLoop = 0; iLoop < m_seId.Length; iLoop++)
        {
            bool is_stop = true;
            if (m_seId[iLoop] == nId || nId == -1)
            {
                if (is_base_se_stop)
                {
                    is_stop = true;
                }
                else
                {
                    if (m_seId[iLoop] != (int)Sound.SE.ID_000 && m_seId[iLoop] != (int)Sound.SE.ID_001)
                    {
                        is_stop = true;
                    }
                    else
                    {
                        is_stop = false;
                    }
                }
            }
            else
            {
                is_stop = false;
            }
            
            if(is_stop)
            {
                // A stopped channel loses its clip and gets id -1, so it counts as idle and
                // matches no effect.
                eSeAudio[iLoop].Stop();
                eSeAudio[iLoop].clip = null;
                m_seId[iLoop] = -1;
            }
        }
    }

    /// <summary>
    /// SEが再生中かどうかを返す
    /// </summary>
    private bool IsPlaySeCore(int nId = -1)
    {
        // With nId -1 it returns true as soon as any channel is playing. With a specific id, each
        // matching channel overwrites the result, so the answer is the state of the last channel
        // recorded with that id.
        bool ret = false;
        for (int iLoop = 0; iLoop < m_seId.Length; iLoop++)
        {
            if (m_seId[iLoop] == nId || nId == -1)
            {
                ret = eSeAudio[iLoop].isPlaying;
                if (nId == -1 && ret)
                {
                    return true;
                }
            }
        }

        return ret;
    }
    #endregion

    /// <summary>
    /// Loads every named BGM, jingle and SE clip from the bundle into arrays sized by the name
    /// lists, so the indices line up with the enums; a name with no matching AudioClip leaves null,
    /// and that id later plays nothing. A null bundle changes nothing, flags included.
    /// </summary>
    public System.Collections.IEnumerator SetupSound(AssetBundle _bundle)
    {
        if (_bundle != null)
        {
            eBgmList = new AudioClip[eBgmNameList.Length];
            for (int iLoop = 0; iLoop < eBgmList.Length; iLoop++)
            {
                eBgmList[iLoop] = _bundle.LoadAsset(eBgmNameList[iLoop], typeof(AudioClip)) as AudioClip;
                // Yields after each clip, so a caller running this as a coroutine spreads the
                // loading over several steps.
                yield return false;
            }

            eJingleList = new AudioClip[eJingleNameList.Length];
            for (int iLoop = 0; iLoop < eJingleList.Length; iLoop++)
            {
                eJingleList[iLoop] = _bundle.LoadAsset(eJingleNameList[iLoop], typeof(AudioClip)) as AudioClip;
                yield return false;
            }

            eSeList = new AudioClip[eSeNameList.Length];
            for (int iLoop = 0; iLoop < eSeList.Length; iLoop++)
            {
                eSeList[iLoop] = _bundle.LoadAsset(eSeNameList[iLoop], typeof(AudioClip)) as AudioClip;
                yield return false;
            }

            // Only after all three lists are filled does playback become allowed, and it switches
            // to the bundle lists.
            mIsSoundLoad = true;

            mIsStartUpSound = false;
        }
    }

    /// <summary>
    /// アプリ内のBGM、SEの設定
    /// </summary>
    public System.Collections.IEnumerator SetupLocalSound()
    {
        // Loads a minimal startup set from Resources under IN_APP_SOUND_DATA_PATH: only BGM slot 0
        // and SE slots 0, 1, 2 and 23 (ID_000, ID_001, ID_002, ID_026). Every other id stays null
        // and plays nothing until SetupSound switches the source.
        string resouceSoundPath;
        //BGM
        resouceSoundPath = IN_APP_SOUND_DATA_PATH + eBgmNameList[0];
        m_resourcesBgmList = new AudioClip[eBgmNameList.Length];
        m_resourcesBgmList[0] = Resources.Load(resouceSoundPath, typeof(AudioClip)) as AudioClip;
        yield return false;

        //SE
        int[] loadBgm ={
                            (int)SE.ID_000,
                            (int)SE.ID_001,
                            (int)SE.ID_002,
                            (int)SE.ID_026
                        };
        // Sized to the full name list so that enum positions index it directly.
        m_resourcesSeList = new AudioClip[eSeNameList.Length];
        for (int iLoop = 0; iLoop < loadBgm.Length; iLoop++)
        {
            m_resourcesSeList[loadBgm[iLoop]] = Resources.Load(IN_APP_SOUND_DATA_PATH + eSeNameList[loadBgm[iLoop]], typeof(AudioClip)) as AudioClip;
            yield return false;
        }

        // Marks sound as ready and sends BGM and SE playback to these partial lists.
        mIsSoundLoad = true;

        mIsStartUpSound = true;
    }

    #region publicインターフェースメソッド
    /// <summary>
    /// The decide and cancel effects are SE.ID_000 and ID_001, which are both in the startup
    /// Resources set, and they play nothing before either setup has run.
    /// </summary>
    public static void PlayDecideSE()
    {
        if (mIsSoundLoad)
            PlaySe((int)Sound.SE.ID_000);
    }

    public static void PlayCancelSE()
    {
        if (mIsSoundLoad)
            PlaySe((int)Sound.SE.ID_001);
    }

    /// <summary>
    /// The enum overloads do nothing until a setup coroutine has set mIsSoundLoad, and then pass
    /// the enum position on as the index.
    /// </summary>
    public static void Play(Sound.BGM id, bool is_loop = true)
    {
        if (mIsSoundLoad)
            PlayBgm((int)id, is_loop);
    }

    public static void Play(Sound.JINGLE id)
    {
        if (mIsSoundLoad)
            PlayJingle((int)id);
    }

    public static void Play(Sound.SE id)
    {
        if (mIsSoundLoad)
            PlaySe((int)id);
    }

    /// <summary>
    /// Stops all SE channels; passing false spares the channels holding SE.ID_000 or ID_001.
    /// </summary>
    public static void StopSe(bool is_base_se_stop)
    {
        GetInstance();
        mPlayer.StopSeCore(-1, is_base_se_stop);
    }

    /// <summary>
    /// Stops playback only if sound was loaded, then removes the player object. Destroy takes
    /// effect at the end of the frame; after that, Unity's null check on mPlayer reports null, so a
    /// later static call instantiates a fresh prefab.
    /// </summary>
    public void DeleteSound()
    {
        if(mIsSoundLoad)
        {
            StopBgm();
            StopJingle();
            StopSe();
            
        }
        Object.Destroy(this.gameObject);
        DeleteResourcesSound();
    }

    /// <summary>
    /// 外部サウンドを消す
    /// </summary>
    public void DeleteResourcesSound()
    {
        // Dropping the startup lists and clearing mIsStartUpSound sends later BGM and SE playback
        // to the bundle lists.
        m_resourcesBgmList = null;
        m_resourcesSeList = null;

        mIsStartUpSound = false;
    }

    /// <summary>
    /// Clears only the bundle lists and leaves mIsStartUpSound as it is.
    /// </summary>
    public void DeleteAssetsSound()
    {
        eBgmList = null;
        eJingleList = null;
        eSeList = null;
    }
    #endregion
}
