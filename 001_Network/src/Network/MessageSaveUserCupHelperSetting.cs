/*
 * Builds the request that saves a cup helper setting. The constructor stores a manual-mode value
 * and five helper user ids. SendContent later copies them into the check data under fixed keys.
 * The callback passes only the success flag through and reads nothing from the response.
 */
using UnityEngine;
using System.Collections;

namespace Network
{
	public class MessageSaveUserCupHelperSetting : Core.NetworkMessage
	{
		private int m_manualMode;
		private int m_cupHelperUserId1;
		private int m_cupHelperUserId2;
		private int m_cupHelperUserId3;
		private int m_cupHelperUserId4;
		private int m_cupHelperUserId5;

		public MessageSaveUserCupHelperSetting( MessageCallback callback,
																			int manualMode,
																			int helperUserId1,
																			int helperUserId2,
																			int helperUserId3,
																			int helperUserId4,
																			int helperUserId5 )
			: base( Common.ApiType.SaveUserCupHelperSetting, callback )
		{
			this.m_manualMode = manualMode;
			this.m_cupHelperUserId1 = helperUserId1;
			this.m_cupHelperUserId2 = helperUserId2;
			this.m_cupHelperUserId3 = helperUserId3;
			this.m_cupHelperUserId4 = helperUserId4;
			this.m_cupHelperUserId5 = helperUserId5;
		}

		/// <summary>
		/// The URL comes from the API type given to the base constructor. The body is whatever
		/// GetCheckData returns, plus six fields. If GetCheckData yields null, no fields are added,
		/// yet the method still returns true.
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			data = GetCheckData();
			
			if( null != data )
			{
				// Each helper id keeps its constructor position in the numbered key, e.g.
				// helperUserId3 goes out as cup_helper_user_id_3.
				data.Add( "manual_mode", m_manualMode );
				data.Add( "cup_helper_user_id_1", m_cupHelperUserId1 );
				data.Add( "cup_helper_user_id_2", m_cupHelperUserId2 );
				data.Add( "cup_helper_user_id_3", m_cupHelperUserId3 );
				data.Add( "cup_helper_user_id_4", m_cupHelperUserId4 );
				data.Add( "cup_helper_user_id_5", m_cupHelperUserId5 );
			}

			// Successed for making request data.
			return true;
		}

		/// <summary>
		/// Returns the success flag unchanged; the response data and status code are not read.
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( false == success )
				return false;

			return true;
		}
	}
}
