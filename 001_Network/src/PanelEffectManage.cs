/*
 * Holds the shared friend and foot effect animators and the position frame prefabs. Awake
 * registers it as PlayerPanel's static manager. Each panel then reads the current normalized times
 * to align its own effects, and fetches a frame prefab by position index, getting null when the
 * index is out of range.
 */
using UnityEngine;

public class PanelEffectManage : MonoBehaviour
{
	public UnityEngine.GameObject[] ePositionFrames = new UnityEngine.GameObject[5];
	public static int EFFECT_BOADER = 0;
	public Animator mFriendEffect;
	public Animator mFootEffect;
	public float mFriendEffFrame {
		get {
			if (mFriendEffect != null)	return mFriendEffect.GetCurrentAnimatorStateInfo(0).normalizedTime;
			return 0f;
		}
	}
	public float mFootEffFrame {
		get {
			if (mFootEffect != null)	return mFootEffect.GetCurrentAnimatorStateInfo(0).normalizedTime;
			return 0f;
		}
	}

	//------------------------------------------------------------
	void Awake()
	{
		PlayerPanel.mEffectManage = this;
	}

	//------------------------------------------------------------
	public UnityEngine.GameObject GetPositionFrame(int _id)
	{
		if (_id < 0 || _id >= ePositionFrames.Length)
		{
			return null;
		}
		return ePositionFrames[_id];
	}
}
