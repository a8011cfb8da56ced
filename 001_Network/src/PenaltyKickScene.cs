/// <summary>
/// On Awake, registers this scene with SceneChanger under PENALTYKICK, then calls
/// ActivateScene(false, false).
/// </summary>
public class PenaltyKickScene : SceneBaseForCut {
   public PenaltyKickScene() {}

   public void Awake() {
      SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PENALTYKICK,this);
      this.ActivateScene(false,false);
   }
}
