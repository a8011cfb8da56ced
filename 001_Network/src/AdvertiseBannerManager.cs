/*
 * Builds and drives a paged, horizontally scrolling banner strip. Init keeps the banner rows that
 * pass their campaign check, sorts them by seq, and instantiates one banner per loadable texture
 * plus one pagination dot per pair of banners. Update then runs a state machine: INIT waits for
 * layout to give the first banner a width, NORMAL counts down to the next automatic scroll, and
 * SCROLL interpolates the view position over a set time. Banners call back into ScrollStart,
 * SetDragging and ResetBannerTimer, and the manager sets every banner's scrolling flag while a
 * scroll runs. Exit destroys what Init created and leaves the machine in NONE.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

using System;

[Serializable]
public class AdvertiseBannerManager
{
	public delegate void CallbackScrollStart(bool is_right);

	public delegate void CallbackIsDragging(bool is_dragging);

	public delegate void CallbackResetBannerTimer();

	/// <summary>
	/// バナーのタイプ
	/// </summary>
	public enum EBANNER_TYPE
	{
		NONE,

		/** WebURL */
		WEB_URL ,
		/** シーン遷移 */
		SCENE ,
		/** スカウト指定遷移 */
		SCOUT_TOP ,
		/** スカウト指定遷移 */
		SCOUT_MENU ,
		/** スカウトポイント指定遷移 */
		SHOP_BFBPOINT ,
		/** アイテム指定遷移 */
		SHOP_ITEM ,
		/** ユニフォーム指定遷移 */
		SHOP_UNIFORM ,
		/** エンブレム指定遷移 */
		SHOP_EMBLEM ,
	} ;

	private enum STATE
	{
		NONE	,

		INIT	,
		NORMAL	,
		SCROLL	,
	}

	private static int BANNER_NUM;

	// シーンに配置しているバナーへの参照。
	public GameObject e_Banner;
	public Animator e_BannerAnim;
	public AnimationControler e_BannerAnimCtrl;

	// BannerRoot
	private GameObject m_bunnerImageRoot;
	private RectTransform m_bunnerImageRootRectTransform;

	// Viewport
	private GameObject m_view;
	private RectTransform m_viewRectTransform;

	public GameObject e_ArrorwL;
	public GameObject e_ArrorwR;

	// ページネーションの親オブジェクト
	private GameObject m_bunnerPageRoot;

	// バナーの予備パターン
	private int m_bannerNum;
	// 配置したバナーのゲームオブジェクトの配列
	private List<GameObject> m_bannerObject;
	// 配列したバナーのリスト
	private List<AdvertiseBanner> m_advertiseBanner;

	// バナー間のスペース
	// バナーのTransform.RectTransform.witdthでは間隔が無視される
	// バナーのRootのHorizontalLayoutGroupにあるspacingも参照しているが
	// こっちも取得する
	private float m_bannerSpace;
	// バナーの横幅
	private float m_bannerWidth;
	// バナーのスクロール時の幅
	private float m_bannerScrollWidth;

	// 自動スクロール用タイマー
	private float m_autoScrollTimer;

	/// <summary>
	/// Idle seconds in NORMAL before an automatic scroll. It is also the value the countdown is
	/// reset to after scrolls, drags, taps and In.
	/// </summary>
	public float e_BannerAutoScrollInterval = 5.0f;
	// スクロールにかかる時間
	public float e_BannerAutoScrollTime = 0.2f;

	// スクロールにかかる時間
	private float m_BannerAutoScrollTime;

	// 現実何番目のバナー見てるかインデックス : 0 ~ *2する前
	private int m_bannerIndex;
	/// <summary>
	/// Last page index pushed to the dots; starting it at -1 makes the first SetBannerIndex redraw
	/// them.
	/// </summary>
	private int m_bannerIndexPrev;
	/// <summary>
	/// Page count, with two banners per page rounded up: 5 banners give 5/2 + 5%2 = 2 + 1 = 3
	/// pages, and 4 give 2.
	/// </summary>
	private int m_bannerIndexMax;

	// スクロール開始時の座標
	private Vector3 m_oldPosX;
	// スクロール後の座標
	private Vector3 m_nextPosX;
	// スクロール開始時間（定速でスクロールさせる
	private float m_startTime;

	/// <summary>
	/// m_isAutoScroll and m_isRight are set only in Init, to true and false. So every automatic
	/// step moves to the previous page, and from page 0 it wraps to the last page.
	/// </summary>
	private bool m_isAutoScroll;
	private bool m_isRight;

	// ドラッグ中
	private bool m_isDragging = false;

	private readonly string BANNER_PREFAB_NAME = "Common/MenuCommon/Banner";

	private readonly string BANNER_PAGE_PREFAB_NAME = "Common/MenuCommon/BannerPage";

	// バナーページネーション
	private GameObject[] m_bannerPageObject;
	private AdvertiseBannerPage[] m_advertiseBannerPage;

	private STATE m_state;

	/// <summary>
	/// Pixels-per-unit for banner sprites when the prefab's Image has no sprite to copy the value
	/// from.
	/// </summary>
	private static float DEFAULT_PIXELS_PER_UNIT = 100.0f;

	/// <summary>
	/// Returns false on the first missing reference, prefab or component, and keeps whatever was
	/// assigned before that point. On success the state is INIT, and the banner width is measured
	/// on later Update calls.
	/// </summary>
	public bool Init()
	{
		if( e_Banner == null ) { return false; }
		if( e_BannerAnim == null ) { return false; }
		if( e_BannerAnimCtrl == null ) { return false; }

		// バナーページネーションのルート
		m_bunnerPageRoot = e_Banner.transform.Find( "BannerPageRoot" ).gameObject;
		if( m_bunnerPageRoot == null ) { return false; }

		m_bunnerImageRoot = e_Banner.transform.Find( "BannerImageRoot" ).gameObject;
		if( m_bunnerImageRoot == null ) { return false; }
		m_bunnerImageRootRectTransform = m_bunnerImageRoot.transform.GetComponent<RectTransform>();
		if( m_bunnerImageRootRectTransform == null ) { return false; }

		m_view = m_bunnerImageRoot.transform.Find( "View" ).gameObject;
		if( m_view == null ) { return false; }
		m_viewRectTransform = m_view.transform.GetComponent<RectTransform>();
		if( m_viewRectTransform == null ) { return false; }

		// バナーページネーションのルート
		UnityEngine.UI.HorizontalLayoutGroup horizontalLayoutGroup = m_view.transform.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>();
		if( horizontalLayoutGroup == null ) { return false; }

		// バナープレハブ
		GameObject bannerPref = Resources.Load( BANNER_PREFAB_NAME ) as GameObject;
		if ( bannerPref == null ) { return false; }
		// ページネーションのプレハブ
		GameObject bannerPagePref = Resources.Load( BANNER_PAGE_PREFAB_NAME ) as GameObject;
		if( bannerPagePref == null ) { return false; }

		// バナーデータに登録された内容からソートしたバナーリストを作る
		List<BannerTypesData> banner_list = new List<BannerTypesData>();
		// Rows that fail their campaign check are dropped before sorting, so they get neither a
		// banner nor a dot.
		foreach( BannerTypesData data in DataBase.ManagerBase<BannerTypesDataManager, BannerTypesData>.AllData )
		{
			if ( campainCheck(data) == false )
			{
				continue;
			}

			banner_list.Add(data);
		}

		banner_list.Sort(
			( BannerTypesData a , BannerTypesData b ) => {
				// Sorts ascending by seq: with seq 3 and 1 the comparison returns 2, so the seq 1
				// row comes first.
				return a.seq - b.seq;
			}
		);

		// 作った並び順を元にバナーを生成
		m_bannerObject = new List<GameObject>();
		m_advertiseBanner = new List<AdvertiseBanner>();
		foreach( BannerTypesData data in banner_list )
		{
			// Texture ロード
			Texture texture = data.LoadIcon();
			// Rows whose icon fails to load are skipped, so the banner count can be lower than the
			// filtered row count.
			if( texture == null )
			{
				continue;
			}

			GameObject banner = GameObject.Instantiate( bannerPref ) as GameObject;
			if( banner == null ) { continue; }
			AdvertiseBanner advertiseBanner = banner.transform.GetComponent<AdvertiseBanner>();
			if( advertiseBanner == null ) { continue; }
			
			banner.transform.SetParent( m_view.transform );
			banner.transform.transform.localPosition = Vector3.zero;
			banner.transform.localScale = Vector3.one;

			// 1334 720 当たり前だがバナー素材は全て同じサイズを前提としている。
			//	100 pixel でユニットを構成し 1UI 当り 1pixel に当たるのは大誤算。
			//	バナーの見栄えが土台前提不一致により Unit size が 6.67倍で伸びた。
			//	UnityがSprite化する時点で大惨事となっていた。

			UnityEngine.UI.Image image = banner.transform.GetComponent<UnityEngine.UI.Image>();
			RectTransform rt = image.GetComponent<RectTransform>();
			Rect rect = new Rect( 0.0f , 0.0f , (float)texture.width , (float)texture.height );

			// The new sprite reuses the prefab sprite's pixels-per-unit so its size on screen
			// matches the placeholder. Its rect covers the whole texture and its pivot follows the
			// banner's RectTransform.
			float ppu = DEFAULT_PIXELS_PER_UNIT;

			if ( image.sprite != null )
			{
				ppu = image.sprite.pixelsPerUnit;
			}

			Sprite sprite = Sprite.Create( (Texture2D)texture , rect , rt.pivot , ppu );

			image.sprite = sprite;

			// 押されたときの処理
			advertiseBanner.SetBannerType( (EBANNER_TYPE)data.type , data.url , data.scene_name, data.campaign_target_value);

			// These bound methods let each banner request page scrolls, hold the countdown while
			// it is dragged, and restart the countdown on taps.
			advertiseBanner.SetScrollStartCallback(new CallbackScrollStart(ScrollStart));
			advertiseBanner.SetIsDraggingCallback(new CallbackIsDragging(SetDragging));
			advertiseBanner.SetResetBannerTimerCallback(new CallbackResetBannerTimer(ResetBannerTimer));

			m_advertiseBanner.Add( advertiseBanner );

			m_bannerObject.Add( banner );
		}

		// バナー枚数を計算
		m_bannerNum = m_bannerObject.Count;

		// バナーのスペースをアタッチしていた Horizontal Layout Group から取得
		m_bannerSpace = horizontalLayoutGroup.spacing;

		// 自動スクロール用タイマーをセットしておく
		m_autoScrollTimer = e_BannerAutoScrollInterval;

		// バナーページングのインデックスを設定
		m_bannerIndex = 0;
		m_bannerIndexPrev = -1;

		// バナーページの枚数
		m_bannerIndexMax = m_bannerNum / 2 + m_bannerNum % 2;

		m_isDragging = false;

		// Two or fewer banners make a single page, so both arrows are hidden.
		if( m_bannerNum <= 2 )
		{
			e_ArrorwL.SetActive(false);
			e_ArrorwR.SetActive(false);
		}
		else
		{
			e_ArrorwL.SetActive(true);
			e_ArrorwR.SetActive(true);
		}

		// バナーの枚数分、バナーページネーションのインスタンスを作成
		m_bannerPageObject = new GameObject[ m_bannerIndexMax ];
		m_advertiseBannerPage = new AdvertiseBannerPage[ m_bannerIndexMax ];
		// A failed instantiation or a missing AdvertiseBannerPage component makes Init return
		// false, and the banners already built stay in place.
		for( int i = 0 ; i < m_bannerPageObject.Length ; i++ )
		{
			m_bannerPageObject[ i ] = GameObject.Instantiate( bannerPagePref ) as GameObject;
			if( m_bannerPageObject[ i ] == null )
			{
				return false;
			}
			m_bannerPageObject[ i ].transform.SetParent( m_bunnerPageRoot.transform );
			m_bannerPageObject[ i ].transform.localPosition = Vector3.zero;
			m_bannerPageObject[ i ].transform.localScale = Vector3.one;

			m_advertiseBannerPage[ i ] = m_bannerPageObject[ i ].transform.GetComponent<AdvertiseBannerPage>();
			if( m_advertiseBannerPage[ i ] == null ) { return false; }
		}

		m_isAutoScroll = true;
		m_isRight = false;

		m_state = STATE.INIT;

		return true;
	}

	/// <summary>
	/// After this the state is NONE, so Update does nothing until Init runs again.
	/// </summary>
	public void Exit()
	{
		if (m_bannerObject != null)
		{
			foreach (GameObject bannerObject in m_bannerObject)
			{
				GameObject.Destroy(bannerObject);
			}
			m_bannerObject.Clear();
		}
		if (m_advertiseBanner != null)
		{
			m_advertiseBanner.Clear();
		}

		// バナーページネーションをインスタンスの破棄
		if (m_bannerPageObject != null)
		{
			foreach (GameObject bannerPageObject in m_bannerPageObject)
			{
				GameObject.Destroy(bannerPageObject);
			}
			m_bannerPageObject = null;
		}
		if (m_advertiseBannerPage != null)
		{
			m_advertiseBannerPage = null;
		}

		m_state = STATE.NONE;
	}

	/// <summary>
	/// This class is a serializable plain object, not a MonoBehaviour, so Unity does not call this
	/// Update; the owner must call it every frame.
	/// </summary>
	public void Update()
	{
		switch (m_state)
		{
			case STATE.NONE:	break;
			case STATE.INIT:	initProc();		break;
			case STATE.NORMAL :	normalProc();	break;
			case STATE.SCROLL:	scrollProc();	break;
		}
	}

	// アニメーションで出現
	public void In()
	{
		// The finish flag is cleared before the trigger, so IsFinish reports false until the
		// animation controller sets it again.
		e_BannerAnimCtrl.m_IsFinish = false;
		e_BannerAnim.SetTrigger( "in" );
		m_autoScrollTimer = e_BannerAutoScrollInterval;
	}

	// アニメーションで消失
	public void Out()
	{
		e_BannerAnimCtrl.m_IsFinish = false;
		e_BannerAnim.SetTrigger( "out" );
	}

	public bool IsFinish()
	{
		return e_BannerAnimCtrl.m_IsFinish;
	}

	public void SetActive( bool flg )
	{
		e_Banner.SetActive( flg );
	}

	// スクロール位置を計算してBannerIndexに更新する
	private void SetBannerIndex()
	{
		if(m_viewRectTransform.sizeDelta.x == 0)
		{
			m_bannerIndex = 0;
			return;
		}

		// Integer division of the view's offset by the view's own width: x = -1240 with width 620
		// gives 2. The dots are redrawn only when this result changes.
		m_bannerIndex = ( int )System.Math.Abs( m_viewRectTransform.anchoredPosition.x ) / (int)m_viewRectTransform.sizeDelta.x;

		if( m_bannerIndex != m_bannerIndexPrev )
		{
			updateBannerPage();
			m_bannerIndexPrev = m_bannerIndex;
		}
	}

	// 初期化処理
	private void initProc()
	{
		// Dots are drawn before the empty check; with no banners there are no dots, so nothing is
		// drawn.
		updateBannerPage();

		if( m_bannerObject.Count == 0 )
		{
			m_state = STATE.NONE;
			return;
		}

		RectTransform rt = m_bannerObject[0].transform.GetComponent<RectTransform>();

		if( rt == null )
		{
			m_state = STATE.NONE;
			return;
		}

		// A zero width means layout has not run yet; the state stays INIT and the check repeats on
		// the next frame.
		if( rt.sizeDelta.x == 0 )
		{
			// 位置が合ってない場合は呼び出し元に戻って再度initProcを呼び出してもらう
			return;
		}

		// 初期化完了
		m_bannerWidth = rt.sizeDelta.x;
		// One page step is two banners plus two gaps; width 300 and spacing 10 give 620.
		m_bannerScrollWidth = ( m_bannerWidth * 2 ) + ( m_bannerSpace * 2 );

		m_state = STATE.NORMAL;
	}

	// 通常処理
	private void normalProc()
	{
		SetBannerIndex();

		if( !m_isDragging && m_isAutoScroll )
		{
			// The countdown only runs while no banner is being dragged.
			m_autoScrollTimer -= Time.deltaTime;
			if( m_autoScrollTimer < 0f )
			{
				// 自動スクロールをスタートさせる
				scrollStartlocal(m_isRight);
			}
		}
	}

	// スクロール処理
	private void scrollProc()
	{
		// Time since the scroll started, divided by its duration, gives the progress. Vector3.Lerp
		// clamps it to 1, so the view lands exactly on the target even when a frame overshoots.
		float timeDiff = Time.timeSinceLevelLoad - m_startTime;
		float timeRate = ( timeDiff ) / m_BannerAutoScrollTime;



		// 補完
		Vector3 pos = Vector3.Lerp( m_oldPosX , m_nextPosX , timeRate );

		m_viewRectTransform.anchoredPosition = new Vector2( pos.x , m_viewRectTransform.anchoredPosition.y );

		// スクロール終了

		if( timeRate >= 1.0f )
		{
			// Finishing restarts the countdown and clears every banner's scroll flag, which lets
			// taps through again.
			m_autoScrollTimer = e_BannerAutoScrollInterval;
			m_state = STATE.NORMAL;
			foreach (AdvertiseBanner advertise in m_advertiseBanner)
			{
				advertise.SetIsScrolling(false);
			}
		}
	}

	public void ScrollStart(bool is_right)
	{
		scrollStartlocal(is_right);
	}

	private void scrollStartlocal( bool is_right )
	{
		// Requests from banners or the timer are ignored outside NORMAL, so a drag during INIT or
		// during a running scroll does not start another scroll.
		if( m_state != STATE.NORMAL ) { return; }

		bool first = false;
		if( is_right )
		{
			// 右方向スクロール

			m_bannerIndex++;

			// Moving past the last page wraps to page 0, and first marks this as the long jump
			// back.
			if( m_bannerIndex >= m_bannerIndexMax )
			{
				// 一番右にスクロールしようとしているので、
				// 一番左に戻る
				m_bannerIndex = 0;

				first = true;
			}
		}
		else
		{
			// 左方向スクロール
			m_bannerIndex--;

			if( m_bannerIndex < 0 )
			{
				// 一番左にスクロールしようとしているので
				// 一番右に戻る
				m_bannerIndex = m_bannerIndexMax - 1;

				first = true;
			}
		}

		// スクロール準備
		m_oldPosX = new Vector3(m_viewRectTransform.anchoredPosition.x, 0f, 0f);
		// The target offset is the new page index times the page step, negated: page 2 with a step
		// of 620 gives -1240.
		m_nextPosX = new Vector3(-1f * (m_bannerIndex * m_bannerScrollWidth), 0, 0);
		m_startTime = Time.timeSinceLevelLoad;

		m_state = STATE.SCROLL;

		// A wrap crosses several pages, so its duration scales with the page count: 3 pages at 0.2
		// s give 0.2 × 2 = 0.4 s. An ordinary step takes e_BannerAutoScrollTime.
		if( !first )
		{
			m_BannerAutoScrollTime = e_BannerAutoScrollTime;
		}
		else
		{
			// 最後から最初に戻る時のみ、スクロール速度を長く
			m_BannerAutoScrollTime = e_BannerAutoScrollTime * (m_bannerIndexMax - 1);
		}

		foreach (AdvertiseBanner advertiseBanner in m_advertiseBanner)
		{
			advertiseBanner.SetIsScrolling(true);
		}
	}

	/// <summary>
	/// Also restarts the countdown, so auto-scroll waits a full interval after both the start and
	/// the end of a drag.
	/// </summary>
	public void SetDragging(bool is_dragging)
	{
		m_isDragging = is_dragging;

		m_autoScrollTimer = e_BannerAutoScrollInterval;
	}

	public void ResetBannerTimer()
	{
		m_autoScrollTimer = e_BannerAutoScrollInterval;
	}

	// ページネーションを更新
	private void updateBannerPage()
	{
		// Only the dot whose index equals m_bannerIndex is lit; each dot stands for one pair of
		// banners.
		for( int i = 0 ; i < m_advertiseBannerPage.Length ; i++ )
		{
			// ページネーションの0はバナーの0と1に対応する
			// ページネーション 1 はバナーの 2 と 3に対応している
			bool is_on = false;
			if( m_bannerIndex == i )
			{
				is_on = true;
			}
			m_advertiseBannerPage[i].Switch( is_on );
		}
	}

	/// <summary>
	/// キャンペーンをチェックしバナーの表示/非表示を行う
	/// </summary>
	private bool campainCheck( BannerTypesData in_data )
	{
		// NONE and any value outside the enum fall through with false, so those rows are never
		// shown.
		EBANNER_TYPE type = (EBANNER_TYPE)in_data.type;

		bool result = false;
		switch ( type )
		{
			case EBANNER_TYPE.WEB_URL:
				result = campainCheck(in_data.campaign_type, in_data.campaign_target_value);
				break;
			case EBANNER_TYPE.SCENE:
				result = campainCheckScene( in_data );
				break;
			case EBANNER_TYPE.SCOUT_TOP:
			case EBANNER_TYPE.SCOUT_MENU:
			case EBANNER_TYPE.SHOP_BFBPOINT:
			case EBANNER_TYPE.SHOP_ITEM:
			case EBANNER_TYPE.SHOP_UNIFORM:
			case EBANNER_TYPE.SHOP_EMBLEM:
				result = campainCheck(in_data.campaign_type, in_data.campaign_target_value);
				break;
		}

		return result;
	}

	/// <summary>
	/// シーン遷移バナーを判定
	/// </summary>
	private bool campainCheckScene( BannerTypesData in_data )
	{
		bool result = false;

		// Unknown scene names are rejected; every valid scene, whether listed below or not, then
		// gets the same campaign check.
		SceneChanger.SceneName index = SceneChanger.Instance.SceneNameIndexOf( in_data.scene_name );

		if( index == SceneChanger.SceneName.INVALID ) { return false; }

		switch( index )
		{
			case SceneChanger.SceneName.CUP:
			case SceneChanger.SceneName.DAILY_TRAINING:
			case SceneChanger.SceneName.STUDY_ABROAD:
			case SceneChanger.SceneName.SCOUT:
			case SceneChanger.SceneName.ITEM_SHOP:
			case SceneChanger.SceneName.INVITE:
			case SceneChanger.SceneName.INDIVIDUAL_TRAINING:	// 開始編
			case SceneChanger.SceneName.ENTIRE_TRAINING:    // 開始編
			case SceneChanger.SceneName.CAREER:
			case SceneChanger.SceneName.UNION:
				result = campainCheck(in_data.campaign_type, in_data.campaign_target_value);
				break;
			default:
				result = campainCheck(in_data.campaign_type, in_data.campaign_target_value);
				break;
		}

		return result;
	}

	/// <summary>
	/// 目玉イベントチェック
	/// バナーに表示可能かチェック
	/// 
	/// campaign_type	: レコードのcampaignのType  CampaignSchedulesDataManager.CAMPAIGN_TYPE
	/// campaign_target_value : その対象のID
	/// 
	/// 遷移先イベント実施中
	/// </summary>
	private bool campainCheck( int campaign_type , int campaign_target_value )
	{
		// 0 は無条件で有効
		// バナー専用のcampaignTypeです。データベースからTypeをご指定ください。
		bool result = false;
		// Campaign type 0 always passes. Any other type is shown only while
		// CampaignSchedulesDataManager reports a matching campaign for the target value.
		if( campaign_type == 0 )
		{
			result = true;
		}

		if ( result == false )
		{
			if( CampaignSchedulesDataManager.IsCampainForBanner( campaign_type , campaign_target_value ) )
			{
				result = true;
			}			
		}
		return result;
	}
}
