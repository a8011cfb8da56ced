/*
 * Shows and hides a single persistent loading screen that can display a percentage, a campaign or
 * fallback background, and tips that cycle on each tap. The first access to Instance instantiates
 * the prefab, and its Awake registers it. Enable shows the root object and picks logo or tips mode
 * from the flag set by SetTipsActive. Disable either closes at once or starts a fade-out; Update
 * then waits for the fade to end, fades back in, runs the one-shot callback and closes. Closing
 * always turns tips mode off, so callers must set it again before each Enable to show tips.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowLoadingImage : MonoBehaviour
{
	static private readonly string PREFAB_NAME = "Common/NowLoadingImage/NowLoadingImageTips";

	// tips_type of the tips table (TitleScene passes 1; 3 is the default)
	public enum TipsType
	{
		SPECIAL_PRACTICE = 2,	// 特訓
		FORMATION_ETC = 3,		// フォーメーションなど
	}

	bool m_tips;
	/// <summary>
	/// Index of the next tip to show in m_tips_list. Init resets it to 0 on every Enable.
	/// </summary>
	int m_last_tips_no = 0;
	int m_tips_type;
	TipsData[] m_tips_list = null;

	public delegate void CallbackFadeInTiming();
	/// <summary>
	/// Called once by Update when the fade-in after a faded Disable starts, then cleared, so it
	/// must be set again for each Disable.
	/// </summary>
	CallbackFadeInTiming m_callbackFadeInTiming;

	public void SetFadeInTimingCallback(CallbackFadeInTiming callback) {
		m_callbackFadeInTiming = callback;
	}

	static private NowLoadingImage m_instance;
	/// <summary>
	/// When no instance exists, this loads and instantiates the prefab and relies on that object's
	/// Awake to assign m_instance before the getter returns.
	/// </summary>
	static public NowLoadingImage Instance
	{
		get
		{
			// シーン上にいなかったらResourcesから生成
			if (m_instance == null)
			{
				// ロードされるNowLoading
				Object asset = Resources.Load(PREFAB_NAME);

				Instantiate(asset);
			}

			return m_instance;
		}
	}

	void Awake()
	{
		// The first instance survives scene loads and becomes the singleton. Later copies destroy
		// themselves and return before touching any fields.
		if (m_instance == null)
		{
			DontDestroyOnLoad( gameObject ); 
			m_instance = this;
		}
		else
		{
			Object.Destroy(this.gameObject);
			return;
		}
		// The percent label must sit at CanvasOBJ/PercentText under e_rootObject, or this lookup
		// throws.
		m_percentTextObj = e_rootObject.transform.Find("CanvasOBJ").transform.Find("PercentText").gameObject;
		m_percentText = m_percentTextObj.GetComponent<Text>();
		m_disable = false;
		m_tips = false;
		// The default tips type is 3 until SetTipsType changes it.
		m_tips_type = 3;
		Init();

		CommonObject.Instance.Attach(this.gameObject);

		// The screen starts hidden and only appears through Enable.
		e_rootObject.SetActive(false);
	}

	void Start()
	{
		
	}

	void Update()
	{
		// A faded Disable leaves m_disable set. Once the fader stops reporting a running fade, a
		// 0.25 s fade-in starts and close resets the flag, so this branch runs only once.
		if (m_disable) {
			if (!Fader.Instance.IsFade()) {
				Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
				if (m_callbackFadeInTiming != null)
				{
					m_callbackFadeInTiming();
					m_callbackFadeInTiming = null;
				}
				close();
			}
		} else {
			// While tips are shown, each new first-finger touch advances to the next tip.
			if (m_tips && IsTouchBegan()) {
				TipsProc();
			}
		}
	}

	/// <summary>
	/// アプリケーション終了
	/// </summary>
	void OnApplicationQuit() {
		m_instance = null;
		Destroy(this);
	}

	private GameObject m_percentTextObj;
	private Text m_percentText;
	private bool m_disable;

	public GameObject e_rootObject;
	public ImageLocalize eBgImageLocalize;
	public RawImage eBgTexture;
	public Texture eDefaultTexture;
	public Texture eTipsTexture;
	public Text eNowLoadingText;
	public GameObject eSecretaryObj;
	public Text eTextTipsTitle;
	public Text eTextTips;
	public GameObject eLogoObject;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init()
	{
		m_last_tips_no = 0;
		if (eTextTipsTitle != null)
		{
			eTextTipsTitle.text = TextDataManager.Change("MSG_LOADING_T_TITLE");
		}
		if (eNowLoadingText != null) {
			eNowLoadingText.text = TextDataManager.Change ("MSG_LOADING_T_LOAD");
		}
	}

	/// <summary>
	/// 有効になっているかどうか
	/// </summary>
	/// <returns><c>true</c>, if enable was ised, <c>false</c> otherwise.</returns>
	public bool IsEnable()
	{
		return e_rootObject.activeSelf;
	}	

	/// <summary>
	/// 有効にする
	/// </summary>
	public void Enable()
	{
		// Calls while the screen is already visible do nothing, so registration with
		// BackButtonManager and the tip list are set up only once per showing.
		if (e_rootObject.activeSelf == false) {
			e_rootObject.SetActive (true);
			m_disable = false;

			BackButtonManager.Instance.AddList(this.gameObject);
			Init();
			if(m_tips==true){
				if (eLogoObject != null) {
					eLogoObject.SetActive (false);
				}
				// The tips table is loaded on first use if it is still empty.
				if(TipsDataManager.Count == 0){
					TipsDataManager.Instance.Load(-1);
				}
				if (eSecretaryObj != null) {
					eSecretaryObj.SetActive(true);
				}
				m_tips_list = TipsDataManager.GetDataRandomList(m_tips_type);
				// The first tip shows at once instead of waiting for a touch.
				TipsProc();
			}else{
				if (eLogoObject != null) {
					eLogoObject.SetActive (true);
				}
				if (eSecretaryObj != null) {
					eSecretaryObj.SetActive(false);
				}
			}

			GameStateManager GSM = GameStateManager.GetInstance();
			GSM.SetLoadingCircle(false, false);
			DialogManager.mInstance.SetLoadingCircleActive(false);
		}
	}

	/// <summary>
	/// 無効にする
	/// </summary>
	/// <param name="fade">If set to <c>true</c> fade.</param>
	public void Disable(bool fade = true)
	{
		// Does nothing when the screen is already hidden. With fade=false, close runs at once and
		// clears m_disable, so Update starts no fade-in and the callback is not called.
		if (e_rootObject.activeSelf == true) {
			m_disable = true;
			if(fade){
				Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
			}else{
				close();
			}
			if(TipsDataManager.IsExistInstance)
				TipsDataManager.Instance.Reset();
			BackButtonManager.Instance.DeleteList(this.gameObject);
		}
	}

	/// <summary>
	/// 非表示処理
	/// </summary>
	private void close()
	{
		// The guard limits hiding to a pending Disable. SetTipsActive(false) here also resets the
		// background to the default texture.
		if (m_disable) {
			m_disable = false;
			e_rootObject.SetActive (false);
			SetTipsActive(false);
			DialogManager.mInstance.CloseSecretary();
			GameStateManager GSM = GameStateManager.GetInstance();
			GSM.UpdateLoadingCircleState();
			DialogManager.mInstance.SetLoadingCircleActive(DialogManager.mInstance.IsNetworkAccess);
		}
	}

	/// <summary>
	/// 処理進捗
	/// </summary>
	/// <param name="percent">Percent.</param>
	public void SetProgress(int percent)
	{
		// The number is formatted into the localized percent message, so the message text decides
		// how the value is shown.
		m_percentText.text = StringUtility.Format(TextDataManager.Change("MSG_LOADING_T_PERCENT"), percent);
	}

	/// <summary>
	/// 処理進捗の状態
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void SetProgressActive(bool flg)
	{
		m_percentTextObj.SetActive(flg);
	}

	/// <summary>
	/// 背景の状態
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void SetBGActive(bool flg)
	{
		eBgTexture.gameObject.SetActive(flg);
	}

	/// <summary>
	/// 背景画像の設定
	/// </summary>
	public void SettingBgTexure()
	{
		// A campaign loading image for the saved division wins when it loads. Otherwise the tips
		// texture or the default texture is used, depending on m_tips, and a null field leaves the
		// current texture.
		bool result = false;

		int division = SaveDataManager.Data.division_id;
		if (CampaignSchedulesDataManager.Count == 0) {
			CampaignSchedulesDataManager.Instance.Load(-1);
		}

		CampaignSchedulesData currentData = CampaignSchedulesDataManager.GetDataOpeningLoading(division);

		if (currentData != null && eBgImageLocalize != null) {
			if (eBgImageLocalize.LoadTexture(currentData.image, currentData.assetbundle_no)) {
				result = true;
			}
		}

		if (result == true) {
			return;
		}

		if (m_tips) {
			if (eBgTexture != null && eTipsTexture != null) {
				eBgTexture.texture = eTipsTexture;
			}
		} else {
			if (eBgTexture != null && eDefaultTexture != null) {
				eBgTexture.texture = eDefaultTexture;
			}
		}
	}

	/// <summary>
	/// tips設定
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetTipsType(int type)
	{
		m_tips_type = type;
	}

	/// <summary>
	/// Tipsの状態
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void SetTipsActive(bool flg)
	{
		// The background is refreshed at once, because its fallback texture depends on this flag.
		m_tips = flg;
		SettingBgTexure();
	}

	/// <summary>
	/// テキスト進捗
	/// </summary>
	private void TipsProc()
	{
		if (m_tips) {
			// TIPS読込
			string text = string.Empty;
			// The index wraps both before and after reading. With 3 tips, index 2 shows the third
			// tip and wraps to 0. If the list has shrunk, a stale index of 5 resets to 0 first. An
			// empty list shows an empty string.
			if (m_tips_list.Length > 0) {
				if (m_last_tips_no >= m_tips_list.Length) {
					m_last_tips_no = 0;
				}
				text = m_tips_list[m_last_tips_no].text_key;
				m_last_tips_no++;
				if (m_last_tips_no >= m_tips_list.Length) {
					m_last_tips_no = 0;
				}

				text = GameStateManager.GetAssistantMessage(text);
			}
			if (eTextTips != null) {
				eTextTips.text = TextDataManager.HyphenationString(text, eTextTips.gameObject);
			}
		}
	}

	/// <summary>
	/// タッチを開始したタイミング
	/// </summary>
	public static bool IsTouchBegan()
	{
		bool b = false;

		// Only the first touch is checked, and only in its Began phase, so holding a finger does
		// not advance the tips.
		if( 0 < Input.touchCount )
		{
			if( TouchPhase.Began == Input.GetTouch( 0 ).phase )
			{
				b = true;
			}
		}

		return b;
	}
}
