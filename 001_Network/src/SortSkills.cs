using UnityEngine;
using System.Collections.Generic;


//ソートのスキルフィルタの選択肢（スキルロジック）を保持する
public class SortSkills : MonoBehaviour{

	/// <summary>
	/// ID of the last choice, which stands for every special skill (a skill whose skill_id differs
	/// from its skill_logic_id) rather than for one logic; no logic id is below 1.
	/// </summary>
	private const int ESPECIAL_SKILL_ID = 0;

	private static SortSkills m_instance = null;
	public static SortSkills mInstance
	{
		get{ return GetInstance(); }
	}

	//データを取得
	public static SortSkills GetInstance() { 
		if( m_instance == null ) {
			GameObject obj = new GameObject();
			obj.AddComponent<SortSkills>();
			obj.name = "SortSkills";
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



	//選択肢の順のスキルロジックID（最後は特殊スキル）
	public int[] mSkillID;
	//選択肢の順のスキルロジックのseq（最後は特殊スキルの0）
	private int[] m_seq;
	public int mCount
	{
		get{
			if (mSkillID != null)return mSkillID.Length;
			return 0;
		}
	}

	//スキルロジックデータの取得
	private void Awake()
	{
		if( m_instance != null ) {
			// A second copy destroys itself, so there is only ever one live instance.
			Destroy( base.gameObject );
			return;
		}
		m_instance = this;

		getSkillsData ();
	}

	public void OnApplicationQuit() {
		if( m_instance == this ) {
			Destroy( m_instance );
			m_instance = null;
		}
	}

	//特殊スキルの選択肢のID
	public int GetEspecialSkillID()
	{
		return ESPECIAL_SKILL_ID;
	}

	/// <summary>
	/// seq of the choice at _index, the value the server filters by; null past the last choice.
	/// </summary>
	public int? GetSkillSeqID(int _index)
	{
		if (_index < 0 || _index >= mCount)return null;
		return m_seq[_index];
	}

	//スキルロジックの順番にそってスキルのリストを作る
	private void getSkillsData()
	{
		List<SkillLogicIdData> temp = new List<SkillLogicIdData> (SkillLogicIdDataManager.AllData);
		temp.Sort (ComparePriority);

		// One choice per skill logic, then the special-skill choice at the end.
		mSkillID = new int[temp.Count + 1];
		m_seq = new int[temp.Count + 1];
		for (int i = 0; i < temp.Count; i++) {
			mSkillID[i] = temp[i].id;
			m_seq[i] = temp[i].seq;
		}
		mSkillID[temp.Count] = ESPECIAL_SKILL_ID;
		m_seq[temp.Count] = 0;
	}

	//スキルロジック順序の比較
	private static int ComparePriority(SkillLogicIdData _a, SkillLogicIdData _b)
	{
		// Higher seq first, as the master orders the skill logics.
		return _b.seq - _a.seq;
	}
}
