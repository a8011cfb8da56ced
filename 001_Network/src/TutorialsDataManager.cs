/*
 * Loads tutorial step master rows, each naming its next step and optionally carrying a JSON list
 * of award items. TutorialsDataManager keeps a static parameter_name-to-id table, which AfterSetup
 * rebuilds and GetIdFromName fills lazily if it is still empty. GetNextId follows the
 * next_tutorial_id link, and GetAwardList parses get_items into TutorialAwardItem objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DataBase;

// 送信する連想配列の要素
[JsonSerializable]
public class TutorialAwardItem {
	public Int32  	send_to				;	// 送信先
	public Int32  	present_reason_id	;	// プレゼント送信理由
	public Int32	target_type			;	// 対象アイテムタイプ
	public Int32  	target_value		;   // 対象アイテムのID
	public Int32  	cnt			    	;   // 数量（この時点では整数）
}

[Serializable]
public class TutorialsData : DataBasis {
	// メンバ（Reflection使用のため、メンバ名＝FdbMaster上でのカラム名である必要がある）
	public readonly int id;

	public readonly string parameter_name;

	public readonly int next_tutorial_id;
	
	public readonly string get_items;
	


	// newを使わないように封印
	private TutorialsData() {}

	/*
	 *  SerializeHelper対応：デシリアライズ用のコンストラクタ
	 */
	protected TutorialsData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
	}

	/*
	 *  配列としてアイテムを取得する
	 */
	public List<TutorialAwardItem> GetAwardList() {		
		// デフォルトはnullとしておく
		List<TutorialAwardItem> item_list = null;

		if (get_items != null)
		{
			// The decoded JSON must be a list; any other non-null value makes this cast throw.
			IList item_list_json = (IList)MiniJSON.Json.Deserialize(get_items);
			
			if (item_list_json != null) {
			
				// null以外を返却する場合は、最初に生成しておく
				item_list = new List<TutorialAwardItem>();
				
				foreach(IDictionary item_json in item_list_json) {
					// A null or unconvertible element makes the whole result null and discards
					// items already added; an empty JSON array yields an empty list.
					if (item_json == null) {
						return null;
					}
					TutorialAwardItem item;
					if (!JsonHelper.FromJson(item_json, out item)) {
						return null;
					}

					// 格納
					item_list.Add(item);
				}
			}
		}
		return item_list;
	}

}

public class TutorialsDataManager : ManagerBase<TutorialsDataManager, TutorialsData> {

	public TutorialsDataManager():base("tutorials", 1, false, false, false) {
	}

	//NameとIDの相互参照用テーブル
	[NonSerialized]
	public static Dictionary<string, int> m_EventFlagDic = new Dictionary<string, int>();

	// 各MasterData別のセットアップ
	public override void AfterSetup()
	{
		// A fresh table replaces the old one; Dictionary.Add throws if two rows share a
		// parameter_name or one has a null name.
		m_EventFlagDic = new Dictionary<string, int>();
		foreach (TutorialsData data in TutorialsDataManager.AllData)
		{
			m_EventFlagDic.Add(data.parameter_name, data.id );
		}
	}

	public static bool GetNextId( int _id, out int _next_id) {

		bool is_success = false;
		// A result of -1 together with false means the id is not in the master.
		_next_id = -1;

		TutorialsData _TutorialsData = DataBase.ManagerBase<TutorialsDataManager, TutorialsData>.Get(_id);
		if ( _TutorialsData != null ) {
			_next_id = _TutorialsData.next_tutorial_id;
			is_success = true;
		}

		return is_success;
	}
	
	public static int GetIdFromName(string namestr) {
		// The table is filled from AllData here if AfterSetup has not filled it yet; names not in
		// the table return -1.
		if (m_EventFlagDic.Count == 0) {
			foreach (TutorialsData data in TutorialsDataManager.AllData)
			{
				m_EventFlagDic.Add(data.parameter_name, data.id );
			}
		}
		if (m_EventFlagDic.ContainsKey(namestr)) {
			int iNamestr;
			if (m_EventFlagDic.TryGetValue(namestr, out iNamestr)) {
				return iNamestr;
			}
		}
		return -1;
	}
}
