// manager
public class TeacherAwardDataManager : DataBase.ManagerBase<TeacherAwardDataManager, TeacherAwardData>
{
	public TeacherAwardDataManager() : base("teacher_awards", 1, false, false, false) { }

	/// <summary>
	/// The teacher award to reach next: the lowest disciple count above student_count; null when
	/// every award is reached.
	/// </summary>
	public static TeacherAwardData GetTeacherAward(int student_count)
	{
		return getNext(TeacherAwardData.AWARD_TYPE.TEACHER, student_count);
	}

	// 応援報酬
	public static TeacherAwardData GetCheerAward()
	{
		foreach (var data in AllData)
		{
			if (data.award_type == (int)TeacherAwardData.AWARD_TYPE.CHEER)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// The disciple award to reach next: the lowest level above level; null when every award is
	/// reached.
	/// </summary>
	public static TeacherAwardData GetDiscipleAward(int level)
	{
		return getNext(TeacherAwardData.AWARD_TYPE.DISCIPLE, level);
	}

	/// <summary>
	/// The disciple award given at exactly this level; null when the level has none.
	/// </summary>
	public static TeacherAwardData GetNowLevelDiscipleAward(int level)
	{
		foreach (var data in AllData)
		{
			if (data.award_type == (int)TeacherAwardData.AWARD_TYPE.DISCIPLE && data.award_value == level)
			{
				return data;
			}
		}
		return null;
	}

	private static TeacherAwardData getNext(TeacherAwardData.AWARD_TYPE type, int value)
	{
		TeacherAwardData next = null;
		foreach (var data in AllData)
		{
			if (data.award_type == (int)type && data.award_value > value && (next == null || data.award_value < next.award_value))
			{
				next = data;
			}
		}
		return next;
	}
}
