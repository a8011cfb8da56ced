/*
 * Packages one match's outcome into a request for the StartCareerMatch API. The reply is judged
 * only by its success flag. The constructor copies every argument into fields, folding the ten
 * stat values and sixteen optional values into arrays. SendContent then writes those fields as
 * key/value pairs into the dictionary returned by GetCheckData, looking each key up through
 * EncodedStrings by a numeric id. Nothing is read from the reply body.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// 試合結果を送信するプロトコルを処理するクラス。
	/// </summary>
	public class MessageMatchResult : Core.NetworkMessage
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
		/// Holds stat1 to stat10 in order; index i is sent under STAT_KEY_IDS[i], so both arrays
		/// must keep the same length and order.
		/// </summary>
		int[] m_stats;
		List<Rating> m_ratings1;
		List<Rating> m_ratings2;
		MatchRecord m_record;
		Dictionary<string, int> m_counts;
		/// <summary>
		/// Index i holds option(i+1); a null entry means that item is left out of the request.
		/// </summary>
		int?[] m_options;

		public MessageMatchResult(MessageCallback callback, string key, int id, int? subId, int value1, int value2, List<ScorerFootballer> scorers1, List<ScorerFootballer> scorers2, int stat1, int stat2, int stat3, int stat4, int stat5, int stat6, int stat7, int stat8, int stat9, int stat10, List<Rating> ratings1, List<Rating> ratings2, MatchRecord record, Dictionary<string, int> counts, int? option1, int? option2, int? option3, int? option4, int? option5, int? option6, int? option7, int? option8, int? option9, int? option10, int? option11, int? option12, int? option13, int? option14, int? option15, int? option16)
			: base(Common.ApiType.StartCareerMatch, callback)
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
			m_options = new int?[] { option1, option2, option3, option4, option5, option6, option7, option8, option9, option10, option11, option12, option13, option14, option15, option16 };
		}

		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			// The base class supplies the URL for this message's API and the starting dictionary;
			// when that dictionary is null no match fields are added, yet true is still returned.
			url		= GetUrl(Api);
			data	= GetCheckData();

			if (data != null)
			{
				data.Add(EncodedStrings.Get(8233), m_key);
				data.Add(EncodedStrings.Get(7979), m_id);
				// The sub id key is added only when a value was given; null omits the key instead
				// of sending zero.
				if (m_subId != null)
					data.Add(EncodedStrings.Get(11973), (int)m_subId);
				data.Add(EncodedStrings.Get(8941), m_value1);
				data.Add(EncodedStrings.Get(8962), m_value2);
				// Scorer lists are optional: a null list leaves its key out, while an empty but
				// non-null list still adds its key.
				if (m_scorers1 != null)
					data.Add(EncodedStrings.Get(8991), _CreateObjectList<ScorerFootballer>(m_scorers1));
				if (m_scorers2 != null)
					data.Add(EncodedStrings.Get(9038), _CreateObjectList<ScorerFootballer>(m_scorers2));

				for (int i = 0; i < m_stats.Length; i++)
					data.Add(EncodedStrings.Get(STAT_KEY_IDS[i]), m_stats[i]);

				// The rating lists are added without a null check, and ToData is called on
				// m_record directly, so record must not be null.
				data.Add(EncodedStrings.Get(9391), _CreateObjectList<Rating>(m_ratings1));
				data.Add(EncodedStrings.Get(9438), _CreateObjectList<Rating>(m_ratings2));
				data.Add(EncodedStrings.Get(9531), m_record.ToData());
				data.Add(EncodedStrings.Get(9556), m_counts);

				// 値のある任意項目のみ送信する
				for (int i = 0; i < m_options.Length; i++)
				{
					// Example: with option1 = 5 and every other option null, exactly one optional
					// pair is added, under the key for OPTION_KEY_IDS[0] with value 5.
					if (m_options[i] != null)
						data.Add(EncodedStrings.Get(OPTION_KEY_IDS[i]), (int)m_options[i]);
				}
			}
			return true;
		}

        /// <summary>
        /// コールバックのネットワーク情報を作成する。
        /// </summary>
        /// <param name="success">通信に成功したかどうか。</param>
        /// <param name="data">受信内容。</param>
        /// <param name="statusCode">ステータスコード。</param>
        /// <returns>正常に完了したかどうか。</returns>
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
            // Only the success flag decides the result; no values are taken from data, so this
            // message exposes nothing to its caller.
            if (!success)
                return false;

            return true;
		}

	}
}
