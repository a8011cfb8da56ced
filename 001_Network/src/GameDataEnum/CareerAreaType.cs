namespace GameDataEnum
{
	/// <summary>
	/// キャリアエリアの種類 (CareerAreasData.area_type)
	/// </summary>
	public enum CareerAreaType : int
	{
		NORMAL = 1,		//通常エリア
		EVENT = 2,		//イベントエリア
	}
}
