/*
 * Spends a guild raid rematch right: it sends a transaction key and a raid id, then reads a
 * transaction key back.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// ギルドレイド再戦権利消費API
	/// </summary>
	public class MessageUseRematchRaidMatch : Core.NetworkMessage
	{
		public MessageUseRematchRaidMatch(
			MessageCallback callback, string transaction_key, int raid_id)
			: base(Common.ApiType.UseRematchRaidMatch, callback, null)
		{
			m_transactionKey = transaction_key;
			// The raid id is sent under the key career_raid_id, not raid_id.
			m_careerRaidId = raid_id;
		}

		/// <summary>
		/// m_transactionKey holds the key that was sent, and mTransactionKey receives the one in
		/// the reply, so the sent value is kept separately.
		/// </summary>
		private string m_transactionKey;
		private int m_careerRaidId;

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
				data.Add("career_raid_id",m_careerRaidId );
			}
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// If transaction_key cannot be read, the reply is treated as failed.
			if (!GetPacketParam(data, "transaction_key", out mTransactionKey))
			{
				return false;
			}
			return true;
		}
	}
}
