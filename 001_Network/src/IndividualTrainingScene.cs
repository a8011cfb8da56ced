using UnityEngine;
using PlayerAvatar;
using Network;

/// <summary>
/// 選手強化（個人練習）シーン．
/// The player list offers the footballers who can train; the one chosen is kept (the lifting game
/// borrows his avatar, GetAvater, and asks whether the special cost applies, IsSpecialCost). The
/// start sends MessageStartIndividualTraining for the lifting game and, once the server has started
/// it, keeps its game id, transaction key and master hash for the save, and changes to LIFTING.
/// </summary>
public class IndividualTrainingScene : SceneBaseInMenuCommon
{
	// 経験値ウィンドウ
	public IndividualExpWindow	eExpWindow;

	// 選手リスト
	public TrainingPlayerPanelList	e_PlayerList;

	private static IndividualTrainingScene	s_scene;

	// 1回の練習のトレーニングポイント
	private const int			TRAINING_COST = 1;

	// 選択中の選手
	private Player				m_player = null;

	// 選手リストを表示したか
	private bool				m_isListDisp = false;

	// 開始の通信中
	private bool				m_isStartSend = false;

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
		m_isListDisp = false;
		m_isStartSend = false;
		e_PlayerList.SetSelectPlayerCallback(SetPlayer);
		if (eExpWindow != null)
		{
			eExpWindow.ResetParam();
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject);

		// The list is built once the team has been set up.
		if (!m_isListDisp && TeamManager.mInstance.mPlayerTeam.mTeamSetUp)
		{
			e_PlayerList.DispInit();
			m_isListDisp = true;
		}
	}

	/// <summary>
	/// 練習する選手を選ぶ
	/// </summary>
	public void SetPlayer(Player player)
	{
		m_player = player;
		GameStateManager.mIndividualTrainingPlayerId = (int)player.mNumberInTheClub;
		// The experience window shows one training: its cost, level rate 1.0 (in ten-thousandths), rate 1, no club exp.
		eExpWindow.SetParam(player.mNumberInTheClub, TRAINING_COST, 1, 10000, 1, 0, GameStateManager.mUserData.mValue.training_point >= TRAINING_COST, IsSpecialCost(), false);
	}

	/// <summary>
	/// スタートボタン：選んだ選手の個人練習（リフティング）を開始する
	/// </summary>
	public void OnButtonClickStart()
	{
		if (m_player == null || m_isStartSend)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_isStartSend = true;

		GameStateManager.mIndividualTrainingSpecialCostFlag = IsSpecialCost();
		// Each boost item's id while its time runs, else 0 (as the team training sends them).
		UserData user = GameStateManager.mUserData.mValue;
		GameStateManager.mIndividualTrainingClubExpItemId = GameStateManager.IsWithinTheTime(0, string.Empty, user.club_exp_up_time) ? user.club_exp_item_id : 0;
		GameStateManager.mIndividualTrainingFootballerExpItemId = GameStateManager.IsWithinTheTime(0, string.Empty, user.footballer_exp_up_time) ? user.footballer_exp_item_id : 0;
		GameStateManager.mIndividualTrainingGuildPointItemId = GameStateManager.IsWithinTheTime(0, string.Empty, user.guild_point_up_time) ? user.guild_point_item_id : 0;
		new MessageStartIndividualTraining(
			CallbackMessageStartIndividualTraining,
			(int)MiniGame.MenuType.INDIVIDUAL_TRAINING,
			GameStateManager.mIndividualTrainingPlayerId,
			GameStateManager.mIndividualTrainingCoefficeient,
			GameStateManager.mIndividualTrainingClubExpItemId,
			GameStateManager.mIndividualTrainingFootballerExpItemId,
			GameStateManager.mIndividualTrainingGuildPointItemId,
			SceneDefine.GetMessageStartIndividualTrainingMasterVersions(),
			MiniGame.MiniGameManager.GetCampaignScheduleIds()
			).Send();
	}

	// 開始コールバック
	bool CallbackMessageStartIndividualTraining(Core.NetworkMessage message)
	{
		MessageStartIndividualTraining mes = (MessageStartIndividualTraining)message;
		m_isStartSend = false;
		if (mes.IsSuccess)
		{
			// The mini game saves against these; a daily game id of 0 keeps it on the individual flow.
			GameStateManager.mIndividualTrainingGameId = (int)MiniGame.MenuType.INDIVIDUAL_TRAINING;
			GameStateManager.mIndividualTrainingTransactionKey = mes.transaction_key;
			GameStateManager.mDailyTrainingGameId = 0;
			MiniGame.GameManager.Instance().ApplyIndividualTrainingMasterHash(mes.master_versions_hash);

			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LIFTING, true);
			return true;
		}
		if (mes.Status == StatusCode.NOT_ENOUGH_TRAINING_POINT)
		{
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_SHORTAGE02"), BaseDialog.ButtonType.Ok, null, true);
			return true;
		}
		return false;
	}
}
