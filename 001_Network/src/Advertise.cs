/*
 * Runs a looping advert sequence as a state machine. Load builds the scene list and play order,
 * creates a fader from Resources and requests the first scene. Update, called each frame, moves
 * through loading, playing, fading out and loading the next scene. Start must be called once
 * Is1stLoaded reports true to begin the first animation and fade-in. Each scene entry caches its
 * loaded root object and AdvertiseBase and tracks its own load step, and scene switches wait on
 * signals from the current AdvertiseBase plus the fader finishing. Stop unloads the live scenes
 * and destroys the fader.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Advertise {


	/// <summary>
	/// ステート
	/// </summary>
	enum STATE
	{
		NONE,				//非利用状態.

		LOADING_SCENE_1ST,	//シーン読み込み中
		LOAD_END_SCENE_1ST,	//シーン読み込み終了
		PLAYING,			//広告再生中

		WAIT_FADE_OUT,		//フェードアウト中

		NEXT_SCENE_LOAD,	//次のシーン読み込み
	}
	/// <summary>
	/// Every public method branches on this; NONE means Load failed or Stop ran, and Update then
	/// does nothing.
	/// </summary>
	private STATE				m_state;

	/// <summary>
	/// ローディング画面の強制有効
	/// </summary>
	public bool ForceActivateLoadingImage { get; private set; }


	/// <summary>
	/// シーン別の情報
	/// </summary>
	private struct SceneParam
	{
		//いまいる場所.
		public string					m_sceneName;					//シーン名.
		/// <summary>
		/// Identifier handed to every SceneChanger call for this entry: load, loaded check,
		/// activation and deletion.
		/// </summary>
		public SceneChanger.SceneName	m_name;							//管理番号.
		//どのシーンを
		public int						m_seq;							//再生順番.
		//どのプレイヤーを
		public List<DataBase.Footballers>[] m_player;					//プレイヤー情報.
		/// <summary>
		/// Holds the next pick position for each slot in m_player; it is advanced and wrapped each
		/// time the scene passes the BASE load step, so reloads rotate through the candidates.
		/// </summary>
		public int[]					m_playerIndex;					//アクセスポインター.
		//どのユニフォーム.
		public UniformAvatarInfomation	m_uniformPlayer;				//プレイヤー用ユニフォーム.
		public UniformAvatarInfomation	m_uniformGK;					//GK用ユニフォーム.
	};

	/// <summary>
	/// シーン実体の情報
	/// </summary>
	private class SceneObject
	{
		public SceneParam							m_sceneParam;			//シーン登録情報.
		public GameObject							m_gameObject;			//シーンへのキャッシュ.
		public AdvertiseBase						m_advertiseBase;		//基底クラスへのキャッシュ.
		/// <summary>
		/// NONE means not loaded or deleted, BASE means load requested and waiting, OBJECTS means
		/// Init was called and players are loading, and FINISH means ready to play.
		/// </summary>
		public LOAD_SCENE_STATE						m_state;				//読み込みステート.
	};

	/// <summary>
	/// シーン読み込みのステップ
	/// </summary>
	private enum LOAD_SCENE_STATE
	{
		NONE,
		BASE,
		OBJECTS,
		FINISH,
	}

	/// <summary>
	/// Sizes every per-slot array built here; it is static and writable, so a change affects all
	/// entries created afterwards.
	/// </summary>
	public static int	PLAYER_NUM = 11;			//背後選手数.

	private List<SceneObject>		m_sceneObjectList;			//シーン全体リスト.
	/// <summary>
	/// Maps a play position to an index in m_sceneObjectList; m_index and m_next_index are
	/// positions in this array, not list indices.
	/// </summary>
	private int[]					m_scenePlayList;			//再生順番.

	private int						m_index;					//現在実行してるやつ
	private int						m_next_index;				//次やつ
	private int						m_indexMax;					//シーンの個数.

	private GameObject				m_advertiseFaderObject;		//フェード.
	private Fader				m_advertiseFader;			//フェード処理体.



	public Advertise()
	{
		ForceActivateLoadingImage = false;
	}



	/// <summary>
	/// 広告演出の開始
	/// </summary>
	public void Load()
	{
		// Any failure below leaves the state NONE, so later Update, Start and Is1stLoaded calls do
		// nothing.
		if( !SceneObjectListSettup() )				//シーン指定.
		{
			m_state = STATE.NONE;					//広告演出不可能.
			return;
		}
		ScenePlayListSetting();						//再生順番.

		m_index = 0;								//最初のシーン.
		// With one scene, NextIndex(0) gives 1, which is not below a Count of 1, so it wraps to 0
		// and the same scene is reloaded next.
		m_next_index = NextIndex( m_index );		//次のシーン.

		if( m_indexMax == 0 )
		{
			m_state = STATE.NONE;					//広告演出不可能.
			return;
		}

		GameObject faderPrefab = Resources.Load<GameObject>("Common/Fader");
		if( faderPrefab == null )
		{
			m_state = STATE.NONE;					//広告演出不可能.
			return;
		}
		//フェード処理を複製
		m_advertiseFaderObject	= Object.Instantiate( faderPrefab );
		if( m_advertiseFaderObject == null )
		{
			m_state = STATE.NONE;					//広告演出不可能.
			return;
		}
		m_advertiseFader = m_advertiseFaderObject.transform.GetComponent<Fader>();
		if( m_advertiseFader == null )
		{
			m_state = STATE.NONE;					//広告演出不可能.
			return;
		}
		//広告のシーンをロード
		SceneObject			w_sceneObject = m_sceneObjectList[ m_scenePlayList[m_index] ];
		// Only requests the load; completion is polled by Update in LOADING_SCENE_1ST.
		if( SceneLoadSetting( ref w_sceneObject ) )
		{
			m_sceneObjectList[ m_scenePlayList[m_index] ] = w_sceneObject;
		}
		else
		{
			m_state = STATE.NONE;					//広告演出不可能.
			return;
		}
		m_state = STATE.LOADING_SCENE_1ST;			//最初のステートに変更.
	}

	/// <summary>
	/// True only between the first scene finishing and Start succeeding, because Start moves the
	/// state on to PLAYING.
	/// </summary>
	public bool Is1stLoaded()
	{
		if( m_state == STATE.LOAD_END_SCENE_1ST )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 広告演出の開始
	/// </summary>
	public void Start()
	{
		if( Is1stLoaded() )
		{
			bool result = m_sceneObjectList[ m_scenePlayList[m_index] ].m_advertiseBase.StartSceneAnimation();
			if( !result )
			{
				// A refused start leaves the state at LOAD_END_SCENE_1ST, so Start can simply be
				// called again.
				return;
			}
			//開始コマンドが正常に通過したので、フェード開始
			m_advertiseFader.FadeStart( Fader.Type.FADE_IN );
			m_state = STATE.PLAYING;		//通常ステートに変更.
		}
	}

	/// <summary>
	/// 広告演出中断　タイトル画面に戻る必要ができたら実行
	/// </summary>
	public void Stop()
	{
		// NONE matches no case here. During NEXT_SCENE_LOAD both the current and the incoming
		// scene are live, so both are deleted.
		switch( m_state )
		{
		case STATE.LOADING_SCENE_1ST:	//シーン読み込み中
		case STATE.LOAD_END_SCENE_1ST:	//シーン読み込み終了
		case STATE.PLAYING:				//広告再生中
		case STATE.WAIT_FADE_OUT:		//フェードアウト中
			DeleteScene( m_index );
			break;
		case STATE.NEXT_SCENE_LOAD:		//次のシーン読み込み
			DeleteScene( m_index );
			DeleteScene( m_next_index );
			break;
		}

		if( m_advertiseFaderObject != null )
		{
			Object.Destroy( m_advertiseFaderObject );
			m_advertiseFaderObject = null;
		}
		m_state = STATE.NONE;
	}

	/// <summary>
	/// 広告演出更新
	/// </summary>
	public void Update()
	{
		switch( m_state )
		{
		case STATE.NONE:				//非利用状態.//何もしない.
			break;
		case STATE.LOADING_SCENE_1ST:	//シーン読み込み中
		{
			SceneObject				w_sceneObject;
			// Loading does not advance until TeamManager exists and reports its setup finished.
			if( !TeamManager.IsExistInstance || !TeamManager.GetInstance().IsTeamManagerSettingFinish ){ break; }
			w_sceneObject = m_sceneObjectList[ m_scenePlayList[m_index] ];
			UpdateSceneLoad( ref w_sceneObject );
			m_sceneObjectList[ m_scenePlayList[m_index] ] = w_sceneObject;						//最初のシーンがロードできたかチェック
			// Also waits for any fade in progress to end before reporting the first scene as
			// ready.
			if( m_sceneObjectList[ m_scenePlayList[m_index] ].m_state == LOAD_SCENE_STATE.FINISH && !m_advertiseFader.IsFade() )
			{
				m_state = STATE.LOAD_END_SCENE_1ST;		//ステート変更
			}
		}	break;
		case STATE.LOAD_END_SCENE_1ST:	//シーン読み込み終了
			break;
		case STATE.PLAYING:				//広告再生中
			// The running scene decides when to switch; the fade-out starts at that moment, and
			// its end is checked in WAIT_FADE_OUT.
			if( m_sceneObjectList[ m_scenePlayList[m_index] ].m_advertiseBase.IsChangeSceneTiming() )
			{	//切り替えタイミングを待って、フェードアウト開始.
				m_state = STATE.WAIT_FADE_OUT;	//ステート変更
				m_advertiseFader.FadeStart( Fader.Type.FADE_OUT );
			}
			break;
		case STATE.WAIT_FADE_OUT:		//フェードアウト中
			// Both the scene's end-of-animation signal and the fade-out completing are needed
			// before the current scene is torn down.
			if( m_sceneObjectList[ m_scenePlayList[m_index] ].m_advertiseBase.IsEndAnimation() && !m_advertiseFader.IsFade() )
			{
				DeleteScene( m_index );
				m_next_index = NextIndex( m_index );
				SceneObject			w_sceneObject = m_sceneObjectList[ m_scenePlayList[m_next_index] ];
				// A scene already at FINISH is kept as it is; otherwise a fresh load is requested
				// and the entry goes to BASE.
				if( SceneLoadSetting( ref w_sceneObject ) )
				{
					m_sceneObjectList[ m_scenePlayList[m_next_index] ] = w_sceneObject;
				}
				else
				{
					return;
				}

				m_state = STATE.NEXT_SCENE_LOAD;		//ステート変更
			}
			break;
		case STATE.NEXT_SCENE_LOAD:		//次のシーン読み込み
			// NONE means the load request failed or the entry was deleted, so stepping it would do
			// nothing.
			if( m_sceneObjectList[ m_scenePlayList[m_next_index] ].m_state != LOAD_SCENE_STATE.NONE )
			{
				SceneObject			w_sceneObject = m_sceneObjectList[ m_scenePlayList[m_next_index] ];
				UpdateSceneLoad( ref w_sceneObject );
				m_sceneObjectList[ m_scenePlayList[m_next_index] ] = w_sceneObject;
			}
			if( m_sceneObjectList[ m_scenePlayList[m_next_index] ].m_state != LOAD_SCENE_STATE.NONE )
			{
				if( m_sceneObjectList[ m_scenePlayList[m_next_index] ].m_state == LOAD_SCENE_STATE.FINISH )
				{	//読み込みが終わったら
					bool result = m_sceneObjectList[ m_scenePlayList[m_next_index] ].m_advertiseBase.StartSceneAnimation();
					if( !result )
					{
						// If the scene refuses to start, the state stays NEXT_SCENE_LOAD and the
						// start is retried on the next Update.
						return;
					}
					// The incoming scene becomes current only after it accepted the start command.
					m_index = m_next_index;
					//開始コマンドが正常に通過したので、フェード開始
					m_advertiseFader.FadeStart( Fader.Type.FADE_IN );
					m_state = STATE.PLAYING;		//次のステートに変更.
				}
			}
			break;
		}
	}


	/// <summary>
	/// シーンリストの作成
	/// </summary>
	/// <returns></returns>
	private bool SceneObjectListSettup()
	{
        // Always builds the single-entry list for the ADVERTISE_2D scene, so this setup reports
        // success every time.
        SceneObjectListSettupForOneShot(SceneChanger.SceneName.ADVERTISE_2D);
		ForceActivateLoadingImage = true;
		return true;
	}

	/// <summary>
	/// 対象データのシーンの情報を生成する
	/// </summary>
	/// <returns></returns>
	private bool SceneObjectSettup( ref SceneObject obj, AdvertiseDemoData data )
	{
		// Copies the first PLAYER_NUM footballer lists from data, so data.pc_footballers needs at
		// least that many entries, and resets each slot's pick position to zero.
		obj.m_sceneParam.m_sceneName	= data.demo_scene_name;									//シーン名.
		// Resolves the scene name string to the identifier used in later SceneChanger calls.
		SceneChanger.SceneName		w_sceneName = SceneChanger.Instance.SceneNameIndexOf( obj.m_sceneParam.m_sceneName );
		obj.m_sceneParam.m_name			= w_sceneName;
		obj.m_sceneParam.m_seq			= data.seq;												//順番.

		obj.m_sceneParam.m_player = new List<DataBase.Footballers>[ PLAYER_NUM ];
		obj.m_sceneParam.m_playerIndex = new int[ PLAYER_NUM ];
		for( int i = 0; i < obj.m_sceneParam.m_player.Length; i++ )
		{
			obj.m_sceneParam.m_player[i]	= data.pc_footballers[i];							//全員の選手情報.
			obj.m_sceneParam.m_playerIndex[i] = 0;
		}

		return true;
	}

	/// <summary>
	/// 再生順番を作成する
	/// </summary>
	private void ScenePlayListSetting()
	{
		m_scenePlayList = new int[m_indexMax];

		//順番でソートする
		List<orderTbl>		w_list = new List<orderTbl>();
		List<int>			w_addList = new List<int>();
		for( int i = 0; i < m_indexMax; i++ )
		{
			int				w_seq = m_sceneObjectList[i].m_sceneParam.m_seq;
			// Zero-seq entries are set aside and shuffled; the others are ordered by seq.
			if( w_seq == 0 )	//ランダムグループ
			{
				w_addList.Add( i );
			}
			else
			{
				orderTbl	w_tbl;
				w_tbl.index = i;
				w_tbl.seq = w_seq;
				w_list.Add( w_tbl );
			}
		}
		List<int>			w_shuffledAddList = new List<int>();			//シャッフル
		while( w_addList.Count != 0 )
		{
			// Draws a random remaining entry and removes it, so each zero-seq index appears
			// exactly once in random order.
			int				w_random = Random.Range( 0, w_addList.Count );
			w_shuffledAddList.Add( w_addList[w_random] );
			w_addList.RemoveAt( w_random );
		}

		//ソート
		w_list.Sort( ( orderTbl a, orderTbl b ) => { return a.seq - b.seq; } );

		int		w_counter = 0;
		foreach( orderTbl w_tbl in w_list )
		{
			m_scenePlayList[w_counter] = w_tbl.index;
			w_counter++;
		}
		// Example: seqs [2, 0, 1, 0] give positions [2, 0] from the sorted group, then 1 and 3 in
		// random order, so [2, 0, 1, 3] or [2, 0, 3, 1].
		foreach( int w_index in w_shuffledAddList )
		{
			m_scenePlayList[w_counter] = w_index;
			w_counter++;
		}
	}

	/// <summary>
	/// 次のインデックスを計算する
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	private int NextIndex( int index )
	{
		int		w_result = index;
		w_result++;
		// Wraps against the list count, so positions cycle 0, 1, ..., Count-1, 0, and the sequence
		// loops forever.
		if( w_result >= m_sceneObjectList.Count )
		{
			w_result = 0;
		}
		return w_result;
	}

	/// <summary>
	/// 対象シーンを生成する
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	private bool SceneLoadSetting( ref SceneObject obj )
	{
		// An already finished entry is reused without reloading and without touching its cached
		// objects.
		if( obj.m_state == LOAD_SCENE_STATE.FINISH )
		{
			return true;		//ロード終わってたら何もしない
		}
		obj.m_gameObject = null;			//シーン実体
		obj.m_advertiseBase = null;			//基底
		SceneChanger.SceneName		w_sceneName = obj.m_sceneParam.m_name;
		// When the load request is refused, the entry goes to NONE so Update skips it.
		if( !SceneChanger.Instance.SceneLoad( w_sceneName ) )
		{
			obj.m_state = LOAD_SCENE_STATE.NONE;
			return false;
		}
		obj.m_state = LOAD_SCENE_STATE.BASE;
		return true;
	}

	/// <summary>
	/// シーン実体のロード完了までを更新
	/// </summary>
	/// <param name="obj"></param>
	private void UpdateSceneLoad( ref SceneObject obj )
	{
		switch( obj.m_state )
		{
		case LOAD_SCENE_STATE.NONE:			//読み込みしない状態.
			break;
		case LOAD_SCENE_STATE.BASE:			//モード基本情報.
			// Waits until SceneChanger reports the scene loaded, then caches its root object and
			// AdvertiseBase and activates it.
			if( SceneChanger.Instance.IsLoaded( obj.m_sceneParam.m_name ) )
			{
				obj.m_gameObject = SceneChanger.Instance.GetScene( obj.m_sceneParam.m_name );
				obj.m_advertiseBase = obj.m_gameObject.GetComponent<AdvertiseBase>();
				SceneChanger.Instance.SceneSetActive( obj.m_sceneParam.m_name, true );

				DataBase.Footballers[]				w_footballers = new DataBase.Footballers[ PLAYER_NUM ];
				for( int i = 0; i < obj.m_sceneParam.m_player.Length; i++ )
				{
					int		w_index = obj.m_sceneParam.m_playerIndex[i];
					// An empty slot still gets an entry, with footballer id 0.
					if( obj.m_sceneParam.m_player[i].Count == 0 )
					{
						w_footballers[i].pc_footballer_id = 0;
					}
					else
					{
						w_footballers[i] = obj.m_sceneParam.m_player[i][w_index];
					}
					// Rotation example: with 3 candidates and position 2, candidate 2 is used and
					// the position becomes 3, which wraps to 0. With an empty list the position
					// goes 0 to 1, is not below 0, and returns to 0.
					w_index++;
					if( w_index >= obj.m_sceneParam.m_player[i].Count )
					{
						w_index = 0;
					}
					obj.m_sceneParam.m_playerIndex[i] = w_index;
				}
				// Init receives one footballer per slot; the entry then waits in OBJECTS for the
				// scene to flag its players loaded.
				obj.m_advertiseBase.Init( w_footballers );
				obj.m_state = LOAD_SCENE_STATE.OBJECTS;
			}
			break;
		case LOAD_SCENE_STATE.OBJECTS:		//プレイヤーを読み込み中.
			if( obj.m_advertiseBase.m_IsLoadFinish )
			{
				obj.m_state = LOAD_SCENE_STATE.FINISH;
			}
			break;
		case LOAD_SCENE_STATE.FINISH:		//読み込み完了.
			break;
		}
	}

	/// <summary>
	/// シーン削除
	/// </summary>
	/// <param name="index"></param>
	private void DeleteScene( int index )
	{
		// Takes a play position, not a list index. It unloads through SceneChanger, destroys the
		// cached root and resets the entry to NONE so the next SceneLoadSetting reloads it.
		SceneChanger.Instance.DeleteScene( m_sceneObjectList[ m_scenePlayList[index] ].m_sceneParam.m_name );
		Object.Destroy( m_sceneObjectList[ m_scenePlayList[index] ].m_gameObject  );
		SceneObject		tmp = m_sceneObjectList[ m_scenePlayList[index] ];
		tmp.m_gameObject = null;				//シーン実体
		tmp.m_advertiseBase = null;				//基底
		tmp.m_state = LOAD_SCENE_STATE.NONE;
		m_sceneObjectList[ m_scenePlayList[index] ] = tmp;
	}





	private void SceneObjectListSettupForOneShot( SceneChanger.SceneName scene_name )
	{
		// One entry only, with seq 0, so the play list is just [0].
		m_indexMax = 1;
		m_sceneObjectList = new List<SceneObject>( m_indexMax );
		SceneObject		w_sceneObject = new SceneObject();
		w_sceneObject.m_sceneParam.m_sceneName	= SceneChanger.Instance.GetSceneString( scene_name );
		w_sceneObject.m_sceneParam.m_name		= scene_name;
		w_sceneObject.m_sceneParam.m_seq = 0;

		w_sceneObject.m_sceneParam.m_player = new List<DataBase.Footballers>[ PLAYER_NUM ];
		w_sceneObject.m_sceneParam.m_playerIndex = new int[ PLAYER_NUM ];
		for( int i = 0; i < w_sceneObject.m_sceneParam.m_player.Length; i++ )
		{
			w_sceneObject.m_sceneParam.m_playerIndex[i] = 0;
			w_sceneObject.m_sceneParam.m_player[i] = new List<DataBase.Footballers>();
			// Each slot holds a single default footballer, so the rotation picks that same entry
			// on every load.
			w_sceneObject.m_sceneParam.m_player[i].Add( new DataBase.Footballers() );
		}
		m_sceneObjectList.Add( w_sceneObject );
	}

	/// <summary>
	/// Pairs a list index with its seq so the ordered group can be sorted and then mapped back.
	/// </summary>
	private struct orderTbl
	{
		public int	index;
		public int	seq;
	}
}
