/*
 * Locker-room demo scene. Awake registers it, clears resource sounds, builds the room under this
 * object from the local opening_demo1 bundle and loads the player model. Start deletes scene 00.
 */
using UnityEngine;

public class OpeningDemo01Scene : OpeningDemoSceneBase 
{
	private static string 	PREFAB_LOCKER_ROOM = "LockerRoom";

	private void Awake ()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_01, this );
		Sound.GetInstance().DeleteResourcesSound();
		
		// Each load step is null-checked, so a missing bundle or prefab only leaves the room out.
		AssetBundle _assetbundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( "opening_demo1" );
		if(_assetbundle != null) {
			GameObject _parentObj = _assetbundle.LoadAsset( PREFAB_LOCKER_ROOM , typeof(GameObject) ) as GameObject;
			if( _parentObj != null ) {
				GameObject _game_object = Instantiate( _parentObj ) as GameObject;
				if( _game_object != null ) {
					_game_object.transform.SetParent( this.transform );
				}
			}
		}
		PlayerModelLoad( "opening_demo1", "animator_openingdemo", false, false );
	}

	void Start ()
	{
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_00 );
	}

	public void OnClick()
	{
		// Clicks count only while the timeline waits for input; a click plays the queued animation
		// and closes the dialog.
		if( e_AnimatorTimelineEditorEvent.IsWaitInputAnim() )
		{
			e_AnimatorTimelineEditorEvent.ChangeAnim( e_AnimatorTimelineEditorEvent.NextAnim() );
			e_AnimatorTimelineEditorEvent.ResetNextAnim();
			CancelDialog();
		}
	}
}
