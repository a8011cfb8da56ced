/// <summary>
/// Fills the image side of a profile: the base face-panel setup, trade-lock and deck icons chosen
/// by display type, a rarity image, and a figure render. RequestFaceImage sends the player's avatar
/// to RenderPlayer at the LAST priority unless mExchangeFace is set. That flag is then cleared, so
/// it skips only one request. SetFaceImage receives the texture and clears m_faceRequest.
/// </summary>
public class ProfileImageViewer : PlayerFacePanel
{
	public UnityEngine.GameObject eTradeIcon;
	public UnityEngine.UI.RawImage eSpeciality;
	public UnityEngine.UI.RawImage eFigureImage;
	public DeckIcon eIcon;
	public RenderPlayer.RenderSetting mRenderSetting = new RenderPlayer.RenderSetting();

	public ProfileImageViewer()
	{
	}

	public virtual void SetPlayerParams(Player _player, ProfileWindow.DispType _type)
	{
		SetPlayer(_player, PlayerPanelBase.Category.Invalid, true);
		SetTradeNgIcon(_type);
		SetDeckIcon(_type);
		if (eSpeciality != null)
		{
			bool visible = GameCommonManager.SetRarityFullImage(eSpeciality.gameObject, _player.mRarityType);
			eSpeciality.gameObject.SetActive(visible);
		}
	}

	public void SetDeckIcon(ProfileWindow.DispType _type)
	{
		if (eIcon == null || mPlayer == null)
		{
			return;
		}
		bool visible = false;
		// Only the Default and SellScene views show the deck icon, set up with the player's club
		// number.
		switch (_type)
		{
		case ProfileWindow.DispType.Default:
		case ProfileWindow.DispType.SellScene:
			visible = true;
			break;
		}
		eIcon.gameObject.SetActive(visible);
		if (visible)
		{
			eIcon.SetupIcon(mPlayer.mNumberInTheClub);
		}
	}

	public void SetTradeNgIcon(ProfileWindow.DispType _type)
	{
		// Shown when mCanTrade is 0. The Friend view hides it for helpers, and ParameterMask
		// always hides it.
		bool visible = m_player.mCanTrade == 0;
		switch (_type)
		{
		case ProfileWindow.DispType.Friend:
			if (m_player.IsHelper)
			{
				visible = false;
			}
			break;
		case ProfileWindow.DispType.ParameterMask:
			visible = false;
			break;
		}
		if (eTradeIcon != null)
		{
			eTradeIcon.SetActive(visible);
		}
	}

	protected override void RequestFaceImage()
	{
		if (!mExchangeFace)
		{
			PlayerAvatar.AvatarController avatar = m_player.gameObject.GetComponent<PlayerAvatar.AvatarController>();
			m_requestHandle = RenderPlayer.mInstance.RenderRequest(avatar, mRenderSetting, new RenderPlayer.SetImageCallBack(SetFaceImage), false, RenderPlayer.Priority.LAST);
			m_faceRequest = true;
		}
		mExchangeFace = false;
	}

	public override void SetFaceImage(UnityEngine.Texture2D _texture)
	{
		// Without a figure image the texture is not stored and m_faceRequest stays set.
		if (eFigureImage == null)
		{
			return;
		}
		m_faceImage = _texture;
		// The new texture takes the anisotropic level of the texture it replaces, or 0 when there
		// was none.
		int anisoLevel = 0;
		if (eFigureImage.texture != null)
		{
			anisoLevel = eFigureImage.texture.anisoLevel;
		}
		eFigureImage.texture = _texture;
		if (eFigureImage.texture != null)
		{
			eFigureImage.texture.anisoLevel = anisoLevel;
		}
		m_faceRequest = false;
	}
}
