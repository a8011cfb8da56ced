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
		new Entry(SceneChanger.SceneName.TOP, typeof(TopScene)),
		new Entry(SceneChanger.SceneName.CUP, typeof(CupScene), CupSceneFile),
		new Entry(SceneChanger.SceneName.FRIENDLY_MATCH, typeof(FriendlyMatchScene), FriendlyMatchSceneFile),
		new Entry(SceneChanger.SceneName.COACHING, typeof(CoachingScene), CoachingSceneFile),
		new Entry(SceneChanger.SceneName.STUDY_ABROAD, typeof(StudyAbroadScene), StudyAbroadSceneFile),
		new Entry(SceneChanger.SceneName.FORMATION, typeof(FormationScene), FormationSceneFile),
		new Entry(SceneChanger.SceneName.STOCKYARD, typeof(StockyardScene)),
		new Entry(SceneChanger.SceneName.PLAYER_SELL_LIST, typeof(PlayerSellListScene)),
		new Entry(SceneChanger.SceneName.PLAYER_LIST, typeof(PlayerListScene)),
		new Entry(SceneChanger.SceneName.SCOUT, typeof(ScoutScene)),
		new Entry(SceneChanger.SceneName.FRIEND, typeof(FriendScene), FriendSceneFile),
		new Entry(SceneChanger.SceneName.INVITE, typeof(InviteScene), InviteSceneFile),
		new Entry(SceneChanger.SceneName.TRADE, typeof(TradeScene), TradeSceneFile),
		new Entry(SceneChanger.SceneName.FREE_KICK, typeof(FreeKickScene)),
		new Entry(SceneChanger.SceneName.LIFTING, typeof(LiftingScene), LiftingSceneFile),
		new Entry(SceneChanger.SceneName.INDIVIDUAL_TRAINING, typeof(IndividualTrainingScene)),
		new Entry(SceneChanger.SceneName.ENTIRE_TRAINING, typeof(EntireTrainingScene), EntireTrainingSceneFile),
		new Entry(SceneChanger.SceneName.CAREER, typeof(CareerScene), CareerSceneFile),
		new Entry(SceneChanger.SceneName.LEAGUE_SITUATION, typeof(LeagueSituationScene), LeagueSituationSceneFile),
		new Entry(SceneChanger.SceneName.CAREER_RAID, typeof(CareerRaidScene), CareerRaidSceneFile),
		new Entry(SceneChanger.SceneName.LEAGUE_RESULT, typeof(LeagueResultScene)),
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
		new Entry(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER, typeof(ChampionshipController)),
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
		new Entry(SceneChanger.SceneName.UNION, typeof(UnionClient.UnionScene), UnionSceneFile),
		new Entry(SceneChanger.SceneName.UNION_CUP_TOP_MENU, typeof(UnionCup.GuildCupTopMenuScene), GuildCupTopMenuSceneFile),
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
	// what they hold.
	static void LoginBonusSceneFile(MonoBehaviour root)
	{
		WireParts(((LoginBonusScene)root).eLoginBonusWindow, root);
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

	// The friend list of the friend, friendly match and trade scenes: its row template (inactive, as a
	// template is) holds the row's script and its parts.
	static void FriendRows(FriendList.CanvasFriend canvas)
	{
		EngineHost.WireParts(canvas.e_FriendPanelPrefab.AddComponent<FriendList.FriendImageWindow>());
		canvas.e_FriendPanelPrefab.SetActive(false);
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
	// its row template (inactive) a footballer's row with its parts; the parts of the trade screen's
	// campaign telop.
	static void TradeSceneFile(MonoBehaviour root)
	{
		FriendRows(((TradeScene)root).e_CanvasFriend);
		CanvasTrade trade = ((TradeScene)root).e_CanvasTrade;
		CanvasTradePlayerSelect select = trade.e_PrefabPlayerSelect.AddComponent<CanvasTradePlayerSelect>();
		EngineHost.WireParts(select);
		EngineHost.WireParts(select.e_PanelPrefab.AddComponent<TradePlayerPanel>());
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
	}

	// The invite scene: the teacher search's row template (inactive) holds a club's row with its parts
	// (those of a disciple's row, its dismiss and cheer buttons and cheer wait, hidden); the parts of
	// the campaign telops of the disciple search and of the teacher and disciple screen.
	static void InviteSceneFile(MonoBehaviour root)
	{
		InviteScene invite = (InviteScene)root;
		InvitePanel teacher = invite.e_TeacherSearch.e_PanelPrefab.AddComponent<InvitePanel>();
		EngineHost.WireParts(teacher);
		foreach (GameObject disciples in new[] { teacher.e_DiscipleCancelButton, teacher.e_CheerButton, teacher.e_LimitTimeObject })
		{
			disciples.SetActive(false);
		}
		invite.e_TeacherSearch.e_PanelPrefab.SetActive(false);
		EngineHost.WireParts(invite.e_DiscipleWanted.e_CampaignTelopScroll);
		EngineHost.WireParts(invite.e_TeacherAndStudent.e_CampaignTelopScroll);
	}

	// The union scene: the member screen's tabs, one labelled toggle for each slot of its arrays, its
	// member panel prefab with the panel's parts, the parts of the screens' campaign telops and of the
	// free top's panel scroll.
	static void UnionSceneFile(MonoBehaviour root)
	{
		UnionClient.UnionScene union = (UnionClient.UnionScene)root;
		UnionClient.UnionMember member = union.e_UnionMember;
		EngineHost.WireParts(member.e_UnionMemberPanelPrefab.AddComponent<UnionClient.UnionMemberPanel>());
		foreach (Component part in new Component[] { union.e_UnionLobby.e_CampaignTelopScroll, member.e_CampaignTelopScroll, union.e_UnionFreeTop.e_CampaignTelop, union.e_UnionFreeTop.e_UnionPanelManager, union.e_UnionFreeOfferSet.e_CampaignTelop })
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

	// The coaching scene: its three canvases (found by name; their parts are placeholders).
	static void CoachingSceneFile(MonoBehaviour root)
	{
		foreach (string canvas in new[] { "CanvasPlayerList", "CanvasDetailNEW3", "CanvasCoachListNew2" })
		{
			EngineHost.CreatePlaceholder(canvas, root.transform);
		}
	}

	// The formation scene: its root "Formation" (the menus find their canvas by "Formation/FormationMenu"),
	// its menu (found by name), the formation editor with its tactical list, its field (ten field
	// players' panels and the keeper's), its bench (five panels), its deck switch's five markers and
	// its front board, the panels' effect manager with its position frames, and the front camera the
	// panels' window is drawn by. The editor's parts are its own (no second, blank copy left in the
	// scene); the deck switch saves through the tactical list's start button.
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
		DragObj(edit);
		edit.eDeckSwitchBtn.eStart = edit.eTacticalList.eStartBtn;
		EngineHost.WireParts(edit.eDeckSwitchBtn);
		EngineHost.WireParts(edit.m_frontboard);
		EngineHost.WireParts(EngineHost.CreatePlaceholder("PanelEffectManage", menu.transform).AddComponent<PanelEffectManage>());
		EngineHost.CreatePlaceholder("Front Camera", EngineHost.CreatePlaceholder("Camera", root.transform).transform).AddComponent<Camera>();
	}

	// The formation menu's tactical list with its buttons, the opponent's panel with its texts, the start
	// button's game start button at index 3, and the formation button's label. The match and the regulation window are not in the scene (the code
	// sets and loads them).
	static void TacticalList(FormationMenu.TacticalManager tactical)
	{
		EngineHost.WireParts(tactical);
		EngineHost.WireParts(tactical.eStartBtn);
		EngineHost.WireParts(tactical.eEnemyPanel);
		tactical.e_FormationBtn.eFormationText = EngineHost.CreatePlaceholder("eFormationText", tactical.e_FormationBtn.transform).AddComponent<Text>();
		tactical.eStartBtn.eButtons[3].gameObject.AddComponent<GameStartButton>();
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

	// The player panels of the field or the bench, each with its parts and its footer's and headers' parts,
	// and the hand's events (DragAndDrop hands them to the editor's drag proxy).
	static void PlayerPanels(GameObject[] panels)
	{
		foreach (GameObject go in panels)
		{
			PlayerPanel panel = go.AddComponent<PlayerPanel>();
			go.AddComponent<DragAndDrop>();
			EngineHost.WireParts(panel);
			// A panel of the scene is no copy of another.
			UnityEngine.Object.DestroyImmediate(panel.mCopyBase.gameObject);
			EngineHost.WireParts(panel.eFooter.AddComponent<FormationPanel.Footer>());
			EngineHost.WireParts(panel.eHeaderParam.AddComponent<FormationPanel.HeaderParam>());
			EngineHost.WireParts(panel.eHeaderType.AddComponent<FormationPanel.HeaderType>());
			EngineHost.WireParts(panel.eHeaderStamina.AddComponent<FormationPanel.HeaderStamina>());
		}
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
	// wires each icon).
	static void LeagueSituationSceneFile(MonoBehaviour root)
	{
		PrizeIcons(((LeagueSituationScene)root).ePrizeIcon, root.transform);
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
	// blank placeholders go). Prefabs stay inactive; the menu activates its copy.
	static void GuildCupTopMenuSceneFile(MonoBehaviour root)
	{
		UnionCup.UnionCupSituation situation = PrefabPart<UnionCup.UnionCupSituation>("eUnionCupSituationPrefab", null);
		situation.gameObject.SetActive(false);
		situation.eUnionCupSituationInfo = PrefabPart<UnionCup.UnionCupSituationInfo>("eUnionCupSituationInfo", situation.transform);
		situation.eUnionCupSituationScore = PrefabPart<UnionCup.UnionCupSituationScore>("eUnionCupSituationScore", situation.transform);
		situation.eUnionCupSituationRanking = PrefabPart<UnionCup.UnionCupSituationRanking>("eUnionCupSituationRanking", situation.transform);
		EngineHost.WireParts(situation.eUnionCupSituationRanking.eGridView);
		UnionCup.UnionCupMemberPanel member = PrefabPart<UnionCup.UnionCupMemberPanel>("eUnionCupMemberPanelPrefab", null);
		member.gameObject.SetActive(false);
		situation.eUnionCupSituationRanking.eUnionCupMemberPanelPrefab = member.gameObject;
		((UnionCup.GuildCupTopMenuScene)root).eUnionCupSituationPrefab = situation.gameObject;
		UnionCup.UnionCupRanking ranking = PrefabPart<UnionCup.UnionCupRanking>("eRankingPrefab", null);
		ranking.gameObject.SetActive(false);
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
	// labels (three costs and their locked faces); the code indexes them.
	static void EntireTrainingSceneFile(MonoBehaviour root)
	{
		EntireTrainingScene scene = (EntireTrainingScene)root;
		for (int i = 0; i < scene.eButton.Length; i++)
		{
			scene.eButton[i] = EngineHost.CreatePlaceholder("eButton[" + i + "]", root.transform).AddComponent<Button>();
		}
		for (int i = 0; i < scene.eToggle.Length; i++)
		{
			GameObject toggle = EngineHost.CreatePlaceholder("eToggle[" + i + "]", root.transform);
			scene.eToggle[i] = toggle.AddComponent<Toggle>();
			scene.eLabelToggle[i] = toggle.AddComponent<LabelToggle>();
		}
	}

	// The study abroad scene: its three canvases (player list, player detail, slots), found by name.
	static void StudyAbroadSceneFile(MonoBehaviour root)
	{
		foreach (string canvas in new[] { "CanvasPlayerList", "CanvasDetailNEW2", "CanvasSelect_New" })
		{
			EngineHost.CreatePlaceholder(canvas, root.transform);
		}
	}

	// The cup scene: the campaign telops of its top and the four phase panels of its phase screen
	// (e_cupObjAll[9]) and the two panels of its records screen (e_cupObjAll[3]), found by name, with their parts; the menu screen's panel (e_cupObjAll[10])
	// with its parts and its 21 texts (the code indexes them); the stats window is the stats screen's
	// object (e_cupObjAll[16]), hidden until a match's stats show, as the current ranking (13) and the
	// match list (8) are their screens' objects; the phase guide's tap cursor waits hidden until the
	// guide shows it.
	static void CupSceneFile(MonoBehaviour root)
	{
		CupScene cup = (CupScene)root;
		cup.e_tutorialPhaseTapCorsor.SetActive(false);
		cup.e_statsWindowManager.gameObject.SetActive(false);
		cup.e_cupObjAll[16].baseObj = cup.e_statsWindowManager.gameObject;
		cup.e_cupObjAll[13].baseObj = cup.e_nowRanking.gameObject;
		cup.e_cupObjAll[8].baseObj = cup.e_matchList.gameObject;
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
	// code names it) on the object "CutScene", which the clips' events drive (GoToNextScene at a clip's
	// end, SkipAllScenes from the skip button). The match, the chance and its teams and players are not
	// in the scene: the cut scene finds and reads them when it plays.
	static Action<MonoBehaviour> CutSceneFile(string script)
	{
		return root => CutSceneObject(root, typeof(CutScene).Assembly.GetType(script));
	}

	static void CutSceneObject(MonoBehaviour root, Type script)
	{
		CutScene cut = (CutScene)EngineHost.CreatePlaceholder("CutScene", root.transform).AddComponent(script);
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

	// The match scene: the result window is a part of the result screen (eResult), which waits hidden
	// until a played match's result shows.
	static void MatchSceneFile(MonoBehaviour root)
	{
		MatchScene match = (MatchScene)root;
		match.eResult.SetActive(false);
		match.e_ResultWindowManager.transform.SetParent(match.eResult.transform, false);
	}
}
