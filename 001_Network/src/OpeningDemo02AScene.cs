/*
 * Championship demo scene. Awake registers it and loads the player model. Start ends the
 * introduction game, deletes scene 01, starts the DEMO_02A download and plays looping music with
 * two effects. Each enable rebuilds the stadium with its fog and ambient light.
 */
using UnityEngine;

public class OpeningDemo02AScene : OpeningDemoSceneBase
{

	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_02A, this );
		PlayerModelLoad( "opening_demo1", "animator_championship", true, true );
	}

	void Start ()
	{
        if( AsyncAssetBundleDownload.mInstance != null )
        {
            AsyncAssetBundleDownload.mInstance.EndIntroductionGame();
        }
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_01 );

        if( AsyncAssetBundleDownload.IsExistInstance() )
        {
            AsyncAssetBundleDownload.mInstance.DLStart( AsyncAssetBundleDownload.TUTORIAL.DEMO_02A );
        }
		
		Sound.Play(Sound.BGM.ID_002,true);
		//ボールキャッチ
		Sound.Play(Sound.SE.ID_025);
		//クラップ
		Sound.Play(Sound.SE.ID_026);
	}

    
    public void OnEnable()
    {
		// スタジアムをスポットライトを点さずに生成
		int _stadium_id = m_StadiumId;
		// The id is passed by ref, and the fog and light calls below use its value after this
		// call.
		StadiumManager.InstantiateStadium( ref _stadium_id );

        // 霧(スタジアム別)
		FogManager.mInstance.SetFogFromStadiumID( _stadium_id );
        // 環境光(スタジアム別)
		AmbientLightManager.mInstance.SetAmbientLightFromStadiumID( _stadium_id );
    }
}
