/*
 * Places one player model under this object and takes it down again. SetPlayer builds the model
 * once: a copy of an in-game player for id 0, otherwise an avatar built from footballer data, and
 * a dummy avatar from the uniform if neither works. InitPlayerSetting then fixes it to this
 * transform, and ReleasePlayer destroys it and clears it for rebuilding.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]
public class AdvertisePlayerSetting : MonoBehaviour 
{
	public int e_PositionIndex;
	public GameObject m_Player;
	private Animator m_pre_animator = null;	//英人変更前アニメーター

	private string m_name;
	private Color32[] m_bodyTextures;

	/// <summary>
	/// Set for built and dummy avatars, null for copied players; ReleasePlayer chooses how to clean
	/// up by it.
	/// </summary>
	private PlayerAvatar.AvatarController m_avatar = null;

	public string e_AnimationName;

	public void ReleasePlayer()
	{
		if (m_Player)
		{
			Destroy(m_Player.GetComponent<Animator>());
			Animator tmp_animator = m_Player.GetComponent<Animator>();
			tmp_animator = m_pre_animator;
			if (tmp_animator != null) {
				tmp_animator.Rebind();
			}
			if (m_avatar)
			{
				m_Player.transform.SetParent(m_avatar.transform);
				m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
				Destroy(m_avatar.gameObject);
				m_avatar = null;
			}
			else
			{
				Destroy(m_Player);
			}
			m_Player = null;
		}
	}

	public void SetPlayer(int _id, UniformAvatarInfomation uniform, bool is_fieldplayer)
	{
		// An existing model is not rebuilt, only placed again.
		if (m_Player == null)
		{
			bool IsCreatePlayer = false;
			if (_id == 0)
			{
				var InGameTeam = TeamManager.FindPlayerTeam;
				if (InGameTeam != null)
				{
					GameObject InGamePlayer = null;
					if (is_fieldplayer)
					{
						// An index past the team's field players falls back to 0 and is stored, so
						// later calls use 0 too.
						if (InGameTeam.mFieldPlayers.Length <= e_PositionIndex)
						{
							e_PositionIndex = 0;
						}
						InGamePlayer = InGameTeam.mFieldPlayers[e_PositionIndex].gameObject;
					}
					else
					{
						InGamePlayer = InGameTeam.mGoalKeeper.gameObject;
					}
					if (InGamePlayer != null)
					{
						m_Player = PlayerAvatar.AvatarController.CopyAvatar(InGamePlayer);
						IsCreatePlayer = true;
					}
				}
			}
			else
			{
				m_avatar = createPlayer(_id, uniform, is_fieldplayer);
				if (m_avatar != null)
				{
					m_Player = m_avatar.gameObject;
					m_Player.name = m_name;
					IsCreatePlayer = true;
				}
			}
			// Reached when no team or player was found or avatar building failed; the dummy keeps
			// the uniform but takes the requested player type.
			if (!IsCreatePlayer)
			{
				m_bodyTextures = TeamManager.FastCreateUserUniformTexture(uniform.ToItemSet(), is_fieldplayer);
				UniformAvatarInfomation dummy = new UniformAvatarInfomation();
				dummy.CopyFrom(uniform);
				dummy.player_type = is_fieldplayer ? PlayerAvatarType.FieldPlayer : PlayerAvatarType.GoalKeeper;
				m_avatar = PlayerAvatar.AvatarController.CreateDummy(dummy, m_bodyTextures);
				m_Player = m_avatar.gameObject;
				m_Player.name = "DummyPlayer";
			}
		}
		InitPlayerSetting();

	}

	/// <summary>
	/// Returns null if no footballer matches the id or avatar creation fails; sets m_name and
	/// m_bodyTextures along the way.
	/// </summary>
	private PlayerAvatar.AvatarController createPlayer(int _id, UniformAvatarInfomation uniform, bool is_fieldplayer)
	{
		PcFootballerData pc = PcFootballerDataManager.GetPcFootBaller(_id);
		if (pc == null)
		{
			return null;
		}

		m_name = pc.name;
		m_bodyTextures = TeamManager.FastCreateUserUniformTexture(uniform.ToItemSet(), is_fieldplayer);
		int uniformNumber = Team.GetUniformNumber( e_PositionIndex, false, !is_fieldplayer);
		PlayerAvatar.AvatarController tmpavatar = TeamManager.CreateAvatarCommon(uniformNumber, pc.GetPersonAvatarInfomation(), uniform, m_bodyTextures, gameObject.transform, true, false);
		if (tmpavatar == null)
		{
			return null;
		}
		return tmpavatar;
	}

	/// <summary>
	/// Turns on renderers, inactive children included, and places the model at unit scale. It then
	/// rebinds this object's Animator, which RequireComponent ensures, so it picks up the new child
	/// hierarchy.
	/// </summary>
	public void InitPlayerSetting()
	{
		SkinnedMeshRenderer[] smr = m_Player.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (SkinnedMeshRenderer r in smr)
		{
			r.enabled = true;
		}
		Transform tc = m_Player.transform;
		Transform mytransform = gameObject.transform;
		tc.SetParent(mytransform);
		tc.position = mytransform.position;
		tc.rotation = mytransform.rotation;
		tc.localScale = new Vector3(1,1,1);
		m_pre_animator = m_Player.GetComponent<Animator>();
		Animator tmp_animator = m_Player.GetComponent<Animator>();
		tmp_animator = this.gameObject.GetComponent<Animator>();
		tmp_animator.Rebind();
		m_Player.SetActive(true);
	}

}
