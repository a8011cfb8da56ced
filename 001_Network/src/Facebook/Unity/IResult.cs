/*
 * Base of the result interfaces here: Error and RawResult strings, a string-keyed dictionary and a
 * Cancelled flag.
 */
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error
		{
			get;
		}

		IDictionary<string, object> ResultDictionary
		{
			get;
		}

		string RawResult
		{
			get;
		}

		bool Cancelled
		{
			get;
		}
	}
}
