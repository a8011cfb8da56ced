/*
 * Registers the first opening-demo scene on Awake, starts the DEMO_01 tutorial download if a
 * downloader exists, and fades in over 0.25 seconds in init.
 */
using UnityEngine;

public class OpeningDemo00Scene : OpeningDemoSceneBase
{
	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_00, this );
		TeamManager.GetInstance();
	}

	void Start () 
	{
        if( AsyncAssetBundleDownload.IsExistInstance() )
        {
            AsyncAssetBundleDownload.mInstance.DLStart( AsyncAssetBundleDownload.TUTORIAL.DEMO_01 );
        }
	}


	protected override void init()
	{
		base.init();
		Fader.Instance.FadeStart( Fader.Type.FADE_IN, 0.25f, false );
	}
}
