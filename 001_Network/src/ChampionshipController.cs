/*
 * Plays the award ceremony in the Championship_00 scene and reports back when it ends. Init stores
 * the ceremony settings, resets the progress flags and asks the scene changer to load that scene.
 * Update then polls once per frame: it waits until the scene is loaded and has its
 * Championship_00_Scene component, activates it and starts the ceremony. Once that component
 * reports IsEnd, Update hides and deletes the scene and runs the callback. Awake only registers
 * this controller with the scene changer.
 */
using System;
using UnityEngine;

/// <summary>
/// 表彰式の制御シーン。表彰式のシーン (Championship_00) を読み込み、順位、スタジアム、ユニフォームで
/// 始め、終わったらコールバックを呼ぶ。
/// PART A is the winners' ceremony (trophy and gold medals) and PART B the ceremony of a lower
/// place (medals only); both play in the Championship_00 scene, which tells the place apart.
/// </summary>
public class ChampionshipController : SceneBaseInMenuCommon
{
	public delegate void Callback();

	public enum PART
	{
		A,	// 優勝
		B,	// 入賞
	}

	/// <summary>
	/// トロフィー、メダルの置き場所 (持たせる骨からの位置と向き)
	/// </summary>
	[Serializable]
	public class ChampPosRotData
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	// 表彰式のアニメーションのアセットバンドル
	public static readonly string ANIMATOR_ASSET_NAME = "animator_championship";
	// 順位ごとのトロフィー、メダルのテクスチャ (順位 - 1)
	public static readonly string[] TROPHY_MEDAL_TEX_NAME = { "trophy_medal_01", "trophy_medal_02", "trophy_medal_03", "trophy_medal_04" };

	// 表彰式に並ぶ選手のポジション (0 はキーパー)
	public int[] ePositions = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

	private Callback m_callback;
	private int m_place;
	private PART m_part;
	private int m_stadiumId;
	private string m_comment;
	private FieldGuildUniformItems m_fieldGuildUniform;
	private KeeperGuildUniformItems m_keeperGuildUniform;
	private Championship_00_Scene m_scene;
	/// <summary>
	/// Update does nothing until Init has set m_isInit; m_isEnd then stops it once the ceremony has
	/// finished, so the callback runs at most once per Init.
	/// </summary>
	private bool m_isInit;
	private bool m_isInitEnd;
	private bool m_isEnd;

	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, this);
	}

	/// <summary>
	/// 表彰式を始める。ギルドのユニフォームがあればギルドの表彰式。
	/// </summary>
	public void Init(Callback callback, int place, PART part, int stadium_id, string comment, FieldGuildUniformItems field_guild_uniform, KeeperGuildUniformItems keeper_guild_uniform)
	{
		m_callback = callback;
		m_place = place;
		m_part = part;
		m_stadiumId = stadium_id;
		m_comment = comment;
		m_fieldGuildUniform = field_guild_uniform;
		m_keeperGuildUniform = keeper_guild_uniform;
		// Cleared so that Update cannot use a component left from an earlier ceremony before the
		// new load has finished.
		m_scene = null;
		m_isInit = true;
		m_isInitEnd = false;
		m_isEnd = false;

		SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.CHAMPIONSHIP_00);
	}

	/// <summary>
	/// 表彰式が始まったか
	/// </summary>
	public bool IsInitEnd()
	{
		return m_isInitEnd;
	}

	private void Update()
	{
		if (!m_isInit || m_isEnd)
		{
			return;
		}

		SceneChanger sceneChanger = SceneChanger.Instance;
		if (!m_isInitEnd)
		{
			// Update keeps returning here on later frames until the load completes; there is no
			// time limit.
			if (!sceneChanger.IsLoaded(SceneChanger.SceneName.CHAMPIONSHIP_00))
			{
				return;
			}
			GameObject scene = sceneChanger.GetScene(SceneChanger.SceneName.CHAMPIONSHIP_00);
			m_scene = (scene != null) ? scene.GetComponent<Championship_00_Scene>() : null;
			if (m_scene == null)
			{
				return;
			}

			sceneChanger.SceneSetActive(SceneChanger.SceneName.CHAMPIONSHIP_00, true);
			// A non-null uniform of either kind selects the guild ceremony, so the other uniform
			// may be null.
			if (m_fieldGuildUniform != null || m_keeperGuildUniform != null)
			{
				m_scene.InitChampGuild(m_place, ePositions, m_stadiumId, m_fieldGuildUniform, m_keeperGuildUniform);
			}
			else
			{
				m_scene.InitChamp(m_place, ePositions, m_stadiumId);
			}
			m_isInitEnd = true;
			// Update returns here, so the first IsEnd check runs on the following frame.
			return;
		}

		if (m_scene.IsEnd())
		{
			m_isEnd = true;
			// The scene is hidden and deleted before the callback runs, so the callback does not
			// see it.
			sceneChanger.SceneSetActive(SceneChanger.SceneName.CHAMPIONSHIP_00, false);
			sceneChanger.DeleteScene(SceneChanger.SceneName.CHAMPIONSHIP_00);
			if (m_callback != null)
			{
				m_callback();
			}
		}
	}
}
