using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class DailyTrainingGameData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	minigame_type = 0;		//minigame_type
	public readonly int	setting_type = 0;		//setting_type
	public readonly int	status_1 = 0;		//status_1
	public readonly int	status_2 = 0;		//status_2
	public readonly int	status_3 = 0;		//status_3
	public readonly int	status_4 = 0;		//status_4
	public readonly int	status_5 = 0;		//status_5

	// "private" because only the manager creates rows.
	private DailyTrainingGameData() { }

	protected DailyTrainingGameData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// status_1 to status_5 as an array (AfterSetup); an empty column counts 0.
	/// </summary>
	[NonSerialized]
	public int[] status;

	public override void AfterSetup()
	{
		base.AfterSetup();
		status = new int[] { status_1, status_2, status_3, status_4, status_5 };
	}
}
