// The scene table of the build: each scene's build index (its SceneChanger.SceneName value) and the
// root class that registers it with SetSceneObject. Scenes with no such class are left out (README).
// A scene's SceneFile sets what its scene file holds that blank placeholders do not (run before Awake).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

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
		new Entry(SceneChanger.SceneName.TOP, typeof(TopScene), TopSceneFile),
		new Entry(SceneChanger.SceneName.CUP, typeof(CupScene), CupSceneFile),
		new Entry(SceneChanger.SceneName.FRIENDLY_MATCH, typeof(FriendlyMatchScene), FriendlyMatchSceneFile),
		new Entry(SceneChanger.SceneName.DAILY_TRAINING, typeof(DailyTrainingScene)),
		new Entry(SceneChanger.SceneName.COACHING, typeof(CoachingScene), CoachingSceneFile),
		new Entry(SceneChanger.SceneName.STUDY_ABROAD, typeof(StudyAbroadScene), StudyAbroadSceneFile),
		new Entry(SceneChanger.SceneName.FORMATION, typeof(FormationScene), FormationSceneFile),
		new Entry(SceneChanger.SceneName.STOCKYARD, typeof(StockyardScene), StockyardSceneFile),
		new Entry(SceneChanger.SceneName.PLAYER_SELL_LIST, typeof(PlayerSellListScene), PlayerSellListSceneFile),
		new Entry(SceneChanger.SceneName.PLAYER_LIST, typeof(PlayerListScene), PlayerListSceneFile),
		new Entry(SceneChanger.SceneName.SCOUT, typeof(ScoutScene), ScoutSceneFile),
		new Entry(SceneChanger.SceneName.ITEM_SHOP, typeof(ItemShopScene), ItemShopSceneFile),
		new Entry(SceneChanger.SceneName.MEDAL_TRADE, typeof(MedalTradeScene), MedalTradeSceneFile),
		new Entry(SceneChanger.SceneName.FRIEND, typeof(FriendScene), FriendSceneFile),
		new Entry(SceneChanger.SceneName.INVITE, typeof(InviteScene), InviteSceneFile),
		new Entry(SceneChanger.SceneName.TRADE, typeof(TradeScene), TradeSceneFile),
		new Entry(SceneChanger.SceneName.OTHERS, typeof(OthersScene), OthersSceneFile),
		new Entry(SceneChanger.SceneName.FREE_KICK, typeof(FreeKickScene), FreeKickSceneFile),
		new Entry(SceneChanger.SceneName.LIFTING, typeof(LiftingScene), LiftingSceneFile),
		new Entry(SceneChanger.SceneName.INDIVIDUAL_TRAINING, typeof(IndividualTrainingScene), IndividualTrainingSceneFile),
		new Entry(SceneChanger.SceneName.ENTIRE_TRAINING, typeof(EntireTrainingScene), EntireTrainingSceneFile),
		new Entry(SceneChanger.SceneName.ENTIRE_TRAINING_START, typeof(EntireTraining_StartScene)),
		new Entry(SceneChanger.SceneName.CUTIN, typeof(CutinScene)),
		new Entry(SceneChanger.SceneName.BONUS_SHOOT, typeof(BonusShootScene)),
		new Entry(SceneChanger.SceneName.BONUS_DRIBBLE, typeof(BonusDribbleScene)),
		new Entry(SceneChanger.SceneName.BONUS_SLIDING, typeof(BonusSlidingScene)),
		new Entry(SceneChanger.SceneName.BONUS_SHOTSAVED, typeof(BonusShotsavedScene)),
		new Entry(SceneChanger.SceneName.RESULT_COMMON, typeof(Result_CommonScene)),
		new Entry(SceneChanger.SceneName.CAREER, typeof(CareerScene), CareerSceneFile),
		new Entry(SceneChanger.SceneName.LEAGUE_SITUATION, typeof(LeagueSituationScene), LeagueSituationSceneFile),
		new Entry(SceneChanger.SceneName.CAREER_RAID, typeof(CareerRaidScene), CareerRaidSceneFile),
		new Entry(SceneChanger.SceneName.LEAGUE_RESULT, typeof(LeagueResultScene), LeagueResultSceneFile),
		new Entry(SceneChanger.SceneName.LEAGUE_RANKING, typeof(CareerRankingScene)),
		new Entry(SceneChanger.SceneName.ADVERTISE01, typeof(AdvertiseScene01)),
		new Entry(SceneChanger.SceneName.ADVERTISE02, typeof(AdvertiseScene02)),
		new Entry(SceneChanger.SceneName.ADVERTISE03, typeof(AdvertiseScene03)),
		new Entry(SceneChanger.SceneName.ADVERTISE04, typeof(AdvertiseScene04)),
		new Entry(SceneChanger.SceneName.ADVERTISE05, typeof(AdvertiseScene05)),
		new Entry(SceneChanger.SceneName.ADVERTISE06, typeof(AdvertiseScene06)),
		new Entry(SceneChanger.SceneName.ADVERTISE07, typeof(AdvertiseScene07)),
		new Entry(SceneChanger.SceneName.MATCH, typeof(MatchScene), MatchSceneFile),
		new Entry(SceneChanger.SceneName.CTOC_COUNTER, typeof(CtoC_CounterScene), CutSceneFile("CS_CtoC_Counter")),
		new Entry(SceneChanger.SceneName.CTOC_THROUGH, typeof(CtoC_ThroughScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.CTOC_DRIBBLE, typeof(CtoC_DribbleScene), CutSceneFile("CS_CtoC_Dribble")),
		new Entry(SceneChanger.SceneName.CTOC_MIDDLE, typeof(CtoC_MiddleScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.CTOC_POSTPLAY, typeof(CtoC_PostPlayScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.LTOC_CROSS, typeof(LtoC_CrossScene), CutSceneFile("CS_LtoC_Cross")),
		new Entry(SceneChanger.SceneName.LTOC_CROSS_BACKPASS, typeof(LtoC_CrossBackPassScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.LTOC_EARLYCROSS, typeof(LtoC_EarlyCrossScene), CutSceneFile("CS_LtoC_EarlyCross")),
		new Entry(SceneChanger.SceneName.LTOL_SHORTPASS, typeof(LtoL_ShortPassScene), CutSceneFile("LtoL_ShortPass")),
		new Entry(SceneChanger.SceneName.CTOL_ONETWO, typeof(CtoL_OneTwoScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.CTOL_POSTPLAY, typeof(CtoL_PostPlayScene), CutSceneFile("CtoL_PostPlay")),
		new Entry(SceneChanger.SceneName.LTOC_CUTINDRIBBLE, typeof(LtoC_CutInDribbleScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.LTOC_CUTINSHOT, typeof(LtoC_CutInShotScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.LTOL_SIDEBACKATTACK, typeof(LtoL_SideBackAttackScene), CutSceneFile("CS_LtoL_SideBackAttack")),
		new Entry(SceneChanger.SceneName.R_CORNERKICK, typeof(R_CornerKickScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.R_SHORTCORNER, typeof(R_ShortCornerScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.LTOR_FARSIDE_VOLLEY, typeof(LtoR_FarSideVolleyScene), CutSceneFile("CS_LtoR_FarSideVolley")),
		new Entry(SceneChanger.SceneName.LTOC_GROUNDER_CROSS, typeof(LtoC_GrounderCrossScene), CutSceneFile("CS_LtoC_GrounderCross")),
		new Entry(SceneChanger.SceneName.LTOC_VOLLEY, typeof(LtoC_VolleyScene), CutSceneFile("CS_LtoC_Volley")),
		new Entry(SceneChanger.SceneName.LTOL_ONETWOTHREE, typeof(LtoL_OneTwoThreeScene), CutSceneFile("CS_LtoL_OneTwoThree")),
		new Entry(SceneChanger.SceneName.CTOL_TWOTOP_COUNTER, typeof(CtoL_TwoTopCounterScene), CutSceneFile("CS_CtoL_TwoTopCounter")),
		new Entry(SceneChanger.SceneName.LTOC_TIKITAKA, typeof(LtoC_TikiTakaScene), CutSceneFile("CS_LtoC_TikiTaka")),
		new Entry(SceneChanger.SceneName.LTOC_DECOY, typeof(LtoC_DecoyScene), CutSceneFile("CS_LtoC_Decoy")),
		new Entry(SceneChanger.SceneName.L_FREEKICK, typeof(L_FreeKickScene), CutSceneFile("L_FreeKick")),
		new Entry(SceneChanger.SceneName.SHORTRANGE_FREEKICK, typeof(ShortRange_FreeKickScene), CutSceneFile("ShortRange_FreeKick")),
		new Entry(SceneChanger.SceneName.PENALTYKICK, typeof(PenaltyKickScene), CutSceneFile("CS_PenaltyKick")),
		new Entry(SceneChanger.SceneName.L_INDIRECT_FREEKICK, typeof(L_IndirectFreeKickScene), CutSceneFile("CS_L_IndirectFreeKick")),
		new Entry(SceneChanger.SceneName.FOUL, typeof(FoulScene), CutSceneFile("Foul")),
		new Entry(SceneChanger.SceneName.FOULNEARPENALTYAREA, typeof(FoulNearPenaltyAreaScene), CutSceneFile("FoulNearPenaltyArea")),
		new Entry(SceneChanger.SceneName.RESULT_DRAW, typeof(Result_DrawScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.RESULT_LOSE, typeof(Result_LoseScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.RESULT_WIN, typeof(Result_WinScene), ResultWinSceneFile),
		new Entry(SceneChanger.SceneName.PERFORMANCE_COLLECTBALL, typeof(Performance_CollectBallScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.PERFORMANCE_HEAD_SLIDING, typeof(Performance_HeadSlidingScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.PERFORMANCE_KNEE_SLIDING, typeof(Performance_KneeSlidingScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.PERFORMANCE_OVERLAP, typeof(Performance_OverlapScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.PERFORMANCE_VICTORY_POSE, typeof(Performance_VictoryPoseScene), CutSceneFile("CutScene")),
		new Entry(SceneChanger.SceneName.USER_BOX, typeof(UserBoxScene), UserBoxSceneFile),
		new Entry(SceneChanger.SceneName.ITEM, typeof(ItemScene), ItemSceneFile),
		new Entry(SceneChanger.SceneName.RENTAL_PLAYER, typeof(RentalPlayer), RentalPlayerSceneFile),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_00, typeof(OpeningDemo00Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_01, typeof(OpeningDemo01Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_02A, typeof(OpeningDemo02AScene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_02B, typeof(OpeningDemo02BScene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_03, typeof(OpeningDemo03Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_04, typeof(OpeningDemo04Scene)),
		new Entry(SceneChanger.SceneName.OPENING_DEMO_05, typeof(OpeningDemo05Scene), OpeningDemo05SceneFile),
		new Entry(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, typeof(ChampionshipController)),
		new Entry(SceneChanger.SceneName.CHAMPIONSHIP_00, typeof(Championship_00_Scene), Championship00SceneFile),
		new Entry(SceneChanger.SceneName.LOGIN_BONUS, typeof(LoginBonusScene), LoginBonusSceneFile),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER, typeof(ScoutDirectorController), ScoutDirectorControllerSceneFile),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_A, typeof(ScoutDirectorPartAScene), ScoutDirectorPartASceneFile),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_01, typeof(ScoutDirectorPartBScene), ScoutDirectorPartBSceneFile(ScoutDirectorPartBScene.PartB.NORMAL, ScoutDirectorPartBScene.Target.FOOTBALLER)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_02, typeof(ScoutDirectorPartBScene), ScoutDirectorPartBSceneFile(ScoutDirectorPartBScene.PartB.NORMAL, ScoutDirectorPartBScene.Target.ITEM)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_03, typeof(ScoutDirectorPartBScene), ScoutDirectorPartBSceneFile(ScoutDirectorPartBScene.PartB.NORMAL, ScoutDirectorPartBScene.Target.COACH)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_04, typeof(ScoutDirectorPartBScene), ScoutDirectorPartBSceneFile(ScoutDirectorPartBScene.PartB.NORMAL, ScoutDirectorPartBScene.Target.TRAINER)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_B_02_01, typeof(ScoutDirectorPartBScene), ScoutDirectorPartBSceneFile(ScoutDirectorPartBScene.PartB.RARE, ScoutDirectorPartBScene.Target.FOOTBALLER)),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_C_01_01, typeof(ScoutDirectorPartCScene), ScoutDirectorPartCSceneFile),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_C_02_01, typeof(ScoutDirectorPartCScene), ScoutDirectorPartCSceneFile),
		new Entry(SceneChanger.SceneName.SCOUT_DIRECTOR_2D, typeof(ScoutDirector2DScene), ScoutDirector2DSceneFile),
		new Entry(SceneChanger.SceneName.ADVERTISE_2D, typeof(Advertise2DScene)),
		new Entry(SceneChanger.SceneName.RETURN_TO_TITLE, typeof(ReturnToTitleScene)),
		new Entry(SceneChanger.SceneName.UNION, typeof(UnionClient.UnionScene), UnionSceneFile),
		new Entry(SceneChanger.SceneName.UNION_CUP_TOP_MENU, typeof(UnionCup.GuildCupTopMenuScene), GuildCupTopMenuSceneFile),
		new Entry(SceneChanger.SceneName.UNION_CUP_USER_MENU, typeof(UnionCup.UnionCupUserMenu)),
		new Entry(SceneChanger.SceneName.EXCHANGE_TICKETS, typeof(ExchangeTicketsScene), ExchangeTicketsSceneFile),
	};

	// The title scene: the language window holds the language buttons' script.
	static void TitleSceneFile(MonoBehaviour root)
	{
		TitleScene title = (TitleScene)root;
		title.e_Language.AddComponent<LanguageWindow>();
	}

	// The top scene: TOP left alone for its idle time starts the attract demo.
	const float ATTRACT_DEMO_IDLE_SECONDS = 30f;

	static void TopSceneFile(MonoBehaviour root)
	{
		((TopScene)root).e_AdvertiseStartTime = ATTRACT_DEMO_IDLE_SECONDS;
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
	// what they hold; the daily panel's day template (inactive, as a template is) with its day text, item
	// layout and item template; the special's next and last day panels with their parts; each panel's
	// bonus item template (inactive) with its icon, name, count and marks; the assistant's item frame template
	// (inactive; the window shows its copies).
	static void LoginBonusSceneFile(MonoBehaviour root)
	{
		Login.LoginBonusWindow window = ((LoginBonusScene)root).eLoginBonusWindow;
		WireParts(window, root);
		EngineHost.WireParts(window.eNormalBonus.eDailyBonus);
		EngineHost.WireParts(window.eSpecialNextBonus.eSpecialNextItem);
		EngineHost.WireParts(window.eSpecialNextBonus.eSpecialLastItem);
		foreach (Login.BonusItem item in new[] { window.eNormalBonus.eDailyBonus.eBonusItem, window.eSpecialBonus.eBonusItem,
			window.eSpecialNextBonus.eSpecialNextItem.eBonusItem, window.eComebackBonus.eBonusItem, window.eContinuesBonus.eBonusItem })
		{
			EngineHost.WireParts(item);
			item.gameObject.SetActive(false);
		}
		window.eNormalBonus.eDailyBonus.gameObject.SetActive(false);
		window.eSecretaryWindow.eItemFramePrefab.SetActive(false);
	}

	// A part of a scene (a script on one of its objects) whose own parts are scripts: each of those is
	// filled as an object of the scene (a link to the scene's root is the root already).
	static void WireParts(MonoBehaviour part, MonoBehaviour root)
	{
		foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) && field.FieldType.Assembly == part.GetType().Assembly
				&& field.GetValue(part) is MonoBehaviour inner && inner != root)
			{
				EngineHost.WireParts(inner);
			}
		}
	}

	// The scout direction: the post button over the drawn footballer.
	static void ScoutDirectorControllerSceneFile(MonoBehaviour root)
	{
		PostTrigger(root.transform);
	}

	// A screen's post button: the post trigger's prefab under the screen's anchor.
	static void PostTrigger(Transform screen)
	{
		EngineHost.CreatePlaceholder("SNSPostTriggerAnchor", screen).AddComponent<SNSPostTriggerAnchor>();
		SNSPostTriggerAnchor.AttachPostTrigger(screen.gameObject);
	}

	// The friend list of the friend, friendly match and trade scenes: its row template (inactive, as a
	// template is) holds the row's script and its parts, each button's label inside it; its text for a list
	// with no one (a search that finds no one) shows the text of its id.
	static void FriendRows(FriendList.CanvasFriend canvas)
	{
		FriendList.FriendImageWindow row = canvas.e_FriendPanelPrefab.AddComponent<FriendList.FriendImageWindow>();
		EngineHost.WireParts(row);
		row.e_TextButtonYes.transform.SetParent(row.e_ObjButtonYes.transform, false);
		row.e_TextButtonNo.transform.SetParent(row.e_ObjButtonNo.transform, false);
		row.e_TextButtonNo2.transform.SetParent(row.e_ObjButtonNo2.transform, false);
		canvas.e_FriendPanelPrefab.SetActive(false);
		canvas.e_TextEmpty.gameObject.AddComponent<CustomText>().e_TextId = "MSG_COMMON_T_NOSEARCH";
	}

	static void FriendSceneFile(MonoBehaviour root)
	{
		FriendRows(((FriendScene)root).e_CanvasFriend);
	}

	static void FriendlyMatchSceneFile(MonoBehaviour root)
	{
		FriendRows(((FriendlyMatchScene)root).e_CanvasFriend);
	}

	// The trade scene: its partner list (FriendRows); the templates of the trade's condition rows hold
	// their script and its parts; the player select window's template (inactive) holds its script, and
	// its row template (inactive) a footballer's row with its parts, its yes button's label inside it; the
	// parts of the trade screen's campaign telop. The partner's condition rows have no cancel button.
	static void TradeSceneFile(MonoBehaviour root)
	{
		FriendRows(((TradeScene)root).e_CanvasFriend);
		CanvasTrade trade = ((TradeScene)root).e_CanvasTrade;
		CanvasTradePlayerSelect select = trade.e_PrefabPlayerSelect.AddComponent<CanvasTradePlayerSelect>();
		EngineHost.WireParts(select);
		TradePlayerPanel row = select.e_PanelPrefab.AddComponent<TradePlayerPanel>();
		EngineHost.WireParts(row);
		row.eTextYesBtn.transform.SetParent(row.eButtonYes.transform, false);
		select.e_PanelPrefab.SetActive(false);
		trade.e_PrefabPlayerSelect.SetActive(false);
		EngineHost.WireParts(trade.e_CampaignTelop);
		foreach (GameObject template in new[] { trade.e_ObjMyTradeConditionPanel, trade.e_ObjOtherTradeConditionPanel })
		{
			TradeConditionPanel panel = template.AddComponent<TradeConditionPanel>();
			panel.e_TextName = EngineHost.CreatePlaceholder("e_TextName", template.transform).AddComponent<UnityEngine.UI.Text>();
			panel.e_TextCount = EngineHost.CreatePlaceholder("e_TextCount", template.transform).AddComponent<UnityEngine.UI.Text>();
			panel.e_ObjItemImage = EngineHost.CreatePlaceholder("e_ObjItemImage", template.transform);
			panel.e_ObjCancelButton = EngineHost.CreatePlaceholder("e_ObjCancelButton", template.transform);
		}
		trade.e_ObjOtherTradeConditionPanel.GetComponent<TradeConditionPanel>().e_ObjCancelButton.SetActive(false);
	}

	// The invite scene: the teacher search's row template (inactive) holds a club's row with its parts
	// (InviteRow; those of a disciple's row, its dismiss and cheer buttons and cheer wait, hidden); the
	// disciple list names its row's prefab (PrefabTable); the parts of
	// the campaign telops of the disciple search and of the teacher and disciple screen.
	static void InviteSceneFile(MonoBehaviour root)
	{
		InviteScene invite = (InviteScene)root;
		InvitePanel teacher = invite.e_TeacherSearch.e_PanelPrefab.AddComponent<InvitePanel>();
		EngineHost.WireParts(teacher);
		InviteRow(teacher);
		foreach (GameObject disciples in new[] { teacher.e_DiscipleCancelButton, teacher.e_CheerButton, teacher.e_LimitTimeObject })
		{
			disciples.SetActive(false);
		}
		invite.e_TeacherSearch.e_PanelPrefab.SetActive(false);
		invite.e_DiscipleWanted.e_PanelPrefab = PrefabTable.DISCIPLE_ROW;
		EngineHost.WireParts(invite.e_DiscipleWanted.e_CampaignTelopScroll);
		EngineHost.WireParts(invite.e_TeacherAndStudent.e_CampaignTelopScroll);
	}

	// A club's row of the invite scene with its parts: each button's label inside it.
	internal static void InviteRow(InvitePanel row)
	{
		row.e_DiscipleButtonText.transform.SetParent(row.e_DiscipleButton.transform, false);
		row.e_DiscipleCancelButtonText.transform.SetParent(row.e_DiscipleCancelButton.transform, false);
		row.e_CheerButtonText.transform.SetParent(row.e_CheerButton.transform, false);
		row.e_LimitTimeText.transform.SetParent(row.e_LimitTimeObject.transform, false);
	}

	// The settings scene: its toggles (BGM, SE, notifications), each wired to its callback.
	static void OthersSceneFile(MonoBehaviour root)
	{
		OthersScene others = (OthersScene)root;
		others.eBgmToggle.onValueChanged.AddListener(others.OnValueChangedBgm);
		others.eSeToggle.onValueChanged.AddListener(others.OnValueChangedSe);
		others.eNotificationToggle.onValueChanged.AddListener(others.OnValueChangedNotification);
	}

	// A list's item button: its script and the script's parts, the texts of its sale's time
	// limit, its stock left and its exchange period each inside the object that shows it; its time
	// limit's clock hidden until a dialog shows it.
	internal static void ItemButton(ButtonItem button)
	{
		EngineHost.WireParts(button);
		button.e_TimeIcon.SetActive(false);
		button.e_TextLimit.transform.SetParent(button.e_BaseLimitSet.transform, false);
		button.e_TextRemaining.transform.SetParent(button.e_BaseRemaining.transform, false);
		button.e_TextPeriod.transform.SetParent(button.e_BasePeriod.transform, false);
	}

	// A list's row template: an item button as a list's, an asset under the inactive holder (the list
	// shows its copies).
	internal static void ItemRow(GameObject row, Transform assets)
	{
		ItemButton(row.AddComponent<ButtonItem>());
		row.transform.SetParent(assets, false);
	}

	// A scene's list that its scene file holds on the scene's own object, the one the scene registers for
	// the back key, which the list asks for that object: the blank part goes, and the list's script on the
	// root gets its parts.
	static T OnRootObject<T>(MonoBehaviour root, T blank) where T : MonoBehaviour
	{
		UnityEngine.Object.DestroyImmediate(blank.gameObject);
		T list = root.gameObject.AddComponent<T>();
		EngineHost.WireParts(list);
		return list;
	}

	// The item scene (its item list on its own object): the parts of its item list's campaign telop, and the list's button prefab with its
	// script and the script's parts (an asset, under an inactive holder: the list shows its copies).
	static void ItemSceneFile(MonoBehaviour root)
	{
		ItemScene scene = (ItemScene)root;
		ItemBaseScene list = scene.eItemBaseScene = OnRootObject(root, scene.eItemBaseScene);
		EngineHost.WireParts(list.eCampaignTelopScroll);
		ItemRow(list.eItemPrefab, Assets(root));
	}

	// The present box scene: its gift panel prefab (an asset, under an inactive holder: the box shows its
	// copies), and the labels of its receive all and keep notice buttons inside them (the received and sent
	// tabs hide both).
	static void UserBoxSceneFile(MonoBehaviour root)
	{
		UserBoxScene box = (UserBoxScene)root;
		box.ePanelPrefab.transform.SetParent(Assets(root), false);
		box.eTextItemAll.transform.SetParent(box.eItemAllBtn.transform, false);
		box.eTextSave.transform.SetParent(box.eSaveBtn.transform, false);
	}

	// The shop scene (its shop on its own object): the parts of its shop's campaign telop, its list's button prefab with its script
	// and the script's parts (an asset, under an inactive holder: the list shows its copies), and its tabs (each toggle with its labelled toggle and the label).
	static void ItemShopSceneFile(MonoBehaviour root)
	{
		ItemShopScene scene = (ItemShopScene)root;
		ItemShopDialog shop = scene.eItemShopDialog = OnRootObject(root, scene.eItemShopDialog);
		EngineHost.WireParts(shop.eCampaignTelopScroll);
		ItemRow(shop.eItemPrefab, Assets(root));
		for (int i = 0; i < shop.eToggle.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(shop.eLabelToggle[i].gameObject);
			shop.eLabelToggle[i] = shop.eToggle[i].gameObject.AddComponent<LabelToggle>();
			EngineHost.WireParts(shop.eLabelToggle[i]);
		}
	}

	// The medal trade scene (its list on its own object): the parts of its list's campaign telop, and the list's button prefab with
	// its script and the script's parts (an asset, under an inactive holder: the list shows its copies).
	static void MedalTradeSceneFile(MonoBehaviour root)
	{
		MedalTradeScene scene = (MedalTradeScene)root;
		MedalTradeDialog trade = scene.eMedalTradeDialog = OnRootObject(root, scene.eMedalTradeDialog);
		EngineHost.WireParts(trade.eCampaignTelopScroll);
		ItemRow(trade.eItemPrefab, Assets(root));
	}

	// The ticket exchange scene: the parts of its exchange list's campaign telop, and the prefabs of the
	// list's button, of the held tickets' row and of the filter's choice window, each with its script and
	// the script's parts (assets, under an inactive holder: the lists and the filter show their copies).
	// The choice window's row template (TogglePanel, in its scroll area; the window hides it) is a choice:
	// its toggle's value change goes to the row, whose labelled toggle colours its name; the window's OK
	// and close buttons tapped go to the window.
	static void ExchangeTicketsSceneFile(MonoBehaviour root)
	{
		ExchangeTicketsDialog list = ((ExchangeTicketsScene)root).eExchangeTicketsDialog;
		EngineHost.WireParts(list.eCampaignTelopScroll);
		ItemButton(list.eItemPrefab.AddComponent<ExchangeButtonItem>());
		EngineHost.WireParts(list.e_TicketItemPrefab.AddComponent<PossessionExchangeTicketsItem>());
		ChoiceOkWindow window = list.e_SelectWindowPrefab.AddComponent<ChoiceOkWindow>();
		EngineHost.WireParts(window);
		ChoiceOkPanel row = window.e_ObjChoiceOkPanel.AddComponent<ChoiceOkPanel>();
		EngineHost.WireParts(row);
		window.e_ObjChoiceOkPanel.name = "TogglePanel";
		window.e_ObjChoiceOkPanel.transform.SetParent(window.e_ObjScrollArea.transform, false);
		UnityEngine.Object.DestroyImmediate(row.e_LabelToggle.gameObject);
		row.e_LabelToggle = row.e_Toggle.gameObject.AddComponent<LabelToggle>();
		row.e_LabelToggle.view = row.e_TextName;
		EngineHost.AddPersistentListener(row.e_Toggle.onValueChanged, row.OnToggleValueChanged);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ButtonOk", window.transform).AddComponent<Button>().onClick, window.OnClickOkBtn);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ButtonClose", window.transform).AddComponent<Button>().onClick, window.OnClickCloseBtn);
		Transform assets = Assets(root);
		list.eItemPrefab.transform.SetParent(assets, false);
		list.e_TicketItemPrefab.transform.SetParent(assets, false);
		list.e_SelectWindowPrefab.transform.SetParent(assets, false);
	}

	// The union scene: the member screen's tabs, one labelled toggle for each slot of its arrays, its
	// member panel prefab with the panel's parts and the search, box and offer list screens' panel prefabs
	// (inactive), the parts of the screens' campaign telops and of the free top's panel scroll; the member
	// screen's resource button's label inside it. The member panel's action buttons, one for each ButtonType
	// in its order, each tapped calls its action with its index, and the panel's own button taps the row;
	// the join tab's and the lobby's badge texts sit inside their badges, the lobby's union cup texts inside
	// their time and information bases. The offer list's selected row is none until a row is tapped; the
	// offer row's accept and decline buttons (each label inside its button) and the row itself are tapped;
	// the offer form's register parts sit inside its register view, its withdraw parts inside its withdraw
	// view. The free top's panels (one a PanelType, in its order) hold their parts, the badge text inside
	// the badge, and a tap opens the panel's screen. The lobby's log row template is hidden.
	static void UnionSceneFile(MonoBehaviour root)
	{
		UnionClient.UnionScene union = (UnionClient.UnionScene)root;
		UnionClient.UnionMember member = union.e_UnionMember;
		UnionClient.UnionMemberPanel row = member.e_UnionMemberPanelPrefab.AddComponent<UnionClient.UnionMemberPanel>();
		EngineHost.WireParts(row);
		row.e_ActionButton = new GameObject[(int)UnionClient.UnionMemberPanel.ButtonType.NUM];
		for (int i = 0; i < row.e_ActionButton.Length; i++)
		{
			row.e_ActionButton[i] = EngineHost.CreatePlaceholder("e_ActionButton[" + i + "]", row.transform);
			EngineHost.AddIntPersistentListener(row.e_ActionButton[i].AddComponent<Button>().onClick, row.OnClickActionButton, i);
		}
		EngineHost.AddPersistentListener(member.e_UnionMemberPanelPrefab.AddComponent<Button>().onClick, row.OnClickPanel);
		member.e_UnionMemberPanelPrefab.SetActive(false);
		member.e_ToJoinTabBadgeText.transform.SetParent(member.e_ToJoinTabBadge.transform, false);
		union.e_UnionLobby.e_MemberBadgeText.transform.SetParent(union.e_UnionLobby.e_MemberBadgeObj.transform, false);
		UnionClient.UnionLobby lobby = union.e_UnionLobby;
		foreach (Component part in new Component[] { lobby.e_UnionCupLimitedText, lobby.e_UnionCupTimeText, lobby.e_UnionCupRemainingTime, lobby.e_UnionCupSpanText })
		{
			part.transform.SetParent(lobby.e_UnionCupTimeBase.transform, false);
		}
		foreach (Component part in new Component[] { lobby.e_UnionCupScoreTitleText, lobby.e_UnionCupScoreNumText, lobby.e_UnionCupRankingText })
		{
			part.transform.SetParent(lobby.e_UnionCupInfoBase.transform, false);
		}
		member.e_ResourceButtonText.transform.SetParent(member.e_ResourceButton.transform, false);
		EngineHost.WireParts(union.e_UnionSearch.e_SearchPanelPrefab.AddComponent<UnionClient.UnionSearchPanel>());
		union.e_UnionSearch.e_SearchPanelPrefab.SetActive(false);
		EngineHost.WireParts(union.e_UnionBox.e_BoxPanelPrefab.AddComponent<UnionClient.UnionBoxPanel>());
		union.e_UnionBox.e_BoxPanelPrefab.SetActive(false);
		UnionClient.UnionFreeOfferPanel offer = union.e_UnionFreeOfferList.e_OfferPanelPrefab.AddComponent<UnionClient.UnionFreeOfferPanel>();
		EngineHost.WireParts(offer);
		offer.e_BtnOkText.transform.SetParent(offer.e_BtnOk.transform, false);
		offer.e_BtnCancelText.transform.SetParent(offer.e_BtnCancel.transform, false);
		EngineHost.AddPersistentListener(offer.e_BtnOk.onClick, offer.OnClickOk);
		EngineHost.AddPersistentListener(offer.e_BtnCancel.onClick, offer.OnClickCancel);
		EngineHost.AddPersistentListener(offer.gameObject.AddComponent<Button>().onClick, offer.OnClickPanel);
		union.e_UnionFreeOfferList.e_OfferPanelPrefab.SetActive(false);
		UnityEngine.Object.DestroyImmediate(union.e_UnionFreeOfferList.m_selectOfferPanel.gameObject);
		UnionClient.UnionFreeOfferSet form = union.e_UnionFreeOfferSet;
		foreach (Component part in new Component[] { form.e_SetSubTextTitle, form.e_SetPlayNationalityTextTitle, form.e_SetPlayNationalityButtonText, form.e_SetLanguageTextTitle, form.e_SetLanguageButtonText,
			form.e_SetPlayStanceTextTitle, form.e_SetPlayStanceButtonText, form.e_SetAppealCommentTitle, form.e_SetAppealComment, form.e_SetAppealCommentPlaceholderText, form.e_SetOfferButtonText })
		{
			part.transform.SetParent(form.e_SetOfferObj.transform, false);
		}
		foreach (Component part in new Component[] { form.e_CancelSubTextTitle, form.e_CancelPlayNationalityTextTitle, form.e_CancelPlayNationalityText, form.e_CancelLanguageTextTitle, form.e_CancelLanguageText,
			form.e_CancelPlayStanceTextTitle, form.e_CancelPlayStanceText, form.e_CancelAppealCommentTextTitle, form.e_CancelAppealCommentText, form.e_CancelOfferButtonText })
		{
			part.transform.SetParent(form.e_CancelOfferObj.transform, false);
		}
		UnionClient.UnionFreeTop top = union.e_UnionFreeTop;
		UnityEngine.Events.UnityAction[] panelTaps = { top.OnClickSearch, top.OnClickOffer, top.OnClickMake };
		for (int i = 0; i < top.e_PanelList.Length; i++)
		{
			EngineHost.WireParts(top.e_PanelList[i]);
			top.e_PanelList[i].e_TextBadge.transform.SetParent(top.e_PanelList[i].e_ObjBadge.transform, false);
			EngineHost.AddPersistentListener(top.e_PanelList[i].gameObject.AddComponent<Button>().onClick, panelTaps[i]);
		}
		lobby.e_ObjActiveLogPanel.SetActive(false);
		foreach (Component part in new Component[] { union.e_UnionLobby.e_CampaignTelopScroll, member.e_CampaignTelopScroll, union.e_UnionFreeTop.e_CampaignTelop, union.e_UnionFreeTop.e_UnionPanelManager, union.e_UnionFreeOfferSet.e_CampaignTelop, union.e_UnionFreeMake.e_CampaignTelop, union.e_UnionSearch.e_CampaignTelop })
		{
			EngineHost.WireParts(part);
		}
		for (int i = 0; i < member.e_ToggleBtn.Length; i++)
		{
			GameObject tab = EngineHost.CreatePlaceholder("e_ToggleBtn[" + i + "]", member.transform);
			member.e_ToggleBtn[i] = tab.AddComponent<UnityEngine.UI.Toggle>();
			member.e_LabelToggle[i] = tab.AddComponent<LabelToggle>();
		}
	}

	// The rental scene: its windows, one a RentalPlayer.WINDOW, inactive until one is opened; the union's
	// and the friends' helper windows, each with its row prefab (inactive), whose texts are the club, its
	// footballer and the mark of a chosen helper; the cup's helper window with the panels' effects.
	static void RentalPlayerSceneFile(MonoBehaviour root)
	{
		RentalPlayer rental = (RentalPlayer)root;
		rental.eWindow = new GameObject[Enum.GetValues(typeof(RentalPlayer.WINDOW)).Length];
		for (int i = 0; i < rental.eWindow.Length; i++)
		{
			rental.eWindow[i] = EngineHost.CreatePlaceholder("eWindow[" + i + "]", rental.transform);
			rental.eWindow[i].SetActive(false);
		}
		RentalPlayerSetting.GuildHelperWindow guild = rental.eWindow[(int)RentalPlayer.WINDOW.GUILD].AddComponent<RentalPlayerSetting.GuildHelperWindow>();
		HelperRow(guild.ePanelPrefab);
		RentalPlayerSetting.FriendHelperWindow friend = rental.eWindow[(int)RentalPlayer.WINDOW.FRIEND].AddComponent<RentalPlayerSetting.FriendHelperWindow>();
		HelperRow(friend.ePanelPrefab);
		RentalPlayerSetting.HelperWindow helper = rental.eWindow[(int)RentalPlayer.WINDOW.HELPER].AddComponent<RentalPlayerSetting.HelperWindow>();
		HelperPanelRow(helper.ePanelPrefab, Assets(root));
		EngineHost.WireParts(EngineHost.CreatePlaceholder("PanelEffectManage", helper.transform).AddComponent<PanelEffectManage>());
	}

	// The helper window's row prefab (inactive): a footballer's HelperPanel, whose face panel is a copy of
	// its player panel prefab (an asset, its face a blank picture), with the hand's events that go to the
	// window.
	static void HelperPanelRow(GameObject prefab, Transform assets)
	{
		RentalPlayerSetting.HelperPanel row = prefab.AddComponent<RentalPlayerSetting.HelperPanel>();
		EngineHost.WireParts(row);
		row.eRentalPlayerPanel.transform.SetParent(assets, false);
		PlayerPanels(new[] { row.eRentalPlayerPanel });
		row.eRentalPlayerPanel.GetComponent<PlayerPanel>().eFaceImage.sprite = PrefabTable.BlankSprite();
		UnityEngine.Object.DestroyImmediate(row.eRentalPlayerPanel.GetComponent<DragAndDrop>());
		row.eRentalPlayerPanel.AddComponent<RentalPlayerSetting.DragAndDrop>();
		prefab.SetActive(false);
	}

	static void HelperRow(GameObject prefab)
	{
		foreach (string text in new[] { "eClubNameText", "eFootballerNameText", "eSelectText" })
		{
			EngineHost.CreatePlaceholder(text, prefab.transform).AddComponent<Text>();
		}
		prefab.SetActive(false);
	}

	// The scout scene: its screens' templates (the code indexes them: top, detail, result, candidates,
	// history), each hidden until the scene shows its copy; the top's campaign telop and templates of
	// its scout panel (its scout count inside its badge) and its history panel; the cost slots (ticket, currency) of the detail and the scout panel; the
	// detail's remaining time inside its time limit's notice (the detail shows it for a retry's or step's limit); the
	// result's post button and its remaining time inside its time limit's notice (hidden until a retry or step has one),
	// its retries left inside the retry notice; each result button's label inside its button, the scout count inside its
	// badge; each button group inside its get object (the footballer's in ePlayerGet, the item's in eItemGet: the result
	// shows one of them); the history's row template (an asset, under an inactive holder: the history lists its copies)
	// and its next and previous page buttons, tapped.
	static void ScoutSceneFile(MonoBehaviour root)
	{
		ScoutScene scout = (ScoutScene)root;
		Scout.ScoutTop top = ScoutScreen<Scout.ScoutTop>(scout, 0);
		EngineHost.WireParts(top.eCampaign);
		Scout.TopButton button = ScoutPanel<Scout.TopButton>(top.eScoutButton);
		button.eTextNumber.transform.SetParent(button.eObjectNumber.transform, false);
		top.eScoutButton = button;
		top.eHistoryButton = ScoutPanel<Scout.HistoryButton>(top.eHistoryButton);
		button.eObjectCost = new GameObject[SCOUT_COSTS];
		button.eImageCostIcon = new RawImage[SCOUT_COSTS];
		button.eTextCostValue = new Text[SCOUT_COSTS];
		Scout.ScoutDetail detail = ScoutScreen<Scout.ScoutDetail>(scout, 1);
		detail.eCost = new Scout.ScoutDetail.Cost[SCOUT_COSTS];
		for (int i = 0; i < SCOUT_COSTS; i++)
		{
			button.eObjectCost[i] = EngineHost.CreatePlaceholder("eObjectCost[" + i + "]", button.transform);
			button.eImageCostIcon[i] = button.eObjectCost[i].AddComponent<RawImage>();
			button.eTextCostValue[i] = EngineHost.CreatePlaceholder("eTextCostValue", button.eObjectCost[i].transform).AddComponent<Text>();
			detail.eCost[i].image = EngineHost.CreatePlaceholder("eCost[" + i + "]", detail.transform).AddComponent<RawImage>();
			detail.eCost[i].text = EngineHost.CreatePlaceholder("text", detail.eCost[i].image.transform).AddComponent<Text>();
		}
		detail.eRemainingTime.transform.SetParent(detail.eNoticeLimit.transform, false);
		Scout.ScoutResult result = ScoutScreen<Scout.ScoutResult>(scout, 2);
		result.eRemainingTime.transform.SetParent(result.eNoticeLimit.transform, false);
		result.eTextRetry.transform.SetParent(result.eNoticeRetry.transform, false);
		result.eNoticeLimit.SetActive(false);
		foreach (Scout.ScoutResult.ResultButton buttons in new[] { result.eResultButtonPlayer, result.eResultButtonItem })
		{
			buttons.textButtonOK.transform.SetParent(buttons.buttonOK.transform, false);
			buttons.textButtonRelease.transform.SetParent(buttons.buttonRelease.transform, false);
			buttons.textButtonList.transform.SetParent(buttons.buttonList.transform, false);
			buttons.textButtonQuit.transform.SetParent(buttons.buttonQuit.transform, false);
			buttons.textNumScout.transform.SetParent(buttons.badgeNumScout.transform, false);
		}
		result.eResultButtonPlayer.buttonOK.transform.parent.SetParent(result.ePlayerGet.transform, false);
		result.eResultButtonItem.buttonOK.transform.parent.SetParent(result.eItemGet.transform, false);
		PostTrigger(result.transform);
		ScoutScreen<Scout.ScoutCandidate>(scout, 3);
		Scout.ScoutHistory history = ScoutScreen<Scout.ScoutHistory>(scout, 4);
		EngineHost.WireParts(history.ePanel);
		history.ePanel.transform.SetParent(Assets(root), false);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("eNextButton", history.transform).AddComponent<Button>().onClick, history.ClickNextPageButton);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ePrevButton", history.transform).AddComponent<Button>().onClick, history.ClickPrevPageButton);
	}

	const int SCOUT_COSTS = 2;

	// A screen template of the scout scene in place of its blank, with its parts.
	static T ScoutScreen<T>(ScoutScene scout, int index) where T : Scout.ScoutBase
	{
		UnityEngine.Object.DestroyImmediate(scout.eScoutObject[index].gameObject);
		T screen = EngineHost.CreatePlaceholder("eScoutObject[" + index + "]", scout.transform).AddComponent<T>();
		screen.gameObject.SetActive(false);
		scout.eScoutObject[index] = screen;
		return screen;
	}

	// A panel template of the scout top in place of its blank, hidden, with its parts (the scene's link
	// among them).
	static T ScoutPanel<T>(Scout.PanelButton blank) where T : Scout.PanelButton
	{
		Transform top = blank.transform.parent;
		string name = blank.name;
		UnityEngine.Object.DestroyImmediate(blank.gameObject);
		T panel = EngineHost.CreatePlaceholder(name, top).AddComponent<T>();
		panel.gameObject.SetActive(false);
		EngineHost.WireParts(panel);
		return panel;
	}

	// The scout's first direction scene: the footballer it shows and the mob player shown for an item
	// (the code takes the first of each; more would be copies of it).
	static void ScoutDirectorPartASceneFile(MonoBehaviour root)
	{
		ScoutDirectorPartAScene part = (ScoutDirectorPartAScene)root;
		part.eFootballer = new[] { ScoutModel<Scout.Footballer>("eFootballer[0]", root) };
		part.eMobPlayer = new[] { ScoutModel<Scout.MobPlayer>("eMobPlayer[0]", root) };
	}

	// The scout's second direction scenes: the part and target each registers under (its PART_B_TABLE
	// cell), the footballer, mob player, coach and trainer they show, one of each.
	static Action<MonoBehaviour> ScoutDirectorPartBSceneFile(ScoutDirectorPartBScene.PartB partB, ScoutDirectorPartBScene.Target target)
	{
		return root => ScoutDirectorPartBSceneFile(root, partB, target);
	}

	static void ScoutDirectorPartBSceneFile(MonoBehaviour root, ScoutDirectorPartBScene.PartB partB, ScoutDirectorPartBScene.Target target)
	{
		ScoutDirectorPartBScene part = (ScoutDirectorPartBScene)root;
		part.ePartB = partB;
		part.eTarget = target;
		part.eFootballer = new[] { ScoutModel<Scout.Footballer>("eFootballer[0]", root) };
		part.eMobPlayer = new[] { ScoutModel<Scout.MobPlayer>("eMobPlayer[0]", root) };
		part.eCoach = new[] { ScoutModel<Coach>("eCoach[0]", root) };
		part.eTrainer = new[] { ScoutModel<Trainer>("eTrainer[0]", root) };
	}

	// The scout's last direction scene (several results): where its model's copy stands and what it
	// plays, one slot for each kind of result (footballer, item, coach, trainer).
	static void ScoutDirectorPartCSceneFile(MonoBehaviour root)
	{
		ScoutModel model = ((ScoutDirectorPartCScene)root).eModel;
		model.eModelInfo = new ScoutModel.ModelInfo[SCOUT_RESULT_KINDS];
		for (int i = 0; i < SCOUT_RESULT_KINDS; i++)
		{
			model.eModelInfo[i] = new ScoutModel.ModelInfo();
		}
	}

	// The scout's 2D overlay: the item's name inside the item's object.
	static void ScoutDirector2DSceneFile(MonoBehaviour root)
	{
		ScoutDirector2DScene scene = (ScoutDirector2DScene)root;
		scene.eItemName.transform.SetParent(scene.eItem.transform, false);
	}

	const int SCOUT_RESULT_KINDS = 4;

	static T ScoutModel<T>(string name, MonoBehaviour root) where T : Component
	{
		return EngineHost.CreatePlaceholder(name, root.transform).AddComponent<T>();
	}

	// The coaching scene: its three canvases (found by name), each holding its screen: the player list,
	// the player's detail with the exp window, the coach list; the player list's panel template with its
	// parts (name, level, exp ...), the coach list's with its parts (icon, button, pick number and the
	// check mark, shown once picked) and the coach list's exp window; the templates are hidden, the lists
	// show their copies; the text of a filter that finds no one inside the object the list shows then.
	static void CoachingSceneFile(MonoBehaviour root)
	{
		CoachingScene coaching = (CoachingScene)root;
		Component[][] screens = { new Component[] { coaching.e_PlayerList }, new Component[] { coaching.e_DataScript, coaching.e_ExpWindow }, new Component[] { coaching.e_CoachList } };
		string[] canvases = { "CanvasPlayerList", "CanvasDetailNEW3", "CanvasCoachListNew2" };
		for (int i = 0; i < canvases.Length; i++)
		{
			GameObject canvas = EngineHost.CreatePlaceholder(canvases[i], root.transform);
			foreach (Component screen in screens[i])
			{
				screen.transform.SetParent(canvas.transform, false);
			}
		}
		coaching.e_PlayerList.e_TextSearchNotFind.e_Text.transform.SetParent(coaching.e_PlayerList.e_TextSearchNotFind.e_Object.transform, false);
		coaching.e_PlayerList.ePlayerObjectPrefab.SetActive(false);
		EngineHost.WireParts(coaching.e_PlayerList.ePlayerObjectPrefab.AddComponent<TrainingPlayerPanelInfo>());
		coaching.e_CoachList.eCoachObjectPrefab.SetActive(false);
		CoachingItemPanelInfo coach = coaching.e_CoachList.eCoachObjectPrefab.AddComponent<CoachingItemPanelInfo>();
		EngineHost.WireParts(coach);
		coach.eCheckmark.SetActive(false);
		EngineHost.WireParts(coaching.e_CoachList.e_ExpWindow);
	}

	// The player list scene: its list's scroll (a grid of two columns), the player panel template
	// with its parts (the scroll shows its copies; a copy's link to an original panel is not the
	// template's; the reason a footballer can't be used inside the overlay that shows it) and the text
	// of a filter that finds no one inside the object the list shows then. The panel template and the
	// scroll's own row template (which the list never copies) are assets, under an inactive holder.
	static void PlayerListSceneFile(MonoBehaviour root)
	{
		PlayerList.TextObject notFound = ((PlayerListScene)root).ePlayerList.e_TextSearchNotFind;
		notFound.e_Text.transform.SetParent(notFound.e_Object.transform, false);
		PlayerListPanelManager panels = ((PlayerListScene)root).ePlayerList.ePanelManager;
		EngineHost.WireParts(panels);
		EngineHost.WireParts(panels.eScroll);
		Transform assets = Assets(root);
		ScrollView(panels.eScroll, assets);
		panels.eScroll.eContentPanel.AddComponent<GridLayoutGroup>().constraintCount = PLAYER_LIST_COLUMNS;
		PlayerListPanel panel = panels.ePlayerPanel.AddComponent<PlayerListPanel>();
		EngineHost.WireParts(panel);
		UnityEngine.Object.DestroyImmediate(panel.mCopyBase.gameObject);
		EngineHost.WireParts(panel.eInfo);
		EngineHost.WireParts(panel.eInfo.eBadge);
		panel.eInfo.eNgText.transform.SetParent(panel.eInfo.eFrontParts.transform, false);
		InfoInFrame(panel, panel.eInfo);
		panels.ePlayerPanel.transform.SetParent(assets, false);
	}

	// A footballer panel's parts inside its frame ("Panel"), which the panel hides while it holds no
	// footballer (a list's panel past its last footballer).
	static void InfoInFrame(Component panel, Component info)
	{
		info.transform.SetParent(panel.transform.Find("Panel"), false);
	}

	const int PLAYER_LIST_COLUMNS = 2;

	// The formation scene: its root "Formation" (the menus find their canvas by "Formation/FormationMenu"),
	// its menu (found by name), the formation editor with its tactical list, its field (ten field
	// players' panels and the keeper's), its bench (five panels), its deck switch's five markers and
	// its front board, the panels' effect manager with its position frames, the front camera the
	// panels' window is drawn by and the main camera its change line is placed by. The editor's parts
	// are its own (no second, blank copy left in the scene); the deck switch saves through the tactical
	// list's start button, and the tactical list's deck name button renames its label.
	static void FormationSceneFile(MonoBehaviour root)
	{
		root.gameObject.name = "Formation";
		GameObject menu = EngineHost.CreatePlaceholder("FormationMenu", root.transform);
		FormationMenu.FormationEditMenu edit = menu.AddComponent<FormationMenu.FormationEditMenu>();
		TacticalList(edit.eTacticalList);
		FieldPlayerManager field = edit.eFieldList.AddComponent<FieldPlayerManager>();
		EngineHost.WireParts(field);
		PlayerPanels(field.ePlayer);
		PlayerPanels(new[] { field.eGoalKeeper });
		BenchManager bench = edit.eBenchList.AddComponent<BenchManager>();
		EngineHost.WireParts(bench);
		PlayerPanels(bench.ePlayer);
		ClubHouse(edit);
		DragObj(edit);
		edit.eDeckSwitchBtn.eStart = edit.eTacticalList.eStartBtn;
		EngineHost.WireParts(edit.eDeckSwitchBtn);
		edit.eTacticalList.eDeckNameBtn.AddComponent<FormationMenu.DeckNameBtn>().e_DeckSwitch = edit.eDeckSwitchBtn;
		EngineHost.WireParts(edit.m_frontboard);
		edit.eSubMenu.e_StartButton = edit.eTacticalList.eStartBtn;
		edit.eSubMenu.e_TacticalList = edit.eTacticalList;
		EngineHost.WireParts(edit.eSubMenu);
		EngineHost.WireParts(EngineHost.CreatePlaceholder("PanelEffectManage", menu.transform).AddComponent<PanelEffectManage>());
		GameObject cameras = EngineHost.CreatePlaceholder("Camera", root.transform);
		EngineHost.CreatePlaceholder("Front Camera", cameras.transform).AddComponent<Camera>();
		EngineHost.CreatePlaceholder("Main Camera", cameras.transform).AddComponent<Camera>();
	}

	// The formation menu's canvas, which holds the reserve list that the code loads (not in the scene),
	// and the club house panel, a drop target with its lock image that finds the reserve list by its
	// path, hidden until the club house mode shows it. It is no player panel (the drag asks it for one
	// as the pointer leaves it): none is added to it.
	static void ClubHouse(FormationMenu.FormationEditMenu edit)
	{
		EngineHost.CreatePlaceholder("Canvas", edit.transform);
		UnityEngine.Object.DestroyImmediate(edit.eReserveList);
		UnityEngine.Object.DestroyImmediate(edit.e_ClubHousePanel.gameObject);
		GameObject panel = new GameObject("e_ClubHousePanel", typeof(RectTransform));
		panel.transform.SetParent(edit.transform, false);
		panel.AddComponent<LockImage>();
		ClubHousePanel clubHouse = panel.AddComponent<ClubHousePanel>();
		DropTarget(clubHouse);
		UnityEngine.Object.DestroyImmediate(clubHouse.eReserveManager.gameObject);
		edit.e_ClubHousePanel = clubHouse;
		panel.SetActive(false);
	}

	// The formation menu's tactical list with its buttons, the opponent's panel with its texts, the start
	// button's game start button at index 3 (which unlocks the start button), and the formation button's label. The match and the regulation window are not in the scene (the code
	// sets and loads them).
	static void TacticalList(FormationMenu.TacticalManager tactical)
	{
		EngineHost.WireParts(tactical);
		EngineHost.WireParts(tactical.eStartBtn);
		EngineHost.WireParts(tactical.eEnemyPanel);
		tactical.e_FormationBtn.eFormationText = EngineHost.CreatePlaceholder("eFormationText", tactical.e_FormationBtn.transform).AddComponent<Text>();
		tactical.eStartBtn.eButtons[3].gameObject.AddComponent<GameStartButton>().eStartBtn = tactical.eStartBtn;
		UnityEngine.Object.DestroyImmediate(tactical.m_game.gameObject);
		UnityEngine.Object.DestroyImmediate(tactical.eRegWindow.gameObject);
	}

	// The editor's drag proxy: its panel (the dragged player's picture), the editor and the club house
	// panel it drops into. The tutorial's proxy is the tutorial scene's, and the code loads the member
	// change window: neither is in this scene.
	static void DragObj(FormationMenu.FormationEditMenu edit)
	{
		DragPanel drag = edit.eDragObj;
		GameObject panel = EngineHost.CreatePlaceholder("ePanel", drag.transform);
		PlayerPanels(new[] { panel });
		drag.ePanel = panel.GetComponent<PlayerPanel>();
		drag.eEditMenu = edit;
		drag.eStockYardPanel = edit.e_ClubHousePanel;
		EngineHost.WireParts(drag);
		UnityEngine.Object.DestroyImmediate(drag.mTutorialPanel.gameObject);
		UnityEngine.Object.DestroyImmediate(drag.eChangeWindow.gameObject);
	}

	// The player panels of the field or the bench, each with its parts (its face image's sprite blank art)
	// and its footer's and headers' parts, and the hand's events (DragAndDrop hands them to the editor's
	// drag proxy).
	internal static void PlayerPanels(GameObject[] panels)
	{
		foreach (GameObject go in panels)
		{
			PlayerPanel panel = go.AddComponent<PlayerPanel>();
			go.AddComponent<DragAndDrop>();
			EngineHost.WireParts(panel);
			panel.eFaceImage.sprite = PrefabTable.BlankSprite();
			// A panel of the scene is no copy of another.
			UnityEngine.Object.DestroyImmediate(panel.mCopyBase.gameObject);
			EngineHost.WireParts(panel.eFooter.AddComponent<FormationPanel.Footer>());
			EngineHost.WireParts(panel.eHeaderParam.AddComponent<FormationPanel.HeaderParam>());
			EngineHost.WireParts(panel.eHeaderType.AddComponent<FormationPanel.HeaderType>());
			EngineHost.WireParts(panel.eHeaderStamina.AddComponent<FormationPanel.HeaderStamina>());
		}
	}

	// The player sell scene: its sell list and its footballer list, whose scroll view lists copies of
	// the sell panel prefab, and the text of a filter that finds no one inside the object the list shows
	// then; the drag proxy carries a dragged footballer's panel onto the sell box. The prefabs (and the
	// scroll's own row template, which the list never copies) are assets, under an inactive holder.
	static void PlayerSellListSceneFile(MonoBehaviour root)
	{
		PlayerSellListScene scene = (PlayerSellListScene)root;
		Transform assets = Assets(root);
		PlayerSellList list = scene.ePlayerList;
		list.e_TextSearchNotFind.e_Text.transform.SetParent(list.e_TextSearchNotFind.e_Object.transform, false);
		SellList(list.eSellManager, null, Network.MessageSellItem.ItemType.DECK_MEMBER, assets);
		PlayerSellListPanelManager panels = list.ePanelManager;
		panels.eSellManager = list.eSellManager;
		EngineHost.WireParts(panels);
		EngineHost.WireParts(panels.eScroll);
		ScrollView(panels.eScroll, assets);
		SellPanel(panels.ePlayerPanel, assets);
		UnityEngine.Object.DestroyImmediate(scene.eDragObj.gameObject);
		scene.eDragObj = SellDrag(root, list.eSellManager);
	}

	// The stockyard (club house) scene: its page manager with its list, whose scroll view lists copies
	// of the stock panel prefab (or, when it sells, of the sell panel prefab); the reserve panel the
	// stocks are dragged onto; its sell list, whose check window sells stocks (not club members); a
	// drag proxy for each mode, the club house's a stock panel itself that carries a stock onto the
	// reserve panel. The scroll's own row template (which the list never copies) waits with the prefabs.
	static void StockyardSceneFile(MonoBehaviour root)
	{
		StockyardScene scene = (StockyardScene)root;
		Transform assets = Assets(root);
		Stockyard stockyard = scene.eStockyard;
		SellList(stockyard.eSellManager, stockyard, default(Network.MessageSellItem.ItemType), assets);
		EngineHost.WireParts(stockyard.ePageManager);
		StockyardPanelManager panels = stockyard.ePageManager.ePanelManager;
		panels.eSellManager = stockyard.eSellManager;
		EngineHost.WireParts(panels);
		EngineHost.WireParts(panels.eScroll);
		ScrollView(panels.eScroll, assets);
		SellPanel(panels.eSellPlayerPanel, assets);
		panels.ePlayerPanel.transform.SetParent(assets, false);
		StockPanelParts(panels.ePlayerPanel.AddComponent<StockPanel>());
		panels.ePlayerPanel.AddComponent<DragAndDrop>();
		ReservePanel reserve = stockyard.e_ReservePanel;
		DropTarget(reserve);
		UnityEngine.Object.DestroyImmediate(scene.eDragObj.gameObject);
		UnityEngine.Object.DestroyImmediate(scene.eDragSellObj.gameObject);
		GameObject drag = EngineHost.CreatePlaceholder("eDragObj", root.transform);
		StockPanel dragged = drag.AddComponent<StockPanel>();
		StockPanelParts(dragged);
		DragStockPanel stockDrag = drag.AddComponent<DragStockPanel>();
		UnityEngine.Object.DestroyImmediate(stockDrag.ePanel.gameObject);
		stockDrag.ePanel = dragged;
		UnityEngine.Object.DestroyImmediate(stockDrag.eReservePanel.gameObject);
		stockDrag.eReservePanel = reserve;
		scene.eDragObj = stockDrag;
		scene.eDragSellObj = SellDrag(root, stockyard.eSellManager);
	}

	// A footballer list's scroll holds the engine's scroll view, which moves the list's content up and
	// down on a drag (the scroll refills its panels from where the content is); its own row template,
	// which the list never copies, waits with the scene's assets.
	static void ScrollView(ScrollPlayerGridViewControl scroll, Transform assets)
	{
		scroll.eContentsPrefab.transform.SetParent(assets, false);
		ScrollRect view = scroll.gameObject.AddComponent<ScrollRect>();
		view.content = (RectTransform)scroll.eContentPanel.transform;
		view.horizontal = false;
	}

	static void StockPanelParts(StockPanel panel)
	{
		EngineHost.WireParts(panel);
		UnityEngine.Object.DestroyImmediate(panel.mCopyBase.gameObject);
		EngineHost.WireParts(panel.eInfo);
		InfoInFrame(panel, panel.eInfo);
	}

	// A drop target of the drags (an icon panel, no copy of another) with the hand's events, which
	// report a drag's pointer over it.
	static void DropTarget(IconPanel icon)
	{
		EngineHost.WireParts(icon);
		UnityEngine.Object.DestroyImmediate(icon.mCopyBase.gameObject);
		icon.ePanelCategory = PlayerPanelBase.Category.Icon;
		icon.gameObject.AddComponent<DragAndDrop>();
	}

	// The holder of a scene's prefabs: assets, inactive, so that only their copies show.
	static Transform Assets(MonoBehaviour root)
	{
		GameObject assets = EngineHost.CreatePlaceholder("assets", root.transform);
		assets.SetActive(false);
		return assets.transform;
	}

	// A sell list: its sell button (locked while nothing is chosen), its sell box (a drop target with
	// the hand's events) and its check window (hidden until the sell button opens it), which lists the
	// footballers to sell with copies of its panel prefab (a sell panel with its information part; the
	// scroll's own row template, which it never copies, waits with it); the stockyard whose stocks it sells, if any.
	static void SellList(SellListManager sell, Stockyard stockyard, Network.MessageSellItem.ItemType type, Transform assets)
	{
		EngineHost.WireParts(sell);
		if (stockyard == null)
		{
			UnityEngine.Object.DestroyImmediate(sell.eStockyard.gameObject);
		}
		sell.eSellBtn.gameObject.AddComponent<LockButton>();
		DropTarget(sell.eIconPanel);
		SellCheckWindow check = sell.eCheckWindow;
		EngineHost.WireParts(check);
		check.eItemType = type;
		EngineHost.WireParts(check.ePanelManager);
		EngineHost.WireParts(check.ePanelManager.eScroll);
		check.ePanelManager.ePlayerPanel.transform.SetParent(assets, false);
		check.ePanelManager.eScroll.eContentsPrefab.transform.SetParent(assets, false);
		SellPanelParts(check.ePanelManager.ePlayerPanel.AddComponent<PlayerSellPanel>());
	}

	// A sell panel prefab (an asset): the panel with its information part and the hand's events.
	static void SellPanel(GameObject prefab, Transform assets)
	{
		prefab.transform.SetParent(assets, false);
		SellPanelParts(prefab.AddComponent<PlayerSellPanel>());
		prefab.AddComponent<DragAndDrop>();
	}

	static void SellPanelParts(PlayerSellPanel panel)
	{
		EngineHost.WireParts(panel);
		// A panel of the list is no copy of another.
		UnityEngine.Object.DestroyImmediate(panel.mCopyBase.gameObject);
		EngineHost.WireParts(panel.eInfo);
		InfoInFrame(panel, panel.eInfo);
	}

	// The sell screens' drag proxy: its panel (the dragged footballer's) and the sell box it drops into.
	static DragSellListPanel SellDrag(MonoBehaviour root, SellListManager sell)
	{
		DragSellListPanel drag = EngineHost.CreatePlaceholder("eDragSellObj", root.transform).AddComponent<DragSellListPanel>();
		SellPanelParts(drag.ePanel);
		UnityEngine.Object.DestroyImmediate(drag.eSellPanel.gameObject);
		drag.eSellPanel = sell.eIconPanel;
		return drag;
	}

	// The career scene: its area select with its parts and its campaign telop's; the area panel prefab
	// holds its panel's script and parts.
	static void CareerSceneFile(MonoBehaviour root)
	{
		CareerAreaSelect select = ((CareerScene)root).eCareerAreaSelect;
		EngineHost.WireParts(select);
		EngineHost.WireParts(select.eCampaignTelopScroll);
		select.eAreaObjectPrefab.SetActive(false);
		EngineHost.WireParts(select.eAreaObjectPrefab.AddComponent<AreaObject>());
	}

	// The league situation scene: its row of prize icons (the code sizes the array; the scene file
	// wires each icon); the remaining time's text inside its panel (hidden for a league with no end).
	static void LeagueSituationSceneFile(MonoBehaviour root)
	{
		PrizeIcons(((LeagueSituationScene)root).ePrizeIcon, root.transform);
		((LeagueSituationScene)root).e_RemainTime.transform.SetParent(((LeagueSituationScene)root).eTimePanel.transform, false);
	}

	// The raid scene: its row of prize icons, as in the league situation scene.
	static void CareerRaidSceneFile(MonoBehaviour root)
	{
		PrizeIcons(((CareerRaidScene)root).ePrizeIcon, root.transform);
	}

	static void PrizeIcons(AwardIcon[] icons, Transform parent)
	{
		for (int i = 0; i < icons.Length; i++)
		{
			icons[i] = EngineHost.CreatePlaceholder("ePrizeIcon[" + i + "]", parent).AddComponent<AwardIcon>();
		}
	}

	// The union cup menu: the prefab of its situation panel, with the three panels in it, the
	// ranking's grid and its member panel prefab (a prefab's panels are wired in the prefab, deeper than the
	// blank placeholders go), each panel pointing at the situation panel that holds it; the score panel's
	// buttons tap its union ranking and cup info. Prefabs stay inactive; the menu activates its copy. The
	// ranking's and the member panel's prefabs are assets, active as the engine holds them, under an inactive
	// holder: their copies show as they are made; the ranking row's texts are the rank, the union and its
	// points. The member panel's own button taps the row (its club's information). The grid's own row
	// template, which the ranking never copies, the ranking's row template and the cup info's prefab wait with
	// the assets; the blanks that these prefabs replace are dropped.
	static void GuildCupTopMenuSceneFile(MonoBehaviour root)
	{
		UnionCup.UnionCupSituation situation = PrefabPart<UnionCup.UnionCupSituation>("eUnionCupSituationPrefab", null);
		situation.gameObject.SetActive(false);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationInfo.gameObject);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationScore.gameObject);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationRanking.gameObject);
		situation.eUnionCupSituationInfo = PrefabPart<UnionCup.UnionCupSituationInfo>("eUnionCupSituationInfo", situation.transform);
		situation.eUnionCupSituationScore = PrefabPart<UnionCup.UnionCupSituationScore>("eUnionCupSituationScore", situation.transform);
		situation.eUnionCupSituationRanking = PrefabPart<UnionCup.UnionCupSituationRanking>("eUnionCupSituationRanking", situation.transform);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationInfo.eUnionCupSituation.gameObject);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationScore.eUnionCupSituation.gameObject);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationRanking.eUnionCupSituation.gameObject);
		situation.eUnionCupSituationInfo.eUnionCupSituation = situation;
		situation.eUnionCupSituationScore.eUnionCupSituation = situation;
		situation.eUnionCupSituationRanking.eUnionCupSituation = situation;
		EngineHost.AddPersistentListener(situation.eUnionCupSituationScore.eUnionRankingButton.button.onClick, situation.eUnionCupSituationScore.OnClickUnionRanking);
		EngineHost.AddPersistentListener(situation.eUnionCupSituationScore.eCupInfoButton.button.onClick, situation.eUnionCupSituationScore.OnClickCupInfo);
		EngineHost.WireParts(situation.eUnionCupSituationRanking.eGridView);
		GameObject assets = EngineHost.CreatePlaceholder("assets", null);
		assets.SetActive(false);
		UnionCup.UnionCupMemberPanel member = PrefabPart<UnionCup.UnionCupMemberPanel>("eUnionCupMemberPanelPrefab", assets.transform);
		EngineHost.AddPersistentListener(member.gameObject.AddComponent<Button>().onClick, member.OnClickClubInformation);
		UnityEngine.Object.DestroyImmediate(situation.eUnionCupSituationRanking.eUnionCupMemberPanelPrefab);
		situation.eUnionCupSituationRanking.eUnionCupMemberPanelPrefab = member.gameObject;
		situation.eUnionCupSituationRanking.eGridView.eContentsPrefab.transform.SetParent(assets.transform, false);
		UnityEngine.Object.DestroyImmediate(((UnionCup.GuildCupTopMenuScene)root).eUnionCupSituationPrefab);
		((UnionCup.GuildCupTopMenuScene)root).eUnionCupSituationPrefab = situation.gameObject;
		((UnionCup.GuildCupTopMenuScene)root).eUnionCupInfoPrefab.transform.SetParent(assets.transform, false);
		UnionCup.UnionCupRanking ranking = PrefabPart<UnionCup.UnionCupRanking>("eRankingPrefab", assets.transform);
		ranking.ePanelPrefab.transform.SetParent(assets.transform, false);
		foreach (string text in new[] { "eRankText", "eUnionNameText", "ePointText" })
		{
			EngineHost.CreatePlaceholder(text, ranking.ePanelPrefab.transform).AddComponent<Text>();
		}
		UnityEngine.Object.DestroyImmediate(((UnionCup.GuildCupTopMenuScene)root).eRankingPrefab);
		((UnionCup.GuildCupTopMenuScene)root).eRankingPrefab = ranking.gameObject;
	}

	// A part of a prefab whose script's editor-wired fields are blank placeholders, then put under
	// parent.
	static T PrefabPart<T>(string name, Transform parent) where T : Component
	{
		T part = EngineHost.CreatePlaceholder(name, null).AddComponent<T>();
		if (parent != null)
		{
			part.transform.SetParent(parent, false);
		}
		return part;
	}

	// The free kick scene (the daily flick game): its mini game manager (found by its name), the game's
	// ball with its effect and rigid body, and its camera, which follows the ball.
	static void FreeKickSceneFile(MonoBehaviour root)
	{
		GameObject manager = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/Minigame/MiniGameManager"));
		manager.name = "MiniGameManager";
		manager.transform.SetParent(root.transform, false);
		GameObject game = EngineHost.CreatePlaceholder("Game", root.transform);
		GameObject ball = EngineHost.CreatePlaceholder("Ball", game.transform);
		ball.AddComponent<Rigidbody>();
		EngineHost.CreatePlaceholder("Effect Emitter BallEffect", ball.transform);
		GameObject camera = EngineHost.CreatePlaceholder("FreeKickMainCamera", game.transform);
		camera.AddComponent<Camera>();
		camera.AddComponent<FreeKick.FollowCamera>().eTarget = ball.transform;
	}

	// The lifting scene: the trick gauge's three stages (grow, fill, burst), each an object with its
	// animator and the controller its animation events call; the code indexes them by stage. The
	// debug parameters (which take over the motions when attached) are not in the scene.
	static void LiftingSceneFile(MonoBehaviour root)
	{
		LiftingScene lifting = (LiftingScene)root;
		lifting.eDebug = null;
		LiftingGauge gauge = lifting.eGauge;
		for (int i = 0; i < (int)LiftingGauge.GaugeState.Max; i++)
		{
			gauge.eGauge[i] = EngineHost.CreatePlaceholder("eGauge[" + i + "]", gauge.transform);
			gauge.eAnimator[i] = gauge.eGauge[i].AddComponent<Animator>();
			gauge.eAnimatorCtr[i] = gauge.eGauge[i].AddComponent<AnimationControler>();
		}
	}

	// The entire training scene: its buttons (help, start, item) and the cost toggles with their
	// labels (three costs and their locked faces); the code indexes them. The first, which the screen
	// selects as it starts, is on. Each toggle's value change calls OnButtonClickCost with its index. They replace
	// the engine's blanks of the arrays' slots.
	static void EntireTrainingSceneFile(MonoBehaviour root)
	{
		EntireTrainingScene scene = (EntireTrainingScene)root;
		for (int i = 0; i < scene.eButton.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(scene.eButton[i].gameObject);
			scene.eButton[i] = EngineHost.CreatePlaceholder("eButton[" + i + "]", root.transform).AddComponent<Button>();
		}
		for (int i = 0; i < scene.eToggle.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(scene.eToggle[i].gameObject);
			UnityEngine.Object.DestroyImmediate(scene.eLabelToggle[i].gameObject);
			GameObject toggle = EngineHost.CreatePlaceholder("eToggle[" + i + "]", root.transform);
			scene.eToggle[i] = toggle.AddComponent<Toggle>();
			scene.eLabelToggle[i] = toggle.AddComponent<LabelToggle>();
		}
		scene.eToggle[0].isOn = true;
		for (int i = 0; i < scene.eToggle.Length; i++)
		{
			int no = i;
			scene.eToggle[i].onValueChanged.AddListener(isOn => scene.OnButtonClickCost(no));
		}
	}

	// The study abroad scene: its three canvases (player list, player detail, slots), found by name,
	// and the player list's panel template with its parts (name, level, exp ...), hidden, its button
	// choosing the row's footballer; the list shows its copies; the text of a filter that finds no one
	// inside the object the list shows then; each blinking text of the exp window inside its object; the
	// slot template (hidden; each slot shows its copy) with its own send button (not the scene's start
	// button) and its send and result buttons' labels inside them.
	static void StudyAbroadSceneFile(MonoBehaviour root)
	{
		TrainingPlayerPanelList.TextObject notFound = ((StudyAbroadScene)root).e_PlayerList.e_TextSearchNotFind;
		notFound.e_Text.transform.SetParent(notFound.e_Object.transform, false);
		StudyAbroadExpWindow exp = ((StudyAbroadScene)root).e_ExpWindow;
		exp.e_CostBlinkText.transform.SetParent(exp.e_CostBlinkObject.transform, false);
		exp.e_TimeBlinkText.transform.SetParent(exp.e_TimeBlinkObject.transform, false);
		exp.e_RateBlinkText.transform.SetParent(exp.e_RateBlinkObject.transform, false);
		((StudyAbroadScene)root).eAbroadPlayerPrefab.SetActive(false);
		StudyAbroadPlayerData slot = ((StudyAbroadScene)root).eAbroadPlayerPrefab.AddComponent<StudyAbroadPlayerData>();
		slot.e_SettingButton = EngineHost.CreatePlaceholder("e_SettingButton", slot.transform).AddComponent<LockButton>();
		slot.e_SettingButtonText.transform.SetParent(slot.e_SettingButton.transform, false);
		slot.e_ResultButtonText.transform.SetParent(slot.e_ReturnButton.transform, false);
		foreach (string canvas in new[] { "CanvasPlayerList", "CanvasDetailNEW2", "CanvasSelect_New" })
		{
			EngineHost.CreatePlaceholder(canvas, root.transform);
		}
		GameObject template = ((StudyAbroadScene)root).e_PlayerList.ePlayerObjectPrefab;
		template.SetActive(false);
		TrainingPlayerPanelInfo row = template.AddComponent<TrainingPlayerPanelInfo>();
		EngineHost.WireParts(row);
		EngineHost.AddPersistentListener(template.AddComponent<Button>().onClick, row.OnClickButton);
	}

	// The individual training scene: the player list's panel template with its parts (name, level, exp ...),
	// hidden (the list shows its copies), its button choosing the row's footballer; the text of a filter
	// that finds no one inside the object the list shows then; the exp window's cost and rate texts inside
	// their normal and special bases, of which the window shows one.
	static void IndividualTrainingSceneFile(MonoBehaviour root)
	{
		TrainingPlayerPanelList.TextObject notFound = ((IndividualTrainingScene)root).e_PlayerList.e_TextSearchNotFind;
		notFound.e_Text.transform.SetParent(notFound.e_Object.transform, false);
		GameObject template = ((IndividualTrainingScene)root).e_PlayerList.ePlayerObjectPrefab;
		template.SetActive(false);
		TrainingPlayerPanelInfo row = template.AddComponent<TrainingPlayerPanelInfo>();
		EngineHost.WireParts(row);
		EngineHost.AddPersistentListener(template.AddComponent<Button>().onClick, row.OnClickButton);
		IndividualExpWindow exp = ((IndividualTrainingScene)root).eExpWindow;
		exp.e_CostTextNormal.transform.SetParent(exp.e_CostBaseNormal.transform, false);
		exp.e_CostTextAnime.transform.SetParent(exp.e_CostBaseAnime.transform, false);
		exp.e_RateLabelTextNormal.transform.SetParent(exp.e_RateBaseNormal.transform, false);
		exp.e_RateTextNormal.transform.SetParent(exp.e_RateBaseNormal.transform, false);
		exp.e_RateLabelTextAnime.transform.SetParent(exp.e_RateBaseAnime.transform, false);
		exp.e_RateTextAnime.transform.SetParent(exp.e_RateBaseAnime.transform, false);
	}

	// The cup scene: the campaign telops of its top and the four phase panels of its phase screen
	// (e_cupObjAll[9]) and the two panels of its records screen (e_cupObjAll[3]), found by name, with their parts; the menu screen's panel (e_cupObjAll[10])
	// with its parts and its 21 texts (the code indexes them); the stats window is the stats screen's
	// object (e_cupObjAll[16]), hidden until a match's stats show, its page scroll with its content and
	// its three pages' icons (the two reviews and the stats between), with no match (eMatch: the cup's
	// stats come from the server), as the current ranking (13), the match list (8) and the last rank's
	// panel (14) are their screens' objects; the phase guide's tap cursor waits hidden until the
	// guide shows it, the white flash over a cup's last rank until that rank shows; the match list's row
	// prefab (inactive, as a template is; the list shows its copies) holds the texts it fills (the opponent,
	// the score).
	static void CupSceneFile(MonoBehaviour root)
	{
		CupScene cup = (CupScene)root;
		cup.e_tutorialPhaseTapCorsor.SetActive(false);
		EngineHost.CreatePlaceholder("WhiteFlash", cup.transform).SetActive(false);
		cup.e_statsWindowManager.gameObject.SetActive(false);
		cup.e_cupObjAll[16].baseObj = cup.e_statsWindowManager.gameObject;
		UnityEngine.Object.DestroyImmediate(cup.e_statsWindowManager.eMatch.gameObject);
		PageScrollRect pages = cup.e_statsWindowManager.ePageScrollRect;
		pages.ePageNum = 3;
		pages.ePageIconOn = new GameObject[pages.ePageNum];
		EngineHost.WireParts(pages);
		pages.content = (RectTransform)EngineHost.CreatePlaceholder("Content", pages.transform).transform;
		cup.e_cupObjAll[13].baseObj = cup.e_nowRanking.gameObject;
		cup.e_cupObjAll[8].baseObj = cup.e_matchList.gameObject;
		cup.e_cupObjAll[14].baseObj = cup.e_lastResultAnimObj.obj;
		foreach (string text in new[] { "Opponent", "Score" })
		{
			EngineHost.CreatePlaceholder(text, cup.e_matchList.ePanelPrefab.transform).AddComponent<Text>();
		}
		cup.e_matchList.ePanelPrefab.SetActive(false);
		Transform top = cup.e_cupObjAll[0].baseObj.transform;
		foreach (string telop in new[] { "Campaign", "CampaignStretch" })
		{
			EngineHost.WireParts(top.Find(telop).gameObject.AddComponent<CampaignTelopScroll>());
		}
		for (int i = 1; i <= 4; i++)
		{
			EngineHost.WireParts(EngineHost.CreatePlaceholder("CupPhasePanel" + i, cup.e_cupObjAll[9].scrollObjChild.transform).AddComponent<CupTopPanel>());
		}
		for (int i = 1; i <= 2; i++)
		{
			EngineHost.WireParts(EngineHost.CreatePlaceholder("OldRankTopPanel" + i, cup.e_cupObjAll[3].scrollObjChild.transform).AddComponent<CupTopPanel>());
		}
		CupMenuPanel menu = cup.e_cupObjAll[10].scrollObjChild.AddComponent<CupMenuPanel>();
		menu.e_TextObjAll = new GameObject[21];
		EngineHost.WireParts(menu);
	}

	// A match's cut scene: its CutScene (the pattern's own script where the code has one, named as the
	// code names it) on the object "CutScene" (an object of the scene, not a blank placeholder: the cut
	// scene asks it for other patterns' scripts that it does not hold), which the clips' events drive (GoToNextScene at a clip's
	// end, SkipAllScenes from the skip button). The match, the chance and its teams and players are not
	// in the scene: the cut scene finds and reads them when it plays.
	static Action<MonoBehaviour> CutSceneFile(string script)
	{
		return root => CutSceneObject(root, typeof(CutScene).Assembly.GetType(script));
	}

	static void CutSceneObject(MonoBehaviour root, Type script)
	{
		GameObject holder = new GameObject("CutScene");
		holder.transform.SetParent(root.transform, false);
		CutScene cut = (CutScene)holder.AddComponent(script);
		EngineHost.WireParts(cut);
		foreach (Component part in new Component[] { cut.gameMaster, cut.theResult, cut.team, cut.playerTeam, cut.opposingTeam, cut.player })
		{
			UnityEngine.Object.DestroyImmediate(part.gameObject);
		}
	}

	// The win's result scene: its cut scene and the win's screen with its GUI camera.
	static void ResultWinSceneFile(MonoBehaviour root)
	{
		CutSceneObject(root, typeof(CutScene));
		EngineHost.CreatePlaceholder("Result_Win", root.transform).AddComponent<Result_Win>();
	}

	// The ceremony scene: its players on the podium, one a position of the ceremony's line-up (the
	// controller's ePositions: the keeper and ten field players), and a medal for each.
	static void Championship00SceneFile(MonoBehaviour root)
	{
		Championship_00_Scene ceremony = (Championship_00_Scene)root;
		ceremony.ePlayers = new AdvertisePlayerSetting[11];
		ceremony.eMedal = new GameObject[ceremony.ePlayers.Length];
		for (int i = 0; i < ceremony.ePlayers.Length; i++)
		{
			ceremony.ePlayers[i] = EngineHost.CreatePlaceholder("ePlayers[" + i + "]", root.transform).AddComponent<AdvertisePlayerSetting>();
			ceremony.eMedal[i] = EngineHost.CreatePlaceholder("eMedal[" + i + "]", root.transform);
		}
	}

	// The match scene: the result window is a part of the result screen (eResult), which waits hidden
	// until a played match's result shows, and whose clip turns the window on each time it shows (the
	// window's buttons turn it off); its union score window's parts, its counters with their texts
	// (each outlined, counting up by its one effect setting to the number alone).
	static void MatchSceneFile(MonoBehaviour root)
	{
		MatchScene match = (MatchScene)root;
		match.eResult.SetActive(false);
		match.e_ResultWindowManager.transform.SetParent(match.eResult.transform, false);
		match.eResult.AddComponent<ClipStart>().m_TurnsOn = match.e_ResultWindowManager.gameObject;
		UnionScoreResultWindow union = match.e_ResultWindowManager.e_UnionScoreWindow;
		EngineHost.WireParts(union);
		foreach (ScoreChangeEffect effect in new ScoreChangeEffect[] { union.e_ScoreEffect, union.e_TotalScoreEffect })
		{
			EngineHost.WireParts(effect);
			effect.e_Target.gameObject.AddComponent<Outline>();
			effect.e_EffectSettings = new ScoreChangeEffect.EffectSetting[] { new ScoreChangeEffect.EffectSetting() };
			effect.e_TextFormat = "{0}";
		}
	}

	// A clip of the scene that plays as its object turns on: the object its first frame turns on.
	sealed class ClipStart : MonoBehaviour
	{
		internal GameObject m_TurnsOn;

		void OnEnable()
		{
			m_TurnsOn.SetActive(true);
		}
	}

	// The league result scene: its drop item screen hands its button back to the scene.
	static void LeagueResultSceneFile(MonoBehaviour root)
	{
		((LeagueResultScene)root).eLeagueDropItem.eLeagueResultScene = (LeagueResultScene)root;
	}
}
