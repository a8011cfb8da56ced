/*
 * Holds one shared messenger that sends club (guild) API requests and caches whatever the server
 * sends back. Each public request method records the API in mCommand, builds a message object
 * bound to one of the private callbacks, sends it, and sets m_connect to true. When the reply
 * arrives, the callback stores mStatusCode, copies reply data into the public properties, clears
 * m_connect and returns true if it handled the reply. Callers can use IsConnect to see whether a
 * reply is still pending, then read mStatusCode and the cached properties. The remaining helpers
 * use cup schedule master data and the current time to work out the current cup day, whether a
 * break is running, and how long remains.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

/*
 * @class UnionMessenger
 * @brief クラブ通信メッセジ管理
 */
namespace UnionClient
{
	/// <summary>
	/// Every request method overwrites mCommand and m_connect, so only one request's state is
	/// tracked at a time. If a second request is sent before the first callback runs, mCommand
	/// names the later API.
	/// </summary>
	public class UnionMessenger
	{
		/// <summary>
		/// Cast to int and sent as the filter argument of GetGuildBoxItems. The values run from 0
		/// for NONE through 4 for ALL_FOOTBALLER, and NUM is 5.
		/// </summary>
		public enum GUILD_BOX_FILTER_TYPE : int {
			NONE = 0,
			ALL,
			ITEM, 
			PC_FOOTBALLER,
			ALL_FOOTBALLER,
			NUM, 
		}
		
		/// <summary>
		/// Cast to int and sent as the type argument of GetGuildBoxHistories, where RECIEVE is 1
		/// and SEND is 2.
		/// </summary>
		public enum GUILD_BOX_HISTORY_TYPE : int {
			NONE = 0,
			RECIEVE,
			SEND, 
			NUM,
		}

		/// <summary>
		/// Cast to int? and passed as the mode of GetGuildCandidates, where FREE_SEARCH is 0 and
		/// SCOUT is 1.
		/// </summary>
		public enum UnionSearchMode {
			FREE_SEARCH = 0,
			SCOUT,
		}
		
		// クラブ通信メッセージ
		public Common.ApiType mCommand      { get; private set; }       // 通信を行ったメッセージ
		/// <summary>
		/// Each callback assigns this from message.Status before checking anything else, so after a
		/// failed request it still holds the failure code. It is BEFORE_SEND until the first reply
		/// arrives.
		/// </summary>
		public StatusCode mStatusCode   { get; private set; }       // ステータスコード（成功時、エラー時問わす最後の結果）

		/// <summary>
		/// Set to true by callbackGetGuild when the reply carries a version list. MasterDownload
		/// reads this flag and clears it.
		/// </summary>
		public bool mMasterDownload { get; private set; }

		/// <summary>
		/// Pending flag. It is true from the moment a request is sent until its callback runs, and
		/// IsConnect also drops it while an error dialog is shown.
		/// </summary>
		private bool       m_connect      = false;
		/// <summary>
		/// Set to true by several callbacks when the status is GUILD_NOT_BELONG. Other handled
		/// error statuses set it back to false, and init resets it to false.
		/// </summary>
		public  bool       mNotBelong     { get; private set; }       // クラブ所属していない

		/// <summary>
		/// Replaced only when a GetGuild reply contains a guild. SaveGuild writes its merged fields
		/// into this object in place, and the accept and forced-withdraw callbacks adjust its
		/// member count.
		/// </summary>
		public  Guild      mGuild              { get; private set; }
		public  int        mGuildInvitingCount { get; private set; }
		/// <summary>
		/// Copied from every successful GetGuild reply without a null check, so a reply without a
		/// current cup clears it to null.
		/// </summary>
		public int?        mCurrentGuildCupScheduleId { get; private set; }
		public GuildCupResult mCurrentGuildCupResult { get; private set; }

		/// <summary>
		/// The member, inviting and invited lists below are replaced only when a reply carries a
		/// non-null list, so an empty-handed reply keeps the previous list.
		/// </summary>
		public  List<GuildMember> mGuildMembers        { get; private set; }
		public  List<GuildMember> mGuildInviting       { get; private set; }
		public  List<GuildMember> mGuildInvited        { get; private set; }
	
		/// <summary>
		/// Unlike most lists here, callbackGetGuildCandidates assigns this even when the reply list
		/// is null. SearchInit clears it.
		/// </summary>
		public  List<Guild>       mGuildJoinCandidates { get; private set; }
		public  List<GuildScoutUser> mGuildScoutCandidates { get; private set; }
		public  List<GuildStatus> mGuildStatuses       { get; private set; }
		/// <summary>
		/// GetGuildUserProposals and GuildScoutConditionSetting overwrite this even with null, and
		/// WithdrawGuildScoutConditionSetting clears it.
		/// </summary>
		public  GuildScoutUser    mGuildScoutUser      { get; private set; }

		/// <summary>
		/// Kept sorted by each item's master-data seq, ascending; see callbackGetGuildItemStacks.
		/// </summary>
		public  List<GuildItemStack> mGuildItemStacks    { get; private set; }

		public  List<GuildGetAchievement> mGuildGetAchievements    { get; private set; }
		public  List<GuildAchievementStatus> mGuildAchievementStatuses    { get; private set; }

		/// <summary>
		/// Notices are kept in two sets, one for the user's own club and one for another club.
		/// GetGuild and GetGuildNotices pick the set by guild id.
		/// </summary>
		public  List<GuildNotice> mGuildNoticeMy { get; private set; }
		public  int mNoticeTotalCountMy { get; private set; }
		
		public  List<GuildNotice> mGuildNoticeOther { get; private set; }
		public  int mNoticeTotalCountOther { get; private set; }
		
		/// <summary>
		/// The guild id last passed to GetGuildAchievements or GetGuildNotices, where null means
		/// the user's own club. callbackGetGuildNotices and IsMyGuildData read it.
		/// </summary>
		private int? m_get_guild_notice_guild_id = null;


        /// <summary>
        /// A merged copy of the club settings built by SaveGuild. On a successful reply it is
        /// written into mGuild and then set to null.
        /// </summary>
        private Guild             m_guild_temp = null;

        public List<Gift> mGifts { get; private set; }
        public List<GuildBox> mItems { get; private set; }
        /// <summary>
        /// Taken from each successful GetGuildBoxItems reply, even when that reply's item list is
        /// null and mItems keeps its old contents.
        /// </summary>
        public int mBoxItemTotalCount { get; private set; }
        /// <summary>
        /// Replaced by a successful ReceiveGuildBoxItem reply that carries footballers, keyed by
        /// the long ids from that reply.
        /// </summary>
        public Dictionary<long, OwnedFootballerData> mOwnedFootballers { get; private set; }
        public List<TeamData> mUserTeams { get; private set; }
        /// <summary>
        /// The paging values below come from the last successful GetGuildBoxHistories reply, and
        /// init resets them to 0.
        /// </summary>
        public int mNowPage { get; private set; }
        public int mMaxPage { get; private set; }
        public int mCountPerPage { get; private set; }

        public List<UserBoxHistory> mUserBoxHistories { get; private set; }
        
        /// <summary>
        /// The user's own entry in mCurrentGuildCupResult, recomputed by SearchMineGuildCupMember.
        /// It is null when the user is not found.
        /// </summary>
        public GuildCupMember mMineGuildCupMember { get; private set; }
        
        /// <summary>
        /// Stored by GetGuildCupResults when the request is sent, so it holds the requested
        /// schedule whether or not the reply succeeds.
        /// </summary>
        public int mScheduleId { get; private set; }
        /// <summary>
        /// Past-cup result from GetGuildCupResults, kept apart from mCurrentGuildCupResult. A
        /// GUILD_CUP_SCHEDULE_NOT_FOUND reply leaves it unchanged, and init does not clear it.
        /// </summary>
        public GuildCupResult mGuildCupResult { get; private set; }

        /// <summary>
        /// Set only through SetScoutGuildData; no network reply writes it.
        /// </summary>
        public Guild mScoutGuildData { get; private set; }

		private static UnionMessenger m_instance = null;
		
		/// <summary>
		/// The user id passed to ForcedWithdrawGuilds. The callback uses it to find the member to
		/// remove, because the reply itself is not read for an id.
		/// </summary>
		private int m_forcedWithdrawUserId = 0;

		private int m_guildJoinUserId = 0;

		/// <summary>
		/// Stored by SetFreeForcusPanel and reset to 0 by init.
		/// </summary>
		public int mFreeForcusPanel  { get; private set; }

		/// @brief インスタンス取得
		public static UnionMessenger Instance
		{
			// Created on first access. After DestroyInstance, the next access builds a fresh
			// object with every cache empty and mStatusCode back at BEFORE_SEND.
			get
			{
				// インスタンスが無ければ生成
				if( m_instance == null )
				{
					m_instance = new UnionMessenger();
				}

				return m_instance;
			}
		}
		
		/// @brief インスタンスが存在しているか
		public static bool IsInstance
		{
			// Lets callers check whether a messenger exists without creating one the way Instance
			// does.
			get { return ( m_instance != null ) ? true : false ; }
		}

		/// @brief インスタンスの破棄
		public static void DestroyInstance()
		{
			// Only drops the static reference, so the next Instance access constructs a new
			// messenger and all cached club data is lost.
			if( m_instance != null )
			{
				m_instance = null;
			}
		}

		/// @brief コンストラクタ
		public UnionMessenger()
		{
			// BEFORE_SEND marks that no reply has been received yet.
			mStatusCode = StatusCode.BEFORE_SEND;
			m_connect = false;
			init();
		}

		/// @brief 初期化
		private void init()
		{
			// Resets every cached club field to null or 0. It leaves mCommand, mStatusCode,
			// m_connect, mMasterDownload, mGuildCupResult and m_get_guild_notice_guild_id as they
			// were, so GetGuild can call it without losing request state.
			mNotBelong       = false;
			mGuild           = null;
			mGuildInvitingCount = 0;
			mCurrentGuildCupResult = null;
			mCurrentGuildCupScheduleId = null;
			mGuildMembers    = null;
			mGuildInviting   = null;
			mGuildInvited    = null;
			mGuildJoinCandidates = null;
			mGuildScoutCandidates = null;
			mGuildStatuses   = null;
			mGuildScoutUser  = null;
			mGuildItemStacks = null;
			mGuildGetAchievements = null;
			mGuildAchievementStatuses = null;
			mGuildNoticeMy = null;
			mNoticeTotalCountMy = 0;
			mGuildNoticeOther = null;
			mNoticeTotalCountOther = 0;
            m_guild_temp = null;
            mGifts = null;
            mItems = null;
            mBoxItemTotalCount = 0;
            mOwnedFootballers = null;
            mUserTeams = null;
            mNowPage = 0;
            mMaxPage = 0;
            mCountPerPage = 0;
            mScheduleId = 0;
            mMineGuildCupMember = null;
            mScoutGuildData = null;
            m_forcedWithdrawUserId = 0;
            m_guildJoinUserId = 0;
            mFreeForcusPanel = 0;
		}

		// validate
		public bool IsConnect()
		{
			// When an error dialog is up, the pending flag is dropped and false is returned,
			// whether or not the callback has run.
			if (m_connect && DialogManager.mInstance.IsExistErrorDialog)
				m_connect = false;
			return m_connect;
		}

        /// <summary>
        /// Clears both the club and the user candidate lists before a new search. SearchUserInit
        /// below clears only the user list.
        /// </summary>
        public void SearchInit() {
            mGuildJoinCandidates = null;
            mGuildScoutCandidates = null;
        }

        public void SearchUserInit() {
            mGuildScoutCandidates = null;
        }
		
		#region POST

		/// @brief クラブ作成
		public void GuildSignUp(string name, int nationality_id, int language_id, int stance_id, string comment, string chat_room_id)
		{
			// Sends a club creation request. The caller supplies only the name, nationality,
			// language, stance, comment and chat room id.
			mCommand = Common.ApiType.GuildSignUp;

            // The emblem and all ten uniform item ids come from game constants, not from the
            // arguments, so every new club starts with the configured default field and keeper
            // kit.
            int emblem = GameConstantDataManager.Get("INIT_GUILD_EMBLEM_ITEM_ID").intValue;

            FieldGuildUniformItems field = new FieldGuildUniformItems();
            field.shirt_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_FIELD_SHIRT_ITEM_ID").intValue ;
            field.pants_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_FIELD_PANTS_ITEM_ID").intValue ;
            field.socks_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_FIELD_SOCKS_ITEM_ID").intValue ;
            field.shoes_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_FIELD_SHOES_ITEM_ID").intValue ;
            field.gloves_guild_item_id = GameConstantDataManager.Get("INIT_GUILD_FIELD_GLOVES_ITEM_ID").intValue;
            
            KeeperGuildUniformItems keeper = new KeeperGuildUniformItems();
            keeper.shirt_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_KEEPER_SHIRT_ITEM_ID").intValue ;
            keeper.pants_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_KEEPER_PANTS_ITEM_ID").intValue ;
            keeper.socks_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_KEEPER_SOCKS_ITEM_ID").intValue ;
            keeper.shoes_guild_item_id  = GameConstantDataManager.Get("INIT_GUILD_KEEPER_SHOES_ITEM_ID").intValue ;
            keeper.gloves_guild_item_id = GameConstantDataManager.Get("INIT_GUILD_KEEPER_GLOVES_ITEM_ID").intValue;


            new MessageGuildSignUp(callbackGuildSignUp, name, field, keeper, nationality_id, language_id, emblem, stance_id, comment, chat_room_id).Send();

			m_connect = true;
		}
		
		/// <summary>
		/// Returns true on success, and also on GUILD_ALREADY_BELONGS, which additionally marks the
		/// user as belonging. Any other failure returns false, with the code left in mStatusCode.
		/// </summary>
		private bool callbackGuildSignUp(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;

			// The status is stored before the Api check, so even a reply for another API updates
			// mStatusCode.
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GuildSignUp)
			{
				if (message.IsSuccess == true)
				{
					ret = true;
				}
				else if(( message.Status == StatusCode.GUILD_ALREADY_BELONGS ))
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ情報取得
		public void GetGuild(int? guild_id = null)
		{
			// A null guild_id asks for the user's own club. In that case init first wipes all
			// cached club data, so nothing from an earlier view survives if the reply omits it.
			mCommand = Common.ApiType.GetGuild;

            if (guild_id == null)
            {
                init();
            }

            // The master check list sent with the request comes from a fixed entry of
            // SceneDefine.m_MasterCheckList. The reply may then carry a VersionList, handled in
            // the callback.
            List<string> netMasterCheckList = SceneDefine.m_MasterCheckList[108];

            new MessageGetGuild(callbackGetGuild, guild_id, netMasterCheckList).Send();

			m_connect = true;
		}

		private bool callbackGetGuild(Core.NetworkMessage message)
		{
			bool ret = false;

			if (message == null)
				return ret;
			
			mStatusCode = message.Status;

			if (message.Api == Common.ApiType.GetGuild)
			{
				// The cast relies on the Api check above, which means this message was built as a
				// MessageGetGuild.
				MessageGetGuild GetGuildMes = (MessageGetGuild)message;

				if (message.IsSuccess == true) {

					// mGuild is only replaced with a non-null guild, so a reply without one keeps
					// the earlier value (null after init).
					if( GetGuildMes.mGuild != null ) {
						mGuild = GetGuildMes.mGuild;
					}
					
					// mGuildInvitingCount is taken from the reply here. callbackGetGuildUsers and
					// the accept and decline callbacks later set it from the inviting list's Count
					// instead.
					mGuildInvitingCount = GetGuildMes.mGuildInvitingCount;

					mCurrentGuildCupScheduleId = GetGuildMes.mCurrentGuildCupScheduleId;
					
					// The current cup result is replaced only when present, and the user's own
					// entry is searched again so mMineGuildCupMember matches the new result.
					if (GetGuildMes.mCurrentGuildCupResult != null)
					{
						mCurrentGuildCupResult = GetGuildMes.mCurrentGuildCupResult;
						SearchMineGuildCupMember();
					}


					if (GetGuildMes.mCurrentGuildCupResult != null)
					{
						mCurrentGuildCupResult = GetGuildMes.mCurrentGuildCupResult;
						SearchMineGuildCupMember();
					}

					//お知らせ
					if( GetGuildMes.mGuild == null || GetGuildMes.mGuild.guild_id == GameStateManager.mUserData.mValue.guild_id ) {
						if( GetGuildMes.mGuildNotice != null ) {
							mGuildNoticeMy = GetGuildMes.mGuildNotice;
						}
						mNoticeTotalCountMy = GetGuildMes.mTotalCount;
					} else {
						if( GetGuildMes.mGuildNotice != null ) {
							mGuildNoticeOther = GetGuildMes.mGuildNotice;
						}
						mNoticeTotalCountOther = GetGuildMes.mTotalCount;
					}

					
					ret = true;

					// A version list in the reply sets up all master data from it and raises
					// mMasterDownload, so MasterDownload can act once setup has succeeded.
					if (GetGuildMes.VersionList != null)
					{
						GameTotalDataManager.mInstance.SetupAll( GetGuildMes.VersionList, true );
						mMasterDownload = true;
					}

				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					// A user with no club is reported as handled (true), with mNotBelong set,
					// instead of as a failure.
					mNotBelong = true;
					ret = true;
				}
			}

			m_connect = false;

			return ret;
		}

		/// @brief クラブ情報更新
		public void SaveGuild( FieldGuildUniformItems field
									, KeeperGuildUniformItems keeper
									, int? nationality_id
									, int? language_id
									, int? emblem
									, int? stance
									, string comment
									, int? master_user_id
				                    , int? sub_master1_user_id
				                    , int? sub_master2_user_id)
		{

			// Builds m_guild_temp by taking each non-null argument and falling back to the current
			// mGuild value for each null one. mGuild must already be loaded unless every argument
			// is given. For example, passing only a comment copies all current settings plus the
			// new comment.
			mCommand = Common.ApiType.SaveGuild;
		
			m_guild_temp = new Guild();
			m_guild_temp.master_user_id = master_user_id != null ? (int)master_user_id : mGuild.master_user_id;
			m_guild_temp.sub_master1_user_id = sub_master1_user_id != null ? (int)sub_master1_user_id : mGuild.sub_master1_user_id;
			m_guild_temp.sub_master2_user_id = sub_master2_user_id != null ? (int)sub_master2_user_id : mGuild.sub_master2_user_id;
			m_guild_temp.field_guild_uniform_items = field != null ? field : mGuild.field_guild_uniform_items;
			m_guild_temp.keeper_guild_uniform_items = keeper != null ? keeper : mGuild.keeper_guild_uniform_items;
			m_guild_temp.nationality_id = nationality_id != null ? (int)nationality_id : mGuild.nationality_id;
			m_guild_temp.language_id = language_id != null ? (int)language_id : mGuild.language_id;
			m_guild_temp.guild_emblem_guild_item_id = emblem != null ? (int)emblem : mGuild.guild_emblem_guild_item_id;
			m_guild_temp.guild_stance_id = stance != null ? (int)stance : mGuild.guild_stance_id;
			m_guild_temp.guild_comment = comment != null ? comment : mGuild.guild_comment;


            // The request carries the raw nullable arguments, not the merged values in
            // m_guild_temp.
            new MessageSaveGuild(callbackSaveGuild, field, keeper, nationality_id, language_id, emblem, stance, comment, master_user_id, sub_master1_user_id, sub_master2_user_id).Send();

			m_connect = true;
		}
		
		private bool callbackSaveGuild(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.SaveGuild)
			{
				if (message.IsSuccess == true) {
					
					// Reconciles roles before applying. If the master changed, any sub-master slot
					// holding the new master is set to 0. For example, with master 10 and sub1 20,
					// saving master 20 makes sub1 0. If the master is unchanged but a sub slot now
					// holds the old master, the old holder of that slot becomes master; saving
					// sub1 10 makes the master 20.
					if( m_guild_temp.master_user_id != mGuild.master_user_id ) {
						if( m_guild_temp.sub_master1_user_id == m_guild_temp.master_user_id ) {
							m_guild_temp.sub_master1_user_id = 0;
						}
						if( m_guild_temp.sub_master2_user_id == m_guild_temp.master_user_id ) {
							m_guild_temp.sub_master2_user_id = 0;
						}
					} else {
						if( mGuild.master_user_id == m_guild_temp.sub_master1_user_id ) {
							m_guild_temp.master_user_id = mGuild.sub_master1_user_id;
						}
						if( mGuild.master_user_id == m_guild_temp.sub_master2_user_id ) {
							m_guild_temp.master_user_id = mGuild.sub_master2_user_id;
						}
					}


					//団長入れ替えメッセージ
					if( mGuild != null ) {
						if( m_guild_temp.master_user_id != mGuild.master_user_id ) { //団長
							callChatSendMemberChange("MSG_CHAT_T_MASTERIN",m_guild_temp.master_user_id);
						}
						if( m_guild_temp.sub_master1_user_id != mGuild.sub_master1_user_id ) { //副団長１
							callChatSendMemberChange("MSG_CHAT_T_SUBMASTERIN",m_guild_temp.sub_master1_user_id);
						}
						if( m_guild_temp.sub_master2_user_id != mGuild.sub_master2_user_id ) { //副団長２
							callChatSendMemberChange("MSG_CHAT_T_SUBMASTERIN",m_guild_temp.sub_master2_user_id);
						}
					}
					



					// Writes the merged settings into the existing mGuild object in place and then
					// discards the temporary copy.
					mGuild.master_user_id = m_guild_temp.master_user_id;
					mGuild.sub_master1_user_id = m_guild_temp.sub_master1_user_id;
					mGuild.sub_master2_user_id = m_guild_temp.sub_master2_user_id;
					mGuild.field_guild_uniform_items = m_guild_temp.field_guild_uniform_items;
					mGuild.keeper_guild_uniform_items = m_guild_temp.keeper_guild_uniform_items;
					mGuild.nationality_id = m_guild_temp.nationality_id;
					mGuild.language_id = m_guild_temp.language_id;
					mGuild.guild_emblem_guild_item_id = m_guild_temp.guild_emblem_guild_item_id;
					mGuild.guild_stance_id = m_guild_temp.guild_stance_id;
					mGuild.guild_comment = m_guild_temp.guild_comment;

					m_guild_temp = null;
					
					ret = true;
				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					mNotBelong = true;
					ret = true;
				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					// REQUIREMENTS is treated as handled (true), and the user is still counted as
					// belonging to a club.
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		//メンバー入れ替わりとメンバー脱退のチャットメッセージ
		private void callChatSendMemberChange(string msg_id_str, int user_id, bool sflag = true, bool lflag = false) {
			//見送り
		}
		
		/// @brief クラブユーザー情報取得
		public void GetGuildUsers(int? guild_id = null)
		{
			// Passes guild_id through unchanged, including null.
			mCommand = Common.ApiType.GetGuildUsers;
			
			new MessageGetGuildUsers(callbackGetGuildUsers, guild_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildUsers(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildUsers)
			{
				MessageGetGuildUsers GetGuildUsersMes = (MessageGetGuildUsers)message;

				if (message.IsSuccess == true) {

					if( GetGuildUsersMes.mGuildMembers != null ) {
						mGuildMembers = GetGuildUsersMes.mGuildMembers;
					}
					
					if( GetGuildUsersMes.mGuildInviting != null ) {
						mGuildInviting = GetGuildUsersMes.mGuildInviting;
						// The inviting count is recomputed from the returned list, replacing the
						// number GetGuild stored.
						mGuildInvitingCount = mGuildInviting.Count;
					}
					
					if( GetGuildUsersMes.mGuildInvited != null ) {
						mGuildInvited = GetGuildUsersMes.mGuildInvited;
					}
					
					ret = true;

				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					mNotBelong = true;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}
		
		/// @brief クラブ候補者取得
		public void GetGuildCandidates(int? cnt, int type, string value, UnionSearchMode mode, int? own_nationality)
		{
			mCommand = Common.ApiType.GetGuildCandidates;
			
			// The search mode enum is sent as its int value.
			new MessageGetGuildCandidates(callbackGetGuildCandidates, cnt, type, value, (int?)mode, own_nationality).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildCandidates(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildCandidates)
			{
				MessageGetGuildCandidates GetGuildCandidatesMes = (MessageGetGuildCandidates)message;
				
				if (message.IsSuccess == true) {

					// Assigned without a null check, so a successful reply with no list clears the
					// previous search results.
					mGuildJoinCandidates = GetGuildCandidatesMes.mGuildJoinCandidates;
					
					ret = true;

				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ参加申請
		public void ProposeGuildJoins(int guild_id, string comment)
		{
			mCommand = Common.ApiType.ProposeGuildJoins;
			
			new MessageProposeGuildJoins(callbackProposeGuildJoins, guild_id, comment).Send();
			
			m_connect = true;
		}
		
		private bool callbackProposeGuildJoins(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.ProposeGuildJoins)
			{
				MessageProposeGuildJoins ProposeGuildJoinsMes = (MessageProposeGuildJoins)message;

				if (message.IsSuccess == true) {
					
					// mGuildStatuses is updated only when the reply carries it. GUILD_NOT_FOUND
					// and GUILD_ALREADY_BELONGS are both returned as handled without touching the
					// list.
					if( ProposeGuildJoinsMes.mGuildStatuses != null ) {
						mGuildStatuses = ProposeGuildJoinsMes.mGuildStatuses;
					}
					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_NOT_FOUND ) )
				{
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ参加申請取下げ
		public void WithdrawGuildJoinProposals(int guild_id)
		{
			mCommand = Common.ApiType.WithdrawGuildJoinProposals;
			
			new MessageWithdrawGuildJoinProposals(callbackWithdrawGuildJoinProposals, guild_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackWithdrawGuildJoinProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.WithdrawGuildJoinProposals)
			{
				MessageWithdrawGuildJoinProposals WithdrawGuildJoinProposalsMes = (MessageWithdrawGuildJoinProposals)message;

				if (message.IsSuccess == true) {

					// A successful withdrawal refreshes mGuildStatuses from the reply.
					// GUILD_NOT_FOUND and GUILD_INCONSISTENT are accepted as handled without
					// changes.
					if( WithdrawGuildJoinProposalsMes.mGuildStatuses != null ) {
						mGuildStatuses = WithdrawGuildJoinProposalsMes.mGuildStatuses;
					}

					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_NOT_FOUND ) )
				{
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) ) 
				{
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ参加申請承認
		public void AcceptGuildJoinProposals(int user_id)
		{
			m_guildJoinUserId = user_id;
			mCommand = Common.ApiType.AcceptGuildJoinProposals;
			
			new MessageAcceptGuildJoinProposals(callbackAcceptGuildJoinProposals, user_id).Send();
			
			m_connect = true;
		}
		
		
		private bool callbackAcceptGuildJoinProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.AcceptGuildJoinProposals)
			{
				MessageAcceptGuildJoinProposals AcceptGuildJoinProposalsMes = (MessageAcceptGuildJoinProposals)message;
				
				if (message.IsSuccess == true) {
					
					// Only when the reply carries the refreshed inviting list are the inviting
					// count and mGuild's member count updated.
					if( AcceptGuildJoinProposalsMes.mGuildInviting != null ) {
						mGuildInviting = AcceptGuildJoinProposalsMes.mGuildInviting;
						mGuildInvitingCount = mGuildInviting.Count;

						// Adds the one accepted member to the member count, which
						// requires mGuild to be loaded. The count is not re-read from the server.
						mGuild.guild_member_count += 1;
					}
					
					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) )
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) )
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_LIMIT_JOIN ) )
				{
					mNotBelong = false;
					ret = true;
				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ参加申請拒否
		public void DeclineGuildJoinProposals(int user_id)
		{
			mCommand = Common.ApiType.DeclineGuildJoinProposals;
			
			new MessageDeclineGuildJoinProposals(callbackDeclineGuildJoinProposals, user_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackDeclineGuildJoinProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.DeclineGuildJoinProposals)
			{
				MessageDeclineGuildJoinProposals DeclineGuildJoinProposalsMes = (MessageDeclineGuildJoinProposals)message;

				if (message.IsSuccess == true) {
					
					// The declined applicant drops out of the refreshed inviting list, and the
					// count follows that list's length.
					if( DeclineGuildJoinProposalsMes.mGuildInviting != null ) {
						mGuildInviting = DeclineGuildJoinProposalsMes.mGuildInviting;
						mGuildInvitingCount = mGuildInviting.Count;
					}
					
					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) )
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) )
				{
					mNotBelong = false;
					ret = true;
				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブへの参加申請又は招待の一括取下げ 
		public void CancelGuildUsers()
		{
			// Sends a bulk cancel with no arguments. No cached data is changed; only mStatusCode
			// and the return value report the outcome.
			mCommand = Common.ApiType.CancelGuildUsers;
			
			new MessageCancelGuildUsers(callbackCancelGuildUsers).Send();
			
			m_connect = true;
		}

		private bool callbackCancelGuildUsers(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.CancelGuildUsers)
			{
				if (message.IsSuccess == true) {

					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}
		
		/// @brief クラブへの参加申請又は招待一覧
		public void GetGuildUserProposals(int type)
		{
			mCommand = Common.ApiType.GetGuildUserProposals;
			
			// type is sent as a plain int to select which proposals the server returns.
			new MessageGetGuildUserProposals(callbackGetGuildUserProposals, type).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildUserProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildUserProposals)
			{
				MessageGetGuildUserProposals GetGuildUserProposalsMes = (MessageGetGuildUserProposals)message;

				if (message.IsSuccess == true) {

					if( GetGuildUserProposalsMes.mGuildStatuses != null ) {
						mGuildStatuses = GetGuildUserProposalsMes.mGuildStatuses;
					}

					// Overwritten even when the reply has no scout user, so a null here clears any
					// earlier scout settings.
					mGuildScoutUser = GetGuildUserProposalsMes.mGuildScoutUser;

					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) )
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブへの参加希望申請
		public void GuildScoutConditionSetting(int nationality_id, int guild_stance_id, int language_id, string message)
		{
			mCommand = Common.ApiType.GuildScoutConditionSetting;
			
			new MessageGuildScoutConditionSetting(callbackGuildScoutConditionSetting, nationality_id, guild_stance_id, language_id, message).Send();
			
			m_connect = true;
		}
		
		private bool callbackGuildScoutConditionSetting(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GuildScoutConditionSetting)
			{
				MessageGuildScoutConditionSetting GuildScoutConditionSettingMes = (MessageGuildScoutConditionSetting)message;
				
				if (message.IsSuccess == true) {
					
					// On success the saved scout conditions returned by the server replace
					// mGuildScoutUser.
					mGuildScoutUser = GuildScoutConditionSettingMes.mGuildScoutUser;
					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブへの参加希望申請取下げ
		public void WithdrawGuildScoutConditionSetting()
		{
			mCommand = Common.ApiType.WithdrawGuildScoutConditionSetting;
			
			new MessageWithdrawGuildScoutConditionSetting(callbackWithdrawGuildScoutConditionSetting).Send();
			
			m_connect = true;
		}
		
		private bool callbackWithdrawGuildScoutConditionSetting(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.WithdrawGuildScoutConditionSetting)
			{
				if (message.IsSuccess == true) {
					
					// Withdrawing the scout conditions clears both the proposal statuses and the
					// scout user locally.
					mGuildStatuses = null;
					mGuildScoutUser = null;
					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) )
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ候補者取得
		public void GetGuildScoutCandidates(int? cnt, int type, string value)
		{
			mCommand = Common.ApiType.GetGuildScoutCandidates;
			
			// The fifth constructor argument is always null from this method.
			new MessageGetGuildScoutCandidates(callbackGetGuildScoutCandidates, cnt, type, value, null).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildScoutCandidates(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildScoutCandidates)
			{
				MessageGetGuildScoutCandidates GetGuildScoutCandidatesMes = (MessageGetGuildScoutCandidates)message;
				
				if (message.IsSuccess == true) {
					
					// A reply without a list keeps the previous candidates; call SearchUserInit
					// first to start from empty.
					if( GetGuildScoutCandidatesMes.mGuildScoutCandidates != null ) {
						mGuildScoutCandidates = GetGuildScoutCandidatesMes.mGuildScoutCandidates;
					}

					ret = true;

				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ参加誘い申請
		public void ProposeGuildScouts(int user_id, string comment)
		{
			mCommand = Common.ApiType.ProposeGuildScouts;
			
			new MessageProposeGuildScouts(callbackProposeGuildScouts, user_id, comment).Send();
			
			m_connect = true;
		}
		
		private bool callbackProposeGuildScouts(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.ProposeGuildScouts)
			{
				MessageProposeGuildScouts ProposeGuildScoutsMes = (MessageProposeGuildScouts)message;

				if (message.IsSuccess == true) {
					
					// On success mGuildInvited is refreshed from the reply. Every listed error
					// status is accepted as handled with mNotBelong false.
					if( ProposeGuildScoutsMes.mGuildInvited != null ) {
						mGuildInvited = ProposeGuildScoutsMes.mGuildInvited;
					}
					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_BELONGS ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_INVITED ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_ALREADY_REQUEST ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_LIMIT_JOIN ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_LIMIT_SCOUT ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if( ( message.Status == StatusCode.USER_LIMIT_SCOUT ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		
		/// @brief クラブ参加誘い申請取下げ
		public void WithdrawGuildScoutProposals(int user_id)
		{
			mCommand = Common.ApiType.WithdrawGuildScoutProposals;
			
			new MessageWithdrawGuildScoutProposals(callbackWithdrawGuildScoutProposals, user_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackWithdrawGuildScoutProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.WithdrawGuildScoutProposals)
			{
				MessageWithdrawGuildScoutProposals WithdrawGuildScoutProposalsMes = (MessageWithdrawGuildScoutProposals)message;

				if (message.IsSuccess == true) {
					
					// mGuildInvited is replaced only when the reply carries a list.
					if( WithdrawGuildScoutProposalsMes.mGuildInvited != null ) {
						mGuildInvited = WithdrawGuildScoutProposalsMes.mGuildInvited;
					}

					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		
		/// @brief クラブ参加誘い承認
		public void AcceptGuildScoutProposals(int guild_id)
		{
			mCommand = Common.ApiType.AcceptGuildScoutProposals;
			
			new MessageAcceptGuildScoutProposals(callbackAcceptGuildScoutProposals, guild_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackAcceptGuildScoutProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.AcceptGuildScoutProposals)
			{
				if (message.IsSuccess == true) {

					// After joining a club through a scout, the user is invited to the club's chat
					// room. The room number comes from the reply's user data and the user id is
					// built from the user's invitation and division ids. No cached club data is
					// updated here.
					KonnectChatInterface.Invite(message.User.guild_chat_room_no, KonnectUser.GetUserId(GameStateManager.mUserData.mValue.invitation_id, GameStateManager.mUserData.mValue.division_id));

					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_NOT_FOUND ) )
				{
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) ) 
				{
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブ参加誘い拒否
		public void DeclineGuildScoutProposals(int guild_id)
		{
			mCommand = Common.ApiType.DeclineGuildScoutProposals;
			
			new MessageDeclineGuildScoutProposals(callbackDeclineGuildScoutProposals, guild_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackDeclineGuildScoutProposals(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.DeclineGuildScoutProposals)
			{
				MessageDeclineGuildScoutProposals DeclineGuildScoutProposalsMes = (MessageDeclineGuildScoutProposals)message;

				if (message.IsSuccess == true) {
					
					// On success mGuildStatuses is refreshed from the reply; GUILD_NOT_FOUND and
					// GUILD_INCONSISTENT are accepted as handled.
					if( DeclineGuildScoutProposalsMes.mGuildStatuses != null ) {
						mGuildStatuses = DeclineGuildScoutProposalsMes.mGuildStatuses;
					}

					ret = true;

				}
				else if( ( message.Status == StatusCode.GUILD_NOT_FOUND ) )
				{
					ret = true;
				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) ) 
				{
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// @brief クラブメンバー強制脱退
		public void ForcedWithdrawGuilds(int user_id)
		{
			mCommand = Common.ApiType.ForcedWithdrawGuilds;
			// Stored before sending, because the callback needs this id to find and remove the
			// member from mGuildMembers.
			m_forcedWithdrawUserId = user_id;
			
			new MessageForcedWithdrawGuilds(callbackForcedWithdrawGuilds, user_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackForcedWithdrawGuilds(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.ForcedWithdrawGuilds)
			{
				if (message.IsSuccess == true) {
					
					//脱退チャットメッセージ
					callChatSendMemberChange("MSG_CHAT_T_MEMBEROUT",m_forcedWithdrawUserId,true,true);
					
					ret = true;
				
					//リストから強制退団メンバーを削除
					for( int i = 0; i < mGuildMembers.Count ; i++ ) {
						if( mGuildMembers[i].other_user.user_id == m_forcedWithdrawUserId ) {
							mGuildMembers.RemoveAt(i);
						break;
						}
					}
					if( mGuild.guild_member_count > 0 ) {
						mGuild.guild_member_count = mGuildMembers.Count;
					}
				}
				else if( ( message.Status == StatusCode.GUILD_INCONSISTENT ) ) 
				{
					mNotBelong = false;
					ret = true;
				}
				else if (message.Status == StatusCode.REQUIREMENTS)
				{
					mNotBelong = false;
					ret = true;
				}
				else if (message.Status == StatusCode.GUILD_CUP_NOT_WITHDRAW)
				{
					mNotBelong = false;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}


		public void GetGuildItemStacks(int? category)
		{
			mCommand = Common.ApiType.GetGuildItemStacks;
			
			// category is nullable and passed through as given.
			new MessageGetGuildItemStacks(callbackGetGuildItemStacks,category).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildItemStacks(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildItemStacks)
			{
				MessageGetGuildItemStacks MessageGetGuildItemStacksMes = (MessageGetGuildItemStacks)message;
				
				if (message.IsSuccess == true) {

					if( MessageGetGuildItemStacksMes.mItems != null ) {
						mGuildItemStacks = MessageGetGuildItemStacksMes.mItems;
						//ソートする
						mGuildItemStacks.Sort(
							delegate(GuildItemStack a, GuildItemStack b) {
								GuildItemsData adata = GuildItemsDataManager.Get( a.guild_item_id );
								GuildItemsData bdata = GuildItemsDataManager.Get( b.guild_item_id );
								return adata.seq - bdata.seq;
							}
						);
					}
					ret = true;

				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					mNotBelong = true;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}
		
		public void SendGuildBoxes(int targetType,int targetId, int? cnt)
		{
			mCommand = Common.ApiType.SendGuildBoxes;
			
			// targetType, targetId and cnt go to the server unchanged. The callback stores no
			// data, only the status.
			new MessageSendGuildBoxes(callbackSendGuildBoxes,targetType,targetId,cnt).Send();
			
			m_connect = true;
		}
		
		private bool callbackSendGuildBoxes(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.SendGuildBoxes)
			{
				if (message.IsSuccess == true) {
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}
		
		public void GetGuildBoxItems(int? limit, GUILD_BOX_FILTER_TYPE filterType, int? offset)
		{
			mCommand = Common.ApiType.GetGuildBoxItems;
			
			// limit and offset page through the box, and the filter enum is sent as its int value.
			new MessageGetGuildBoxItems(callbackGetGuildBoxItems,limit,(int)filterType,offset).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildBoxItems(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildBoxItems)
			{
				MessageGetGuildBoxItems MessageGetGuildBoxItemsMes = (MessageGetGuildBoxItems)message;
				
				if (message.IsSuccess == true) {
					
					if( MessageGetGuildBoxItemsMes.mItems != null ) {
						mItems = MessageGetGuildBoxItemsMes.mItems;
					}
					
					mBoxItemTotalCount = MessageGetGuildBoxItemsMes.mTotalCount;

					ret = true;
					
				}
			}
			
			m_connect = false;
			
			return ret;
		}
		
		public void ReceiveGuildBoxItem( int item_id )
		{
			mCommand = Common.ApiType.ReceiveGuildBoxItem;
			
			new MessageReceiveGuildBoxItem(callbackReceiveGuildBoxItem,item_id).Send();
			
			m_connect = true;
		}
		
		private bool callbackReceiveGuildBoxItem(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.ReceiveGuildBoxItem)
			{
				MessageReceiveGuildBoxItem MessageReceiveGuildBoxItemMes = (MessageReceiveGuildBoxItem)message;
				
				if (message.IsSuccess == true) {
					
					// The footballers and teams in the reply replace the cached ones only when
					// present.
					if( MessageReceiveGuildBoxItemMes.mUserFootballers != null ) {
						mOwnedFootballers = MessageReceiveGuildBoxItemMes.mUserFootballers;
					}
					if( MessageReceiveGuildBoxItemMes.mUserTeams != null ) {
						mUserTeams = MessageReceiveGuildBoxItemMes.mUserTeams;
					}
					
					ret = true;
					
				}
			}
			
			m_connect = false;
			
			return ret;
		}
		
		public void GetGuildBoxHistories(int page, GUILD_BOX_HISTORY_TYPE type)
		{
			mCommand = Common.ApiType.GetGuildBoxHistories;
			
			// page and the int value of the history type select which history page to fetch.
			new MessageGetGuildBoxHistories(callbackGetGuildBoxHistories,page,(int)type).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildBoxHistories(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildBoxHistories)
			{
				MessageGetGuildBoxHistories MessageGetGuildBoxHistoriesMes = (MessageGetGuildBoxHistories)message;
				
				if (message.IsSuccess == true) {
					
					// Only the paging values from the reply are stored here.
					mNowPage = MessageGetGuildBoxHistoriesMes.mNowPage;
					mMaxPage = MessageGetGuildBoxHistoriesMes.mMaxPage;
					mCountPerPage = MessageGetGuildBoxHistoriesMes.mCountPerPage;
					
					ret = true;
					
				}
			}
			
			m_connect = false;
			
			return ret;
		}


		/// @brief クラブ実績情報取得
		public void GetGuildAchievements(int? guild_id)
		{
			mCommand = Common.ApiType.GetGuildAchievements;

			// Recording the id here as well makes IsMyGuildData afterwards reflect the club whose
			// achievements were requested.
			m_get_guild_notice_guild_id = guild_id;


			new MessageGetGuildAchievements(callbackGetGuildAchievements,guild_id).Send();

			m_connect = true;
		}

		private bool callbackGetGuildAchievements(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildAchievements)
			{
				MessageGetGuildAchievements MessageGetGuildAchievementsMes = (MessageGetGuildAchievements)message;
				
				if (message.IsSuccess == true) {

					// Each achievement list is replaced only when the reply carries it.
					if( MessageGetGuildAchievementsMes.mGuildGetAchievements != null ) {
						mGuildGetAchievements = MessageGetGuildAchievementsMes.mGuildGetAchievements;
					}

					if( MessageGetGuildAchievementsMes.mGuildAchievementStatuses != null ) {
						mGuildAchievementStatuses = MessageGetGuildAchievementsMes.mGuildAchievementStatuses;
					}
					
					ret = true;

				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					mNotBelong = true;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}


		/// @brief お知らせデータ取得
		public void GetGuildNotices(int? guild_id, int? limit, int? offset)
		{
			mCommand = Common.ApiType.GetGuildNotices;
			
			// The callback needs the requested id to decide whether the notices belong to the
			// user's own club.
			m_get_guild_notice_guild_id = guild_id;
			
			new MessageGetGuildNotices(callbackGetGuildNotices, guild_id, limit, offset).Send();
			
			m_connect = true;
		}
		
		private bool callbackGetGuildNotices(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildNotices)
			{
				MessageGetGuildNotices MessageGetGuildNoticesMes = (MessageGetGuildNotices)message;
				
				if (message.IsSuccess == true) {

					// Routing uses the requested id, not the reply. A null id or one equal to the
					// user's guild_id fills the own-club set, and the total count is stored even
					// when the notice list is missing.
					if( ( m_get_guild_notice_guild_id == GameStateManager.mUserData.mValue.guild_id ) || ( m_get_guild_notice_guild_id == null ) ) {
						if( MessageGetGuildNoticesMes.mGuildNotice != null ) {
							mGuildNoticeMy = MessageGetGuildNoticesMes.mGuildNotice;
						}
						mNoticeTotalCountMy = MessageGetGuildNoticesMes.mTotalCount;
					} else {
						if( MessageGetGuildNoticesMes.mGuildNotice != null ) {
							mGuildNoticeOther = MessageGetGuildNoticesMes.mGuildNotice;
						}
						mNoticeTotalCountOther = MessageGetGuildNoticesMes.mTotalCount;
					}
					
					ret = true;
					
				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					mNotBelong = true;
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}


		/// @brief 過去のクラブ対抗戦のランキング取得
		public void GetGuildCupResults(int guild_id,int schedule_id)
		{
			mCommand = Common.ApiType.GetGuildCupResults;
			// Stored before sending, so the requested schedule is known even when the reply fails.
			mScheduleId = schedule_id;
			new MessageGetGuildCupResults(callbackGetGuildCupResults, guild_id,schedule_id).Send();
			
			m_connect = true;
		}

		private bool callbackGetGuildCupResults(Core.NetworkMessage message)
		{
			bool ret = false;
			
			if (message == null)
				return ret;
			
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetGuildCupResults)
			{
				MessageGetGuildCupResults MessageGetGuildCupResultsMes = (MessageGetGuildCupResults)message;
				
				if (message.IsSuccess == true) {
					
					if( MessageGetGuildCupResultsMes.mGuildCupResult != null ) {
						mGuildCupResult = MessageGetGuildCupResultsMes.mGuildCupResult;
					}
					
					ret = true;
					
				}
				else if (message.Status == StatusCode.GUILD_CUP_SCHEDULE_NOT_FOUND)
				{
					// A missing schedule is handled (true) and leaves the previous mGuildCupResult
					// in place.
					ret = true;
				}
			}
			
			m_connect = false;
			
			return ret;
		}

		/// <summary>
		/// Only stores the guild given; the scout screens can read it back through mScoutGuildData.
		/// </summary>
		public void SetScoutGuildData(Guild guild_data) {
			mScoutGuildData = guild_data;
		}

		//自分もの探し
		public void SearchMineGuildCupMember() {
			// Cleared first, so a missing user, missing result or no matching entry leaves it
			// null. Entries with a null member or null user are skipped, and the first matching
			// user id wins.
			mMineGuildCupMember = null;
			UserData user_data = GameStateManager.mUserData.mValue;
			if( user_data != null && mCurrentGuildCupResult != null && mCurrentGuildCupResult.guild_cup_members != null  ) {
				for( int i = 0 ; i < mCurrentGuildCupResult.guild_cup_members.Count ; i++ ) {
					if( mCurrentGuildCupResult.guild_cup_members[i] != null && mCurrentGuildCupResult.guild_cup_members[i].user != null && mCurrentGuildCupResult.guild_cup_members[i].user.user_id == user_data.user_id ) {
						mMineGuildCupMember = mCurrentGuildCupResult.guild_cup_members[i];
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns the cup day (1 to 7) for the current time. A schedule id of 0 returns 1 without
		/// any lookup. The windows are checked in order, and both a day's play window and the gap
		/// after it map to that day; for example, a time between day_2_end_at and day_3_start_at
		/// gives 2. Missing data, or a time outside all windows, gives 0.
		/// </summary>
		public int GetGuildCupDay( int schedule_id ) {

			if (schedule_id == 0){
				return 1;
			}

			int ret = 0;

			GuildCupSchedulesData data = GuildCupSchedulesDataManager.Get( schedule_id );

			if( data != null ) {
				if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_1_start_at ,data.day_1_end_at ) ) {
					ret = 1;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_1_end_at, data.day_2_start_at ) ) {
					ret = 1;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_2_start_at ,data.day_2_end_at ) ) {
					ret = 2;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_2_end_at, data.day_3_start_at ) ) {
					ret = 2;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_3_start_at ,data.day_3_end_at ) ) {
					ret = 3;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_3_end_at, data.day_4_start_at ) ) {
					ret = 3;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_4_start_at ,data.day_4_end_at ) ) {
					ret = 4;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_4_end_at, data.day_5_start_at ) ) {
					ret = 4;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_5_start_at ,data.day_5_end_at ) ) {
					ret = 5;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_5_end_at, data.day_6_start_at ) ) {
					ret = 5;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_6_start_at ,data.day_6_end_at ) ) {
					ret = 6;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_6_end_at, data.day_7_start_at ) ) {
					ret = 6;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_7_start_at ,data.day_7_end_at ) ) {
					ret = 7;
				} 
			}
			return ret;
		}

		/// <summary>
		/// True only while the time falls in a gap between one day's end and the next day's start.
		/// Play windows, times before day 1 or after day 7, and missing schedule data all give
		/// false. A schedule id of 0 has no shortcut here and is looked up like any other.
		/// </summary>
		public bool GetGuildCupInterval( int schedule_id ) {
			bool ret = false;

			GuildCupSchedulesData data = GuildCupSchedulesDataManager.Get( schedule_id );

			if( data != null ) {
				if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_1_start_at ,data.day_1_end_at ) ) {
					ret = false;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_1_end_at, data.day_2_start_at ) ) {
					ret = true;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_2_start_at ,data.day_2_end_at ) ) {
					ret = false;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_2_end_at, data.day_3_start_at ) ) {
					ret = true;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_3_start_at ,data.day_3_end_at ) ) {
					ret = false;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_3_end_at, data.day_4_start_at ) ) {
					ret = true;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_4_start_at ,data.day_4_end_at ) ) {
					ret = false;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_4_end_at, data.day_5_start_at ) ) {
					ret = true;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_5_start_at ,data.day_5_end_at ) ) {
					ret = false;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_5_end_at, data.day_6_start_at ) ) {
					ret = true;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_6_start_at ,data.day_6_end_at ) ) {
					ret = false;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_6_end_at, data.day_7_start_at ) ) {
					ret = true;
				} else if( GameStateManager.IsWithinTheTime( data.time_zone_type, data.day_7_start_at ,data.day_7_end_at ) ) {
					ret = false;
				} 
			}
			return ret;
		}

		/// <summary>
		/// Returns the time left until the current day's end, or until day 7 ends when last is
		/// true. The value comes from the out parameter of IsWithinTheTime called with a null
		/// start, and its return value is ignored. A day of 0 matches no case, so the result stays
		/// a zero TimeSpan.
		/// </summary>
		public System.TimeSpan GetLimitTime( int schedule_id , bool last = false ) {
			System.TimeSpan ret = new System.TimeSpan(0);

			GuildCupSchedulesData data = GuildCupSchedulesDataManager.Get( schedule_id );

			if( data != null ) {
				if( last ) {
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_7_end_at, out ret );
				} else {
					GuildCupSchedulesData.DAY day = (GuildCupSchedulesData.DAY)GetGuildCupDay( schedule_id );
					switch( day ) {
					case GuildCupSchedulesData.DAY._1:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_1_end_at, out ret );
						break;
					case GuildCupSchedulesData.DAY._2:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_2_end_at, out ret );
						break;
					case GuildCupSchedulesData.DAY._3:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_3_end_at, out ret );
						break;
					case GuildCupSchedulesData.DAY._4:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_4_end_at, out ret );
						break;
					case GuildCupSchedulesData.DAY._5:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_5_end_at, out ret );
						break;
					case GuildCupSchedulesData.DAY._6:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_6_end_at, out ret );
						break;
					case GuildCupSchedulesData.DAY._7:
						GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_7_end_at, out ret );
						break;
					}
				}
			} 
			return ret ;
		}

		/// <summary>
		/// Returns the time left until the next day starts, using the same out-parameter call. Day
		/// 7 and day 0 match no start time, so both give a zero TimeSpan.
		/// </summary>
		public System.TimeSpan GetNextPhaseBeginTimer( int schedule_id ) {
			System.TimeSpan ret = new System.TimeSpan(0);
			
			GuildCupSchedulesData data = GuildCupSchedulesDataManager.Get( schedule_id );
			
			if( data != null ) {
				GuildCupSchedulesData.DAY day = (GuildCupSchedulesData.DAY)GetGuildCupDay( schedule_id );
				switch( day ) {
				case GuildCupSchedulesData.DAY._1:
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_2_start_at, out ret );
					break;
				case GuildCupSchedulesData.DAY._2:
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_3_start_at, out ret );
					break;
				case GuildCupSchedulesData.DAY._3:
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_4_start_at, out ret );
					break;
				case GuildCupSchedulesData.DAY._4:
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_5_start_at, out ret );
					break;
				case GuildCupSchedulesData.DAY._5:
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_6_start_at, out ret );
					break;
				case GuildCupSchedulesData.DAY._6:
					GameStateManager.IsWithinTheTime( data.time_zone_type, null ,data.day_7_start_at, out ret );
					break;
				case GuildCupSchedulesData.DAY._7:
					break;
				}
			} 
			return ret ;
		}

		public void MasterDownload()
		{

			// Runs only once callbackGetGuild has raised the flag and master setup has succeeded,
			// and the flag is cleared so the check fires once.
			if( this.mMasterDownload && GameTotalDataManager.mInstance.IsSetupSuccess() )
			{
				this.mMasterDownload = false;

				// When the asset master was downloaded, a version-up dialog is shown. Choosing the
				// button with result 0 returns to the title screen.
				if (GameTotalDataManager.mInstance.mIsDlAstMaster)
				{
					DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_VER_UP_02"), BaseDialog.ButtonType.Ok,
					                                           delegate(Dialog dialog, int result)
					                                           {
						if( result == 0 )
						{

							GameStateManager.GotoTitle(false);
						}
					});
				}
			}
		}





		/// <summary>
		/// True when the guild id last sent with GetGuildNotices or GetGuildAchievements is null or
		/// equals the user's guild_id. This is the same test callbackGetGuildNotices uses to route
		/// notices.
		/// </summary>
		public bool IsMyGuildData() {
			bool ret = false;

			if( ( m_get_guild_notice_guild_id == GameStateManager.mUserData.mValue.guild_id ) || ( m_get_guild_notice_guild_id == null ) ) {
				ret = true;
			}
			return ret;
		
		}

		/// <summary>
		/// The stored number is kept until init resets it to 0.
		/// </summary>
		public void SetFreeForcusPanel( int no ) {
			mFreeForcusPanel = no;
		}

		#endregion
	}
}
