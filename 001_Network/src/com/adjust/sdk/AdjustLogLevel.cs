/*
 * Log levels numbered from 1, Verbose, up to 6, Assert.
 */
using UnityEngine;

namespace com.adjust.sdk
{
	public enum AdjustLogLevel
	{
		Verbose = 1,
		Debug,
		Info,
		Warn,
		Error,
		Assert
	}
}
