/*
 * Serializable settings that link a previous and next PlayerAnim with integer timing values and
 * hold one stored CrossFadeInfo.
 */
using System;
using UnityEngine;

using Lifting;

[System.Serializable]
public class MotionSetting
{
	public bool active = true;
	public PlayerAnim preAnim;
	public PlayerAnim nextAnim;

	public int start;
	public int fade;
	public int offset;
	public int hit;

	private CrossFadeInfo m_info;

	public MotionSetting()
	{
	}

	public CrossFadeInfo GetBaseInfo()
	{
		return m_info;
	}

	public void SetBaseInfo(CrossFadeInfo _info)
	{
		// Stores a new CrossFadeInfo built from _info, not the passed instance itself.
		m_info = new CrossFadeInfo(_info);
	}
}
