/*
 * Spends a level-match rematch right: it sends a transaction key and a league id, then reads a
 * transaction key back from the reply.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// レベルマッチ再戦権利消費API
	/// </summary>
	public class MessageUseRematchCareerMatch : Core.NetworkMessage
	{
		public MessageUseRematchCareerMatch(
			MessageCallback callback, string transaction_key, int league_id)
			: base(Common.ApiType.UseRematchCareerMatch, callback, null)
		{
			m_transactionKey = transaction_key;
			m_leagueId = league_id;
		}

		/// <summary>
		/// The key that is sent stays in m_transactionKey, and the one returned goes to the public
		/// mTransactionKey, so both remain available after the reply.
		/// </summary>
		private string m_transactionKey;
		private int m_leagueId;

		/// <summary>
		/// 取引キー
		/// </summary>
		public string mTransactionKey;




		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			if( data != null )
			{
				data.Add("transaction_key",m_transactionKey );
				data.Add("league_id",m_leagueId );
			}
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// A transaction_key that is missing or cannot be read makes the whole reply count as
			// failed.
			if (!GetPacketParam(data, "transaction_key", out mTransactionKey))
			{
				return false;
			}
			return true;
		}
	}
}
