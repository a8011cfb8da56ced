/// <summary>
/// スタジアムの種類 (StadiumManager のスタジアムID)。公共のグラウンドは小さいスタジアム (ID 1)。
/// </summary>
public enum StadiumType
{
	STADIUM_PUBLIC = 1,	// 公共のグラウンド
}
