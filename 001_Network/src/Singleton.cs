using UnityEngine;

/// <summary>
/// The new() constraint requires T to have a public parameterless constructor.
/// </summary>
public class Singleton<T> where T : class, new()
{
	/// <summary>
	/// The instance.
	/// </summary>
	private static volatile T s_instance;


	/// <summary>
	/// Gets the instance, creating it when it does not exist yet.
	/// </summary>
	public static T Instance
	{
		get
		{
			// The outer check skips the lock once the instance exists. The inner check stops two
			// threads that both passed the outer check from each creating one.
			if (s_instance == null)
			{
				lock (s_syncRoot)
				{
					if (s_instance == null)
						s_instance = new T();

				}
			}

			return s_instance;
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="Singleton&lt;T&gt;"/> class.
	/// </summary>
	protected Singleton()
	{
	}


	private static object s_syncRoot = new object();
}
