using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スキル発動のトリガーとなるオブジェクトの基底クラス
/// The trigger object is named after its skill emit position in the cut scene; the skills that
/// the shown chance emitted at that position are collected at start.
/// </summary>
public abstract class SkillTriggerBase : MonoBehaviour
{
	protected CutScene m_cutScene;							///< 再生中のカットシーン
	protected List<SkillEmittersData> m_skillEmitData;		///< この位置で発動したスキル
	protected GameObject m_targetObj;						///< トリガーに入った選手
	protected bool m_waitStart = false;						///< 発動待ち中か
	protected float m_nowWaitTime;							///< 発動待ちの経過時間
	public float e_BranchWaitTime;							///< 分岐の移動トリガーに切り替えた時の待ち時間
	protected bool m_useBranchWait = false;					///< 分岐の待ち時間を使うか

	/// <summary>
	/// カットシーンとこの位置で発動したスキルを取得する
	/// </summary>
	protected void Start()
	{
		m_cutScene = (CutScene)FindObjectOfType(typeof(CutScene));
		m_skillEmitData = new List<SkillEmittersData>();

		if (m_cutScene == null || m_cutScene.theResult == null || m_cutScene.theResult.mSkillEmitData == null)
		{
			return;
		}

		SkillEmitPositionsData position = SkillEmitPositionsDataManager.GetSkillEmitPositionsData(m_cutScene.GetCutSceneID(), this.gameObject.name);
		if (position == null)
		{
			return;
		}

		foreach (SkillEmittersData emitData in m_cutScene.theResult.mSkillEmitData)
		{
			if (emitData != null && emitData.skill_emit_position_id == position.id)
			{
				m_skillEmitData.Add(emitData);
				// 移動トリガーを切り替えるスキルは分岐の待ち時間を使う
				if (string.IsNullOrEmpty(emitData.prop_move_trigger) == false)
				{
					m_useBranchWait = true;
				}
			}
		}
	}
}
