/*
 * Reports the result of a daily training session and reads the star and bonus data that the server
 * returns. The constructor stores the arguments, SendContent writes them into the dictionary from
 * GetCheckData, and CallbackNetworkContent parses the response into the public fields. The message
 * is registered as Common.ApiType.CampaignEndDaily.
 */
using System.Collections;

namespace A
{
	public class WEB05_API_CampaignEndDaily : Core.NetworkMessage
	{
		// 引数
		private string _uuid;
		private int _score;
		private System.Collections.Generic.List<DailyTrainingResult> _results;
		private DailyTrainingStatus _status;
		private System.Collections.Generic.Dictionary<string, int> _battleStats;
		
		// 戻り値
		public System.Collections.Generic.List<AwardItem> bonuses;
		public int starCount;
		public int todayStar;
		public System.Collections.Generic.List<GetItem> bonusItems;
		public int validResult;
		public int seqId;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WEB05_API_CampaignEndDaily(MessageCallback callback, string uuid, int score, System.Collections.Generic.List<DailyTrainingResult> results, DailyTrainingStatus status, System.Collections.Generic.Dictionary<string, int> battleStats) : base(Common.ApiType.CampaignEndDaily , callback)
		{
			// 画面間の引数受け渡し
			_uuid = uuid;
			_score = score;
			_results = results;
			_status = status;
			_battleStats = battleStats;
		}
		
		// リクエスト先のURLとデータを生成
		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = this.GetUrl(Api);
			data = this.GetCheckData();

			// When GetCheckData returns null, nothing is added, yet true is still returned.
			// results and status are optional keys, but battle_stats is added even when
			// _battleStats is null.
			if (data != null)
			{
				// id
				data.Add("id", _uuid);
				
				// スコア
				data.Add("goals", _score);

				// wlより取得したすべてのデータ
				if (_results != null)
				{
					data.Add("results", this._CreateObjectList(_results));
				}

				// ステータス
				if( _status != null )
				{
					// status is not passed through _CreateObjectList. It is sent as whatever
					// JsonHelper.ToJson returns for the object.
					data.Add("status", JsonHelper.ToJson(_status));
				}

				// 支配率情報
				data.Add("battle_stats", _battleStats);
			}
			
			return true;
		}
		
		// 成功時のコールバック
		protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
		{
			// Any unsuccessful response stops here. No status code is let through, unlike the cup
			// regulation case in the campaign end message.
			if (success == false)
			{
				return false;
			}
			
			// bonuses and bonusItems are replaced with empty lists before their keys are read.
			// When the response list is null, they end up empty rather than null.
			this.bonuses = new System.Collections.Generic.List<AwardItem>();
			System.Collections.Generic.List<object> dictionaryBonusList = null;
			if (!GetPacketParam(data, "bonuses", out dictionaryBonusList))
			{
				return false;
			}
			if (dictionaryBonusList != null)
			{
				for (int i = 0; i < dictionaryBonusList.Count; ++i)
				{
					IDictionary dictionaryData = dictionaryBonusList[i] as IDictionary;
					AwardItem getBonus = null;
					if(!JsonHelper.FromJson<AwardItem>(dictionaryData, out getBonus))
					{
						return false;
					}
					bonuses.Add(getBonus);
				}
			}
			
			// star_count and today_star are read after bonuses. A failed bonus element returns
			// before these fields are touched.
			if (!GetPacketParam(data, "star_count", out starCount))
			{
				return false;
			}
			
			if (!GetPacketParam(data, "today_star", out todayStar))
			{
				return false;
			}
			
			this.bonusItems = new System.Collections.Generic.List<GetItem>();
			System.Collections.Generic.List<object> dictionaryBounusItemList = null;
			// Here the key "bonus" holds a list and fills bonusItems. The campaign end message
			// reads the same key as a single GetItem.
			if (!GetPacketParam(data, "bonus", out dictionaryBounusItemList))
			{
				return false;
			}
			if (dictionaryBounusItemList != null)
			{
				for (int i = 0; i < dictionaryBounusItemList.Count; ++i)
				{
					IDictionary dictionaryData = dictionaryBounusItemList[i] as IDictionary;
					GetItem getItem = null;
					if(!JsonHelper.FromJson<GetItem>(dictionaryData, out getItem))
					{
						return false;
					}
					bonusItems.Add(getItem);
				}
			}
			
			if (!GetPacketParam(data, "valid_result", out validResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "seq_id", out seqId))
			{
				return false;
			}

			return true;
		}
	}
}
