/*
 * Builds a cut scene with the same setup flow. A CutScene subclass adds three defenders and three
 * attackers and loads six commentary lines, then precaches fonts and positions the players. A
 * separate scene class registers itself with SceneChanger in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region [util]
/////////////////////////
//カットシーン用
/////////////////////////
#endregion

public class CS_LtoC_Volley : CutScene
{

	#region シーンオブジェクト取得

	/// <summary>
	/// Because each step is awaited, player registration, then dialogue loading, then font
	/// precaching happen in that fixed order.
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
		
		// These calls run only once the awaited steps above have filled the lists and texts.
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
            // With isDebug true, this whole block is skipped and no defenders are added.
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
            // The three attackers are appended in the order initiator, lastPasser, shooter.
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

        // Six keys fill slots 0, 2, 3, 6, 7 and 9. Slots 1, 4, 5 and 8 are not written here.
        commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_REVERSAL_VOLLEY_1");
        commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_REVERSAL_VOLLEY_2");
        commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_REVERSAL_VOLLEY_3");
        // Key 4 goes to slot 7 and key 5 to slot 6, so key order and slot order differ at this
        // point.
        commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_REVERSAL_VOLLEY_4");
        commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_REVERSAL_VOLLEY_5");
        commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_REVERSAL_VOLLEY_6");
        yield return true;
    }

#endregion
}

public class LtoC_VolleyScene : SceneBaseForCut
{
	#region --------------------- property ---------------------



	#endregion






	#region ------------------- public override -------------------

	public void Awake()
	{
		// The scene is registered under LTOC_VOLLEY before ActivateScene(false, false) is called.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.LTOC_VOLLEY, this);
		ActivateScene(false, false);
	}

	#endregion //public override
}
