/// <summary>
/// Sets up the short-pass cut scene. Start runs defender, attacker and dialogue setup as sequential
/// coroutines, precaches the font, and then calls SelectMobPlayer and Positioning once the lists
/// and texts are ready. Outside debug mode, it adds the initiator, last passer and shooter as
/// attackers and their three opponents as defenders.
/// </summary>
public class LtoL_ShortPass : CutScene {
   public LtoL_ShortPass() {}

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
      }

      yield return true;
   }

   private System.Collections.IEnumerator SelectAttackers() {
      if(!this.isDebug) {
         this.existingAttackers.Add(this.initiator);
         this.existingAttackers.Add(this.lastPasser);
         this.existingAttackers.Add(this.shooter);
      }

      yield return true;
   }

   private System.Collections.IEnumerator SetDialogues() {
      this.commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_1");
      this.commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_2");
      this.commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_3");
      this.commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_4");
      this.commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_5");
      // Slot indices do not follow key numbers: text 6 goes to slot 11, text 7 to slot 6, text 8
      // to slot 10 and text 9 to slot 9.
      this.commentaryTexts[11] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_6");
      this.commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_7");
      this.commentaryTexts[10] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_8");
      this.commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTPASS_9");
      // Slot 8 takes a key outside the numbered SHORTPASS series. Slots 1 and 7 are not written
      // here.
      this.commentaryTexts[8] = TextDataManager.Change("MSG_GAME_DIALOGUE_FAULED");
      yield return true;
   }
}
