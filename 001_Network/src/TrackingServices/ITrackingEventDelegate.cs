/*
 * Contract with Init and TrackEvent, whose parameter dictionary defaults to null.
 */
using System.Collections.Generic;

namespace TrackingServices
{
	public interface ITrackingEventDelegate
	{
		void Init();

		void TrackEvent(TrackingEvents events, Dictionary<string, object> param = null);
	}
}
