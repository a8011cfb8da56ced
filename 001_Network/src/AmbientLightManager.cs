/*
 * Switches the scene's ambient light colour between per-stadium settings and a default. The
 * default is the colour the scene had before the first change, captured once by setupDefault from
 * Start or from any setter. SetDefault therefore restores the original light, and a stadium id
 * with no entry in e_StadiumSettings falls back to it.
 */
using UnityEngine;

/// <summary>
/// 環境光の設定を切り替える。スタジアムごとの設定はインスペクターで指定し、無いスタジアムはデフォルト (作成時の設定) になる。
/// </summary>
public class AmbientLightManager : SingletonMonoBehaviour<AmbientLightManager>
{
	/// <summary>
	/// 環境光の設定
	/// </summary>
	[System.Serializable]
	public struct AmbientLightSetting
	{
		public Color Color;
	}

	public AmbientLightSetting e_DefaultSetting;		///< デフォルトの設定
	public AmbientLightSetting[] e_StadiumSettings;		///< スタジアムIDごとの設定

	private bool m_isDefaultSet = false;

	public static AmbientLightManager mInstance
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
		SetAmbientLightSetting(e_DefaultSetting);
	}

	/// <summary>
	/// スタジアムの設定にする
	/// </summary>
	public void SetAmbientLightFromStadiumID(int stadium_id)
	{
		// For example, with 3 stadium entries, ids 0 to 2 pick an entry, while 3 or -1 use the
		// default.
		if (e_StadiumSettings != null && stadium_id >= 0 && stadium_id < e_StadiumSettings.Length)
		{
			SetAmbientLightSetting(e_StadiumSettings[stadium_id]);
		}
		else
		{
			SetDefault();
		}
	}

	public void SetAmbientLightSetting(AmbientLightSetting setting)
	{
		// The default is captured before the colour is overwritten, so it can never be a stadium
		// colour.
		setupDefault();
		RenderSettings.ambientLight = setting.Color;
	}

	/// <summary>
	/// 最初に変更する前の設定をデフォルトとして覚える
	/// </summary>
	private void setupDefault()
	{
		if (m_isDefaultSet)
		{
			return;
		}
		m_isDefaultSet = true;

		// This replaces whatever e_DefaultSetting held in the inspector.
		e_DefaultSetting.Color = RenderSettings.ambientLight;
	}
}
