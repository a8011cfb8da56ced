/*
 * Fills a club profile panel with localized headings and values and switches its action buttons on
 * or off. OnEnable writes the fixed headings, and callers then use the public setters, each of
 * which looks up master data by id and formats it through a localized template. The helper player
 * portrait is drawn in steps. SetHelper builds a hidden avatar and queues it with RenderPlayer,
 * and the setHelperImage callback puts the texture on the RawImage and destroys the avatar.
 * HelperCancel withdraws a render that is still pending. m_RenderRequestHandle and
 * m_IsHelperImageSetting record whether such a render is still outstanding.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerAvatar;

public class ClubBasicInfoPanel : MonoBehaviour
{
    //エンブレム
    public Button e_BtnEmblem;
    public GameObject e_ObjEmblemImage;
    public Text e_TextEmblem;
    public Text e_TextEmblemChange;

    //助っ人
    public Button e_BtnPlayer;
    public GameObject e_ObjPlayerBtnLockIcon;
    public Text e_TextPlayerBtn;
    public Text e_TextPlayerBtnChange;
    public RawImage e_RawImagePlayer;
    public Text e_TextPlayerPosition;
    public Text e_TextPlayerStar;
    public Text e_TextPlayerName;
    public RawImage e_RawImagePlayerSpeciality;
    public GameObject e_ObjPlayerFrameFw;
    public GameObject e_ObjPlayerFrameDf;
    public GameObject e_ObjPlayerFrameMf;
    public GameObject e_ObjPlayerFrameGk;

    //所属クラブ
    public Text e_TextClubName;
    public Text e_TextClubNameValue;

    //所属リーグ
    public GameObject e_ObjDivision;

    //チャット名
    public Text e_TextChatName;
    public Text e_TextChatNameValue;

    //クラブLv
    public Text e_TextLevel;
    public Text e_TextLevelValue;

    //所属連盟
    public Text e_TextGuildName;
    public Text e_TextGuildNameValue;
    public GameObject e_ObjGuildNameBase;
    public GameObject e_ObjGuildIcon;

    //肩書
    public Text e_TextTitleName;
    public Text e_TextTitleNameValue;
    public Button e_BtnTitle;
    public Text e_TextTitleBtnValue;

    //国籍
    public Text e_TextNationality;
    public Text e_TextNationalityValue;
    public GameObject e_ObjNationalityImage;

    //地元
    public Text e_TextHometown;
    public Text e_TextHometownValue;

    //友達数
    public Text e_TextFriend;
    public Text e_TextFriendValue;
    public GameObject e_ObjFriendIcon;

    //最終ログイン
    public Text e_TextLastLogin;
    public Text e_TextLastLoginValue;

    //累計ログイン
    public Text e_TextTotalLogin;
    public Text e_TextTotalLoginValue;

    //挨拶文
    public Text e_TextGreeting;
    public Text e_TextGreetingValue;

    //挨拶文変更
    public Button e_BtnGreeting;
    public Text e_TextGreetingBtnValue;

    //弟子入り希望ボタン
    public Button e_BtnEnrolling;
    public Text e_TextEnrollingBtn;
    public GameObject e_ObjEnrollingBtnDisable;
    public LockImage e_LockImageEnrolling;

    //選手一覧ボタン
    public Button e_BtnFormation;
    public Text e_TextFormationBtn;
    public GameObject e_ObjFormationBtnDisable;

    //フレンド申請ボタン
    public Button e_BtnFriendApply;
    public Text e_TextFriendApplyBtn;
    public GameObject e_ObjFriendApplyBtnDisable;

    //フレンド解除ボタン
    public Button e_BtnFriendRelease;
    public Text e_TextFriendReleaseBtn;
    public GameObject e_ObjFriendReleaseBtnDisable;

    //チャットボタン
    public Button e_BtnChat;
    public Text e_TextChatBtn;
    public GameObject e_ObjChatBtnDisable;

    //プレゼントボタン
    public Button e_BtnPresent;
    public Text e_TextPresentBtn;
    public GameObject e_ObjPresentBtnDisable;

    //トレードボタン
    public Button e_BtnTrade;
    public Text e_TextTradeBtn;
    public GameObject e_ObjTradeBtnDisable;

//非公開の変数
    private AvatarController m_avatar = null;
    /// <summary>
    /// Holds the render request handle from RenderPlayer; zero means no request is pending, either
    /// because none was accepted, the callback ran, or HelperCancel cleared it.
    /// </summary>
    private uint m_RenderRequestHandle;
    /// <summary>
    /// True from an accepted render request until setHelperImage runs, so callers can poll
    /// GetIsHelperImageSetting to know the portrait is still being drawn.
    /// </summary>
    private bool m_IsHelperImageSetting = false;
    
    /// <summary>
    /// Camera framing passed in every render setting built by SetHelper.
    /// </summary>
    RenderPlayer.CameraType m_cameraType = RenderPlayer.CameraType.FORMATION_PANEL;

    public bool GetIsHelperImageSetting() { return m_IsHelperImageSetting; }

    /// <summary>
    /// Runs each time the panel becomes active, so the heading texts are refreshed on every show;
    /// the value texts beside them are written only by the setter methods.
    /// </summary>
    private void OnEnable()
    {
        e_TextClubName.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_CLUBNAME");
        e_TextChatName.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_CHATNAME");
        e_TextLevel.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_CLUBLEVEL");
        e_TextGuildName.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_UNIONNAME");
        e_TextTitleName.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_TITLENAME"); //肩書き
        e_TextNationality.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_NATIONAL");
        e_TextHometown.text = TextDataManager.Change("MSG_CLUBINFO_T_ITEM_HOMETOWN");
        e_TextFriend.text = TextDataManager.Change("MSG_CLUBINFO_T_FRIEND");
        e_TextLastLogin.text = TextDataManager.Change("MSG_CLUBINFO_T_FINALPLAY");
        e_TextTotalLogin.text = TextDataManager.Change("MSG_CLUBINFO_T_TOTALLOGIN");
        e_TextGreeting.text = TextDataManager.Change("MSG_COMMON_T_SALUTATION");
        e_TextEnrollingBtn.text = TextDataManager.Change("MSG_COMMON_B_APPRENTICESHIP");
        e_TextFormationBtn.text = TextDataManager.Change("MSG_COMMON_B_STARTINGMEMBERSINFO");
        e_TextFriendApplyBtn.text = TextDataManager.Change("MSG_COMMON_B_FRIENDSAPPLICATION");
        e_TextFriendReleaseBtn.text = TextDataManager.Change("MSG_COMMON_B_FRIENDSRELEASE");
        e_TextChatBtn.text = TextDataManager.Change("MSG_COMMON_B_CHAT");
        e_TextPresentBtn.text = TextDataManager.Change("MSG_COMMON_B_PRESENT");
        e_TextTradeBtn.text = TextDataManager.Change("MSG_COMMON_B_TRADE");
        e_TextEmblem.text = TextDataManager.Change("MSG_CLUBINFO_B_CLUBSETTING9");
        e_TextEmblemChange.text = TextDataManager.Change("MSG_CLUBINFO_T_TAPCHANGE");
        e_TextPlayerBtn.text = TextDataManager.Change("MSG_CLUBINFO_B_CLUBSETTING8");
        e_TextPlayerBtnChange.text = TextDataManager.Change("MSG_CLUBINFO_T_TAPCHANGE");
    }

    /// <summary>
    /// Dropping these references makes the null checks in setHelperImage, SetEmblem and SetDivision
    /// skip their work if they are reached after the panel is destroyed, such as a render callback
    /// that finishes late.
    /// </summary>
    protected virtual void OnDestroy()
    {
        e_RawImagePlayer = null;
        e_ObjEmblemImage = null;
        e_RawImagePlayerSpeciality = null;
        e_ObjDivision = null;
        e_ObjNationalityImage = null;
    }

    //エンブレムの設定
    public void SetEmblem(int emblem_item_id)
    {
        if (e_ObjEmblemImage != null)
        {
            GameCommonManager.SetEmblemItemImage(e_ObjEmblemImage, emblem_item_id);
        }
    }

    /// <summary>
    /// Builds a 3D avatar of the footballer, asks RenderPlayer to render it into a texture, and
    /// fills the name, position, star and speciality fields from the same footballer record; an id
    /// with no record falls back to footballer id 1.
    /// </summary>
    public void SetHelper(int helper_pc_footballer_id)
    {
        CommonFootballerData data = PcFootballerDataManager.Get(helper_pc_footballer_id);
		if (data == null) {
			data = PcFootballerDataManager.Get (1);
		}

        // アバター画像を生成
        AvatarInfomation info = new AvatarInfomation();

        info.SetInfomation(data.GetPersonAvatarInfomation());
        // The portrait always shows uniform number 1, whatever the footballer.
        info.uniformNumber = 1;

        UniformAvatarInfomation ukit = new UniformAvatarInfomation();
        // Uniform comes from a default UniformAvatarInfomation, picked for the footballer's
        // position.
        info.SetInfomation(ukit, data.position_id);

        m_avatar = AvatarController.Create(info, true, false);
        m_avatar.transform.SetParent(transform, false);
        m_avatar.PlayAnimation(AnimationId.F_Halfspeed, PlayMode.StopSameLayer);
        m_avatar.gameObject.name = data.name;

        // The model is hidden and parked 1000 units below the panel; only the texture that
        // RenderPlayer produces is meant to appear, through e_RawImagePlayer.
        m_avatar.SetVisible(false);
        Transform tra = m_avatar.GetComponent<Transform>();
        tra.localPosition = new Vector3(0, -1000, 0);

        RenderPlayer.RenderSetting rp = new RenderPlayer.RenderSetting();
        rp.mMotion = "StandB";
        rp.mMotionNormalizedTime = 0.5f;
        rp.mCameraType = m_cameraType;
        rp.mSize = RenderPlayer.ResolutionSize.SIZE_256;
        // Queued at LAST priority with setHelperImage as the completion callback; the returned
        // handle is kept so HelperCancel can withdraw this request.
        m_RenderRequestHandle = RenderPlayer.mInstance.RenderRequest(m_avatar,
                                                                    rp,
                                                                    setHelperImage,
                                                                    false,
                                                                    RenderPlayer.Priority.LAST);
        m_IsHelperImageSetting = true;

        // A zero handle means the renderer did not accept the request, so no callback will come
        // and the flag is cleared straight away.
        if (m_RenderRequestHandle == 0){
            m_IsHelperImageSetting = false;
        }

        // The localized template receives the footballer name as argument 0 and the playing year
        // as argument 1.
        e_TextPlayerName.text = string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), data.name, data.playing_year);
        setHelperPosition(data.position_id);
        setHelperRarity(data.rarity_id);
        // The speciality badge is shown only when SetRarityShortImage reports that it set an image
        // for the footballer's speciality id.
        bool on_rarity_short = GameCommonManager.SetRarityShortImage(e_RawImagePlayerSpeciality.gameObject, data.other_pc_footballers_specialty_id);
        e_RawImagePlayerSpeciality.gameObject.SetActive(on_rarity_short);
    }

    /// <summary>
    /// Only acts while a request is pending: it removes that request, calls ClearRequest on the
    /// shared renderer, and zeroes the handle so a second call does nothing.
    /// </summary>
    public void HelperCancel()
    {
        if (m_RenderRequestHandle != 0)
        {
            RenderPlayer.mInstance.RemoveRequest(m_RenderRequestHandle);
            RenderPlayer.mInstance.ClearRequest();
            m_RenderRequestHandle = 0;
        }

    }

    //所属クラブの設定
    public void SetClubName(string name) { e_TextClubNameValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_CLUBNAME"), name); }

    //所属リーグ
    public void SetDivision(int division_id)
    {
        // The division badge is shown only when divisions are not disabled and more than one
        // division exists; for example, with DivisionDataManager.Count equal to 1 the badge is
        // hidden and its image is never loaded.
        if (e_ObjDivision != null)
        {
			bool visible = (!GameStateManager.IsDisableDivision && (DivisionDataManager.Count > 1));
            if (visible) {
                GameCommonManager.SetDivisionImage(e_ObjDivision, division_id);
            }
            e_ObjDivision.SetActive(visible);
        }
    }

    //チャット名
    public void SetChatName(string name) { e_TextChatNameValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_CHATNAME"), name); }

    //クラブLvの設定
    public void SetClubLevel(int level, int supporter_now, int supporter_max) { e_TextLevelValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_CLUBLEVEL"), level, supporter_now, supporter_max); }

    //所属連盟
    public void SetGuildName(string guild_name, int guild_id)
    {
        string name = guild_name;
        // A guild id of 0 means the club belongs to no guild, so the "not belonging" text replaces
        // guild_name.
        if (guild_id == 0) {
            name = TextDataManager.Change("MSG_CLUBINFO_T_NOTBELONG");
        }
        e_TextGuildNameValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_UNIONTEAMNAME"), name);
        // When the union feature is disabled, the heading and its base are hidden whatever name
        // was written.
        bool visible = !GameStateManager.IsDisableUnion;
        e_TextGuildName.gameObject.SetActive(visible);
        e_ObjGuildNameBase.SetActive(visible);
    }

    //肩書の設定
    public void SetNickname(int nickname_id)
    {
        // An unknown nickname id leaves the name empty, and the same formatted text goes to both
        // the value label and the title button.
        string name = string.Empty;
        NickNameData nickname = NickNameDataManager.Get(nickname_id);
        if (nickname != null) {
            name = nickname.text;
        }
        e_TextTitleNameValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_TITLENAME"), name);
        e_TextTitleBtnValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_TITLENAME"), name);
    }

    //国籍の設定
    public void SetNationality(int nationality_id)
    {
        string name = string.Empty;
        NationalityData nationality = NationalityDataManager.Get(nationality_id);
        if (nationality != null) {
            name = nationality.name;
        }
        e_TextNationalityValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_AREANAME"), name);
        // The flag image is set from the raw id even when no nationality record was found and the
        // name stayed empty.
        GameCommonManager.SetNationalityImage(e_ObjNationalityImage, nationality_id);
    }

    //地元の設定
    public void SetHometown(int hometown_id)
    {
        string name = string.Empty;
        HometownData hometown = HometownDataManager.Get(hometown_id);
        if (hometown != null) {
            name = hometown.name;
        }
        e_TextHometownValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_HOMENAME"), name);
    }

    //友達数の設定
    public void SetFriendNum(int now, int max) { e_TextFriendValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_FRIENDNOWNUM"), now, max); }


    //最終ログインの設定
    public void SetLastLogin(string utc_time)
    {
        // The UTC string is parsed with DateTime.Parse, which throws on null or unparsable input.
        // The value is converted to local time, and the date and time are then formatted
        // separately with the game's own patterns before being put into one template.
        System.DateTime local_time = LocalTimeZone.ConvertToLocalTime(System.DateTime.Parse(utc_time));
        string ymd = local_time.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL));
        string hms = local_time.ToString(GameCommonManager.GetHMS(false));
        e_TextLastLoginValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_FINALPLAY_NUM"), ymd, hms);
    }

    //累計ログインの設定
    public void SetTotalLogin(int num) { e_TextTotalLoginValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_TOTALLOGINNUM"), num); }

    //挨拶文の設定
    public void SetGreeting(int club_phrase_id)
    {
        // An unknown phrase id gives an empty greeting; the label and the change button show the
        // same text.
        string phrase = string.Empty;
        ClubPhraseData phrase_data = ClubPhraseDataManager.Get(club_phrase_id);
        if (phrase_data != null) {
            phrase = phrase_data.phrase;
        }
        e_TextGreetingValue.text = string.Format(TextDataManager.Change("MSG_COMMON_T_SALUTATIONNUM"), phrase);
        e_TextGreetingBtnValue.text = string.Format(TextDataManager.Change("MSG_COMMON_T_SALUTATIONNUM"), phrase);
    }

    //エンブレムタップの有効無効
    public void SetEnableEmblemButton(bool enable)
    {
        // Disabling the Button component stops taps but leaves it visible; the "tap to change"
        // hint is hidden with it.
        e_BtnEmblem.enabled = enable;
        e_TextEmblemChange.gameObject.SetActive(enable);
    }

    //助っ人ボタンの有効無効
    public void SetEnablePlayerButton(bool enable, bool is_lock)
    {
        e_BtnPlayer.enabled = enable;
        e_TextPlayerBtnChange.gameObject.SetActive(enable);

        // The lock icon is driven separately from enable, so a button can be enabled and still
        // show the lock, or be disabled without it.
        e_ObjPlayerBtnLockIcon.SetActive(is_lock);

    }

    //フレンドアイコンの表示非表示
    public void SetVisibleFriendIcon(bool visible)
    {
        e_ObjFriendIcon.SetActive(visible);
    }

    //連盟アイコンの表示非表示
    public void SetVisibleGuildIcon(bool visible)
    {
        // The union feature switch overrides the caller's request and forces the icon hidden.
        if (GameStateManager.IsDisableUnion)
        {
            visible = false;
        }
        e_ObjGuildIcon.SetActive(visible);
    }

    //肩書ボタンの表示非表示
    public void SetVisibleTitleButton(bool visible) {
        e_BtnTitle.gameObject.SetActive(visible);
    }

    //弟子入り希望ボタンの有効無効
    public void SetEnableEnrollingButton(bool enable)
    {
        // Across the action buttons, SetEnable* toggles only the Button component and shows the
        // disable overlay when disabled. SetVisible* shows or hides the whole button object, so
        // both calls are needed to fully configure a button.
        e_BtnEnrolling.enabled = enable;
        e_ObjEnrollingBtnDisable.SetActive(!enable);
    }

    //弟子入り希望ボタンの表示非表示
    public void SetVisibleEnrollingButton(bool visible) {
        // The invite feature switch overrides the caller and forces the button hidden.
        if (GameStateManager.IsDisableInvite)
        {
            visible = false;
        }
        e_BtnEnrolling.gameObject.SetActive(visible);
    }

    //弟子入り希望ボタンの鍵
    public void SetLockEnrollingButton(bool enable)
    {
        // Passes the flag straight to the lock image's mLocked; the button's enabled state is not
        // touched here.
        e_LockImageEnrolling.mLocked = enable;
    }

    //選手一覧ボタンの有効無効
    public void SetEnableFormationButton(bool enable)
    {
        e_BtnFormation.enabled = enable;
        e_ObjFormationBtnDisable.SetActive(!enable);
    }

    //選手一覧ボタンの表示非表示
    public void SetVisibleFormationButton(bool visible) {
        e_BtnFormation.gameObject.SetActive(visible);
    }

    //フレンド申請ボタンの有効無効
    public void SetEnableFriendApplyButton(bool enable)
    {
        e_BtnFriendApply.enabled = enable;
        e_ObjFriendApplyBtnDisable.SetActive(!enable);
    }

    //フレンド申請ボタンの表示非表示
    public void SetVisibleFriendApplyButton(bool visible) {
        e_BtnFriendApply.gameObject.SetActive(visible);
    }

    //フレンド解除ボタンの有効無効
    public void SetEnableFriendReleaseButton(bool enable)
    {
        e_BtnFriendRelease.enabled = enable;
        e_ObjFriendReleaseBtnDisable.SetActive(!enable);
    }

    //フレンド解除ボタンの表示非表示
    public void SetVisibleFriendReleaseButton(bool visible) {
        e_BtnFriendRelease.gameObject.SetActive(visible);
    }

    //チャットボタンの有効無効
    public void SetEnableChatButton(bool enable)
    {
        e_BtnChat.enabled = enable;
        e_ObjChatBtnDisable.SetActive(!enable);
    }

    //チャットボタンの表示非表示
    public void SetVisibleChatButton(bool visible)  {
        e_BtnChat.gameObject.SetActive(visible);
    }

    //プレゼントボタンの有効無効
    public void SetEnablePresentButton(bool enable)
    {
        e_BtnPresent.enabled = enable;
        e_ObjPresentBtnDisable.SetActive(!enable);
    }

    //プレゼントボタンの表示非表示
    public void SetVisiblePresentButton(bool visible) {
        e_BtnPresent.gameObject.SetActive(visible);
    }

    //トレードボタンの有効無効
    public void SetEnableTradeButton(bool enable)
    {
        e_BtnTrade.enabled = enable;
        e_ObjTradeBtnDisable.SetActive(!enable);
    }
    
    //トレードボタンの表示非表示
    public void SetVisibleTradeButton(bool visible) {
        e_BtnTrade.gameObject.SetActive(visible);
    }

    public void SetVisibleGreetingButton(bool visible) {
        // Shows or hides the greeting change button object; its label text is written by
        // SetGreeting.
        e_BtnGreeting.gameObject.SetActive(visible);
    }

    //助っ人ボタン----------------------

    //助っ人画像をセットする
    void setHelperImage(Texture2D texture)
    {
        // Called by RenderPlayer when the texture is ready. It assigns the texture if the RawImage
        // is still referenced, frees and destroys the temporary avatar, and resets the handle and
        // flag so the panel reports no pending render.
        if( e_RawImagePlayer != null ){
            e_RawImagePlayer.texture = texture;
        }

        if (m_avatar != null) {
            m_avatar.CleanAvatar(AvatarController.AccessFlag.Normal);
            GameObject.Destroy(m_avatar.gameObject);
            m_avatar = null;
        }

        m_RenderRequestHandle = 0;
        m_IsHelperImageSetting = false;
    }

    void setHelperPosition(Player.category position_type)
    {
        // At most one position frame is active: the one matching FW, MF, DF or GK; any other
        // category hides all four.
        e_ObjPlayerFrameFw.SetActive(position_type == Player.category.FW);
        e_ObjPlayerFrameMf.SetActive(position_type == Player.category.MF);
        e_ObjPlayerFrameDf.SetActive(position_type == Player.category.DF);
        e_ObjPlayerFrameGk.SetActive(position_type == Player.category.GK);


        int position = (int)position_type;

		e_TextPlayerPosition.text = Player.GetPositionName ((int)position_type);

        // Text colour is changed only when the category value is a valid index into
        // mPositionColor; otherwise the label keeps its previous colour.
        if (position >= 0 && position < Player.mPositionColor.Length) {
            e_TextPlayerPosition.color = Player.mPositionColor[position];
        }
    }

    void setHelperRarity(int rarity_id)
    {
        // Shows 1 star when no rarity record exists for rarity_id; otherwise it shows the record's
        // id, so a found record with id 3 shows 3.
        int reality = 1;
        RarityData rarity_data = RarityDataManager.Get(rarity_id);
        if (rarity_data != null) { reality = rarity_data.id; }
        e_TextPlayerStar.text = string.Format(TextDataManager.Change("MSG_COMMON_T_REALITY"), reality);
    }
}
