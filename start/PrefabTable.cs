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
		Script<DialogManager>("Common/GUI/DialogManager"),
		Script<LoadingCircle>("Common/GUI/LoadingCircle"),
		Script<NowLoadingImage>("Common/NowLoadingImage/NowLoadingImageTips"),
		new Entry("Common/MenuCommon/MenuCommon", MenuCommonPrefab),
		Script<ChatWindow>("Common/MenuCommon/Chat"),
		new Entry("Common/Sound/SoundManager", SoundManager),
		new Entry("Scene/Minigame/MiniGameManager", MiniGameManagerPrefab),
		Script<EntireTraining>("Scene/EntireTraining/EntireTrainingManager"),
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
}
