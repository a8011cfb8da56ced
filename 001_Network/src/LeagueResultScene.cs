/*
 * Runs the career result screen shown after a league or area finishes. On init it picks one
 * opening flow from the cached CareerDataManager results: a championship sub-scene for a
 * first-place league end, a league or area result animation, or a raid boss intro. The button
 * handlers then chain league result, league drop items, area result and area drop items, and each
 * one checks the results again to pick the next step. Update runs two sub-flows: the championship
 * scene lifecycle, and a raid intro of three animations that a touch can skip. Tutorial secretary
 * dialogs chain through their OK callbacks and share m_textIndex as a cursor.
 */
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene registers itself with SceneChanger in Awake and is set up through the init/exit
/// overrides of its base class.
/// </summary>
public class LeagueResultScene : SceneBaseInMenuCommon
{
	/// <summary>
	/// The next screen chosen by the button handlers; only LEAGUE_DROP_ITEM, AREA_RESULT,
	/// CAREER_RAID and CAREER_TOP are ever selected here.
	/// </summary>
	public enum Pattern
	{
		ADVANCE,
		CHAMPIONSHIP,
		LEAGUE_RESULT,
		LEAGUE_DROP_ITEM,
		AREA_RESULT,
		AREA_DROP_ITEM,
		FEATURE_RELEASE,
		LEAGUE_RESULT_WAIT,
		CAREER_RAID,
		CAREER_TOP
	}

	/// <summary>
	/// Progress of the championship sub-scene. MAX is the idle value: it is the initial value and
	/// is restored after END, so updateChampionship does nothing in it.
	/// </summary>
	private enum ChampionshipState
	{
		START,
		WAIT,
		END,
		MAX
	}

	/// <summary>
	/// Drives Update. The raid states run in order RAID_IN_WAIT, RAID_TELOP_START_WAIT,
	/// RAID_TELOP_WAIT, RAID_WAIT and then back to WAIT.
	/// </summary>
	public enum State
	{
		WAIT,
		CHAMPION_WAIT,
		FADE_WAIT,
		RAID_IN_WAIT,
		RAID_TELOP_START_WAIT,
		RAID_TELOP_WAIT,
		RAID_WAIT
	}

	private static float RAID_TELOP_WAIT_TIME;

	private static int TUTORIAL_SENIOR_LEAGUE_ID;

	private static int TUTORIAL_ACADEMY_LEAGUE_ID;

	private static int TUTORIAL_EXCELLENCE_LEAGUE_ID;

	private static int TUTORIAL_ARGENTINA_LEAGUE_ID;

	public GameObject eBackGround;

	public LeagueDropItem eLeagueDropItem;

	public LeagueResultWait eLeagueResultWait;

	public GameObject eCareerRaid;

	public GameObject eCareerRaidPanel;

	public Text eCareerRaidText;

	public Text eCareerRaidLevelText;

	public GameObject eCareerRaidEmblem;

	public GameObject eCareerRaidButton;

	public GameObject eRaidBossIn;

	public RaidBossPlayer eRaidModel;

	public GameObject eRaidModelDummy;

	public Text eTitleText;

	public Text e_SkipText;

	public Animator eRaidBossInAnim;

	public AnimationControler eRaidBossInAnimCtrl;

	public Animator eRaidAnim;

	public AnimationControler eRaidAnimCtrl;

	public Animator eRaidBossNameAnim;

	public AnimationControler eRaidBossNameAnimCtrl;

	/// <summary>
	/// Countdown in seconds for RAID_TELOP_START_WAIT, set to 5 when the boss-in animation
	/// finishes.
	/// </summary>
	private float m_timer;

	public string e_AnimationName;

	public Animator e_Animator;

	/// <summary>
	/// Once set, raidUpdate stops calling OnButtonClickCareerRaid on later frames while the scene
	/// change is under way.
	/// </summary>
	private bool m_isRaidSkip;

	/// <summary>
	/// Controller found in the loaded championship scene; null until first found, and cleared again
	/// at END.
	/// </summary>
	private ChampionshipController m_championshipCtrl;

	private ChampionshipState m_championshipState = ChampionshipState.MAX;

	private State m_state;

	/// <summary>
	/// Shared cursor into the message list of whichever secretary dialog chain is running; each
	/// chain resets it to 0 before handing over to the next one.
	/// </summary>
	private int m_textIndex;

	/// <summary>
	/// Registers under LEAGUE_RESULT and starts deactivated; the real raid model is shown and its
	/// dummy hidden.
	/// </summary>
	private void Awake()
	{
		SceneChanger instance = SceneChanger.Instance;
		instance.SetSceneObject(SceneChanger.SceneName.LEAGUE_RESULT, this);
		ActivateScene(false, false);
		eRaidModel.gameObject.SetActive(true);
		eRaidModelDummy.SetActive(false);
	}

	/// <summary>
	/// Swaps in an animator controller from the career asset bundle. If the path or animation name
	/// is empty, or the bundle, the asset or e_Animator is missing, the animator keeps its current
	/// controller.
	/// </summary>
	private void Start()
	{
		if (!string.IsNullOrEmpty(CareerDataManager.ASSET_BUNDLE_PATH) && !string.IsNullOrEmpty(e_AnimationName))
		{
			AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(CareerDataManager.ASSET_BUNDLE_PATH);
			if (assetBundle != null)
			{
				RuntimeAnimatorController runtimeAnimatorController = assetBundle.LoadAsset(e_AnimationName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
				if (runtimeAnimatorController != null && e_Animator != null)
				{
					e_Animator.runtimeAnimatorController = runtimeAnimatorController;
					// Rebind re-binds the animator so the newly assigned controller takes effect.
					e_Animator.Rebind();
				}
			}
		}
	}

	/// <summary>
	/// True only when no league result is pending, the league is not a raid, and the previous
	/// career league was an official game.
	/// </summary>
	private bool isLeagueEnd()
	{
		if (CareerDataManager.Instance.mUserCareerLeagueResult != null || CareerDataManager.Instance.IsLeagueRaid())
		{
			return false;
		}
		if (!CareerDataManager.Instance.IsPrevCareerLeagueOfficalGame())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A championship means a ranking of exactly 1.
	/// </summary>
	private bool isChampionship()
	{
		int myRanking = CareerDataManager.Instance.GetMyRanking();
		if (myRanking == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// First checks for any league award with bonus items. Otherwise it parses the current league's
	/// entry_award_items JSON. The loop stops at the first entry that is null, fails to parse, or
	/// parses to a non-null AwardItem. For example, an empty list "[]" gives false.
	/// </summary>
	private bool isLeagueDrop()
	{
		if (CareerDataManager.Instance.mResultLeagueAwards != null && CareerDataManager.Instance.mResultLeagueAwards.Count > 0)
		{
			foreach (ResultCareerAward current in CareerDataManager.Instance.mResultLeagueAwards)
			{
				if (current != null && current.result_bonus_item != null && current.result_bonus_item.Count > 0)
				{
					return true;
				}
			}
		}
		// A league id of 0 or less skips the lookup and gives false.
		if (CareerDataManager.Instance.GetLeagueId() > 0)
		{
			int leagueId = CareerDataManager.Instance.GetLeagueId();
			CareerLeaguesData[] array = CareerLeaguesDataManager.MakeListAll();
			CareerLeaguesData[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				CareerLeaguesData careerLeaguesData = array2[i];
				if (careerLeaguesData.id == leagueId)
				{
					if (careerLeaguesData.entry_award_items != null)
					{
						IList list = Json.Deserialize(careerLeaguesData.entry_award_items) as IList;
						if (list != null)
						{
							foreach (IDictionary current2 in list)
							{
								if (current2 == null)
								{
									return false;
								}
								AwardItem awardItem;
								if (!JsonHelper.FromJson<AwardItem>(current2, out awardItem, null))
								{
									return false;
								}
								if (awardItem != null)
								{
									return true;
								}
							}
						}
					}
					// Only the first league with a matching id is checked.
					break;
				}
			}
		}
		return false;
	}

	private bool isAreaUpdate()
	{
		if (CareerDataManager.Instance.mResultAreaAwards != null && CareerDataManager.Instance.mResultAreaAwards.Count > 0)
		{
			return true;
		}
		return false;
	}

	private bool isCareerRaid()
	{
		if (CareerDataManager.Instance.IsLeagueRaid())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Resets both child panels before init picks a flow.
	/// </summary>
	private void allInit()
	{
		eLeagueDropItem.Init();
		eLeagueResultWait.Init();
	}

	/// <summary>
	/// Opening flows in priority order: league end (championship or league result), then area
	/// update, then raid. If none applies, only the background is shown.
	/// </summary>
	protected override void init()
	{
		base.init();
		eBackGround.SetActive(true);
		eLeagueDropItem.gameObject.SetActive(false);
		eLeagueResultWait.gameObject.SetActive(false);
		eCareerRaid.SetActive(false);
		Sound.Play(Sound.BGM.ID_005, true);
		this.allInit();
		this.m_state = State.WAIT;
		if (this.isLeagueEnd())
		{
			// Set on every league end, before the championship check.
			CareerDataManager.Instance.mIsLeagueClear = true;
			if (this.isChampionship())
			{
				// A zero-length fade out hides the screen while the championship controller scene
				// loads; Update then polls it through updateChampionship in CHAMPION_WAIT.
				Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0f, false);
				SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
				this.m_championshipState = ChampionshipState.START;
				this.m_state = State.CHAMPION_WAIT;
			}
			else
			{
				eLeagueResultWait.gameObject.SetActive(true);
				eLeagueResultWait.StartAnimationLeague();
			}
		}
		else if (this.isAreaUpdate())
		{
			eLeagueResultWait.gameObject.SetActive(true);
			eLeagueResultWait.StartAnimationArea();
		}
		else if (this.isCareerRaid())
		{
			eLeagueResultWait.gameObject.SetActive(false);
			eLeagueDropItem.gameObject.SetActive(false);
			Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
			eBackGround.SetActive(false);
			eCareerRaid.SetActive(true);
			this.setRaidBossStatus();
			this.m_state = State.RAID_IN_WAIT;
			eRaidBossInAnim.enabled = true;
			eRaidBossInAnimCtrl.m_IsFinish = false;
			eRaidAnim.enabled = false;
			// The telop animator is set to its RaidBossIn state but kept disabled and hidden;
			// RAID_TELOP_START_WAIT later enables and shows it.
			eRaidAnim.Play("RaidBossIn");
			eRaidAnimCtrl.m_IsFinish = false;
			eRaidAnim.gameObject.SetActive(false);
			eRaidBossNameAnim.enabled = false;
			eRaidBossNameAnimCtrl.m_IsFinish = false;
			eRaidBossNameAnim.gameObject.SetActive(false);
			MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
			MenuCommon.Instance.SetOnButtonClickReturnCallback(null);
		}
		// Runs after every branch, so the raid branch's OTHER_NOFOOTER is immediately replaced by
		// HIDE.
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);
	}

	protected override void exit()
	{
		base.exit();
		// Restores the normal menu type that init hid.
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
	}

	private void Update()
	{
		switch (this.m_state)
		{
		case State.CHAMPION_WAIT:
			this.updateChampionship();
			break;
		// Reached from a button handler that started a 0.25 s fade out. Once the fade is done, the
		// result panels are hidden, the screen fades in and the raid intro starts.
		case State.FADE_WAIT:
			if (!Fader.Instance.IsFade())
			{
				eLeagueResultWait.gameObject.SetActive(false);
				eLeagueDropItem.gameObject.SetActive(false);
				Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
				eBackGround.SetActive(false);
				eCareerRaid.SetActive(true);
				this.m_isRaidSkip = false;
				this.setRaidBossStatus();
				this.m_state = State.RAID_IN_WAIT;
				eRaidBossInAnim.enabled = true;
				eRaidBossInAnimCtrl.m_IsFinish = false;
				eRaidAnim.enabled = false;
				eRaidAnim.Play("RaidBossIn");
				eRaidAnimCtrl.m_IsFinish = false;
				eRaidAnim.gameObject.SetActive(false);
				eRaidBossNameAnim.enabled = false;
				eRaidBossNameAnimCtrl.m_IsFinish = false;
				eRaidBossNameAnim.gameObject.SetActive(false);
				MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
				MenuCommon.Instance.SetOnButtonClickReturnCallback(null);
			}
			break;
		// Every raid state calls raidUpdate, so a touch during the intro jumps straight to the
		// raid scene.
		case State.RAID_IN_WAIT:
			this.raidUpdate();
			if (eRaidBossInAnimCtrl.m_IsFinish)
			{
				this.m_state = State.RAID_TELOP_START_WAIT;
				// A 5 second pause before the telop animation starts.
				this.m_timer = 5f;
			}
			break;
		case State.RAID_TELOP_START_WAIT:
			this.raidUpdate();
			this.m_timer -= Time.deltaTime;
			if (this.m_timer <= 0f)
			{
				this.m_state = State.RAID_TELOP_WAIT;
				eRaidAnim.enabled = true;
				eRaidAnimCtrl.m_IsFinish = false;
				eRaidAnim.gameObject.SetActive(true);
			}
			break;
		case State.RAID_TELOP_WAIT:
			this.raidUpdate();
			if (eRaidAnimCtrl.m_IsFinish)
			{
				this.m_state = State.RAID_WAIT;
				eRaidBossNameAnim.enabled = true;
				eRaidBossNameAnimCtrl.m_IsFinish = false;
				eRaidBossNameAnim.gameObject.SetActive(true);
			}
			break;
		// After the boss name animation, the intro is swapped for the raid panel, text, level,
		// emblem and button that setRaidBossStatus hid. Each reference is null-checked and skipped
		// if unset.
		case State.RAID_WAIT:
			this.raidUpdate();
			if (eRaidBossNameAnimCtrl.m_IsFinish)
			{
				this.m_state = State.WAIT;
				if (eRaidBossIn != null)
				{
					eRaidBossIn.SetActive(false);
				}
				if (eCareerRaidPanel != null)
				{
					eCareerRaidPanel.SetActive(true);
				}
				if (eCareerRaidText != null)
				{
					eCareerRaidText.gameObject.SetActive(true);
				}
				if (eCareerRaidLevelText != null)
				{
					eCareerRaidLevelText.gameObject.SetActive(true);
				}
				if (eCareerRaidEmblem != null)
				{
					eCareerRaidEmblem.SetActive(true);
				}
				if (eCareerRaidButton != null)
				{
					eCareerRaidButton.SetActive(true);
				}
			}
			break;
		// Only while a raid is active does WAIT listen for a touch or the back button, and both
		// lead to OnButtonClickCareerRaid.
		case State.WAIT:
			if (this.isCareerRaid())
			{
				this.raidUpdate();
				BackButtonManager.Instance.BackButtonProc(base.gameObject, new BackButtonManager.Callback(this.OnButtonClickCareerRaid));
			}
			break;
		}
	}

	/// <summary>
	/// A touch ending this frame on the first finger opens the raid scene. After the first trigger,
	/// m_isRaidSkip blocks further calls.
	/// </summary>
	private void raidUpdate()
	{
		if (this.m_isRaidSkip)
		{
			return;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			this.OnButtonClickCareerRaid();
		}
	}

	/// <summary>
	/// Used at championship END to show the league result animation, the same as init's
	/// non-championship branch.
	/// </summary>
	public void OnButtonClickChampionShip()
	{
		eLeagueResultWait.gameObject.SetActive(true);
		eLeagueResultWait.StartAnimationLeague();
	}

	/// <summary>
	/// Priority is drop items, then area result, then raid, then career top. The starting value of
	/// pattern is always overwritten by the if-chain.
	/// </summary>
	public void OnButtonClickLeagueResult()
	{
		Sound.PlayDecideSE();
		Pattern pattern = Pattern.CAREER_TOP;
		if (this.isLeagueDrop())
		{
			pattern = Pattern.LEAGUE_DROP_ITEM;
		}
		else if (this.isAreaUpdate())
		{
			pattern = Pattern.AREA_RESULT;
		}
		else if (this.isCareerRaid())
		{
			pattern = Pattern.CAREER_RAID;
		}
		else
		{
			pattern = Pattern.CAREER_TOP;
		}
		switch (pattern)
		{
		case Pattern.LEAGUE_DROP_ITEM:
			eLeagueResultWait.gameObject.SetActive(false);
			eLeagueDropItem.gameObject.SetActive(true);
			eLeagueDropItem.StartAnimationLeague();
			break;
		case Pattern.AREA_RESULT:
			eLeagueResultWait.gameObject.SetActive(false);
			eLeagueResultWait.gameObject.SetActive(true);
			eLeagueResultWait.StartAnimationArea();
			break;
		case Pattern.CAREER_RAID:
			Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
			this.m_state = State.FADE_WAIT;
			break;
		case Pattern.CAREER_TOP:
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER, true);
			break;
		}
	}

	/// <summary>
	/// The step after league drop items; it uses the same chain without the drop check.
	/// </summary>
	public void OnButtonClickLeagueDropItem()
	{
		Sound.PlayDecideSE();
		Pattern pattern = Pattern.CAREER_TOP;
		if (this.isAreaUpdate())
		{
			pattern = Pattern.AREA_RESULT;
		}
		else if (this.isCareerRaid())
		{
			pattern = Pattern.CAREER_RAID;
		}
		else
		{
			pattern = Pattern.CAREER_TOP;
		}
		switch (pattern)
		{
		case Pattern.AREA_RESULT:
			eLeagueDropItem.gameObject.SetActive(false);
			eLeagueResultWait.gameObject.SetActive(true);
			eLeagueResultWait.StartAnimationArea();
			break;
		case Pattern.CAREER_RAID:
			Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
			this.m_state = State.FADE_WAIT;
			break;
		case Pattern.CAREER_TOP:
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER, true);
			break;
		}
	}

	/// <summary>
	/// The area result always leads to the area drop items, with no checks.
	/// </summary>
	public void OnButtonClickAreaResult()
	{
		Sound.PlayDecideSE();
		eLeagueResultWait.gameObject.SetActive(false);
		eLeagueDropItem.gameObject.SetActive(true);
		eLeagueDropItem.StartAnimationArea();
	}

	/// <summary>
	/// The last result step: it goes to the raid intro, or to career top with tutorial branches.
	/// For example, league id 7 with TUTORIAL_STATUS_EXCELLENCE_AREA_END set opens the 40010
	/// dialogs; without that flag it changes to CAREER.
	/// </summary>
	public void OnButtonClickAreaDropItem()
	{
		Sound.PlayDecideSE();
		Pattern pattern = Pattern.CAREER_TOP;
		if (this.isCareerRaid())
		{
			pattern = Pattern.CAREER_RAID;
		}
		else
		{
			pattern = Pattern.CAREER_TOP;
		}
		SceneChanger instance = SceneChanger.Instance;
		switch (pattern)
		{
		case Pattern.CAREER_RAID:
			Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
			this.m_state = State.FADE_WAIT;
			break;
		case Pattern.CAREER_TOP:
			// The junior area bonus tutorial is checked before any league id.
			if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET") && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD"))
			{
				this.openSecretary00440();
			}
			else if (CareerDataManager.Instance.GetLeagueId() == 2)
			{
				if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SENIOR_AREA_END"))
				{
					this.openSecretary20010();
				}
				else
				{
					instance.SceneChange(SceneChanger.SceneName.CAREER, true);
				}
			}
			else if (CareerDataManager.Instance.GetLeagueId() == 7)
			{
				if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_EXCELLENCE_AREA_END"))
				{
					this.openSecretary40010();
				}
				else
				{
					instance.SceneChange(SceneChanger.SceneName.CAREER, true);
				}
			}
			else if (CareerDataManager.Instance.GetLeagueId() == 16)
			{
				if (SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END"))
				{
					// Reset first because openSecretary6005 uses m_textIndex as its list index.
					this.m_textIndex = 0;
					this.openSecretary6005();
				}
				else
				{
					SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER, true);
				}
			}
			else
			{
				instance.SceneChange(SceneChanger.SceneName.CAREER, true);
			}
			break;
		}
	}

	/// <summary>
	/// The flag is set before the scene change so the per-frame touch check in raidUpdate cannot
	/// request it again.
	/// </summary>
	public void OnButtonClickCareerRaid()
	{
		this.m_isRaidSkip = true;
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.CAREER_RAID, true);
	}

	/// <summary>
	/// Switches the BGM and sets the title and skip texts. If the raid table is empty it is loaded
	/// first, then the record for the current raid id is looked up. If that record is missing, only
	/// the BGM and texts change.
	/// </summary>
	private void setRaidBossStatus()
	{
		Sound.Play(Sound.BGM.ID_007, true);
		if (this.eTitleText != null)
		{
			this.eTitleText.text = TextDataManager.Change("MSG_LEGEND_T_APPEARANCE_01");
		}
		if (this.e_SkipText != null)
		{
			this.e_SkipText.text = TextDataManager.Change("MSG_MATCH_NOW_T_SKIP");
		}
		// A count of 0 or less means the table has not been loaded yet.
		if (CareerRaidsDataManager.Count <= 0L)
		{
			CareerRaidsDataManager.Instance.Load(-1);
		}
		int leagueRaidId = CareerDataManager.Instance.GetLeagueRaidId();
		CareerRaidsData careerRaidsData = DataBase.ManagerBase<CareerRaidsDataManager, CareerRaidsData>.Get(leagueRaidId);
		if (careerRaidsData != null)
		{
			// The intro is shown while the panel, raid text and button are hidden until RAID_WAIT
			// finishes. The level text is filled in, but its visibility is not changed here.
			this.eRaidModel.Init(careerRaidsData);
			if (this.eRaidBossIn != null)
			{
				this.eRaidBossIn.SetActive(true);
			}
			if (this.eCareerRaidPanel != null)
			{
				this.eCareerRaidPanel.SetActive(false);
			}
			if (this.eCareerRaidText != null)
			{
				// A localized template formatted with the raid's club name as its single argument.
				string text = "MSG_LEGEND_T_APPEARANCE_02";
				text = TextDataManager.Change(text);
				text = string.Format(text, new object[]
				{
					careerRaidsData.club_name
				});
				this.eCareerRaidText.text = text;
				this.eCareerRaidText.gameObject.SetActive(false);
			}
			if (this.eCareerRaidLevelText != null)
			{
				this.eCareerRaidLevelText.text = string.Format(TextDataManager.Change("MSG_LEGEND_T_APPEARANCE_03"), new object[]
				{
					CareerDataManager.Instance.GetCareerRaidLevel().ToString()
				});
			}
			if (this.eCareerRaidEmblem != null)
			{
				GameCommonManager.SetEmblemItemImage(this.eCareerRaidEmblem, careerRaidsData.emblem_item_id);
			}
			if (this.eCareerRaidButton != null)
			{
				this.eCareerRaidButton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// START runs each frame until the scene is loaded and active. On the first frame with the
	/// scene it finds the controller and calls Init, then stays in START. On later frames it moves
	/// to WAIT once IsInitEnd reports true.
	/// </summary>
	private void updateChampionship()
	{
		SceneChanger instance = SceneChanger.Instance;
		if (instance == null)
		{
			return;
		}
		switch (this.m_championshipState)
		{
		case ChampionshipState.START:
		{
			if (!instance.IsLoaded(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER))
			{
				break;
			}
			if (!instance.IsActive(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER))
			{
				instance.SceneSetActive(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, true);
			}
			if (this.m_championshipCtrl != null)
			{
				if (!this.m_championshipCtrl.IsInitEnd())
				{
					break;
				}
			}
			else
			{
				GameObject scene = instance.GetScene(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
				if (scene != null)
				{
					CareerLeaguesData careerLeaguesData = DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Get(CareerDataManager.Instance.GetLeagueId());
					int stadium_type = careerLeaguesData.stadium_type;
					this.m_championshipCtrl = scene.GetComponent<ChampionshipController>();
					if (this.m_championshipCtrl != null)
					{
						// Passes the end callback, the player's ranking, part A, the league's
						// stadium type and the league name.
						this.m_championshipCtrl.Init(new ChampionshipController.Callback(this.championshipEndCallback), CareerDataManager.Instance.GetMyRanking(), ChampionshipController.PART.A, stadium_type, CareerDataManager.Instance.GetLeagueName(), null, null);
					}
					break;
				}
			}
			this.m_championshipState = ChampionshipState.WAIT;
			break;
		}
		// Nothing happens here until championshipEndCallback sets END.
		case ChampionshipState.WAIT:
			break;
		case ChampionshipState.END:
			// Set to MAX first so this teardown runs once. The scene is deactivated and deleted,
			// the league result is shown, and the screen fades in again after init's fade out.
			this.m_championshipState = ChampionshipState.MAX;
			instance.SceneSetActive(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, false);
			instance.DeleteScene(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
			this.m_championshipCtrl = null;
			this.OnButtonClickChampionShip();
			Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Callback given to ChampionshipController.Init; the teardown itself runs on the next Update.
	/// </summary>
	private void championshipEndCallback()
	{
		this.m_championshipState = ChampionshipState.END;
	}

	/// <summary>
	/// A two-dialog chain (00440, then 00441) that clears the career selection and opens the TOP
	/// scene with the TOP footer.
	/// </summary>
	private void openSecretary00440()
	{
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY00440"), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.openSecretary00441();
		});
	}

	private void openSecretary00441()
	{
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY00441"), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			SaveDataManager.Data.career_select_type = 0;
			SaveDataManager.Data.career_select_normal_area = 0;
			SaveDataManager.Data.career_select_event_area = 0;
			MenuCommon.Instance.SetCurrentFooterMenu(MenuCommon.FOOTER_MENUS.TOP);
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
		});
	}

	/// <summary>
	/// Starts the chain 20010, then Bkyu, Akyu and 20020, which ends in the TOP scene.
	/// </summary>
	private void openSecretary20010()
	{
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY20010"), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex = 0;
			this.openSecretaryBkyu();
		});
	}

	/// <summary>
	/// The list is rebuilt on each call. Each OK advances m_textIndex and reopens the dialog until
	/// the list is used up, then resets the index and hands over to Akyu. With one entry: index 0
	/// is shown, becomes 1, and 1 &lt; 1 ends the loop.
	/// </summary>
	private void openSecretaryBkyu()
	{
		string[] message_list = new string[]
		{
			"MSG_TOP_MENU_T_ENTIRE_TRAINING"
		};
		string assistantMessage = GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_OPENFUNCTION");
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), string.Format(assistantMessage, TextDataManager.Change(message_list[this.m_textIndex])), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_list.Length)
			{
				this.openSecretaryBkyu();
			}
			else
			{
				this.m_textIndex = 0;
				this.openSecretaryAkyu();
			}
		});
	}

	/// <summary>
	/// The end of the 20010 chain: it clears the career selection, sets the TOP footer and changes
	/// to TOP.
	/// </summary>
	private void openSecretary20020()
	{
		string[] message_list = new string[]
		{
			"MSG_TUTORIAL_S_SECRETARY20020"
		};
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage(message_list[this.m_textIndex]), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_list.Length)
			{
				this.openSecretary20020();
			}
			else
			{
				SaveDataManager.Data.career_select_type = 0;
				SaveDataManager.Data.career_select_normal_area = 0;
				SaveDataManager.Data.career_select_event_area = 0;
				MenuCommon.Instance.SetCurrentFooterMenu(MenuCommon.FOOTER_MENUS.TOP);
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
			}
		});
	}

	/// <summary>
	/// Shows the same message as openSecretary20010 but goes straight to Akyu, skipping Bkyu.
	/// </summary>
	private void openSecretary30010()
	{
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY20010"), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex = 0;
			this.openSecretaryAkyu();
		});
	}

	/// <summary>
	/// Fills one function name into the shared OPENFUNCTION template, then continues to
	/// openSecretary20020.
	/// </summary>
	private void openSecretaryAkyu()
	{
		string[] message_List = new string[]
		{
			"MSG_TOP_MENU_T_INDIVIDUAL_TRAINING"
		};
		string assistantMessage = GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_OPENFUNCTION");
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), string.Format(assistantMessage, TextDataManager.Change(message_List[this.m_textIndex])), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_List.Length)
			{
				this.openSecretaryAkyu();
			}
			else
			{
				this.m_textIndex = 0;
				this.openSecretary20020();
			}
		});
	}

	/// <summary>
	/// Two messages, then the Bkyu chain.
	/// </summary>
	private void openSecretary30020()
	{
		string[] message_list = new string[]
		{
			"MSG_TUTORIAL_S_SECRETARY30020",
			"MSG_TUTORIAL_S_SECRETARY30030"
		};
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage(message_list[this.m_textIndex]), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_list.Length)
			{
				this.openSecretary30020();
			}
			else
			{
				this.m_textIndex = 0;
				this.openSecretaryBkyu();
			}
		});
	}

	/// <summary>
	/// Leads into the Skyu list of unlocked functions.
	/// </summary>
	private void openSecretary40010()
	{
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY40010"), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex = 0;
			this.openSecretarySkyu();
		});
	}

	/// <summary>
	/// The list has 6 entries, or 4 when GameStateManager.IsDisableUnion is set. Each one is shown
	/// through the OPENFUNCTION template, and after the last the career selection is cleared and
	/// the TOP scene opens without setting the footer.
	/// </summary>
	private void openSecretarySkyu()
	{
		List<string> message_list = new List<string>();
		if (!GameStateManager.IsDisableUnion)
		{
			string[] array = new string[]
			{
				"MSG_CATEGORY_T_EVENT",
				"MSG_HELPER_T_DISPATCHPLAYER",
				"MSG_TOP_MENU_T_CUP",
				"MSG_TOP_MENU_T_GUILD_CUP",
				"MSG_TOP_MENU_T_ABROAD",
				"MSG_TOP_MENU_T_GUILD"
			};
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string item = array2[i];
				message_list.Add(item);
			}
		}
		else
		{
			string[] array3 = new string[]
			{
				"MSG_CATEGORY_T_EVENT",
				"MSG_HELPER_T_DISPATCHPLAYER",
				"MSG_TOP_MENU_T_CUP",
				"MSG_TOP_MENU_T_ABROAD"
			};
			string[] array4 = array3;
			for (int j = 0; j < array4.Length; j++)
			{
				string item2 = array4[j];
				message_list.Add(item2);
			}
		}
		string assistantMessage = GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_OPENFUNCTION");
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), string.Format(assistantMessage, TextDataManager.Change(message_list[this.m_textIndex])), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_list.Count)
			{
				this.openSecretarySkyu();
			}
			else
			{
				this.m_textIndex = 0;
				SaveDataManager.Data.career_select_type = 0;
				SaveDataManager.Data.career_select_normal_area = 0;
				SaveDataManager.Data.career_select_event_area = 0;
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
			}
		});
	}

	/// <summary>
	/// Two messages, then TOP with the TOP footer; the career selection is not cleared here.
	/// </summary>
	private void openSecretary6005()
	{
		string[] message_list = new string[]
		{
			"MSG_TUTORIAL_S_SECRETARY40020",
			"MSG_TUTORIAL_S_SECRETARY40030"
		};
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage(message_list[this.m_textIndex]), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_list.Length)
			{
				this.openSecretary6005();
			}
			else
			{
				MenuCommon.Instance.SetCurrentFooterMenu(MenuCommon.FOOTER_MENUS.TOP);
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
			}
		});
	}

	/// <summary>
	/// The same messages as openSecretary6005, but it ends with only the scene change to TOP.
	/// </summary>
	private void openSecretary40020()
	{
		string[] message_list = new string[]
		{
			"MSG_TUTORIAL_S_SECRETARY40020",
			"MSG_TUTORIAL_S_SECRETARY40030"
		};
		DialogManager.mInstance.CallSecretaryWindowDialog(TextDataManager.Change("MSG_RESULT_T_AREABONUS"), GameStateManager.GetAssistantMessage(message_list[this.m_textIndex]), SecretaryWindow.ButtonType.OK, null, delegate(Dialog dialog, int result)
		{
			this.m_textIndex++;
			if (this.m_textIndex < message_list.Length)
			{
				this.openSecretary40020();
			}
			else
			{
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
			}
		});
	}
}
