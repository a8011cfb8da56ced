/// <summary>
/// 端末データベースのチェック
/// </summary>
public class DataBaseCheck : BellevoSingletonMonoBehaviour<DataBaseCheck> {
    /// <summary>
    /// Static, so a failure raised through any instance is seen by IsFailed and by the Update poll;
    /// it is cleared only by one of the silent exits below or by pressing OK on the dialog.
    /// </summary>
    static bool m_isFailed = false;
    string m_failedString = string.Empty;
    /// <summary>
    /// Marks the check as failed and builds the dialog text from the text table entry, filling in
    /// the fixed code 25000; the dialog itself is shown later from Update, not here.
    /// </summary>
    public void Failed(){
        m_isFailed = true;
        
        // 固定文言だが、エラーコード対応の為 TextDataManager経由にしておく
        m_failedString = StringUtility.Format( TextDataManager.Change("MSG_MASTERGET_D_ERROR_KEYNOTFOUND") , 25000);
    }
    void Update () {
        failedDialogAndResetGame ();
    }
    /// <summary>
    /// Polled every frame; does nothing until Failed has been called.
    /// </summary>
    void failedDialogAndResetGame () {
        if (m_isFailed) {
            // 初期起動ならば復旧確認を行わず終了する
            if (SceneChanger.Instance.GetNowScene () <= SceneChanger.SceneName.TITLE) {
                // The scene checks compare SceneName values by their order, so they depend on how
                // the enum is declared; in the title or earlier scenes, and in the two ranges
                // below, the flag is dropped without any dialog.
                m_isFailed = false;
                return;
            }
            else if (SceneChanger.Instance.GetNowScene () >= SceneChanger.SceneName.MATCH &&
                         SceneChanger.Instance.GetNowScene () <= SceneChanger.SceneName.PERFORMANCE_VICTORY_POSE) {
                m_isFailed = false;
                return;
            }
            else if (SceneChanger.Instance.GetNowScene () >= SceneChanger.SceneName.JUST_MEET &&
                         SceneChanger.Instance.GetNowScene () <= SceneChanger.SceneName.BONUS_SHOTSAVED) {
                m_isFailed = false;
                return;
            }

            // ロード中ならば消しておく
            if (GameStateManager.GetInstance ().IsActiveLoadingCircle ()) {
                GameStateManager.GetInstance ().SetLoadingCircle (false, true);
            }

            DialogManager dialog_manager = DialogManager.mInstance;
            // If an error dialog is already open the flag stays set, so the check repeats every
            // frame until that dialog is gone.
            if (!dialog_manager.IsExistErrorDialog) {
                dialog_manager.CallAppliDialogError (
                    m_failedString, BaseDialog.ButtonType.Ok, (_dialog, _result) => {
                    // Only this OK handler clears the flag once a dialog has been shown, after
                    // sending the game back to the title.
                    GameStateManager.GotoTitle (false, false);
                    m_isFailed = false;
                }, Network.StatusCode.SUCCESS);
            }
        }
    }
    /// <summary>
    /// チェック関数  未取得に該当データが有る場合、失敗として扱うようにしてゲームを復旧させる流れにする
    /// </summary>
    public static bool IsFailed(){ return m_isFailed; }

}
