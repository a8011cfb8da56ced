using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the clubs the user may ask to be the teacher, each with the number of its disciples.
	/// </summary>
	public class MessageGetTeacherCandidates : Core.NetworkMessage
	{
		public List<TeacherCandidate>	mTeacherCandidates;

		public MessageGetTeacherCandidates(MessageCallback callback)
			: base(Common.ApiType.GetTeacherCandidates, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			return GetPacketParam(data, "teacher_candidates", out mTeacherCandidates);
		}
	}
}
