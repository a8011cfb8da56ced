/*
 * Deactivates its own GameObject on Start when the cut scene's reverse state does not match
 * IsSwitch.
 */
using UnityEngine;

/// <summary>
/// 使用するカットシーン用コンポーネントのOn/Offを管理する
/// </summary>
public class CutSceneTriggerSwitcher : MonoBehaviour 
{
	/// <summary>
	/// 管理対象の種類
	/// </summary>
	public enum Kind {
		None = -1,		///< 不正値
		Reverse = 0,	///< カメラワークを反転
	};

	public bool IsSwitch;										///< 自身が状態を切り替えるかどうか
	public Kind FlagKind = Kind.None;							///< どのタイプを管理するのか
	
	/// <summary>
	/// 管理対象を動作させる為に状態を切り替える
	/// </summary>
	void Start () 
	{
		bool active = this.gameObject.activeSelf;
		CutScene cutScene = (CutScene)FindObjectOfType(typeof(CutScene));

	if( FlagKind == Kind.Reverse )
	{
	   bool Flag;
	   // True when exactly one of "second half" and "other team" holds. It is forced false without
	   // a CameraTrigger.
	   Flag = ( cutScene.is2ndHalf == true ) ^ ( cutScene.team != cutScene.theResult.playerTeam );

	   if ( GetComponent<CameraTrigger>() == null )
		   Flag = false;

	   // For example, reverseFlag true with Flag false gives true, so IsSwitch false deactivates
	   // the object.
	   if ( (cutScene.theResult.reverseFlag ^ Flag) != IsSwitch )
		   active = false;
	}

	if(this.gameObject.activeSelf != active){
		this.gameObject.SetActive(active);
	}
	}
}
