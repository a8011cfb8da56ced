/*
 * Sends the life, score, continue and finish counts with two version lists, then reads recovery,
 * continue and reward data from the response. The base constructor receives
 * Common.ApiType.CampaignEndLife, null and unclampIds. SendContent adds keys only when
 * GetCheckData returns a dictionary. CallbackNetworkContent reads the response in a fixed order
 * and stops at the first value that fails to parse.
 */
using System.Collections;
using System.Collections.Generic;

namespace A
{
	public class WEB05_API_CampaignEnd_Life : Core.NetworkMessage
	{
		// 引数
		private int _life;
		private int _score;
		private int _continue;
		private int _finish;
		private System.Collections.Generic.List<MasterVersion> _version1;
		private System.Collections.Generic.List<int> _version2;
		
		// 戻り値
		public System.Collections.Generic.Dictionary<long, OwnedFootballerData> footballerDetectDatas;
		public int recoveryPoint;
		public int continuePoint;
		public System.Collections.Generic.List<GetItem> addDetects;
		public GetItem firstFootballerDetect;
		public int continueLeft;
		public int footballerGradeupCount;
		
		/// <summary>
		/// WEB_05_API_CampaignEnd_Life
		/// </summary>
		public WEB05_API_CampaignEnd_Life (MessageCallback callback, int life, int score, int The_continue, int finish, System.Collections.Generic.List<MasterVersion> version1, System.Collections.Generic.List<int> version2, System.Collections.Generic.List<string> unclampIds)
			: base(Common.ApiType.CampaignEndLife, callback, null, unclampIds)
		{
			_life = life;
			_score = score;
			// The parameter The_continue is stored in _continue and sent under the key "continue".
			_continue = The_continue;
			_finish = finish;
			_version1 = version1;
			_version2 = version2;
		}
		
		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("life", _life);
				data.Add("score", _score);
				data.Add("continue", _continue);
				data.Add("finish", _finish);
				// version1 and version2 are sent without null checks. version2 is passed as the
				// raw list, while version1 goes through _CreateObjectList.
				data.Add("version1", this._CreateObjectList(_version1));
				data.Add("version2", _version2);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
		{
			if (success == false)
			{
				return false;
			}

			if (!_Obj2Footballers(data, out footballerDetectDatas))
			{
				return false;
			}
			
			if (!GetPacketParam(data, "recovery_point", out recoveryPoint))
			{
				return false;
			}
			
			if (!GetPacketParam(data, "continue_point", out continuePoint))
			{
				return false;
			}

			// addDetects is reset to an empty list before add_detects is read, so a null list
			// leaves it empty rather than null.
			this.addDetects = new System.Collections.Generic.List<GetItem>();
			System.Collections.Generic.List<object> dictionaryAddDetectList = null;
			if (!GetPacketParam(data, "add_detects", out dictionaryAddDetectList))
			{
				return false;
			}
			if (dictionaryAddDetectList != null)
			{
				foreach (object addKey in dictionaryAddDetectList)
				{
					IDictionary dictionaryData = addKey as IDictionary;
					// Here an element that is not a dictionary fails the whole parse at once,
					// instead of reaching JsonHelper.FromJson.
					if (dictionaryData == null)
					{
						return false;
					}

					GetItem getItem = null;
					if(!JsonHelper.FromJson<GetItem>(dictionaryData, out getItem))
					{
						return false;
					}
					addDetects.Add(getItem);
				}
			}
			
			// The single "bonus" object is read into firstFootballerDetect.
			if (!JsonHelper.FromJson<GetItem>(data, out firstFootballerDetect, "bonus"))
			{
				return false;
			}
			
			if (!GetPacketParam(data, "continue_left", out continueLeft))
			{
				return false;
			}
			
			if (!GetPacketParam(data, "footballer_gradeup_count", out footballerGradeupCount))
			{
				return false;
			}
			
			return true;
		}
	}
}
