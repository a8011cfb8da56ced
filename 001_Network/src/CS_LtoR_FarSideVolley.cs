/// <summary>
/// Sets up the far-side volley cut scene in the same order as the other cut scenes: defenders,
/// attackers and dialogue are prepared in turn, the font is precached, and then SelectMobPlayer and
/// Positioning run. Outside debug mode, four defenders and four attackers are added. The fourth of
/// each is otherDefenderA or otherAttackerA, taken as they stand when the coroutine runs.
/// </summary>
public class CS_LtoR_FarSideVolley : CutScene {
   public CS_LtoR_FarSideVolley() {}

   private System.Collections.IEnumerator Start() {
      yield return this.StartCoroutine(this.SelectDefenders());
      yield return this.StartCoroutine(this.SelectAttackers());
      yield return this.StartCoroutine(this.SetDialogues());
      yield return this.StartCoroutine(this.PrecacheFont());
      this.SelectMobPlayer(CutScene.CutSceneType.Normal);
      this.Positioning(false);
      yield return true;
   }

   private System.Collections.IEnumerator SelectDefenders() {
      if(!this.isDebug) {
         this.existingDefenders.Add(this.initiatorOpponent);
         this.existingDefenders.Add(this.lastPasserOpponent);
         this.existingDefenders.Add(this.shooterOpponent);
         // otherDefenderA is not read from theResult here, so whatever value the field already
         // holds is the one added.
         this.existingDefenders.Add(this.otherDefenderA);
      }

      yield return true;
   }

   private System.Collections.IEnumerator SelectAttackers() {
      if(!this.isDebug) {
         this.existingAttackers.Add(this.initiator);
         this.existingAttackers.Add(this.lastPasser);
         this.existingAttackers.Add(this.shooter);
         this.existingAttackers.Add(this.otherAttackerA);
      }

      yield return true;
   }

   private System.Collections.IEnumerator SetDialogues() {
      this.commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_1");
      this.commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_2");
      this.commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_3");
      this.commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_4");
      // Key numbers do not follow slot order: text 5 goes to slot 8, and texts 6 to 8 go to slots
      // 6, 7 and 9. Slots 1 and 5 are not written here.
      this.commentaryTexts[8] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_5");
      this.commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_6");
      this.commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_7");
      this.commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_FARSIDE_VOLLEY_8");
      yield return true;
   }
}
