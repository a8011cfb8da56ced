/// <summary>
/// ログインボーナスの全種類 (サインアップ、ログインの返信から作る)
/// A kind the reply does not carry stays null.
/// </summary>
public class LoginBonusAll
{
    public bool mTodayFirstPlay;        //今日初めてのプレイか (ログインボーナスが届いたか)
    public LoginBonuses mNormal;        //通常
    public LoginSpecials mSpecial;      //スペシャル
    public LoginContinues mContinue;    //連続
    public LoginComebacks mComeback;    //カムバック

    public LoginBonusAll()
    {

    }

    public bool IsTodayFirstPlay()
    {
        return mTodayFirstPlay;
    }
}
