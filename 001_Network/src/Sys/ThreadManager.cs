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
		/// Runs action on a background thread and returns once it has ended, so the flags that its caller
		/// polls afterwards already tell its outcome. An exception that ends the action is logged, as the
		/// engine does for its threads, instead of ending the program.
		/// </summary>
		public static void Run(Action action)
		{
			Thread thread = new Thread(() =>
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
				}
			});
			thread.IsBackground = true;
			thread.Start();
			thread.Join();
		}
	}
}
