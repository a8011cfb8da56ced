/*
 * Handles input on one promo banner in a paged strip. Drags are measured horizontally and, past a
 * threshold, reported to the owning manager as a request to scroll a page. Taps open a URL or move
 * to a scene, scout or shop screen, depending on the type given to SetBannerType. The manager
 * wires in three callbacks (scroll start, drag state, timer reset) and sets m_IsScrolling on every
 * banner while a scroll runs. Taps are ignored while m_IsDragging or m_IsScrolling is set, so a
 * drag or an animated scroll does not also trigger navigation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 宣伝バナー1つ分の情報
/// </summary>
public class AdvertiseBanner
	: MonoBehaviour
	, IBeginDragHandler
	, IDragHandler
	, IEndDragHandler
	, IPointerClickHandler {

	/// <summary>
	/// Minimum horizontal drag, in screen pixels, that counts as a scroll request; shorter drags do
	/// nothing on release.
	/// </summary>
	public float e_ScrollDistance = 50f;

	public bool m_IsDragging = false;
	/// <summary>
	/// Set here when a scroll request is sent, and cleared by the manager through SetIsScrolling
	/// once its scroll animation ends; taps are blocked meanwhile.
	/// </summary>
	public bool m_IsScrolling = false;
	private Vector2 m_dragStartPosition;

	private AdvertiseBannerManager.CallbackScrollStart m_callbackScrollStart = null;
	private AdvertiseBannerManager.CallbackIsDragging m_callbackIsDragging = null;
	private AdvertiseBannerManager.CallbackResetBannerTimer m_callbackResetBannerTimer = null;

	private AdvertiseBannerManager.EBANNER_TYPE m_type = AdvertiseBannerManager.EBANNER_TYPE.NONE;
	private string m_url;
	private string m_sceneName;
	/// <summary>
	/// Id handed on to the scout or shop screen; URL and scene banners do not read it.
	/// </summary>
	private int m_target_value;

	public void Awake()
	{
		m_IsDragging = false;
		m_IsScrolling = false;
	}

	// ドラッグス開始
	public void OnBeginDrag(PointerEventData eventData) {
		m_IsDragging = true;

		if (m_callbackIsDragging != null) {
			m_callbackIsDragging(true);
		}

		// スクロールを開始した位置を覚えておく
		m_dragStartPosition = eventData.position;
		// Zeroing y makes the later Vector2.Distance a purely horizontal distance.
		m_dragStartPosition.y = 0;
	}

	// ドラッグ中
	public void OnDrag(PointerEventData eventData) {
		
	}

	// ドラッグ終了
	public void OnEndDrag(PointerEventData eventData)
	{
		m_IsDragging = false;

		if (m_callbackIsDragging != null)
		{
			m_callbackIsDragging(false);
		}

		Vector2 dragEndPosition = eventData.position;
		dragEndPosition.y = 0f;

		// Both points have y = 0, so this is |end.x - start.x|. For example, start x 400 and end x
		// 330 give 70, which passes the default threshold of 50.
		float xDistance = Vector2.Distance(m_dragStartPosition, dragEndPosition);

		float distance = System.Math.Abs(xDistance);

		if (distance < e_ScrollDistance) {
			
		} else {
			// dragStartPosition から dragEndPosition をスクロールしようとしている

			// aがbより小さい(a < b)ならば負の値

			// dragStartPositionより小さいならば
			float dragDistance = dragEndPosition.x - m_dragStartPosition.x;
			// Ending left of or at the start (330 - 400 = -70) passes true, which the manager
			// treats as a step to the next page. A rightward drag passes false, which the manager
			// treats as a step to the previous page.
			if (dragDistance <= 0) {
				// 左にスクロール
				if (m_callbackScrollStart != null)
				{
					m_callbackScrollStart(true);
					m_IsScrolling = true;
				}
			} else {
				// 右にスクロール
				if (m_callbackScrollStart != null)
				{
					m_callbackScrollStart(false);
					m_IsScrolling = true;
				}
			}

		}
	}

	public void OnPointerClick(PointerEventData eventData) {

		// 現在スクロール中の場合は遷移しない
		if (m_IsScrolling)
		{
			return;
		}

		// 現在スクロールしようとしている場合は遷移しない
		if (m_IsDragging)
		{
			return;
		}

		// The auto-scroll countdown restarts on every accepted tap, even when the type is NONE or
		// a tutorial check below stops the move.
		if (m_callbackResetBannerTimer != null)
		{
			m_callbackResetBannerTimer();
		}

		switch (m_type)
		{
			case AdvertiseBannerManager.EBANNER_TYPE.NONE:
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.WEB_URL:
				Application.OpenURL(m_url);
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SCENE:

				{
					// Scene banners carry a scene name; a name that maps to INVALID makes the tap
					// do nothing.
					SceneChanger.SceneName index = SceneChanger.Instance.SceneNameIndexOf( m_sceneName );
					if ( index == SceneChanger.SceneName.INVALID )		{ return; }

					// チュートリアルが完了してない場合は、そのメニューに移動出来ない
					{
						// Each of these six destinations stays locked until its tutorial flag is
						// set in save data; any other valid scene is entered without a check.
						if ( index == SceneChanger.SceneName.INDIVIDUAL_TRAINING )
						{
							if ( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_INDIVIDUAL_TRAINING_OPEN" ) )
							{
								return;
							}
						}
						else
						if ( index == SceneChanger.SceneName.ENTIRE_TRAINING )
						{
							if ( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION" ) )
							{
								return;
							}
						}
						else
						if ( index == SceneChanger.SceneName.STUDY_ABROAD )
						{
							if ( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_ABROAD_TRAINING_OPEN" ) )
							{
								return;
							}
						}
						else
						if ( index == SceneChanger.SceneName.CUP )
						{
							if ( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_CUP_OPEN" ) )
							{
								return;
							}
						}
						else if ( index == SceneChanger.SceneName.UNION_CUP_TOP_MENU )
						{
							if ( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_GUILD_CUP_OPEN" ) )
							{
								return;
							}
						}
						else if ( index == SceneChanger.SceneName.UNION )
						{
							if ( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_GUILD_OPEN" ) )
							{
								return;
							}
						}
					}

					SceneChanger.Instance.SceneChange( index , true );
				}
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SCOUT_TOP:
			case AdvertiseBannerManager.EBANNER_TYPE.SCOUT_MENU:
				SceneChangeScout(m_type, m_target_value);
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_BFBPOINT:
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_ITEM:
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_UNIFORM:
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_EMBLEM:
				SceneChangeShop(m_type, m_target_value);
				break;
		}
	}

	/// <summary>
	/// Stores target_value in GameStateManager, as the scroll schedule id for SCOUT_TOP or the jump
	/// schedule id for SCOUT_MENU, then changes to the scout scene. Any other type returns without
	/// writing state or changing scene.
	/// </summary>
	private void SceneChangeScout(AdvertiseBannerManager.EBANNER_TYPE type, int target_value)
	{
		switch (type)
		{
			case AdvertiseBannerManager.EBANNER_TYPE.SCOUT_TOP:
				GameStateManager.mGachaScrollScheduleId = target_value;
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SCOUT_MENU:
				GameStateManager.mGachaJumpScheduleId = target_value;
				break;
			default:
				return;
		}

		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.SCOUT, true);
	}

	/// <summary>
	/// Maps the shop banner type to the shop tab to draw, stores target_value as the item id and
	/// opens the item shop. Non-shop types return before writing anything.
	/// </summary>
	private void SceneChangeShop(AdvertiseBannerManager.EBANNER_TYPE type, int target_value)
	{
		switch (type)
		{
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_BFBPOINT:
				GameStateManager.mShopDrawType = ItemShopDialog.DrawType.BELLEVO_POINT;
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_ITEM:
				GameStateManager.mShopDrawType = ItemShopDialog.DrawType.ITEM;
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_UNIFORM:
				GameStateManager.mShopDrawType = ItemShopDialog.DrawType.UNIFORM;
				break;
			case AdvertiseBannerManager.EBANNER_TYPE.SHOP_EMBLEM:
				GameStateManager.mShopDrawType = ItemShopDialog.DrawType.EMBLEM;
				break;
			default:
				return;
		}

		GameStateManager.mShopItemId = target_value;
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.ITEM_SHOP, true);
	}

	public void SetScrollStartCallback(AdvertiseBannerManager.CallbackScrollStart callback) {
		m_callbackScrollStart = callback;
	}

	public void SetIsDraggingCallback(AdvertiseBannerManager.CallbackIsDragging callback)
	{
		m_callbackIsDragging = callback;
	}

	public void SetResetBannerTimerCallback(AdvertiseBannerManager.CallbackResetBannerTimer callback)
	{
		m_callbackResetBannerTimer = callback;
	}

	public void SetIsScrolling(bool flg)
	{
		m_IsScrolling = flg;
	}

	/// <summary>
	/// Called once per banner by the manager's Init with the row's type, URL, scene name and
	/// campaign target value; a click reads only the fields its type needs.
	/// </summary>
	public void SetBannerType(AdvertiseBannerManager.EBANNER_TYPE type, string url, string scene_name, int target_value)
	{
		m_type = type;
		m_url = url;
		m_sceneName = scene_name;
		m_target_value = target_value;
	}
}
