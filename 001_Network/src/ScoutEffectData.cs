using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

// data
[Serializable]
public class ScoutEffectData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	rarity_id = 0;		//rarity_id
	public readonly int	pc_footballers_specialty_id = 0;		//pc_footballers_specialty_id
	public readonly BgType	bg_type = default(BgType);		//bg_type
	public readonly int	normal_weight = 0;		//normal_weight
	public readonly int	silver_weight = 0;		//silver_weight
	public readonly int	gold_weight = 0;		//gold_weight

	// "private" because only the manager creates rows.
	private ScoutEffectData() { }

	protected ScoutEffectData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 背景の種類
	public enum BgType
	{
		NORMAL = 1,
		RARE = 2,
	}

	// 演出の種類
	public enum EffectType
	{
		NORMAL,
		SILVER,
		GOLD,
	}

	/// <summary>
	/// The three weights by effect (AfterSetup), in EffectType order.
	/// </summary>
	[NonSerialized]
	public Dictionary<EffectType, int> EffectWeights;

	public override void AfterSetup()
	{
		base.AfterSetup();
		EffectWeights = new Dictionary<EffectType, int>();
		EffectWeights.Add(EffectType.NORMAL, normal_weight);
		EffectWeights.Add(EffectType.SILVER, silver_weight);
		EffectWeights.Add(EffectType.GOLD, gold_weight);
	}
}
