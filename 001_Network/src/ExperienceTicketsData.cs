/*
 * Serializable master row for experience tickets, built from serialized data through
 * SerializeHelper. Because the parameterless constructor is private, code outside the class cannot
 * create rows with new.
 */
using System;
using System.Runtime.Serialization;
using DataBase;

[Serializable()]
public class ExperienceTicketsData : DataBasis
{
	public readonly Int32	id							= default(Int32); /* (PK)経験値追加のアイテムマスタのID */
	public readonly Int32	item_id						= default(Int32); /* 経験値追加のアイテムマスタのID */
	public readonly Int32	experience_type				= default(Int32); /*→0.定率 / 1.定値*/
	public readonly Single	experience_value			= default(Single); /* 追加する定率/定値 */
	public readonly String	experience_time				= default(String); /* 何時間後進行か */

	private ExperienceTicketsData() { }

	protected ExperienceTicketsData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
	}

	// チケットの種類（experience_type）
	public enum ExperienceType
	{
		/// <summary>
		/// Numbering starts at 1, so ALL_TICKET_2 is 7 and a stored 0 matches no member.
		/// </summary>
		FOOTBALLER_EXP_UP_TICKET = 1,	// 選手経験値
		CLUB_EXP_UP_TICKET,				// クラブ経験値
		GUILD_POINT_UP_TICKET,			// ギルドポイント
		SAME_GROUP_PLAYER_EXP,			// 選手とクラブ
		SAME_GROUP_CLUB_EXP,			// クラブとギルド
		ALL_TICKET_1,					// すべて
		ALL_TICKET_2,
	}
}
