// The prefabs under Resources whose content the game relies on when it instantiates them (a singleton's
// Awake sets its instance during Instantiate; inspector lists that its code indexes): what the prefab files
// would hold, without art. Every other prefab stays a blank placeholder of the engine stand-in (a script
// asked of it is added, its editor-wired fields are blank placeholders).
using System;
using UnityEngine;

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
		Script<LoadingCircle>("Common/GUI/LoadingCircle"),
		Script<NowLoadingImage>("Common/NowLoadingImage/NowLoadingImageTips"),
		new Entry("Common/MenuCommon/MenuCommon", MenuCommonPrefab),
		Script<ChatWindow>("Common/MenuCommon/Chat"),
		new Entry("Common/Sound/SoundManager", SoundManager),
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

	// The dialog manager: the path of each dialog's prefab (the prefabs stay blank placeholders; the
	// path names the dialog objects, e.g. "DialogSelectWindow(Clone)").
	const string DIALOG_FOLDER = "Common/GUI/";
	const string DIALOG_FIELD = "e_Prefab";

	static void DialogManagerPrefab(GameObject prefab)
	{
		DialogManager manager = prefab.AddComponent<DialogManager>();
		foreach (System.Reflection.FieldInfo field in typeof(DialogManager).GetFields())
		{
			if (field.FieldType == typeof(string) && field.Name.StartsWith(DIALOG_FIELD, StringComparison.Ordinal))
			{
				field.SetValue(manager, DIALOG_FOLDER + field.Name.Substring(DIALOG_FIELD.Length));
			}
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
}
