/*
 * Turns the goal effect object on and off; when no effect is assigned, both calls do nothing.
 */
using UnityEngine;

namespace MiniGame
{
	/// <summary>
	/// ゴールの演出
	/// </summary>
	public class GoalEffectManage : MonoBehaviour
	{
		public GameObject eEffect;	///< ゴール演出

		public void StartEffect()
		{
			if (eEffect != null)
			{
				eEffect.SetActive(true);
			}
		}

		public void ResetEffect()
		{
			if (eEffect != null)
			{
				eEffect.SetActive(false);
			}
		}
	}
}
