using UnityEngine;
using System.Collections.Generic;
using com.adjust.sdk;
using TrackingServices;

//シーンセット時、シーンに1つだけ設置する
public abstract class AdjustManager<T> : MonoBehaviour, ITrackingEventDelegate where T : AdjustManager<T> {

	// サーバのどのアプリと紐づけるか
	protected abstract string					getAppToken					( );
	// Sandboxにするか、Productionにするか
	protected abstract AdjustEnvironment		getEnvironment				( );
	// ログレベル
	protected abstract AdjustLogLevel			getLogLevel					( );
	// デバッグログ
	protected abstract void						setDebugLog					( ref AdjustConfig config );

	// どのイベントの場合、どう飛ばすかを定義する
	public abstract void TrackEvent	(TrackingEvents events, Dictionary<string, object> param = null );

	/// <summary>
	/// A static field in a generic class is separate for each T, so each concrete manager has its
	/// own singleton.
	/// </summary>
	private static T			s_instance			= null;
	public static T	s_Instance
	{
		get
		{
			if( s_instance == null )
			{
				// シーン上にオブジェクト作ってアタッチするのでは上手く動作しないため、コードから生成してアタッチです
				s_instance = new GameObject("AdjustManager").AddComponent<T>();
			}
			return s_instance;
		}
	}

	IAdjust		m_adjustInstance			= null;

	public void Awake()
	{
		// Awake runs inside AddComponent, before s_Instance is assigned, so the object built by
		// s_Instance sees null here and is kept across scene loads. Any other copy placed later is
		// destroyed.
		if( s_instance == null ||  s_instance == this)
		{
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Init must run before anything is sent. Until then, every forwarding method below silently
	/// does nothing.
	/// </summary>
	public void Init()
	{
		// Adjust初期設定
		AdjustConfig adjustConfig = new AdjustConfig( getAppToken(), getEnvironment() );
		adjustConfig.setLogLevel( getLogLevel() );
		adjustConfig.setEventBufferingEnabled( false );		// これでイベントの定期バッチ送信が無効になるらしい
		setDebugLog( ref adjustConfig );

		// Adjust起動
		this.adjustStart( adjustConfig );
	}

	// OnPause, OnResume　については全ての子クラスで処理してくれるので、ここに引き上げておきます
	public void OnApplicationPause(bool pauseStatus)
	{
		// A pause or resume that comes before Init is dropped.
		if( m_adjustInstance == null ) return;

		// ポーズ処理は MonoBehavior のライフサイクルではなく、アプリケーションのライフサイクルによるため
		// Adjust.cs の内部でもこちらのメソッドを使用している
		if(pauseStatus)
		{
			m_adjustInstance.onPause();
		}
		else
		{
			m_adjustInstance.onResume();
		}
	}

	private void adjustStart(AdjustConfig adjustConfig)
	{
		// The SDK is started only once. A second Init builds a config, but it is ignored here.
		if( m_adjustInstance != null ) return;
		if( adjustConfig == null ) return;
		// Only the Android bridge is created, whatever platform the game runs on.
		m_adjustInstance = new AdjustAndroid();
		if( m_adjustInstance == null ) return;
		m_adjustInstance.start( adjustConfig );
	}

	// public methods---------------------------------------------------
	// それぞれのメソッドに引数で IAdjust instance を渡して処理する事は可能だが、
	// 毎回外から引っ張ってくるよりはこのままでOKとする

	/// <summary>
	///  イベントトラッキング
	/// </summary>
	/// <param name="adjustEvent"></param>
	public void TrackEvent(AdjustEvent adjustEvent)
	{
		// Events tracked before Init are dropped, not queued.
		if( m_adjustInstance == null ) return;
		m_adjustInstance.trackEvent( adjustEvent );
	}

	/// <summary>
	///  Adjust SDK取得データの送信の有効化/無効化
	///  基本常に有効でいいと思う
	/// </summary>
	/// <param name="enabled">true : 送信有効化、false : 送信無効化 デフォルトは false.</param>
	public void SetEnabled(bool enabled)
	{
		if( m_adjustInstance == null ) return;
		m_adjustInstance.setEnabled( enabled );
	}

	/// <summary>
	///  Adjust SDK取得データの送信が有効か取得する
	/// </summary>
	/// <return> true : 送信有効、false : 送信無効</return>
	public bool IsEnabled()
	{
		if( m_adjustInstance == null ) return false;
		return m_adjustInstance.isEnabled();
	}

	/// <summary>
	///  取得したデータの送信をオフラインモードにする
	///  オフラインモードにしている場合データは送付されないが、端末に永続的に一時保存される。
	///  オフラインモードが解除された場合、保存されたイベントは送信されます。
	///  イベントはオフラインモードにしていても発生するようになります
	/// </summary>
	/// <param name="enabled">true : オフラインモードにする、false : オフラインモード解除 デフォルトは false.</param>
	public void SetOfflineMode(bool enabled)
	{
		if( m_adjustInstance == null ) return;
		m_adjustInstance.setOfflineMode( enabled );
	}

	/// <summary>
	///  デバイストークンを各広告ネットワーク企業に送信してあげるメソッド
	///  AdjustではプログラムからはなくAdjust管理画面から行う設定があるため、プログラムから行う場合はAdjust管理画面から行う設定をOFFにする必要がある
	/// </summary>
	/// <param name="deviceToken">メソッドの返り値が null のインスタンスが渡されると処理されない</param>
	public void	SetDeviceToken(string deviceToken)
	{
		if( m_adjustInstance == null ) return;
		m_adjustInstance.setDeviceToken( deviceToken );
	}

	/// <summary>
	///  Apkのビルド時に制作者が決められるリファラー（参照先URL）を設定するメソッド
	/// </summary>
	/// <param name="referrer">メソッドの返り値が null のインスタンスが渡されると処理されない</param>
	public void SetReferrer(string referrer)
	{
		if( m_adjustInstance == null ) return;
		m_adjustInstance.setReferrer( referrer );
	}
}
