/*
 * Fills a card panel for one award entry, switching its icons, frame and three text lines between
 * a footballer layout and an item layout according to target_type. SetParam is the entry point. It
 * keeps the parameter for OnButtonClick, caches the Animator used by SetAnimation, and resets the
 * AnimationControler finish flag before filling the card. Footballer cards show position, rarity,
 * flag and specialty icons with name and level text, and they enable the panel button. Item cards
 * show the item icon and a name-and-count line, and they disable that button. Tapping a card for
 * any type other than ITEM opens a ProfileWindow that is deleted when it closes.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

    /*
     * 表彰選択時のパネル
     */
public class AwardPanel : MonoBehaviour
{
    /*
     * 表彰アイテムのパラメータ
     */
    public class ITEM_PARAM : AwardItem
    {
        /// <summary>
        /// Any nonzero value shows eNewIcon in both layouts.
        /// </summary>
        public int is_new_footballer = 0;
    };

    /// <summary>
    /// ITEM_PARAM.is_new_footballer の値; NONE shows no NEW badge.
    /// </summary>
    public enum NEW_FOOTBALLER_TYPE : int
    {
        NONE = 0,
    }

	//フットボーラーの画像ICON
	public UnityEngine.UI.RawImage eIconImage;
	//国籍icon
    public UnityEngine.UI.RawImage eIconFlag;
    //ポジションicon
	public UnityEngine.UI.RawImage eIconPosition;
	//特性icon
	public UnityEngine.UI.RawImage eIconSpecialty;
	//ICON背景
	public UnityEngine.UI.RawImage eIconRare;
    //カード背景
    public UnityEngine.UI.RawImage eImageFrame;
    //NEW表示
    public GameObject eNewIcon;

    //Prefab用参照
    public Texture e_PlayerBaseTexture;
    /// <summary>
    /// Assigned to eImageFrame by the footballer and item layouts respectively.
    /// </summary>
    public Texture e_ItemBaseTexture;

	public UnityEngine.UI.Text eTextShort1;
	public UnityEngine.UI.Text eTextShort2;
	/// <summary>
	/// The item layout uses only eTextShort1 and the footballer layout only eTextShort2 and
	/// eTextShort3; the unused slots are emptied and hidden.
	/// </summary>
	public UnityEngine.UI.Text eTextShort3;

    //file3201_0005
    private PlayerAvatar.AvatarController m_avatar;

    //file3520_0028_0039
    //  いきなりカード登場から始まらず、初めはカード位置が下にずれている仕様。
    private Animator m_Anim;
    /// <summary>
    /// Both are cached by SetParam, and SetAnimation does nothing until SetParam has run.
    /// </summary>
    private AnimationControler m_AnimCtrl; 

	//  フッターの選手一覧呼び出しボタン参照 
	public UnityEngine.UI.Button e_PanelButton;

    /// <summary>
    /// Remembers the type, id and count of the last entry shown for OnButtonClick; it stays null
    /// until the first non-null SetParam.
    /// </summary>
    private ITEM_PARAM m_itemParam;

	/* 開始時の処理 */
	void Start () {
	}
	
	/* 毎フレーム毎の処理 */
	void Update () {
	}

    /*
     * パラメータを設定する
     */
    public void SetParam(ITEM_PARAM param)
    {
        if (param == null)
        {
            return;
        }

        m_itemParam = param;

        m_Anim = GetComponent<Animator>();

        //file3520_0028_0039
        m_AnimCtrl = this.gameObject.GetComponent<AnimationControler>();
        // Reset on every new parameter, before the card contents change.
        m_AnimCtrl.m_IsFinish = false;

        // Other target types leave the card contents untouched, although the parameter and the
        // flag above have already been updated.
        switch (param.target_type)
        {
            case (int)TARGET_TYPE.FOOTBALLER:
            case (int)TARGET_TYPE.STATUS_FOOTBALLER:
                SetFootBaller(param);
                break;

            case (int)TARGET_TYPE.ITEM:
                SetItem(param);
                break;
        }
    }

    /*
     * フットボーラー画像アイコン render texture
     */
    void SetFootBaller(ITEM_PARAM param)
    {
        CommonFootballerData footballer = PcFootballerDataManager.Get(param.target_value);

        string playing_year = string.Empty;
        if(footballer.playing_year != null)
        {
            // The year gets a leading space; without a year, an empty string is passed to the name
            // format instead.
            playing_year = " " + footballer.playing_year;
        }
        //特性アイコン
        if( eIconSpecialty != null && !GameCommonManager.SetRarityShortImage(eIconSpecialty.gameObject, footballer.other_pc_footballers_specialty_id))
        {
            // Hidden only when the lookup fails; a successful lookup leaves the icon's active
            // state unchanged.
            eIconSpecialty.gameObject.SetActive( false );
        }

        //ポジション画像
        if( eIconPosition != null )
        {
            GameCommonManager.SetPositionImage(eIconPosition.gameObject, footballer.position_id);
        };

        //レア画像
        if( eIconRare != null )
        {
            GameCommonManager.SetRareStarImage(eIconRare.gameObject, footballer.rarity_id);
        }

        //国旗画像
        if( eIconFlag != null )
        {
            GameCommonManager.SetNationalityImage(eIconFlag.gameObject, footballer.nationality_id);
        }

        // テーブル参照のカードイメージをセット
        eImageFrame.texture = e_PlayerBaseTexture;

		eTextShort1.text = string.Empty;
		// The name template receives the footballer name and the space-prefixed year as its two
		// arguments.
		eTextShort2.text = string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballer.name,  playing_year);
		string level = TextDataManager.Change("MSG_COMMON_T_LEVEL");
        // For footballer entries cnt is the level, shown after the level label through the
        // level-number template.
        eTextShort3.text = level + string.Format(TextDataManager.Change("MSG_TEAMTRAINING__RESULT_T_LVNUM"), param.cnt);

	   // アイコン画像とカード背景は非表示
	   eIconImage.gameObject.SetActive( false );
	   // The frame texture was assigned above but stays hidden in this layout, as does the item
	   // icon slot.
	   eImageFrame.gameObject.SetActive( false );
	   
	   // フットボーラーテキスト項目表示
	   eIconPosition.gameObject.SetActive( true);
	   eIconRare.gameObject.SetActive( true );
	   eTextShort1.gameObject.SetActive( false );
	   eTextShort2.gameObject.SetActive( true );
	   eTextShort3.gameObject.SetActive( true );
	   
	   // フットボーラーの新規
	   eNewIcon.SetActive(param.is_new_footballer != 0 && true);

		//選手の場合のみプロフィールウィンドウを開閉するボタンを有効にする
		if (e_PanelButton != null) e_PanelButton.enabled = true;
	}

	//選択アイテムテクスチャーからIcon画像取得
    void SetItem(ITEM_PARAM param)
    {
        ItemData itemdata = ItemDataManager.Get(param.target_value);

        // The icon is tried first and the full texture is the fallback.
        Texture texure_itemimg = itemdata.LoadIcon();
        if (texure_itemimg == null)
        {
            texure_itemimg = itemdata.LoadTexture();
        }

        // If both loads fail, eIconImage keeps whatever texture and active state it had before.
        if (texure_itemimg != null)
        {
            eIconImage.texture = texure_itemimg;
            eIconImage.gameObject.SetActive(true);
        }
        // テーブル参照のカードイメージをセット
        eImageFrame.texture = e_ItemBaseTexture;

        // Item name and count end up on one line, for example the item name followed by cnt 5
        // formatted through the count template.
        eTextShort1.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING__RESULT_T_ITEM"), itemdata.name) + string.Format(TextDataManager.Change("MSG_TEAMTRAINING__RESULT_T_ITEMNUM"), param.cnt);
        eTextShort2.text = string.Empty;
        eTextShort3.text = string.Empty;

        // フットボーラーのプロフィール非表示
        eIconFlag.gameObject.SetActive(false);
        eIconPosition.gameObject.SetActive(false);
        eIconSpecialty.gameObject.SetActive(false);
        eIconRare.gameObject.SetActive(false);
        eTextShort1.gameObject.SetActive(true);
        eTextShort2.gameObject.SetActive(false);
        eTextShort3.gameObject.SetActive(false);

        // フットボーラーの新規
        eNewIcon.SetActive(param.is_new_footballer != 0 && true);

		// Item cards turn the button off so taps on them do nothing.
		if (e_PanelButton != null) e_PanelButton.enabled = false;
    }

	/*
     * フットボーラーの顔画像を作成する
     */
	void CreateAvatarImage(int player_id)
	{
        // Builds the avatar the same way AwardImage does, but requests a 128-size ICON-camera
        // render at once, with no skipped frame, and passes SetFaceImage directly as the callback.
        CommonFootballerData footballer = PcFootballerDataManager.Get(player_id);

        if (footballer == null) {
            footballer = PcFootballerDataManager.Get(1);
        }

        PlayerAvatar.AvatarInfomation avatarInfomation = new PlayerAvatar.AvatarInfomation();
        avatarInfomation.SetInfomation(footballer.GetPersonAvatarInfomation());
        UniformAvatarInfomation uniformInfomation = new UniformAvatarInfomation();
        avatarInfomation.SetInfomation(uniformInfomation, footballer.position_id);

        // SStypeコードを元に番号を設定する
        switch ((int)footballer.position_id)
        {
            case 1://GK
                avatarInfomation.uniformNumber = 9;
                break;
            case 2://DF
                avatarInfomation.uniformNumber = 7;
                break;
            case 3://MF
                avatarInfomation.uniformNumber = 5;
                break;
            case 4://FW
                avatarInfomation.uniformNumber = 1;
                break;
        }

        m_avatar = PlayerAvatar.AvatarController.Create( avatarInfomation, true, false );

        m_avatar.transform.SetParent(this.transform, false); //Createでは親設定は出来ない
        m_avatar.PlayAnimation(PlayerAvatar.AnimationId.F_Halfspeed);

        m_avatar.gameObject.name = footballer.name;

        // フォーメーション用の顔写真を取る場合は見えなくしておく。
        m_avatar.SetVisible(false);

        // デフォルトのトランスフォームでキャプチャされてしまうので位置調整します
        Transform trans = m_avatar.GetComponent<Transform>();
        // Moved 1000 units below the parent so the capture is not taken at the default transform.
        trans.localPosition = new Vector3(0, -1000, 0);

        RenderPlayer.RenderSetting rs = new RenderPlayer.RenderSetting();
        rs.mMotion = "ScoutStandH";
        rs.mMotionNormalizedTime = 0.5f;
        rs.mCameraType = RenderPlayer.CameraType.ICON;
        rs.mSize = RenderPlayer.ResolutionSize.SIZE_128;

        RenderPlayer.mInstance.RenderRequest(m_avatar, rs, this.SetFaceImage, false, RenderPlayer.Priority.LAST);
	}

	// 顔画像をセットする
	public void SetFaceImage(Texture2D _texture)
	{
		// The icon is shown first, then the temporary avatar is cleaned and destroyed so it does
		// not outlive the capture.
		eIconImage.texture = _texture;
		eIconImage.gameObject.SetActive( true );

        if (m_avatar != null)
        {
            m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);

            GameObject.Destroy(m_avatar.gameObject);
            m_avatar = null;
        }
	}

	///////////////////
	// panel animation

	public void SetAnimation(string str)
	{
		// Relies on the Animator cached by SetParam; before that call, or with a null trigger
		// name, nothing happens.
		if( m_Anim != null && str != null)
		{
			m_Anim.SetTrigger(str);
		}
	}  

    /*
     * パネルタップ時に呼ばれる
     */
    public void OnButtonClick()
    {
        // パラメーターに問題があれば何もしない と頭には入れてるが保険として追加
        if (m_itemParam == null)
        {
            return;
        }

        // フットボーラーのプロフィールを表示する
        if (m_itemParam.target_type != (int)TARGET_TYPE.ITEM)
        {
            // フットボーラーのプロフィール表示
            ProfileWindow profile_window = ProfileWindow.InstantiateProfileWindow();

            if (profile_window != null)
            {
                profile_window.gameObject.SetActive(true);
                // Every type other than ITEM, including unrecognized values, reaches here; the
                // close callback deletes this same window, so each tap creates a fresh one.
                profile_window.Init(m_itemParam.target_type,    // 対象タイプ
                                    m_itemParam.target_value,   // フットボーラーID
                                    m_itemParam.cnt,            // レベル
                                    delegate(Player _player) { ProfileWindow.DeleteProfileWindow(profile_window); },
                                    ProfileWindow.Type.AWARD,
                                    false
                                    );
            }
        }
    }
};
