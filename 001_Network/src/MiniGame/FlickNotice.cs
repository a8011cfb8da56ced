/*
 * Shows and hides the flick guide's bar and hand animators separately, and either animator may be
 * unassigned.
 */
using UnityEngine;

namespace MiniGame
{
	/// <summary>
	/// フリックの案内 (バーと手)
	/// </summary>
	public class FlickNotice : MonoBehaviour
	{
		public Animator eBar;	///< バー
		public Animator eHand;	///< 手

		public void FlickBarIn()		{ play(eBar, "In"); }
		public void FlickBarOut()		{ play(eBar, "Out"); }
		public void FlickBarDisable()	{ disable(eBar); }
		public void FlickHandIn()		{ play(eHand, "In"); }
		public void FlickHandOut()		{ play(eHand, "Out"); }
		public void FlickHandDisable()	{ disable(eHand); }

		/// <summary>
		/// Reset only hides both parts; the next In call makes them visible again.
		/// </summary>
		public void Reset()
		{
			disable(eBar);
			disable(eHand);
		}

		private static void play(Animator anim, string state)
		{
			if (anim != null)
			{
				// The object is activated before Play, because an inactive Animator does not play
				// its state.
				anim.gameObject.SetActive(true);
				anim.Play(state);
			}
		}

		private static void disable(Animator anim)
		{
			if (anim != null)
			{
				anim.gameObject.SetActive(false);
			}
		}
	}
}
