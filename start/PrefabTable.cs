// The prefabs under Resources whose content the game relies on when it instantiates them (a singleton's
// Awake sets its instance during Instantiate; inspector lists that its code indexes): what the prefab files
// would hold, without art. Every other prefab stays a blank placeholder of the engine stand-in (a script
// asked of it is added, its editor-wired fields are blank placeholders).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class PrefabTable
{
	public struct Entry
	{
		public string Path;
		public Action<GameObject> Build;

		public Entry(string path, Action<GameObject> build) { Path = path; Build = build; }
	}

	// The sound manager's SE channels (its comments count four sources).
	const int SE_CHANNELS = 4;

	public static readonly Entry[] Prefabs =
	{
		Script<BackButtonManager>("Common/BackButtonManager"),
		Script<AssetBundleLoader>("Common/AssetBundleLoader/AssetBundleLoader"),
		Script<AsyncAssetBundleDownload>("Common/AssetBundleLoader/AsyncAssetBundleDownload"),
		Script<GameStateManager>("Common/Game/GameStateManager"),
		new Entry("Common/GUI/DialogManager", DialogManagerPrefab),
		new Entry(ACHIEVEMENT_LIST, AchievementListPrefab),
		new Entry(DIALOG_FOLDER + "DialogSelectWindow", SelectWindowPrefab),
		new Entry(DIALOG_FOLDER + "DialogDivision", DivisionSelectPrefab),
		new Entry(DIALOG_FOLDER + "DialogLevelUp", LevelUpDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogLevelUpSingle", LevelUpDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogTrainingResultWindow", TrainingResultWindowPrefab),
		new Entry(DIALOG_FOLDER + "DialogBase", BaseDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogItem", ItemDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogShopList", ShopListPrefab),
		new Entry(DIALOG_FOLDER + "DialogItemList", ItemListPrefab),
		new Entry(DIALOG_FOLDER + "DialogNews", NewsDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogItemTradeList", ItemTradeListPrefab),
		new Entry(DIALOG_FOLDER + "DialogExchangeItem", ExchangeItemDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogSkillBall", SkillBallDialogPrefab),
		new Entry(DIALOG_FOLDER + "DialogSkillBall2", SkillBallDialogPrefab),
		new Entry(HelpDefine.PREFAB_PATH + "AccordionL", HelpTogglePrefab),
		new Entry(HelpDefine.PREFAB_PATH + "AccordionL_S", HelpTogglePrefab),
		new Entry(HelpDefine.PREFAB_PATH + "AccordionM", HelpTogglePrefab),
		new Entry(HelpDefine.PREFAB_PATH + "AccordionS", HelpTogglePrefab),
		Script<LoadingCircle>("Common/GUI/LoadingCircle"),
		Script<NowLoadingImage>("Common/NowLoadingImage/NowLoadingImageTips"),
		new Entry("Common/MenuCommon/MenuCommon", MenuCommonPrefab),
		new Entry("Common/ClubInformation/ClubInformation", ClubInformationPrefab),
		new Entry("Common/MenuCommon/Chat", ChatPrefab),
		new Entry("Common/Sound/SoundManager", SoundManager),
		new Entry(SNSPostTrigger.SNS_POST_TRIGGER_RESOURCES_PATH, SNSPostTriggerPrefab),
		Script<AllocateWindow>("Common/Player/Window/AllocateWindow"),
		new Entry("Common/Sort/SortManager", SortManagerPrefab),
		new Entry("Common/Profile/ProfileWindow", ProfileWindowPrefab),
		new Entry("Scene/Minigame/MiniGameManager", MiniGameManagerPrefab),
		Script<EntireTraining>("Scene/EntireTraining/EntireTrainingManager"),
		new Entry("Scene/Formation/CanvasFrontWindow/CanvasFrontWindow", CanvasFrontWindowPrefab),
		new Entry("Scene/Formation/CanvasFront/CanvasFront", CanvasFrontPrefab),
		new Entry("Scene/Formation/Reserve/ReserveList", ReserveListPrefab),
		Script<FormationMenu.RegulationWindow>("Common/MenuCommon/RegulationWindow"),
		new Entry("Common/SnsConnect/SnsDeviceSelect", SnsDeviceSelectPrefab),
		new Entry("Common/SnsConnect/SelectNode", SelectNodePrefab),
		new Entry(DISCIPLE_ROW, DiscipleRowPrefab),
		new Entry(DIALOG_FOLDER + "DialogUnionInfoWindow", UnionInfoWindowPrefab),
		new Entry("Common/Zendesk/BelleVoZendeskBridge", SupportBridgePrefab),
	};

	static Entry Script<T>(string path) where T : Component
	{
		return new Entry(path, prefab => prefab.AddComponent<T>());
	}

	// The sound manager: one clip name for each BGM, jingle and SE id (the clips themselves are blank),
	// a slot for each jingle's clip (empty until the sound bundle fills them), and its SE channels.
	static void SoundManager(GameObject prefab)
	{
		Sound sound = prefab.AddComponent<Sound>();
		sound.eBgmNameList = Names(typeof(Sound.BGM), (int)Sound.BGM.NUM);
		sound.eJingleNameList = Names(typeof(Sound.JINGLE), (int)Sound.JINGLE.NUM);
		sound.eSeNameList = Names(typeof(Sound.SE), (int)Sound.SE.NUM);
		sound.eJingleList = new AudioClip[(int)Sound.JINGLE.NUM];
		sound.eSeAudio = new AudioSource[SE_CHANNELS];
		for (int i = 0; i < SE_CHANNELS; i++)
		{
			sound.eSeAudio[i] = EngineHost.CreatePlaceholder("SE" + i, prefab.transform).AddComponent<AudioSource>();
		}
	}

	// The dialog manager: its dialog canvases (found by these names), each drawn by its camera, and the
	// path of each dialog's prefab (the path names the dialog objects, e.g. "DialogSelectWindow(Clone)");
	// the prefabs of the dialogs that need their content are built here, the others are blank.
	static readonly string[] DIALOG_CANVASES = { "CanvasDialog", "CanvasError", "CanvasBackDialog", "CanvasSecretary", "CanvasSkillDialog" };
	const string DIALOG_FOLDER = "Common/GUI/";
	const string DIALOG_FIELD = "e_Prefab";
	const string ACHIEVEMENT_LIST = DIALOG_FOLDER + "DialogAchievementList";

	static void DialogManagerPrefab(GameObject prefab)
	{
		DialogManager manager = prefab.AddComponent<DialogManager>();
		foreach (string name in DIALOG_CANVASES)
		{
			GameObject canvas = EngineHost.CreatePlaceholder(name, prefab.transform);
			canvas.AddComponent<Canvas>().worldCamera = EngineHost.CreatePlaceholder("Camera", canvas.transform).AddComponent<Camera>();
		}
		foreach (System.Reflection.FieldInfo field in typeof(DialogManager).GetFields())
		{
			if (field.FieldType == typeof(string) && field.Name.StartsWith(DIALOG_FIELD, StringComparison.Ordinal))
			{
				field.SetValue(manager, DIALOG_FOLDER + field.Name.Substring(DIALOG_FIELD.Length));
			}
		}
	}

	// The select window: the template of its rows (hidden; the code shows each copy), a toggle with its
	// name and its count (the code fills the first and second text of a row).
	static void SelectWindowPrefab(GameObject prefab)
	{
		GameObject row = prefab.AddComponent<SelectWindowDialog>().e_TogglePrefab;
		row.SetActive(false);
		row.AddComponent<Toggle>();
		foreach (string text in new[] { "Name", "Text" })
		{
			EngineHost.CreatePlaceholder(text, row.transform).AddComponent<Text>();
		}
	}

	// The division dialog: the template of its rows (hidden; the code shows each copy).
	static void DivisionSelectPrefab(GameObject prefab)
	{
		prefab.AddComponent<DivisionSelectDialog>().e_TogglePrefab.SetActive(false);
	}

	// The level up dialog (both prefabs: several footballers, one): the template of its rows (an asset,
	// under an inactive holder: the dialog shows its copies as they are made).
	static void LevelUpDialogPrefab(GameObject prefab)
	{
		prefab.AddComponent<LevelUpDialog>().ePanelPrefab.transform.SetParent(Assets(prefab), false);
	}

	// The training result window: the template of its rows (hidden; the code shows each copy), a label
	// and a value (the code fills the first and second text of a row).
	static void TrainingResultWindowPrefab(GameObject prefab)
	{
		GameObject row = prefab.AddComponent<TrainingResultCommonWindow>().e_PanelPrefab;
		row.SetActive(false);
		foreach (string text in new[] { "Label", "Value" })
		{
			EngineHost.CreatePlaceholder(text, row.transform).AddComponent<Text>();
		}
	}

	// The base dialog: each button's label inside its button (a Yes/No dialog hides the OK button).
	static void BaseDialogPrefab(GameObject prefab)
	{
		BaseDialog dialog = prefab.AddComponent<BaseDialog>();
		dialog.eButtonOkText.transform.SetParent(dialog.eButtonOk.transform, false);
		dialog.eButtonLeftText.transform.SetParent(dialog.eButtonLeft.transform, false);
		dialog.eButtonRightText.transform.SetParent(dialog.eButtonRight.transform, false);
	}

	// The item dialog: its time limit's parts (TimeLimitParts; it shows them for a sale with a time limit),
	// and each button's label inside its button (the dialog shows the buttons of its kind only).
	static void ItemDialogPrefab(GameObject prefab)
	{
		ItemDialog dialog = prefab.AddComponent<ItemDialog>();
		TimeLimitParts(dialog.e_RemainTime, dialog.e_TimeBase, dialog.eButtonItem);
		dialog.eUseText.transform.SetParent(dialog.eButtonUse.transform, false);
		dialog.eSellText.transform.SetParent(dialog.eButtonSell.transform, false);
		dialog.ePurchaseText.transform.SetParent(dialog.eButtonPurchase.transform, false);
		dialog.eOkText.transform.SetParent(dialog.eButtonOk.transform, false);
		dialog.eButtonLeftText.transform.SetParent(dialog.eButtonLeft.transform, false);
		dialog.eButtonRightText.transform.SetParent(dialog.eButtonRight.transform, false);
	}

	// The medal exchange dialog: as the item dialog (it shows its time base for an exchange with a time limit).
	static void ExchangeItemDialogPrefab(GameObject prefab)
	{
		ExchangeDialog dialog = prefab.AddComponent<ExchangeDialog>();
		TimeLimitParts(dialog.e_RemainTime, dialog.e_TimeBase, dialog.eButtonItem);
	}

	// An item dialog's remaining time inside the time base that shows it (hidden until the dialog shows a
	// time limit), and its item button as a list's (SceneTable.ItemButton).
	static void TimeLimitParts(RemainingTime remain, GameObject timeBase, ButtonItem button)
	{
		remain.transform.SetParent(timeBase.transform, false);
		timeBase.SetActive(false);
		SceneTable.ItemButton(button);
	}

	// The shop list dialog: the template of its rows, an item button as a list's (an asset, under an
	// inactive holder: the list shows its copies).
	static void ShopListPrefab(GameObject prefab)
	{
		SceneTable.ItemRow(prefab.AddComponent<ItemShopDialog>().eItemPrefab, Assets(prefab));
	}

	// The item list dialog: the template of its rows, an item button as a list's (an asset, under an
	// inactive holder: the list shows its copies).
	static void ItemListPrefab(GameObject prefab)
	{
		SceneTable.ItemRow(prefab.AddComponent<ItemBaseScene>().eItemPrefab, Assets(prefab));
	}

	// The news dialog: the template of its rows (hidden; the code shows each copy).
	static void NewsDialogPrefab(GameObject prefab)
	{
		prefab.AddComponent<NewsDialog>().e_NewsPanelPrefab.SetActive(false);
	}

	// The trade's item picker: the template of its rows, an item button as a list's (an asset, under an
	// inactive holder: the list shows its copies).
	static void ItemTradeListPrefab(GameObject prefab)
	{
		SceneTable.ItemRow(prefab.AddComponent<TradeWindowDialog>().eItemPrefab, Assets(prefab));
	}

	// An inactive holder in a prefab for its row templates (assets: the list shows their copies).
	static Transform Assets(GameObject prefab)
	{
		GameObject assets = EngineHost.CreatePlaceholder("assets", prefab.transform);
		assets.SetActive(false);
		return assets.transform;
	}

	// The skill ball dialog (both prefabs: the footballer list and one footballer's skill page): the
	// templates of the list's rows are assets, under an inactive holder (the list shows their copies); the
	// skill page's skill panels and footballer card sit inside its page, which the list hides and the skill
	// page shows.
	static void SkillBallDialogPrefab(GameObject prefab)
	{
		SkillBallDialog dialog = prefab.AddComponent<SkillBallDialog>();
		Transform assets = Assets(prefab);
		dialog.eItemUseSkillBallPanelPrefab.transform.SetParent(assets, false);
		dialog.eItemUseMisaEraserPanelPrefab.transform.SetParent(assets, false);
		foreach (ItemUseSkillBallSkillPanel panel in dialog.eItemUseSkillBallSkillPanel)
		{
			panel.transform.SetParent(dialog.eUseSkillBall.transform, false);
		}
		dialog.ePlayerInfo.transform.SetParent(dialog.eUseSkillBall.transform, false);
	}

	// A row of the help menu (each accordion: large, large over small, middle, small): its toggle's value
	// change goes to the row.
	static void HelpTogglePrefab(GameObject prefab)
	{
		HelpToggleButton row = prefab.AddComponent<HelpToggleButton>();
		EngineHost.AddPersistentListener(row.eToggle.onValueChanged, row.OnValueChanged);
	}

	// The formation panels' front window: its canvas and the member change window (found by the path
	// "Window/Compare_window") with its two player windows, the next player's comparing with the old one's,
	// each with its labels' field and keeper sets and its parameters' labels.
	static void CanvasFrontWindowPrefab(GameObject prefab)
	{
		prefab.AddComponent<Canvas>();
		MemberChangeWindow window = EngineHost.CreatePlaceholder("Compare_window", EngineHost.CreatePlaceholder("Window", prefab.transform).transform).AddComponent<MemberChangeWindow>();
		EngineHost.WireParts(window);
		ChangeMemberParam old = window.eOldPlayerWindow.AddComponent<ChangeMemberParam>();
		EngineHost.WireParts(old);
		ChangeTargetMemberParam next = window.eNextPlayerWindow.AddComponent<ChangeTargetMemberParam>();
		next.eNextPlayer = window.eOldPlayerWindow;
		EngineHost.WireParts(next);
		foreach (ChangeMemberParam param in new[] { old, next })
		{
			EngineHost.WireParts(param.eLabel);
			EngineHost.WireParts(param.eParamLabel);
			EngineHost.WireParts(param.eParamLabel.eParam);
		}
	}

	// The formation list's front canvas (found by these names): its touch filter, which the list hooks to
	// close itself, and the formation window with its menu buttons, its explanation with its animation,
	// and its scroll list, whose content panel groups the items' toggles. The list's item is an asset
	// (under an inactive holder): a toggle with its label, its mark and their images (blank art). The
	// window finds the scene's formation editor itself.
	static void CanvasFrontPrefab(GameObject prefab)
	{
		prefab.AddComponent<Canvas>();
		EngineHost.CreatePlaceholder("TouchFilter", prefab.transform).AddComponent<UnityEngine.EventSystems.EventTrigger>();
		GameObject window = EngineHost.CreatePlaceholder("FormationWindow", prefab.transform);
		GameObject menu = EngineHost.CreatePlaceholder("MenuWindowGroup", window.transform);
		EngineHost.CreatePlaceholder("Menu_Btn", menu.transform).AddComponent<Button>();
		EngineHost.CreatePlaceholder("StartingMember_Btn", menu.transform).AddComponent<Button>();
		FormationMenu.FormartionList list = window.AddComponent<FormationMenu.FormartionList>();
		UnityEngine.Object.DestroyImmediate(list.eEditMenu.gameObject);
		EngineHost.WireParts(list.eExplainWindow);
		ScrollGridViewControl scroll = list.eScrollViewControl;
		EngineHost.WireParts(scroll);
		UnityEngine.Object.DestroyImmediate(list.eToggleGroup.gameObject);
		list.eToggleGroup = scroll.eContentPanel.AddComponent<ToggleGroup>();
		GameObject item = scroll.eContentsPrefab;
		item.name = "FormationItem";
		item.transform.SetParent(Assets(prefab), false);
		item.AddComponent<Image>().sprite = BlankSprite();
		EngineHost.CreatePlaceholder("Mark", item.transform).AddComponent<Image>().sprite = BlankSprite();
		EngineHost.CreatePlaceholder("Formation_Text", item.transform).AddComponent<Text>();
		item.AddComponent<Toggle>();
		item.AddComponent<LabelToggle>();
		item.AddComponent<FormationMenu.FormartionListItem>();
	}

	// The formation's reserve list: its list with its scroll view, whose panel prefab (an asset, under an
	// inactive holder) is a player panel as the formation's (the scroll's own row template, which the list
	// never copies, waits there too), and its group's buttons (found by these names).
	static void ReserveListPrefab(GameObject prefab)
	{
		ReserveManager reserve = prefab.AddComponent<ReserveManager>();
		GameObject group = EngineHost.CreatePlaceholder("Reserve_Group", prefab.transform);
		EngineHost.CreatePlaceholder("Menu_Btn", group.transform).AddComponent<LockButton>();
		EngineHost.CreatePlaceholder("Sort_Btn", group.transform);
		EngineHost.CreatePlaceholder("Reserve_Btn", group.transform);
		foreach (Transform button in group.transform)
		{
			button.gameObject.AddComponent<Button>();
		}
		Transform assets = Assets(prefab);
		reserve.ePlayerPanel.transform.SetParent(assets, false);
		reserve.eScroll.eContentsPrefab.transform.SetParent(assets, false);
		SceneTable.PlayerPanels(new[] { reserve.ePlayerPanel });
	}

	internal static Sprite BlankSprite()
	{
		return Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), Vector2.zero);
	}

	// The chat window: its input field shows what is typed in the text the window reads the line from;
	// its friend field's slots (one page of friends), each with its club name, light and new-message mark
	// (hidden until the field shows them), a tap on a slot opens its friend's room, and its page buttons;
	// each text part's label sits inside the part's object, which the window shows and hides.
	const int CHAT_FRIEND_SLOTS = 5;

	static void ChatPrefab(GameObject prefab)
	{
		ChatWindow chat = prefab.AddComponent<ChatWindow>();
		chat.e_InputField.e_InputField.textComponent = chat.e_InputField.e_Text;
		ChatWindowFriendField field = chat.e_FriendField;
		field.e_Slot = new GameObject[CHAT_FRIEND_SLOTS];
		field.e_NameText = new Text[CHAT_FRIEND_SLOTS];
		field.e_Aura = new GameObject[CHAT_FRIEND_SLOTS];
		field.e_Arrival = new GameObject[CHAT_FRIEND_SLOTS];
		for (int i = 0; i < CHAT_FRIEND_SLOTS; i++)
		{
			GameObject slot = field.e_Slot[i] = EngineHost.CreatePlaceholder("e_Slot[" + i + "]", field.transform);
			field.e_NameText[i] = EngineHost.CreatePlaceholder("e_NameText", slot.transform).AddComponent<Text>();
			field.e_Aura[i] = EngineHost.CreatePlaceholder("e_Aura", slot.transform);
			field.e_Aura[i].SetActive(false);
			field.e_Arrival[i] = EngineHost.CreatePlaceholder("e_Arrival", slot.transform);
			field.e_Arrival[i].SetActive(false);
			EngineHost.AddIntPersistentListener(slot.AddComponent<Button>().onClick, chat.OnSelectChatFriend, i);
		}
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ButtonPrevPage", field.transform).AddComponent<Button>().onClick, field.OnButtonClickPrevPage);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ButtonNextPage", field.transform).AddComponent<Button>().onClick, field.OnButtonClickNextPage);
		foreach (FieldInfo f in typeof(ChatWindow).GetFields())
		{
			if (f.FieldType == typeof(ChatWindow.TextObject))
			{
				ChatWindow.TextObject part = (ChatWindow.TextObject)f.GetValue(chat);
				part.e_Text.transform.SetParent(part.e_Obj.transform, false);
			}
		}
	}

	// The header and footer menu: its header buttons (the code reads indexes 0 to 4), the header's
	// parts that a tutorial step highlights (one a HeaderTutorialParts), the scout shop's sale badge,
	// which shows the text of the message id that the menu hands it; TOP's footer has no sub-menu (no root); each sub-menu panel's key icon, lock
	// icon and tap cursor start hidden (the menu shows them on a locked or guided panel), and each sub-menu badge is the object that holds its
	// image and text, hidden until the menu shows it with something to show; the back button's tap cursor starts hidden too. A sub-menu
	// shows only its first panels (getFooterSubMenuPanelNum; its array holds SUB_MENU_MAX): the slots past them are hidden.
	const int HEADER_BUTTONS = 5;
	const int SHOP_SALE_BADGE = 1;

	static void MenuCommonPrefab(GameObject prefab)
	{
		MenuCommon menu = prefab.AddComponent<MenuCommon>();
		menu.e_HeaderButton = new GameObject[HEADER_BUTTONS];
		for (int i = 0; i < HEADER_BUTTONS; i++)
		{
			menu.e_HeaderButton[i] = EngineHost.CreatePlaceholder("e_HeaderButton[" + i + "]", prefab.transform);
		}
		menu.e_HeaderTutorial = new GameObject[(int)MenuCommon.HeaderTutorialParts.NUM];
		for (int i = 0; i < menu.e_HeaderTutorial.Length; i++)
		{
			menu.e_HeaderTutorial[i] = EngineHost.CreatePlaceholder("e_HeaderTutorial[" + i + "]", prefab.transform);
		}
		MenuCommon.FooterSubMenu[] footer = (MenuCommon.FooterSubMenu[])typeof(MenuCommon).GetField("e_FooterSubMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
		footer[(int)MenuCommon.FOOTER_MENUS.SCOUT].panel[(int)MenuCommon.SUBMENU_SCOUT_PANELS.SHOP].e_Badge[SHOP_SALE_BADGE].e_UseTextID = true;
		UnityEngine.Object.DestroyImmediate(footer[(int)MenuCommon.FOOTER_MENUS.TOP].rootObject);
		MethodInfo panelNum = typeof(MenuCommon).GetMethod("getFooterSubMenuPanelNum", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (MenuCommon.FooterSubMenu sub in footer)
		{
			for (int i = (int)panelNum.Invoke(menu, new object[] { (MenuCommon.FOOTER_MENUS)Array.IndexOf(footer, sub) }); i < sub.panel.Length; i++)
			{
				sub.panel[i].e_Panel.transform.parent.gameObject.SetActive(false);
			}
			foreach (MenuCommon.SubMenuPanel panel in sub.panel)
			{
				panel.e_KeyIcon.SetActive(false);
				panel.e_LockIcon.SetActive(false);
				panel.e_TapCursor.SetActive(false);
				foreach (MenuCommon.SubMenuBadge badge in panel.e_Badge)
				{
					UnityEngine.Object.DestroyImmediate(badge.e_Badge);
					badge.e_Badge = badge.e_Text.transform.parent.gameObject;
					badge.e_Badge.SetActive(false);
				}
			}
		}
		menu.e_BackButtonTapCursor.SetActive(false);
	}

	// Club information: each action button's label sits inside it; its buttons' taps (emblem, friend
	// release, present, close) go to the window; its emblem window waits hidden with the template of its
	// panels (an inactive object with the panel's script and its parts, a tap on it selects it), its OK
	// and reset buttons tapped go to the window.
	static void ClubInformationPrefab(GameObject prefab)
	{
		ClubInformation info = prefab.AddComponent<ClubInformation>();
		ClubBasicInfoPanel basic = info.e_BasicInfoPanel;
		foreach ((Text label, Button button) in new[] { (basic.e_TextEnrollingBtn, basic.e_BtnEnrolling), (basic.e_TextFormationBtn, basic.e_BtnFormation),
			(basic.e_TextFriendApplyBtn, basic.e_BtnFriendApply), (basic.e_TextFriendReleaseBtn, basic.e_BtnFriendRelease), (basic.e_TextChatBtn, basic.e_BtnChat),
			(basic.e_TextPresentBtn, basic.e_BtnPresent), (basic.e_TextTradeBtn, basic.e_BtnTrade) })
		{
			label.transform.SetParent(button.transform, false);
		}
		EngineHost.AddPersistentListener(info.e_BasicInfoPanel.e_BtnEmblem.onClick, info.OnButtonClickEmblem);
		EngineHost.AddPersistentListener(info.e_BasicInfoPanel.e_BtnFriendRelease.onClick, info.OnButtonClickFriendRelease);
		EngineHost.AddPersistentListener(info.e_BasicInfoPanel.e_BtnPresent.onClick, info.OnButtonClickPresent);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ButtonClose", prefab.transform).AddComponent<Button>().onClick, info.OnButtonClickClose);
		ClubInfoClient.ClubInfoDesignSelectWindow window = info.e_DesignSelectWindow;
		window.gameObject.SetActive(false);
		window.eItemObject.SetActive(false);
		ClubInfoClient.ClubInfoDesignSelectPanel panel = window.eItemObject.AddComponent<ClubInfoClient.ClubInfoDesignSelectPanel>();
		EngineHost.WireParts(panel);
		EngineHost.AddPersistentListener(window.eItemObject.AddComponent<Button>().onClick, panel.OnClick_Panel);
		EngineHost.AddPersistentListener(window.eBtnOk.onClick, window.ClickOK);
		EngineHost.AddPersistentListener(window.eBtnReset.onClick, window.ClickRESET);
	}

	// The SNS post trigger: its capture button's image, whose tap posts.
	static void SNSPostTriggerPrefab(GameObject prefab)
	{
		SNSPostTrigger trigger = prefab.AddComponent<SNSPostTrigger>();
		EngineHost.AddPersistentListener(trigger.ePostCaptureButton.gameObject.AddComponent<Button>().onClick, trigger.OnPostCaptureClicked);
	}

	// The achievement list: its two list tabs (unclaimed, received) and their labels, which its code
	// indexes; each list's row templates (hidden; the list shows their copies): its title row, its bar row
	// and an achievement's row with its name and its progress gauge (the bar and the number inside it),
	// its claim button (with its label; its tap claims the row's award), its badge, its check mark, its
	// received mark (its label and the time received) and its item award (the item's icon and its line);
	// the parts that the row shows by its status and award are hidden, as are the list's claim-all parts (a list of
	// type All's; neither list is one).
	const int ACHIEVEMENT_TABS = 2;

	static void AchievementListPrefab(GameObject prefab)
	{
		AchievementDialog dialog = prefab.AddComponent<AchievementDialog>();
		dialog.e_ToggleObj = new UnityEngine.UI.Toggle[ACHIEVEMENT_TABS];
		dialog.e_LabelToggle = new LabelToggle[ACHIEVEMENT_TABS];
		for (int i = 0; i < ACHIEVEMENT_TABS; i++)
		{
			dialog.e_ToggleObj[i] = EngineHost.CreatePlaceholder("e_ToggleObj[" + i + "]", prefab.transform).AddComponent<UnityEngine.UI.Toggle>();
			dialog.e_LabelToggle[i] = EngineHost.CreatePlaceholder("e_LabelToggle[" + i + "]", prefab.transform).AddComponent<LabelToggle>();
		}
		foreach (AchievementPanelList list in new[] { dialog.e_UngetPanelList, dialog.e_AlreadyPanelList })
		{
			list.ePanelObjectPrefab.SetActive(false);
			list.e_PanelTopObjectPrefab.SetActive(false);
			list.e_PanelBarObjectPrefab.SetActive(false);
			list.eAchievementAll.gameObject.SetActive(false);
			list.eAllReceiveButtonText.gameObject.SetActive(false);
			AchievementPanelInfo row = list.ePanelObjectPrefab.AddComponent<AchievementPanelInfo>();
			row.e_AchievementName = EngineHost.CreatePlaceholder("e_AchievementName", row.transform).AddComponent<Text>();
			row.e_ProgressGauge = EngineHost.CreatePlaceholder("e_ProgressGauge", row.transform);
			row.e_ProgressBar = EngineHost.CreatePlaceholder("e_ProgressBar", row.e_ProgressGauge.transform).AddComponent<Image>();
			row.e_ProgressNum = EngineHost.CreatePlaceholder("e_ProgressNum", row.e_ProgressGauge.transform).AddComponent<Text>();
			row.e_ReceiveButton = EngineHost.CreatePlaceholder("e_ReceiveButton", row.transform);
			row.e_ReceiveButtonText = EngineHost.CreatePlaceholder("e_ReceiveButtonText", row.e_ReceiveButton.transform).AddComponent<Text>();
			EngineHost.AddPersistentListener(row.e_ReceiveButton.AddComponent<Button>().onClick, row.OnClickButton);
			row.e_BadgeBox = EngineHost.CreatePlaceholder("e_BadgeBox", row.transform);
			row.e_CheckMark = EngineHost.CreatePlaceholder("e_CheckMark", row.transform);
			row.e_AlreadyMark = EngineHost.CreatePlaceholder("e_AlreadyMark", row.transform);
			row.e_ReceivedText = EngineHost.CreatePlaceholder("e_ReceivedText", row.e_AlreadyMark.transform).AddComponent<Text>();
			row.e_AlreadyTime = EngineHost.CreatePlaceholder("e_AlreadyTime", row.e_AlreadyMark.transform).AddComponent<Text>();
			row.e_ItemBase = EngineHost.CreatePlaceholder("e_ItemBase", row.transform);
			row.e_ItemImage = EngineHost.CreatePlaceholder("e_ItemImage", row.e_ItemBase.transform).AddComponent<RawImage>();
			row.e_AwardName = EngineHost.CreatePlaceholder("e_AwardName", row.e_ItemBase.transform).AddComponent<Text>();
			foreach (GameObject part in new[] { row.e_ProgressGauge, row.e_ReceiveButton, row.e_BadgeBox, row.e_CheckMark, row.e_AlreadyMark, row.e_ItemBase })
			{
				part.SetActive(false);
			}
		}
	}

	// A disciple's row of the teacher's disciple list (the list names it): a club's row with its parts as
	// the teacher search's row, its button to become a disciple and the teacher's disciple count hidden.
	internal const string DISCIPLE_ROW = "Scene/Invite/InvitePanel";

	static void DiscipleRowPrefab(GameObject prefab)
	{
		InvitePanel row = prefab.AddComponent<InvitePanel>();
		SceneTable.InviteRow(row);
		row.e_DiscipleButton.SetActive(false);
		row.e_DiscipleText.gameObject.SetActive(false);
		row.e_DiscipleNumText.gameObject.SetActive(false);
	}

	// The union window: its accept button (shown for a union's offer) tapped accepts the offer.
	static void UnionInfoWindowPrefab(GameObject prefab)
	{
		UnionInfoWindow window = prefab.AddComponent<UnionInfoWindow>();
		EngineHost.AddPersistentListener(window.e_ButtonAccept.AddComponent<Button>().onClick, window.OnButtonClickAccept);
	}

	// The support menu's bridge: its choice window (an asset, under an inactive holder: the bridge shows its
	// copy) with its title and subtitle, its scroll view (its scroll bar, its mask over the scroll area: the
	// rows' one-column grid) and the template of its rows in the scroll area, InfoPanel (the window hides it
	// and removes its copies on close): its name text, its tap goes to the row; its close button tapped
	// closes it.
	static void SupportBridgePrefab(GameObject prefab)
	{
		ChoiceWindow window = prefab.AddComponent<BelleVoZendeskBridge>().e_choiceWindowPrefab;
		window.transform.SetParent(Assets(prefab), false);
		GameObject area = window.e_ObjScrollArea;
		UnityEngine.Object.DestroyImmediate(window.e_LayoutScrollArea.gameObject);
		UnityEngine.Object.DestroyImmediate(window.e_RectTransScrollArea.gameObject);
		window.e_LayoutScrollArea = area.AddComponent<GridLayoutGroup>();
		window.e_LayoutScrollArea.constraintCount = 1;
		window.e_RectTransScrollArea = area.GetComponent<RectTransform>();
		window.e_RectTransScrollMask.SetParent(window.e_ScrollRect.transform, false);
		area.transform.SetParent(window.e_RectTransScrollMask, false);
		window.e_ScrollRect.content = window.e_RectTransScrollArea;
		window.e_ObjScrollBar.transform.SetParent(window.e_ScrollRect.transform, false);
		GameObject row = window.e_ObjChoicePanel;
		row.name = "InfoPanel";
		row.transform.SetParent(area.transform, false);
		ChoicePanel panel = row.AddComponent<ChoicePanel>();
		panel.e_TextName = EngineHost.CreatePlaceholder("e_TextName", row.transform).AddComponent<Text>();
		EngineHost.AddPersistentListener(row.AddComponent<Button>().onClick, panel.OnClick);
		EngineHost.AddPersistentListener(EngineHost.CreatePlaceholder("ButtonClose", window.transform).AddComponent<Button>().onClick, window.OnClickCloseBtn);
	}

	// The sort screen: its window's scroll of sort types (one column) and the template of a type's
	// button, a toggle with its label (the window adds its script to each copy).
	static void SortManagerPrefab(GameObject prefab)
	{
		PlayerSort.SortWindow window = prefab.AddComponent<PlayerSort.SortManager>().eSortWindow;
		EngineHost.WireParts(window.eScroll);
		window.eScroll.eContentPanel.AddComponent<GridLayoutGroup>().constraintCount = 1;
		window.eListPrefab.AddComponent<Toggle>();
		EngineHost.CreatePlaceholder("Label", window.eListPrefab.transform).AddComponent<Text>();
	}

	// The player profile window: its header's level viewer with its exp gauge (and the gauge's fill),
	// and its status viewer's bonus point badge, labels (field and keeper views, each a text named Content00,
	// Content01 ... for each row of its list in the viewer's StatusSet) and ability rows, their number rows
	// (one for each row of the longer list, the field player's; those past the keeper's list inside the
	// field view) with their parts.
	static void ProfileWindowPrefab(GameObject prefab)
	{
		ProfileWindow window = prefab.AddComponent<ProfileWindow>();
		EngineHost.WireParts(window.eHeader.eLv);
		EngineHost.WireParts(window.eHeader.eLv.eGauge);
		EngineHost.WireParts(window.eHeader.eLv.eGauge.eGauge);
		EngineHost.WireParts(window.eStatus.eBadge);
		EngineHost.WireParts(window.eStatus.eLabel);
		LabelSet label = window.eStatus.eLabel;
		for (int i = 0; i < label.eParent.mFiledList.Length; i++)
		{
			EngineHost.CreatePlaceholder(string.Format("Content{0:D2}", i), label.eField.transform).AddComponent<Text>();
		}
		for (int i = 0; i < label.eParent.mKeeperList.Length; i++)
		{
			EngineHost.CreatePlaceholder(string.Format("Content{0:D2}", i), label.eKeeper.transform).AddComponent<Text>();
		}
		EngineHost.WireParts(window.eStatus.eParamLabel);
		EngineHost.WireParts(window.eStatus.eParamLabel.eParam);
		ParamSet param = window.eStatus.eParamLabel.eParam;
		param.eNumbers = new ParamNumber[PlayerParameterDefine.FIELD_PLAYER_COMPARE_VIEW_SETTING.Length];
		for (int i = 0; i < param.eNumbers.Length; i++)
		{
			param.eNumbers[i] = EngineHost.CreatePlaceholder("eNumbers[" + i + "]", i < label.eParent.mKeeperList.Length ? param.transform : param.eFieldView.transform).AddComponent<ParamNumber>();
			EngineHost.WireParts(param.eNumbers[i]);
		}
	}

	static string[] Names(Type ids, int count)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
		{
			names[i] = Enum.GetName(ids, i);
		}
		return names;
	}

	// The mini games' shared manager: its buttons, one for each ButtonManager.Type (the code indexes them).
	static void MiniGameManagerPrefab(GameObject prefab)
	{
		MiniGame.ButtonManager buttons = prefab.AddComponent<MiniGame.MiniGameManager>().eButton;
		buttons.eButtons = new Button[(int)MiniGame.ButtonManager.Type.NUM];
		for (int i = 0; i < buttons.eButtons.Length; i++)
		{
			buttons.eButtons[i] = EngineHost.CreatePlaceholder("eButtons[" + i + "]", buttons.transform).AddComponent<Button>();
		}
	}

	// The account-link dialog (SNSSelect finds its parts by these names): its texts, the list its rows
	// go in with their toggle group, and its close and OK buttons.
	static void SnsDeviceSelectPrefab(GameObject prefab)
	{
		prefab.AddComponent<RectTransform>();
		foreach (string text in new[] { "SnsTitleText", "SnsHelpText", "SnsScrollText" })
		{
			EngineHost.CreatePlaceholder(text, prefab.transform).AddComponent<Text>();
		}
		GameObject list = EngineHost.CreatePlaceholder("SelectGroup", prefab.transform);
		list.AddComponent<ToggleGroup>();
		EngineHost.CreatePlaceholder("Select_Content", list.transform).AddComponent<RectTransform>();
		EngineHost.CreatePlaceholder("SnsCloseBtn", prefab.transform).AddComponent<Button>();
		EngineHost.CreatePlaceholder("SnsOKButton", prefab.transform).AddComponent<Button>();
	}

	// A row of the account-link dialog: its label and its toggle with the choice's icon.
	static void SelectNodePrefab(GameObject prefab)
	{
		prefab.AddComponent<RectTransform>();
		GameObject toggle = EngineHost.CreatePlaceholder("ToggleSelect", prefab.transform);
		toggle.AddComponent<Toggle>();
		EngineHost.CreatePlaceholder("Label", toggle.transform).AddComponent<Text>();
		EngineHost.CreatePlaceholder("SelectIcon", toggle.transform).AddComponent<Image>();
	}
}
