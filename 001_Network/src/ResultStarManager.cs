using UnityEngine;

/// <summary>
/// ====================================================
/// リザルトのスターアニメ管理クラス
/// </summary>
public class ResultStarManager : MonoBehaviour
{
	/// <summary>プレハブを格納するResultStarManager呼出元</summary>
	public LeagueResultWait eLeagueResultWait						= null;
	/// <summary>LeagueResultWaitで確認するeStarCheck用の添え字</summary>
	public int eCheckStarNo											= 0;

	/// <summary>
	/// 確認用アニメ再生呼出メソッド
	/// </summary>
	public void OnCheckAnimePlay()
	{
		// Each method here does nothing when no LeagueResultWait is assigned.
		if (eLeagueResultWait != null)
		{
			//数字等をONにする
			eLeagueResultWait.SetTextColorOn(eCheckStarNo);
			//係数字等によるスターパーティクルの再生
			eLeagueResultWait.OnStarParticleSPlay(eCheckStarNo);
		}
	}

	/// <summary>
	/// 通常スターアニメ再生呼出メソッド
	/// </summary>
	/// <param name="no">「Idle_On」番号</param>
	public void OnStarLightProc(int no)
	{
		if (eLeagueResultWait != null)
		{
			//SEを再生する
			eLeagueResultWait.OnStarSoundPlay(no);
			//スターパーティクルを再生する
			eLeagueResultWait.OnStarParticleLPlay(no);
		}
	}

	/// <summary>
	/// 通常スターアニメ開始時
	/// </summary>
	/// <param name="no">設定するスターの番号</param>
	public void OnStarAnimeStart(int no)
	{
		if (eLeagueResultWait != null)
		{
			eLeagueResultWait.OnStarAnimeStart(no);
		}
	}
}
