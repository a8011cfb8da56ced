/*
 * Boots the app: Awake sets up debugging, resets the push badge, applies the app-root frame rate,
 * prepares the SceneChanger and Fader, turns off multi-touch, creates the SocialNetwork singleton
 * and reads the default country from an Android plugin, then leaves the state machine idle.
 * Nothing else happens until InitializeStart is called, which PermissionCheck does when its
 * permission flow ends. From then on, Update advances one state per frame: it requests the TITLE
 * load, polls until TITLE is loaded, switches to it and destroys its own GameObject.
 */
using UnityEngine;
using Ionic.Zlib;
using Ionic.Zip;
using System.Security.Cryptography;


/// <summary>
/// AppRootSceneについて.
/// </summary>
public class AppRootScene : MonoBehaviour
{
  #region ステート

  /// <summary>
  /// ステートの列挙型宣言
  /// </summary>
  private enum STATE
  {
    IDLE = 0,                    // 何もしない
    INITIALIZE,                 // システムの初期化
    SCENE_LOAD,                 // TITLEのロード
    SCENE_TRANSITION,           // シーン間の切り替え処理
  }

  #endregion

  #region 変数

  private static SceneChanger.SceneName                     m_nextScene;          // 次の遷移後のシーン(static)
  /// <summary>
  /// Awake sets this to IDLE, and only InitializeStart moves it out of IDLE.
  /// </summary>
  private STATE                                             m_state;              // 現在のステート

  #endregion

  #region ライフサイクルメソッド

  public void Awake()
  {
    // iOSネイティブエラーチェック開始
    Debug.SetUp();
    PushNotification.ResetPushBadge();

    if (false == Application.genuine)
    {
      // 不正アプリ
    }
    if (!Application.genuineCheckAvailable)
    {
    }

    GameCommonManager.SetFrameRateScene(SceneChanger.SceneName.APP_ROOT);

    // SceneChangerの生成
    SceneChanger _changer = SceneChanger.Instance;
    _changer.Initialize();

    // Faderの初期化
    Fader _fader = Fader.Instance;
    _fader.IsFade();

    // マルチタッチ無効化
    Input.multiTouchEnabled = false;

    // 初期処理を走らせる
    BellevoSingletonMonoBehaviour<SocialNetwork>.CreateInstance();

    // ステートの初期化
    m_state = STATE.IDLE;

    string strLocale = string.Empty;
    // The using block disposes the plugin object right after its single call.
    using (AndroidJavaObject javaPluginClass = new AndroidJavaObject("jp.co.miladex.pluginproject.PluginProject"))
    {
      strLocale = javaPluginClass.Call<string>("GetLocaleDefaultCountry");
    }
  }

  // Use this for initialization
  public void Start()
  {
  }

  /// <summary>
  /// アプリケーション終了時に破棄処理を行う
  /// </summary>
  void OnApplicationQuit()
  {
    Destroy(this);
  }

  // Update is called once per frame
  public void Update()
  {
    SceneChanger _changer = SceneChanger.Instance;
    switch (m_state)
    {
      case STATE.IDLE:
        break;
      case STATE.INITIALIZE:
        // INITIALIZE does no work itself, so the TITLE load is requested on the frame after
        // InitializeStart.
        m_state = STATE.SCENE_LOAD;
        break;
      case STATE.SCENE_LOAD:
        // If there is no SceneChanger instance, the state stays in SCENE_LOAD and the load is
        // retried every frame.
        if (_changer != null)
        {
          _changer.SceneLoad(SceneChanger.SceneName.TITLE);
          m_state = STATE.SCENE_TRANSITION;
        }
        break;
      case STATE.SCENE_TRANSITION:
        // Polls once per frame, and the scene change happens only after TITLE reports it is
        // loaded.
        if (_changer != null && _changer.IsLoaded(SceneChanger.SceneName.TITLE))
        {
          _changer.SceneChange(SceneChanger.SceneName.TITLE, false);
          // Destroying the root GameObject ends this state machine once control has passed to
          // TITLE.
          Destroy(gameObject);
        }
        break;
    }
  }

  #endregion

  #region メソッド

  /// <summary>
  /// Starts the boot sequence. PermissionCheck calls it from its INITIALIZE step.
  /// </summary>
  public void InitializeStart()
  {
    m_state = STATE.INITIALIZE;
  }
  #endregion
}
