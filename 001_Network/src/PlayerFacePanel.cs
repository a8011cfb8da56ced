/*
 * Shows a player's rendered face on a UI image. SetPlayer asks RenderPlayer for a 128-size render
 * using one shared static setting. The SetFaceImage callback wraps the returned texture in a
 * sprite and shrinks the image to 103x103, while ResetImage restores the sprite captured in awake
 * at 128x128. ExchangeViewPlayer swaps faces directly between panels of the same category and
 * raises mExchangeFace, so the SetPlayer calls made by the base swap skip one re-render.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選手顔パネル管理クラス
/// </summary>
public class PlayerFacePanel : PlayerPanelBase
{
	public Image	eFrameImage;	//フレーム
	public Image	eFaceImage;		//顔

	protected static float			DUMMY_SIZE;	///< レンダリング画像サイズ

	protected static float			NON_MASK_FACE_SIZE = 0.0f;	///< マスクしていないサイズ

	/// <summary>
	/// Sprite the face image had at awake; ResetImage puts it back as the placeholder.
	/// </summary>
	protected Sprite	m_sprite;
	/// <summary>
	/// Texture currently shown; Clone instantiates a separate copy of it for the clone's own
	/// sprite.
	/// </summary>
	protected Texture2D	m_faceImage;
	private bool		m_exchange;

	protected bool		m_faceRequest;
	/// <summary>
	/// Handle returned by RenderRequest; zero means no render is pending, which ExchangeViewPlayer
	/// reads to decide whether a swapped face can be kept.
	/// </summary>
	protected uint		m_requestHandle;

	// レンダリング設定
	private static RenderPlayer.RenderSetting mRenderSetting = null;

	public static RenderPlayer.RenderSetting GetRenderSetting()
	{
		// Built once and shared by every panel; OnDestroy clears it, so the next call rebuilds it
		// with the same values.
		if ( mRenderSetting == null )
		{
			mRenderSetting = new RenderPlayer.RenderSetting();

			mRenderSetting.mMotion = "StandB";
			mRenderSetting.mMotionNormalizedTime = 0.0f;
			mRenderSetting.mUseBodySize = false;
			mRenderSetting.mCameraType = RenderPlayer.CameraType.FORMATION_PANEL;
			mRenderSetting.mSize = RenderPlayer.ResolutionSize.SIZE_128;
		}

		return mRenderSetting;
	}

	//入れ替えたか
	public bool	mExchangeFace {
		get{ return m_exchange; }
		set{ m_exchange = value; }
	}

	/// <summary>
	/// 破棄
	/// </summary>
	protected override void OnDestroy()
	{
		mRenderSetting = null;

		eFrameImage = null;
		eFaceImage = null;
		m_sprite = null;

		m_faceImage = null;

		base.OnDestroy();
	}

	protected override void awake()
	{
		base.awake();

		if(eFaceImage != null)
		{
			m_sprite = eFaceImage.sprite;
		}
	}

	//イメージ関係をリセット項目
	public void ResetImage()
	{
		if(eFaceImage != null)
		{
			eFaceImage.sprite = m_sprite;
			RectTransform t = eFaceImage.gameObject.GetComponent<RectTransform>();
			// 128x128 is the placeholder size; SetFaceImage sets 103x103 once a render arrives.
			t.sizeDelta = new Vector2(128f,128f);
		}
		RenderPlayer.mInstance.RemoveRequest(m_requestHandle);
		m_requestHandle = 0;
		m_faceRequest = false;
		mExchangeFace = false;
		m_faceImage = null;
	}

	//オブジェクトコピー
	public override PlayerPanelBase Clone()
	{
		PlayerPanelBase panel = base.Clone();
		PlayerFacePanel face = panel as PlayerFacePanel;

		if ( face != null && face.eFaceImage != null && m_faceImage != null )
		{
			// Instantiate gives the clone its own texture, and the sprite is rebuilt on it with
			// the clone's current sprite rect, pivot and pixels per unit.
			face.m_faceImage = GameObject.Instantiate( m_faceImage ) as Texture2D;
			RectTransform rectTransform = face.eFaceImage.gameObject.GetComponent<RectTransform>();

			face.eFaceImage.sprite = Sprite.Create( face.m_faceImage,
				face.eFaceImage.sprite.rect,
				rectTransform.pivot,
				face.eFaceImage.sprite.pixelsPerUnit );
		}

		return panel;
	}

	private void OnEnable()
	{
		// Re-issues the render on enable only when m_faceRequest is set.
		if(m_faceRequest)
		{
			RequestFaceImage();
		}
	}

	//コピーと入れ替え
	public override void ExchangeViewPlayer(PlayerPanelBase _panel)
	{
		if ( _panel == null )
		{
			return;
		}

		// Faces are swapped only between panels of the same category; the cast below assumes the
		// other panel is a PlayerFacePanel too.
		if(ePanelCategory == _panel.ePanelCategory)
		{
			//同じエリアならデータだけ変える
			PlayerFacePanel	panel = (PlayerFacePanel)_panel;
			Sprite	sp = panel.eFaceImage.sprite;		//顔交換
			Texture2D faceImage = panel.m_faceImage;
			panel.eFaceImage.sprite = eFaceImage.sprite;
			eFaceImage.sprite = sp;

			panel.m_faceImage = m_faceImage;
			m_faceImage = faceImage;
			// If this panel still has a render pending (handle not 0), the flag stays false and
			// the SetPlayer call from base.ExchangeViewPlayer requests a fresh render.
			mExchangeFace =	m_requestHandle == 0 && m_faceImage != null;
			panel.mExchangeFace = panel.m_requestHandle == 0 && panel.m_faceImage != null;
		}
		// The base swap calls SetPlayer with Category.Invalid, which reaches RequestFaceImage,
		// where the flag set above suppresses one render.
		base.ExchangeViewPlayer(_panel);
	}

	/// <summary>
	/// データのセット
	/// </summary>
	public override void SetPlayer(Player _player, Category _category = Category.Invalid,bool isDisp = true)
	{
		base.SetPlayer(_player, _category, isDisp);
		// Drag-category calls and a null player skip the render request.
		if(_category != Category.Drag && m_player != null)
		{
			// 描画
			RequestFaceImage();
		}
	}

	//描画要求
	protected virtual void RequestFaceImage()
	{
		// When a swapped face is in place the render is skipped once; the flag is cleared either
		// way, so the next SetPlayer renders again.
		if(!mExchangeFace)
		{
			ResetImage();
			// Assumes the player object carries an AvatarController; the texture comes back
			// through the SetFaceImage callback, queued with Priority.LAST.
			PlayerAvatar.AvatarController avator = m_player.gameObject.GetComponent<PlayerAvatar.AvatarController>();
			m_requestHandle = RenderPlayer.mInstance.RenderRequest(
				avator, GetRenderSetting(), SetFaceImage, false, RenderPlayer.Priority.LAST );
			m_faceRequest = false;
		}
		mExchangeFace = false;
	}

	//顔画像をセット
	public virtual void SetFaceImage(Texture2D _texture)
	{
		if(eFaceImage == null)
		{ 
			return;
		}

		if(m_faceImage != null)
		{
			m_faceImage = null;
		}

		m_faceImage = _texture;

		RectTransform rectTransform = eFaceImage.gameObject.GetComponent<RectTransform>();

		// The new sprite takes the rect and pixels per unit of the current sprite and the pivot of
		// the RectTransform.
		eFaceImage.sprite = Sprite.Create( _texture,
				eFaceImage.sprite.rect,
				rectTransform.pivot,
				eFaceImage.sprite.pixelsPerUnit );
		rectTransform.sizeDelta = new Vector2(103f,103f);
		m_faceRequest = false;
		m_requestHandle = 0;
	}

	/// <summary>
	/// Shares the other panel's sprite rather than copying it and copies its image size;
	/// m_faceImage is left as it is.
	/// </summary>
	public void CopyFaceImage( PlayerPanelBase _panel )
	{
		PlayerFacePanel panel = _panel as PlayerFacePanel;

		if(panel != null && panel.eFaceImage != null)
		{
			eFaceImage.sprite = panel.eFaceImage.sprite;
			RectTransform panelRect = panel.eFaceImage.gameObject.GetComponent<RectTransform>();
			RectTransform rect = eFaceImage.gameObject.GetComponent<RectTransform>();
			rect.sizeDelta = panelRect.sizeDelta;
		}
	}

	public virtual void Reset()
	{
		ResetImage();
	}
}
