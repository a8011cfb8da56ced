// The prefabs under Resources whose content the game relies on when it instantiates them (a singleton's
// Awake sets its instance during Instantiate; inspector lists that its code indexes): what the prefab files
// would hold, without art. Every other prefab stays a blank placeholder of the engine stand-in (a script
// asked of it is added, its editor-wired fields are blank placeholders).
using System;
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
		Script<LoadingCircle>("Common/GUI/LoadingCircle"),
		Script<NowLoadingImage>("Common/NowLoadingImage/NowLoadingImageTips"),
		new Entry("Common/MenuCommon/MenuCommon", MenuCommonPrefab),
		Script<ChatWindow>("Common/MenuCommon/Chat"),
		new Entry("Common/Sound/SoundManager", SoundManager),
		Script<SNSPostTrigger>(SNSPostTrigger.SNS_POST_TRIGGER_RESOURCES_PATH),
		new Entry("Common/Player/Window/AllocateWindow", AllocateWindowPrefab),
		new Entry("Scene/Minigame/MiniGameManager", MiniGameManagerPrefab),
		Script<EntireTraining>("Scene/EntireTraining/EntireTrainingManager"),
		new Entry("Scene/Formation/CanvasFrontWindow/CanvasFrontWindow", CanvasFrontWindowPrefab),
		Script<FormationMenu.RegulationWindow>("Common/MenuCommon/RegulationWindow"),
		new Entry("Common/SnsConnect/SnsDeviceSelect", SnsDeviceSelectPrefab),
		new Entry("Common/SnsConnect/SelectNode", SelectNodePrefab),
	};

	static Entry Script<T>(string path) where T : Component
	{
		return new Entry(path, prefab => prefab.AddComponent<T>());
	}

	// The sound manager: one clip name for each BGM, jingle and SE id (the clips themselves are blank),
	// and its SE channels.
	static void SoundManager(GameObject prefab)
	{
		Sound sound = prefab.AddComponent<Sound>();
		sound.eBgmNameList = Names(typeof(Sound.BGM), (int)Sound.BGM.NUM);
		sound.eJingleNameList = Names(typeof(Sound.JINGLE), (int)Sound.JINGLE.NUM);
		sound.eSeNameList = Names(typeof(Sound.SE), (int)Sound.SE.NUM);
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

	// The formation panels' front window: its canvas and the member change window (found by the path
	// "Window/Compare_window") with its two player windows, the next player's comparing with the old one's.
	static void CanvasFrontWindowPrefab(GameObject prefab)
	{
		prefab.AddComponent<Canvas>();
		MemberChangeWindow window = EngineHost.CreatePlaceholder("Compare_window", EngineHost.CreatePlaceholder("Window", prefab.transform).transform).AddComponent<MemberChangeWindow>();
		EngineHost.WireParts(window);
		EngineHost.WireParts(window.eOldPlayerWindow.AddComponent<ChangeMemberParam>());
		ChangeTargetMemberParam next = window.eNextPlayerWindow.AddComponent<ChangeTargetMemberParam>();
		next.eNextPlayer = window.eOldPlayerWindow;
		EngineHost.WireParts(next);
	}

	// The header and footer menu: its header buttons (the code reads indexes 0 to 4).
	const int HEADER_BUTTONS = 5;

	static void MenuCommonPrefab(GameObject prefab)
	{
		MenuCommon menu = prefab.AddComponent<MenuCommon>();
		menu.e_HeaderButton = new GameObject[HEADER_BUTTONS];
		for (int i = 0; i < HEADER_BUTTONS; i++)
		{
			menu.e_HeaderButton[i] = EngineHost.CreatePlaceholder("e_HeaderButton[" + i + "]", prefab.transform);
		}
	}

	// The achievement list: its two list tabs (unclaimed, received) and their labels, which its code
	// indexes.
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
	}

	// The bonus point window: one ability row for each outfield ability and each keeper ability (the
	// code indexes both lists by ability).
	static void AllocateWindowPrefab(GameObject prefab)
	{
		AllocateWindow window = prefab.AddComponent<AllocateWindow>();
		for (int i = 0; i < window.eFpParam.Length; i++)
		{
			window.eFpParam[i] = EngineHost.CreatePlaceholder("eFpParam[" + i + "]", prefab.transform).AddComponent<AllocateParam>();
		}
		for (int i = 0; i < window.eGkParam.Length; i++)
		{
			window.eGkParam[i] = EngineHost.CreatePlaceholder("eGkParam[" + i + "]", prefab.transform).AddComponent<AllocateParam>();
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
