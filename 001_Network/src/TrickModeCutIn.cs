/*
 * Plays cut-in animations while the game is paused. StartCutIn sets the time scale to 0 and turns
 * on each animator that has a matching controller, counting them. Update turns each one off as its
 * controller finishes. At zero the time scale returns to 1 unless the minigame is paused, and the
 * object hides itself.
 */
using UnityEngine;

public class TrickModeCutIn : MonoBehaviour {
    public Animator[] eAnimator;
    public AnimationControler[] eAnimationCtr;

    private int m_animCount;

    // Use this for initialization
    public void Init() {
        if (eAnimator != null)
        {
            foreach (Animator _anim in eAnimator)
            {
                if (_anim != null)
                {
                    _anim.gameObject.SetActive(false);
                }
            }
        }
        m_animCount = 0;
        this.gameObject.SetActive(false);
    }

    public void StartCutIn()
    {
        // ポーズをかける
        Time.timeScale = 0f;
        this.gameObject.SetActive(true);
        if (eAnimator != null)
        {
            // アニメーションの最大数を取得
            m_animCount = 0;
            // カットイン用のアニメーションを再生
            for (int i=0; i<eAnimator.Length; i++)
            {
                Animator _anim = eAnimator[i];
                // eAnimationCtr is indexed with the same i, so it must be at least as long as
                // eAnimator.
                AnimationControler _ctr = eAnimationCtr[i];
                if (_anim != null && _ctr!=null)
                {
                    _anim.gameObject.SetActive(true);
                    _anim.SetBool("TrickMode", true);
                    _ctr.m_IsFinish = false;
                    m_animCount++;
                }
            }
        }
    }

    /**
    更新用
    */
    void Update()
    {
        // カットインの表示監視
        if (eAnimator != null && eAnimationCtr!=null)
        {
            // Update still runs at time scale 0, so the finish flags are watched here.
            for (int i=0; i<eAnimationCtr.Length; i++)
            {
                AnimationControler _ctr = eAnimationCtr[i];
                if (_ctr!=null && _ctr.m_IsFinish)
                {
                    // 終了
                    eAnimationCtr[i].m_IsFinish = false;
                    Animator _anim = eAnimator[i];
                    _anim.SetBool("TrickMode", false);
                    _anim.gameObject.SetActive(false);
                    // アニメーション数をマイナス
                    m_animCount--;
                }
            }
        }

        // 終了
        if (m_animCount <= 0)
        {
            if (LiftingScene.GetMinigameManager() != null)
            {
                if (!LiftingScene.GetMinigameManager().IsPause())
                {
                    // Time resumes only when a minigame manager exists and is not paused;
                    // otherwise the scale stays unchanged.
                    Time.timeScale = 1f;
                }
            }
            this.gameObject.SetActive(false);
        }
    }
}
