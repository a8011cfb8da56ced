using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// スカウト演出の2D表示（結果の選手・アイテム）．
/// Shown over the 3D parts B and C: Init names what was scouted, SetTime delays its appearance.
/// The scene deletes itself when it is turned off after SuicidePermit.
/// </summary>
public class ScoutDirector2DScene : SceneBase
{
	/// <summary>
	/// 選手の表示．Reports once its texts and picture are laid out.
	/// </summary>
	public class PlayerView : MonoBehaviour
	{
		public Text		eName;

		private bool			m_isLayouted = false;
		private Action<bool>	m_layoutedCallback = null;

		public void Set(string name)
		{
			m_isLayouted = false;
			if (eName != null)
			{
				eName.text = name;
			}
			m_isLayouted = true;
			if (m_layoutedCallback != null)
			{
				m_layoutedCallback(true);
			}
		}

		public void Clear()
		{
			m_isLayouted = false;
			m_layoutedCallback = null;
		}

		/// <summary>
		/// Called with true once the view is laid out (at once if it already is).
		/// </summary>
		public void SetLayoutedCallback(Action<bool> callback)
		{
			m_layoutedCallback = callback;
			if (m_isLayouted)
			{
				m_layoutedCallback(true);
			}
		}
	}

	// 選手表示
	public PlayerView	ePlayer;
	// アイテム表示
	public GameObject	eItem;
	public Text			eItemName;
	// 演出の背景（Init の effect 順）
	public GameObject[]	eEffect;

	private float		m_time = 0.0f;		// 表示までの時間
	private bool		m_isDisp = false;
	private bool		m_destroy = false;

	void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.SCOUT_DIRECTOR_2D, this);
		ActivateScene(false, false);
	}

	/// <summary>
	/// 表示を消す
	/// </summary>
	public void Clear()
	{
		m_isDisp = false;
		m_time = 0.0f;
		ePlayer.Clear();
		ePlayer.gameObject.SetActive(false);
		eItem.SetActive(false);
		foreach (GameObject effect in eEffect)
		{
			effect.SetActive(false);
		}
	}

	/// <summary>
	/// 表示内容：スカウト結果の種類と値、演出の種類
	/// </summary>
	public void Init(int target_type, int target_value, int effect)
	{
		Clear();
		for (int i = 0; i < eEffect.Length; i++)
		{
			eEffect[i].SetActive(i == effect);
		}

		if (target_type == ScoutScene.TargetTypePcFootballer)
		{
			ePlayer.gameObject.SetActive(true);
			ePlayer.Set(PcFootballerDataManager.Get(target_value).name);
		}
		else if (target_type == ScoutScene.TargetTypeMaxFootballer)
		{
			ePlayer.gameObject.SetActive(true);
			ePlayer.Set(PcFootballerDataManager.Get(MaxFootballerDataManager.Get(target_value).pc_footballer_id).name);
		}
		else
		{
			eItem.SetActive(true);
			if (eItemName != null)
			{
				eItemName.text = GameCommonManager.GetItemName(target_value);
			}
		}
		// Shown only once SetTime's time has passed.
		setDisp(false);
	}

	/// <summary>
	/// 表示までの時間（秒）
	/// </summary>
	public void SetTime(float time)
	{
		m_time = time;
		if (m_time <= 0.0f)
		{
			setDisp(true);
		}
	}

	/// <summary>
	/// 次に非表示になった時にシーンを削除する
	/// </summary>
	public void SuicidePermit()
	{
		m_destroy = true;
	}

	void Update()
	{
		if (m_isDisp == false && m_time > 0.0f)
		{
			m_time -= Time.deltaTime;
			if (m_time <= 0.0f)
			{
				setDisp(true);
			}
		}
	}

	public override void SetActive(bool active)
	{
		base.SetActive(active);

		// 解散処理
		if (!active && m_destroy)
		{
			m_destroy = false;
			SceneChanger.Instance.DeleteScene(SceneChanger.SceneName.SCOUT_DIRECTOR_2D);
		}
	}

	private void setDisp(bool disp)
	{
		m_isDisp = disp;
		CanvasGroup group = GetComponent<CanvasGroup>();
		if (group != null)
		{
			group.alpha = disp ? 1.0f : 0.0f;
		}
	}
}
