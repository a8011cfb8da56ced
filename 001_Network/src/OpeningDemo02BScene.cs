/*
 * Second championship scene. It loads the player model with other flags than 2A and deletes scene
 * 2A on Start. Each enable builds the stadium and applies that stadium's fog and ambient light.
 */
using UnityEngine;

public class OpeningDemo02BScene : OpeningDemoSceneBase 
{
	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_02B, this );
		PlayerModelLoad( "opening_demo1", "animator_championship" , true, false );
	}

	void Start () 
	{
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_02A );
	}
	
	public void OnEnable()
	{
		// スタジアムをスポットライトを点さずに生成
		int _stadium_id = m_StadiumId;
		StadiumManager.InstantiateStadium( ref _stadium_id );
		
		// 霧(スタジアム別)
		FogManager.mInstance.SetFogFromStadiumID( _stadium_id );
		// 環境光(スタジアム別)
		AmbientLightManager.mInstance.SetAmbientLightFromStadiumID( _stadium_id );
	}
}
