using UnityEngine;

// ダイアログの基底
public class Dialog : MonoBehaviour
{
	/// <summary>
	/// Receives the dialog and the int its button chose (BaseDialog.Result or the subclass's own
	/// result enum).
	/// </summary>
	public delegate void Callback(Dialog dialog, int result);

	/// <summary>
	/// What a dialog made by Create reports to: the context it was opened for and the callback.
	/// </summary>
	public class ResultData
	{
		public GameContentsDefine.COUNT_UP_CONTEXT	context;
		public Callback								callback;

		public ResultData(GameContentsDefine.COUNT_UP_CONTEXT context, Callback callback)
		{
			this.context	= context;
			this.callback	= callback;
		}
	}

	/// <summary>
	/// Prefab of each DialogManager.DialogType, in the order of the enum.
	/// </summary>
	private static readonly string[]		PREFAB_TBL = {
		"Common/GUI/DialogReview",
	};

	/// <summary>
	/// Script of each DialogManager.DialogType, in the order of the enum.
	/// </summary>
	private static readonly System.Type[]	COMPONENT_TBL = {
		typeof(DialogReview),
	};

	private Callback						m_callback;
	/// <summary>
	/// False keeps the dialog open after Finish: the result is still reported, and the owner keeps
	/// its slot (error dialogs that must not go away).
	/// </summary>
	private bool							m_isClose = true;
	/// <summary>
	/// Set by the Finish that closes the dialog, so later calls (subclasses call Finish every frame
	/// while closing) do nothing.
	/// </summary>
	private bool							m_isFinish = false;

	/// <summary>
	/// The DialogManager slot the dialog was started in.
	/// </summary>
	public DialogManager.CallType CallType
	{
		get;
		set;
	}

	/// <summary>
	/// Creates a dialog that DialogManager does not list, on its dialog canvas.
	/// </summary>
	public static Dialog Create(DialogManager.DialogType type)
	{
		GameObject obj = Instantiate(Resources.Load(PREFAB_TBL[(int)type])) as GameObject;
		obj.transform.SetParent(DialogManager.mInstance.transform.Find("CanvasDialog"), false);

		Dialog dialog = obj.GetComponent(COMPONENT_TBL[(int)type]) as Dialog;
		dialog.Enter();
		return dialog;
	}

	/// <summary>
	/// Subclasses lay themselves out here and call this first; the base has nothing to set up.
	/// </summary>
	public virtual void Start()
	{
	}

	/// <summary>
	/// Shows the dialog and puts it on top of the back-button list, so its own Update takes the
	/// back key.
	/// </summary>
	public void Enter()
	{
		m_isFinish = false;
		gameObject.SetActive(true);
		BackButtonManager.Instance.AddList(gameObject);
	}

	/** 結果の通知先 */
	public void SetCallback(Callback callback)
	{
		m_callback = callback;
	}

	/** Finish で閉じるか */
	public void SetClose(bool isClose)
	{
		m_isClose = isClose;
	}

	/** Finish で閉じるか */
	public bool GetClose()
	{
		return m_isClose;
	}

	/// <summary>
	/// Reports the result and, unless SetClose(false) was called, closes the dialog. The object is
	/// destroyed at the end of the frame, after the callback has run.
	/// </summary>
	protected void Finish(int result)
	{
		if (m_isFinish)
		{
			return;
		}
		if (m_isClose)
		{
			m_isFinish = true;
			BackButtonManager.Instance.DeleteList(gameObject);
			Destroy(gameObject);
		}
		if (m_callback != null)
		{
			m_callback(this, result);
		}
	}
}
