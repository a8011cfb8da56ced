/*
 * Drives a scripted demo by exposing one-call actions: caption text, camera switching, animator
 * state changes, motion triggers, scene changes and finally entering a match. Immediate changes
 * act at once, while the "IfLoopEnd" variants replay the current animation instead whenever the
 * loop flag is set. The "IfInput" variants only record a pending animation or scene name, which
 * another caller must read with NextAnim or NextScene and clear with the matching Reset method.
 * StartGame is a coroutine that waits out the asset download, hides the loading screen, then finds
 * or builds a TheGame and starts it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimatorTimelineEditorEvent : MonoBehaviour {

	public Animator e_Animator = null ;
	public Text[] e_Caption = new Text[4] ;
	public Camera[] e_Camera = new Camera[8] ;
	public Animator[] e_Motion = new Animator[16] ;

	private string m_currentAnim = null ;
	private string m_nextAnim = string.Empty ;
	private string m_nextScene = string.Empty ;
	private bool m_loopFlag = false ;
	public GameObject e_TheGame = null;

    /// <summary>
    /// Each wrapper fixes the caption slot so a call needs only the string argument.
    /// </summary>
    public void PopupCaption_0( string str ){ PopupCaption( 0 , str ) ; }
	public void PopupCaption_1( string str ){ PopupCaption( 1 , str ) ; }
	public void PopupCaption_2( string str ){ PopupCaption( 2 , str ) ; }
	public void PopupCaption_3( string str ){ PopupCaption( 3 , str ) ; }

	private void PopupCaption( int txtno , string str )
	{
		// Indices at or past the array length are ignored, as are empty slots.
		if( txtno >= e_Caption.Length ) return ;

		if( e_Caption[txtno] != null )
		{
			// Null or empty clears the caption; any other text is passed through
			// TextDataManager.Change before display.
			if( string.IsNullOrEmpty( str ) ){
				e_Caption[txtno].text = string.Empty ;
			}else{
				e_Caption[txtno].text = TextDataManager.Change(str);
			}
		}
	}

	// カメラ切り替え
	public void SwitchCamera( int cameraNo )
	{
		// An out-of-range number returns before any camera is disabled, so the current view stays.
		if( cameraNo >= e_Camera.Length ) return ;
		// Every assigned camera is switched off first, leaving only the chosen one active.
		for( int i=0 ; i<e_Camera.Length ; i++ ){
			if( e_Camera[i] == null ) continue ;
			e_Camera[i].gameObject.SetActive( false ) ;
		}
		e_Camera[cameraNo].gameObject.SetActive( true ) ;
	}

	// アニメの変更

	// すぐ変更する
	public void ChangeAnim( string next )
	{
		// The name is remembered so Loop can replay it.
		m_currentAnim = next ;
		e_Animator.Play( next ) ;
	}
	// LoopEnd時変更：ループ中なら応答なし
	public void ChangeAnimIfLoopEnd( string next )
	{
		// For example, after SetLoopFlag, ChangeAnimIfLoopEnd("B") restarts the current animation;
		// after ResetLoopFlag the same call plays "B".
		if( m_loopFlag ){
			Loop() ;
		}else{
			ChangeAnim( next ) ;
		}
	}

	// 入力を待って変更
	public void SetChangeAnimIfInput( string next )
	{
		// An empty string means nothing is pending, so IsWaitInputAnim stays true until
		// ResetNextAnim.
		m_nextAnim = next ;
	}
	public bool IsWaitInputAnim()
	{
		return ! ( m_nextAnim.Length == 0 ) ;
	}
	public string NextAnim()
	{
		return m_nextAnim ;
	}
	public void ResetNextAnim()
	{
		m_nextAnim = string.Empty ;
	}

	// シーン遷移

	// すぐ遷移
	public bool ChangeScene( string next )
	{
		// An unknown name maps to INVALID and returns false without trying a change; false also
		// comes back when SceneChange refuses.
		SceneChanger.SceneName sceneIndex = SceneChanger.Instance.SceneNameIndexOf( next );
		
		if( sceneIndex != SceneChanger.SceneName.INVALID )
		{
			if( SceneChanger.Instance.SceneChange( sceneIndex , true ) ) return true ;
		}
		return false ;
	}
	// LoopEnd時遷移：ループ中なら応答なし
	public void ChangeSceneIfLoopEnd( string next )
	{
		if( m_loopFlag ){
			Loop() ;
		}else{
			// The success result is not used here.
			ChangeScene( next ) ;
		}
	}

	// 入力を待って遷移
	public void SetChangeSceneIfInput( string next )
	{
		m_nextScene = next ;
	}
	public bool IsWaitInputScene()
	{
		return ! ( m_nextScene.Length == 0 ) ;
	}
	public string NextScene()
	{
		return m_nextScene ;
	}
	public void ResetNextScene()
	{
		m_nextScene = string.Empty ;
	}

	// アニメループ
	public void Loop()
	{
		e_Animator.Play( m_currentAnim ) ;
	}
	public void SetLoopFlag()
	{
		m_loopFlag = true ;
	}
	public void ResetLoopFlag()
	{
		m_loopFlag = false ;
	}

	// モーション
	public void SetTrigger( string trigger )
	{
		// The same trigger goes to every assigned motion animator at once.
		for( int i=0 ; i<e_Motion.Length ; i++ ){
			if( e_Motion[i] != null ){
				e_Motion[i].SetTrigger( trigger ) ;
			}
		}
	}

	// ゲームスタート
	public IEnumerator StartGame()
	{
		//マルチスレッド安全性のため、プログレスバーを確実に抜ける
		bool bAssetDLShow = false;
		// Waits frame by frame while the tutorial is in DEMO_01 and the download has neither
		// finished nor failed; the flag keeps the loading screen from being set up more than once.
		while( AsyncAssetBundleDownload.mInstance.GetTutorialState() == AsyncAssetBundleDownload.TUTORIAL.DEMO_01 && !AsyncAssetBundleDownload.mInstance.IsLoadEnd() && !AsyncAssetBundleDownload.mInstance.IsDownloadFail() ) {
			if( !bAssetDLShow ) {
				NowLoadingImage nowLoadingPre = NowLoadingImage.Instance;
				if( nowLoadingPre != null ){
                    nowLoadingPre.SetProgressActive( true );
                    nowLoadingPre.SetTipsActive( true );
                    nowLoadingPre.SetTipsType( (int)NowLoadingImage.TipsType.SPECIAL_PRACTICE );
                    nowLoadingPre.Enable();
					bAssetDLShow = true;
				}
			}
			yield return false;
		}
		
		// A failure is reported only when the tutorial started in DEMO_01.
		if( AsyncAssetBundleDownload.mInstance.GetStartTutorialState() == AsyncAssetBundleDownload.TUTORIAL.DEMO_01 && AsyncAssetBundleDownload.mInstance.IsDownloadFail() ) {
			AsyncAssetBundleDownload.mInstance.ErrorMessageDialog();
		}
		//最後のアセットバンドルダウンロード完了を待つ。エラーが発生したらその場で抜ける
		while( AsyncAssetBundleDownload.mInstance.IsErrorDialog() ) {
			yield return false;
		}
		
		// The loading screen is hidden only if this coroutine showed it.
		if( bAssetDLShow ) {
			NowLoadingImage nowLoadingPost = NowLoadingImage.Instance;
			if( nowLoadingPost != null && nowLoadingPost.IsEnable() ){
				nowLoadingPost.SetProgressActive( false );
				nowLoadingPost.Disable( false );
				bAssetDLShow = false;
			}
		}

        //バナーの有効化
		if( AsyncAssetBundleDownload.IsExistInstance() ) {
            AsyncAssetBundleDownload.mInstance.DLStart(AsyncAssetBundleDownload.TUTORIAL.GAME);
            AsyncAssetBundleDownload.mInstance.StartIntroductionGame();
		}
		
		if( GameStateManager.mGameMode != GameStateManager.GameMode.Opening ){
			GameStateManager.GetInstance().SetProgressActive( false );
			
			//ローディング待ちアイコンオンからの今のシーン文字列を非表示
			GameStateManager.GetInstance().SetLoadingCircle( true , true );
		}
		// TheGameが割り当てられていない場合はゲーム遷移出来ない
		if(e_TheGame != null)
		{
			//システムでTheGameを検索
			TheGame theGame = UnityEngine.Object.FindObjectOfType( typeof(TheGame) ) as TheGame ;
	        // Without an existing TheGame, one is built from the assigned prefab and configured as
	        // the second half of a career match at the demo stadium.
	        if( theGame == null )
	        {//Opening以外で特別にTheGameが必要
				GameObject objTheGame = UnityEngine.Object.Instantiate( e_TheGame , Vector3.zero , Quaternion.identity )as GameObject ;
		        theGame = objTheGame.GetComponent<TheGame>();
		        theGame.mIsYaocho = true ;
		        theGame.mIsHalfGame = true ;
				theGame.is2ndHalf   = true ;
                theGame.matchType       = TheGame.MatchType.CareerMatch ;
                theGame.stadiumID = OpeningDemoSceneBase.m_StadiumId ;
                GameStateManager.mGameMode = GameStateManager.GameMode.Opening ;
		        
                // Club 999 supplies the opposing team; the match does not start until that team
                // reports mTeamSetUp, unless the club data is missing.
                NpcClubData data = NpcClubDataManager.Get(999) ;
		        if( data != null )
		        {
			        int form = data.formation_id ;
			        TeamManager.InstantiateNPCTeam( data , form , -1 ) ;

                    TeamManager teamManager = TeamManager.mInstance;
					StartCoroutine( teamManager.InitOpposingTeam( theGame ) );
					while( !teamManager.mOpposingTeam.mTeamSetUp ){
						yield return false ;
					}
		        }
	        }
			//試合の開始処理を呼ぶ
			theGame.StartingGame( null ) ;
		}
	}
	public void PlaySE_WhiteBoard() {
		Sound.Play(Sound.SE.ID_009);
	}
}
