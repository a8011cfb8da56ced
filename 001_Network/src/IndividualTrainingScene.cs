using UnityEngine;
using PlayerAvatar;

/// <summary>
/// 選手強化（個人練習）シーン．
/// The scene keeps the player chosen for training; the lifting game borrows that player's avatar
/// (GetAvater) and asks whether the special cost applies (IsSpecialCost).
/// </summary>
public class IndividualTrainingScene : SceneBaseInMenuCommon
{
	// 経験値ウィンドウ
	public IndividualExpWindow	eExpWindow;

	private static IndividualTrainingScene	s_scene;

	// 選択中の選手
	private Player				m_player = null;

	/// <summary>
	/// The chosen player's avatar, or null while the scene is not loaded or no player is chosen.
	/// </summary>
	public static AvatarController GetAvater()
	{
		if (s_scene == null || s_scene.m_player == null)
		{
			return null;
		}
		return s_scene.m_player.gameObject.GetComponent<AvatarController>();
	}

	/// <summary>
	/// 特別トレーニング（訓練場強化）のコストが適用されるか：キャンペーン開催中
	/// </summary>
	public static bool IsSpecialCost()
	{
		return CampaignSchedulesDataManager.IsOpeningCampaign(GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_COST_UP").intValue);
	}

	void Awake()
	{
		s_scene = this;
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.INDIVIDUAL_TRAINING, this);
		ActivateScene(false, false);
	}

	void OnDestroy()
	{
		if (s_scene == this)
		{
			s_scene = null;
		}
	}

	protected override void init()
	{
		base.init();
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
		m_player = null;
		if (eExpWindow != null)
		{
			eExpWindow.ResetParam();
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

	/// <summary>
	/// 練習する選手を選ぶ
	/// </summary>
	public void SetPlayer(Player player)
	{
		m_player = player;
		GameStateManager.mIndividualTrainingPlayerId = (int)player.mNumberInTheClub;
	}
}
