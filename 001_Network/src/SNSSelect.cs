/*
 * Shows a dialog that lists sign-in options as toggles and opens the next screen for the one
 * chosen, kept as a single static instance. CreateInstance loads the dialog prefab and a host
 * object carrying this component. The component's Start fills the dialog texts, builds one toggle
 * node per option under a shared ToggleGroup, and wires the close and OK buttons. Close, the back
 * button and a confirmed OK all destroy the nodes, hide the dialog, unregister from
 * BackButtonManager and delete the static instance. Pressing OK with no toggle on does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class SNSSelect : MonoBehaviour
{
    /// <summary>
    /// A static pair shared by all callers: the instantiated dialog prefab and the separate host
    /// object carrying this component. DeleteInstance destroys and clears both.
    /// </summary>
    private static GameObject s_snsprefab = null;
    private static GameObject s_snssel = null;

	enum SnsSelectState
	{
        [Label ("FB_SELECT_PASSWORD")]　
		 FB_SELECT_PASSWORD =0,
	    [Label ("FB_SELECT_FACEBOOK")]　
		 FB_SELECT_FACEBOOK,
		[Label ("FB_SELECT_TWITTER")]　
		 FB_SELECT_TWITTER,
        [Label ("FB_SELECT_LINE")]　
		 FB_SELECT_LINE,
        [Label ("FB_SELECT_GOOGLE")]　
		 FB_SELECT_GOOGLE,
	}
	/// <summary>
	/// Only the first SNSSelectMax entries of the name and image tables are read, so two nodes are
	/// built, index 0 and index 1.
	/// </summary>
	private static int SNSSelectMax = 2;
	private static readonly string[] SNSSelectNameTbl = {
		                                                  "MSG_SNS_DCHANGE_S_01",
		                                                  "MSG_SNS_DCHANGE_S_02",
		                                                  "MSG_SNS_DCHANGE_S_02",
		                                                  "MSG_SNS_DCHANGE_S_02",
		                                                  "MSG_SNS_DCHANGE_S_02"
	                                                  };

    private static readonly int[] SNSSelectImageTbl = {0,1,2,3,4};

    [SerializeField]
    public RectTransform e_Snsprefab;
    public RectTransform e_Seleect_Contents;

    public GameObject e_SnsSelectObject = null;
	public Sprite e_IconFacebook = null;
	private RectTransform[] m_snsSelect;
	private ToggleGroup m_toggleGroup;
	private GameObject m_iconObject = null;

////////
	public static void CreateInstance()
	{
        s_snsprefab = GameObject.Instantiate(Resources.Load("Common/SnsConnect/SnsDeviceSelect")) as GameObject;
        if(null != s_snsprefab)
        {
            // The host is created only if the prefab loaded, so a missing resource leaves Instance
            // null and IsInstance false.
            s_snssel = new GameObject("SNSSelecterr");
            s_snssel.AddComponent<SNSSelect>();
        }
	}
	public static GameObject Instance {
		get {
			if (s_snssel == null) {
				CreateInstance ();
			}
			return s_snssel;
		}
	}
	public static void DeleteInstance() {
		if (s_snsprefab != null) {
			Destroy (s_snsprefab);
			s_snsprefab = null;
		}
		if (s_snssel != null) {
			Destroy (s_snssel);
			s_snssel = null;
		}
	}
	public static bool IsInstance {
		get {
			return s_snssel != null;
		}
	}

	void Awake()
	{
	}
    public void Start()
    {
        SNSSelectButtonClick();
    }
    public void SNSSelectButtonClick(){
		if (e_SnsSelectObject != null) {
			e_SnsSelectObject.SetActive (true);
		}
		// Dialog parts are located by object name with GameObject.Find, which only sees active
		// objects, so these names must exist on active objects when Start runs.
		GameObject titleText = GameObject.Find ("SnsTitleText");
		string title = TextDataManager.Change ("MSG_SNS_DCHANGE_02");
		Text snsTitle = titleText.GetComponent<Text> ();
		snsTitle.text = title;

		titleText = GameObject.Find("SnsHelpText");
		title = TextDataManager.Change ("MSG_SNS_DCHANGE_03");
		Text snsHelp = titleText.GetComponent<Text> ();
		snsHelp.text = title;

		titleText = GameObject.Find("SnsScrollText");
		title = TextDataManager.Change ("MSG_SNS_DCHANGE_04");
		Text snsScroll = titleText.GetComponent<Text> ();
		snsScroll.text = title;

		GameObject snsSlelectCont = GameObject.Find ("Select_Content");
		e_Seleect_Contents = snsSlelectCont.GetComponent<RectTransform> ();

		m_snsSelect = new RectTransform[SNSSelectMax];

		GameObject toggleGroup = GameObject.Find ("SelectGroup");
		m_toggleGroup = toggleGroup.GetComponent<ToggleGroup> ();

		e_Snsprefab = s_snsprefab.GetComponent<RectTransform> ();

		Texture2D Icon =  GameObject.Instantiate (Resources.Load ("Common/SnsConnect/FacebookIcon")) as Texture2D;
		// The sprite takes a 256x256 pixel rect from the texture's bottom-left corner, with its
		// pivot at (0, 0).
		e_IconFacebook = Sprite.Create (Icon, new Rect (0, 0, 256, 256), new Vector2 ());

		//=====
		//　生成
		//=====
		for (int i = 0; i < SNSSelectMax; i++) {
			GameObject go = GameObject.Instantiate (Resources.Load ("Common/SnsConnect/SelectNode")) as GameObject;
			RectTransform _newPanel = go.GetComponent<RectTransform> ();
			_newPanel.SetParent (e_Seleect_Contents, false);
            string index = string.Empty + i;
            // Each node name combines the prefab instance's name with the index, and the icon is
            // then found by a path below that name.
            _newPanel.name = s_snsprefab.name + index;

			string message = TextDataManager.Change(SNSSelectNameTbl[i]);
			Text	msgText = _newPanel.GetComponentInChildren<Text>();
			msgText.text = string.Empty + message;

			string objectName = _newPanel.name + "/ToggleSelect/SelectIcon";
			m_iconObject = GameObject.Find(objectName);
			if(m_iconObject != null) {
				// Image table value 0 makes the icon fully transparent through alpha 0. Value 1
				// shows the Facebook sprite. Other values leave the icon as it was built.
				switch(SNSSelectImageTbl[i]) {
	              case 0:
					{
						Image	image = m_iconObject.GetComponent<Image>();
						if(image != null) {
							image.color = new Color (255, 255, 255, 0f);
						}
					}
					break;
	              case 1:
					{
						Image	image = m_iconObject.GetComponent<Image>();
						if(image != null) {
							image.sprite = e_IconFacebook;
						}
					}
					break;
				}
	          

			}

			Toggle _toggle = _newPanel.GetComponentInChildren<Toggle> ();
			// Sharing one ToggleGroup allows at most one node to be on; all nodes start off.
			_toggle.group = m_toggleGroup;
			_toggle.isOn = false;
            int j = i;
			m_snsSelect [j] = _newPanel;
		}
        GameObject  b = GameObject.Find("SnsCloseBtn");
        UnityEngine.UI.Button btn = b.GetComponent<Button>();
        btn.onClick.AddListener(SNSSelectCloseBtn);

        GameObject a = GameObject.Find("SnsOKButton");
        UnityEngine.UI.Button okBtn = a.GetComponent<Button>();
        okBtn.onClick.AddListener(SNSPreparationSelectOk);

        BackButtonManager.Instance.AddList(this.gameObject, false);
	}

    void Update()
    {
        // Every frame, the back button is routed to the same handler as the close button.
        BackButtonManager.Instance.BackButtonProc(this.gameObject, SNSSelectCloseBtn);
    }
    public void SNSSelectCloseBtn(){

		for (int i = 0; i < SNSSelectMax; i++) {
			if (m_snsSelect [i] != null) {
				GameObject.Destroy (m_snsSelect [i].gameObject);
				m_snsSelect [i] = null;
			}
		}

		if (e_SnsSelectObject != null) {
			e_SnsSelectObject.SetActive (false);
		}
		if (Sound.mIsSoundLoad) {
			Sound.PlayCancelSE();
		}

		if (s_snsprefab != null) {
			s_snsprefab.SetActive (false);
		}

        BackButtonManager.Instance.DeleteList(this.gameObject);
        DeleteInstance();
    }
	public void SNSPreparationSelectOk(){
		int selectNum = -1;
		// The first toggle that is on decides the choice. If none is on, selectNum stays -1 and
		// the dialog remains open.
		for (int i = 0; i < SNSSelectMax; i++) {
			Toggle _toggle = m_snsSelect [i].GetComponentInChildren<Toggle>();

			if (_toggle.isOn) {
				selectNum = i;
				break;
			}
		}
		if (selectNum >= 0) {

			for (int i = 0; i < SNSSelectMax; i++) {
				if (m_snsSelect [i] != null) {
					GameObject.Destroy (m_snsSelect [i].gameObject);
					m_snsSelect [i] = null;
				}
			}
			if (e_SnsSelectObject) {
				e_SnsSelectObject.SetActive (false);
			}

			// The toggle index is used directly as the enum value, so node order must match the
			// enum: 0 is password, 1 is Facebook.
			SnsSelectState snsSelect = (SnsSelectState)(selectNum);
			switch (snsSelect) {
			case SnsSelectState.FB_SELECT_PASSWORD:
				PassSetting.CreateInstance();
				if (PassSetting.IsInstance) {
					PassSetting.Instance.gameObject.SetActive(true);
				}
				break;
			case SnsSelectState.FB_SELECT_FACEBOOK:
				SNSNext.CreateInstance();
				if (SNSNext.IsInstance) {
					SNSNext.Instance.gameObject.SetActive(true);
				}
				break;
			case SnsSelectState.FB_SELECT_TWITTER:
				break;
			case SnsSelectState.FB_SELECT_LINE:
				break;
			case SnsSelectState.FB_SELECT_GOOGLE:
				break;
			}
			if (Sound.mIsSoundLoad) {
				//決定音
				Sound.PlayDecideSE ();
			}

			if (s_snsprefab != null) {
				s_snsprefab.SetActive (false);
			}

            BackButtonManager.Instance.DeleteList(this.gameObject);
            // DeleteInstance destroys this component's own host object, so nothing should use this
            // instance afterwards.
            DeleteInstance();
		}
	}

}
