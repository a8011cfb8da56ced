/*
 * Shows at most one grade effect: StartEffect hides every set entry of eEffects, then turns on the
 * entry whose index is the grade's integer value. Grades with no matching entry show nothing.
 */
using UnityEngine;
using A;

namespace MiniGame
{
	/// <summary>
	/// 評価 (グレード) の文字演出。グレードごとの演出を1つだけ出す。
	/// </summary>
	public class GradeEffectManage : MonoBehaviour
	{
		public GameObject[] eEffects;	///< グレード (ca.ce の値) ごとの演出

		public void StartEffect(ca.ce grade)
		{
			ResetEffect(ca.ce.NONE);
			int index = (int)grade;
			if (eEffects != null && index >= 0 && index < eEffects.Length && eEffects[index] != null)
			{
				eEffects[index].SetActive(true);
			}
		}

		/// <summary>
		/// 演出を消す (NONE ならすべて)
		/// </summary>
		public void ResetEffect(ca.ce grade)
		{
			if (eEffects == null)
			{
				return;
			}
			for (int i = 0; i < eEffects.Length; ++i)
			{
				// With NONE every set entry is hidden; with any other grade only the entry at that
				// grade's index is hidden.
				if (eEffects[i] != null && (grade == ca.ce.NONE || (int)grade == i))
				{
					eEffects[i].SetActive(false);
				}
			}
		}
	}
}
