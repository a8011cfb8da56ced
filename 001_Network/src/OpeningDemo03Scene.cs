/*
 * Corridor demo scene. Awake registers it, builds the corridor under this object from the local
 * bundle, loads the player model and restarts looping music. Start deletes both 2A and 2B, and
 * each enable destroys the stadium. Clicks made while the timeline waits for input play a decide
 * sound and switch to the queued animation.
 */
using UnityEngine;

public class OpeningDemo03Scene : OpeningDemoSceneBase
{
	private static string 	PREFAB_CORRIDOR_ROOM = "Corridor";

	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_03, this );

        // Corridorモデル読み込み
		AssetBundle _assetbundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( "opening_demo1" );
		if(_assetbundle != null) {
			GameObject _parentObj = _assetbundle.LoadAsset( PREFAB_CORRIDOR_ROOM , typeof(GameObject) ) as GameObject;
			if( _parentObj != null ) {
				GameObject _game_object = Instantiate( _parentObj ) as GameObject;
				if( _game_object != null ) {
					_game_object.transform.SetParent( this.gameObject.transform );
				}
			}
		}
        PlayerModelLoad( "opening_demo1", "animator_openingdemo", false, false);
        //自室で消えたため復活
        Sound.Play(Sound.BGM.ID_004, true);
	}

	void Start () 
	{
		// 2A,2Bのシーン削除
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_02A );
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_02B );
	}

	public void OnEnable()
	{
		// The stadium built by the 2A and 2B scenes is torn down each time this scene enables.
		StadiumManager.DestroyStadium();
	}

	public void OnClick()
	{
		if( e_AnimatorTimelineEditorEvent.IsWaitInputAnim() )
		{
			Sound.PlayDecideSE();
			e_AnimatorTimelineEditorEvent.ChangeAnim( e_AnimatorTimelineEditorEvent.NextAnim() );
			e_AnimatorTimelineEditorEvent.ResetNextAnim();
		}
	}
}
