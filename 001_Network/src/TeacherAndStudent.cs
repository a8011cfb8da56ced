/*
 * Shows the player's teacher on a Unity screen and handles the actions offered there. Start sets
 * m_isInit and calls Init, which starts music, fills the campaign telop and writes fixed labels
 * from text keys, then calls setParam to copy InviteManager.Instance state (teacher user, student
 * count, last cheer) into the UI. The reward panel is filled from the TeacherAwardData picked by
 * the local player's level; for a footballer reward, CreateAvatarImage builds an avatar, asks
 * RenderPlayer for a texture, and SetFaceImage installs it and destroys the avatar. Button
 * handlers open help, club info, a web view, or Yes/No dialogs whose Yes branch sends a network
 * message. Every such message reports to callbackMessage, which shows result dialogs and, after a
 * GetTeacherDisciples reply, overwrites InviteManager state and calls changeWindow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text and GameObject references are null-checked before each write, so an unassigned reference is
/// simply left untouched; the panel arrays are indexed directly by the enum values below.
/// </summary>
public class TeacherAndStudent : MonoBehaviour {

	//! 師弟契約タイプ
	public enum TeacherType
	{
		/// <summary>
		/// Values index e_TeacherPanelTitle, e_TeacherPanelText and TEACHER_PANEL_TEXT, so their
		/// order must match those arrays.
		/// </summary>
		DISCIPLE = 0,		//!< 弟子
		ACHIEVEMENT,		//!< 台帳
		HOMETOWN,			//!< 出身地
		UNION,				//!< 同盟
		LOGIN,				//!< ログイン
		GREETING,			//!< あいさつ
		/// <summary>
		/// NUM is the count of panels (6) and sizes the arrays; it is not a panel itself.
		/// </summary>
		NUM,
    }

	//! 師弟契約タイプ
	public enum RewardType
	{
		/// <summary>
		/// Values index e_RewardPanelTitle, e_RewardPanelText and REWARD_PANEL_TEXT in this order.
		/// </summary>
		CONTITIONS = 0,		//!< 達成条件
		REWARD,				//!< 師匠からの報酬
		/// <summary>
		/// NUM (2) sizes the reward arrays.
		/// </summary>
		NUM,
    }

	/// <summary>
	/// Used only by changeWindow; when null, a successful GetTeacherDisciples reply updates
	/// InviteManager but starts no transition.
	/// </summary>
	public InviteScene		e_InviteScene;
	/// <summary>
	/// Must be assigned: campaignInit calls it without a null check, and Init runs campaignInit
	/// before any label is written.
	/// </summary>
	public CampaignTelopScroll e_CampaignTelopScroll;

	[SerializeField]
	public Text 		e_TitleText;					//!< テキスト：タイトル

	[SerializeField]
	public Text 		e_TeacherSubTitleText;			//!< テキスト：師匠サブタイトル

	[SerializeField]
	public Text[]		e_TeacherPanelTitle = new Text[(int)TeacherType.NUM];		//!< テキスト：師匠パネルタイトル

	[SerializeField]
	public Text[]		e_TeacherPanelText = new Text[(int)TeacherType.NUM];		//!< テキスト：師匠パネル

	[SerializeField]
	public GameObject 	e_EmblemObj;					//!< エンブレム

	[SerializeField]
	public GameObject 	e_NationalityObj;				//!< 国籍

	[SerializeField]
	public Text 		e_ClubNameText;					//!< テキスト：クラブ名

	[SerializeField]
	public Text 		e_ShortClubNameText;			//!< テキスト：ショートクラブ名

	[SerializeField]
	public Text 		e_LevelText;					//!< テキスト：レベル

	[SerializeField]
	public Text 		e_CheerSubTitleText;			//!< テキスト：応援サブタイトル

	[SerializeField]
	public Text 		e_CheerHistoryText;				//!< テキスト：最後の声援履歴

	[SerializeField]
	public Text 		e_RewardSubTitleText;			//!< テキスト：弟子サブタイトル

	[SerializeField]
	public Text 		e_RewardHistoryText;			//!< テキスト：弟子報酬履歴

	[SerializeField]
	public Text[]		e_RewardPanelTitle = new Text[(int)RewardType.NUM];			//!< テキスト：弟子パネルタイトル

	[SerializeField]
	public Text[]		e_RewardPanelText = new Text[(int)RewardType.NUM];			//!< テキスト：弟子パネル

	[SerializeField]
	public GameObject	e_ItemBase;						//!< 報酬ベース

	/// <summary>
	/// Receives the reward item's image through GameCommonManager.SetItemImage.
	/// </summary>
	[SerializeField]
	public GameObject	e_ItemObj;						//!< 報酬オブジェクト

	/// <summary>
	/// Shown only when the reward is a footballer; setParam hides it first on every call.
	/// </summary>
	[SerializeField]
	public GameObject	e_PlayerBase;					//!< 選手ベース

	/// <summary>
	/// Receives the rendered footballer texture in SetFaceImage, which also makes it active.
	/// </summary>
	[SerializeField]
	public RawImage		e_PlayerImage;					//!< 流し画

	[SerializeField]
	public Text 		e_ResolutionBtnText;			//!< テキスト：弟子解除ボタン

	[SerializeField]
	public Text 		e_ClubBtnText;					//!< テキスト：クラブ情報ボタン

	[SerializeField]
	public Text 		e_FriendBtnText;				//!< テキスト：フレンド申請ボタン

	[SerializeField]
	public Text 		e_RewardBtnText;				//!< テキスト：報酬ボタン


	//------------------------------------------------------------------
	// 変数.
	//------------------------------------------------------------------
	bool		m_isInit = false;				//!< 初期化した
	/// <summary>
	/// Passed whole to e_CampaignTelopScroll.AddType in campaignInit.
	/// </summary>
	public static readonly string[] mCampaignTypeTbl = {			//!< テロップスクロールタイプテーブル
		"CAMPAIGN_TYPE_DISCIPLE_AWARD_UP",
		"CAMPAIGN_TYPE_DISCIPLE_TELOP",
	};
	/// <summary>
	/// Five keys, in TeacherType order from DISCIPLE to LOGIN; Init's loop reads exactly these
	/// five.
	/// </summary>
	static readonly string[]	TEACHER_PANEL_TEXT = {	//!< 師匠パネルテキスト
			"MSG_FOLLOWINFO_T_INFO4",		//!< 達成した条件、目標
			"MSG_CLUBINFO_T_ITEM_TITLENAME",//!< 所有者の称号
			"MSG_CLUBINFO_T_ITEM_HOMETOWN",	//!< 出身地
			"MSG_CLUBINFO_T_ITEM_UNIONNAME",//!< 同盟名
			"MSG_CLUBINFO_T_FINALPLAY"		//!< 最終プレイ日時
	};
	/// <summary>
	/// Two keys, in RewardType order: CONTITIONS then REWARD.
	/// </summary>
	static readonly string[]	REWARD_PANEL_TEXT = {	//!< 報酬パネルテキスト
			"MSG_FOLLOWINFO_T_TEXT4",
			"MSG_FOLLOWINFO_T_TEXT2",
	};

	/// <summary>
	/// At most one avatar is kept: CreateAvatarImage destroys any previous one before creating, and
	/// SetFaceImage destroys it once its texture arrives.
	/// </summary>
	PlayerAvatar.AvatarController	m_avatar = null;

	//------------------------------------------------------------------
	/*!
	@brief		共通アクティベート
	*/
	void Awake()
	{
	}

	//------------------------------------------------------------------
	/*!
	@brief	キャンペーン初期化
	*/
	void campaignInit()
	{
		// Clearing first means a repeated Init does not append the same types and fixed string a
		// second time.
		e_CampaignTelopScroll.AllClear();

		// スクロールタイプ追加
		e_CampaignTelopScroll.AddType( mCampaignTypeTbl );

		// 外部から追加する固定テロップ
		e_CampaignTelopScroll.AddString( TextDataManager.Change("MSG_FOLLOWINFO_T_INFORMATION") );

		// Started only after every type and string has been added.
		e_CampaignTelopScroll.startTelop(0);
	}

	//------------------------------------------------------------------
	/*!
	@brief		スタート
	*/
	void Start()
	{
		m_isInit = true;
		Init();
	}

	//------------------------------------------------------------------
	/*!
	@brief		Update
	*/
	void Update()
	{
		// Update has no per-frame work beyond this check.
		if ( false == this.gameObject.activeInHierarchy )
		{
			return;
		}
	}
	
	//------------------------------------------------------------------
	/*!
	@brief		初期化したかどうか
	*/
	public bool IsInit()
	{
		return m_isInit;
	}
	
	//------------------------------------------------------------------
	/*!
	@brief		初期化
	*/
	public void Init()
	{
		// サウンドを再生.
		Sound.Play(Sound.BGM.ID_001, true);

		// The telop is set up before the labels, so it is filled even if a later step fails.
		campaignInit();

		if ( null != e_TitleText ) {
			e_TitleText.text = TextDataManager.Change("MSG_FOLLOW_T_TITLE");
		}
		if ( null != e_TeacherSubTitleText ) {
			e_TeacherSubTitleText.text = TextDataManager.Change("MSG_FOLLOWINFO_T_FOLLOW1");
		}
		// The bound is GREETING (5), so ii runs 0 to 4, matching the five entries of
		// TEACHER_PANEL_TEXT.
		for( int ii = 0; ii < (int)TeacherType.GREETING; ii++ ) {
			if ( null != e_TeacherPanelTitle[ii] ) {
				e_TeacherPanelTitle[ii].text = TextDataManager.Change(TEACHER_PANEL_TEXT[ii]);
			}
		}

		if ( null != e_CheerSubTitleText ) {
			e_CheerSubTitleText.text = TextDataManager.Change("MSG_SUPPORTLOG_T_TITLE");
		}

		if ( null != e_RewardSubTitleText ) {
			e_RewardSubTitleText.text = TextDataManager.Change("MSG_FOLLOWINFO_T_PRESENT");
		}
		if ( null != e_RewardHistoryText ) {
			e_RewardHistoryText.text = TextDataManager.Change("MSG_FOLLOWINFO_T_TEXT1");
		}
		// ii runs 0 to 1 over the two REWARD_PANEL_TEXT keys.
		for( int ii = 0; ii < (int)RewardType.NUM; ii++ ) {
			if ( null != e_RewardPanelTitle[ii] ) {
				e_RewardPanelTitle[ii].text = TextDataManager.Change(REWARD_PANEL_TEXT[ii]);
			}
		}

		if ( null != e_ResolutionBtnText ) {
			e_ResolutionBtnText.text = TextDataManager.Change("MSG_FOLLOWINFO_B_UNFOLLOW");
		}
		if ( null != e_ClubBtnText ) {
			e_ClubBtnText.text = TextDataManager.Change("MSG_FOLLOWINFO_B_MENTOR_CLUBINFO");
		}
		if ( null != e_FriendBtnText ) {
			e_FriendBtnText.text = TextDataManager.Change("MSG_COMMON_B_FRIENDSAPPLICATION");
		}
		if ( null != e_RewardBtnText ) {
			e_RewardBtnText.text = TextDataManager.Change("MSG_FOLLOWINFO_B_AWARDSLIST");
		}

		// Called last; when there is no teacher it returns at once and every dynamic field keeps
		// its scene value.
		setParam();
	}

	//------------------------------------------------------------------
	/**
	 * ヘルプボタンを押した.
	 */
	public void OnButtonClickHelp()
	{
		// ヘルプID.
		HelpDefine.HelpID	id = HelpDefine.HelpID.help_119;

		// ヘルプWindowを開く.
		StartCoroutine( HelpWindowManager.mInstance.Open(id) );
	}

	//! 弟子解除ボタンを押した.
	public void OnButtonClickResolution()
	{
		Sound.PlayDecideSE();

		// Only the confirmation dialog opens here; the cancel request is sent from its Yes branch.
		procCancelDiscipleDialog();
	}

	//! クラブ情報ボタンを押した.
	public void OnButtonClickClub()
	{
		InviteManager	invite = InviteManager.Instance;

		// Without a teacher the button does nothing: no sound and no dialog.
		if ( null == invite.mTeacherUser ) {
			return;
		}

		Sound.PlayDecideSE();

		// 他のプレイヤーのクラブ情報ダイアログを表示.
		ClubInformation.CreateInstance();
		// CreateInstance may leave no instance, so the dialog is configured only when IsInstance
		// confirms one exists.
		if ( true == ClubInformation.IsInstance ) {

			// アクティブを有効に.
			ClubInformation.Instance.SetActive( true);

			// クラブ情報.
			ClubInformation.Instance.SetOtherClubInfo(invite.mTeacherUser );
		}
	}

	//! フレンド申請ボタンを押した.
	public void OnButtonClickFriend()
	{
		Sound.PlayDecideSE();

		// フレンド申請依頼.
		procFriendDialog();
	}

	//! 報酬ボタンを押した.
	public void OnButtonClickReward()
	{
		Sound.PlayDecideSE();

		GameConstantData	data;

		// The constant supplies the web view URL type; if it is absent the decide sound has played
		// but no dialog opens.
		data = GameConstantDataManager.Get( "URL_WEBVIEW_TYPE_DISCIPLE_AWARD" );
		if ( null != data )
		{
			WebViewUrlData webdata;

			// The URL is chosen from the player's division, region group and the URL type; a null
			// result also means no dialog.
			webdata = WebViewUrlDataManager.GetUrlFromUrlType(
												GameStateManager.mUserData.mValue.division_id,
												GameStateManager.mUserRegionGroup,
												data.intValue, 
												true
											);

			if ( null != webdata )
			{
				string url = webdata.GetURL(null);

				// The close callback is empty, so closing the web view changes nothing on this
				// screen.
				DialogManager.mInstance.CallWebViewDialog(
					WebViewDialog.ButtonType.Close,
					TextDataManager.Change("MSG_WEBCOMMON_T_TITLE_AWARDINFO"),
					string.Empty,
					url,
					false,
					delegate(Dialog dialog, int result) 
					{

					},
					false
				);
			}
		}
	}

	//------------------------------------------------------------------
	/*!
	@brief		パラメータを設定
	*/
	void setParam()
	{
		InviteManager	invite = InviteManager.Instance;

		// Every field below reads mTeacherUser, so without a teacher nothing is updated.
		if ( null == invite.mTeacherUser ) {
			return;
		}

		// クラブ名.
		if ( null != e_ClubNameText )
		{
			e_ClubNameText.text = invite.mTeacherUser.club_name;
		}

		// ショートクラブ名.
		if ( null != e_ShortClubNameText )
		{
			e_ShortClubNameText.text = invite.mTeacherUser.short_club_name;
		}

		// エンブレム.
		if ( null != e_EmblemObj ) {
			GameCommonManager.SetEmblemItemImage(
					e_EmblemObj, 
					invite.mTeacherUser.emblem_item_id
			);
		}

		// 国籍.
		if ( null != e_NationalityObj ) {
			GameCommonManager.SetNationalityImage(
					e_NationalityObj, 
					invite.mTeacherUser.nationality_id
			);
		}

		// 師匠弟子数.
		if ( null != e_TeacherPanelText[(int)TeacherType.DISCIPLE] ) {
			// Shows InviteManager.mStudentCount, the value stored by the last GetTeacherDisciples
			// reply.
			e_TeacherPanelText[(int)TeacherType.DISCIPLE].text = invite.mStudentCount.ToString();
		}

		// 称号所有者
		if ( null != e_TeacherPanelText[(int)TeacherType.ACHIEVEMENT] )
		{
			NickNameData		nick;

			// If no nickname is found for nickname_id, the panel text is left unchanged.
			nick = NickNameDataManager.Get( invite.mTeacherUser.nickname_id );
			if ( null != nick )
			{
				e_TeacherPanelText[(int)TeacherType.ACHIEVEMENT].text = StringUtility.Format(
								TextDataManager.Change("MSG_CLUBINFO_T_TITLENAME"), nick.text );
			}
		}

		// 出身地
		if ( null != e_TeacherPanelText[(int)TeacherType.HOMETOWN] ) 
		{
			HometownData	data;

			data = DataBase.ManagerBase<
					HometownDataManager,
					HometownData
					>.Get( invite.mTeacherUser.hometown_id );
			if ( null != data ) 
			{
				// The hometown name is inserted into the MSG_CLUBINFO_T_HOMENAME format; an
				// unknown hometown_id leaves the old text.
				e_TeacherPanelText[(int)TeacherType.HOMETOWN].text = StringUtility.Format(
								TextDataManager.Change("MSG_CLUBINFO_T_HOMENAME"), data.name );
			}
		}

		// 同盟名
		if ( null != e_TeacherPanelText[(int)TeacherType.UNION] ) {
			// guild_name is formatted as it is, with no lookup.
			e_TeacherPanelText[(int)TeacherType.UNION].text = StringUtility.Format( 
				TextDataManager.Change("MSG_CLUBINFO_T_UNIONTEAMNAME"), invite.mTeacherUser.guild_name);
		}

		// 最終プレイ日時.
		if ( null != e_TeacherPanelText[(int)TeacherType.LOGIN] )
		{
			DateTime	date;

			// played_at is parsed as a DateTime and converted to local time; the date and the time
			// are formatted separately and both passed to one format key.
			date = LocalTimeZone.ConvertToLocalTime( DateTime.Parse( invite.mTeacherUser.played_at ) );

			// 最終プレイ日文字列.
			string	dump = date.ToString( GameCommonManager.GetYMD( GameCommonManager.YMDType.NORMAL ) );

			// 最終プレイ時間文字列.
			string 	time_str = date.ToString( GameCommonManager.GetHMS(false) );

			e_TeacherPanelText[(int)TeacherType.LOGIN].text = StringUtility.Format(
							TextDataManager.Change("MSG_CLUBINFO_T_FINALPLAY_NUM"), dump, time_str );
		}

		// 挨拶文
		if ( null != e_TeacherPanelText[(int)TeacherType.GREETING] )
		{
			ClubPhraseData cp;

			cp = DataBase.ManagerBase<ClubPhraseDataManager,
					ClubPhraseData>.Get(invite.mTeacherUser.club_phrase_id);

			if ( null != cp )
			{
				e_TeacherPanelText[(int)TeacherType.GREETING].text = StringUtility.Format(
								TextDataManager.Change("MSG_COMMON_T_SALUTATIONNUM"), cp.phrase);
			}
		}

		// レベル.
		if ( null != e_LevelText ) {
			e_LevelText.text = invite.mTeacherUser.level.ToString();
		}

		// 師匠の最後の声援履歴.
		if ( null != e_CheerHistoryText ) {
			// Without a cheer history the NOTYET text is shown instead of a time.
			if ( null != invite.mCheeringHistory ) 
			{
				DateTime	date;

				date = LocalTimeZone.ConvertToLocalTime(
							DateTime.Parse( invite.mCheeringHistory.cheer_time )
						);

				// 声援日時文字列.
				string	dump = date.ToString( GameCommonManager.GetYMD( GameCommonManager.YMDType.NORMAL ) );

				// 声援時間文字列.
				string 	time_str = date.ToString( GameCommonManager.GetHMS(false) );

				e_CheerHistoryText.text = StringUtility.Format(
							TextDataManager.Change("MSG_SUPPORTLOG_T_TIME"), dump, time_str );
			} else {
				e_CheerHistoryText.text = TextDataManager.Change("MSG_SUPPORTLOG_T_NOTYET");
			}
		}

		// 弟子報酬条件.
		if( 0 == DataBase.ManagerBase<TeacherAwardDataManager,
				TeacherAwardData>.Count ) {
			DataBase.ManagerBase<TeacherAwardDataManager,
					TeacherAwardData>.Instance.Load(-1);
		}

		TeacherAwardData	award;

		// The award is chosen by the local player's own level, not by the teacher's level.
		award = TeacherAwardDataManager.GetDiscipleAward( GameStateManager.mUserData.mValue.level );

		if( null != award ) 
		{
			// 弟子報酬.
			if ( null != e_RewardPanelText[(int)RewardType.CONTITIONS] ) {
				e_RewardPanelText[(int)RewardType.CONTITIONS].text = StringUtility.Format(
								TextDataManager.Change("MSG_FOLLOWINFO_T_TEXT5"), award.award_value );
			}

			// Both bases are hidden first so that only the one matching the reward type is shown
			// afterwards.
			if( null != e_ItemBase )
			{
				e_ItemBase.SetActive( false );
			}
			if( null != e_PlayerBase )
			{
				e_PlayerBase.SetActive( false );
			}

			// Defaults used when no entry matches: the reward text then formats an empty name with
			// a count of 0.
			string	itemname = string.Empty;
			int		itemnum = 0;

			// Only the first entry of the award's item list is shown.
			if( null != award.m_TeacherAwardItemList && 0 < award.m_TeacherAwardItemList.Count )
			{
				int		targettype = award.m_TeacherAwardItemList[0].target_type;
				int		target = award.m_TeacherAwardItemList[0].target_value;

				if( GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue == targettype )
				{
					// The item id passes through the substitution table before lookup. The image
					// below uses the same substituted id.
					int		itemid = SubstituteItemDataManager.Substitute(target, true);
					ItemData	itemdata = DataBase.ManagerBase<ItemDataManager,
													ItemData>.Get(itemid);

					// Name and count are set only when the item is found, but the item base and
					// image below are shown either way.
					if( null != itemdata ) 
					{
						itemname = itemdata.name;
						itemnum = award.m_TeacherAwardItemList[0].cnt;
					}

					if( null != e_ItemBase )
					{
						e_ItemBase.SetActive( true );
					}

					if ( null != e_ItemObj ) {
						GameCommonManager.SetItemImage( e_ItemObj, itemid );
					}
				}
				else if( GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue == targettype ) 
				{
					// The footballer id is substituted before both the name lookup and the avatar
					// render, so both use the same id.
					int						footballerid = SubstituteFootballerDataManager.Substitute(target, true);
					CommonFootballerData	commondata = DataBase.ManagerBase<PcFootballerDataManager,
															PcFootballerData>.Get(footballerid);

					if( null != commondata ) 
					{
						itemname = commondata.name;
						itemnum = award.m_TeacherAwardItemList[0].cnt;
					}

					if( null != e_PlayerBase )
					{
						e_PlayerBase.SetActive( true );
					}
					// Started even when commondata is null; CreateAvatarImage then renders
					// footballer id 1 instead.
					StartCoroutine( CreateAvatarImage( footballerid ) );
				} 
				else if( GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue == targettype ) 
				{
					// Here target is a MaxFootballerData id, resolved to its pc_footballer_id and
					// then substituted.
					MaxFootballerData	maxfootballerdata = MaxFootballerDataManager.Get(target);

					if( null != maxfootballerdata ) 
					{
						int						footballerid = SubstituteFootballerDataManager.Substitute(
																			maxfootballerdata.pc_footballer_id, true);
						CommonFootballerData	commondata = DataBase.ManagerBase<PcFootballerDataManager,
															PcFootballerData>.Get(footballerid);

						if( null != commondata ) 
						{
							itemname = commondata.name;
							itemnum = award.m_TeacherAwardItemList[0].cnt;

							// Unlike the PC footballer branch, the base and the avatar appear only
							// when the footballer data is found.
							if( null != e_PlayerBase )
							{
								e_PlayerBase.SetActive( true );
							}

							StartCoroutine( CreateAvatarImage( footballerid ) );
						}
					}
				}
			}

			if ( null != e_RewardPanelText[(int)RewardType.REWARD] ) {
				e_RewardPanelText[(int)RewardType.REWARD].text = StringUtility.Format( 
								TextDataManager.Change("MSG_COMMON_T_ITEMNAME_NUM"), itemname, itemnum );
			}
		}
		else
		{
			// With no award for this level both reward texts are cleared.
			if ( null != e_RewardPanelText[(int)RewardType.CONTITIONS] ) {
				e_RewardPanelText[(int)RewardType.CONTITIONS].text = string.Empty;
			}
			if ( null != e_RewardPanelText[(int)RewardType.REWARD] ) {
				e_RewardPanelText[(int)RewardType.REWARD].text = string.Empty;
			}
		}
	}

	//------------------------------------------------------------------
	/*!
	@brief		弟子解除確認ダイアログ
	*/
	void procCancelDiscipleDialog()
	{
		InviteManager	invite = InviteManager.Instance;

		// Reads mTeacherUser directly, so this needs a teacher to be set.
		string	message = StringUtility.Format(TextDataManager.Change("MSG_FOLLOWINFO_D_UNFOLLOW"),
										invite.mTeacherUser.club_name);

		DialogManager.mInstance.CallAppliDialogBase(
			message,						// 本文
			BaseDialog.ButtonType.YesNoClose,	// ボタンタイプ
			delegate(Dialog dialog, int result)
			{
				// Only Yes sends the request; No and Close just dismiss. The reply reaches
				// callbackMessage under CancelDisciples.
				if( (int)BaseDialog.Result.Yes == result ) 
				{
					Network.MessageCancelDisciples	message2 = 
								new Network.MessageCancelDisciples(
										callbackMessage,
										invite.mTeacherUser.user_id );
					message2.Send();
				}
			},
			true,
			null,
			false
		);
	}

	//------------------------------------------------------------------
	/*!
	@brief		弟子解除完了ダイアログ
	*/
	void procCancelDiscipleAfterDialog()
	{
		// The key is formatted with no arguments.
		string	message = StringUtility.Format(TextDataManager.Change("MSG_FOLLOWINFO_D_UNFOLLOW_COMPLETE"));

		DialogManager.mInstance.CallAppliDialogBase(
			message,						// 本文
			BaseDialog.ButtonType.Ok,	// ボタンタイプ
			delegate(Dialog dialog, int result)
			{
				// Runs for any result, since only an Ok button is offered; the reply refreshes
				// InviteManager and triggers changeWindow in callbackMessage.
				Network.MessageGetTeacherDisciples	message2 = new Network.MessageGetTeacherDisciples(
										callbackMessage,
										1,
										SceneDefine.m_MasterCheckList[16] );
				message2.Send();
			},
			true,
			null,
			false
		);
	}

	//------------------------------------------------------------------
	/*!
	@brief		フレンド申請ダイアログ
	*/
	void procFriendDialog()
	{
		InviteManager	invite = InviteManager.Instance;

		// Reads mTeacherUser directly, so a teacher must be set.
		string	message = StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST01"),
										invite.mTeacherUser.club_name);

		DialogManager.mInstance.CallAppliDialogBase(
			message,						// 本文
			BaseDialog.ButtonType.YesNoClose,	// ボタンタイプ
			delegate(Dialog dialog, int result)
			{
				// On Yes, a friendship request for the teacher's user_id is sent; success and the
				// known error statuses are handled in callbackMessage.
				if( (int)BaseDialog.Result.Yes == result ) 
				{
					Network.MessageProposeFriendships	message2 = 
								new Network.MessageProposeFriendships(
										callbackMessage,
										invite.mTeacherUser.user_id );
					message2.Send();
				}
			},
			true,
			null,
			false
		);
	}

	//------------------------------------------------------------------
	/*!
	@brief		フレンド申請完了ダイアログ
	*/
	void procFriendAfterDialog()
	{
		InviteManager	invite = InviteManager.Instance;

		// Same club name as the request dialog, read again from InviteManager.
		string	message = StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST02"),
										invite.mTeacherUser.club_name);

		DialogManager.mInstance.CallAppliDialogBase(
			message,						// 本文
			BaseDialog.ButtonType.Ok,	// ボタンタイプ
			delegate(Dialog dialog, int result)
			{
			},
			true,
			null,
			false
		);
	}

	// アバターイメージ作成
	IEnumerator CreateAvatarImage(int player_id)
	{
		// Runs as a coroutine started from setParam; it only queues a render request, and the
		// texture arrives later in SetFaceImage.
		CommonFootballerData		data = DataBase.ManagerBase<PcFootballerDataManager,
													PcFootballerData>.Get(player_id);

		// 見つからなかったら鹿王院.
		if( null == data ) 
		{
			// Falls back to footballer id 1 when player_id is not found.
			data = DataBase.ManagerBase<PcFootballerDataManager,
											PcFootballerData>.Get(1);
		}

		// Person data comes from the footballer; the uniform comes from a freshly constructed
		// UniformAvatarInfomation plus the position.
		PlayerAvatar.AvatarInfomation	info = new PlayerAvatar.AvatarInfomation();
		info.SetInfomation(data.GetPersonAvatarInfomation());
		UniformAvatarInfomation	uniforminfo = new UniformAvatarInfomation();
		info.SetInfomation( uniforminfo , data.position_id);

		// The shirt number follows position: FW 9, MF 7, DF 5, GK 1; any other position keeps the
		// default.
		switch( data.position_id )
		{
		case Player.category.FW:
			info.uniformNumber = 9;
			break;
		case Player.category.MF:
			info.uniformNumber = 7;
			break;
		case Player.category.DF:
			info.uniformNumber = 5;
			break;
		case Player.category.GK:
			info.uniformNumber = 1;
			break;
		}

		// Destroying the old avatar first keeps m_avatar the only one alive when setParam is run
		// again.
		if ( null != m_avatar ) 
		{
			GameObject.Destroy( m_avatar.gameObject );
			m_avatar = null;
		}
		m_avatar = PlayerAvatar.AvatarController.Create( info , true , false );
		m_avatar.transform.SetParent( transform , false );
		m_avatar.PlayAnimation( PlayerAvatar.AnimationId.F_Halfspeed , PlayMode.StopSameLayer );
		m_avatar.gameObject.name = data.name;
		// Hidden and moved below the parent, since only the rendered texture is shown.
		m_avatar.SetVisible( false );

		Transform			avatarTransform;


		avatarTransform = m_avatar.GetComponent<Transform>();
		avatarTransform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);


		RenderPlayer.RenderSetting		rendersetting;

		// Pose StatusStandA sampled halfway through (0.5), SHOP_ICON camera, 256 size texture.
		rendersetting = new RenderPlayer.RenderSetting();
		rendersetting.mMotion = "StatusStandA";
		rendersetting.mMotionNormalizedTime = 0.5f;
		rendersetting.mCameraType = RenderPlayer.CameraType.SHOP_ICON;
		rendersetting.mSize = RenderPlayer.ResolutionSize.SIZE_256;

		// SetFaceImage is called with the result; LAST priority places this request at the lowest
		// priority.
		RenderPlayer.mInstance.RenderRequest( 
								m_avatar,
								rendersetting,
								SetFaceImage,
								false,
								RenderPlayer.Priority.LAST
			);

		// Yields once after queuing, so the coroutine ends before the render finishes.
		yield return true;
	}

	void SetFaceImage( Texture2D texture )
	{
		if ( null != e_PlayerImage )
		{
			e_PlayerImage.gameObject.SetActive( true );
			// The previous texture is unloaded before being replaced, so repeated renders do not
			// keep old textures.
			if ( null != e_PlayerImage.texture ) {
				Resources.UnloadAsset( e_PlayerImage.texture );
			}
			e_PlayerImage.texture = texture;
		}
		
		// The avatar is only needed for rendering, so it is cleaned and destroyed here and
		// m_avatar returns to null.
		if( null != m_avatar )
		{
			m_avatar.CleanAvatar( PlayerAvatar.AvatarController.AccessFlag.Normal );
			GameObject.Destroy( m_avatar.gameObject );
			m_avatar = null;
		}
	}

	//------------------------------------------------------------------
	/*!
	@brief		画面遷移を呼ぶ
	*/
	void changeWindow()
	{
		// Without e_InviteScene the refreshed data is stored but no transition starts.
		if ( null != e_InviteScene )
		{
			e_InviteScene.ChangeWindowStart();
		}
	}

	//-------------------------------------------------------------
	/**
	 * @brief		メッセージデリゲート.
	 * @param		message		メッセージインスタンス.
	 * @return		メッセージ処理を行ったならtrueを返す.
	 */
	private bool callbackMessage(Core.NetworkMessage message)	//!< メッセージデリゲートが使用されるメソッドに登録する
	{
		// Stays false for unhandled APIs, failures and unlisted statuses, so the caller sees those
		// as not processed here.
		bool ret = false;	// 処理したフラグ.

		// 招待リスト情報.
		InviteManager	invite = InviteManager.Instance;

		switch ( message.Api ) {

			////////////
			// 弟子解除.
			////////////
			case Common.ApiType.CancelDisciples:	{	// 弟子解除.

					// The cast matches the Api value, since each case is reached only for its own
					// message type.
					Network.MessageCancelDisciples	recvmessage = (Network.MessageCancelDisciples)message;

					// 見つかった場合.
					if ( true == recvmessage.IsSuccess ) {

						// 弟子解除完了ダイアログ
						procCancelDiscipleAfterDialog();

						ret = true;

					}
				}
				break;
			
			//////////////
			// フレンド申請.
			//////////////
			case Common.ApiType.ProposeFriendships:	{	// フレンド申請.

					Network.MessageProposeFriendships	recvmessage = (Network.MessageProposeFriendships)message;

					// 見つかった場合.
					if ( true == recvmessage.IsSuccess ) {

						// フレンド申請完了ダイアログ
						procFriendAfterDialog();

						ret = true;

					} else {
						
						// Each listed status shows its own Ok dialog and counts as handled; any
						// other status returns false.
						switch( recvmessage.Status )
						{
							// フレンド関係が存在しているエラー
							case Network.StatusCode.ALREADY_FRIEND:
								ret = true;
								string message1 = StringUtility.Format(
														TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST03_2"),
														invite.mTeacherUser.club_name );

								DialogManager.mInstance.CallAppliDialogBase(
									message1,				// 本文
									BaseDialog.ButtonType.Ok,	// ボタンタイプ
									null,
									true,
									null,
									false
								);

								break;
							
							// フレンド申請済.
							case Network.StatusCode.ALREADY_INVITED:
								ret = true;
								string message2 = StringUtility.Format(
														TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST08"),
														invite.mTeacherUser.club_name );

								DialogManager.mInstance.CallAppliDialogBase(
									message2,				// 本文
									BaseDialog.ButtonType.Ok,	// ボタンタイプ
									null,
									true,
									null,
									false
								);

								break;
							
							// 自分がフレンド登録できる最大数に達している.
							case Network.StatusCode.INVITER_REACHED_MAX_NUM_FRIEND:
								ret = true;
								// The max-friend messages take no club name, unlike the two cases
								// above.
								string message3 = StringUtility.Format(
														TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST04")
																	);

								DialogManager.mInstance.CallAppliDialogBase(
									message3,				// 本文
									BaseDialog.ButtonType.Ok,	// ボタンタイプ
									null,
									true,
									null,
									false
								);

								break;
							
							// 相手がフレンド登録できる最大数に達している.
							case Network.StatusCode.TARGET_REACHED_MAX_NUM_FRIEND:
								ret = true;
								string message4 = StringUtility.Format(
														TextDataManager.Change("MSG_COMMON_D_FRIENDREQUEST05")
																	);

								DialogManager.mInstance.CallAppliDialogBase(
									message4,				// 本文
									BaseDialog.ButtonType.Ok,	// ボタンタイプ
									null,
									true,
									null,
									false
								);

								break;
						}
					}
				}
				break;

			////////////////
			// 弟子リスト取得.
			////////////////
			case Common.ApiType.GetTeacherDisciples: 	{	// 弟子リスト取得.

					Network.MessageGetTeacherDisciples	recvmessage = (Network.MessageGetTeacherDisciples)message;

					// On success every field is copied into InviteManager before changeWindow, so
					// the next screen reads the new values; a failed reply changes nothing.
					if ( true == recvmessage.IsSuccess ) 
					{
						// 円陣興行、再興行時間.
						invite.mReStudiedTime = recvmessage.mReStudiedTime;

						// 師匠.
						invite.mTeacherUser = recvmessage.mTeacherUser;

						// 弟子の総数.
						invite.mStudentCount = recvmessage.mStudentCount;

						// 最後の声援履歴.
						invite.mCheeringHistory = recvmessage.mCheeringHistory;

						// 弟子のリスト.
						invite.mStudentUsers = recvmessage.mStudentUsers;

						// 弟子の卒業した総数.
						invite.mStudentGraduateCount = recvmessage.mStudentGraduateCount;

						// 弟子の総数.
						invite.mStudentTotalCount = recvmessage.mStudentTotalCount;

						// 円陣興行待ち時間.
						invite.mSpreadTime = recvmessage.mSpreadTime;

						// 画面遷移を呼ぶ.
						changeWindow();

						ret = true; // 処理をしました.
					}
				}
				break;
			}

		// true only for the successful or specially handled cases set above.
		return ret;
	}
}
