/// <summary>
/// Runs a one-time clubhouse guide tutorial whose completion is stored as a first-time flag in save
/// data. TutorialCheck starts the sequence at INIT when the flag is unset. TutorialProc is then
/// called each frame and steps INIT, MSG_SET, MSG_WAIT, END: MSG_SET opens a secretary dialog built
/// from the three message keys through SecretaryMessageConcat, and MSG_WAIT waits until the dialog
/// callback sets END. TutorialProc returns true while the tutorial runs, and false once END is
/// handled or if none was started. It never calls SaveTutorialFlag, so the caller must save the
/// flag to keep the tutorial from repeating.
/// </summary>
public class StockyardSceneTutorial
{
    public TutorialSeq m_tutorial_seq;    //現在チュートリアルの処理シーケンス管理用

    private bool m_is_tutorial = false; //チュートリアル中かどうかのフラグ

    private static readonly string[] tutorial_secretary_msg = new string[]
    {
        "MSG_TUTORIAL_S_SECRETARY93000",
        "MSG_TUTORIAL_S_SECRETARY93001",
        "MSG_TUTORIAL_S_SECRETARY93002"
    };

    private static readonly string TUTORIAL_FLAG = "clubhouse_guide_end";   //チュートリアル終了フラグ


    public void SaveTutorialFlag()
    {
        SaveDataManager.Data.m_TutorialEventData.SetFirstFlag(TUTORIAL_FLAG);
    }

    //タイミングが一致するかチェック
    public bool TutorialCheck()
    {
        bool flag = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag(TUTORIAL_FLAG);
        if (flag)
        {
          // チュートリアルは終了している
            m_is_tutorial = false;
            return false;
        }
        else
        {
            // チュートリアル開始
            m_is_tutorial = true;
            m_tutorial_seq = TutorialSeq.INIT;
        }
        return true;
    }

    public bool TutorialProc()
    {
        if (m_is_tutorial == false)
        {
            return false;
        }

        switch (m_tutorial_seq)
        {
            case TutorialSeq.INIT:
                m_tutorial_seq = TutorialSeq.MSG_SET;
                break;
            case TutorialSeq.MSG_SET:
                DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"),
                        GameCommonManager.SecretaryMessageConcat(tutorial_secretary_msg), delegate(Dialog dialog, int result)
                        {
                            m_tutorial_seq = TutorialSeq.END;
                        }, false);
                m_tutorial_seq = TutorialSeq.MSG_WAIT;
                break;
            case TutorialSeq.MSG_WAIT:
                break;
            case TutorialSeq.END:
                m_is_tutorial = false; //チュートリアル終了
                break;
        }

        return m_is_tutorial;
    }


    public enum TutorialSeq
    {
        INIT, //念のためのINITフェイズ
        MSG_SET,
        MSG_WAIT,
        END,
    }
}
