/*
 * Runs a modal dialog. The caller sets a message, which CODE_NEW_PAGE may split into pages, and a
 * ButtonType that picks which of six button objects are shown. Start sets the state to In and
 * Update moves it to Normal one frame later. Button handlers and the back button act only in
 * Normal; a handler stores a result and switches to Out. In Out, Update passes the result to
 * Finish, and if GetClose is still false it returns to Normal, so taps are accepted again. An
 * optional input field is trimmed while typing and again at end of edit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

// ダイアログ
public class BaseDialog : Dialog
{
	/// <summary>
	/// Each value selects the button set that SetButtonTypeProcess shows; SystemNotSet and Kind
	/// show none.
	/// </summary>
	public enum ButtonType{
		SystemNotSet = -1,
		Ok = 0,
		OkClose = 1,
		YesNo = 2,
		YesNoClose = 3,
		LeftRight = 4,
		LeftRightClose = 5,
		Kind = 6,		// 種類
	}

	/// <summary>
	/// Handlers pass these values as plain ints to SetResult, for example Right becomes 5.
	/// </summary>
	public enum Result{
		Ok = 0,		// ボタンはＯｋだけど Yes,No,Close のどれかが返ってくるかもしれない
		Yes = 1,
		No = 2,
		Close = 3,	// タイマー閉じるなど
		Left = 4,
		Right = 5,
		Kind = 6,
	}

	// OKボタンオブジェクト
	public GameObject eButtonOk;
	public GameObject eButtonClose;
    public UnityEngine.UI.Button e_ButtonCloseButton;

	public GameObject eButtonYes;
	public GameObject eButtonNo;

	public GameObject eButtonLeft;	// Yes のかわり
    public UnityEngine.UI.Button e_ButtonLeftButton;
	public GameObject eButtonRight;	// No のかわり
	public GameObject e_ButtonRightTapHere;

    /// <summary>
    /// SetMessage splits on this separator and each piece becomes one page.
    /// </summary>
    public static readonly string CODE_NEW_PAGE = "#%$p#";

    // 内部イメージの表示を行なうためのコードタグ
    public static readonly string CODE_IMAGE_START = "#%$is#";
	public static readonly string CODE_IMAGE_END = "#%$ie#";

    // 内部アイテムイメージの表示を行うためのコードタグ
    public static readonly string CODE_ITEM_IMAGE_START = "#%$iis#";
    public static readonly string CODE_ITEM_IMAGE_END = "#%$iie#";

    // メッセージ表示欄
    public GameObject eInputField;
    public GameObject eTitleBase;
    public UnityEngine.UI.Text eTitle;
	public UnityEngine.UI.Text eMessageText;
	public UnityEngine.UI.Text eButtonOkText;
	public UnityEngine.UI.Text eButtonLeftText;
	public UnityEngine.UI.Text eButtonRightText;
	/// <summary>
	/// messages holds the pages, page indexes the one in pageMessage, and UpdateButtonType uses
	/// page to tell whether the last page is showing.
	/// </summary>
	private string[] messages = null;
	private int	page = 0;
	private string pageMessage;
	/// <summary>
	/// Maximum UTF-16 byte count for the input field; 0 or less means no limit.
	/// </summary>
	private int inputStringLen;
	public UnityEngine.UI.Image eImageMaskUp;
	public UnityEngine.UI.Image eImageMaskDown;
	public GameObject eWindowScrollbar;
	public UnityEngine.UI.Scrollbar eScrollbar;

	private int mResult = 0;
    private enum Status{None, In, Normal, Out};
    private Status state = Status.None;

    private ButtonType buttonType = ButtonType.SystemNotSet;

    /// <summary>
    /// While set, Update skips back-button handling, and SetTapHere has disabled the left and close
    /// buttons.
    /// </summary>
    private bool m_isTapHere  = false; //「TAP HERE」テキスト用フラグ


    public override void Start(){
        base.Start();

		Vector3 vector = this.transform.localPosition ;
		vector.x = 0.0f ;
		vector.y = 0.0f ;
		// Only x and y are reset; z keeps its value.
		this.transform.localPosition = vector ;

		eImageMaskUp.gameObject.SetActive(false);
		eImageMaskDown.gameObject.SetActive(false);

        // Until Update moves the state to Normal on the next frame, every button handler returns
        // early.
        state = Status.In;
	}

    void Update()
    {
        switch (state)
        {
            case Status.None:
                break;
            case Status.In:
                state = Status.Normal;
                break;
            case Status.Normal:
                if (m_isTapHere)
                {
                    break;
                }
                // The back button acts like the dismissive button of each type: Ok for Ok, No for
                // YesNo, and Close for the Close variants; for LeftRight, Kind and SystemNotSet it
                // does nothing.
                BackButtonManager.Instance.BackButtonProc(this.gameObject,
                    delegate
                    {
                        switch (buttonType)
                        {
                            case ButtonType.Ok:
                                OnButtonClickOk();
                                break;
                            case ButtonType.OkClose:
                                OnButtonClickClose();
                                break;
                            case ButtonType.YesNo:
                                OnButtonClickNo();
                                break;
                            case ButtonType.YesNoClose:
                                OnButtonClickClose();
                                break;
                            case ButtonType.LeftRightClose:
                                OnButtonClickClose();
                                break;
                        }
                    });                
                break;
            case Status.Out:
                // Finish gets the stored result on every Out frame until GetClose is true.
                Finish(mResult);
                // 閉じるアニメが終わってなければキャンセルする
                if (GetClose() == false)
                {
                    // もどす
                    state = Status.Normal;
                }
                break;
        }
    }

	// メッセージを取得する
	public string GetMessage(){
		return pageMessage;
	}

	// メッセージをセットする
	public void SetMessage(string message){
		if(message != null){
			// StringSplitOptions.None keeps empty pieces, so two adjacent separators produce a
			// blank page; text without a separator becomes a single page.
			messages = message.Split(new string[] { CODE_NEW_PAGE }, System.StringSplitOptions.None) ;
		}else{
			messages = null;
		}
		page = 0 ;
		// A null message leaves messages null and the text null, so the first Ok tap finishes the
		// dialog.
		SetMessageProcess( messages != null ? messages[ page ] : null ) ;
	}
	
	private void SetMessageProcess( string message ){
		pageMessage = message ;
		UpdateMessage();
	}

	// メッセージを更新する
	private void UpdateMessage()
    {
		if(eMessageText == null)
        {
			// Looked up by path only when no reference was assigned.
			eMessageText = this.transform.Find( "Dialog_Body/Dialog_Text" ).gameObject.GetComponent<Text>() ;
		}
		if(eMessageText != null)
        {
			eMessageText.text = pageMessage ;
		}
		if (eWindowScrollbar != null)
		{
			// The scrollbar is hidden on every message update.
			eWindowScrollbar.SetActive(false);
		}
	}

	// ボタンの種類をセットする
	public void SetButtonType( ButtonType type ){
		buttonType = type;
		// Call this after SetMessage, because forcing Ok on pages before the last depends on
		// messages and SetMessage does not refresh the buttons itself.
		UpdateButtonType();
	}

	// こちらで無効にしたいときに呼ぶ
	public void SetDisableInputField(){
		eInputField.SetActive(false);	// 非表示
	}

	// ボタンの種類を更新する
	private void UpdateButtonType()
    {
		ButtonType type = buttonType;
		if(messages != null && page < messages.Length-1){
			// Example: three pages with YesNo show only Ok on pages 0 and 1, then Yes and No on
			// page 2.
			type = ButtonType.Ok;					// 最後以外のメッセージの場合には強制的に Ok ボタンのみにする
		}
		SetButtonTypeProcess( type ) ;
	}
	
	// ボタンの種類を更新する
	private void SetButtonTypeProcess( ButtonType type ){
		// Everything is hidden first so that only the buttons of the new type stay visible.
		eButtonClose.gameObject.SetActive(false) ;
		eButtonOk.gameObject.SetActive(false) ;
		eButtonYes.gameObject.SetActive(false) ;
		eButtonNo.gameObject.SetActive(false) ;
		eButtonLeft.gameObject.SetActive(false) ;
		eButtonRight.gameObject.SetActive(false) ;
		
		switch( type )
        {
			case ButtonType.SystemNotSet:
				break;
			case ButtonType.Ok:
				GetButton( Result.Ok ).gameObject.SetActive(true);
				break;
			case ButtonType.OkClose:
				GetButton( Result.Ok ).gameObject.SetActive(true);
				GetButton( Result.Close ).gameObject.SetActive(true);
				break;
			case ButtonType.YesNo:
				GetButton( Result.Yes ).gameObject.SetActive(true);
				GetButton( Result.No ).gameObject.SetActive(true);
				break;
			case ButtonType.YesNoClose:
				GetButton( Result.Yes ).gameObject.SetActive(true);
				GetButton( Result.No ).gameObject.SetActive(true);
				GetButton( Result.Close ).gameObject.SetActive(true);
				break;
			case ButtonType.LeftRight:
				GetButton( Result.Left ).gameObject.SetActive(true);
				GetButton( Result.Right ).gameObject.SetActive(true);
				break;
			case ButtonType.LeftRightClose:
				GetButton( Result.Left ).gameObject.SetActive(true);
				GetButton( Result.Right ).gameObject.SetActive(true);
				GetButton( Result.Close ).gameObject.SetActive(true);
				break;
		}
	}

	// ボタンを取得する
	private GameObject GetButton( Result idnt )
    {
		switch( idnt )
        {
			case Result.Ok:
				return eButtonOk;
			case Result.Yes:
				return eButtonYes;
			case Result.No:
				return eButtonNo;
			case Result.Close:
				return eButtonClose;
			case Result.Left:
				return eButtonLeft;
			case Result.Right:
				return eButtonRight;
			default:
				// Result.Kind lands here, so SetButtonLabel with Kind throws.
				throw new System.Exception("wrong button idnt=" + idnt );
		}
	}

    // 結果を返して消す
    private void SetResult(int result)
    {
        mResult = result;

        // Leaving Normal makes further taps no-ops until Update either finishes or resets the
        // state.
        state = Status.Out;
    }

    // ボタン押下処理
    public void OnButtonClickOk()
	{
		if (state != Status.Normal)
		{
			return;
		}

        Sound.PlayDecideSE() ;

		// Each Ok tap advances one page; past the last page, or with no messages, the dialog
		// finishes with result 0.
		page ++ ;	// 次のページへ
		if( messages != null && page < messages.Length ){
			SetMessageProcess( messages[ page ]  );
			UpdateButtonType();
		}else{
			SetResult( 0 ) ;
		}
	}

    // ボタン押下処理
    public void OnButtonClickYes()
    {
		if (state != Status.Normal)
		{
			return;
		}

        Sound.PlayDecideSE() ;
        SetResult(1);
    }

    // ボタン押下処理
    public void OnButtonClickNo()
    {
		if (state != Status.Normal)
		{
			return;
		}

        Sound.PlayCancelSE();
        SetResult(2);
    }

    // ボタン押下処理
    public void OnButtonClickClose()
    {
		if (state != Status.Normal)
		{
			return;
		}

        Sound.PlayCancelSE();
        SetResult(3);
    }

    // ボタン押下処理
    public void OnButtonClickLeft()
    {
		if (state != Status.Normal)
		{
			return;
		}

        Sound.PlayDecideSE();
        SetResult(4);
    }

    // ボタン押下処理
    public void OnButtonClickRight()
    {
		if (state != Status.Normal)
		{
			return;
		}

        Sound.PlayDecideSE();
        SetResult(5);
    }

    // ボタンラベルを変更する
    public void SetButtonLabel( Result idnt, string label ){
        GameObject button = GetButton( idnt ) ;
        // Takes the first Text among the button's children, so each button object needs one.
        Text text = button.GetComponentInChildren<Text>() ;
		text.text = label;
    }
    
    // インプットフィールドのラベルを設定する
    public void SetInputFieldParam(string defaultParam, string placeHolder, int stringlen = 0)
    {
        eInputField.SetActive(true);	// 表示

        InputField input = eInputField.GetComponent<InputField>();

        input.text = defaultParam;
        input.transform.Find("Placeholder").gameObject.GetComponent<Text>().text = placeHolder;

        // The default 0 leaves input unlimited in InputLimitText.
        inputStringLen = stringlen;
    }

    // テキスト取得
    public string GetInputText()
    {
        InputField input = eInputField.GetComponent<InputField>();
        return input.text;
    }

    //1byte文字のみの文字列に対して処理を行うので切られすぎに注意
    public void InputValueChange()
    {
        InputField input = eInputField.GetComponent<InputField>();
        // Runs on every change: 4-byte characters are removed first, then the byte limit is
        // applied.
        string temp = LanguageDataManager.Return4byteStringDelete(input.text);
        input.text = InputLimitText(temp);
    }

    //1byte文字のみの文字列に対して処理を行うので切られすぎに注意
    public void InputEndEdit()
    {
        InputField input = eInputField.GetComponent<InputField>();
        string temp = LanguageDataManager.Return4byteStringDelete(input.text);
        temp = InputLimitText(temp);
        // Newlines are removed only at end of edit, not while typing.
        temp = temp.Replace("\n", string.Empty);
        temp = temp.Replace(System.Environment.NewLine, string.Empty);
        input.text = temp;

        // Copies the trimmed value into the child Text display when the two differ.
        if (input.text != input.transform.Find("Text").gameObject.GetComponent<Text>().text)
        {
            input.transform.Find("Text").gameObject.GetComponent<Text>().text = input.text;
        }
    }

    // 入力制限
    public string InputLimitText(string text)
    {
        if(inputStringLen > 0)
        {
            while(true)
            {
                // Counts UTF-16 bytes, two per BMP character, so with a limit of 10 the text
                // abcdefg (14 bytes) loses one character per pass until abcde (10 bytes) remains.
                if(System.Text.Encoding.Unicode.GetByteCount(text) > inputStringLen)
                {
                    text = text.Substring(0,  text.Length - 1);
                }
                else
                {
                    break;
                }
            }
        }

        return text;
    }

    // ボタンの名称を変更する
    public void SetOkButtonName(string name){
		if(eButtonOkText != null){
			eButtonOkText.text = name;
		}
	}

	public void SetButtonName(string left, string right){
		if(eButtonLeftText != null){
			eButtonLeftText.text = left;
		}
		if(eButtonRightText != null){
			eButtonRightText.text = right;
		}
	}

	public void SetRichText(bool is_rich)
	{
		// Unlike UpdateMessage, this does not look up eMessageText, so it needs the reference
		// already set.
		eMessageText.supportRichText = is_rich;
	}

    public void SetTitle(string str)
    {
        if(eTitle != null && eTitleBase != null)
        {
            // Both references must be set; a null title hides the title bar.
            if(str != null)
            {
                eTitleBase.SetActive(true);
                eTitle.text = str;
            }
            else
            {
                eTitleBase.SetActive(false);
            }
        }
    }

    /*
     * テキストTAP HERE専用　有効設定関数
     */
    public void SetTapHere(bool flg)
    {
        // While on, the TAP HERE marker is shown, the left and close buttons stop taking clicks,
        // and Update ignores the back button; the right button is not changed.
        m_isTapHere = flg;

        if (e_ButtonRightTapHere != null)
        {
            e_ButtonRightTapHere.SetActive(flg);
        }

        if (this.e_ButtonLeftButton != null)
        {
			this.e_ButtonLeftButton.enabled = !flg;
        }

        if (this.e_ButtonCloseButton != null)
        {
			this.e_ButtonCloseButton.enabled = !flg;
        }
    }
}
