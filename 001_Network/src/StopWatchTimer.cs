/*
 * Measures elapsed time in whole seconds. Start stores the current day of month, hour, minute and
 * second as a TimeSpan, GetElapsed subtracts it from the same reading taken now, and Stop sets the
 * start back to zero.
 */
using System;

public class StopWatchTimer
{
	private TimeSpan startTime = new TimeSpan(0);

	public StopWatchTimer() {}

	// returns the time elapsed since Start was called, in seconds resolution.
	public TimeSpan GetElapsed()
	{
		TimeSpan stopTime = new TimeSpan(DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
		return stopTime - startTime;
	}

	public void Start()
	{
		startTime = new TimeSpan(DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
	}
	public void Reset()
	{
		Start();
	}
	public void Stop()
	{
		startTime = new TimeSpan(0);
	}
}
