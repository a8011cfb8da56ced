using UnityEngine;
using UnityEngine.UI;
using Network;
using MiniGame;

/// <summary>
/// 日替わりトレーニングシーン．
/// Shows the day's game (GetDailyTraining's daily_training_game_type, kept by the training menu as
/// GameStateManager.mDailyTrainingGameId: a MiniGame.MenuType value, as FreeKickScene's own
/// minigame type is DAILY_FLICK's) with the day's total and best points. The start sends
/// MessageStartDailyTraining and, once the server has started the game, keeps its transaction key
/// and master hash for the save and changes to the game's scene; its MiniGameManager plays the
/// daily flow and comes back here.
/// </summary>
public class DailyTrainingScene : SceneBaseInMenuCommon
{
	// 今日のゲーム名
	public Text		e_GameNameText;
	// 今日の合計ポイント
	public Text		e_TotalPointText;
	// 今日の最高ポイント
	public Text		e_MaxPointText;

	// ゲームの種類 (MenuType) ごとのシーンと名前
	private static readonly SceneChanger.SceneName[] GAME_SCENE_TBL =
	{
		SceneChanger.SceneName.INVALID,		// NONE
		SceneChanger.SceneName.INVALID,		// TRAINING
		SceneChanger.SceneName.JUST_MEET,	// DAILY_SHOT
		SceneChanger.SceneName.HARD_CHASER,	// DAILY_HARDCHASER
		SceneChanger.SceneName.FREE_KICK,	// DAILY_FLICK
		SceneChanger.SceneName.INVALID,		// DAILY_KEEP
		SceneChanger.SceneName.INVALID,		// DAILY_LIFTING
	};

	private static readonly string[] GAME_NAME_TBL =
	{
		null,
		null,
		"MSG_DAILY_T_GAME_SHOT",
		"MSG_DAILY_T_GAME_HARDCHASER",
		"MSG_DAILY_T_GAME_FLICK",
		"MSG_DAILY_T_GAME_KEEP",
		"MSG_DAILY_T_GAME_LIFTING",
	};

	// 開始の通信中
	private bool	m_isStartSend = false;

	void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.DAILY_TRAINING, this);
		ActivateScene(false, false);
	}

	protected override void init()
	{
		base.init();
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
		m_isStartSend = false;

		int game = GameStateManager.mDailyTrainingGameId;
		e_GameNameText.text = (game > 0 && game < GAME_NAME_TBL.Length) ? TextDataManager.Change(GAME_NAME_TBL[game]) : string.Empty;
		e_TotalPointText.text = string.Format(TextDataManager.Change("MSG_DAILY_T_TOTAL_POINT"), GameStateManager.mDailyTrainingTotalPoint);
		e_MaxPointText.text = string.Format(TextDataManager.Change("MSG_DAILY_T_MAX_POINT"), GameStateManager.mDailyTrainingMaxPoint);
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

	/// <summary>
	/// 今日のゲームのシーン (コードの無いゲームは INVALID)
	/// </summary>
	private static SceneChanger.SceneName GetGameScene()
	{
		int game = GameStateManager.mDailyTrainingGameId;
		return (game > 0 && game < GAME_SCENE_TBL.Length) ? GAME_SCENE_TBL[game] : SceneChanger.SceneName.INVALID;
	}

	/// <summary>
	/// スタートボタン：今日のゲームを開始する
	/// </summary>
	public void OnButtonClickStart()
	{
		if (m_isStartSend || GetGameScene() == SceneChanger.SceneName.INVALID)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_isStartSend = true;

		new MessageStartDailyTraining(
			CallbackMessageStartDailyTraining,
			GameStateManager.mDailyTrainingGameId,
			SceneDefine.GetMessageStartDailyTrainingMasterVersions(),
			MiniGameManager.GetCampaignScheduleIds()
			).Send();
	}

	// 開始コールバック
	bool CallbackMessageStartDailyTraining(Core.NetworkMessage message)
	{
		MessageStartDailyTraining mes = (MessageStartDailyTraining)message;
		m_isStartSend = false;
		if (mes.IsSuccess)
		{
			// The mini game saves against these; an individual game id of 0 keeps it on the daily flow.
			GameStateManager.mDailyTrainingTransactionKey = mes.transaction_key;
			GameStateManager.mIndividualTrainingGameId = 0;
			GameManager.Instance().ApplyDailyTrainingMasterHash(mes.master_versions_hash);

			SceneChanger.Instance.SceneChange(GetGameScene(), true);
			return true;
		}
		if (mes.Status == StatusCode.INVALID_REQUEST_BODY)
		{
			// The day's game has changed (as MiniGameManager reads this status).
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_DAILY_D_SCHEDULEUPDATE"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
				SceneChanger.Instance.GotoPrevScene();
			}, true);
			return true;
		}
		return false;
	}
}
