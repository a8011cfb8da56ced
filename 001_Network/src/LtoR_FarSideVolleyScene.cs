/// <summary>
/// On Awake, registers this scene with SceneChanger under LTOR_FARSIDE_VOLLEY before calling
/// ActivateScene(false, false).
/// </summary>
public class LtoR_FarSideVolleyScene : SceneBaseForCut {
   public LtoR_FarSideVolleyScene() {}

   public void Awake() {
      SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOR_FARSIDE_VOLLEY,this);
      this.ActivateScene(false,false);
   }
}
