/*
 * A target type and value pair that can be cloned. Clone creates a new instance and copies both
 * fields into it through CopyFrom.
 */
using System;
using DataBase;

/// <summary>
/// ピックアップユニットクラス
/// </summary>
[JsonSerializable]
public class PickupUnits : ICloneable
{
	/** ターゲット種別(0:クラブのポジション、1:クラブのエンブレム,2:選手のポジション、3:選手のネーム) */
	public int target_type;
	/** ターゲット指定値(０：ＦＷ（フォワード）　１：ＭＦ（ミッドフィルダー）　２：ＤＦ（ディフェンダー）　３：ＧＫ（ゴールキーパー）) */
	public int target_value;


	public PickupUnits()
	{
	}

	public object Clone()
	{
		PickupUnits unit = new PickupUnits();
		unit.CopyFrom(this);
		return unit;
	}

	public void CopyFrom(PickupUnits src)
	{
		// A null source leaves this instance unchanged, so Clone of a valid object always copies
		// both fields.
		if (src != null)
		{
			this.target_type = src.target_type;
			this.target_value = src.target_value;
		}
	}
}
