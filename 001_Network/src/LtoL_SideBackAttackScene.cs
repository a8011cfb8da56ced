/// <summary>
/// On Awake, registers this scene with SceneChanger under LTOL_SIDEBACKATTACK before calling
/// ActivateScene(false, false).
/// </summary>
public class LtoL_SideBackAttackScene : SceneBaseForCut {
   public LtoL_SideBackAttackScene() {}

   public void Awake() {
      SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOL_SIDEBACKATTACK,this);
      this.ActivateScene(false,false);
   }
}
