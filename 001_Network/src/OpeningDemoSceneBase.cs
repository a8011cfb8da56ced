/*
 * Serves as the base for opening-demo scenes. Update runs a small state machine that fades out,
 * switches the timeline to its next animation and fades back in after a skip taken during an
 * animation that waits for input. init applies the ambient light setting and registers the skip
 * object with BackButtonManager; while the scene is Idle, the back key calls CancelDialog.
 * OnClickSkip acts only in Idle: it either starts the fade sequence or asks the timeline to change
 * scene and enters SceneChange, which Update leaves alone. PlayerModelLoad spawns player models
 * from an asset bundle under each OpeningDemoPlayer, toggles the medal and trophy bones, and binds
 * each Animator to the timeline motion slot with the same index.
 */
using UnityEngine;

public class OpeningDemoSceneBase : SceneBase
{
	/// <summary>
	/// The fade path runs FadeOut, FadeOutWait, FadeOutEnd, FadeIn and back to Idle. SceneChange
	/// has no exit in this class, and Num is a count, not a state.
	/// </summary>
	protected enum State
	{
		Idle,
		FadeOut,
		FadeOutWait,
		FadeOutEnd,
		FadeIn,
		SceneChange,

		Num
	}

	static protected string OPENING_DEMO01_BUNDLE_NAME = "S_Team_Management_3/OpeningDemo/Opening_Demo01.unity3d";
	static protected string OPENING_ANIM_BUNDLE_NAME   = "S_Team_Management_3/OpeningDemo/Opening_Anim.unity3d";
	static protected string CHAMPIONSHIP_ANIM_BUNDLE_NAME = "S_Team_Management_3/OpeningDemo/Championship_anim.unity3d";
	static protected string STADIUM5_BUNDLE_NAME = "S_Team_Management_3/OpeningDemo/Kingdom_Keeper_gate_1.unity3d";

	static public readonly int m_StadiumId = 5;          // スタジアムのＩＤ

	public AmbientLightManager.AmbientLightSetting  e_AmbientLightSetting;

	static protected string PREFAB_MEDAL   = "champion_medal";
	static protected string PREFAB_TROPHY01 = "trophy_ex_player";

	protected State m_state = State.Idle;
	public AnimatorTimelineEditorEvent	e_AnimatorTimelineEditorEvent;
	public OpeningDemoPlayer[] e_Players;
	public OpeningDemoPlayer e_Captain;
	public GameObject e_Skip;
	public GameObject e_DialogSkip;

	protected override void init()
	{
		base.init();

		AmbientLightManager.mInstance.SetAmbientLightSetting(e_AmbientLightSetting);

		BackButtonManager.Instance.AddList( e_Skip );
	}

	public virtual void Update()
	{
		switch( m_state )
		{
		case State.Idle:
			break;

		case State.FadeOut:
			{
				// The fade is started once and the state moves on in the same frame, so the next
				// frame does not restart it.
				Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f);
				m_state = State.FadeOutWait;
			}
			break;

		case State.FadeOutWait:
			{
				if(!Fader.Instance.IsFade())
				{
					m_state = State.FadeOutEnd;
				}
			}
			break;

		case State.FadeOutEnd:
			{	// 次ぎのアニメへ
				// Switches to the pending animation while the screen is dark, then clears it so it
				// is not applied twice.
				e_AnimatorTimelineEditorEvent.ChangeAnim( e_AnimatorTimelineEditorEvent.NextAnim() );
				e_AnimatorTimelineEditorEvent.ResetNextAnim();
				m_state = State.FadeIn;
			}
			break;

		case State.FadeIn:
			{
				Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f);
				m_state = State.Idle;
			}
			break;

		case State.SceneChange:
			break;
		}

		// The back key is handled only in Idle; CancelDialog hides the skip dialog and shows the
		// skip button again.
		if( m_state == State.Idle )
		{
			BackButtonManager.Instance.BackButtonProc(e_Skip, CancelDialog);
		}
	}

	public virtual void OnClickActiveSkipDialog()
	{
		e_DialogSkip.SetActive( true );
		e_Skip.SetActive( false );
	}

	public virtual void OnClickCancelDialog()
	{
		Sound.PlayCancelSE();
		e_DialogSkip.SetActive( false );
		e_Skip.SetActive( true );
	}

	public virtual void CancelDialog()
	{
		e_DialogSkip.SetActive( false );
		e_Skip.SetActive( true );
	}

	// スキップ
	// ボタンからコールされる
	public virtual void OnClickSkip()
	{
		// Ignored during a fade or a scene change. The sound stop and SetDemoSkip happen before
		// either branch, even when neither branch changes state.
		if( m_state != State.Idle )
		{
			return;
		}

		Sound.StopSe();

		GameStateManager.GetInstance().SetDemoSkip();

		if( e_AnimatorTimelineEditorEvent.IsWaitInputAnim() )
		{
			m_state = State.FadeOut;
			Sound.PlayDecideSE();
		}
		else
		{
			if( e_AnimatorTimelineEditorEvent.IsWaitInputScene() )
			{
				// The state becomes SceneChange only when ChangeScene reports success; otherwise
				// the scene stays in Idle.
				if( e_AnimatorTimelineEditorEvent.ChangeScene( e_AnimatorTimelineEditorEvent.NextScene() ) )
				{
					e_AnimatorTimelineEditorEvent.ResetNextScene();
					m_state = State.SceneChange;
					Sound.PlayDecideSE();
				}
			}
		}
	}

	public void PlayerModelLoad( string model_bundle_name, string anim_bundle_name, bool isEnableMedal = false, bool isEnableTrophy = false )
	{
		// With no players nothing is loaded, and the trophy toggle below is skipped as well.
		if( e_Players == null || e_Players.Length <= 0 )
		{
			return;
		}

		if( model_bundle_name != null && model_bundle_name.Length > 0 )
		{
			AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(model_bundle_name);
			if( ab != null )
			{
				for( int i = 0; i < e_Players.Length; i++ )
				{
					// A player without a prefab name keeps whatever e_Object it already had.
					if( e_Players[ i ].e_ModelPrefabName == null || e_Players[ i ].e_ModelPrefabName.Length <= 0 )
					{
						continue;
					}
		
					GameObject prefab = ab.LoadAsset( e_Players[ i ].e_ModelPrefabName, typeof( GameObject ) ) as GameObject;
					if( prefab != null )
					{
						// The model is spawned at the player's position and rotation, then
						// parented to it.
						GameObject model = Instantiate( prefab.gameObject, e_Players[ i ].gameObject.transform.position, e_Players[ i ].gameObject.transform.rotation ) as GameObject;;
						if( model != null )
						{
							e_Players[ i ].e_Object = model;
							model.gameObject.transform.SetParent( e_Players[ i ].gameObject.transform );

							// メダル外す
							Transform bone = model.transform.FindChild( "root/Upperbody/chest/medal" );
							if( bone != null )
							{
								// The medal bone is shown only when isEnableMedal is true, and
								// left as is if the model lacks it.
								bone.gameObject.SetActive( isEnableMedal  );
							}
						}
					}
				}
			}
		}

		// The trophy is toggled on the captain's current model, which may have been spawned by
		// this same call.
		if( e_Captain != null && e_Captain.e_Object != null )
		{
			// トロフィー外す
			Transform bone = e_Captain.e_Object.transform.FindChild( "root/Upperbody/chest/R_shoulder/R_uparm/R_forearm/R_hand/trophy01" );
			if( bone != null )
			{
				bone.gameObject.SetActive( isEnableTrophy );
			}
		}

		if( anim_bundle_name != null && anim_bundle_name.Length > 0 )
		{
			AssetBundle ab = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(anim_bundle_name);
			if( ab != null )
			{
				for( int i = 0; i < e_Players.Length; i++ )
				{
					if(e_Players[i].e_Object == null)
					{
						continue;
					}
	
					Animator anim = e_Players[ i ].e_Object.GetComponent<Animator>();
					if( anim != null )
					{
						// Player i drives timeline motion slot i, so e_Motion needs at least as
						// many entries as e_Players.
						e_AnimatorTimelineEditorEvent.e_Motion[ i ] = anim;

						if( e_Players[ i ].e_AnimationName != null && e_Players[ i ].e_AnimationName.Length > 0 )
						{	// アニメ差し替え
							anim.runtimeAnimatorController = ab.LoadAsset( e_Players[ i ].e_AnimationName, typeof( RuntimeAnimatorController ) ) as RuntimeAnimatorController;
						}
					}
				}
			}
		}
	}
}
