/*
 * Draws one award entry onto this object's RawImage. SetParam dispatches on target_type: items get
 * a static item image, and footballers get an avatar that is built off-screen, rendered to a
 * texture by RenderPlayer, and then destroyed. Footballer rendering is started only while the
 * object is active in the hierarchy, so a parameter that arrives while it is inactive is parked in
 * temp_param and replayed by Update on the first active frame. The object is pushed 10000 units up
 * while a render is pending, and SetFaceImage moves it back to the position captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/*
 * 表彰アイテムのイメージ描画に使うクラス
 */
public class AwardImage : MonoBehaviour
{
    /*
     * 表彰アイテムのパラメータ
     */
    [JsonSerializableAttribute]
    public class ITEM_PARAM : AwardItem
    {
        public ITEM_PARAM()
        {
        }

        public ITEM_PARAM(AwardItem item)
            : base(item)
        {
        }

        /// <summary>
        /// With is_list true the text must be a JSON array and only its first element is used;
        /// otherwise the three fields are read from a flat object.
        /// </summary>
        public ITEM_PARAM(string str, bool is_list = false)
        {
            if (is_list)
            {
                /* リスト形式のjson */

                IList info_list = (IList)Json.Deserialize(str);
                if (info_list != null)
                {
                    /* 表彰アイテムは 1 件しか表示できないため、リストの場合は先頭のみを使う */
                    foreach (IDictionary item_info in info_list)
                    {
                        // A null first element, or one that fails conversion below, ends
                        // construction with every field left at its default, and later elements
                        // are never examined.
                        if (item_info == null)
                        {
                            return;
                        }

                        /* dictionary を ITEM_PARAM に変換する */
                        ITEM_PARAM param;
                        if (!JsonHelper.FromJson<ITEM_PARAM>(item_info, out param, null))
                        {
                            return;
                        }

                        /* 結果を保存 */
                        this.target_type = param.target_type;
                        this.target_value = param.target_value;
                        this.cnt = param.cnt;

                        // Leaves after the first element, so an array of three entries still
                        // yields only the first.
                        break;
                    }
                }

            }
            else
            {
                /* {"target_type":1,"target_value":1234,"cnt":1} 形式のjson */

                this.target_type = JsonUtility.getIntValue(str, "target_type");
                this.target_value = JsonUtility.getIntValue(str, "target_value");
                this.cnt = JsonUtility.getIntValue(str, "cnt");
            }
        }
    };

        /* アバター */
    PlayerAvatar.AvatarController  m_avatar = null;

    /* 描画位置 */
    Vector3 m_originalPos;

    /* レンダリング用設定 */
    RenderPlayer.CameraType m_cameraType = RenderPlayer.CameraType.FORMATION_PANEL;
    string m_renderMotion = "ScoutStandH";
    RenderPlayer.ResolutionSize m_renderSize = RenderPlayer.ResolutionSize.SIZE_256;

    /* 描画状態 */
    ITEM_PARAM temp_param = null;

    /* 初期化 */
    void Awake()
    {
        RectTransform rt = GetComponent<RectTransform>();
        // Captured once; SetFaceImage always restores this value, so a position set later through
        // SetPos is replaced by it after each footballer render.
        m_originalPos = rt.anchoredPosition3D;
    }

    /* 開始時の処理 */
    void Start()
    {
    }
	
    /* 毎フレーム毎の処理 */
    void Update()
    {
        //file3201_0005
        //  Activeになった瞬間 一時記憶してあったパラメタで描画
        if (this.gameObject.activeInHierarchy && this.temp_param != null)
        {
            // Clearing after the replay stops the same footballer being rendered again on every
            // following frame.
            SetParam(temp_param);
            temp_param = null;
        }
    }

    /*
     * 表示座標を設定する
     */
    public void SetPos(int x, int y)
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.anchoredPosition3D = new Vector3((float)x, (float)y, (float)0);
        rt.localScale = new Vector3((float)1, (float)1, (float)1);
    }

    /*
     * パラメータを設定する
     */
    public void SetParam(ITEM_PARAM param)
    {
        if(param == null)
        {
            return;
        }

        // Target types other than the three listed are ignored and the current image stays as it
        // is.
        switch((TARGET_TYPE)param.target_type)
        {
        case TARGET_TYPE.FOOTBALLER:
        case TARGET_TYPE.STATUS_FOOTBALLER:
            SetFootBaller(param);
            break;

        case TARGET_TYPE.ITEM:
            SetItem(param);
            break;
        }
    }

    /*
     * フットボーラーのイメージを描画する
     */
    void SetFootBaller(ITEM_PARAM param)
    {
        //file3201_0005
        //  最初にInvisibleで描画してしまうので見えないようにする
        //  SetFaceImageが呼ばれるので表示位置は戻す
        RectTransform rt = GetComponent<RectTransform>();
        // Moves the image out of view until SetFaceImage puts it back at m_originalPos.
        rt.anchoredPosition3D = new Vector3(m_originalPos.x, m_originalPos.y+10000, 0);

        if (this.gameObject.activeInHierarchy)
        {
            //file3201_0005
            //Activeじゃないと次Activeになった瞬間描画されない 一時記憶して有効になった瞬間描画
            //  注意：一時記憶したパラメタはUpdate()で描画後に削除している
            StartCoroutine(CreateAvatarImage(param.target_value));
        }
        else
        {
            // Only the latest parameter is kept; a second call while inactive replaces the first.
            temp_param = param;
        }
    }

    /*
     * アイテムのイメージを描画する
     */
    void SetItem(ITEM_PARAM param)
    {
        // The RawImage is enabled only when SetItemImage reports success, so a failed lookup
        // leaves it hidden.
        bool ret = GameCommonManager.SetItemImage(this.gameObject, param.target_value);
        RawImage rawimg = GetComponent<RawImage>();
        if (rawimg != null)
        {
            rawimg.enabled = ret;
        }
    }

    /*
     * フットボーラーの顔画像を作成する
     */
	IEnumerator CreateAvatarImage(int player_id)
	{
        CommonFootballerData footballer = PcFootballerDataManager.Get(player_id);

        if (footballer == null) {
            // Unknown ids fall back to the footballer with id 1.
            footballer = PcFootballerDataManager.Get(1);
        }

		PlayerAvatar.AvatarInfomation avatarInfomation = new PlayerAvatar.AvatarInfomation();
		avatarInfomation.SetInfomation( footballer.GetPersonAvatarInfomation() );
		UniformAvatarInfomation uniformInfomation = new UniformAvatarInfomation();
		avatarInfomation.SetInfomation( uniformInfomation, footballer.position_id );
 		
		// SStypeコードを元に番号を設定する
		switch((int)footballer.position_id)
		{
		// Position ids 1 to 4 map to uniform numbers 9, 7, 5 and 1; any other id keeps whatever
		// number AvatarInfomation already holds.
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
		// Kept in a local so the render callback refers to this avatar even if another call
		// overwrites m_avatar before the render completes.
		PlayerAvatar.AvatarController avatar = m_avatar;
		m_avatar.transform.SetParent( this.transform, false ); //Createでは親設定は出来ない
		m_avatar.PlayAnimation(PlayerAvatar.AnimationId.F_Halfspeed);
		//デバグ用
		m_avatar.gameObject.name = footballer.name;

		// フォーメーション用の顔写真を取る場合は見えなくしておく。
		m_avatar.SetVisible(false);
 
        Transform trans = m_avatar.GetComponent<Transform>();
        // Placed 1000 units below the parent, out of the visible area.
        trans.localPosition = new Vector3( 0, -1000, 0 );

        //file3201_0005
        //レンダリング 最低でも1フレーム アニメーションしてないと描画されない時があるので0.5
        RenderPlayer.RenderSetting rs = new RenderPlayer.RenderSetting();
        rs.mMotion = this.m_renderMotion;
        rs.mMotionNormalizedTime = 0.5f;
        rs.mCameraType = this.m_cameraType;
        // These settings are read when the coroutine starts, before its first yield, so setter
        // calls made after SetParam only affect later renders.
        rs.mSize = this.m_renderSize;

        yield return 0; // awakeやstart内でcreateしているため再描画にかかるフレームは飛ばす

        // The callback restores m_avatar to this request's avatar before calling SetFaceImage, so
        // the cleanup there destroys the avatar that was actually rendered.
        RenderPlayer.mInstance.RenderRequest(avatar, rs, (tex) => { m_avatar = avatar; this.SetFaceImage(tex); }, false, RenderPlayer.Priority.LAST);
    }

	// 顔画像をセットする
	void SetFaceImage(Texture2D _texture)
	{
        RawImage rawimg = GetComponent<RawImage>();
        if (rawimg != null)
        {
            rawimg.enabled = true;
            rawimg.texture = _texture;
        }

        RectTransform rt = GetComponent<RectTransform>();
        rt.anchoredPosition3D = m_originalPos;

        if (m_avatar != null)
        {
            // Cleared after destroying so a later SetFaceImage call does not touch the same avatar
            // again.
            m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);

            GameObject.Destroy(m_avatar.gameObject);
            m_avatar = null;
        }
	}

    /*
     * カメラタイプを設定する
     */
    public void SetCameraType(RenderPlayer.CameraType type)
    {
        // Used by the next footballer render, as are the motion and size setters below.
        m_cameraType = type;
    }

    /*
     * 再生モーションを設定する
     */
    public void SetRenderMotion(string mtype)
    {
        m_renderMotion = mtype;
    }

    /*
     * レンダリング解像度を設定する
     */
    public void SetRenderTextureSize(RenderPlayer.ResolutionSize size)
    {
        m_renderSize = size;
    }

    /*
     * フットボーラーを表すパラメータかどうかを返す
     */
    public static bool IsFootballer(ITEM_PARAM param)
    {
        if (param == null)
        {
            return false;
        }

        // Matches exactly the two types SetParam sends to SetFootBaller, so it tells whether
        // SetParam will start an avatar render.
        switch((TARGET_TYPE)param.target_type)
        {
        case TARGET_TYPE.FOOTBALLER:
        case TARGET_TYPE.STATUS_FOOTBALLER:
            return true;

        default:
            return false;
        }
    }
};
