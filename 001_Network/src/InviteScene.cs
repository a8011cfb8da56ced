/*
 * Runs the invite scene and picks which of three panels to show from the player's level and
 * whether InviteManager holds a teacher. init loads three master tables only when they are empty,
 * and exit resets them. ChangeWindowStart starts a fade-out, and Update waits for it to finish,
 * calls changeWindow to swap between teacher search and teacher-and-student, then fades back in.
 * On a visit before the assistant flag is set, a one-time secretary message is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteScene : SceneBaseInMenuCommon {
	public TeacherSearch e_TeacherSearch;
	public TeacherAndStudent e_TeacherAndStudent;
	public DiscipleWanted e_DiscipleWanted;

	private readonly string[] TUTORIAL_MESSAGE_TBL = {
		"MSG_TUTORIAL_S_SECRETARY10070",
		"MSG_TUTORIAL_S_SECRETARY10071",
	};

	private bool m_isChangeWindow;

	private enum State {
		NONE,
		FADE_OUT_WAIT,
	};
	private State m_State;

	void Awake() {
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.INVITE, this);
		ActivateScene(false, false);

		// 初期化
		if (e_TeacherSearch != null) {
			e_TeacherSearch.gameObject.SetActive(false);
		}
		if (e_TeacherAndStudent != null) {
			e_TeacherAndStudent.gameObject.SetActive(false);
		}
		if (e_DiscipleWanted != null) { 
			e_DiscipleWanted.gameObject.SetActive(false);
		}
		// プレーヤー情報
		UserData userData = GameStateManager.mUserData.mValue;
		// A level at or below LIMIT_DISCIPLE_LEVEL uses the disciple side: TeacherAndStudent if a
		// teacher is stored, else TeacherSearch. For example, with a limit of 10, level 10 still
		// gets the disciple side and level 11 gets DiscipleWanted.
		if (userData.level <= GameConstantDataManager.Get("LIMIT_DISCIPLE_LEVEL").intValue) {
			if (InviteManager.Instance.mTeacherUser != null) {
				if (e_TeacherAndStudent != null) {
					e_TeacherAndStudent.gameObject.SetActive(true);
				}
			} else {
				if (e_TeacherSearch != null) {
					e_TeacherSearch.gameObject.SetActive(true);
				}
			}
		} else {
			if (e_DiscipleWanted != null) {
				e_DiscipleWanted.gameObject.SetActive(true);
			}
		}
	}

	// Use this for initialization
	void Start() {
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
		MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);

		// 秘書の吹き出し設定
		// 秘書起動フラグを取得
		bool open_assistant_flag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
		// The flag is set and saved when the secretary dialog closes, so later visits skip it.
		if (!open_assistant_flag) {
			// 一言程度のアドバイス
			openSecretary();
			return;
		}
	}

	protected override void init() {
		base.init();

		// 称号データ読み込み
		if (DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>.Count == 0) {
			DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>.Instance.Load(-1);
		}
		// WebViewUrlデータ読み込み
		if (DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Count == 0) {
			DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Load();
		}
		// 監督プレイ画面で必要なデータを読み込み
		if (DataBase.ManagerBase<NickNameDataManager, NickNameData>.Count == 0) {
			DataBase.ManagerBase<NickNameDataManager, NickNameData>.Instance.Load(-1);
		}
	}

	protected override void exit() {
		base.exit();

		// 称号データリセット
		if (DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>.IsExistInstance) {
			DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>.Instance.Reset();
		}
		// WebViewUrlデータリセット
		if (DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.IsExistInstance) {
			DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Reset();
		}
		// 監督プレイ画面で必要なデータをリセット
		if (DataBase.ManagerBase<NickNameDataManager, NickNameData>.IsExistInstance) {
			DataBase.ManagerBase<NickNameDataManager, NickNameData>.Instance.Reset();
		}
		// 秘書の吹き出し設定
		// 秘書起動フラグを取得
		bool open_assistant_flag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
		// 全体チュートリアル完了フラグ
		bool compulsory_end_flag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
		// 秘書起動後で全体チュートリアル終了してない場合
		if (open_assistant_flag && !compulsory_end_flag) {
			TopScene.Instance.GetTopSceneTutorialInstance().SetOnlyTapCursol(true);
		}
	}

	// Update is called once per frame
	void Update() {
		if (m_isChangeWindow) {
			switch (m_State) {
			case State.FADE_OUT_WAIT:
				// While the fade runs, this returns early, which also skips back-button handling
				// for those frames.
				if (Fader.Instance.IsFade()) {
					return;
				}
				// The window is swapped while the screen is faded out, and the fade-in starts only
				// after the swap.
				changeWindow();
				m_isChangeWindow = false;
				m_State = State.NONE;
				Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f);
				break;
			}
		}

		// バックボタン処理
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

	public void ChangeWindowStart() {
		m_isChangeWindow = true;
		m_State = State.FADE_OUT_WAIT;
		Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f);
	}

	/// <summary>
	/// Uses the same level and teacher rule as Awake but only switches between TeacherSearch and
	/// TeacherAndStudent. DiscipleWanted is never touched, and nothing changes unless both of those
	/// references are set.
	/// </summary>
	void changeWindow() {
		bool bIsTeacherAndStudent = false;
		UserData userData = GameStateManager.mUserData.mValue;
		if (userData.level <= GameConstantDataManager.Get("LIMIT_DISCIPLE_LEVEL").intValue) {
			if (InviteManager.Instance.mTeacherUser != null) {
				bIsTeacherAndStudent = true;
			}
		}
		if (e_TeacherSearch != null && e_TeacherAndStudent != null) {
			e_TeacherSearch.gameObject.SetActive(!bIsTeacherAndStudent);
			// TeacherSearchのみ個別にInit
			if (e_TeacherSearch.IsInit() && !bIsTeacherAndStudent) {
				e_TeacherSearch.Init();
			}
			e_TeacherAndStudent.gameObject.SetActive(bIsTeacherAndStudent);
			// TeacherAndStudentのみ個別にInit
			if (e_TeacherAndStudent.IsInit() && bIsTeacherAndStudent) {
				e_TeacherAndStudent.Init();
			}
		}
	}

	// 秘書呼び出し
	void openSecretary() {
		// The callback sets the assistant flag and sends the save data, which is what Start checks
		// on later visits.
		DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"), GameCommonManager.SecretaryMessageConcat(TUTORIAL_MESSAGE_TBL), delegate(Dialog dialog, int result) {
			SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_ASSISTANT_OPEN");
			SaveDataManager.Data.m_TutorialEventData.SendUserSaveData();
		});
	}
}
