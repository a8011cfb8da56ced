/*
 * Spends a guild cup rematch right for the given play day, then stores that day's user result and
 * guild result from the reply.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// ギルドカップ再戦権利消費API
	/// </summary>
	public class MessageUseRematchGuildCup : Core.NetworkMessage
	{
		public MessageUseRematchGuildCup(
			MessageCallback callback, int nowPlayDay)
			: base(Common.ApiType.UseRematchGuildCup, callback, null)
		{
			m_nowPlayDay = nowPlayDay;
		}

		private int m_nowPlayDay;

		/// <summary>
		/// 本日分のギルドカップ消化結果
		/// </summary>
		public UserGuildCupResult mCurrentUserGuildCupResult;

		/// <summary>
		/// ギルドカップ内の本日分のギルド対戦結果
		/// </summary>
		public GuildCupResult mCurrentGuildCupResult;




		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			if( data != null )
			{
				// The day is sent under now_play_day; no other request value is added.
				data.Add("now_play_day",m_nowPlayDay );
			}
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// The two results are read in order. If the user result fails to parse, false is
			// returned and mCurrentGuildCupResult is not touched.
			if (!JsonHelper.FromJson<UserGuildCupResult>(data, out mCurrentUserGuildCupResult, "current_user_guild_cup_result"))
			{
				return false;
			}
			if (!JsonHelper.FromJson<GuildCupResult>(data, out mCurrentGuildCupResult, "current_guild_cup_result"))
			{
				return false;
			}
			return true;
		}
	}
}
