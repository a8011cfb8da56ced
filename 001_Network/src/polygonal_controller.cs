/*
 * A scene singleton that plays a PlayerModelHandler polygon effect on a target object, after an
 * optional delay. play_polygonal starts a coroutine that waits and then asks the target's handler
 * to play the effect.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// カットシーンのポリゴン演出を選手に再生させる
/// </summary>
public class polygonal_controller : SingletonMonoBehaviour<polygonal_controller>
{
	/// <summary>
	/// A lower-case alias that returns the base singleton's Instance.
	/// </summary>
	public static polygonal_controller instance
	{
		get { return Instance; }
	}

	/// <summary>
	/// 待ち時間の後に選手のポリゴン演出を再生する
	/// </summary>
	/// <param name="param">演出の種類</param>
	/// <param name="target">再生する選手</param>
	/// <param name="wait_time">再生までの待ち時間</param>
	/// <param name="is_wait">待ち時間を使うか</param>
	/// <param name="is_loop">繰り返すか (次の演出まで残す)</param>
	public void play_polygonal(PlayerModelHandler.AnimationParams param, GameObject target, float wait_time = 0f, bool is_wait = false, bool is_loop = false)
	{
		// The delay counts only when is_wait is true. For example, wait_time 2f with is_wait false
		// plays at once.
		StartCoroutine(playPolygonal(param, target, is_wait ? wait_time : 0f));
	}

	private IEnumerator playPolygonal(PlayerModelHandler.AnimationParams param, GameObject target, float wait_time)
	{
		// A delay of zero or less skips the yield, so the effect plays inside the play_polygonal
		// call.
		if (wait_time > 0f)
		{
			yield return new WaitForSeconds(wait_time);
		}

		PlayerModelHandler pmh = target.GetComponent<PlayerModelHandler>();
		// A target without PlayerModelHandler is passed over with no error.
		if (pmh != null)
		{
			pmh.PlayPolygonal(param);
		}
	}
}
