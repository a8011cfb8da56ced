using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ギルドカップリザルトのリクエストメッセージクラス
	/// </summary>
	public class MessageGetGuildCupResults : Core.NetworkMessage
	{
		/// <summary>
		/// Sent only when it has a value; when null the "guild_id" key is left out of the request
		/// entirely.
		/// </summary>
		private int?	m_guildId	= null;
		private int		m_guildCupScheduleId;

		public GuildCupResult mGuildCupResult;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="callback">終了時のコールバック</param>
		public MessageGetGuildCupResults( MessageCallback callback, int? guildId, int guildCupScheduleId )
			: base( Common.ApiType.GetGuildCupResults, callback )
		{
			m_guildId = guildId;
			m_guildCupScheduleId = guildCupScheduleId;
		}

		/// <summary>
		/// 送信内容
		/// </summary>
		/// <param name="url"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			// The request URL is the base URL followed by this message's directory.
			url = GetUrl( Api );
			data = GetCheckData();
			// If GetCheckData returns null, nothing is added, but the method still returns true.
			if ( null != data )
			{
				if ( m_guildId.HasValue )
				{
					data.Add( "guild_id", m_guildId.Value );
				}
				data.Add( "guild_cup_schedule_id", m_guildCupScheduleId );
			}
			return true;
		}

		/// <summary>
		/// コールバック　受信内容
		/// </summary>
		/// <param name="success"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success )
			{
				return false;
			}


			// ギルドカップ情報
			if ( !JsonHelper.FromJson<GuildCupResult>( data, out mGuildCupResult, "guild_cup_result" ) )
			{
				return false;
			}

			return true;
		}
	}

}
