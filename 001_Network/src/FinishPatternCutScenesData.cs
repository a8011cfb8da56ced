/*
 * Serializable master row for finish-pattern cutscenes, filled through SerializeHelper.
 * interceptable says whether an interception can happen mid-cutscene, and
 * cutscene_id_after_intercept is the cutscene to jump to when it does.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using DataBase;

[Serializable()]
public class FinishPatternCutScenesData : DataBasis
{
	public readonly Int32	id						= default(Int32); /* (PK)フィニッシュパターンカットシーンマスタのID */
	public readonly String	scene_name				= default(String); /* シーンの名前 */
	public readonly Int32	interceptable			= default(Int32); /* カットシーン中にインターセプトが発生するか */
	public readonly Int32	cutscene_id_after_intercept = default(Int32); /* カットシーン中にインターセプトが発生した場合に飛ぶカットシーンID */

	// "private" because only allowed to call from own singleton-class.
	private FinishPatternCutScenesData() { }

	protected FinishPatternCutScenesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
