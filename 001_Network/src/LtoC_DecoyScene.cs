/*
 * On Awake, registers itself with SceneChanger as LTOC_DECOY, then calls ActivateScene with both
 * flags false.
 */
using UnityEngine;




public class LtoC_DecoyScene : SceneBaseForCut {



	public void Awake(){



		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_DECOY,this);

		ActivateScene(false,false);

	}



}
