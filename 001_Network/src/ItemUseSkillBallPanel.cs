/*
 * Extends the footballer card with three skill lines. After the base SetParam fills in the card,
 * each of skill_id1 to skill_id3 gets its slot label. If SkillDataManager finds the skill, its
 * formatted name is shown, and the line matching skill_slot_number is coloured cyan.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUseSkillBallPanel : ItemUseMisaEraserPanel
{
	private const int SKILL_PANEL_NUM = 3;

	/*-------------------------------------------*/
	/* Declaration of  Inspecter Parameters		*/
	/*-------------------------------------------*/
	public GameObject[]		eSkillWindow		= new GameObject[ SKILL_PANEL_NUM ];	/*	スキルウィンドウ		*/
	public Text[]			eSkillText			= new Text[ SKILL_PANEL_NUM ];			/*	スキルテキスト			*/
	public Text[]			eSkillNameText		= new Text[ SKILL_PANEL_NUM ];			/*	スキル名テキスト		*/
	
	/*-------------------------------------------*/
	/* Member Function							*/
	/*-------------------------------------------*/
	/** 
	 * カードパネルの情報をセットする
	 */
	public override void SetParam( SkillBallDialog skillBallDialog, OwnedFootballerData data )
	{
		base.SetParam( skillBallDialog, data );

		if( mOwnedFootballerData != null )
		{
			int uiCounter = 0;
			// These are the owned footballer's own skill ids, not the commonData ones that the
			// profile view uses.
			int[] ownedSkillMemberID = new int[3]
			{
				mOwnedFootballerData.skill_id1,
				mOwnedFootballerData.skill_id2,
				mOwnedFootballerData.skill_id3,
			};

			string[] skillSetMsg = new string[SKILL_PANEL_NUM]
			{
				"MSG_ITEM_T_SKILLSET1",
				"MSG_ITEM_T_SKILLSET2",
				"MSG_ITEM_T_SKILLSET3",
			};

			SkillData skilldata = null;
			foreach( int id  in ownedSkillMemberID )
			{
				skilldata = SkillDataManager.Get( id );
				eSkillText[uiCounter].text = TextDataManager.Change( skillSetMsg[uiCounter] );
				if( skilldata != null )
				{
					eSkillNameText[uiCounter].text = string.Format( TextDataManager.Change( "MSG_ITEM_T_PLAYERSKILL1" ), skilldata.name );

					// 装備スキルだった場合色を変える
					if( data.skill_slot_number != 0 && data.skill_slot_number == (uiCounter + 1) )
					{
						// skill_slot_number is 1-based, and 0 means no equipped skill; for
						// example, a value of 2 colours the second line (uiCounter 1).
						eSkillNameText[uiCounter].color = GameCommonManager.SKILL_TEXT_COLOR_CYAN;
					}
				}else
				{
					// For an unknown skill id the name is left blank, while the slot label above
					// is still shown.
					eSkillNameText[uiCounter].text  = string.Empty;
				}
				++uiCounter;
			}
		}
	}
}
