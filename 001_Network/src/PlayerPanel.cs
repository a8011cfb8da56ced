/*
 * Player panel used in formation and reserve lists. SetPlayer binds a player, updates the
 * allocation badge, and shows a study-abroad or trade mask. UpdateParam pushes the player's data
 * into the footer, the param, stamina and type headers, and then the effects. Update switches the
 * footer between name and rarity when the static view changes, so NextView changes every panel at
 * once. Effect animations start at the shared PanelEffectManage time so all panels play in step.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerAvatar;
using FormationPanel;
public class PlayerPanel : PlayerFacePanel
{
	private const string ABROAD_MASK_PREFAB = "Scene/Formation/PanelMask";
	private const string TRADE_MASK_PREFAB = "Scene/Formation/PanelMask";
	private const string ANIM_TAG_FRIEND = "Friend_Ef";
	private const string ANIM_TAG_BONUS = "Foot_Ef";
	private static string PANEL_MASK_PREFAB = null;

	public enum View
	{
		Invalid = -1,
		Status,
		Type,
		All,
	};

	static public PanelEffectManage mEffectManage;

	/// <summary>
	/// Shared by every panel. Each instance compares its own mCurrentView against this in Update.
	/// </summary>
	static private View mNextView = View.Status;
	/// <summary>
	/// Starts as Invalid so the first Update always applies a footer type.
	/// </summary>
	private View mCurrentView = View.Invalid;
	
	static public void ResetView()
	{
		mNextView = View.Status;
	}
	static public void NextView()
	{
		// Cycles over the values below All. With All = 2, Status (0) goes to Type (1) and back to
		// Status (0).
		int next = ((int)mNextView+1)%(int)(View.All);
		mNextView = (View)next;
	}

	public GameObject eFootEffect;
	public GameObject eFriendEffect;
	public GameObject eFooter;
	public GameObject eHeaderParam;
	public GameObject eHeaderType;
	public GameObject eHeaderStamina;
	public CountBadge eBadge;

	private bool m_isSetupTypeInfo = false;

	// ヘッダー
	protected Footer m_footer;
	/// <summary>
	/// Each header getter fetches its component on first use and caches it.
	/// </summary>
	protected Footer mFooter
	{
		get
		{
			if (m_footer == null)
			{
				m_footer = Util.GetComponentSafe<Footer>(eFooter);
			}
			return m_footer;
		}
	}
	protected HeaderParam m_headerParam;
	protected HeaderParam mHeaderParam
	{
		get
		{
			if (m_headerParam == null)
			{
				m_headerParam = Util.GetComponentSafe<HeaderParam>(eHeaderParam);
			}
			return m_headerParam;
		}
	}
	protected HeaderType m_headerType;
	protected HeaderType mHeaderType
	{
		get
		{
			if (m_headerType == null)
			{
				m_headerType = Util.GetComponentSafe<HeaderType>(eHeaderType);
			}
			return m_headerType;
		}
	}
	protected HeaderStamina m_headerStamina;
	protected HeaderStamina mHeaderStamina
	{
		get
		{
			if (m_headerStamina == null)
			{
				m_headerStamina = Util.GetComponentSafe<HeaderStamina>(eHeaderStamina);
			}
			return m_headerStamina;
		}
	}

	//留学マスク
	public Animator mFriendEffect;
	public Animator mFootEffect;
	public GameObject m_mask;
	private Text m_maskText;
	private bool m_isStudyingAbroad = false;
	private bool m_isTrading = false;

	public bool IsStudyingAbroad{ get { return m_isStudyingAbroad; } }
	public bool IsTrading { get { return m_isTrading; } }

	//レンタル選手
	public int m_Index = 0;							//レンタル一覧での番号
	private CupHelper m_helper = null;
	private RentalPlayer m_rentalPlayer = null;
	private bool m_isFriend = false;

	/// <summary>
	/// The helper shown on the panel. Setting it builds the helper's player under the rental
	/// scene, wearing the lending user's uniform when the panel shows a friend's player and the
	/// own uniform otherwise, and puts it on the panel; UpdateParam then draws it.
	/// </summary>
	public CupHelper m_Helper
	{
		get { return m_helper; }
		set
		{
			m_helper = value;
			if (m_helper == null || m_helper.user_footballer == null)
			{
				return;
			}
			// The avatar is parented under the rental screen when one was set, otherwise under
			// this panel.
			Transform parent = (m_rentalPlayer != null) ? m_rentalPlayer.transform : transform;
			AvatarController avatar = m_helper.user_footballer.CreateAvatar(parent, m_isFriend ? m_helper.other_user : null, true, 115);
			Player player = avatar.GetComponent<Player>();
			player.mHelperData = m_helper;
			m_player = player;
		}
	}

	/// <summary>
	/// レンタル用の設定（所属するレンタル画面と、フレンドの選手か）
	/// </summary>
	public void SetRentalPlayer(RentalPlayer rental_player, bool is_friend)
	{
		// Must be called before m_Helper is assigned, because the setter reads both fields.
		m_rentalPlayer = rental_player;
		m_isFriend = is_friend;
	}

	public Player GetPlayer()
	{
		return m_player;
	}

	/// <summary>
	/// 選手レアリティの画像を変更する
	/// </summary>
	public void ImageRefresh()
	{
		if (m_player == null)
		{
			return;
		}
		mFooter.SetParam(m_player);
	}

	public void SwitchEnable()
	{
		if (mEffectManage == null) return;
		//ＦＴ
		if (mFriendEffect != null && mFriendEffect.gameObject.activeSelf)
		{
			// Starts at the manager's normalized time so this panel's effect runs in step with the
			// shared animator.
			mFriendEffect.Play(ANIM_TAG_FRIEND, -1, mEffectManage.mFriendEffFrame);
		}

		//足型
		if (mFootEffect != null && mFootEffect.gameObject.activeSelf)
		{
			mFootEffect.Play(ANIM_TAG_BONUS, -1, mEffectManage.mFootEffFrame);
		}
	}

	void Update()
	{
		if (mCurrentView != mNextView)
		{
			mCurrentView = mNextView;
			FormationPanel.Footer.Type type;
			switch(mCurrentView)
			{
				case View.Status:
					type = FormationPanel.Footer.Type.Name;
					break;
				default:
					type = FormationPanel.Footer.Type.Rare;
					break;
			}
			
			//Foot
			mFooter.SetShowType(type);
		}

		// 第2陣インフォメーション表示
		if (!m_isSetupTypeInfo)
		{
			setPlayerStatus();
		}
	}

	//------------------------------------------------------------
	//プレイヤーの顔画像リクエスト
	//------------------------------------------------------------
	protected override void RequestFaceImage()
	{
		// When mExchangeFace is set, this call skips one render request and clears the flag.
		if (!mExchangeFace)
		{
			ResetImage();
			AvatarController avatar = (m_player).gameObject.GetComponent<AvatarController>();
			// The face is rendered from the avatar asynchronously, and SetFaceImage receives the
			// result.
			m_requestHandle = RenderPlayer.mInstance.RenderRequest(avatar, GetRenderSetting(), SetFaceImage, true, RenderPlayer.Priority.LAST);
			m_faceRequest = true;
		}
		mExchangeFace = false;
	}

	// 選手セット
	public override void SetPlayer(Player _player,
		PlayerPanelBase.Category _category=PlayerPanelBase.Category.Invalid,
		bool isDisp = true )
	{
		base.SetPlayer(_player,_category,isDisp );

		// Reset for each new player, so the type header is set up again and the mask flags are
		// recomputed.
		m_isSetupTypeInfo = false;
		m_isStudyingAbroad = false;
		m_isTrading = false;

		// アロケーションマーク表示
		setAllocateBadge(_player);

		if (_player == null)
		{
			if (m_mask != null) m_mask.SetActive(false);
		}
		else if (!_player.IsHelper && _player.mNpcID == 0)
		{
			m_isStudyingAbroad = TeamManager.IsStudyingAbroad(_player);
			m_isTrading = TeamManager.IsTrading(_player);

			if (m_isStudyingAbroad || m_isTrading)
			{
				if (m_mask == null)
				{
					// The mask is created once under the frame panel and reused for later players.
					m_mask = Instantiate(Resources.Load("Scene/Formation/PanelMask")) as GameObject;

					if (m_mask != null)
					{
						Transform m_maskTransform = m_mask.GetComponent<Transform>();
						m_maskTransform.SetParent(m_framePanel.transform, false);
						m_maskTransform.localPosition = new Vector3(0f, 0f, 0f);
						m_maskText = m_maskTransform.GetComponentInChildren<Text>();
					}
				}

				if (m_mask != null)
				{
					m_mask.SetActive(true);

					if (m_maskText != null)
					{
						// When a player is both studying abroad and trading, the study-abroad text
						// wins.
						if (m_isStudyingAbroad)
						{
							m_maskText.text = TextDataManager.Change("MSG_FORMATION_T_HUMBNAIL_STUDYING_ABROAD");
						}
						else if (m_isTrading)
						{
							m_maskText.text = TextDataManager.Change("MSG_FORMATION_T_HUMBNAIL_TRADE");
						}
						else
						{
							m_maskText.text = string.Empty;
						}
					}
				}
			}
			else
			{
				if (m_mask != null) m_mask.SetActive(false);
			}
		}
		else
		{
			if (m_mask != null) m_mask.SetActive(false);
		}
	}

	protected void setAllocateBadge(Player _player)
	{
		if (_player != null)
		{
			if(eBadge != null)
			{
				bool visible = false;

				TeamManager mng = TeamManager.mInstance;

				// 1軍のヘルパー、NPCは対象外
				if (mng.mNowShowing == mng.mPlayerTeam && !_player.IsHelper && _player.mNpcID == 0)
				{
					int unallocatablePt = _player.mAllocatablePt;
					visible = unallocatablePt > 0 ? true : false;
					eBadge.SetCount(unallocatablePt, Consts.LightYellow, false);
				}

				eBadge.gameObject.SetActive(visible);
			}
		}
	}

	//------------------------------------------------------------
	//データのみ更新
	//------------------------------------------------------------
	public void UpdateParam()
	{
		SetParam();
		// Also refreshes the panel this one was copied from, recursing along that chain.
		if (mCopyBase != null)
		{
			PlayerPanel p_panel = mCopyBase as PlayerPanel;
			if (p_panel != null) p_panel.UpdateParam();
		}
	}
	//------------------------------------------------------------
	//情報のコピー
	//------------------------------------------------------------
	public override PlayerPanelBase Clone()
	{
		PlayerPanelBase clone = base.Clone();
		PlayerPanel c_panel = clone as PlayerPanel;
		// Reading c_panel.mFooter also fills the clone's cached m_footer before CopySetting uses
		// it.
		if (c_panel != null && c_panel.mFooter != null && mFooter != null)
		{
			c_panel.m_footer.CopySetting(this.m_footer);
		}
		return clone;
	}
	//------------------------------------------------------------
	private void SetParam()
	{
		// パネルセット
		GameObject panel = mFooter.gameObject;
		// Each inactive widget is switched on while it is filled, so its Awake has run and its
		// references exist, then switched off again.
		if (!panel.activeSelf)
		{
			panel.SetActive(true);
			mFooter.SetParam(m_player);
			panel.SetActive(false);
		}
		else { mFooter.SetParam(m_player); }

		panel = mHeaderParam.gameObject;
		if (!panel.activeSelf)
		{
			panel.SetActive(true);
			mHeaderParam.SetParam(m_player);
			panel.SetActive(false);
		}
		else { mHeaderParam.SetParam(m_player); }

		// Categories ordered before Potential count as field use, and only those show the stamina
		// effect.
		bool isField = ePanelCategory < Category.Potential
			? true : false;
		panel = mHeaderStamina.gameObject;
		if (!panel.activeSelf)
		{
			panel.SetActive(true);
			mHeaderStamina.SetParam(m_player, isField);
			panel.SetActive(false);
		}
		else { mHeaderStamina.SetParam(m_player, isField); }

		// アロケーションマーク表示
		setAllocateBadge(m_player);

		// 素性、バーコードを表示する
		setPlayerStatus();

		//エフェクトＯＮ
		SetEffect();
	}
	private void setPlayerStatus()
	{
		// Goalkeepers pass straight through. Field players pass only once mIsPositioningEnd is
		// set, and anything else returns early, leaving m_isSetupTypeInfo false so Update retries.
		GoalKeeper gk = m_player as GoalKeeper;
		if (gk == null)
		{
			FieldPlayer field = m_player as FieldPlayer;
			if (field != null)
			{
				if (!field.mIsPositioningEnd)
				{
					return;
				}
			}
			else
			{
				return;
			}
		}

		GameObject panel = mHeaderType.gameObject;
		if (!panel.activeSelf)
		{
			panel.SetActive(true);
			mHeaderType.SetParam(m_player);
			panel.SetActive(false);
		}
		else { mHeaderType.SetParam(m_player); }

		m_isSetupTypeInfo = true;
	}
	//------------------------------------------------------------
	/// <summary>
	/// エフェクト表示
	/// </summary>
	private void SetEffect()
	{
		//足型エフェクト
		if (eFootEffect != null)
		{
			bool on = false;
			// The foot effect shows only in the Developement category. Field players need Aptitude
			// of 11 or more, and goalkeepers always qualify.
			if(ePanelCategory == Category.Developement
			&& m_player != null
			&& mEffectManage != null
			){
				//序盤非表示
				if(m_player is FieldPlayer){
					FieldPlayer field = m_player as FieldPlayer;
					if(field.Aptitude >= 11 ){
						on = true;
					}
				}else if( m_player is GoalKeeper ){
					on = true;
				}
			}

			eFootEffect.SetActive(on);
		}
		//フレンドトークンエフェクト
		if (eFriendEffect != null)
		{
			if (m_player != null && m_player.IsHelper)
			{
				eFriendEffect.SetActive(true);
			}
			else
			{
				eFriendEffect.SetActive(false);
			}
		}
		//ポジション枠画像
		if (eFrameImage != null)
		{
			if (m_player == null) return;
			int pos = m_player.mPositionCategory;
			// Only categories 1 to 4 get a frame. Other values keep the current frame image.
			if (pos <= 0 || pos >= 5) return;
			if (mEffectManage == null) return;

			// The parent is captured before the current frame is destroyed, and the new frame from
			// the manager's prefab is placed there.
			Transform parent = eFrameImage.gameObject.transform.parent;

			if (eFrameImage != null)
			{
				Object.Destroy( eFrameImage.gameObject );
				eFrameImage = null;
			}
			GameObject resource = mEffectManage.GetPositionFrame( pos );
			if( resource){
				GameObject clone = Instantiate(resource, parent.position, parent.localRotation) as GameObject;
				Image image = clone.GetComponent<Image>();
				// If the clone has no Image, eFrameImage stays null, so later calls skip this
				// whole block.
				if (image == null)
				{
					Object.Destroy( clone );
					return;
				}
				RectTransform rect = clone.GetComponent<RectTransform>();
				rect.SetParent(parent, false);
				rect.localPosition = new Vector3(0, 0, 0);
				eFrameImage = image;
			}
		}
	}
}
