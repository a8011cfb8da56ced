/*
 * Registers itself on Awake and deletes scene 03 on Start; its OnEnable does nothing.
 */
using UnityEngine;

public class OpeningDemo04Scene : OpeningDemoSceneBase
{
	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.OPENING_DEMO_04, this );
	}

	void Start () 
	{
		SceneChanger.Instance.DeleteScene( SceneChanger.SceneName.OPENING_DEMO_03 );
	}

	public void OnEnable()
	{
	}
}
