using System;
using System.Runtime.Serialization;
using DataBase;

/// <summary>
/// 外部連携実績データクラス
/// </summary>
[Serializable()]
public class ExternalAchievementsData : DataBasisOsType
{
	/** ID */
	public readonly int	id; /* (PK) */
	/** パブリッシャー */
	public readonly int	publisher;
	/** 本番名 */
	public readonly String	external_name;
	/** STA名 */
	public readonly String	sta_external_name;
	/** アチーブメントID */
	public readonly int	achievement_id;
	/*報酬アイテム*/
	public readonly String	external_achievement_award_items;

	/// <summary>
	/// コンストラクタ。
	/// </summary>
	public ExternalAchievementsData()
	{
	}

	/// <summary>
	/// 非公開コンストラクタ。Jsonから作る用。
	/// </summary>
	/// <param name="info">シリアル化したオブジェクトデータを保持しているインフォ</param>
	/// <param name="context">コンテキスト</param>
	protected ExternalAchievementsData(SerializationInfo info, StreamingContext context)
	{
		// All readonly fields are filled here from the deserialized data.
		SerializeHelper.Constructor(this, info, context);
	}
}
