/*
 * Final demo scene, set in an office room. Each Update checks game state and the timeline. A
 * demo-skip flag jumps to Take01, and signing switches to Take02 once. The scene then goes to the
 * title once End is queued or a skip arrives after signing. m_isEnd limits the title change to one
 * time, and skips before signing use the base handling.
 */
using UnityEngine;
 
public class OpeningDemo05Scene : OpeningDemoSceneBase
{
	private static string 	PREFAB_OFFICE_ROOM	= "Office";

	private static string 	FIRST_SCENE	= "00";
	private static string 	SKIP_SCENE	= "01";
	private static string 	SIGN_SCENE	= "_S";
	private static string 	END_SCENE	= "02";

	public CustomText e_SkipDialogText;

	private static float FADE_TIME = 1.0f;

	private bool m_isSign		= false;
	private bool m_isSkipAfterSign	= false;
	private bool m_isEnd		= false;

	private void Awake()
	{
		StadiumManager.DestroyStadium();
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_05, this );

        // 部屋のモデル読み込み
		AssetBundle _assetbundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( "opening_demo1" );
		if(_assetbundle != null) {
			GameObject _parentObj = _assetbundle.LoadAsset( PREFAB_OFFICE_ROOM , typeof(GameObject) ) as GameObject;
			if( _parentObj != null ) {
				GameObject _game_object = Instantiate( _parentObj ) as GameObject;
				if( _game_object != null ) {
					_game_object.transform.SetParent( this.gameObject.transform );
				}
			}
		}
        PlayerModelLoad( "opening_demo1", "animator_openingdemo", false, false);
	}
	
	void Start () 
	{
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_04 );
		
		Sound.Play(Sound.BGM.ID_004,true);

		m_isSkipAfterSign = false;
	}

	public override void Update()
	{
		base.Update();

		// With the skip flag set while BeforeSign is queued, Take01 is queued and played straight
		// away.
		if( "BeforeSign" == e_AnimatorTimelineEditorEvent.NextAnim() && GameStateManager.GetInstance().GetDemoSkip() )
		{
			TrackingServices.TrackingManager.sInstance.TrackEventSkipTutorial1();
			e_AnimatorTimelineEditorEvent.SetChangeAnimIfInput("Take01");
			e_AnimatorTimelineEditorEvent.ChangeAnim( e_AnimatorTimelineEditorEvent.NextAnim() );
			e_AnimatorTimelineEditorEvent.ResetNextAnim();
		}
		// m_isSign makes the switch to Take02 happen once, and it also changes how later skips
		// behave.
		if( !m_isSign && GameStateManager.GetInstance().GetDemoSign() )
		{
			e_AnimatorTimelineEditorEvent.SetChangeAnimIfInput("Take02");
			e_AnimatorTimelineEditorEvent.ChangeAnim( e_AnimatorTimelineEditorEvent.NextAnim() );
			e_AnimatorTimelineEditorEvent.ResetNextAnim();
			m_isSign = true;
		}

		if( !m_isEnd )
		{
			// A skip after signing stops the animator before leaving; the End branch leaves it
			// running.
			if( m_isSkipAfterSign )
			{
				e_AnimatorTimelineEditorEvent.e_Animator.Stop();
				TitleScene.IsOpeningEnd = true;
				
				TeamManager.GetInstance().Destroy();
				
				SceneChanger.Instance.SceneChange( SceneChanger.SceneName.TITLE, true );
				BackButtonManager.Instance.DeleteList(e_Skip);
				m_isEnd = true;
			}
			else if( "End" == e_AnimatorTimelineEditorEvent.NextAnim() )
			{
				TitleScene.IsOpeningEnd = true;
				
				TeamManager.GetInstance().Destroy();
				
				SceneChanger.Instance.SceneChange( SceneChanger.SceneName.TITLE, true );
				BackButtonManager.Instance.DeleteList(e_Skip);
				m_isEnd = true;
			}
		}
	}
	public override void OnClickSkip()
	{
		// After signing, a skip only sets a flag that the next Update turns into the move to the
		// title.
		if( m_isSign )
		{
			m_isSkipAfterSign = true;
            Sound.PlayDecideSE();
		}
		else
		{
			base.OnClickSkip();
		}
	}

	public override void OnClickActiveSkipDialog()
	{
		if( m_isSign )
		{
			// Both the text id and the shown text are set, so the dialog shows the owner message
			// after signing.
			e_SkipDialogText.TextId = "MSG_TUTORIAL_T_SKIP_OWNER";
			e_SkipDialogText.GetComponent<UnityEngine.UI.Text>().text = TextDataManager.Change( "MSG_TUTORIAL_T_SKIP_OWNER" );
		}
		base.OnClickActiveSkipDialog();
	}
}
