/*
 * Lazily created singleton holding the nationality IDs offered as sort filters, ordered by seq;
 * Sort indexes mNationalityID with SettingData.mFilterType after checking it against mCount.
 */
using UnityEngine;
using System.Collections.Generic;


//ソートの国籍数をナショナリティのあるオブジェクトとして保持する
public class SortNationalities : MonoBehaviour{

	private static SortNationalities m_instance = null;
	public static SortNationalities mInstance
	{
		get{ return GetInstance(); }
	}

	//データを取得
	public static SortNationalities GetInstance() { 
		if( m_instance == null ) {
			// First access builds a GameObject under TeamManager's object; AddComponent runs
			// Awake, which sets m_instance, so this same call can return it.
			GameObject obj = new GameObject();
			obj.AddComponent<SortNationalities>();
			obj.name = "SortNationalities";
			obj.transform.SetParent(TeamManager.mInstance.gameObject.transform);
		}
		return m_instance;
	}
	
	//インスタンスの削除
	public static void DestroyManager() {
		if( m_instance == null ) return;
		Destroy( m_instance.gameObject );
		m_instance = null;
	}



	public int[] mNationalityID;
	public int mCount
	{
		get{
			if (mNationalityID != null)return mNationalityID.Length;
			return 0;
		}
	}

	//ナショナリティデータの取得
	private void Awake()
	{
		// A second instance destroys its own GameObject, so only the first keeps the list.
		if( m_instance != null ) {
			Destroy( base.gameObject );
			return;
		}
		m_instance = this;

		getNatinalitiesData ();
	}

	public void OnApplicationQuit() {
		if( m_instance == this ) {
			Destroy( m_instance );
			m_instance = null;
		}
	}

	//ナショナリティの順番にそって国数のリストを作る
	private void getNatinalitiesData()
	{
		List<NationalityData> temp = new List<NationalityData> ();
		foreach(NationalityData data in NationalityDataManager.MakeList()) {
			// Only nationalities with a nonzero sort_flag are included.
			if(data.sort_flag != 0)
				temp.Add(data);
		}
		temp.Sort (ComparePriority);

		mNationalityID = new int[temp.Count];
		for (int i = 0; i < temp.Count; i++) {
			mNationalityID[i] = temp[i].id;
		}
	}

	//ナショナリティ順序の比較
	private static int ComparePriority(NationalityData _a, NationalityData _b)
	{
		// Orders ascending by seq through subtraction.
		return _a.seq - _b.seq;
	}
}
