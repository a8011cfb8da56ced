/*
 * Serializable footballer level row, keyed by rarity group and level. It holds the experience and
 * bonus points needed for the next level, the experience needed in the bonus case, and an amount
 * added to a card's sell price. Rows are built only through SerializeHelper.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using DataBase;

[Serializable()]
public class FootballerLevelData : DataBasis
{
	public readonly int	id				= default(int); /* (PK)サッカー選手Lvマスタのid */
	public readonly int	rarity_id		= default(int); /* (PK)サッカー選手Lvマスタのグループ */
	public readonly int	level			= default(int); /* (PK)サッカー選手Lvマスタのレベル */
	public readonly int	experience		= default(int); /* サッカー選手Lvマスタの次レベルに必要な経験値 */
	public readonly int	bonus_point		= default(int); /* サッカー選手Lvマスタの次レベルに必要なボーナスポイント */
	public readonly int	bonus_addexp	= default(int); /* ボーナス時の次レベルに必要な経験値 */
	public readonly int	add_sell_price	= default(int); /* カードの売却額に加算する値 */

	// "private" because only allowed to call from own singleton-class.
	private FootballerLevelData() {}

	protected FootballerLevelData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
