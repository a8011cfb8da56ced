/*
 * Sends a type value with the check data and reads eight reply values about the mentor and
 * disciples into public fields. The reply keys are read in a fixed order, from re_studied_time to
 * spread_time, and the first one that can't be read makes the callback return false. A failure
 * part way therefore leaves the earlier fields filled and the later ones as they were.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's mentor and disciples, the last cheering and when the user may next ask for
	/// a mentor or spread the news.
	/// </summary>
	public class MessageGetTeacherDisciples : Core.NetworkMessage
	{
		private int	m_type;

		/// <summary>
		/// Kept as the string the reply carries; nothing here parses it into a time.
		/// </summary>
		public string	mReStudiedTime;
		public OtherUser	mTeacherUser;
		public int	mStudentCount;
		public CheeringHistory	mCheeringHistory;
		public List<StudentUser>	mStudentUsers;
		public int	mStudentGraduateCount;
		public int	mStudentTotalCount;
		public SpreadTime	mSpreadTime;

		public MessageGetTeacherDisciples(MessageCallback callback, int type, List<string> keys)
			: base(Common.ApiType.GetTeacherDisciples, callback, null, keys)
		{
			m_type = type;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// The type value is passed through as given; nothing here checks its range.
				data.Add("type", m_type);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "re_studied_time", out mReStudiedTime))
			{
				return false;
			}
			if (!GetPacketParam(data, "teacher_user", out mTeacherUser))
			{
				return false;
			}
			if (!GetPacketParam(data, "student_count", out mStudentCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "cheering_history", out mCheeringHistory))
			{
				return false;
			}
			if (!GetPacketParam(data, "student_users", out mStudentUsers))
			{
				return false;
			}
			if (!GetPacketParam(data, "student_graduate_count", out mStudentGraduateCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "student_total_count", out mStudentTotalCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "spread_time", out mSpreadTime))
			{
				return false;
			}
			return true;
		}
	}
}
