using System;
using System.Threading;

namespace Sys
{
	/// <summary>
	/// Runs work off the main thread (the master data decode and setup of GameTotalDataManager).
	/// </summary>
	public static class ThreadManager
	{
		/// <summary>
		/// Starts action on a background thread and returns once the thread is under way (its caller
		/// polls the flags that the action sets first). An exception that ends the action is logged, as
		/// the engine does for its threads, instead of ending the program.
		/// </summary>
		public static void Run(Action action)
		{
			ManualResetEventSlim started = new ManualResetEventSlim();
			Thread thread = new Thread(() =>
			{
				try
				{
					started.Set();
					action();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
				}
			});
			thread.IsBackground = true;
			thread.Start();
			started.Wait();
		}
	}
}
