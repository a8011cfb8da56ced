using UnityEngine;

/// <summary>
/// Base of the game's review prompt: asks the player for a store review at chosen moments. The
/// subclass decides when a moment qualifies, how the dialog looks and what each button does;
/// showDialog(kind, val, …) shows it only to a player who has not answered yet.
/// </summary>
public abstract class ReviewPrompt<T> : MonoBehaviour where T : ReviewPrompt<T>
{
	/// <summary>
	/// A static field in a generic class is separate for each T, so each prompt has its own
	/// singleton, made on first use and kept across scenes.
	/// </summary>
	private static T s_instance = null;
	public static T s_Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(s_instance.gameObject);
			}
			return s_instance;
		}
	}

	// 既に回答済みか
	protected abstract bool isReviewed();
	// この契機で催促してよいか
	protected abstract bool isExecutable(int kind, int val);
	// ダイアログ表示
	protected abstract void showDialog(string title, string msg, string btn1, string btn2, string btn3, bool tapWait);
	// バージョンが変わったら回答をリセット
	protected abstract void checkVersion();
	// 回答の保存
	protected abstract void updateExecLogData();
	// レビューする
	protected abstract void openStorePage();
	// サポートへ
	protected abstract void openSupportPage();
	// ボタンが押された
	protected abstract void close(int index);
	// 二度と表示しない
	protected abstract void onExecExtra();

	/// <summary>
	/// Shows the prompt for the event kind with its value, unless the player has answered already
	/// or the subclass does not take this event.
	/// </summary>
	protected void showDialog(int kind, int val, string title, string msg, string btn1, string btn2, string btn3, bool tapWait)
	{
		if (isReviewed())
		{
			return;
		}
		if (!isExecutable(kind, val))
		{
			return;
		}
		showDialog(title, msg, btn1, btn2, btn3, tapWait);
	}
}
