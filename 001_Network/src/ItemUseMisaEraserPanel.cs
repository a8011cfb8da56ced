/*
 * Shows one owned footballer as a selectable card for SkillBallDialog and can open a profile view
 * of that player. SetParam keeps the dialog and the footballer data and fills in position, rarity,
 * nationality, name, level, power and the rarity stars; the skill-ball subclass adds skill lines
 * on top of this. OnButtonClickPanel builds a temporary GoalKeeper or FieldPlayer object under
 * this panel, gives it an avatar and opens a ProfileWindow. The window's close callback deletes
 * the window and destroys that object. OnButtonClickOk hands the footballer id back to the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerAvatar;

public class ItemUseMisaEraserPanel : MonoBehaviour
{
	/*-------------------------------------------*/
	/* Declaration of  Inspecter Parameters		*/
	/*-------------------------------------------*/

	public RawImage		ePosition;						/*	ポジション			*/
	public RawImage		eRareImage;						/*	レア度画像			*/
	public RawImage		eNationality;					/*	国籍画像			*/
	public Text			ePlayerNameText;				/*	選手名テキスト		*/
	public Text			eLevelText;						/*	レベルテキスト		*/
	public Text			ePlayerPowerText;				/*	選手パワーテキスト	*/
	public GameObject	eBtnOk;							/*	OKボタン			*/
	public Text			eBtnOkText;						/*	OKボタンテキスト	*/

	public Image[]		eRareStar		= new Image[ 7 ];		/*	レア度画像		*/

	public Texture[]	ePositionTex	= new Texture[ 5 ];		/*	ポジションテクスチャ	*/

	/*-------------------------------------------*/
	/* Declaration of  Member Variable			*/
	/*-------------------------------------------*/
	protected OwnedFootballerData		mOwnedFootballerData;
	/// <summary>
	/// Avatar on the temporary player object built in OnButtonClickPanel; it is destroyed and
	/// cleared when the profile window closes.
	/// </summary>
	private AvatarController	m_avatar;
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
	private SkillBallDialog mSkillBallDialog;
	public virtual void SetParam( SkillBallDialog skillBallDialog, OwnedFootballerData data )
	{
		mSkillBallDialog = skillBallDialog;
		mOwnedFootballerData = data;
		// With null data the dialog and the null data are still stored, but no view field changes.
		// Otherwise ePositionTex is indexed directly by position_id, so it needs an entry for
		// every position id value.
		if( mOwnedFootballerData != null )
		{
			// ポジションの画像
			ePosition.texture = ePositionTex[ (int)mOwnedFootballerData.commonData.position_id ];

			// レアリティの画像
			if( !GameCommonManager.SetRarityShortImage( eRareImage.gameObject, mOwnedFootballerData.commonData.other_pc_footballers_specialty_id ) )
			{
				eRareImage.gameObject.SetActive( false );
			}
			// 国籍の画像
			GameCommonManager.SetNationalityImage( eNationality.gameObject, mOwnedFootballerData.commonData.nationality_id );

			// 選手名
			ePlayerNameText.text = string.Format( TextDataManager.Change( "MSG_COMMON_T_PLAYERNAME" ), mOwnedFootballerData.commonData.name, mOwnedFootballerData.commonData.playing_year );
			// レベル
			eLevelText.text = TextDataManager.Change( "MSG_COMMON_T_LEVEL" ) + string.Format( TextDataManager.Change( "MSG_COMMON_T_LEVELNUM" ), mOwnedFootballerData.level.ToString() );
			// 選手パワー
			ePlayerPowerText.text = string.Format( TextDataManager.Change( "MSG_ITEM_T_PLAYERPOWER" ), mOwnedFootballerData.GetTotal().ToString() );

			// Stars are shown for indices below rarity_id; for example, rarity_id 3 shows stars 0
			// to 2 and hides the rest.
			for( int i=0; i<eRareStar.Length; i++ )
			{
				Image rareImage = eRareStar[i];
				if( i < mOwnedFootballerData.commonData.rarity_id )
				{
					rareImage.gameObject.SetActive( true );
				}else
				{
					rareImage.gameObject.SetActive( false );
				}
			}

			if( eBtnOkText != null )
			{
				eBtnOkText.text = TextDataManager.Change( "MSG_COMMON_B_SELECT" );
			}
		}
	}

	/** 
	 * パネルがクリックされた
	 */
	public void OnButtonClickPanel()
	{
		ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();
		Player player = null;
		if(profileWindow != null)
		{
			// A goalkeeper gets a GoalKeeper component configured by SetParameter alone; every
			// other position builds a FieldPlayer whose fields are set one by one before
			// SetParameter.
			if( mOwnedFootballerData.commonData.position_id == Player.category.GK )
			{
				// ゴールキーパー
				GameObject	gkObject = new GameObject( "Field Player" );
				gkObject.transform.SetParent( this.transform, false );
				GoalKeeper playerGK = gkObject.AddComponent<GoalKeeper>();
				playerGK.SetParameter( mOwnedFootballerData );
				playerGK.mPositionID = (int)mOwnedFootballerData.commonData.position_id;
				playerGK.gameObject.tag = "Goal Keeper";

				player = playerGK;
			}
			else
			{
				// フィールド選手
				GameObject	fObject		= new GameObject( "Field Player" );
				fObject.transform.SetParent( this.transform, false );
				FieldPlayer	playerF		= fObject.AddComponent<FieldPlayer>();
				playerF.mPositionID		= (int)mOwnedFootballerData.commonData.position_id;									// ポジションID
				// The maximum level comes from LevelMax indexed by rarity_id, and the experience
				// needed comes from the level table entry for this rarity and current level;
				// current experience and allocatable points start at 0.
				playerF.mMaxLevel		= FootballerLevelDataManager.Instance.LevelMax[mOwnedFootballerData.commonData.rarity_id];	// 最大レベル
				playerF.mCurrentLevel	= mOwnedFootballerData.level;														// 現在のレベル
				playerF.mCurrentEXP		= 0;																				// 現在の経験値
				playerF.mNeededEXP		= FootballerLevelDataManager.Get(mOwnedFootballerData.commonData.rarity_id, mOwnedFootballerData.level).experience;	// レベルアップに必要な経験値
				playerF.mAllocatablePt	= 0;																				// 割り振れるポイント
				playerF.mID				= (int)mOwnedFootballerData.id;														// ID
				playerF.mName			= mOwnedFootballerData.commonData.name;												// 名前
				playerF.mPlayingYear	= mOwnedFootballerData.commonData.playing_year;										// 制作年度
				playerF.mNationalityID	= mOwnedFootballerData.commonData.nationality_id;									// 国籍ID

				// Slots 0 to 2 take the three skill ids and slot 3 takes the set-play skill.
				playerF.mSkillIdByName[0] = mOwnedFootballerData.commonData.skill_id1;
				playerF.mSkillIdByName[1] = mOwnedFootballerData.commonData.skill_id2;
				playerF.mSkillIdByName[2] = mOwnedFootballerData.commonData.skill_id3;
				playerF.mSkillIdByName[3] = mOwnedFootballerData.commonData.setplay_skill_id;

				playerF.SetParameter( mOwnedFootballerData );
				playerF.Positioning( 0, false );

				playerF.gameObject.tag = "Field Player";

				player = playerF;
			}

			PlayerAvatar.AvatarInfomation avatarIconData = new PlayerAvatar.AvatarInfomation();
			avatarIconData.SetInfomation( mOwnedFootballerData.commonData.GetPersonAvatarInfomation() );
			UniformAvatarInfomation uniformAvatarInfomation = new UniformAvatarInfomation();

			// The personal look comes from the footballer's data, and the uniform comes from a
			// freshly created UniformAvatarInfomation for this position.
			avatarIconData.SetInfomation( uniformAvatarInfomation, mOwnedFootballerData.commonData.position_id );

			// 背番号は固定
			switch(mOwnedFootballerData.commonData.position_id )
			{
				// Only FW, MF, DF and GK get a fixed number (9, 7, 5 and 1); any other position
				// keeps the number set above.
				case Player.category.FW:
					avatarIconData.uniformNumber = 9;		// 背番号のみは上書き
					break;
				case Player.category.MF:
					avatarIconData.uniformNumber = 7;		// 背番号のみは上書き
					break;
				case Player.category.DF:
					avatarIconData.uniformNumber = 5;		// 背番号のみは上書き
					break;
				case Player.category.GK:
					avatarIconData.uniformNumber = 1;		// 背番号のみは上書き
					break;
			}

			//PlayerAvatarController 処理
			{
				// The AvatarController is added to the player's own GameObject, so destroying
				// m_avatar.gameObject in the close callback also removes the player object built
				// above.
				this.m_avatar = player.gameObject.AddComponent<AvatarController>();		// マスト！！！
				this.m_avatar.mInfomation.CopyFrom( avatarIconData );
				this.m_avatar.Generate( false, AvatarController.AccessFlag.Normal );
				this.m_avatar.PlayAnimation( AnimationId.F_StandB );

				this.m_avatar.gameObject.name = mOwnedFootballerData.commonData.name;
			}

			profileWindow.gameObject.SetActive(true);
			profileWindow.Init( player, delegate ( Player _player )
			{
				// Runs when the profile window closes. It deletes the window, then destroys the
				// temporary player and avatar object and clears m_avatar.
				ProfileWindow.DeleteProfileWindow( profileWindow );

				if( this.m_avatar != null )
				{
					Destroy( this.m_avatar.gameObject );
					this.m_avatar = null;
				}
			}, ProfileWindow.Type.POINT_ERASER);
		}
	}
		
	/** 
	 * OKボタンを押された
	 */
	public void OnButtonClickOk()
	{
		// Sends the footballer id to the dialog; SetParam must have run first, because both fields
		// used here are assigned there.
		mSkillBallDialog.OnButtonClickFootballer( (int)mOwnedFootballerData.id );
	}
}
