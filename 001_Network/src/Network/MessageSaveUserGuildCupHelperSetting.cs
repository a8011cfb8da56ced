/*
 * Builds the request that saves the guild variant of the cup helper setting. The constructor
 * stores a manual-mode value and five helper user ids. SendContent copies them into the check data
 * under the same keys as the non-guild message; only the API type differs. The callback returns
 * just the success flag and ignores the response body.
 */
using UnityEngine;
using System.Collections;

namespace Network
{
	public class MessageSaveUserGuildCupHelperSetting : Core.NetworkMessage
	{
		private int m_manualMode;
		private int m_cupHelperUserId1;
		private int m_cupHelperUserId2;
		private int m_cupHelperUserId3;
		private int m_cupHelperUserId4;
		private int m_cupHelperUserId5;

		public MessageSaveUserGuildCupHelperSetting( MessageCallback callback,
																			int manualMode,
																			int cupHelperUserId1,
																			int cupHelperUserId2,
																			int cupHelperUserId3,
																			int cupHelperUserId4,
																			int cupHelperUserId5 )
			: base( Common.ApiType.SaveUserGuildCupHelperSetting, callback )
		{
			this.m_manualMode = manualMode;
			this.m_cupHelperUserId1 = cupHelperUserId1;
			this.m_cupHelperUserId2 = cupHelperUserId2;
			this.m_cupHelperUserId3 = cupHelperUserId3;
			this.m_cupHelperUserId4 = cupHelperUserId4;
			this.m_cupHelperUserId5 = cupHelperUserId5;
		}

		/// <summary>
		/// The URL comes from the API type passed to the base constructor. The six fields are
		/// appended to GetCheckData's dictionary only when it is non-null, and true is returned
		/// either way.
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			data = GetCheckData();
			
			if( null != data )
			{
				// Positions are kept: cupHelperUserId1 goes out as cup_helper_user_id_1, and so on
				// through 5.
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
		/// Only the success flag matters here; data and statusCode are not inspected.
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( false == success )
				return false;

			return true;
		}
	}
}
