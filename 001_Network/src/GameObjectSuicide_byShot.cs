/*
 * Compares the result's shot type with shotTypeToLive at start. Normally only a match survives;
 * with excludeSelectedShotType set, only a mismatch survives and a match is destroyed.
 */
using UnityEngine;

public class GameObjectSuicide_byShot : MonoBehaviour
{
	public FinishPattern.ShotType shotTypeToLive;		// hitTypeの値（この値が一致していたら存続する）
	public bool excludeSelectedShotType;		// それ以外を生存に持ってくる（sora_Cornerにおける飛距離条件で使う)
	void Start()
	{
		CutScene cutScene = FindObjectOfType(typeof(CutScene)) as CutScene;
		if (excludeSelectedShotType)
		{
			if (shotTypeToLive == cutScene.theResult.whichTypeOfShot)
			{
				Destroy(gameObject);
			}
		}else{
			if (shotTypeToLive != cutScene.theResult.whichTypeOfShot)
			{
				Destroy(gameObject);
			}
		}

	}
}
