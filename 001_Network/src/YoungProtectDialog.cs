/*
 * Walks a player through an age check: pick a birth year and month, confirm the computed age, and,
 * if under 20, answer a parental-consent screen. Each answer is saved through SaveDataManager.
 * Awake hides every sub-dialog and primes the year and month pickers; Start then resumes from the
 * saved record, finishing at once when nothing remains to ask. mStep records which sub-dialog is
 * showing, and OnClose, run from the back button each frame, uses it to step back, record a
 * refusal or end the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 *  
 *  「年齢確認ダイアログ」
 *  
 *  【備考】
 *  未成年対策用のダイアログ
 */
public class YoungProtectDialog : Dialog {

	/** 年齢ステップ定数.	*/
	public enum Step
	{
		/** Inputステップ */AGE_INPUT = 1,
		/** Confirmステップ */AGE_CONFIRM  = 2,
		/** Confirmステップ1 */PARENT_CONFIRM1 = 3,
		/** Confirmステップ2 */PARENT_CONFIRM2 = 4
	}

	/** 結果定数（このResult以上の値は呼び元側が独自に使って良い）. */
	public enum Result
	{
		/** 選択完了 */COMPLETE = 1,
		/** 選択未完 */INCOMPLETE = 2,
		/** エラー終了 */ERROR
	}

	/** 現在のステップ. */
	public Step mStep;

	/** 年セレクトウィンドウ. */
	public NumSelectWindow eYearSelectWin;
	/** 月セレクトウィンドウ. */
	public NumSelectWindow eMonthSelectWin;
	/** 年齢入力ダイアログ. */
	public GameObject eAgeInputDialog;
	/** 年齢確認ダイアログ. */
	public GameObject eAgeConfirmDialog;
	/** 保護者確認ダイアログ１. */
	public GameObject eParentConfirmDialog1;
	/** 保護者確認ダイアログ２. */
	public GameObject eParentConfirmDialog2;
	/** エラーダイアログ. */
	public GameObject eErrorDialog;
	/** 生年月ラベル１. */
	public Text eBirthText0;
	/** 生年月ラベル２. */
	public Text eBirthText1;
	/** 年齢表記ラベル. */
	public Text eAgeNumText;
	/** 選択開始年. */
	public int eYearStart;
	/** エラーメッセージ. */
	public Text eErrorMsg;

	/** エラー発生フラグ. */
	private bool m_isError;
	/** 年齢用の年. */
	private int m_ageYear;
	/** 年齢用の月. */
	private int m_ageMonth;
	/** 年齢 */
	private int m_ageNum;

	private static string BIRTH_FORMAT;
	private static string BIRTH_FORMAT2;
	/// <summary>
	/// Used until Awake replaces it from TextDataManager; the two birth formats have no default and
	/// are set only when their ids exist.
	/// </summary>
	private static string AGE_FORMAT = "{0}歳";

	void Awake()
	{
		mStep = Step.AGE_INPUT;

		eAgeInputDialog.SetActive(false);
		eAgeConfirmDialog.SetActive(false);
		eParentConfirmDialog1.SetActive(false);
		eParentConfirmDialog2.SetActive(false);
		eErrorDialog.SetActive(false);

		m_isError = false;

		// 生年月のフォーマット取得
		if (TextDataManager.ContainsId("MSG_COMPLIANCE_AGE_BIRTH_FORMAT")) {
			BIRTH_FORMAT = TextDataManager.Change("MSG_COMPLIANCE_AGE_BIRTH_FORMAT");
		}
		if (TextDataManager.ContainsId("MSG_COMPLIANCE_CONFIRM_AGE_BIRTH_DAY")) {
			BIRTH_FORMAT2 = TextDataManager.Change("MSG_COMPLIANCE_CONFIRM_AGE_BIRTH_DAY");
		}
		if (TextDataManager.ContainsId("MSG_COMPLIANCE_CONFIRM_AGE_OLD_NUM")) {
			AGE_FORMAT = TextDataManager.Change("MSG_COMPLIANCE_CONFIRM_AGE_OLD_NUM");
		}

		System.DateTime date = GameStateManager.GetCurrentTime();
		int year_max = date.Year;
		int year_min = eYearStart;
		int month_num = date.Month;

		// Years run from eYearStart to the current year, and both pickers start at the current
		// year and month, which yields an age of 0.
		eYearSelectWin.init(year_min, year_max, year_max);
		eMonthSelectWin.init(1, 12, month_num);

		eBirthText0.text = string.Format(BIRTH_FORMAT, year_max.ToString(), month_num.ToString());

		m_ageYear = year_max;
		m_ageMonth = month_num;

		// These callbacks keep the birth label in step with each picker change.
		eYearSelectWin.mOnNumValueChange = OnYearNumChange;
		eMonthSelectWin.mOnNumValueChange = OnMonthNumChange;
	}

	/** 年齢入力OKボタンの処理. */
	public void OnAgeInputOK()
	{
		// 選択値の取得.
		m_ageYear = eYearSelectWin.getSelectNum();
		m_ageMonth = eMonthSelectWin.getSelectNum();

		// 年齢の計算.
		System.DateTime date = GameStateManager.GetCurrentTime();
		// A year counts only once the current month is past the birth month. Example: born in
		// month 5 fifteen years ago gives 15 in month 6 but 14 in month 5. The same year and month
		// is forced to 0, and a later month of the current year gives -1.
		m_ageNum = date.Year - m_ageYear - 1 + (date.Month > m_ageMonth ? 1 : 0);
		if ((date.Year == m_ageYear) &&	(date.Month == m_ageMonth)) {
			m_ageNum = 0;
		}

		// エラーチェック
		//*******************
		if (m_ageNum < 0) {
			// A negative age keeps the player on the input step; the error dialog is registered
			// with the back button so that OnClose can dismiss it.
			eErrorDialog.SetActive(true);
			eErrorMsg.text = TextDataManager.Change("MSG_COMPLIANCE_ERROR_1");
			m_isError = true;

			// バックボタン用処理
			BackButtonManager.Instance.AddList(eErrorDialog, false);

			return;
		}

		// 次ステップへ移行
		eAgeInputDialog.SetActive(false);
		eAgeConfirmDialog.SetActive(true);

		eBirthText1.text = string.Format(BIRTH_FORMAT2, m_ageYear, m_ageMonth);
		eAgeNumText.text = string.Format(AGE_FORMAT, m_ageNum.ToString());

		mStep = Step.AGE_CONFIRM;

		Sound.PlayDecideSE();
	}

	/** 年齢確認OKボタンの処理. */
	public void OnAgeConfirmOK()
	{
		// 現在の状態を取得しセームデータに記録.
		SaveDataManager.Data.mYoungProtect = new SaveData.YoungProtect();
		// The record was just replaced with a new YoungProtect, so any earlier saved answers are
		// dropped before the birth data is stored.
		SaveDataManager.Data.mYoungProtect.SetBirth(m_ageYear, m_ageMonth, m_ageNum);
		SaveDataManager.Save();

		// 20歳以上であれば、ここで終わり
		if (m_ageNum >= 20) {
			Finish((int)Result.COMPLETE);
			return;
		}

		//　次ステップへ移行
		eAgeConfirmDialog.SetActive(false);
		eParentConfirmDialog1.SetActive(true);

		mStep = Step.PARENT_CONFIRM1;

		Sound.PlayDecideSE();
	}

	/** 保護者同意選択OKボタンの処理.	*/
	public void OnParentConfirmOK()
	{
		// 現在の状態を取得しセームデータに記録.
		SaveDataManager.Data.mYoungProtect.SetParentAgree(true);
		SaveDataManager.Save();
		Finish((int)Result.COMPLETE);

		Sound.PlayDecideSE();
	}

	/** バックボタンの処理.	*/
	public void OnClose()
	{
		// While the error dialog is open, the back action closes it on the input step and
		// otherwise ends the dialog with ERROR.
		if (m_isError) {
			// エラーダイアログ出現中の場合.
			if (mStep == Step.AGE_INPUT) {
				BackButtonManager.Instance.DeleteList(eErrorDialog);
				eErrorDialog.SetActive(false);
				m_isError = false;
			}
			else {
				Finish((int)Result.ERROR);
			}
			Sound.PlayDecideSE();
			return;
		}


		// Backing out of the first consent screen saves a refusal and moves to the second screen;
		// backing out there, or from the input step, ends with INCOMPLETE.
		if (mStep == Step.PARENT_CONFIRM1) {
			// 現在の状態を取得しセームデータに記録+状態遷移.
			SaveDataManager.Data.mYoungProtect.SetParentAgree(false);
			SaveDataManager.Save();

			//　次ステップへ移行
			eParentConfirmDialog1.SetActive(false);
			eParentConfirmDialog2.SetActive(true);
			mStep = Step.PARENT_CONFIRM2;
		}
		else if (mStep == Step.AGE_CONFIRM) {
			// 状態遷移.
			//　前ステップへ移行
			eAgeConfirmDialog.SetActive(false);
			eAgeInputDialog.SetActive(true);
			mStep = Step.AGE_INPUT;
		}
		else {
			// 保護者の同意を選択しなければ、アプリケーション終了
			Finish((int)Result.INCOMPLETE);
		}

		Sound.PlayDecideSE();
	}

	/** Update. */
	void Update()
	{
		// Both the dialog and its error dialog route the back button to OnClose.
		BackButtonManager.Instance.BackButtonProc(this.gameObject, OnClose);
		BackButtonManager.Instance.BackButtonProc(eErrorDialog, OnClose);
	}

	/** 年の選択値変更時のメソッド	*/
	public void OnYearNumChange(int num)
	{
		m_ageYear = num;
		// Year and month are passed as ints here but as strings in Awake; either form fills
		// BIRTH_FORMAT's placeholders.
		eBirthText0.text = string.Format(BIRTH_FORMAT, m_ageYear, m_ageMonth);
	}
	/** 月の選択値変更時のメソッド	*/
	public void OnMonthNumChange(int num)
	{
		m_ageMonth = num;
		eBirthText0.text = string.Format(BIRTH_FORMAT, m_ageYear, m_ageMonth);
	}

	/** 初期化 */
	public override void Start()
	{

		//　バックボタン管理._追加.
		BackButtonManager.Instance.AddList(this.gameObject, false);

		// セームデータから状態の取得.
		SaveData.YoungProtect youngProtect = SaveDataManager.Data.mYoungProtect;
		
		// Start may call Finish right after registering with the back button. Otherwise it shows
		// the first step the saved record still lacks: age input, then consent.
		if (youngProtect.mIsAdault || (youngProtect.mHasAgeConfirm && youngProtect.mHasParentConfirm))
		{
			// 成人になってるか、年齢と保護者同意がOKであれば終了
			Finish((int)Result.COMPLETE);
		}
		else if(!youngProtect.mHasAgeConfirm)
		{
			mStep = Step.AGE_INPUT;
			eAgeInputDialog.SetActive(true);
		}
		else if(!youngProtect.mHasParentConfirm)
		{
			mStep = Step.PARENT_CONFIRM1;
			eParentConfirmDialog1.SetActive(true);
		}
	}
}
