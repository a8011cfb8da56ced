/*
 * Scene controller for the 2D advert. A camera renders into a temporary square RenderTexture that
 * a RawImage displays; the players are prepared and moved onto a named layer, then players and
 * environment are hidden and the image fades in. Awake starts setupSnapshot, which ends in
 * snapshotFadeIn, and the static setup flag goes true only when that fade completes. DestroyScene
 * waits for that flag before releasing the texture, destroying the object and unloading the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 広告_2DのSceneControler
/// </summary>
public class Advertise2DScene : AdvertiseBase
{
	[SerializeField] public GameObject eEnv;								//環境.

	[SerializeField] public Camera eCamera;									//2.5D用カメラ
	[SerializeField] public Canvas eCanvas;									//広告用画像

	[SerializeField] public RawImage eSnapshot;								//撮影した2D画像
	[SerializeField] public bool eIsAntiAliasing;							//RenderTextureにアンチエイリアスをかけるかどうか

	[SerializeField] public string ePlayerLayerName;						//Playerのレイヤー名

	[SerializeField] public int eRenderTextureSize = 512;					//RenderTextureのサイズ
	[SerializeField] public int eRenderTextureDepthBit = 24;				//RenderTextureのbit数

	[SerializeField] public float eSnapshotFadeTime = 0.5f;					//撮影した2D画像のフェードイン時間

	private RenderTexture mTempRenderTexture;								//テンポラリで確保したRenderTexture
	/// <summary>
	/// Static, so it is shared by every instance; Awake clears it and only the end of
	/// snapshotFadeIn sets it.
	/// </summary>
	public static bool m_IsAdvertise2DSetupEnd { get; private set; }		//セットアップが終わったかどうか

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Awake()
	{
		m_IsAdvertise2DSetupEnd = false;

		//RednerTextureを確保、
		mTempRenderTexture = RenderTexture.GetTemporary( eRenderTextureSize,
														 eRenderTextureSize,
														 eRenderTextureDepthBit,
														 RenderTextureFormat.Default,
														 RenderTextureReadWrite.Default,
														 eIsAntiAliasing ? 2 : 1 );

		//撮影した2D画像の描画用RenderTextureをセット
		eCamera.targetTexture = mTempRenderTexture;
		// The camera writes into the same texture that the RawImage reads, so the image shows what
		// the camera renders.
		eSnapshot.texture = mTempRenderTexture;

		//自分自身のSceneName
		m_sceneName = SceneChanger.SceneName.ADVERTISE_2D;

		//SceneBaseの初期化
		base.Awake();

		//有効にする
		SetActive( true );

		//使用ターゲットFPSをチェックし、一回で作るプレイヤー数を決める
		mPlayerCreateCountPerFrame = ( Application.targetFrameRate == 60 ) ? 1 : 2;

		//撮影をスタートさせるコルーチンを開始
		StartCoroutine( setupSnapshot() );
	}

	/// <summary>
	/// 消滅
	/// </summary>
	public void DestroyScene()
	{
		StartCoroutine( destroy() );
	}

	/// <summary>
	/// シーンをDestroy
	/// </summary>
	/// <returns></returns>
	private IEnumerator destroy()
	{
		// Waits frame by frame so the texture is not released while setup and the fade are still
		// running.
		while( m_IsAdvertise2DSetupEnd == false )
		{
			yield return 0;
		}
		//CameraからRenderTextureの解除
		eCamera.targetTexture = null;
		eSnapshot.texture = null;
		//RenderTextureの解放
		if( mTempRenderTexture != null )
		{
			RenderTexture.ReleaseTemporary( mTempRenderTexture );
			mTempRenderTexture = null;
		}

		//削除してからシーンをアンロードする
		Destroy( gameObject );
		// Casts m_sceneName to int and unloads the scene with that build index.
		SceneManager.UnloadScene( (int)m_sceneName );
	}

	/// <summary>
	/// OnDestroy
	/// </summary>
	private void OnDestroy()
	{
		//SceneBaseの終了処理
		base.OnDestroy();
	}

	/// <summary>
	/// すべて撮影し、切り忘れたプレハブを解放
	/// </summary>
	/// <returns></returns>
	private IEnumerator setupSnapshot()
	{
		//待機
		while( !e_RootAnimation.activeSelf )
		{
			//プレイヤーが有効になるまで、次フレームを待つ
			yield return 0;
		}

		//設定
		AdvertisePlayerSetting[] settingList = e_RootAnimation.GetComponentsInChildren<AdvertisePlayerSetting>( true );

		//PlayerSettingをすべてループ
		foreach( AdvertisePlayerSetting setting in settingList )
		{
			//playerのAnimatorを一旦取得
			Animator[] animatorList = setting.GetComponentsInChildren<Animator>( true );
			// With two or more Animators, the second one's avatar is copied onto the first.
			if( 2 <= animatorList.Length )
			{
				//2つ以上ある、という事は　[0] = スキン無し.   [1] = スキン有り　という事なので、[1]のavatarを[0]に設定する
				animatorList[0].avatar = animatorList[1].avatar;
			}
			//レイヤーを変更
			changeLayerWalkThrough( setting.gameObject,
									ePlayerLayerName );
		}

		//2f待機
		yield return 0;
		// Two frames pass before the players are released.
		yield return 0;

		//切り忘れていたプレハブがあれば解放しておく
		foreach( AdvertisePlayerSetting setting in settingList )
		{
			//退避したプレイヤーを削除
			setting.ReleasePlayer();
		}

		//プレイヤーを見えなくする
		e_RootAnimation.SetActive( false );
		//環境を見えなくする
		eEnv.SetActive( false );

		//不要なオブジェクトの解放を促し、メモリ使用量を落とす
		System.GC.Collect();

		//2DのキャンバスをCanvasで描画、2.5Dをcameraで描画したものを一番上に持ってくる
		TopScene topScene = GameObject.FindObjectOfType<TopScene>();
		if( null != topScene )
		{
			if( null != topScene.e_AdvertiseLoadingImage )
			{
				Canvas canvasComp = topScene.e_AdvertiseLoadingImage.GetComponent<Canvas>();

				if( null != canvasComp )
				{
					//canvasにcameraをいれ、WorldSpaceで再生する
					eCanvas.worldCamera = canvasComp.worldCamera;
					// Uses the loading image's camera, one unit nearer and one sorting order
					// higher, so this canvas draws in front of that image.
					eCanvas.planeDistance = canvasComp.planeDistance - 1f;
					eCanvas.sortingOrder = canvasComp.sortingOrder + 1;
				}
			}
		}

		//撮った画像をフェードイン、ひとまずTopSceneではリリースしないで撮影完了
		yield return StartCoroutine( snapshotFadeIn() );
	}

	/// <summary>
	/// 撮った画像をフェードイン
	/// </summary>
	/// <returns></returns>
	private IEnumerator snapshotFadeIn()
	{
		//時間カウント
		float t = 0.0f;

		//色を取得
		Color color = eSnapshot.color;

		//フェードインのループ
		while( color.a < 1.0f )
		{
			//経過時間を積算
			t += Time.deltaTime;
			//経過時間からアルファを求める
			color.a = Mathf.Lerp( 0.0f, 1.0f, t / eSnapshotFadeTime );
			//アルファを反映
			eSnapshot.color = color;

			// Example: with eSnapshotFadeTime 0.5 and frames of 0.1 s, alpha goes 0.2, 0.4, 0.6,
			// 0.8 and then 1.0, ending after five frames. Lerp clamps its factor, so alpha stops
			// at exactly 1.
			yield return 0;
		}

		//撮影フラグをオンにする
		m_IsAdvertise2DSetupEnd = true;

		// Reached only once alpha hits 1, so a waiting destroy resumes on a later frame.
		yield return true;
	}

	/// <summary>
	/// 子階層すべてをレイヤー変更しながら調べていく
	/// </summary>
	private static void changeLayerWalkThrough( GameObject target, string name )
	{
		//対象のレイヤーを変更
		target.layer = LayerMask.NameToLayer( name );
		//子を洗う
		foreach( Transform transform_child in target.transform )
		{
			// Recurses through every descendant, active or not, so the whole hierarchy ends up on
			// the same layer.
			changeLayerWalkThrough( transform_child.gameObject, name );
		}
	}
}
