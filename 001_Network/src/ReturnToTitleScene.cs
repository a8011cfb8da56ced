using UnityEngine;

/// <summary>
/// タイトルへ戻るシーン (RETURN_TO_TITLE). GameStateManager.GotoTitle and ChangeRegion end the game and
/// change to it; it shows nothing and, once the change to it has ended, changes to the title, which
/// takes up the state they left (the title's ResetState, or GameStateManager's back-to-title and
/// region change flags when the title was unloaded).
/// </summary>
public class ReturnToTitleScene : SceneBase
{
	/// <summary>
	/// The change to the title has been accepted (once for each time the scene is shown).
	/// </summary>
	private bool m_isChangeTitle = false;

	void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RETURN_TO_TITLE, this);
		ActivateScene(false, false);
	}

	protected override void init()
	{
		base.init();
		m_isChangeTitle = false;
	}

	void Update()
	{
		// タイトルへ
		if (!m_isChangeTitle && !SceneChanger.Instance.IsSceneChanging)
		{
			m_isChangeTitle = SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TITLE, false);
		}
	}
}
