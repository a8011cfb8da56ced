/*
 * One skill row in SkillBallDialog. SetParam stores the dialog and the slot index, shows the
 * skill's name (blank when the id is unknown), the button caption and the slot label, and then
 * shows the OK button. OnButtonClick reports the stored slot index back to the dialog, and the
 * colour and outline methods only restyle the texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUseSkillBallSkillPanel : MonoBehaviour
{
	/*-------------------------------------------*/
	/* Declaration of  Inspecter Parameters		*/
	/*-------------------------------------------*/

	public Text			eSkillNameText;					/*	スキル名テキスト		*/
	public GameObject	eBtnOk;							/*	OKボタン				*/
	public Text			eBtnText;						/*	ボタン名テキスト		*/
	public Text			eSkillText;						/*	スキルテキスト			*/
	public Outline		e_SkillNameTextOutline;			/*  スキル名のアウトライン	*/
	public Outline		e_SkillTextOutline;				/*  スキルのアウトライン	*/

	/*---------------------------------------------------*/
	/*  Declaration of   Member  Variable			     */
	/*---------------------------------------------------*/
	private SkillBallDialog	mSkillBallDialog;
	/// <summary>
	/// Stays -1 until SetParam stores the slot index.
	/// </summary>
	private int	mId = -1;

	/*-------------------------------------------*/
	/* Member Function							*/
	/*-------------------------------------------*/
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/** 
	 * カードパネルの情報をセットする
	 */
	public void SetParam( SkillBallDialog skillBallDialog, int id, int skill_id )
	{
		mSkillBallDialog = skillBallDialog;
		mId = id;
		SkillData skilldata = SkillDataManager.Get( skill_id );
		if( skilldata != null )
		{
			eSkillNameText.text = skilldata.name;
		}else
		{
			eSkillNameText.text  = string.Empty;
		}

		if( eBtnText != null )
		{
			eBtnText.text = TextDataManager.Change( "MSG_COMMON_T_SKILL02" );
		}

		if( eSkillText != null )
		{
			string msg = "MSG_ITEM_T_SKILLSET{0}";
			// The label key is built from the 0-based slot: id 0 gives MSG_ITEM_T_SKILLSET1 and id
			// 2 gives MSG_ITEM_T_SKILLSET3.
			eSkillText.text = TextDataManager.Change( string.Format( msg, id + 1 ) );
		}

		eBtnOk.SetActive( true );
	}

	// スキル名の色を変える
	public void SetSkillNameColor( float r, float g, float b )
	{
		// Alpha is fixed at 1, so this overload always gives an opaque colour.
		SetSkillNameColor( new Color( r,g,b,1.0f ) );
	}
	
	// スキル名の色を変える
	public void SetSkillNameColor( Color color )
	{
		if( eSkillNameText != null )
		{
			eSkillNameText.color = color;
		}
	}

	/// <summary>
	/// Each outline is checked for null on its own, so one missing outline does not stop the other
	/// from changing.
	/// </summary>
	public void SetOutlineEnable( bool flg )
	{
		if( e_SkillNameTextOutline != null )
		{
			e_SkillNameTextOutline.enabled = flg;
		}

		if( e_SkillTextOutline != null )
		{
			e_SkillTextOutline.enabled = flg;
		}
	}

	/** 
	 * パネルがクリックされた
	 */
	public void OnButtonClick()
	{
		// mSkillBallDialog is only assigned in SetParam, so this needs SetParam to have run first.
		mSkillBallDialog.OnButtonClickSkill( mId );
	}
}
