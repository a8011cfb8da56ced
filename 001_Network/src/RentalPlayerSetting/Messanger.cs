/*
 * Sends the rental-player network requests (team data, cup helper player, friend cup helpers and
 * guild cup helpers) and keeps each reply's results in read-only properties for the screen to
 * read. Each public method records its API type in mCommand, builds and sends a message bound to a
 * private callback, then sets m_connect. Each callback stores the reply's status code and clears
 * m_connect once handled, so callers can poll IsConnect for completion and then read mStatusCode
 * and the stored data. The guild save keeps its arguments until the reply so that the guild
 * properties only change after the server accepts them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using A;
using Network;

// 選手を借りる：プレイヤー設定
namespace RentalPlayerSetting
{
	/// <summary>
	/// One instance carries one busy flag and one status code, so the results of a new request
	/// overwrite those of the previous one.
	/// </summary>
	public class Messanger
	{
		private Common.ApiType m_command;
		public Common.ApiType mCommand
		{
			get {return m_command;}
			private set{m_command = value;}
		}
		
		private StatusCode m_statusCode;
		public StatusCode mStatusCode
		{
			get{return m_statusCode;}
			private set{m_statusCode = value;}
		}

		private bool m_connect;
		/// <summary>
		/// Also reports idle once an error dialog is showing, which ends the busy state for replies
		/// whose callback returned before clearing the flag.
		/// </summary>
		public bool IsConnect()
		{
			if (m_connect && DialogManager.mInstance.IsExistErrorDialog)
			{
				m_connect = false;
			}	
			return m_connect;
		}
		
		/// <summary>
		/// Replaced only when a reply contains a helper list; a reply without one keeps the
		/// previous list, and the property stays null until then.
		/// </summary>
		private List<CupHelper> m_friendHelpers;
		public List<CupHelper> mFriendHelpers
		{
			get{return m_friendHelpers;}
			private set{m_friendHelpers = value;}
		}

		private int m_friendManualMode;
		public int mFriendManualMode
		{
			get{return m_friendManualMode;}
			private set{m_friendManualMode = value;}
		}
		
		private int m_friendHelperUserId1;
		public int mFriendHelperUserId1
		{
			get{return m_friendHelperUserId1;}
			private set{m_friendHelperUserId1 = value;}
		}
		private int m_friendHelperUserId2;
		public int mFriendHelperUserId2
		{
			get{return m_friendHelperUserId2;}
			private set{m_friendHelperUserId2 = value;}
		}
		private int m_friendHelperUserId3;
		public int mFriendHelperUserId3
		{
			get{return m_friendHelperUserId3;}
			private set{m_friendHelperUserId3 = value;}
		}
		private int m_friendHelperUserId4;
		public int mFriendHelperUserId4
		{
			get{return m_friendHelperUserId4;}
			private set{m_friendHelperUserId4 = value;}
		}
		private int m_friendHelperUserId5;
		public int mFriendHelperUserId5
		{
			get{return m_friendHelperUserId5;}
			private set{m_friendHelperUserId5 = value;}
		}

		private Guild m_guild;
		public Guild mGuild
		{
			get{return m_guild;}
			private set{m_guild = value;}
		}
		
		private List<GuildHelper> m_guildHelpers;
		public List<GuildHelper> mGuildHelpers
		{
			get{return m_guildHelpers;}
			private set{m_guildHelpers = value;}
		}

		private int m_guildManualMode;
		public int mGuildManualMode
		{
			get{return m_guildManualMode;}
			private set{m_guildManualMode = value;}
		}
		
		private int m_guildHelperUserId1;
		public int mGuildHelperUserId1
		{
			get{return m_guildHelperUserId1;}
			private set{m_guildHelperUserId1 = value;}
		}
		private int m_guildHelperUserId2;
		public int mGuildHelperUserId2
		{
			get{return m_guildHelperUserId2;}
			private set{m_guildHelperUserId2 = value;}
		}
		private int m_guildHelperUserId3;
		public int mGuildHelperUserId3
		{
			get{return m_guildHelperUserId3;}
			private set{m_guildHelperUserId3 = value;}
		}
		private int m_guildHelperUserId4;
		public int mGuildHelperUserId4
		{
			get{return m_guildHelperUserId4;}
			private set{m_guildHelperUserId4 = value;}
		}
		private int m_guildHelperUserId5;
		public int mGuildHelperUserId5
		{
			get{return m_guildHelperUserId5;}
			private set{m_guildHelperUserId5 = value;}
		}

		private int m_rentPlayerId;
		public int mRentPlayerId
		{
			get{return m_rentPlayerId;}
			private set{m_rentPlayerId = value;}
		}

		/// <summary>
		/// Arguments of the pending guild save, held so the callback can copy them into the public
		/// guild properties only on success.
		/// </summary>
		private int m_manual_mode;
		private int m_helper_user_id_1;
		private int m_helper_user_id_2;
		private int m_helper_user_id_3;
		private int m_helper_user_id_4;
		private int m_helper_user_id_5;

		public Messanger()
		{
			// Until the first reply arrives, mStatusCode reads BEFORE_SEND.
			mStatusCode = StatusCode.BEFORE_SEND;
			m_connect = false;
		}

		// ユーザーのチーム所属情報を取得
		public void GetUserTeam()
		{
			mCommand = Common.ApiType.GetUserTeam;
			MessageGetUserTeam message = new MessageGetUserTeam(callbackGetUserTeam, null, null, null);
			message.Send();
			m_connect = true;
		}

		private bool callbackGetUserTeam(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null) return result;
			// The status is stored before the API type is checked, so even an unexpected reply
			// updates mStatusCode.
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetUserTeam) 
			{
				MessageGetUserTeam recv_data = (MessageGetUserTeam)message;
				if (message.IsSuccess == true)
				{
					GameStateManager.mOwnedFootballerData.UpdateData(recv_data.mUserFootballers);
					GameStateManager.UpdateTeamData(recv_data.mUserTeams);

					EditTeamData edit = TeamManager.mInstance.mEditTeam;
					if (edit != null) {
						// Reload runs before the cup type and schedule value are assigned, so
						// those two fields are set on the reloaded data.
						edit.Reload();
						edit.mEntryCupType = recv_data.mCupType;
						edit.mEntryScheduleValue = recv_data.mTargetScheduleValue;
						// The team edit data and the player reserves are only updated when an edit
						// team exists.
						TeamManager.mInstance.AddPlayerReserves(recv_data.mUserFootballers.Values.ToList());
					}
					result = true;
				}
				else
				{
					// A failed reply gets the error handler and returns without clearing
					// m_connect, leaving IsConnect to clear it once an error dialog exists.
					message.OnError = CallBackErrorDialog;
					return false;
				}
			}
			
			m_connect = false;
			return result;
		}

		// カップ投稿選手設定：選手保存
		public void SaveUserCupHelperFootballer(int pc_footballer_id)
		{
			mCommand = Common.ApiType.SaveUserCupHelperFootballer;
			MessageSaveUserCupHelperFootballer message = new MessageSaveUserCupHelperFootballer(pc_footballer_id, callbackSaveUserCupHelperFootballer);
			message.Send();
			m_connect = true;
		}		
		private bool callbackSaveUserCupHelperFootballer(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null) return result;
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.SaveUserCupHelperFootballer && message.IsSuccess == true)
			{
				result = true;
			}
			else
			{
			}
			
			m_connect = false;
			return result;
		}

		// カップ投稿選手設定：情報取得
		public void GetUserCupHelperSetting()
		{
			mCommand = Common.ApiType.GetUserCupHelperSetting;
			MessageGetUserCupHelperSetting message = new MessageGetUserCupHelperSetting(callbackGetUserCupHelperSetting);
			message.Send();
			m_connect = true;
		}
		private bool callbackGetUserCupHelperSetting(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null) return result;
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetUserCupHelperSetting) 
			{
				MessageGetUserCupHelperSetting recv_data = (MessageGetUserCupHelperSetting)message;
				if (message.IsSuccess == true)
				{
					mFriendManualMode = recv_data.mManualMode;
					mFriendHelperUserId1 = recv_data.mCupHelperUserId1;
					mFriendHelperUserId2 = recv_data.mCupHelperUserId2;
					mFriendHelperUserId3 = recv_data.mCupHelperUserId3;
					mFriendHelperUserId4 = recv_data.mCupHelperUserId4;
					mFriendHelperUserId5 = recv_data.mCupHelperUserId5;
					if (recv_data.mHelpers != null) {
						mFriendHelpers = recv_data.mHelpers;
						// The reply's list is sorted in place with CupHelperPlayedAtSort before
						// the screen reads it.
						mFriendHelpers.Sort(new CupHelperPlayedAtSort());
					}
					result = true;
				}
				else
				{
				}
				
			}	
			m_connect = false;
			return result;
		}
		
		// カップ投稿選手設定：情報保存
		public void SaveUserCupHelperSetting(int manual_mode, int user_id_1, int user_id_2, int user_id_3, int user_id_4, int user_id_5)
		{
			mCommand = Common.ApiType.SaveUserCupHelperSetting;
			MessageSaveUserCupHelperSetting message = new MessageSaveUserCupHelperSetting(callbackSaveUserCupHelperSetting, manual_mode, user_id_1, user_id_2, user_id_3, user_id_4, user_id_5);
			message.Send();
			m_connect = true;
		}		
		private bool callbackSaveUserCupHelperSetting(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null) return result;
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.SaveUserCupHelperSetting && message.IsSuccess == true)
			{
				result = true;
			}
			else
			{
			}
			
			m_connect = false;
			return result;
		}

		// ギルドカップヘルパー情報取得
		public void GetUserGuildCupHelperSetting()
		{
			mCommand = Common.ApiType.GetUserGuildCupHelperSetting;
			MessageGetUserGuildCupHelperSetting message = new MessageGetUserGuildCupHelperSetting(callbackGetUserGuildCupHelperSetting);
			message.Send();
			m_connect = true;
		}

		private bool callbackGetUserGuildCupHelperSetting(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null) return result;
			mStatusCode = message.Status;
			
			if (message.Api == Common.ApiType.GetUserGuildCupHelperSetting) 
			{
				MessageGetUserGuildCupHelperSetting recv_data = (MessageGetUserGuildCupHelperSetting)message;
				if (recv_data.IsSuccess == true)
				{
					mGuildManualMode = recv_data.mManualMode;
					mGuildHelperUserId1 = recv_data.mCupHelperUserId1;
					mGuildHelperUserId2 = recv_data.mCupHelperUserId2;
					mGuildHelperUserId3 = recv_data.mCupHelperUserId3;
					mGuildHelperUserId4 = recv_data.mCupHelperUserId4;
					mGuildHelperUserId5 = recv_data.mCupHelperUserId5;
					if (recv_data.mHelpers != null) {
						mGuildHelpers = recv_data.mHelpers;
						mGuildHelpers.Sort(new GuildHelperPlayedAtSort());
					}
					mGuild = recv_data.mGuild;
					result = true;
				}
				else if (message.Status == StatusCode.GUILD_NOT_BELONG)
				{
					// Not belonging to a guild is reported in a dialog and counts as handled, so
					// the callback returns true and the guild properties keep their earlier
					// values.
					DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_HELPER_D_GUILDHELPER5"), BaseDialog.ButtonType.Ok, 
						RentalPlayer.CallBackDialogCommon, true, null, false);
					result = true;
				}
			}	
			m_connect = false;
			return result;
		}

		// ギルドカップヘルパー情報保存
		public void SaveUserGuildCupHelperSetting(int manual_mode, int user_id_1, int user_id_2, int user_id_3, int user_id_4, int user_id_5)
		{
			mCommand = Common.ApiType.SaveUserGuildCupHelperSetting;
			// Stored before sending, because the callback reads them back when the reply arrives.
			m_manual_mode = manual_mode;
			m_helper_user_id_1 = user_id_1;
			m_helper_user_id_2 = user_id_2;
			m_helper_user_id_3 = user_id_3;
			m_helper_user_id_4 = user_id_4;
			m_helper_user_id_5 = user_id_5;
			MessageSaveUserGuildCupHelperSetting message = new MessageSaveUserGuildCupHelperSetting(callbackSaveUserGuildCupHelperSetting, manual_mode, user_id_1, user_id_2, user_id_3, user_id_4, user_id_5);
			message.Send();
			m_connect = true;
		}

		private bool callbackSaveUserGuildCupHelperSetting(Core.NetworkMessage message)
		{
			bool result = false;
			if (message == null) return result;
			mStatusCode = message.Status;

			if (message.Api == Common.ApiType.SaveUserGuildCupHelperSetting && message.IsSuccess == true)
			{
				// Commits the values held since the save was sent; on failure the guild properties
				// stay as they were.
				mGuildManualMode = m_manual_mode;
				mGuildHelperUserId1 = m_helper_user_id_1;
				mGuildHelperUserId2 = m_helper_user_id_2;
				mGuildHelperUserId3 = m_helper_user_id_3;
				mGuildHelperUserId4 = m_helper_user_id_4;
				mGuildHelperUserId5 = m_helper_user_id_5;
				result = true;
			}
			else
			{
			}
			
			m_connect = false;
			return result;
		}

		/// <summary>
		/// The status codes UNKNOWN_ERROR, USER_NOT_FOUND and USER_CLUB_NOT_FOUND send the game
		/// back to the title screen; other codes do nothing here, and the method returns true for
		/// every code.
		/// </summary>
		public bool CallBackErrorDialog(Core.NetworkMessage message,StatusCode code)
		{
			switch( code )
			{
			case StatusCode.UNKNOWN_ERROR:
			case StatusCode.USER_NOT_FOUND:
			case StatusCode.USER_CLUB_NOT_FOUND:
				GameStateManager.GotoTitle( false, false );
				break;
			}
			
			return true;
		}

		
	}
}
