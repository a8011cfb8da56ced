/// <summary>
/// カットシーンの演出確認用のパラメータ。通常はすべて false。
/// </summary>
public class test_parameters
{
	private static test_parameters s_instance;

	public static test_parameters instance
	{
		get
		{
			// Created on first read, and every later read returns that same object, so a flag set
			// once holds for all readers.
			if (s_instance == null)
			{
				s_instance = new test_parameters();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// インターセプトされた選手が必ずボールをこぼす
	/// </summary>
	public bool fumble = false;
}
