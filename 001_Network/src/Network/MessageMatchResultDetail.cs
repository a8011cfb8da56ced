/*
 * Sends the same match-outcome payload as MessageMatchResult, but to the StartCareerRaidMatch API
 * and with a different key id for m_id. It then reads three integers from the reply into mResult1
 * to mResult3. The constructor stores the arguments, and SendContent serializes them into the
 * dictionary supplied by the base class. CallbackNetworkContent fills the public result fields in
 * order, and all three are set only when it returns true.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// 試合結果を送信し、結果の数値を受け取るプロトコルを処理するクラス。
	/// </summary>
	public class MessageMatchResultDetail : Core.NetworkMessage
	{
		// 数値項目の送信キー
		static readonly int[] STAT_KEY_IDS = { 9093, 9122, 9159, 9190, 9229, 9250, 9279, 9300, 9329, 9356 };

		// 任意項目の送信キー
		static readonly int[] OPTION_KEY_IDS = { 9599, 9638, 9677, 9716, 9755, 9794, 9833, 9872, 9911, 9950, 9991, 10042, 10093, 10144, 10195, 10246 };

		//-【送信項目】-
		string m_key;
		int m_id;
		int? m_subId;
		int m_value1;
		int m_value2;
		List<ScorerFootballer> m_scorers1;
		List<ScorerFootballer> m_scorers2;
		/// <summary>
		/// Holds stat1 to stat10; entry i is sent under STAT_KEY_IDS[i], so the two arrays must
		/// stay the same length.
		/// </summary>
		int[] m_stats;
		List<Rating> m_ratings1;
		List<Rating> m_ratings2;
		MatchRecord m_record;
		Dictionary<string, int> m_counts;
		int?[] m_options;

		//-【受信項目】-
		public int mResult1;
		/// <summary>
		/// Together with mResult1 these are written only by CallbackNetworkContent, in order 1, 2,
		/// 3; a failed lookup stops there, leaving the later fields untouched.
		/// </summary>
		public int mResult2;
		public int mResult3;

		public MessageMatchResultDetail(MessageCallback callback, string key, int id, int? subId, int value1, int value2, List<ScorerFootballer> scorers1, List<ScorerFootballer> scorers2, int stat1, int stat2, int stat3, int stat4, int stat5, int stat6, int stat7, int stat8, int stat9, int stat10, List<Rating> ratings1, List<Rating> ratings2, MatchRecord record, Dictionary<string, int> counts, int? option1, int? option2, int? option3, int? option4, int? option5, int? option6, int? option7, int? option8, int? option9, int? option10, int? option11, int? option12, int? option13, int? option14, int? option15, int? option16)
			: base(Common.ApiType.StartCareerRaidMatch, callback)
		{
			m_key = key;
			m_id = id;
			m_subId = subId;
			m_value1 = value1;
			m_value2 = value2;
			m_scorers1 = scorers1;
			m_scorers2 = scorers2;
			m_stats = new int[] { stat1, stat2, stat3, stat4, stat5, stat6, stat7, stat8, stat9, stat10 };
			m_ratings1 = ratings1;
			m_ratings2 = ratings2;
			m_record = record;
			m_counts = counts;
			// Sixteen options, with index i matching OPTION_KEY_IDS[i]; null entries are skipped
			// when sending.
			m_options = new int?[] { option1, option2, option3, option4, option5, option6, option7, option8, option9, option10, option11, option12, option13, option14, option15, option16 };
		}

		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			// When GetCheckData returns null, no match fields are added, but the method still
			// returns true.
			data	= GetCheckData();

			if (data != null)
			{
				data.Add(EncodedStrings.Get(8233), m_key);
				// The id is sent under key 8628 here, where MessageMatchResult uses 7979; the keys
				// for all the other fields are the same.
				data.Add(EncodedStrings.Get(8628), m_id);
				if (m_subId != null)
					data.Add(EncodedStrings.Get(11973), (int)m_subId);
				data.Add(EncodedStrings.Get(8941), m_value1);
				data.Add(EncodedStrings.Get(8962), m_value2);
				if (m_scorers1 != null)
					data.Add(EncodedStrings.Get(8991), _CreateObjectList<ScorerFootballer>(m_scorers1));
				if (m_scorers2 != null)
					data.Add(EncodedStrings.Get(9038), _CreateObjectList<ScorerFootballer>(m_scorers2));

				for (int i = 0; i < m_stats.Length; i++)
					data.Add(EncodedStrings.Get(STAT_KEY_IDS[i]), m_stats[i]);

				data.Add(EncodedStrings.Get(9391), _CreateObjectList<Rating>(m_ratings1));
				data.Add(EncodedStrings.Get(9438), _CreateObjectList<Rating>(m_ratings2));
				// ToData is called on m_record directly, so record must be non-null, and both
				// rating lists are added even when null.
				data.Add(EncodedStrings.Get(9531), m_record.ToData());
				data.Add(EncodedStrings.Get(9556), m_counts);

				// 値のある任意項目のみ送信する
				for (int i = 0; i < m_options.Length; i++)
				{
					// Example: if only option16 has a value, one optional pair is sent, keyed by
					// OPTION_KEY_IDS[15].
					if (m_options[i] != null)
						data.Add(EncodedStrings.Get(OPTION_KEY_IDS[i]), (int)m_options[i]);
				}
			}
			return true;
		}

		/// <summary>
		/// 返信内容から結果の数値を取得する。
		/// </summary>
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
				return false;

			// Each result must be present in the reply; the first missing one fails the whole
			// callback, so a true return means all three fields were read.
			if (!GetPacketParam(data, EncodedStrings.Get(12000), out mResult1))
				return false;
			if (!GetPacketParam(data, EncodedStrings.Get(12049), out mResult2))
				return false;
			if (!GetPacketParam(data, EncodedStrings.Get(12100), out mResult3))
				return false;

			return true;
		}

	}
}
