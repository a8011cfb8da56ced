/*
 * Shows an icon that slides in and out with the Animator triggers "In" and "Out". A small state
 * machine waits in Update for the AnimationControler's m_IsFinish flag before returning to WAIT,
 * and after a slide-out it deactivates the object if it is not meant to be shown. The icon starts
 * inactive, and once the base ObjAnim coroutine finishes it slides out when not displayed.
 */
using UnityEngine;
using UnityEngine.UI;   //< UGUI
using System.Collections;

/// <summary>
/// スライド式アイコン
/// </summary>
[RequireComponent(typeof(Image))]
public class SlideIconPanel : IconPanel
{
	protected enum State
	{
		IN,     ///< in中
		WAIT,   ///< 待機中
		OUT,    ///< out中
	};

	public Sprite eOffSprite;   //< OFF画像

	protected State m_state;

	protected Animator m_anim;
	protected AnimationControler m_animCtr;
	protected bool m_disp;

	protected Image m_img;
	protected Sprite m_sprite;

	//初期化系
	protected override void awake()
	{
		this.m_img = this.gameObject.GetComponent<Image>();
		this.m_sprite = this.m_img.sprite;
		this.m_anim = this.gameObject.GetComponent<Animator>();
		this.m_animCtr = this.gameObject.GetComponent<AnimationControler>();
		this.m_state = State.WAIT;
		// Hidden from the start; only SlideIn activates it.
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
    /// 動作処理
    /// </summary>
	private void Update()
	{
		switch(this.m_state)
		{
			case State.IN:
			{
				// SlideIn and SlideOut reset the flag before each trigger, so a flag left from the
				// previous animation does not end this state early.
				if(this.m_animCtr.m_IsFinish)
				{
					this.m_state = State.WAIT;
				}
				break;
			}
			case State.OUT:
			{
				if(this.m_animCtr.m_IsFinish)
				{
					this.m_state = State.WAIT;
					if(!this.m_disp)
					{
						this.gameObject.SetActive(false);
					}
				}
				break;
			}
			case State.WAIT:
			{
				break;
			}
		}
	}

	//スライドイン
	public void SlideIn()
	{
		this.m_disp = true;
		this.m_state = State.IN;

		if(this.m_animCtr != null)
		{
			this.m_animCtr.m_IsFinish = false;
		}

		// Activated before the trigger so the Animator is running when it receives it.
		this.gameObject.SetActive(true);
		if(this.m_anim != null)
		{
			this.m_anim.SetTrigger("In");
		}
	}

	//スライドアウト
	public void SlideOut()
	{
		this.m_disp = false;
		this.m_state = State.OUT;

		if(this.m_animCtr != null)
		{
			this.m_animCtr.m_IsFinish = false;
		}
		
		// The object stays active during the out animation; Update deactivates it once the
		// animation finishes.
		if(this.m_anim != null)
		{
			this.m_anim.SetTrigger("Out");
		}
	}

    protected override IEnumerator ObjAnim(GameObject _obj, GameObject _drag)
    {
		// Waits for the base animation before deciding whether to slide out.
		yield return StartCoroutine(base.ObjAnim(_obj, _drag));
		if(!this.m_disp)
		{
			this.SlideOut();
		}
		yield return true;
    }
}
