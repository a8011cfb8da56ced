using System;

// data
[Serializable]
public class BeginnerCupPraiseTextsData : DataBase.DataBasis {
    // フィールド
    public readonly int id = 0;				//id: @ID,
    /// <summary>
    /// The rank bounds are inclusive, and either bound may hold the -2 sentinel, which is replaced
    /// by the caller's upper line.
    /// </summary>
    public readonly int phase_number = 0;	//phase_number: @PhaseNumber,
    public readonly int rank_min = 0;		//rank_min: @RankMin,
    public readonly int rank_max = 0;		//rank_max: @RankMax,
    public readonly string text_key = default(string);	//text_key: @TextKey,

    // コンストラクタ
    private BeginnerCupPraiseTextsData() { }

    protected BeginnerCupPraiseTextsData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        SerializeHelper.Constructor(this, info, context);
    }
}
