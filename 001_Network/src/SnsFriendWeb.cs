/*****************************************************************

C#からのWEB取得

*****************************************************************/
using System.Collections;
using System.Collections.Generic;
using A;

using UnityEngine;
using UnityEngine.UI;

using RestAPI;

/*****************************************************************

	WEB表示クラス

*****************************************************************/
public class SnsFriendWeb : MonoBehaviour {

	//---------------------------------------------------------
	//	変数
	//---------------------------------------------------------

	// プライベート変数
	private	string m_download_url;
	/// <summary>
	/// Holds the request from SNSWebNetworkStart until SNSWebNetworkEnd disposes it;
	/// SNSWebNetworkWWW hands it out.
	/// </summary>
	private WWW m_www = null;
	private float	m_waitTime;
	private bool	m_isDownload;
	private bool	s_isDownloadResult;
	private int		m_scriptNum;

	//---------------------------------------------------------
	//	コンストラクタ
	//---------------------------------------------------------
	public SnsFriendWeb()
	{
		m_download_url = null;
		m_www = null;
		m_waitTime = 0.0f;
		m_isDownload = false;
		s_isDownloadResult = false;
		m_scriptNum = 0;
	}

	//=========================================================
	//	関数
	//=========================================================

	/// <summary>
	/// URLを登録する
	/// </summary>
	public void	SNSWebUrlSet( string _url, int num )
	{
		m_download_url = _url;
		m_scriptNum = num;
	}


	/// <summary>
	/// WEB通信開始
	/// </summary>
	public IEnumerator SNSWebNetworkStart()
	{
		// 待ち時間要求
		m_waitTime = A.bj.bwl() / 1000.0f;
		// The wait time above is divided by 1000 and counted down by Time.deltaTime, so a return
		// of 3000 gives 3.0. m_isDownload stays true until this coroutine ends, and
		// SNSWebNetworkCheck reports it.
		m_isDownload = true;
		s_isDownloadResult = false;
		// An empty URL ends at once with the result false and no request made.
		if (string.IsNullOrEmpty(m_download_url))
		{
			s_isDownloadResult = false;
			m_isDownload = false;
			yield break;
		}

		m_www = new WWW(m_download_url);
		// With no positive wait time, this loop runs once and yields the WWW itself, which waits
		// for the download with no time limit. The time is then clamped to 0, so the polling loop
		// below is skipped.
		while (m_waitTime <= 0.0f)
		{
			m_waitTime -= Time.deltaTime;
			if (m_waitTime < 0.0f)
			{
				m_waitTime = 0;
			}

			yield return m_www;
			break;
		}

		// ダウンロード完了もしくは、待ち時間オーバーまで
		while (!m_www.isDone && (m_waitTime > 0.0f))
		{
			m_waitTime -= Time.deltaTime;
			if (m_waitTime < 0.0f)
			{
				m_waitTime = 0;
			}
			
			yield return new WaitForEndOfFrame();
		}

		// ダウンロードのテストを行う
		if (m_www != null)
		{
			// Running out of time before the download finished counts as failure, and the request
			// is disposed.
			if (m_waitTime <= 0.0f && !m_www.isDone)
			{
				// 待ち時間オーバー
				m_www.Dispose();
				m_www = null;

			}
			else
			{
				// A finished request with no error sets the result true; an error leaves it false.
				if (m_www.error == null)
				{	// 通信成功？
					
					s_isDownloadResult = true;
				}
			}
		}
		m_isDownload = false;
		
		yield break;
	}

	/// <summary>
	/// WEB通信結果を取得
	/// </summary>
	public WWW SNSWebNetworkWWW()
	{

		return m_www;
	}
	/// <summary>
	/// WWWが開放チェック
	/// </summary>
	public bool SNSWebNetworkCheck()
	{
		return m_isDownload;
	}
	/// <summary>
	/// WEBアクセス完了
	/// </summary>
	public bool SNSWebNetworkResult()
	{
		// Re-checks the error so that a request with an error is never reported as success.
		if (m_www != null && m_www.error != null)
		{
			s_isDownloadResult = false;
		}
		
		return s_isDownloadResult;
	}
	/// <summary>
	/// WEBアクセス終了
	/// </summary>
	public void SNSWebNetworkEnd()
	{
		// m_isDownload is cleared only when a request exists to dispose.
		if (m_www != null)
		{
			m_www.Dispose();
			m_www = null;
			m_isDownload = false;
		}
	}

	/// <summary>
	/// SNSウェブ番号取得
	/// </summary>
	public int SNSWebNetworkNumGet()
	{

		return m_scriptNum;
	}
}
