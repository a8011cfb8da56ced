using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ログインボーナスでもらえるもの
/// </summary>
[JsonSerializable]
public class LoginItem
{
    public int target_type;     //種類 (GameConstant の TARGET_TYPE_*)
    public int target_value;    //選手ID、アイテムIDなど
    public int cnt;             //数

    public LoginItem()
    {

    }

    /// <summary>
    /// Reads the item list under key into list. A missing key or an entry that is not a valid item
    /// gives false and leaves list as it was; a null value gives true with an empty list.
    /// </summary>
    public static bool JsonDeserializeArray(IDictionary data, string key, ref List<LoginItem> list)
    {
        List<object> itemsJsonData = null;
        if (!Core.NetworkMessage.GetPacketParam<List<object>>(data, key, out itemsJsonData))
        {
            return false;
        }
        List<LoginItem> items = new List<LoginItem>();
        if (itemsJsonData != null)
        {
            foreach (object itemJsonData in itemsJsonData)
            {
                LoginItem item;
                if (!JsonHelper.FromJson<LoginItem>(itemJsonData as IDictionary, out item) || item == null)
                {
                    return false;
                }
                items.Add(item);
            }
        }
        list = items;
        return true;
    }
}
