/*
 * Sets up a cut scene. A CutScene subclass uses its Start coroutine to fill the defender and
 * attacker lists and the commentary texts, then precaches fonts and places the players. A separate
 * scene class registers itself with SceneChanger in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region [util]
/////////////////////////
//カットシーン用
/////////////////////////
#endregion //[util]

public class CS_LtoL_OneTwoThree : CutScene
{

	#region シーンオブジェクト取得

	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine. Each step is awaited through StartCoroutine,
	/// so it finishes before the next one begins.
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
		
		// These two calls come last, after both player lists and the commentary texts have been
		// filled by the awaited steps above.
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
            // When isDebug is true, this method adds nothing to the list.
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


            existingAttackers.Add(lastPasser);
            // Only two attackers are added here, and initiator is not one of them.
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

        // Seven keys fill slots 0, 2, 3, 4, 6, 7 and 9. Slots 1, 5 and 8 are not written here and
        // keep whatever the array already holds.
        commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_1");
        commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_2");
        commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_3");
        commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_4");
        commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_5");
        commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_6");
        commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_SIDE_123_7");
        yield return true;
    }

#endregion
}

public class LtoL_OneTwoThreeScene : SceneBaseForCut
{
	#region --------------------- property ---------------------



	#endregion






	#region ------------------- public override -------------------

	public void Awake()
	{
		// The scene is registered under LTOL_ONETWOTHREE before ActivateScene(false, false) is
		// called.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOL_ONETWOTHREE, this);
		ActivateScene(false, false);
	}

	#endregion //public override
}
