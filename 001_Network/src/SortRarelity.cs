using UnityEngine;
using System;


//ソートのレアリティフィルタの選択肢を保持する
public class SortRarelity : MonoBehaviour{

	/// <summary>
	/// The choices in display order: for each rarity (star count) from 1 to 7, "that rarity or
	/// more" and then "that rarity or less". The filter's mFilterType is this value.
	/// </summary>
	public enum Code
	{
		Over1,		//★1以上
		Under1,		//★1以下
		Over2,		//★2以上
		Under2,		//★2以下
		Over3,		//★3以上
		Under3,		//★3以下
		Over4,		//★4以上
		Under4,		//★4以下
		Over5,		//★5以上
		Under5,		//★5以下
		Over6,		//★6以上
		Under6,		//★6以下
		Over7,		//★7以上
		Under7,		//★7以下
	}

	private static SortRarelity m_instance = null;
	public static SortRarelity mInstance
	{
		get{ return GetInstance(); }
	}

	//データを取得
	public static SortRarelity GetInstance() { 
		if( m_instance == null ) {
			GameObject obj = new GameObject();
			obj.AddComponent<SortRarelity>();
			obj.name = "SortRarelity";
			// Parented under the team manager so it shares that object's lifetime.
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

	//以上かどうか（falseなら以下）
	public static bool IsOver(Code _code)
	{
		return ((int)_code % 2) == 0;
	}

	//基準のレアリティ（★の数）
	public static int GetBaseRarelity(Code _code)
	{
		// Two choices per rarity, e.g. Under3 (5) gives 5 / 2 + 1 = 3.
		return (int)_code / 2 + 1;
	}


	/// <summary>
	/// The value the server filters by for each choice, indexed by Code: the code numbered from 1,
	/// so that it carries both the base rarity and the direction.
	/// </summary>
	public int[] mRarelityID;

	private void Awake()
	{
		if( m_instance != null ) {
			// A second copy destroys itself, so there is only ever one live instance.
			Destroy( base.gameObject );
			return;
		}
		m_instance = this;

		getRarelityData ();
	}

	public void OnApplicationQuit() {
		if( m_instance == this ) {
			Destroy( m_instance );
			m_instance = null;
		}
	}

	//選択肢の順にサーバーに送る値のリストを作る
	private void getRarelityData()
	{
		Array codes = Enum.GetValues(typeof(Code));
		mRarelityID = new int[codes.Length];
		for (int i = 0; i < codes.Length; i++) {
			mRarelityID[i] = (int)codes.GetValue(i) + 1;
		}
	}
}
