using UnityEngine;
using System.Collections.Generic;
using Login;

/// <summary>
/// ログインボーナスのシーン．
/// Shows the login bonuses held in mLoginBonusAll one after another in the bonus window
/// (comeback, daily, consecutive days, then each special and its next prize); a tap on the
/// assistant's window goes on, and after the last one the scene goes to the top screen.
/// </summary>
public class LoginBonusScene : SceneBaseInMenuCommon
{
	// 言語別テクスチャのフォルダ
	private static readonly string RESOURCE_PATH = "Scene/LoginBonus/texture/";

	/// <summary>
	/// 受け取ったログインボーナス（表示したら消す）
	/// </summary>
	public static LoginBonusAll mLoginBonusAll { get; set; }

	/// <summary>
	/// ログイン時に参加中のカップ
	/// </summary>
	public static List<CurrentCup> mEntryCups { get; set; }

	public LoginBonusWindow	eLoginBonusWindow;

	// 表示するボーナスの順番
	private struct Step
	{
		public LoginBonusWindow.BONUS	mode;
		public int						index;
	}

	private List<Step>	m_steps = new List<Step>();
	private int			m_stepIndex = 0;
	private bool		m_isEnd = false;

	/// <summary>
	/// 表示するログインボーナスがあるか（強制チュートリアル後、未受取のボーナス）
	/// </summary>
	public static bool IsContents()
	{
		return GameStateManager.IsUnreceivedLoginBonus
			&& SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
	}

	/// <summary>
	/// 現在の言語のテクスチャ（言語コードのフォルダから）
	/// </summary>
	public static Texture LoadLanguageTexture(string name)
	{
		string lang_code = "ja";
		LanguageData lang = LanguageDataManager.Get((int)SaveDataManager.Data.m_LanguageID);
		if (lang != null)
		{
			lang_code = lang.language_code;
		}
		return Resources.Load<Texture>(RESOURCE_PATH + lang_code + "/" + name);
	}

	/// <summary>
	/// 今日初めてのプレイか（ボーナスが届いたか）
	/// </summary>
	public bool IsTodayFirstPlay()
	{
		return mLoginBonusAll != null && mLoginBonusAll.IsTodayFirstPlay();
	}

	void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LOGIN_BONUS, this);
		ActivateScene(false, false);
	}

	protected override void init()
	{
		base.init();
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.NORETURN_NOFOOTER);
		makeSteps();
		m_stepIndex = 0;
		m_isEnd = false;
	}

	// The bonus window hides its screens when it is enabled, so the first bonus is shown once the
	// scene is active.
	protected override void afterInit()
	{
		base.afterInit();
		showStep();
	}

	protected override void exit()
	{
		eLoginBonusWindow.Exit();
		eLoginBonusWindow.Clear();
		base.exit();
	}

	void Update()
	{
		if (m_isEnd || !eLoginBonusWindow.IsClickAreaSecretary())
		{
			return;
		}
		eLoginBonusWindow.ClearClickAreaSecretary();
		m_stepIndex++;
		showStep();
	}

	// 表示するボーナスを並べる
	private void makeSteps()
	{
		m_steps.Clear();
		LoginBonusAll all = mLoginBonusAll;
		if (all == null)
		{
			return;
		}
		if (all.mComeback != null && all.mComeback.login_comeback_items != null && all.mComeback.login_comeback_items.Count > 0)
		{
			addStep(LoginBonusWindow.BONUS.COMEBACK, 0);
		}
		if (all.mNormal != null && all.mNormal.login_bonus_five_days != null && all.mNormal.login_bonus_five_days.Count > 0)
		{
			addStep(LoginBonusWindow.BONUS.NORMAL, 0);
		}
		if (all.mContinue != null && all.mContinue.login_continues != null)
		{
			for (int i = 0; i < all.mContinue.login_continues.Count; i++)
			{
				addStep(LoginBonusWindow.BONUS.CONTINUES, i);
			}
		}
		if (all.mSpecial != null && all.mSpecial.login_specials != null)
		{
			for (int i = 0; i < all.mSpecial.login_specials.Count; i++)
			{
				addStep(LoginBonusWindow.BONUS.SPECIAL, i);
				if (all.mSpecial.login_specials[i].login_special_next_items != null && all.mSpecial.login_specials[i].login_special_next_items.Count > 0)
				{
					addStep(LoginBonusWindow.BONUS.SPECIAL_NEXT, i);
				}
			}
		}
	}

	private void addStep(LoginBonusWindow.BONUS mode, int index)
	{
		Step step = new Step();
		step.mode = mode;
		step.index = index;
		m_steps.Add(step);
	}

	// 次のボーナスを表示する（なければ受け取り済みにしてトップへ）
	private void showStep()
	{
		if (m_stepIndex >= m_steps.Count)
		{
			m_isEnd = true;
			mLoginBonusAll = null;
			GameStateManager.IsUnreceivedLoginBonus = false;
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
			return;
		}
		Step step = m_steps[m_stepIndex];
		eLoginBonusWindow.InitBonus(step.mode, step.index);
	}
}
