/*
 * Sends the report at the end of a campaign match of the Infinity kind and reads back card and
 * footballer results. The message is registered as Common.ApiType.SaveDummyRaidMatch. The
 * constructor stores its arguments, SendContent writes them into the dictionary returned by
 * GetCheckData, and CallbackNetworkContent parses card_detects first and then the footballers. The
 * request keys match the grade-up message without its two gradeup values.
 */
using System.Collections;
using System.Collections.Generic;

namespace A
{
	public class WEB05_API_CampaignEndInfinity : Core.NetworkMessage
	{
		// 引数
		private string _uuid;
		private int _campaignId;
		/// <summary>
		/// _score is sent under the key "goals", not "score".
		/// </summary>
		private int _score;
		private int _conti;
		private System.Collections.Generic.List<ScorerFootballer> _goals;
		private System.Collections.Generic.List<ScorerFootballer> _ownGoals;
		private int _bonus;
		private int _minute;
		private int _numFootballers;
		private int _formation;
		private int _coachSkillId;
		private int _numSports;
		private int _numSpectators;
		private int _numCommentary;
		private int _extraValue1;
		private int _extraValue2;
		/// <summary>
		/// The rating lists, _gameResult and _battleStats are used in SendContent without a null
		/// check. Only the goal, own-goal and experience lists are optional.
		/// </summary>
		private System.Collections.Generic.List<Rating> _ratingsMe;
		private System.Collections.Generic.List<Rating> _ratingsCom;
		private System.Collections.Generic.List<Experience> _experiences;
		private MatchRecord _gameResult;
		private System.Collections.Generic.Dictionary<string, int> _battleStats;
		/// <summary>
		/// Each nullable field from _assetNum to _isSkySmart is sent only when it has a value. For
		/// example, _comboBonusRank = 3 adds combo_bonus_rank 3, while null adds nothing.
		/// </summary>
		private int? _assetNum;
		private int? _postal;
		private int? _income;
		private int? _distance;
		private int? _hasEnoughGoalPoints;
		private int? _receiveFlg;
		private int? _isFirst;
		private int? _isCareerFirst;
		private int? _transitFlg;
		private int? _mistake;
		private int? _iceCount;
		private int? _grandSlamNum;
		private int? _comboBonusRank;
		private int? _playmakerNum;
		private int? _isNomalRank;
		private int? _isSkySmart;
		
		// 戻り値
		public System.Collections.Generic.List<ItemStack> cardDetects;
		public System.Collections.Generic.List<OwnedFootballerData> footballerDetectDatas;
		
		/// <summary>
		/// Arguments are stored without checks or copies. Lists and the stats dictionary are read
		/// by reference when SendContent runs.
		/// </summary>
		public WEB05_API_CampaignEndInfinity(MessageCallback callback, string uuid, int campaignId, int score, int conti, System.Collections.Generic.List<ScorerFootballer> goals, System.Collections.Generic.List<ScorerFootballer> ownGoals, int bonus, int minute, int numFootballers, int formation, int coachSkillId, int numSports, int numSpectators, int numCommentary, int extraValue1, int extraValue2, System.Collections.Generic.List<Rating> ratingsMe, System.Collections.Generic.List<Rating> ratingsCom, System.Collections.Generic.List<Experience> experiences, MatchRecord gameResult, System.Collections.Generic.Dictionary<string, int> battleStats, int? assetNum, int? postal, int? income, int? distance, int? hasEnoughGoalPoints, int? receiveFlg, int? isFirst, int? isCareerFirst, int? transitFlg, int? mistake, int? iceCount, int? grandSlamNum, int? comboBonusRank, int? playmakerNum, int? isNomalRank, int? isSkySmart) : base(Common.ApiType.SaveDummyRaidMatch, callback)
		{
			_uuid = uuid;
			_campaignId = campaignId;
			_score = score;
			_conti = conti;
			_goals = goals;
			_ownGoals = ownGoals;
			_bonus = bonus;
			_minute = minute;
			_numFootballers = numFootballers;
			_formation = formation;
			_coachSkillId = coachSkillId;
			_numSports = numSports;
			_numSpectators = numSpectators;
			_numCommentary = numCommentary;
			_extraValue1 = extraValue1;
			_extraValue2 = extraValue2;
			_ratingsMe = ratingsMe;
			_ratingsCom = ratingsCom;
			_experiences = experiences;
			_gameResult = gameResult;
			_battleStats = battleStats;
			_assetNum = assetNum;
			_postal = postal;
			_income = income;
			_distance = distance;
			_hasEnoughGoalPoints = hasEnoughGoalPoints;
			_receiveFlg = receiveFlg;
			_isFirst = isFirst;
			_isCareerFirst = isCareerFirst;
			_transitFlg = transitFlg;
			_mistake = mistake;
			_iceCount = iceCount;
			_grandSlamNum = grandSlamNum;
			_comboBonusRank = comboBonusRank;
			_playmakerNum = playmakerNum;
			_isNomalRank = isNomalRank;
			_isSkySmart = isSkySmart;
		}
		
		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			// Keys are added only when GetCheckData returns a dictionary. True is returned either
			// way.
			data = GetCheckData();
			
			if (data != null)
			{
				// The first four keys carry the id, campaign, score and conti values. Since each
				// key is added once, IDictionary.Add fails only if GetCheckData already has that
				// key.
				data.Add("id", _uuid);
				data.Add("campaign_id", _campaignId);
				data.Add("goals", _score);
				data.Add("conti", _conti);

				// ゴール情報（得点した選手）
				if (_goals != null)
				{
					// A null list omits goal_details or og_details. An empty list is still passed
					// to _CreateObjectList and sent.
					data.Add("goal_details", this._CreateObjectList(_goals));
				}

				// OG情報（得点された時の選手）
				if (_ownGoals != null)
				{
					data.Add("og_details", this._CreateObjectList(_ownGoals));
				}

				// ボーナスポイント
				data.Add("bonus_point", _bonus);

				// 試合時間
				data.Add("minute",_minute);

				// 試合参加人数
				data.Add("num_footballers", _numFootballers);

				// 試合時のフォーメーション
				data.Add("formation", _formation);

				// 試合で使われたコーチスキルのID
				data.Add("coach_skill_id", _coachSkillId);

				// ナイスプレー回数
				data.Add("num_sports", _numSports);

				// オーロラビジョン回数
				data.Add("num_spectators", _numSpectators);

				// 実況アナウンス回数
				data.Add("num_commentary", _numCommentary);

				// The extra values are plain ints and are always sent.
				data.Add("extra_value_1", _extraValue1);
				data.Add("extra_value_2", _extraValue2);

				// 選手毎の評価（味方）
				data.Add("ratings_me", _CreateObjectList(_ratingsMe));

				// 選手毎の評価（敵）
				data.Add("ratings_com", _CreateObjectList(_ratingsCom));

				// 経験値情報
				if (_experiences != null)
				{
					data.Add("experience_details", this._CreateObjectList(_experiences));
				}

				// ゲーム演出結果
				data.Add("game_result", _gameResult.ToData());

				// 支配率情報
				data.Add("battle_stats", _battleStats);

				// The optional keys follow one pattern: check HasValue, then add the unwrapped
				// int.
				if (_assetNum != null)
				{
					data.Add("asset_num", _assetNum.Value);
				}
				if (_postal != null)
				{
					data.Add("postal", _postal.Value);
				}
				if (_income != null)
				{
					data.Add("income", _income.Value);
				}
				if (_distance != null)
				{
					data.Add("distance", _distance.Value);
				}
				if (_hasEnoughGoalPoints != null)
				{
					data.Add("has_enough_goal_points", _hasEnoughGoalPoints.Value);
				}
				if (_receiveFlg != null)
				{
					data.Add("receive_flg", _receiveFlg.Value);
				}
				if (_isFirst != null)
				{
					data.Add("is_first", _isFirst.Value);
				}
				if (_isCareerFirst != null)
				{
					data.Add("is_career_first", _isCareerFirst.Value);
				}
				if (_transitFlg != null)
				{
					data.Add("transit_flg", _transitFlg.Value);
				}
				if (_mistake != null)
				{
					data.Add("mistake",_mistake.Value);
				}
				if (_iceCount != null)
				{
					data.Add("ice_count", _iceCount.Value);
				}
				if (_grandSlamNum != null)
				{
					data.Add("grand_slam_num", _grandSlamNum.Value);
				}
				if (_comboBonusRank != null)
				{
					data.Add("combo_bonus_rank", _comboBonusRank.Value);
				}
				if (_playmakerNum != null)
				{
					data.Add("playmaker_num", _playmakerNum.Value);
				}
				if (_isNomalRank != null)
				{
					data.Add("is_nomal_rank", _isNomalRank.Value);
				}
				if (_isSkySmart != null)
				{
					data.Add("is_sky_smart", _isSkySmart.Value);
				}
			}
			
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
		{
			// Any unsuccessful response stops here, whatever the status code.
			if (success == false)
			{
				return false;
			}
			
			// カード情報
			System.Collections.Generic.List<object> dictionaryCardDetectsList = null;
			// Parsing stops at the first failure. If card_detects fails, footballerDetectDatas is
			// not read and keeps its earlier value.
			if (!GetPacketParam(data, "card_detects", out dictionaryCardDetectsList))
			{
				return false;
			}
			if (dictionaryCardDetectsList != null)
			{
				this.cardDetects = new System.Collections.Generic.List<ItemStack>();
				for (int i = 0; i < dictionaryCardDetectsList.Count; ++i)
				{
					// An element that is not a dictionary becomes null through the as cast.
					// Whether parsing continues then depends on what JsonHelper.FromJson returns.
					IDictionary dictionaryData = dictionaryCardDetectsList[i] as IDictionary;
					ItemStack card = null;
					if(!JsonHelper.FromJson<ItemStack>(dictionaryData, out card))
					{
						return false;
					}
					cardDetects.Add(card);
				}
			}

			if (!_Obj2Footballers(data, out footballerDetectDatas))
			{
				return false;
			}

			return true;
		}
	}
}
