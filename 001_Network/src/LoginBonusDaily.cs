/*
 * One normal login bonus day: its day number and items, the list starting empty.
 */
using System.Collections.Generic;

/// <summary>
/// 通常ログインボーナスの1日分
/// </summary>
[JsonSerializable]
public class LoginBonusDaily
{
    public int login_day;   //何日目か
    public List<LoginItem> login_bonus_item = new List<LoginItem>();

    public LoginBonusDaily()
    {
        login_bonus_item = new List<LoginItem>();
    }
}
