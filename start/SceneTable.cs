// The scene table of the build: each scene's build index (its SceneChanger.SceneName value) and the
// root class that registers it with SetSceneObject. Scenes with no such class are left out (README).
// A scene's SceneFile sets what its scene file holds that blank placeholders do not (run before Awake).
using System;
using System.Reflection;
using UnityEngine;

public static class SceneTable
{
	public struct Entry
	{
		public SceneChanger.SceneName Name;
		public Type Root;
		public Action<MonoBehaviour> SceneFile;

		public Entry(SceneChanger.SceneName name, Type root) : this(name, root, null) { }

		public Entry(SceneChanger.SceneName name, Type root, Action<MonoBehaviour> sceneFile) { Name = name; Root = root; SceneFile = sceneFile; }
	}

	public static readonly Entry[] Scenes =
	{
		new Entry(SceneChanger.SceneName.TITLE, typeof(TitleScene), TitleSceneFile),
		new Entry(SceneChanger.SceneName.TOP, typeof(TopScene)),
		new Entry(SceneChanger.SceneName.CUP, typeof(CupScene)),
		new Entry(SceneChanger.SceneName.FRIENDLY_MATCH, typeof(FriendlyMatchScene)),
		new Entry(SceneChanger.SceneName.COACHING, typeof(CoachingScene)),
		new Entry(SceneChanger.SceneName.STUDY_ABROAD, typeof(StudyAbroadScene)),
		new Entry(SceneChanger.SceneName.FORMATION, typeof(FormationScene), FormationSceneFile),
		new Entry(SceneChanger.SceneName.STOCKYARD, typeof(StockyardScene)),
		new Entry(SceneChanger.SceneName.PLAYER_SELL_LIST, typeof(PlayerSellListScene)),
		new Entry(SceneChanger.SceneName.PLAYER_LIST, typeof(PlayerListScene)),
		new Entry(SceneChanger.SceneName.SCOUT, typeof(ScoutScene)),
		new Entry(SceneChanger.SceneName.FRIEND, typeof(FriendScene)),
		new Entry(SceneChanger.SceneName.INVITE, typeof(InviteScene)),
		new Entry(SceneChanger.SceneName.TRADE, typeof(TradeScene)),
		new Entry(SceneChanger.SceneName.FREE_KICK, typeof(FreeKickScene)),
		new Entry(SceneChanger.SceneName.LIFTING, typeof(LiftingScene)),
		new Entry(SceneChanger.SceneName.INDIVIDUAL_TRAINING, typeof(IndividualTrainingScene)),
		new Entry(SceneChanger.SceneName.ENTIRE_TRAINING, typeof(EntireTrainingScene)),
		new Entry(SceneChanger.SceneName.LEAGUE_SITUATION, typeof(LeagueSituationScene)),
		new Entry(SceneChanger.SceneName.CAREER_RAID, typeof(CareerRaidScene)),
		new Entry(SceneChanger.SceneName.LEAGUE_RESULT, typeof(LeagueResultScene)),
		new Entry(SceneChanger.SceneName.LEAGUE_RANKING, typeof(CareerRankingScene)),
		new Entry(SceneChanger.SceneName.ADVERTISE01, typeof(AdvertiseScene01)),
		new Entry(SceneChanger.SceneName.ADVERTISE02, typeof(AdvertiseScene02)),
		new Entry(SceneChanger.SceneName.ADVERTISE03, typeof(AdvertiseScene03)),
		new Entry(SceneChanger.SceneName.ADVERTISE04, typeof(AdvertiseScene04)),
		new Entry(SceneChanger.SceneName.ADVERTISE05, typeof(AdvertiseScene05)),
		new Entry(SceneChanger.SceneName.ADVERTISE06, typeof(AdvertiseScene06)),
		new Entry(SceneChanger.SceneName.ADVERTISE07, typeof(AdvertiseScene07)),
		new Entry(SceneChanger.SceneName.MATCH, typeof(MatchScene)),
		new Entry(SceneChanger.SceneName.CTOC_COUNTER, typeof(CtoC_CounterScene)),
		new Entry(SceneChanger.SceneName.CTOC_DRIBBLE, typeof(CtoC_DribbleScene)),
		new Entry(SceneChanger.SceneName.LTOC_CROSS, typeof(LtoC_CrossScene)),
		new Entry(SceneChanger.SceneName.LTOC_EARLYCROSS, typeof(LtoC_EarlyCrossScene)),
		new Entry(SceneChanger.SceneName.LTOL_SHORTPASS, typeof(LtoL_ShortPassScene)),
		new Entry(SceneChanger.SceneName.CTOL_POSTPLAY, typeof(CtoL_PostPlayScene)),
		new Entry(SceneChanger.SceneName.LTOL_SIDEBACKATTACK, typeof(LtoL_SideBackAttackScene)),
		new Entry(SceneChanger.SceneName.LTOR_FARSIDE_VOLLEY, typeof(LtoR_FarSideVolleyScene)),
		new Entry(SceneChanger.SceneName.LTOC_GROUNDER_CROSS, typeof(LtoC_GrounderCrossScene)),
		new Entry(SceneChanger.SceneName.LTOC_VOLLEY, typeof(LtoC_VolleyScene)),
		new Entry(SceneChanger.SceneName.LTOL_ONETWOTHREE, typeof(LtoL_OneTwoThreeScene)),
		new Entry(SceneChanger.SceneName.CTOL_TWOTOP_COUNTER, typeof(CtoL_TwoTopCounterScene)),
		new Entry(SceneChanger.SceneName.LTOC_TIKITAKA, typeof(LtoC_TikiTakaScene)),
		new Entry(SceneChanger.SceneName.LTOC_DECOY, typeof(LtoC_DecoyScene)),
		new Entry(SceneChanger.SceneName.L_FREEKICK, typeof(L_FreeKickScene)),
		new Entry(SceneChanger.SceneName.SHORTRANGE_FREEKICK, typeof(ShortRange_FreeKickScene)),
		new Entry(SceneChanger.SceneName.PENALTYKICK, typeof(PenaltyKickScene)),
		new Entry(SceneChanger.SceneName.L_INDIRECT_FREEKICK, typeof(L_IndirectFreeKickScene)),
		new Entry(SceneChanger.SceneName.FOUL, typeof(FoulScene)),
		new Entry(SceneChanger.SceneName.FOULNEARPENALTYAREA, typeof(FoulNearPenaltyAreaScene)),
		new Entry(SceneChanger.SceneName.USER_BOX, typeof(UserBoxScene)),
		new Entry(SceneChanger.SceneName.ITEM, typeof(ItemScene)),
		new Entry(SceneChanger.SceneName.RENTAL_PLAYER, typeof(RentalPlayer)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_00, typeof(OpeningDemo00Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_01, typeof(OpeningDemo01Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_02A, typeof(OpeningDemo02AScene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_02B, typeof(OpeningDemo02BScene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_03, typeof(OpeningDemo03Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_04, typeof(OpeningDemo04Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_05, typeof(OpeningDemo05Scene), OpeningDemo05SceneFile),
		new Entry(SceneChanger.SceneName.CHAMPIONSHIP_00, typeof(Championship_00_Scene)),
		new Entry(SceneChanger.SceneName.LOGIN_BONUS, typeof(LoginBonusScene), LoginBonusSceneFile),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER, typeof(ScoutDirectorController)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_A, typeof(ScoutDirectorPartAScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_01, typeof(ScoutDirectorPartBScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_02, typeof(ScoutDirectorPartBScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_03, typeof(ScoutDirectorPartBScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_04, typeof(ScoutDirectorPartBScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_02_01, typeof(ScoutDirectorPartBScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_C_01_01, typeof(ScoutDirectorPartCScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_C_02_01, typeof(ScoutDirectorPartCScene)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_2D, typeof(ScoutDirector2DScene)),
		new Entry(SceneChanger.SceneName.ADVERTISE_2D, typeof(Advertise2DScene)),
		new Entry(SceneChanger.SceneName.UNION, typeof(UnionClient.UnionScene)),
		new Entry(SceneChanger.SceneName.UNION_CUP_TOP_MENU, typeof(UnionCup.GuildCupTopMenuScene)),
		new Entry(SceneChanger.SceneName.UNION_CUP_USER_MENU, typeof(UnionCup.UnionCupUserMenu)),
		new Entry(SceneChanger.SceneName.EXCHANGE_TICKETS, typeof(ExchangeTicketsScene)),
	};

	// The title scene: the account-link dialog waits inactive until the device-change button opens it;
	// the language window holds the language buttons' script.
	static void TitleSceneFile(MonoBehaviour root)
	{
		TitleScene title = (TitleScene)root;
		title.e_SNSDeviceSelect.gameObject.SetActive(false);
		title.e_Language.AddComponent<LanguageWindow>();
	}

	// The contract scene: the sign-up form (its written oath) with a mask over each step and the default
	// names its name fields offer.
	const string CLUB_NAME_DEFAULT = "New Club";
	const string CHAT_NAME_DEFAULT = "Manager";

	static void OpeningDemo05SceneFile(MonoBehaviour root)
	{
		OpeningDemo06Scene form = EngineHost.CreatePlaceholder("OpeningDemo06", root.transform).AddComponent<OpeningDemo06Scene>();
		for (int i = 0; i < form.eMaskObj.Length; i++)
		{
			form.eMaskObj[i] = EngineHost.CreatePlaceholder("eMaskObj[" + i + "]", form.transform);
		}
		form.eClubNameDefault = CLUB_NAME_DEFAULT;
		form.eChatNameDefault = CHAT_NAME_DEFAULT;
	}

	// The login bonus scene: its bonus window's parts (the bonus panels and the assistant's window) with
	// what they hold, and the window's link back to the scene.
	static void LoginBonusSceneFile(MonoBehaviour root)
	{
		WireParts(((LoginBonusScene)root).eLoginBonusWindow, root);
	}

	// A part of a scene (a script on one of its objects) whose own parts are scripts: each of those is a
	// filled object of the scene (the blanks of a blank go no deeper), a link to the scene's root is the root.
	static void WireParts(MonoBehaviour part, MonoBehaviour root)
	{
		foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) || field.FieldType.Assembly != part.GetType().Assembly)
			{
				continue;
			}
			MonoBehaviour blank = (MonoBehaviour)field.GetValue(part);
			if (blank != null)
			{
				UnityEngine.Object.DestroyImmediate(blank.gameObject);
			}
			field.SetValue(part, field.FieldType.IsInstanceOfType(root) ? root : EngineHost.CreatePlaceholder(field.Name, root.transform).AddComponent(field.FieldType));
		}
	}

	// The formation scene: its menu (found by name), the formation editor.
	static void FormationSceneFile(MonoBehaviour root)
	{
		EngineHost.CreatePlaceholder("FormationMenu", root.transform).AddComponent<FormationMenu.FormationEditMenu>();
	}
}
