// Stand-in of the Play Games sign-in facade (GpgPlugin): there is no Play Games here; sign-in fails and nobody is signed in.
using System;

public class GpgPlugin
{
	private static GpgPlugin s_instance;

	public static GpgPlugin GetInstance()
	{
		if (s_instance == null)
		{
			s_instance = new GpgPlugin();
		}
		return s_instance;
	}

	public void SignIn(Action<bool> callback)
	{
		if (callback != null)
		{
			callback(false);
		}
	}

	public bool GetIsLogin()
	{
		return false;
	}
}
