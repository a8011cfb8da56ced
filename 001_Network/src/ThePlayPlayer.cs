/// <summary>
/// 試合を再生している端末の情報。この端末が試合を計算して再生する。
/// </summary>
public class ThePlayPlayer
{
	private static ThePlayPlayer s_instance;

	public static ThePlayPlayer instance
	{
		get
		{
			// Created on the first read, after which every read returns the same object, so
			// isClient set once holds for all callers.
			if (s_instance == null)
			{
				s_instance = new ThePlayPlayer();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// この端末が試合を再生しているか
	/// </summary>
	public bool isClient = true;
}
