/*
 * Switches Unity's global fog (RenderSettings) between per-stadium settings and a default. The
 * default is read from RenderSettings by setupDefault on its first run, whether from Start or from
 * the first change. setupDefault runs ahead of every write, so the default always holds the
 * scene's fog from before anything was applied. A stadium id without a setting falls back to that
 * default.
 */
using UnityEngine;

/// <summary>
/// フォグの設定を切り替える。スタジアムごとの設定はインスペクターで指定し、無いスタジアムはデフォルト (作成時の設定) になる。
/// </summary>
public class FogManager : SingletonMonoBehaviour<FogManager>
{
	/// <summary>
	/// フォグの設定
	/// </summary>
	[System.Serializable]
	public struct FogSetting
	{
		public bool IsEnable;
		public FogMode Mode;
		public Color Color;
		public float Density;
		public float StartDistance;
		public float EndDistance;
	}

	/// <summary>
	/// Whatever the inspector holds here is overwritten with the scene's current fog the first time
	/// setupDefault runs.
	/// </summary>
	public FogSetting e_DefaultSetting;			///< デフォルトの設定
	public FogSetting[] e_StadiumSettings;		///< スタジアムIDごとの設定

	private bool m_isDefaultSet = false;

	public static FogManager mInstance
	{
		get { return Instance; }
	}

	void Start()
	{
		setupDefault();
	}

	/// <summary>
	/// デフォルトの設定にする
	/// </summary>
	public void SetDefault()
	{
		setupDefault();
		SetFogSetting(e_DefaultSetting);
	}

	/// <summary>
	/// スタジアムの設定にする
	/// </summary>
	public void SetFogFromStadiumID(int stadium_id)
	{
		// Stadium ids index e_StadiumSettings directly. With 3 entries, ids 0 to 2 apply their own
		// setting, while 3 or -1 go to SetDefault.
		if (e_StadiumSettings != null && stadium_id >= 0 && stadium_id < e_StadiumSettings.Length)
		{
			SetFogSetting(e_StadiumSettings[stadium_id]);
		}
		else
		{
			SetDefault();
		}
	}

	public void SetFogSetting(FogSetting setting)
	{
		// Captures the default before the first write. Otherwise the default would record this
		// setting instead of the scene's original fog.
		setupDefault();

		RenderSettings.fog = setting.IsEnable;
		RenderSettings.fogMode = setting.Mode;
		RenderSettings.fogColor = setting.Color;
		RenderSettings.fogDensity = setting.Density;
		RenderSettings.fogStartDistance = setting.StartDistance;
		RenderSettings.fogEndDistance = setting.EndDistance;
	}

	/// <summary>
	/// 最初に変更する前の設定をデフォルトとして覚える
	/// </summary>
	private void setupDefault()
	{
		// The flag makes the capture happen once, so later calls cannot replace the default with a
		// stadium's fog.
		if (m_isDefaultSet)
		{
			return;
		}
		m_isDefaultSet = true;

		e_DefaultSetting.IsEnable = RenderSettings.fog;
		e_DefaultSetting.Mode = RenderSettings.fogMode;
		e_DefaultSetting.Color = RenderSettings.fogColor;
		e_DefaultSetting.Density = RenderSettings.fogDensity;
		e_DefaultSetting.StartDistance = RenderSettings.fogStartDistance;
		e_DefaultSetting.EndDistance = RenderSettings.fogEndDistance;
	}
}
