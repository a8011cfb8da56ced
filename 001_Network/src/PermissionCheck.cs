/*
 * Runs the Android runtime-permission flow for external storage and then phone state before app
 * boot continues. Update drives an outer state that chooses the step. Each step runs an inner
 * INIT/IDLE/TERM cycle: INIT shows a dialog or a permission request once, IDLE waits, and the
 * dialog callbacks set TERM or redirect the flow. When both permissions are handled, INITIALIZE
 * calls e_ParentScene.InitializeStart and the component goes idle. A denial at any step switches
 * to DETAIL_SETTING, whose positive button opens the app settings and quits.
 */
using UnityEngine;
using Miladex.Bfb.Android.Utility;

public class PermissionCheck : MonoBehaviour {

  #region 変数

  /// <summary>
  /// Receives InitializeStart when the flow finishes. If it is not set, the flow ends in IDLE and
  /// boot never starts.
  /// </summary>
  public AppRootScene                   e_ParentScene;

  private STATE       m_state;
  /// <summary>
  /// Sub-step of m_state. INIT acts once, IDLE waits for a dialog callback, and TERM tells the
  /// current step to advance.
  /// </summary>
  private INTERNAL_STATE   m_internalState;

  #endregion

  #region ステート

  /// <summary>
  /// ステートの列挙型宣言
  /// </summary>
  private enum STATE
  {
    IDLE = 0,                    // 何もしない
    PERMISSION_CHECK,           // 処理前のチェック
    SHOW_RATIONALE,             // ダイアログの表示
    WRITE_EXTERNAL_STORAGE,     // ストレージ
    READ_PHONE_STATE,           // 電話の状態
    DETAIL_SETTING,             // パーミッション詳細設定
    INITIALIZE,                 // システムの初期化
  }

  /// <summary>
  /// 内部ステートの列挙型宣言
  /// </summary>
  private enum INTERNAL_STATE
  {
    INIT = 0,         // 初期化
    IDLE,             // アイドル
    TERM,             // 終了
  }

  #endregion

  #region ライフサイクルメソッド　

  // Use this for initialization
  void Start ()
  {
    // Update has no IDLE case, so nothing runs until Start arms the check.
    m_state = STATE.PERMISSION_CHECK;
    m_internalState = INTERNAL_STATE.INIT;
  }

  void OnApplicationQuit()
  {
    Destroy(this);
  }

  // Update is called once per frame
  void Update ()
  {
    // Storage is checked before phone state, and IDLE does nothing.
    switch (m_state)
    {
      case STATE.PERMISSION_CHECK:
        {
          // ストレージ
          if (false == PermissionChecker.CheckSelfPermission(PermissionChecker.WRITE_EXTERNAL_STORAGE))
          {
            if (PermissionChecker.ShouldShowRequestPermissionRationale(PermissionChecker.WRITE_EXTERNAL_STORAGE))
            {
              // SHOW_RATIONALE always continues to WRITE_EXTERNAL_STORAGE, even when it was phone
              // state that needed the rationale. For example, with storage granted and phone state
              // needing a rationale, the dialog is followed by writeExternalStorage finding
              // storage granted, which then moves straight on to the phone-state request.
              m_state = STATE.SHOW_RATIONALE;
              m_internalState = INTERNAL_STATE.INIT;
            }
            else
            {
              m_state = STATE.WRITE_EXTERNAL_STORAGE;
              m_internalState = INTERNAL_STATE.INIT;                  
            }
          }
          // 電話の状態
          else if (false == PermissionChecker.CheckSelfPermission(PermissionChecker.READ_PHONE_STATE))
          {
            if (PermissionChecker.ShouldShowRequestPermissionRationale(PermissionChecker.READ_PHONE_STATE))
            {
              m_state = STATE.SHOW_RATIONALE;
              m_internalState = INTERNAL_STATE.INIT;
            }
            else
            {
              m_state = STATE.READ_PHONE_STATE;
              m_internalState = INTERNAL_STATE.INIT;
            }               
          }
          // ストレージと電話の状態以外
          else
          {
            // Both permissions are already granted, so the flow goes to INITIALIZE without showing
            // any dialog.
            m_state = STATE.INITIALIZE;
            m_internalState = INTERNAL_STATE.INIT;
          }
        }
        break;
      case STATE.SHOW_RATIONALE:
        showRationale();
        break;
      case STATE.WRITE_EXTERNAL_STORAGE:
        writeExternalStorage();
        break;
      case STATE.READ_PHONE_STATE:
        readPhoneState();
        break;
      case STATE.DETAIL_SETTING:
        detailSetting();
        break;
      case STATE.INITIALIZE:
        {
          if(e_ParentScene != null)
          {
            // Hands control to AppRootScene, whose Update then loads TITLE.
            e_ParentScene.InitializeStart();
          }
          m_state = STATE.IDLE;
          m_internalState = INTERNAL_STATE.INIT;
        }
        break;
    }
  }

  #endregion

  #region Massage

  private void showRationale()
  {
    switch (m_internalState)
    {
    case INTERNAL_STATE.INIT:
      // INIT is left at once, so the dialog appears once. IDLE then waits for OnPositive to set
      // TERM.
      PermissionChecker.RationaleDialog();
      m_internalState = INTERNAL_STATE.IDLE;
      break;
    case INTERNAL_STATE.IDLE:
      break;
    case INTERNAL_STATE.TERM:
      m_state = STATE.WRITE_EXTERNAL_STORAGE;
      m_internalState = INTERNAL_STATE.INIT;
      break;
    }
  }  

  private void writeExternalStorage()
  {
    switch (m_internalState)
    {
    case INTERNAL_STATE.INIT:
      // Checked again here because this step can be reached from the rationale path with storage
      // already granted.
      if (false == PermissionChecker.CheckSelfPermission(PermissionChecker.WRITE_EXTERNAL_STORAGE))
      {
        PermissionChecker.RequestPermissions(PermissionChecker.WRITE_EXTERNAL_STORAGE);
        // Waits until OnPermit sets TERM or NotAllowed switches to DETAIL_SETTING.
        m_internalState = INTERNAL_STATE.IDLE;
      }
      else
      {
        m_state = STATE.READ_PHONE_STATE;
        m_internalState = INTERNAL_STATE.INIT;
      }
      break;
    case INTERNAL_STATE.IDLE:
      break;
    case INTERNAL_STATE.TERM:
      m_state = STATE.READ_PHONE_STATE;
      m_internalState = INTERNAL_STATE.INIT;
      break;
    }
  }  

  private void readPhoneState() 
  {
    switch (m_internalState)
    {
    case INTERNAL_STATE.INIT:
      if (false == PermissionChecker.CheckSelfPermission(PermissionChecker.READ_PHONE_STATE))
      {
        // Same wait as the storage request: OnPermit advances to INITIALIZE, and NotAllowed
        // diverts to DETAIL_SETTING.
        PermissionChecker.RequestPermissions(PermissionChecker.READ_PHONE_STATE);
        m_internalState = INTERNAL_STATE.IDLE;
      }
      else
      {
        m_state = STATE.INITIALIZE;
        m_internalState = INTERNAL_STATE.INIT;
      }
      break;
    case INTERNAL_STATE.IDLE:
      break;
    case INTERNAL_STATE.TERM:
      m_state = STATE.INITIALIZE;
      m_internalState = INTERNAL_STATE.INIT;
      break;
    }
  }

  private void detailSetting()
  {
    switch (m_internalState)
    {
    case INTERNAL_STATE.INIT:
      PermissionChecker.ApplicationSettingDialog();
      m_internalState = INTERNAL_STATE.IDLE;
      break;
    case INTERNAL_STATE.IDLE:
      break;
    case INTERNAL_STATE.TERM:
      // TERM does not advance here, so the flow stops in this step. OnPositive quits the
      // application instead.
      break;
    }
  }

  #endregion

  #region パーミッションダイアログ用

  /// <summary>
  /// Acts only in SHOW_RATIONALE and DETAIL_SETTING, and calls in any other state are ignored.
  /// </summary>
  public void OnPositive()
  {
    UnityEngine.Debug.Log("OnPositive");
    switch (m_state)
    {
    case STATE.SHOW_RATIONALE:
      m_internalState = INTERNAL_STATE.TERM;
      break;
    case STATE.DETAIL_SETTING:
      // Opens the app's detail settings and then quits. The TERM set afterwards has no effect on
      // detailSetting.
      PermissionChecker.ActionApplicationDetailSettings();
      UnityEngine.Application.Quit();
      m_internalState = INTERNAL_STATE.TERM;
      break;
    }
  }

  public void OnPermit()
  {
    UnityEngine.Debug.Log("OnPermit");
    // Sets TERM whatever the current state is, which advances the storage or phone-state step that
    // is waiting in IDLE.
    m_internalState = INTERNAL_STATE.TERM;
  }

  public void NotAllowed()
  {
    UnityEngine.Debug.Log("NotAllowed");
    // Any denial abandons the current step and restarts at the settings dialog, whichever
    // permission was being requested.
    m_state = STATE.DETAIL_SETTING;
    m_internalState = INTERNAL_STATE.INIT;
  }

  #endregion
}
