/// <summary>
/// Sets up the penalty kick cut scene. Start swaps in the PK shooter and takes the PK result as
/// levelOfSuccess, then loads two texts, precaches the font and positions, with no defender,
/// attacker or mob selection.
/// </summary>
public class CS_PenaltyKick : CutScene {
   public CS_PenaltyKick() {}

   private System.Collections.IEnumerator Start() {
      this.shooter = this.shooter_PK;
      this.levelOfSuccess = this.theResult.result_PK;
      yield return this.StartCoroutine(this.SetDialogues());
      yield return this.StartCoroutine(this.PrecacheFont());
      this.Positioning(false);
      yield return true;
   }

   private System.Collections.IEnumerator SetDialogues() {
      this.commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_PK_1");
      this.commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_PK_2");
      yield return true;
   }

   public override int GetCutSceneID() {
      return FinishPatternUtil.FinishPatternIDtoCutSceneID(103);
   }

   /// <summary>
   /// Finish pattern 103 drives both the cut scene ID and this flag. A missing record or a zero
   /// reverser_flag gives false.
   /// </summary>
   protected override bool GetReverseFlag() {
      var flag = false;
      var finishPatternsData = DataBase.ManagerBase<FinishPatternsDataManager, FinishPatternsData>.Get(103);
      if(finishPatternsData != null && finishPatternsData.reverser_flag != 0)
         flag = true;
      return flag;
   }
}
