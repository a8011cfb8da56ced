/*
 * Sends a cheer for one user and reads two lists from the reply: the student roster from
 * "student_users" and the rewards from "award_results". They are read in that order, and any read
 * or conversion failure returns false at once. If only the rewards fail, the roster stays filled.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ユーザー応援メッセージ
	/// </summary>
	public class MessageCheering : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// 学校名簿取得
		/// </summary>
		public List<StudentUser> mStudentUsers;
		/// <summary>
		/// 生徒応援の報酬
		/// </summary>
		public List<GetItem> mAwardResults;
	#endregion
	
	 #region Variables
		//ユーザーID
		private int m_userId;
		#endregion

		/// <summary>
		/// ユーザー応援メッセージ
		/// </summary>
		/// <param name="_callback">通信完了時のコールバック</param>
		/// <param name="userId">ユーザーID</param>
		public MessageCheering( MessageCallback _callback, int userId  )
			: base( Common.ApiType.Cheering, _callback )
		{
			m_userId = userId;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string _url, ref IDictionary _data )
		{
			_url = GetUrl( Api );

			_data = GetCheckData();
			if( _data != null )
			{
				_data.Add( "user_id", m_userId);
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			// 学校名簿取得
			List<object> studentUsers = null;
			// A null roster array is accepted and leaves mStudentUsers unassigned rather than
			// empty.
			if (GetPacketParam( data, "student_users", out studentUsers) == false)
			{
				return false;
			}
			if ( studentUsers != null )
			{
				mStudentUsers = new List<StudentUser>();
				for (int i = 0; i < studentUsers.Count; i++ )
				{
					IDictionary studentUser = studentUsers[i] as IDictionary;
					StudentUser su;
					if (!JsonHelper.FromJson(studentUser, out su))
					{
						return false;
					}
					mStudentUsers.Add( su );
				}
			}
			
			// 生徒応援の報酬
			List<object> retc = null;
			if (GetPacketParam( data, "award_results", out retc) == false)
			{
				return false;
			}
			if ( retc != null )
			{
				// Each reward entry is converted to GetItem. If entry i fails, the method returns
				// false with mAwardResults holding entries 0 to i-1.
				mAwardResults = new List<GetItem>();
				for (int i = 0; i < retc.Count; i++)
				{
					IDictionary retcData = retc[i] as IDictionary;
					GetItem gi;
					if (!JsonHelper.FromJson(retcData, out gi))
					{
						return false;
					}
					mAwardResults.Add( gi );
				}
			}

			return true;
		}
	}
}
