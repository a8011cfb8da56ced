/*
 * Prepares a cut scene in two parts. A CutScene subclass registers three defenders and three
 * attackers and loads eight commentary lines, then precaches fonts and positions the players. A
 * separate scene class registers itself with SceneChanger when it wakes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region [util]
/////////////////////////
//カットシーン用
/////////////////////////
#endregion

public class CS_LtoC_TikiTaka : CutScene
{

	#region シーンオブジェクト取得

	/// <summary>
	/// Unity runs Start as a coroutine. Yielding on each StartCoroutine keeps the setup steps in
	/// strict sequence.
	/// </summary>
	private IEnumerator Start()
	{
        //選手の配置
        yield return StartCoroutine(SelectDefenders());
        yield return StartCoroutine(SelectAttackers());



        //セリフ
        yield return StartCoroutine(SetDialogues());
		
		//フォントプリチャー
		yield return StartCoroutine(PrecacheFont());
		
		// Mob selection and positioning run only after the player lists and texts above are
		// complete.
		SelectMobPlayer(CutScene.CutSceneType.Normal);
		Positioning(false);
		
		yield return true;
	}

	#endregion




#region FUNC

    private IEnumerator SelectDefenders()
    {
        ////選手情報の格納
       

        if (!isDebug)
        {
            // Nothing is added when isDebug is true, so the lists stay as they were.
            existingDefenders.Add(initiatorOpponent);
            existingDefenders.Add(lastPasserOpponent);
            existingDefenders.Add(shooterOpponent);
        }




        yield return true;
    }

    private IEnumerator SelectAttackers()
    {
        //味方
        if (!isDebug)
        {
            //キャラクター情報管理クラスに登録


            existingAttackers.Add(initiator);
            // Together with initiator just above, this registers three attackers in the order
            // initiator, lastPasser, shooter.
            existingAttackers.Add(lastPasser);
            existingAttackers.Add(shooter);
        }








        yield return true;
    }



    /// <summary>
    /// セリフの取得
    /// </summary>
    /// <returns></returns>
    private IEnumerator SetDialogues()
    {

        // Eight keys fill slots 0, 2 to 7, and 9. Slots 1 and 8 are left untouched.
        commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_1");
        commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_2");
        commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_3");
        commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_4");
        commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_5");
        commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_6");
        commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_7");
        commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_TIKI-TAKA_8");
        yield return true;
    }

#endregion
}

public class LtoC_TikiTakaScene : SceneBaseForCut
{
	#region --------------------- property ---------------------



	#endregion






	#region ------------------- public override -------------------

	public void Awake()
	{
		// Registration under LTOC_TIKITAKA happens in Awake, before ActivateScene(false, false) is
		// called.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_TIKITAKA, this);
		ActivateScene(false, false);
	}

	#endregion //public override
}
