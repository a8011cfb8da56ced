/// <summary>
/// Builds the side-back attack cut scene. Start runs the defender selection, attacker selection and
/// dialogue setup coroutines one after another, and each finishes before the next begins. It then
/// waits on PrecacheFont, and only after that calls SelectMobPlayer and Positioning, so those
/// base-class steps run once the player lists and texts are filled. Outside debug mode, four
/// defenders and three attackers are added.
/// </summary>
public class CS_LtoL_SideBackAttack : CutScene {
   public CS_LtoL_SideBackAttack() {}

   private System.Collections.IEnumerator Start() {
      yield return this.StartCoroutine(this.SelectDefenders());
      yield return this.StartCoroutine(this.SelectAttackers());
      yield return this.StartCoroutine(this.SetDialogues());
      yield return this.StartCoroutine(this.PrecacheFont());
      this.SelectMobPlayer(CutScene.CutSceneType.Normal);
      this.Positioning(false);
   }

   private System.Collections.IEnumerator SelectDefenders() {
      if(!this.isDebug) {
         this.existingDefenders.Add(this.initiatorOpponent);
         this.existingDefenders.Add(this.lastPasserOpponent);
         this.existingDefenders.Add(this.shooterOpponent);
         // otherDefenderA is set from the result's mOtherOpponentA before it is added, so the list
         // holds that player and not whatever the field held before.
         this.otherDefenderA = this.theResult.mOtherOpponentA;
         this.existingDefenders.Add(this.otherDefenderA);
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
      this.commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_1");
      this.commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_2");
      this.commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_3");
      // Slot 4 starts with the _L text and is overwritten with the _R text when reverseFlag is
      // set. Slots 1, 7 and 8 are not written here.
      this.commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_4_L");
      if(this.reverseFlag) {
         this.commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_4_R");
      }
      this.commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_5");
      this.commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_6");
      this.commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_7");
      this.commentaryTexts[10] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDEBACK_ATTACK_8");
      yield return true;
   }
}
