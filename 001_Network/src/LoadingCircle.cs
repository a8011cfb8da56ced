using UnityEngine;
using UnityEngine.UI;

public class LoadingCircle : MonoBehaviour
{
	public Text e_percentText;

	//シングルトンなモノなので
	private static LoadingCircle m_instance;
	/** PrefabName*/
	private static readonly string PREFAB_NAME = "Common/GUI/LoadingCircle";

	/**
	 * アクセッサー(get)
	 * 
	 * @return Instance
	 */
	public static LoadingCircle Instance {
		get {
			// Instantiating the prefab runs Awake, which sets m_instance before the getter returns
			// it.
			if (m_instance == null) {
				//リソースをロードし
				Object resource = Resources.Load (PREFAB_NAME);
				//リソースを複製
				Instantiate (resource);
			}		

			return m_instance;
		}
	}

	/// <summary>
	/// ロード中表示中の％表示のアクティブ化を行うフラグ
	/// </summary>
	/// <param name="flg">有効化を行う場合はtrue。無効の場合はfalse。</param>
	public void SetProgressActive (bool flg)
	{
		e_percentText.gameObject.SetActive (flg);
	}

	/// <summary>
	/// 進捗度の割合を記す処理。
	/// </summary>
	/// <param name="percent">Percent.</param>
	public void SetProgress(int percent)
	{
		// The localized format gets the percent as argument 0.
		e_percentText.text = string.Format(TextDataManager.Change("MSG_LOADING_T_PERCENT"), percent);
	}

	// Use this for initialization
	void Awake ()
	{
		//インスタンスが既に存在する時
		if (m_instance != null) {
			//重複したインスタンスを削除
			Destroy (this.gameObject);
			// A second copy destroys itself, so only the first instance survives across scenes.
			return;
		}
		//インスタンスを削除対象から外す
		DontDestroyOnLoad (this.gameObject);

		//インスタンスのセット
		m_instance = this;
	}
}
