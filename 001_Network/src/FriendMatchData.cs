using System;
using System.Runtime.Serialization;
using DataBase;

/// <summary>
/// 強化試合データクラス
/// </summary>
[Serializable()]
public class FriendMatchData : DataBasis
{
	/** ID */
	public readonly int	id; /*(PK)強化試合ID*/
	/** クリアに必要なマッチポイント */
	public readonly int	match_point_cost;
	/*会社経験値(勝利時)*/
	public readonly int	award_win_club_exp;
	/*会社経験値(敗北時)*/
	public readonly int	award_lose_club_exp;
	/*会社経験値(引き分け時)*/
	public readonly int	award_draw_club_exp;
	/*選手経験値(勝利時)*/
	public readonly int	award_win_footballer_exp;
	/*選手経験値(敗北時)*/
	public readonly int	award_lose_footballer_exp;
	/*選手経験値(引き分け時)*/
	public readonly int	award_draw_footballer_exp;
	/*法人通貨(勝利時)*/
	public readonly int	award_win_club_money;
	/*法人通貨(敗北時)*/
	public readonly int	award_lose_club_money;
	/*法人通貨(引き分け時)*/
	public readonly int	award_draw_club_money;
	/*ギルド貢献度獲得リスト*/
	public readonly String	drop_guild_point_list;
	/*ギルド貢献度獲得抽選確率*/
	public readonly int	drop_guild_point_rate;

	/// <summary>
	/// 強制非公開コンストラクタ。
	/// </summary>
	private FriendMatchData()
	{
	}

	/// <summary>
	/// 非公開コンストラクタ。Jsonから作る用。
	/// </summary>
	/// <param name="info">シリアル化したオブジェクトデータを保持しているインフォ</param>
	/// <param name="context">コンテキスト</param>
	protected FriendMatchData(SerializationInfo info, StreamingContext context)
	{
		// Fills the readonly fields from serialized data; the guild point list is kept as raw
		// text.
		SerializeHelper.Constructor(this, info, context);
	}
}
