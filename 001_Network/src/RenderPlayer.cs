/*
 * Renders avatars into textures one request at a time. Callers queue a request with RenderRequest
 * and get a handle back. LateUpdate takes the front request whenever none is in flight, and either
 * reuses a cached Texture2D or starts the QueUpdate coroutine. That coroutine saves the avatar's
 * transform, parents and poses it under eBox on the UI layer, renders the chosen camera into a
 * RenderTexture, copies the pixels into a new Texture2D and restores the avatar before invoking
 * the callback. m_que is the shared in-flight request, and every cancel path goes through
 * CancelCoroutine so the avatar is put back and the camera disabled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

using PlayerAvatar;

/// キャラクタカットイン表示のレンダーテクスチャ表示用クラス.
public partial class RenderPlayer : MonoBehaviour
{
	//--------------------------------------------------
	//	列挙定義.

	//カメラの種類.
	public enum CameraType : int
	{
		DEFAULT = 0,		//通常画面(草原).
		FORMATION_PANEL,	//編成画面(ドレッシングルーム)
		PROFILE_PANEL,		//プロフィール.
		SCOUT_RESULT,		//スカウト結果.
		TRANING,			//強化練習中.
		ABROAD,				//資格取得中.
		CUP_AWARD1,			//トロフィー表彰用カメラ1
		CUP_AWARD2,			//トロフィー表彰用カメラ2
		ICON,				//顔アイコン用カメラ.
		SHOP_ICON,			//ショップ顔アイコン用カメラ.
		CUT,				//カットイン専用カメラビューポート.
		ALL					//カメラリスト配列数.
	}

	//解像度サイズの種類.
	public enum ResolutionSize : int
	{
		SIZE_64 = 0,	//64 x 64ピクセル.
		SIZE_128,		//128 x 128ピクセル.
		SIZE_256,		//256 x 256ピクセル.
		SIZE_512,		//512 x 512ピクセル.
		ALL				//解像度サイズリスト配列数.
	}

	/// <summary>
	/// Where RenderRequest places a new request in the queue.
	/// </summary>
	public enum Priority : int
	{
		LAST,
		TOP,
	}

	//--------------------------------------------------
	//	使用データ定義.

	//カメラ設定データ.
	[System.Serializable]
	public class CameraSets
	{
		/// <summary>
		/// Indexed by the avatar's body size cast to int, with three slots by default; an index
		/// outside the array yields no camera.
		/// </summary>
		public Camera[] e_CameraList = new Camera[ 3 ];	//カメラリスト.

		/// カメラ取得.
		/// @param _avatar			使用対象アバター情報
		/// @param _use_m_size_camera	モデルサイズ関係無く中サイズのカメラを使用するか
		public Camera GetCamera(AvatarController _avatar, bool _use_m_size_camera)
		{
			if( e_CameraList == null ) return null;
			
			// Medium is used when the caller forces it or no avatar is given; otherwise the body
			// size picks the slot. For example, a size whose int value is 2 selects
			// e_CameraList[2], while a value of 3 with the default length of 3 returns null.
			AvatarDefine.ModelSize size = AvatarDefine.ModelSize.Medium;

			Camera tCamera = null;

			//アバター情報.
			if( !_use_m_size_camera && _avatar != null )
			{
				size = (AvatarDefine.ModelSize)_avatar.mInfomation.mBodySize;
			}
			
			//カメラ取得.
			int idx = (int)size;
			int max = e_CameraList.Length;
			if( 0 <= idx  && idx < max )
				tCamera = e_CameraList[ idx ];
			
			return tCamera;
		}
	};

	//各設定.
	[System.Serializable]
	public class RenderSetting
	{
		//モーション名.
		public string mMotion;

		//モーションの時間.
		public float mMotionNormalizedTime;

		//モデルサイズを無視するかどうか.
		public bool mUseBodySize;

		//カメラ設定.
		public CameraType mCameraType;

		//解像度設定.
		public ResolutionSize mSize;
		
		/// 設定が同じか判定
		public bool Equal( RenderSetting _setting )
		{
			// Field-by-field value comparison used by the texture cache; the normalized time is
			// compared exactly, so 0.5 and 0.5000001 count as different settings.
			if( _setting == null ) return false;
			if( this.mMotion != _setting.mMotion ) return false;
			if( this.mMotionNormalizedTime != _setting.mMotionNormalizedTime ) return false;
			if( this.mUseBodySize != _setting.mUseBodySize ) return false;
			if( this.mCameraType != _setting.mCameraType ) return false;
			if( this.mSize != _setting.mSize ) return false;
			return true;
		}
	}
	
	/// 要求列挙体
	public enum RequestTag
	{
		Default = 0,
		Formation,
		HelperSortList,
	}

	/// 要求情報
	private class RenderQue
	{
		public AvatarController mAvatar;                       //アバター情報.
		public RenderSetting mSetting;                          //レンダリング設定.
		public SetImageCallBack mCB;                        //テクスチャ設定コールバック.
		public bool mUseTextureHolder;                          //テクスチャホルダー使用するかどうか.

		/// <summary>
		/// Copied from the tag active when the request was queued (see BeginRequestTag), so a whole
		/// group can be removed with RemoveRequest(RequestTag).
		/// </summary>
		public RequestTag m_RequestTag;
		/// <summary>
		/// Non-zero id returned to the caller for use with RemoveRequest(uint).
		/// </summary>
		public uint m_RequestHandle;

		public RenderQue() {}
		public RenderQue(AvatarController _avatar, RenderSetting _setting, SetImageCallBack _cb,bool _useTexture,RequestTag _tag, uint _handle )
		{
			mAvatar = _avatar;
			mSetting = _setting;
			mCB = _cb;
			mUseTextureHolder = _useTexture;
			this.m_RequestTag = _tag;
			this.m_RequestHandle = _handle;
		}
	}

	//--------------------------------------------------
	//	静的メンバ定義.

	//Assetバンドルパス.
	public static readonly string ASSET_BUNDLE_PATH = "animator_common_playerpicture";
	
	//アニメータ名.
	public static readonly string ANIMATOR_NAME = "RenderPlayer";
	
	//基本レイヤー名.
	public static readonly string LAYER_NAME = "UI";

	public static string ANIMATOR_STAND_A;			//待機モーション名.
	public static string ANIMATOR_STAND_B;			//待機モーション名.
	public static string ANIMATOR_STAND_G;			//待機モーション名.
	public static string ANIMATOR_STAND_H;			//待機モーション名.
	public static string ANIMATOR_STATUS_STAND_A;	//待機モーション名.
	public static string ANIMATOR_STATUS_STAND_B;	//待機モーション名.
	public static string ANIMATOR_STATUS_STAND_C;	//待機モーション名.

	internal static string DBDeleteColor;

	//インスタンス.
	private static RenderPlayer m_instance = null;

	//REQUEST.
	public static uint REQUEST_HANDLE_NULL = 0;
	/// <summary>
	/// Last handle issued, shared by all requests and advanced by RenderRequest; 0 is skipped on
	/// wraparound so REQUEST_HANDLE_NULL never names a live request.
	/// </summary>
	private static uint s_requestHandle = 0;
	
	//--------------------------------------------------
	//	メンバ.
	
	//インスタンス取得.(Temporarily)
	public static RenderPlayer mInstance
	{
		get { return GetInstance(); }
	}

	public static bool IsExistInstance
	{
		// Checks the field directly so callers can test for the instance without GetInstance
		// creating or reactivating it.
		get { return m_instance != null; }
	}

	//カメラリスト.
	public CameraSets[] eCameraList = new CameraSets[ (int)CameraType.ALL ];
	
	//解像度リスト.
	public RenderTexture[] eRenderTexture = new RenderTexture[ (int)ResolutionSize.ALL ];

	//ボックス.
	public Transform eBox;
	
	//アニメータ.
	public Animator eAnimator;
	
	//リクエストリスト.
	List<RenderQue> m_list = new List<RenderQue>(120);
	
	//テクスチャ表示用カメラ列挙.
	CameraType m_cameraType = CameraType.ALL;
	
	//リクエスト要求データ.
	RenderQue m_que = null;
	
	//アバターバックアップ.
	AvatarBackUp m_backup = new AvatarBackUp();
	
	//テクスチャホルダーリスト.
	List<TextureHolder> m_texture_manager = new List<TextureHolder>();
	
	//代入完了後呼び出される関数.
	public delegate void SetImageCallBack( Texture2D _tex );
	
	//要求タグ.
	RequestTag m_requestTag = RequestTag.Default;

	//--------------------------------------------------
	//	プロパティ.
	/// 開く(インスタンスの封じ込め回避)
	public static RenderPlayer GetInstance()
	{
		// Creates the instance from the manager prefab under Resources the first time; later calls
		// reuse it.
		if( m_instance == null )
		{
			GameObject obj_inst = Instantiate( Resources.Load ("Common/GUI/RenderPlayer/RenderPlayerManager") ) as GameObject;
			RenderPlayer tInst = obj_inst.GetComponent<RenderPlayer>();
			m_instance = tInst;
		}
		// Always reactivated, because LateUpdate deactivates the object once the queue drains;
		// requests queued while it is inactive wait until this runs.
		m_instance.gameObject.SetActive(true);
		return m_instance;
	}
	
	public static string GetDefaultMotionTag (RenderPlayer.CameraType type)
	{
		string anim_name = null;
		// Maps a camera type to its default motion name; CUT and ALL leave it null.
		switch( type )
		{
		case CameraType.DEFAULT:			anim_name = "StandB";				break;	//通常画面(草原).
		case CameraType.FORMATION_PANEL:	anim_name = "StandB";				break;	//編成画面(ドレッシングルーム)
		case CameraType.PROFILE_PANEL:		anim_name = "ScoutStandA";			break;	//プロフィール.
		case CameraType.SCOUT_RESULT:		anim_name = "ScoutStandG";			break;	//スカウト結果.
		case CameraType.TRANING:			anim_name = "ScoutStandG";			break;	//強化練習中.
		case CameraType.ABROAD:				anim_name = "ScoutStandG";			break;	//資格取得中.
		case CameraType.CUP_AWARD1:			anim_name = "StatusStandC";			break;	//トロフィー表彰用カメラ1
		case CameraType.CUP_AWARD2:			anim_name = "StatusStandC";			break;	//トロフィー表彰用カメラ2
		case CameraType.ICON:				anim_name = "StatusStandC";			break;	//顔アイコン用カメラ.
		case CameraType.SHOP_ICON:			anim_name = "ScoutStandH";			break;	//ショップ顔アイコン用カメラ.
		case CameraType.CUT:				break;	//カットイン専用カメラビューポート.
		case CameraType.ALL:				break;	//カメラリスト配列数.
		}
		return anim_name;
	}

	public void OnApplicationQuit()
	{
		if( m_instance != null )
		{
			// Destroys the RenderPlayer component of the instance when the application quits.
			Destroy( m_instance );
		}
	}
	
	//--------------------------------------------------

	/// リクエスト追加
	public uint RenderRequest(
		AvatarController _avatar,
		RenderSetting _setting,
		SetImageCallBack _cb,
		bool _useTextureHolder = false,
		Priority prio = Priority.LAST
	)
	{
		// Rejects incomplete requests with 0, the same value as REQUEST_HANDLE_NULL, and queues
		// nothing.
		if( _avatar == null || _setting == null || _cb == null ){
			return 0;
		}
		
		// For example, after 4294967295 the counter wraps to 0 and is bumped again to 1, so the
		// returned handle is never 0.
		++s_requestHandle;
		if( s_requestHandle == 0 )
		{
			++s_requestHandle;
		}
		uint handle = s_requestHandle;
		// The request carries the tag set by the latest BeginRequestTag, or Default.
		RenderQue temp = new RenderQue(_avatar,_setting,_cb,_useTextureHolder,this.m_requestTag, handle );

		// TOP puts the request at the head so LateUpdate takes it next; LAST appends it behind
		// everything already queued. Neither preempts a request already in flight.
		switch( prio )
		{
		case Priority.TOP:			m_list.Insert(0,temp);		break;
		case Priority.LAST:			m_list.Add(temp);			break;
		}

		return handle;
	}
	
	/// リクエストタグ開始
	public void BeginRequestTag( RequestTag _tag )
	{
		// Every RenderRequest until EndRequestTag is stamped with this tag; the tag is a single
		// field, so a second Begin call overwrites the first rather than stacking.
		this.m_requestTag = _tag;
	}

	/// リクエストタグ終了
	public void EndRequestTag()
	{
		this.m_requestTag = RequestTag.Default;
	}
	
	/// リクエスト削除
	public void RemoveRequest( RequestTag tag )
	{
		// Walks backwards so RemoveAt does not shift unvisited items. For example, with tags [A,
		// B, A], removing A deletes index 2, then index 0, and leaves [B].
		for( int i = m_list.Count-1;i>=0;--i )
		{
			RenderQue temp = m_list[i];
			if( temp.m_RequestTag == tag )
			{
				m_list.RemoveAt( i );
			}
		}

		// The in-flight request is no longer in m_list, so it is matched separately and cancelled,
		// which also restores its avatar.
		if( this.m_que != null )
		{
			if( this.m_que.m_RequestTag == tag )
			{
				CancelCoroutine();
			}
		}
	}

	
	/// リクエスト削除
	public void RemoveRequest( uint handle )
	{
		// 0 is never issued as a handle, so it can match nothing and the method returns early.
		if( handle == 0 )
		{
			return;
		}
		
		// Scans backwards like the tag overload; a request already taken into m_que is checked
		// below instead.
		for( int i = m_list.Count-1;i>=0;--i )
		{
			RenderQue temp = m_list[i];
			if( temp.m_RequestHandle == handle )
			{
				m_list.RemoveAt( i );
			}
		}
		
		if( this.m_que != null )
		{
			if( this.m_que.m_RequestHandle == handle )
			{
				CancelCoroutine();
			}
		}
	}

	
	/// リクエスト全削除
	public void ClearRequest()
	{
		// Drops all queued requests and cancels the in-flight one; cached textures are kept.
		m_list.Clear();
		CancelCoroutine();
	}
	
	/// 全バックアップ削除.
	public void ResetTextureBackUp()
	{
		// Cancels work first so no coroutine is left holding a request while the backup and the
		// cache are cleared.
		ClearRequest();
		
		//バックアップクリア.
		m_backup.Clear();
		
		//バックアップTextureの削除.
		foreach( TextureHolder obj in m_texture_manager )
		{
			// Clear only drops the holder's references to its texture, avatar and setting.
			obj.Clear();
		}
		m_texture_manager.Clear();
		
		//未使用アセットの解放.
		Resources.UnloadUnusedAssets();
	}


	//--------------------------------------------------
	//	描画制御.
	public bool RenderEnable
	{
		// Disabling the component stops Unity calling LateUpdate, so no further request is taken
		// from the queue until it is enabled again.
		set { enabled = value; }
		get { return enabled; }
	}

	//--------------------------------------------------
	//	MonoBehaviour.

	//初期化処理.
	void Awake()
	{
		// Keeps a single instance: a second copy destroys its own GameObject.
		if( m_instance != null )
		{
			Destroy( gameObject );
			return;
		}
		m_instance = this;
	}
	
	//Start.
	void Start()
	{
		//AnimatorControllerの読み込み.
		if( !string.IsNullOrEmpty(ASSET_BUNDLE_PATH) && !string.IsNullOrEmpty(ANIMATOR_NAME) )
		{
			// Loads the animator controller from a locally stored asset bundle and rebinds the
			// Animator so it uses it; if the bundle, asset or Animator is missing, the Animator
			// keeps whatever it had.
			AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( ASSET_BUNDLE_PATH );
			if( bundle != null )
			{
				RuntimeAnimatorController asset = bundle.LoadAsset( ANIMATOR_NAME, typeof(RuntimeAnimatorController) ) as RuntimeAnimatorController;
				if(asset != null && eAnimator != null)
				{
					eAnimator.runtimeAnimatorController = asset;
					eAnimator.Rebind();
				}
			}
		}
	}
	
	//更新処理.
	void LateUpdate()
	{
		//何もしていない状態.
		if( m_que == null )
		{
			//リクエストも無い.
			if( m_list.Count == 0 )
			{
				// With nothing queued and nothing running, the object deactivates itself until
				// GetInstance is called again, and unused assets are released.
				gameObject.SetActive(false);
				Resources.UnloadUnusedAssets();
				return;
			}
			
			//リクエスト実行.
			m_que = m_list[ 0 ];
			
			//リクエストリストから削除.
			m_list.RemoveAt( 0 );
			
			//生成済み.
			if( m_que.mUseTextureHolder )
			{
				// A cache hit hands the stored texture to the callback at once and clears m_que,
				// so no rendering happens and the next request starts on a later LateUpdate.
				foreach( TextureHolder obj in m_texture_manager )
				{
					//保存されているか.
					if( obj.IsExist( m_que.mAvatar, m_que.mSetting ) )
					{
						if( m_que.mCB != null )
						{
							m_que.mCB( obj.texture );
						}
						m_que = null;
						break;
					}
				}
			}
			// Only a cache miss, or a request that does not use the cache, reaches the coroutine.
			// Only one runs at a time, because LateUpdate starts one only while m_que is null.
			if( m_que != null )
			{
				StartCoroutine( QueUpdate() );
			}
		}
	}

	//コルーチン停止.
	void CancelCoroutine()
	{
		if( m_que != null )
		{
			// Stops the render coroutine wherever it is, puts the avatar back under its saved
			// parent and disables the current camera before forgetting the request.
			StopAllCoroutines();
			Restore();
			SetCameraActive(m_que,false);
			m_que = null;
		}
	}
	
	
	//カメラがテクスチャに写りやすい場所にセットする.
	void CameraSet()
	{
		// Called from QueUpdate with m_que set. When the camera type changes, the old type's
		// camera is disabled before m_cameraType is switched and the new one is enabled.
		RenderSetting setting = m_que.mSetting;
		//カメラが効いていなかったら、有効化させる.
		if( setting.mCameraType != m_cameraType )
		{
			SetCameraActive(m_que,false);
			m_cameraType = setting.mCameraType;
			SetCameraActive(m_que,true);
			
		}
		
		Camera tCamera = GetCurrentCamera( m_que );
		
		//Camera:解像度更新.
		if( tCamera != null && tCamera.targetTexture != eRenderTexture[ (int)setting.mSize ] )
		{
			// Points the camera at the RenderTexture for the requested size, reassigning it only
			// when it differs.
			tCamera.targetTexture = eRenderTexture[ (int)setting.mSize ];
		}
	}

	//アバターを退避.
	bool BackUp()
	{
		//アバター情報.
		if( m_que.mAvatar == null )
		{
			// No avatar means nothing to render, and QueUpdate drops the request.
			return false;
		}

		//親アバター.
		Transform model = m_que.mAvatar.transform;
		// Saves the avatar's parent, local transform, visibility and layer name so Restore can
		// undo SetAvatar.
		m_backup.mParent = model.parent;
		m_backup.mPosition = model.localPosition;
		m_backup.mScale = model.localScale;
		m_backup.mRotate = model.localRotation;
		m_backup.mVisible = m_que.mAvatar.IsVisible();
		m_backup.mLayer = LayerMask.LayerToName( model.gameObject.layer );

		//子アバター.
		m_backup.mChild = GetAvatar();
		// The inner avatar child's local position is saved too, because SetAvatar zeroes it.
		if( m_backup.mChild )
		{
			m_backup.mInPosition = m_backup.mChild.localPosition;
		}
		return true;
	}

	//アバターをボックス配下に移動.
	void SetAvatar( string _anim_name, float _normalize_time )
	{
		//アバター情報.
		if( m_que.mAvatar == null )
		{
			return;
		}

		//アバター親情報.
		Transform model = m_que.mAvatar.transform;
		// Parents the avatar under eBox at the origin, turned 180 degrees about Y, at unit scale
		// and visible, then moves it onto the UI layer.
		model.SetParent(eBox);
		model.localPosition = Vector3.zero;
		model.localRotation = Quaternion.AngleAxis( 180, Vector3.up );
		model.localScale = Vector3.one;
		m_que.mAvatar.SetVisible(true);

		//レイヤー変更.
		ChangeLayerTo(model,LAYER_NAME);
		
		//アバター子情報.
		Transform transform = GetAvatar();
		if( transform )
		{
			//アバター投影子情報.
			transform.localPosition = Vector3.zero;
		}
		
		//アニメーションコントローラーの設定.
		bool animator_set = false;
		if( this.eAnimator != null )
		{
			// Every Animator layer that contains the motion's state is played at the normalized
			// time. The object is toggled off and on around Rebind before Play.
			for(int i=0; i<this.eAnimator.layerCount; ++i)
			{
				//stateが存在していたら再生.
				if( this.eAnimator.HasState(i, Animator.StringToHash(_anim_name) ) )
				{
					animator_set = true;
					this.eAnimator.gameObject.SetActive(false);
					this.eAnimator.Rebind();
					this.eAnimator.gameObject.SetActive(true);
					this.eAnimator.Play( _anim_name, i, _normalize_time );
				}
			}
		}

		//Animationの設定.
		if( !animator_set && transform != null )
		{
			// Falls back to the legacy Animation component on the inner avatar only when no
			// Animator layer had the state; normalizedTime is set before Play.
			Animation animation = transform.GetComponent<Animation>();
			if( animation != null )
			{
				AnimationState state = animation[ _anim_name ];
				if( state != null )
				{
					state.normalizedTime = _normalize_time;
					animation.Play( _anim_name);
				}
			}
		}
	}

	//レンダー処理.
	void Render( Texture2D texture )
	{
		Camera tCamera = GetCurrentCamera( m_que );
		if( tCamera != null )
		{
			// Renders on demand into the camera's targetTexture, then makes that texture active so
			// ReadPixels copies from it; Apply uploads the copied pixels so the Texture2D can be
			// displayed.
			tCamera.Render();
			
			// Extract pixel info.
			RenderTexture.active = tCamera.targetTexture;
			// Reads a rectangle the size of the destination from the lower-left corner; the
			// destination was sized from this RenderTexture, so it covers the whole image.
			texture.ReadPixels( new Rect( 0, 0, texture.width, texture.height ), 0, 0);
			texture.Apply();
		}
	}

	//アバター投影子情報.
	Transform GetAvatar()
	{
		if( m_que.mAvatar != null ){
			// Looks up the inner avatar by the name AvatarController.NAME_AVATAR directly under
			// the controller; the result is null when there is no avatar or no such child.
			return m_que.mAvatar.transform.Find( AvatarController.NAME_AVATAR );
		}
		return null;
	}

	//アバター確保.
	bool CreateAvatar()
	{
		AvatarController tAvatar = m_que.mAvatar;
		if( tAvatar != null)
		{
			// Generation is flagged with AccessFlag.RenderPlayer, and Restore releases it with
			// CleanAvatar using the same flag.
			tAvatar.Generate(true, AvatarController.AccessFlag.RenderPlayer );
			return true;
		}
		return false;
	}
	
	//レイヤーを変更.
	void ChangeLayerTo( Transform target, string layerName )
	{
		// The layer number is resolved from its name and applied through the GameObject's
		// SetLayer.
		target.gameObject.SetLayer(LayerMask.NameToLayer( layerName ) );
	}
	

	//アバターを戻す.
	void Restore()
	{
		Transform child = GetAvatar();
		// Without the inner avatar child nothing is restored, including the outer transform.
		if( child == null )
		{
			return;
		}
		
		Animation tAnimation = child.GetComponent<Animation>();
		//modelが消えちゃうバグがあるのでStop()をかけておく
		if( tAnimation != null ) tAnimation.Stop();

		// Puts the outer model back under the saved parent with its saved local transform,
		// visibility and layer.
		AvatarController tAvatar = m_que.mAvatar;
		if( tAvatar != null )
		{
			tAvatar.CleanAvatar( AvatarController.AccessFlag.RenderPlayer );
			Transform tModel = tAvatar.transform;
			tModel.SetParent( m_backup.mParent );
			tModel.localPosition = m_backup.mPosition;
			tModel.localScale= m_backup.mScale;
			tModel.localRotation= m_backup.mRotate;
			tAvatar.SetVisible( m_backup.mVisible );
			ChangeLayerTo( tModel, m_backup.mLayer );
		}
		
		if( child )
		{
			child.localPosition = m_backup.mInPosition;
		}
	}

	//現在のカメラ取得.
	Camera GetCurrentCamera(RenderQue que)
	{
		//オブジェクトデータ情報が存在するか.
		if( que != null )
		{
			//カメラリストを走査して、指定したカメラを見つける.
			int idx = (int)m_cameraType;
			// m_cameraType starts at ALL, which is out of range, so the DEFAULT camera set is used
			// until CameraSet assigns a type.
			int max = (int)CameraType.ALL;
			if( idx < 0 || idx >= max )
			{
				//取得エラー(仮実装.デフォルトで返します).
				return eCameraList[(int)CameraType.DEFAULT].GetCamera(que.mAvatar,que.mSetting.mUseBodySize);
			}

			return eCameraList[ idx ].GetCamera(que.mAvatar,que.mSetting.mUseBodySize);
		}
		return null;
	}
	
	//現在有効化されているカメラのアクティブ设定を变更.
	bool SetCameraActive(RenderQue que, bool active)
	{
		// Toggles only the camera chosen by m_cameraType and the request's avatar size, and
		// returns false when there is none.
		Camera tCamera = GetCurrentCamera(que);
		
		if( tCamera != null )
		{
			tCamera.enabled = active;
			return true;
		}
		return false;
	}

	//ログ標準.
	[Conditional("RENDER_PLAYER_LOG_ENABLE")]
	static internal void Log( string msg, Object context = null, string color = "cyan" )
	{
		// The Conditional attribute removes calls to this method unless RENDER_PLAYER_LOG_ENABLE
		// is defined.
		UnityEngine.Debug.Log( "RenderPlayer: " + msg );
	}

	/// アバターバックアップ情報
	private class AvatarBackUp
	{
		public Transform        mParent;		//表示時の親.
		public Transform        mChild;			//表示時の子.
		public Vector3          mPosition;		//表示時のlocalPosition.
		public Vector3          mInPosition;	//表示時の子供のlocalPosition.
		public Vector3          mScale;			//表示時のlocalScale.
		public Quaternion       mRotate;		//表示時のlocalRotate.
		public bool	            mVisible;		//表示/非表示.
		public string           mLayer;			//表示時のレイヤー.

		/// <summary>
		/// Resets to neutral values: zero positions, unit scale, identity rotation, hidden, with no
		/// parent, child or layer.
		/// </summary>
		public void Clear()
		{
			mParent = null;
			mChild = null;
			mPosition = Vector3.zero;
			mInPosition = Vector3.zero;
			mScale = Vector3.one;
			mRotate = Quaternion.identity;
			mVisible = false;
			mLayer = null;
		}
	}

	/// <summary>
	/// Cache entry pairing a rendered texture with the avatar and setting it was made from.
	/// </summary>
	private class TextureHolder
	{
		public Texture2D texture = null;
		public AvatarController mAvatar = null;
		public RenderSetting mSetting = null;

		public void Clear()
		{
			texture = null;
			mAvatar = null;
			mSetting = null;
		}

		//存在するか.
		public bool IsExist( AvatarController _avatar, RenderSetting _setting )
		{
			if( texture == null )
			{
				return false;
			}

			// The avatar is matched by reference and the setting by value through Equal, so a
			// different RenderSetting object with the same fields still hits.
			if( mAvatar == _avatar && mSetting.Equal(_setting) )
			{
				return true;
			}
			
			return false;
		}
	}
	
	//Cameraコンポジット使用のコルーチン.
	IEnumerator QueUpdate()
	{
		//アバターバックアップ.
		if(!BackUp())
		{
			// With no avatar, the request is dropped without touching the camera or any transform.
			m_que = null;
			yield break;
		}

		//カメラ有効化.
		CameraSet();
		
		//アバター作成.
		if( !CreateAvatar() )
		{
			m_que = null;
			yield break;
		}
		
		//アバターの確保待ち.
		while( m_que.mAvatar != null && m_que.mAvatar.IsBuiltModel == false )
		{
			yield return 0;
		}
		
		//アバター確保できない場合.
		if( m_que.mAvatar == null )
		{
			m_que = null;
			yield break;
		}

		//アバター位置変更.
		RenderSetting setting = m_que.mSetting;
		// Posing happens after the build so the inner avatar child exists; a frame is then yielded
		// before the camera is enabled.
		SetAvatar(setting.mMotion,setting.mMotionNormalizedTime);
		
		//1フレーム後に実行.
		yield return 0;
		
		//アバター確保できない場合.
		if( m_que.mAvatar == null )
		{
			m_que = null;
			yield break;
		}
		
		///アクティブなカメラを有効化.
		SetCameraActive(m_que,true);

		//アクティブなカメラを取得.
		Camera tCamera = GetCurrentCamera( m_que );
		// With no camera for this type and size, the avatar is put back and the request dropped.
		if( tCamera == null )
		{
			Restore();
			m_que = null;
			yield break;
		}

		RenderTexture tex		= tCamera.targetTexture;
		
		// The readback texture matches the target RenderTexture's size, so a 256x256 target gives
		// a 256x256 texture. It is ARGB32 without mipmaps and clamped at the edges.
		Texture2D texture = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
		texture.wrapMode = TextureWrapMode.Clamp;
		
		//1フレーム後に実行.
		yield return 0;
		
		//アバター確保できない場合.
		if( m_que.mAvatar == null )
		{
			m_que = null;
			yield break;
		}
		
		//テクスチャ更新.
		Render( texture );

		//1フレーム後に実行.
		yield return 0;
		
		//アバター確保できない場合.
		if( m_que.mAvatar == null )
		{
			m_que = null;
			yield break;
		}

		//アバター座標を戻す.
		Restore();

		//アバター生成完了後、コールバック起動.
		if( m_que.mCB != null )
		{
			// The avatar is restored before the callback runs, so the callback sees it back in its
			// original place; each rendered request gets its own new Texture2D.
			m_que.mCB( texture );
		}
		
		//データホルダー作成.
		if( m_que.mUseTextureHolder )
		{
			// Cached only after a full render; later requests with the same avatar and equal
			// settings reuse this texture in LateUpdate.
			TextureHolder holder = new TextureHolder();
			holder.texture = texture;
			holder.mAvatar = m_que.mAvatar;
			holder.mSetting = m_que.mSetting;
			m_texture_manager.Add( holder );
		}
		
		//一旦カメラを無効にする.
		SetCameraActive(m_que,false);

		//テクスチャ生成完了.
		m_que = null;
	}
}
