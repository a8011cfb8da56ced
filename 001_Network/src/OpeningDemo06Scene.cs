/*
 * Runs a sign-up form in which the player picks an area, then a hometown inside that area, then
 * sets a club name and a chat name, confirms them and sends a sign-up request. Start loads any
 * master-data table that is still empty and remembers which ones it loaded, so that ReleaseData
 * resets only those. Progress is gated by mState and the mask objects. The first area choice
 * unmasks the hometown step. The first hometown choice unmasks both name fields, fills in their
 * defaults and shows the Yes button. OnButtonClickOk validates the input and opens a confirmation
 * dialog; OnButtonYes builds UserData and sends MessageSignUp, and callbackMessage stores the
 * result and sets mIsEnd, after which the guarded handlers stop responding.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class OpeningDemo06Scene : MonoBehaviour {

	/// <summary>
	/// Indexes eMaskObj; Num is the entry count and sizes that array, so any new pattern must go
	/// before Num.
	/// </summary>
	private enum MaskPattern
	{
		Hometown,
		ClubName,
		ChatName,

		Num
	}

	/// <summary>
	/// The first area choice moves InputCity to InputHometown, and the first hometown choice moves
	/// InputHometown to ButtonWait; later re-selections leave the state where it is.
	/// </summary>
	private enum State
	{
		InputCity,
		InputHometown,
		InputClub,
		InputChatName,
		ButtonWait,

	}

	public Text eTextCountryOfCitizenship;
	public Text eInputCityText, eInputHomeTownText;
	public Button eCityButton;
	public Button eHometownButton;
	public InputField eInputClubNameText;
	public InputField eInputChatNameText;
	public Button eYesBtn;
	/// <summary>
	/// Written into an empty club field. Start passes it through TextDataManager.Change when text
	/// data exists, and DeleteClubNameDefault compares the field against it.
	/// </summary>
	public string eClubNameDefault;
	public string eChatNameDefault;

	public GameObject[] eMaskObj = new GameObject[(int)MaskPattern.Num];

	/// <summary>
	/// -1 means nothing is chosen; IsInputCheck treats any id of 0 or below as missing.
	/// </summary>
	private int mAreaId = -1;
	private int mHometownId = -1;
	private string mClubName = string.Empty;
	private string mChatName = string.Empty;

	private State mState;
	/// <summary>
	/// Each flag is set only when Start itself loaded that table, so ReleaseData leaves alone
	/// tables that were already loaded elsewhere.
	/// </summary>
	private bool mIsNationalityLoad;
	private bool mIsAreaLoad;
	private bool mIsHometownLoad;
	private bool mIsNgWordLoad;

	public GameObject eDialogObj;
	public Text eDialogCountryOfCitizenshipText;
	public Text eDialogCityText;
	public Text eDialogHomeTownText;
	public Text eDialogClubNameText;
	public Text eDialogChatNameText;

	/// <summary>
	/// Set by a successful sign-up callback; the input handlers return early once it is true.
	/// </summary>
	private bool mIsEnd;

	static private string ANIME_BACK = "AWrittenOath_Out";

	/// <summary>
	/// Written into the new UserData as tutorial_status when the sign-up request is built.
	/// </summary>
	static readonly int STATUS_SIGNUP = 11;


	public Animator eAnime;
    UserData mDemoUserData;

	// Use this for initialization
	void Start () {


		if( NationalityDataManager.Count == 0 )
		{
			NationalityDataManager.Instance.Load( -1 ); // all
			mIsNationalityLoad = true;
		}
		if( AreaDataManager.Count == 0 )
		{
			AreaDataManager.Instance.Load( -1 ); // all
			mIsAreaLoad = true;
		}
		if( HometownDataManager.Count == 0 )
		{
			HometownDataManager.Instance.Load( -1 ); // all
			mIsHometownLoad = true;
		}
		if( NgWordDataManager.Count == 0 )
		{
			NgWordDataManager.Instance.Load (-1);
			mIsNgWordLoad = true;
		}

		NationalityData nationalityData = null;
		// A stored nationality id of 0 falls back to nationality 1; OnButtonClickCity and
		// DialogDraw use the same fallback.
		int nationalityId = SaveDataManager.Data.nationality_id;
		if(nationalityId != 0)
		{
			nationalityData = NationalityDataManager.Get( nationalityId );
		}
		else
		{
			nationalityData = NationalityDataManager.Get( 1 );
		}
		if(nationalityData != null)
		{
			eTextCountryOfCitizenship.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_NATIONALITY_ABOUT"), nationalityData.name);
		}

		// Every mask starts active, hiding each later step until the step before it is done.
		for( MaskPattern index = 0; index < MaskPattern.Num; ++index )
		{
			eMaskObj[(int)index].SetActive( true );
		}

		eYesBtn.gameObject.SetActive( false );

		eDialogObj.SetActive( false );

		// Only the area button starts usable; the hometown button and both name fields are
		// unlocked by the select-dialog callbacks.
		eHometownButton.interactable = false;
		eInputClubNameText.interactable = false;
		eInputChatNameText.interactable = false;

		eInputClubNameText.onValidateInput = LanguageDataManager.Trim4ByteValidateInput;
		eInputChatNameText.keyboardType = TouchScreenKeyboardType.EmailAddress;
		// Defaults are translated only when text data is present; otherwise the Inspector values
		// are kept as they are.
		if (TextDataManager.Count > 0) {
			eClubNameDefault = TextDataManager.Change (eClubNameDefault);
			eChatNameDefault = TextDataManager.Change (eChatNameDefault);
		}
	}

	// Update is called once per frame
	void Update ()
	{

		// While the confirmation dialog is shown, BackButtonManager routes the back key to
		// OnButtonNo.
		if(eDialogObj != null && eDialogObj.activeInHierarchy)
		{
			BackButtonManager.Instance.BackButtonProc(eDialogObj, OnButtonNo);
		}
	}


	/// <summary>
	/// All four checks run without short-circuiting. The result is true only with a positive area
	/// id, a positive hometown id and both names non-empty.
	/// </summary>
	private bool IsInputCheck()
	{
		bool result = true;

		if(mAreaId <= 0)
		{
			result = false;
		}
		if(mHometownId <= 0)
		{
			result = false;
		}
		if(mClubName.Length <= 0)
		{
			result = false;
		}
		if(mChatName.Length <= 0)
		{
			result = false;
		}
		return result;
	}

	public void OnButtonClickCity()
	{
		if(mIsEnd)
		{
			return;;
		}

		// Builds one option per area of the player's nationality, using each AreaData id as the
		// option id.
		List <SelectWindowDialog.DataParam> dataParamList = new List<SelectWindowDialog.DataParam>();

		int nationalityId = SaveDataManager.Data.nationality_id;
		AreaData[] areaDataArray = null;  
		if(nationalityId != 0)
		{
			areaDataArray = AreaDataManager.MakeList(nationalityId);
		}
		else
		{
			areaDataArray = AreaDataManager.MakeList(1);
		}
		for( int i = 0; i < areaDataArray.Length; i++ )
		{
			var param = new SelectWindowDialog.DataParam();
			param.id = areaDataArray[ i ].id;
			param.name =  StringUtility.Format(TextDataManager.Change("MSG_DIVSELECT_T_04"), areaDataArray[ i ].name);
			param.text = TextDataManager.Change("MSG_DIVSELECT_T_02");
			dataParamList.Add( param );
		}

		// Preselects the row whose id matches mAreaId; with no match (for example -1 on the first
		// open), row 0 is preselected.
		int index = 0;
		for( int i = 0; i < dataParamList.Count; i++ )
		{
			if( dataParamList[ i ].id == mAreaId )
			{
				index = i;
				break;
			}
		}

		DialogManager.mInstance.CallSelectDialog(  dataParamList.ToArray(),
			index, 
			SelectWindowDialog.TitleType.City,
			SelectWindowDialog.ButtonType.OkClose, 
			delegate(Dialog dialog, int result)
			{
				if( result == (int)SelectWindowDialog.Result.OK)
				{
					SelectWindowDialog window = (SelectWindowDialog)dialog;
					// Picking a different area invalidates the hometown: its label resets and
					// mHometownId becomes -1, so IsInputCheck fails until a new hometown is
					// chosen.
					if(mAreaId != window.GetToggleId())
					{
						eInputHomeTownText.text = TextDataManager.Change("MSG_REGISTRATION_T_HOMETOWN");
						mHometownId = -1;
					}
					eHometownButton.interactable = true;
					mAreaId = window.GetToggleId();
					AreaData areaData = AreaDataManager.Get( mAreaId );
					eInputCityText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_CITY_ABOUT"), areaData.name);
					// Only the first area choice advances the state and unmasks the hometown step.
					if(mState == State.InputCity)
					{
						mState = State.InputHometown;
						eMaskObj[(int)MaskPattern.Hometown].SetActive(false);
					}
				}
			}, false, null, null);
	}

	public void OnButtonClickHometown()
	{
		if(mIsEnd)
		{
			return;;
		}

		List <SelectWindowDialog.DataParam> dataParamList = new List<SelectWindowDialog.DataParam>();

		// The hometown button becomes interactable only after an area choice sets mAreaId, so the
		// list is built for a chosen area.
		HometownData[] hometownList = HometownDataManager.MakeList( mAreaId );
		for (int i = 0; i < hometownList.Length; i++) {
			var param = new SelectWindowDialog.DataParam();
			param.id = hometownList [i].id;
			param.name = StringUtility.Format(TextDataManager.Change ("MSG_DIVSELECT_T_08"), hometownList [i].name);
			param.text = TextDataManager.Change ("MSG_DIVSELECT_T_06");
			dataParamList.Add (param);
		}

		int index = 0;
		for( int i = 0; i < dataParamList.Count; i++ )
		{
			if( dataParamList[ i ].id == mHometownId )
			{
				index = i;
				break;
			}
		}

		DialogManager.mInstance.CallSelectDialog(  dataParamList.ToArray(),
			index, 
			SelectWindowDialog.TitleType.Hometown,
			SelectWindowDialog.ButtonType.OkClose, 
			delegate(Dialog dialog, int result)
			{
				if( result == (int)SelectWindowDialog.Result.OK)
				{
					SelectWindowDialog window = (SelectWindowDialog)dialog;
					// The id is stored even when the lookup returns null; only the label update is
					// skipped in that case.
					mHometownId = window.GetToggleId();
					HometownData hometown = HometownDataManager.Get(mHometownId);
					eInputClubNameText.interactable = true;
					if(hometown != null)
					{
						eInputHomeTownText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_HOMETOWN_ABOUT"), hometown.name);
					}
					// The first hometown choice unmasks both name steps, shows Yes, fills empty
					// name fields with their defaults and unlocks the chat field. The club field
					// is unlocked on every OK above.
					if(mState == State.InputHometown)
					{
						mState = State.ButtonWait;
						eMaskObj[(int)MaskPattern.ClubName].SetActive(false);
						eMaskObj[(int)MaskPattern.ChatName].SetActive( false );
						eYesBtn.gameObject.SetActive( true );
						inputClubNameDefault();
						inputChatNameDefault();
						eInputChatNameText.interactable = true;
					}
				}
			}, false, null, null);
	}

	/// <summary>
	/// The end-edit handlers refill an emptied field with its default and store the converted text,
	/// which OnButtonClickOk validates.
	/// </summary>
	public void OnInputTextClubNameEnd()
	{
		if(mIsEnd)
		{
			return;;
		}
		inputClubNameDefault();
	}

	public void OnInputTextChatNameEnd()
	{
		if(mIsEnd)
		{
			return;;
		}
		inputChatNameDefault();
	}

	public void OnButtonClickOk()
	{
		if( mIsEnd )
		{
			return;
		}
		Sound.PlayDecideSE();

		// The checks run in order: completeness, then NgWordDataManager.IsValid on the names with
		// CR and LF removed, then IsStringWordCheck on the raw names. Each failure shows its own
		// dialog and stops there.
		if (!IsInputCheck())
		{
			DialogManager.mInstance.CallAppliDialogBase(
				StringUtility.Format(TextDataManager.Change("MSG_USERSETTINGS_D_ERROR")),
				BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {  }, true, null, false);
			return;
		}

		if (!NgWordDataManager.IsValid(mClubName.Replace("\r", string.Empty).Replace("\n", string.Empty)) ||
			!NgWordDataManager.IsValid(mChatName.Replace("\r", string.Empty).Replace("\n", string.Empty))) {
			DialogManager.mInstance.CallAppliDialogBase(
				StringUtility.Format(TextDataManager.Change("MSG_COMMON_NGWORD")),
				BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {  }, true, null, false);
			return;
		}

		if (!GameCommonManager.IsStringWordCheck(mClubName) || !GameCommonManager.IsStringWordCheck(mChatName))
		{
			DialogManager.mInstance.CallAppliDialogBase(
				StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_NGWORD_02")),
				BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {  }, true, null, false);
			return;
		}

		// Input is locked while the confirmation dialog is open; OnButtonNo unlocks it again.
		eCityButton.interactable = false;
		eHometownButton.interactable = false;
		eInputClubNameText.interactable = false;
		eInputChatNameText.interactable = false;

		DialogDraw();

	}

	/// <summary>
	/// Resets only the tables flagged in Start and clears those flags, so a second call does
	/// nothing.
	/// </summary>
	public void ReleaseData()
	{
		if( mIsNationalityLoad )
		{
			NationalityDataManager.Instance.Reset();
			mIsNationalityLoad = false;
		}

		if( mIsAreaLoad )
		{
			AreaDataManager.Instance.Reset();
			mIsAreaLoad = false;
		}
		if( mIsHometownLoad )
		{
			HometownDataManager.Instance.Reset();
			mIsHometownLoad = false;
		}
		if( mIsNgWordLoad )
		{
			NgWordDataManager.Instance.Reset();
			mIsNgWordLoad = false;
		}
	}

	/// <summary>
	/// Registers the dialog with BackButtonManager; OnButtonYes and OnButtonNo remove it with
	/// DeleteList.
	/// </summary>
	private void DialogDraw()
	{
		eDialogObj.SetActive(true);
		BackButtonManager.Instance.AddList(eDialogObj);

		NationalityData nationalityData = null;
		int nationalityId = SaveDataManager.Data.nationality_id;
		if(nationalityId != 0)
		{
			nationalityData = NationalityDataManager.Get( nationalityId );
		}
		else
		{
			nationalityData = NationalityDataManager.Get( 1 );
		}
		if(nationalityData != null)
		{
			eDialogCountryOfCitizenshipText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_NATIONALITY_ABOUT"), nationalityData.name);
		}
		AreaData areaData = AreaDataManager.Get( mAreaId );
		eDialogCityText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_CITY_ABOUT"), areaData.name);

		HometownData hometownData = HometownDataManager.Get( mHometownId );
		if(hometownData != null)
		{
			eDialogHomeTownText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_HOMETOWN_ABOUT"), hometownData.name);
		}

		eDialogClubNameText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_CLUBNAME_ABOUT"), mClubName);
		eDialogChatNameText.text = StringUtility.Format(TextDataManager.Change("MSG_REGISTRATION_T_CHATNAME_ABOUT"), mChatName);
	}

	public void OnButtonYes()
	{
		Sound.PlayDecideSE();
		BackButtonManager.Instance.DeleteList(eDialogObj);
		eDialogObj.SetActive(false);

		// Sets enabled rather than interactable, so the interactable restore in OnButtonNo does
		// not bring these controls back.
		eCityButton.enabled = false;
		eHometownButton.enabled = false;
		eInputClubNameText.enabled = false;
		eInputChatNameText.enabled = false;

		// Must run before the message is constructed, because it creates the mDemoUserData that
		// the message carries.
		SignupNewUserData();

		new Network.MessageSignUp(callbackMessage, mDemoUserData).Send();

	}

	public void OnButtonNo()
	{
		Sound.PlayCancelSE();
		BackButtonManager.Instance.DeleteList(eDialogObj);
		eDialogObj.SetActive(false);
		eCityButton.interactable = true;
		eHometownButton.interactable = true;
		eInputClubNameText.interactable = true;
		eInputChatNameText.interactable = true;
	}

	public bool IsBackKey()
	{
		return BackButtonManager.Instance.IsBackKey(eDialogObj);
	}

	/// <summary>
	/// Creates a new UserData on each call, with the chat name going into short_club_name. It also
	/// saves the hometown id locally before the request is sent.
	/// </summary>
	public void SignupNewUserData()
	{
	    mDemoUserData = new UserData();
		mDemoUserData.club_name = mClubName;
		mDemoUserData.short_club_name = mChatName;
		mDemoUserData.hometown_id = mHometownId;
		mDemoUserData.nationality_id = SaveDataManager.Data.nationality_id;
		mDemoUserData.tutorial_status = STATUS_SIGNUP;

		SaveDataManager.Data.m_HometownId = mHometownId;
		SaveDataManager.Save();
	}

	/// <summary>
	/// An empty field gets the default. The converted string is written back, so the field text and
	/// mClubName stay equal.
	/// </summary>
	private void inputClubNameDefault()
	{
		if(string.IsNullOrEmpty(eInputClubNameText.text))
		{
			eInputClubNameText.text = eClubNameDefault;
		}
		mClubName = GameCommonManager.ConvertClubNameString( eInputClubNameText.text );
		eInputClubNameText.text = mClubName;
	}

	private void inputChatNameDefault()
	{
		if(string.IsNullOrEmpty(eInputChatNameText.text))
		{
			eInputChatNameText.text = eChatNameDefault;
		}
		mChatName = GameCommonManager.ConvertChatNameString( eInputChatNameText.text );
		eInputChatNameText.text = mChatName;
	}

	/// <summary>
	/// Clears the field and mClubName only while the text exactly equals eClubNameDefault, so text
	/// the user typed is kept.
	/// </summary>
	public void DeleteClubNameDefault()
	{
		if(eInputClubNameText.text == eClubNameDefault)
		{
			mClubName = string.Empty;
			eInputClubNameText.text = string.Empty;
		}
	}

	public void DeleteChatNameDefault()
	{
		if(eInputChatNameText.text == eChatNameDefault)
		{
			mChatName = string.Empty;
			eInputChatNameText.text = string.Empty;
		}
	}

	/// <summary>
	/// Returns false and changes nothing on failure. On success it saves the first-boot flag and
	/// division id, hands the message to the title scene, sets the chat account and connects,
	/// tracks an event, plays the out animation and marks the demo as signed.
	/// </summary>
	private bool callbackMessage( Core.NetworkMessage message )
	{
		if ( !message.IsSuccess ) {
			return false;
		}
		Network.MessageSignUp _message = (Network.MessageSignUp)message;
		if (_message.IsSuccess) {

			// The form is done: its buttons and fields answer no more, so no second sign-up is sent.
			mIsEnd = true;

			SaveDataManager.Data.first_boot_saved = true;
			SaveDataManager.Data.division_id = _message.User.division_id;
			SaveDataManager.Save();

			// The title-scene handoff is skipped when GameStateManager holds no title scene.
			if( GameStateManager.Instance.mTitleScene )
			{
				TitleScene scene = GameStateManager.Instance.mTitleScene.GetComponent<TitleScene>();
				scene.SetStartGameData(_message);
			}

			KonnectChatInterface.SetAccount( KonnectUser.GetUserId( _message.User.invitation_id, _message.User.division_id ),
				KonnectUser.GetPassword( NetworkManager.Instance.mUserID ) );
			KonnectChatInterface.Connect();

			AdjustManager<BelleVoAdjustManager>.s_Instance.TrackEvent (BelleVoAdjustEvents.CREATE_CLUB);

			if(eAnime)
			     eAnime.Play("AWrittenOath_Out");

			GameStateManager.GetInstance().SetDemoSign();
			return true;
		}
        return false;
	}
}
