/// <summary>
/// On Awake, registers this scene with SceneChanger under LTOL_SHORTPASS, then calls
/// ActivateScene(false, false).
/// </summary>
public class LtoL_ShortPassScene : SceneBaseForCut {
   public LtoL_ShortPassScene() {}

   public void Awake() {
      SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOL_SHORTPASS,this);
      this.ActivateScene(false,false);
   }
}
