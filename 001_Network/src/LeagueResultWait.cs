using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リーグ・エリア結果の星の演出．
/// The animator plays the league or area result; its star events (ResultStarManager) light the
/// numbers, play the star particles and the sound of each star.
/// </summary>
public class LeagueResultWait : MonoBehaviour
{
	private static readonly string	TRIGGER_LEAGUE = "League";
	private static readonly string	TRIGGER_AREA = "Area";

	public Animator			eAnimator;
	public GameObject[]		eStar;				// 星（番号順）
	public Text[]			eStarText;			// 星の条件の文字（番号順）
	public ParticleSystem[]	eParticleS;			// 条件確認の星の粒子（番号順）
	public ParticleSystem[]	eParticleL;			// 獲得の星の粒子（番号順）
	public Color			eTextColorOff = Color.gray;
	public Color			eTextColorOn = Color.white;

	private readonly Sound.SE SE_STAR = Sound.SE.ID_004;

	/// <summary>
	/// 星と文字を消した状態にする
	/// </summary>
	public void Init()
	{
		foreach (GameObject star in eStar)
		{
			star.SetActive(false);
		}
		foreach (Text text in eStarText)
		{
			text.color = eTextColorOff;
		}
	}

	public void StartAnimationLeague()
	{
		Init();
		eAnimator.SetTrigger(TRIGGER_LEAGUE);
	}

	public void StartAnimationArea()
	{
		Init();
		eAnimator.SetTrigger(TRIGGER_AREA);
	}

	/// <summary>
	/// 星の条件の文字を点ける
	/// </summary>
	public void SetTextColorOn(int no)
	{
		if (no >= 0 && no < eStarText.Length)
		{
			eStarText[no].color = eTextColorOn;
		}
	}

	public void OnStarParticleSPlay(int no)
	{
		if (no >= 0 && no < eParticleS.Length)
		{
			eParticleS[no].Play();
		}
	}

	public void OnStarParticleLPlay(int no)
	{
		if (no >= 0 && no < eParticleL.Length)
		{
			eParticleL[no].Play();
		}
	}

	public void OnStarSoundPlay(int no)
	{
		Sound.Play(SE_STAR);
	}

	/// <summary>
	/// 星の表示
	/// </summary>
	public void OnStarAnimeStart(int no)
	{
		if (no >= 0 && no < eStar.Length)
		{
			eStar[no].SetActive(true);
		}
	}
}
