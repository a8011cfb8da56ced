/*
 * Drives a scout panel in a horizontally scrolling list: each frame every panel competes to be the
 * one nearest the scroll content's position, and the winner plays an IN animation while the panel
 * it replaces plays OUT. The competition runs through static fields shared by all panels: Update
 * on each panel refines one candidate, and the first LateUpdate of the frame promotes it and
 * clears it. Lock and Unlock save and restore lock flags, and the click handlers pass the panel's
 * index to the scene's ScoutTop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	public class PanelButton : ScoutBase
	{
		private static string ANIME_IDLE = "IDLE";
		private static string ANIME_IN = "IN";
		private static string ANIME_OUT = "OUT";
		
		/// <summary>
		/// Selection state is static and shared by every panel, with INDEX_NOTHING meaning no
		/// selection; s_fomerIndex names the panel that must play OUT and s_requestCurrent asks the
		/// new current panel to play IN.
		/// </summary>
		private static int s_currentIndex = PanelButton.INDEX_NOTHING;
		private static int s_candidateIndex = PanelButton.INDEX_NOTHING;
		private static int s_fomerIndex = PanelButton.INDEX_NOTHING;
		
		private static bool s_requestCurrent = false;
		
		private static RectTransform s_currentRectTransform = null;
		private static RectTransform s_candidateRectTransform = null;
		
		public static readonly int INDEX_NOTHING = -2;
		public static readonly int INDEX_HISTORIES = -1;
		public static readonly int INDEX_SCOUT = 0;
		
		public ScoutScene eScoutScene;

		public Image eBaseImage;
		
		public LockButton eLockButton;

		public RawImage eThemeImage;
		public LockRawImage eLockThemeImage;

		public Text eTextScoutTitle;

		public Image eLockImage;

		public Image eEffectImage;
		public Animator eEffectAnimator;
		
		public RectTransform eRectTransform;

		public GameObject eTapIcon;
		
		public Button eInfoButton;
		public RectTransform eInfoButtonRect;
		
		[NonSerialized]
		public int m_Index = -1;
		
		private bool m_lockedButton = false;
		private bool m_lockedTheme = false;
		
		private RectTransform m_rectTransform = null;
		private RectTransform m_scrollRectTransform = null;
		
		public override void SetActive(bool active)
		{
			base.SetActive(active);
			
			if (!active)
			{
				clear();
			}
		}
		
		/// <summary>
		/// Resetting the statics here clears the selection for all panels, not only this one. The
		/// rect fields are filled only when null, so a panel emptied by clear() picks them up again
		/// here.
		/// </summary>
		public virtual void Init()
		{
			s_currentIndex = PanelButton.INDEX_NOTHING;
			s_candidateIndex = PanelButton.INDEX_NOTHING;
			s_fomerIndex = PanelButton.INDEX_NOTHING;

			s_currentRectTransform = null;
			s_candidateRectTransform = null;
			
			if (eEffectAnimator != null)
			{
				eEffectAnimator.SetTrigger(ANIME_IDLE);
			}

			if (m_rectTransform == null && eRectTransform != null)
			{
				m_rectTransform = eRectTransform;
			}
			
			if (m_scrollRectTransform == null)
			{
				ScoutTop sceneTop = eScoutScene.GetScoutTop();
				if (sceneTop != null && sceneTop.eScrollRect != null && sceneTop.eScrollRect.content != null)
				{
					m_scrollRectTransform = sceneTop.eScrollRect.content;
				}
			}

			if (eTapIcon != null) eTapIcon.SetActive(false);
		}
		
		private void Update()
		{
			// The first panel to update in a frame seeds the candidate with itself; every later
			// panel replaces it only when strictly closer.
			if (s_candidateRectTransform == null)
			{
				s_candidateIndex = m_Index;
				s_candidateRectTransform = m_rectTransform;
				return;
			}

			if (m_scrollRectTransform != null)
			{
				// Distance is |panel.x + content.x|: with the content at x = -400, a panel at x =
				// 400 scores 0 and wins, because its position cancels the content's scroll offset.
				if (Math.Abs(-m_rectTransform.localPosition.x - m_scrollRectTransform.localPosition.x) < Math.Abs(-s_candidateRectTransform.localPosition.x - m_scrollRectTransform.localPosition.x))
				{
					s_candidateIndex = m_Index;
					s_candidateRectTransform = m_rectTransform;
				}
			}
		}
		
		private void LateUpdate()
		{
			
			// Unity runs every Update before any LateUpdate, so the first LateUpdate sees the
			// frame's final candidate; nulling it afterwards stops the other panels from repeating
			// the promotion.
			if (s_candidateRectTransform != null)
			{
				if (s_currentIndex != s_candidateIndex)
				{
					if (m_scrollRectTransform != null)
					{
						// The candidate replaces the current panel only when there is none yet or
						// it is strictly closer; on the first promotion s_fomerIndex becomes
						// INDEX_NOTHING, so no panel plays OUT.
						if (s_currentRectTransform == null || Math.Abs(-s_candidateRectTransform.localPosition.x - m_scrollRectTransform.localPosition.x) < Math.Abs(-s_currentRectTransform.localPosition.x - m_scrollRectTransform.localPosition.x))
						{
							s_fomerIndex = s_currentIndex;
							s_currentIndex = s_candidateIndex;
							s_currentRectTransform = s_candidateRectTransform;

							s_requestCurrent = true;
						}
					}
				}
				
				s_candidateIndex = PanelButton.INDEX_NOTHING;
				s_candidateRectTransform = null;
			}
			
			// Each panel checks these flags in its own LateUpdate, and only the panel whose index
			// matches fires the trigger and clears the flag.
			if (s_fomerIndex != PanelButton.INDEX_NOTHING && s_fomerIndex == m_Index)
			{
				eEffectAnimator.SetTrigger(ANIME_OUT);
				s_fomerIndex = PanelButton.INDEX_NOTHING;
			}
			
			if (s_requestCurrent && s_currentIndex == m_Index)
			{
				eEffectAnimator.SetTrigger(ANIME_IN);
				s_requestCurrent = false;
			}
		}
		
		/// <summary>
		/// Acts only when enabled is false. The prior mLocked values are saved for Unlock, so a
		/// second Lock before Unlock saves true and Unlock then leaves the controls locked.
		/// </summary>
		public virtual void Lock(bool enabled = false)
		{
			if (!enabled)
			{
				if (eLockButton != null)
				{
					m_lockedButton = eLockButton.mLocked;
					eLockButton.mLocked = true;
				}
				
				if (eLockThemeImage != null)
				{
					m_lockedTheme = eLockThemeImage.mLocked;
					eLockThemeImage.mLocked = true;
				}
				
				if (eLockImage != null)
				{
					eLockImage.gameObject.SetActive(true);
				}
			}
		}

		public virtual void Unlock()
		{
			if (eLockButton != null)
			{
				eLockButton.mLocked = m_lockedButton;
			}
			
			if (eLockThemeImage != null)
			{
				eLockThemeImage.mLocked = m_lockedTheme;
			}

			if (eLockImage != null)
			{
				eLockImage.gameObject.SetActive(false);
			}
		}
		
		public virtual void SetActiveTapIcon(bool flag)
		{
			if (eTapIcon != null) eTapIcon.SetActive(flag);
		}

		public virtual void ClickScoutButton()
		{
			ScoutTop sceneTop = eScoutScene.GetScoutTop();
			if (sceneTop != null)
			{
				sceneTop.ClickScoutButton(m_Index);
			}
			sceneTop = null;
		}
		
		public virtual void ClickDetailButton()
		{
			ScoutTop sceneTop = eScoutScene.GetScoutTop();
			if (sceneTop != null)
			{
				sceneTop.ClickDetailButton(m_Index);
			}
			sceneTop = null;
		}
		
		public virtual void ClickHistoriesButton()
		{
			ScoutTop sceneTop = eScoutScene.GetScoutTop();
			if (sceneTop != null)
			{
				sceneTop.ClickHistoriesButton();
			}
			sceneTop = null;
		}
		
		/// <summary>
		/// Both rect references are dropped here, and Init fetches them again.
		/// </summary>
		protected virtual void clear()
		{
			if (eThemeImage != null)
			{
				eThemeImage.texture = null;
			}

			if (eTextScoutTitle != null)
			{
				eTextScoutTitle.text = string.Empty;
			}
			
			m_rectTransform = null;
			m_scrollRectTransform = null;
		}
	}
}
