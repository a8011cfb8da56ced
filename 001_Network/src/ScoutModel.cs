using System;
using UnityEngine;

/// <summary>
/// The scout result's model prefab and, per kind of result, where its copy stands and what it
/// plays (set in the scene): slot 0 a footballer, 1 another item, 2 a coach, 3 a trainer.
/// </summary>
public class ScoutModel : MonoBehaviour
{
	[Serializable]
	public class ModelInfo
	{
		public Vector3	position;			// 配置位置
		public Vector3	rotation;			// 向き (オイラー角)
		public string	animationName;		// 再生するアニメーション
		public string	assetName;			// アセット名
	}

	public ModelInfo[]	eModelInfo;
}
