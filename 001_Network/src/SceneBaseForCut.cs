/*
 * Deactivating a cut scene while CutScene.mChangeOutOfGame is set asks SceneChanger, once only, to
 * delete CutScene.mScene instead of hiding the object.
 */
using UnityEngine;

public class SceneBaseForCut : SceneBase
{
	public override void SetActive(bool active)
	{
		if (CutScene.mChangeOutOfGame && active == false)
		{
			if (m_deleteRequest == false)
			{
				m_deleteRequest = true;
				SceneChanger.Instance.DeleteScene(CutScene.mScene);
			}
		}
		else
		{
			gameObject.SetActive(active);
		}
	}

	bool m_deleteRequest = false;
}
