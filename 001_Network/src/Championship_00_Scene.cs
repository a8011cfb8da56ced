/*
 * Runs a timed championship celebration scene: it dresses and animates the winning players, gives
 * first place a trophy and every player a medal, and then fades out and reports that it has
 * finished. Awake registers the scene with SceneChanger and hides it. Each time it is enabled,
 * OnEnable resets the sequence to INIT. A caller then builds the scene with InitChamp or
 * InitChampGuild. Update then moves through INIT, MAIN, FADE, TERM and back to IDLE, and IsEnd
 * reports true once TERM has run.
 */
using UnityEngine;
using System;

public class Championship_00_Scene : SceneBaseInMenuCommon
{
    /// <summary>
    /// Players for the normal path; index i here pairs with pos_array[i] and eMedal[i].
    /// </summary>
    public AdvertisePlayerSetting[] ePlayers;
	public GameObject				eTrophy;
	public GameObject[]				eMedal;
    /// <summary>
    /// Players for the guild path; eMedal is indexed by the same i, so eMedal needs at least this
    /// many entries.
    /// </summary>
    public Scout.Footballer[] eGuildPlayers;

    public ChampionshipController.ChampPosRotData eTrophyPosRot;
	public ChampionshipController.ChampPosRotData eMedalPosRot;

    /// <summary>
    /// Seconds of unpaused time spent in MAIN before the exit callback fires and the fade-out
    /// starts.
    /// </summary>
    public float    eTotalTime = 10.0f;

    private float   m_delta_time;
    /// <summary>
    /// Time accumulated since initialize; paused frames add zero.
    /// </summary>
    private float	m_time;
    private STATE	m_state;
    /// <summary>
    /// Latched true by proc_term or Finish and read through IsEnd.
    /// </summary>
    private bool    m_term;

	/// <summary>
	/// While set, m_time stops advancing and proc_main returns early, so the timeout cannot fire.
	/// </summary>
	public bool IsPause		{ get; set; }

    private enum STATE : int
    {
        IDLE = 0,
        INIT = 1,
        MAIN = 2,
        FADE = 3,
        TERM = 4,
    }


    private Action mExitCallback;
    /// <summary>
    /// The callback runs once, when MAIN times out and before the fade starts.
    /// </summary>
    public void SetExitCallback( Action callback ) { mExitCallback = callback; }


    public void Awake()
    {
        SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.CHAMPIONSHIP_00, this );
        // Stays hidden until the scene changer activates it.
        ActivateScene(false, false);
    }

    public void OnApplicationQuit()
    {
        StadiumManager.DestroyStadium();
		Destroy(this);
    }

    public void OnEnable()
    {
        // Every activation restarts the sequence from INIT with m_time at zero.
        initialize();
    }

    //----------------------------
    // public
    public override void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void Update()
    {
		m_delta_time = Time.deltaTime;

		// Zeroing the delta rather than skipping the addition keeps the switch below running while
		// paused.
		if( this.IsPause == true ) { m_delta_time = 0.0f; }

	    m_time += m_delta_time;

        switch( m_state )
        {
	    	case STATE.IDLE:
       		 	break;
            case STATE.INIT:
				proc_init();
                break;

            case STATE.MAIN:
				proc_main();
                break;

            case STATE.FADE:
                proc_fade();
                break;

            case STATE.TERM:
				proc_term();
                break;
        }

    }


    /// <summary>
    /// Does nothing when pos_array is null. Otherwise pos_array needs an entry for each ePlayers
    /// element, and ranking must be 1 or more because ranking - 1 indexes the texture table.
    /// </summary>
    public void InitChamp(int ranking, int[] pos_array, int stadium_id)
    {
        if (pos_array != null)
        {
            for (int i = 0; i < ePlayers.Length; i++)
            {
                var player = ePlayers[i];
                player.e_PositionIndex = pos_array[i];
                // Position index 0 marks the keeper; any other value is a field player.
                bool is_field_player = player.e_PositionIndex != 0;
                player.SetPlayer(0, GameStateManager.mUserData.mValue.field_uniform, is_field_player);
            }

            // Set AnimatorController
            AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(ChampionshipController.ANIMATOR_ASSET_NAME);
            if (ab != null)
            {
                for (int i = 0; i < ePlayers.Length; i++)
                {
                    var player = ePlayers[i];
                    RuntimeAnimatorController anim_cont = ab.LoadAsset<RuntimeAnimatorController>(player.e_AnimationName);
                    Animator animator = ePlayers[i].GetComponent<Animator>();
                    if (anim_cont != null && animator != null)
                    {
                        animator.runtimeAnimatorController = anim_cont;
                        // Rebind makes the animator pick up the new controller on the
                        // already-built avatar.
                        animator.Rebind();
                    }
                }
            }

            // 1位のみトロフィー
            if (ranking == 1)
            {
                var player = ePlayers[0];
                eTrophy.transform.parent = player.m_Player.transform.Find("PlayerAvatar/root/Upperbody/chest/R_shoulder/R_uparm/R_forearm/R_hand");
                // Snapping to the bone first means the optional offsets below are applied relative
                // to the hand.
                eTrophy.transform.position = eTrophy.transform.parent.position;
                eTrophy.transform.rotation = eTrophy.transform.parent.rotation;
				if (eTrophyPosRot != null)
				{
					eTrophy.transform.localPosition = eTrophyPosRot.position;
					eTrophy.transform.localRotation = eTrophyPosRot.rotation;
				}
                eTrophy.SetActive(true);
                // For ranking 1 this picks element 0 of the texture table; the medals below use
                // the same entry.
                eTrophy.GetComponent<MeshRenderer>().materials[0].mainTexture
                    = Resources.Load<Texture>("Scene/Championship/texture/" + ChampionshipController.TROPHY_MEDAL_TEX_NAME[ranking - 1]);
            }
            else
            {
                eTrophy.SetActive(false);
            }

            for (int i = 0; i < ePlayers.Length; i++)
            {
                var player = ePlayers[i];
                // Each medal goes on its player's chest bone, matched by index.
                eMedal[i].transform.parent = player.m_Player.transform.Find("PlayerAvatar/root/Upperbody/chest");
                eMedal[i].transform.position = eMedal[i].transform.parent.position;
                eMedal[i].transform.rotation = eMedal[i].transform.parent.rotation;
                if (eTrophyPosRot != null)
                {
					eMedal[i].transform.localPosition = eMedalPosRot.position;
					eMedal[i].transform.localRotation = eMedalPosRot.rotation;
                }
                eMedal[i].GetComponent<MeshRenderer>().materials[0].mainTexture
                    = Resources.Load<Texture>("Scene/Championship/texture/" + ChampionshipController.TROPHY_MEDAL_TEX_NAME[ranking - 1]);
            }

			// The stadium id is passed by ref, so fog and ambient light use whatever id
			// InstantiateStadium leaves in it.
			StadiumManager.InstantiateStadium(ref stadium_id);
            FogManager.mInstance.SetFogFromStadiumID(stadium_id);
            AmbientLightManager.mInstance.SetAmbientLightFromStadiumID(stadium_id);
        }
    }

    /// <summary>
    /// The guild version of InitChamp. It reads team 1 and resolves each footballer through owned
    /// footballer data instead of the user's uniform.
    /// </summary>
    public void InitChampGuild(int ranking, int[] pos_array, int stadium_id, FieldGuildUniformItems field_guild_uniform, KeeperGuildUniformItems keeper_guild_uniform)
    {
        if (pos_array != null)
        {
            TeamData teamData = GameStateManager.GetTeamData(1);
            // Without team data, players and animators are skipped, but the trophy, medals and
            // stadium are still set up.
            if (teamData != null)
            {
                // set player
                for (int i = 0; i < eGuildPlayers.Length; i++)
                {
                    var player = eGuildPlayers[i];
                    bool is_field_player = pos_array[i] != 0;
                    // Non-zero positions are 1-based; for example, pos_array[i] = 3 selects
                    // fieldPlayers[2], and 0 selects goalKeeper.
                    long footballer_xuid = is_field_player ? teamData.fieldPlayers[pos_array[i] - 1] : teamData.goalKeeper;
                    int footballer_id = GameStateManager.mOwnedFootballerData.mValue[footballer_xuid].footballer_id;
                    player.Init(field_guild_uniform, keeper_guild_uniform, footballer_id, is_field_player, -1, true);
                }

                AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(ChampionshipController.ANIMATOR_ASSET_NAME);
                if (ab != null)
                {
                    for (int i = 0; i < eGuildPlayers.Length; i++)
                    {
                        // The animation name comes from the AdvertisePlayerSetting on the same
                        // GameObject as the footballer.
                        AdvertisePlayerSetting ad_player = eGuildPlayers[i].GetComponent<AdvertisePlayerSetting>();
                        RuntimeAnimatorController anim_cont = ab.LoadAsset<RuntimeAnimatorController>(ad_player.e_AnimationName);
                        Animator animator = eGuildPlayers[i].GetComponent<Animator>();
                        if (anim_cont != null && animator != null)
                        {
                            animator.runtimeAnimatorController = anim_cont;
                            animator.Rebind();
                        }
                    }
                }
            }

            // 1位のみトロフィー
            if (ranking == 1)
            {
                var player = eGuildPlayers[0];
                eTrophy.transform.parent = player.GetPlayer().transform.Find("PlayerAvatar/root/Upperbody/chest/R_shoulder/R_uparm/R_forearm/R_hand");
                eTrophy.transform.position = eTrophy.transform.parent.position;
                eTrophy.transform.rotation = eTrophy.transform.parent.rotation;
                if (eTrophyPosRot != null)
                {
                    eTrophy.transform.localPosition = eTrophyPosRot.position;
                    eTrophy.transform.localRotation = eTrophyPosRot.rotation;
                }
                eTrophy.SetActive(true);
                eTrophy.GetComponent<MeshRenderer>().materials[0].mainTexture
                    = Resources.Load<Texture>("Scene/Championship/texture/" + ChampionshipController.TROPHY_MEDAL_TEX_NAME[ranking - 1]);
            }
            else
            {
                eTrophy.SetActive(false);
            }

            for (int i = 0; i < eGuildPlayers.Length; i++)
            {
                var player = eGuildPlayers[i];
                eMedal[i].transform.parent = player.GetPlayer().transform.Find("PlayerAvatar/root/Upperbody/chest");
                eMedal[i].transform.position = eMedal[i].transform.parent.position;
                eMedal[i].transform.rotation = eMedal[i].transform.parent.rotation;
                if (eTrophyPosRot != null)
                {
                    eMedal[i].transform.localPosition = eMedalPosRot.position;
                    eMedal[i].transform.localRotation = eMedalPosRot.rotation;
                }
                eMedal[i].GetComponent<MeshRenderer>().materials[0].mainTexture
                    = Resources.Load<Texture>("Scene/Championship/texture/" + ChampionshipController.TROPHY_MEDAL_TEX_NAME[ranking - 1]);
            }

            StadiumManager.InstantiateStadium(ref stadium_id);
            FogManager.mInstance.SetFogFromStadiumID(stadium_id);
            AmbientLightManager.mInstance.SetAmbientLightFromStadiumID(stadium_id);
        }
    }


    /// <summary>
    /// Before MAIN (IDLE or INIT), End drops to IDLE and m_term stays false. From MAIN or FADE it
    /// jumps to TERM, so the next Update sets m_term, and in that case allPause does not run.
    /// </summary>
    public void End()
    {
        if( m_state < STATE.MAIN ) m_state = STATE.IDLE;
        else m_state = STATE.TERM;
    }


    public bool IsEnd()
    {
        // This is true only after TERM has been processed or Finish has been called.
        return m_term;
    }


    //----------------------------
    // private
    void initialize()
    {
		m_delta_time    = Time.deltaTime;
        m_time          = 0.0f;
        // INIT is handled on the next Update and moves to MAIN after one frame.
        m_state         = STATE.INIT;

        m_term          = false;

        //--------

        PlaneShadow.changeLight();
        // Shadows are cast onto the object named "Field 1", and only the ePlayers objects are
        // registered as casters.
        PlaneShadow.setReceiver("Field 1");
        for (int i = 0; i < ePlayers.Length; i++)
        {
            var player = ePlayers[i];
            PlaneShadow.setCaster(player.gameObject);
        }

    }


    void term()
    {
    }


    void proc_init()
    {
        m_state = STATE.MAIN;
    }

    void proc_main()
    {
		if( this.IsPause == true ) { return; }

        // With eTotalTime = 10, this fires on the first unpaused frame on which m_time reaches 10
        // or more.
        if( m_time >= eTotalTime )
        {
            if(mExitCallback != null)
            {
                mExitCallback();
            }
            // A 0.25-second fade-out; proc_fade polls the fader until it completes.
            Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
            m_state = STATE.FADE;
        }
    }

    void proc_fade()
    {
		if( Fader.Instance.IsFade() == false )
		{
            // Tweens are frozen after the screen is fully faded, so the final frame holds still.
            allPause();
			m_state = STATE.TERM;
		}
    }

    void proc_term()
    {
        m_term = true;

        // Returning to IDLE makes TERM run only once, while m_term stays true until the next
        // initialize.
        m_state = STATE.IDLE;
    }


    //----------------------------
    // other
    void allPause()
    {
        // The search covers this object and all its children, so every iTween in the scene
        // hierarchy is paused.
        iTween[] itweens = gameObject.GetComponentsInChildren<iTween>();
        if (itweens != null)
        {
            for (int i = 0; i < itweens.Length; i++)
            {
                if (itweens[i] != null)
                {
                    iTween.Pause(itweens[i].gameObject);
                }
            }
        }
    }

	public void Finish()
	{
		// Sets the end flag immediately without changing m_state, so the state machine keeps
		// running.
		m_term = true;
	}
}
