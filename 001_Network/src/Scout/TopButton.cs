/*
 * Fills a top-level scout panel from a schedule and its step data: theme texture, title, a notice
 * badge, a count badge and cost slots, and it returns the panel width when a texture is given.
 * Init clears previous content and runs the base setup before setting anything. It also records
 * each badge's visibility and each lock flag, so Unlock can put them back after Lock hides them.
 * Cost slots are filled in order, a ticket slot first and a currency slot second, and any slot
 * left over is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	public class TopButton : PanelButton
	{
		private readonly int SCOUT_STEP_1 = 1;
		private readonly int SCOUT_STEP_2 = 2;

		public GameObject eObjectNotice;
		public Text eTextNotice;
		
		public GameObject eObjectNumber;
		public Text eTextNumber;
		
		public GameObject[] eObjectCost;
		public RawImage[] eImageCostIcon;
		public Text[] eTextCostValue;
		public Text eTextCostOr;
		
		private bool m_noticeBadge = false;
		private bool m_numberBadge = false;
		private bool m_infoButton = false;
		private bool m_lockButton = false;
		private bool m_lockThemeImage = false;
		
		public override void SetActive(bool active)
		{
			base.SetActive(active);
			
			if (!active)
			{
				clear();
			}
		}
		
		/// <summary>
		/// Returns 0 when schedule or step is null or no texture is given, and the panel's
		/// sizeDelta.x otherwise; the null case returns after clear and base.Init, so the panel
		/// stays blank.
		/// </summary>
		public float Init(int index, ref GachaSchedulesData schedule, ref GachaStepsData step, ref Texture texture, int count)
		{
			clear();
			base.Init();

			float width = 0.0f;
			
			if (schedule == null || step == null)
			{
				return width;
			}
			
			m_Index = index;

			// スケジュールを参照し表示を制御する

			if (texture != null)
			{
				if (eThemeImage != null)
				{
					eThemeImage.texture = texture;
				}

				if (eRectTransform != null)
				{
					width = eRectTransform.sizeDelta.x;
				}
			}
			
			if (eTextNotice != null && eObjectNotice != null)
			{
				// When neither step badge text nor a weight-up campaign applies, the badge text is
				// emptied and the badge hidden.
				if (step.badge_text != null && step.badge_text.Length > 0)
				{
					// スケジューラからもらったバッチ表示が優先
					eTextNotice.text = step.badge_text;
					setEnableNoticeBadge();
				}
				else
				{
					if (CampaignSchedulesDataManager.IsGachaWeightUp(schedule.id))
					{
						// WeightUpならそうだと言っている
						eTextNotice.text = TextDataManager.Change("MSG_SCOUT_MENU_T_002");
						setEnableNoticeBadge();
					}
					else
					{
						eTextNotice.text = string.Empty;
						setDisableNoticeBadge();
					}
				}
			}

			if (eTextNumber != null)
			{
				eTextNumber.text = count.ToString();
			}

			// The count badge shows only for count > 0, and its state is recorded so Unlock can
			// restore it.
			if (eObjectNumber != null)
			{
				eObjectNumber.SetActive(count > 0);

				m_numberBadge = eObjectNumber.activeSelf;
			}
			
			// The lock flags recorded here are always false, and Unlock applies them after the
			// base restore, so they override what base.Lock saved.
			if (eLockButton != null)
			{
				eLockButton.mLocked = false;
				m_lockButton = eLockButton.mLocked;
			}

			if (eLockThemeImage != null)
			{
				eLockThemeImage.mLocked = false;
				m_lockThemeImage = eLockThemeImage.mLocked;
			}
			
			if (eTextScoutTitle != null)
			{
				eTextScoutTitle.text = StringUtility.Format( TextDataManager.Change("MSG_GACHAHISTORY_T_10"), schedule.name);
			}

			if (eInfoButton != null)
			{
				eInfoButton.gameObject.SetActive(true);
				m_infoButton = eInfoButton.gameObject.activeSelf;
			}
			
			// ボタンコストの表示を行ってみましょう
			int costCount = 0;

			GachaStepsData stepDataFirst = GachaStepsDataManager.GetGachaStepsDataWithGroupId(step.gacha_schedule_id, SCOUT_STEP_1);
			// With step_num 1 both references point to the group 1 step, so first and second costs
			// are equal and setCostInfo takes its single-step branch.
			GachaStepsData stepDataSecond = (schedule.step_num > SCOUT_STEP_1) ? GachaStepsDataManager.GetGachaStepsDataWithGroupId(step.gacha_schedule_id, SCOUT_STEP_2) : stepDataFirst;
			
			if (stepDataFirst != null && stepDataSecond != null)
			{
				// Example: a schedule with a ticket category and a game-point cost fills slot 0
				// with tickets and slot 1 with game points.
				if (schedule.ticket_item_category != 0)
				{
					ItemData itemData = ScoutScene.GetCostItemData(schedule.ticket_item_category);
					setCostInfo(costCount, ref itemData, ref schedule, ref step, stepDataFirst.ticket_value, stepDataSecond.ticket_value);
					itemData = null;
					costCount++;
				}

				// ガシャスケジュールのコストセットに合わせてアイコンを変更する
				if (schedule.cost_type != ScoutScene.CostTypeTicket)
				{
					// チケット以外ならなにかのコスト
					ItemData itemData = null;
					if (schedule.cost_type == ScoutScene.CostTypeGamePoint) itemData = ScoutScene.GetCostItemData(ScoutScene.ItemCategoryGamePoint);
					else if (schedule.cost_type == ScoutScene.CostTypeMoney) itemData = ScoutScene.GetCostItemData(ScoutScene.ItemCategoryTollMoney);
					else if (schedule.cost_type == ScoutScene.CostTypeMedal) itemData = ScoutScene.GetCostItemData(ScoutScene.ItemCategoryMedal);
					setCostInfo(costCount, ref itemData, ref schedule, ref step, stepDataFirst.cost_value, stepDataSecond.cost_value);
					itemData = null;
					costCount++;
				}
			}
			stepDataFirst = null;
			stepDataSecond = null;
			
			// 使用しないコスト表示は非表示にする
			if (eObjectCost != null)
			{
				// costCount continues from the slots already filled, so only the remaining ones
				// are hidden; with no step data every slot is hidden.
				for (; costCount < eObjectCost.Length; costCount++)
				{
					if (eObjectCost[costCount] != null)
					{
						eObjectCost[costCount].SetActive(false);
					}
				}
			}

			// どちらか、のテキスト
			if (eTextCostOr != null)
			{
				eTextCostOr.text = TextDataManager.Change("MSG_GACHAMENU_T_ICON_04");
			}
			
			return width;
		}

		private void setCostInfo(int index, ref ItemData item_data, ref GachaSchedulesData schedule, ref GachaStepsData step, int first_cost, int second_cost)
		{
			if (item_data != null && schedule != null && step != null)
			{
				if (eObjectCost != null && index < eObjectCost.Length && eObjectCost[index] != null)
				{
					eObjectCost[index].SetActive(true);
				}

				// 通貨アイコンを設定する
				if (eImageCostIcon[index] != null)
				{
					eImageCostIcon[index].texture = item_data.LoadIcon();
				}
				
				if (eTextCostValue[index] != null)
				{
					// Example: step_num 3, step.step 1, first 100, second 300 uses the discount
					// format with 300, 100, 100. At step 2 or later, or when the costs match, the
					// second cost is shown, and a single-step schedule shows the first cost.
					if (schedule.step_num > SCOUT_STEP_1 && step.step < SCOUT_STEP_2 && first_cost != second_cost)
					{
						// ステップアップガチャの初回で次ステップと費用が異なれば取り消し線付きで表示する
						eTextCostValue[index].text = StringUtility.Format(TextDataManager.Change("MSG_GACHAMENU_T_ICON_03_DISCOUNT"), second_cost.ToString(), first_cost.ToString(), first_cost.ToString());
					}
					else if (schedule.step_num > SCOUT_STEP_1)
					{
						eTextCostValue[index].text = StringUtility.Format(TextDataManager.Change("MSG_GACHAMENU_T_ICON_03"), second_cost.ToString(), second_cost.ToString());
					}
					else
					{
						eTextCostValue[index].text = StringUtility.Format(TextDataManager.Change("MSG_GACHAMENU_T_ICON_03"), first_cost.ToString(), first_cost.ToString());
					}
				}
			}
		}

		/// <summary>
		/// With enabled true the base locks are left alone, but the badges and info button are
		/// still hidden and their states saved.
		/// </summary>
		public override void Lock(bool enabled = false)
		{
			if (!enabled)
			{
				base.Lock(false);
			}
			
			if (eObjectNotice != null)
			{
				m_noticeBadge = eObjectNotice.activeSelf;
				eObjectNotice.SetActive(false);
			}
			
			if (eObjectNumber != null)
			{
				m_numberBadge = eObjectNumber.activeSelf;
				eObjectNumber.SetActive(false);
			}
			
			if (eInfoButton != null)
			{
				m_infoButton = eInfoButton.gameObject.activeSelf;
				eInfoButton.gameObject.SetActive(false);
			}
		}

		public override void Unlock()
		{
			base.Unlock();
			
			if (eLockButton != null)
			{
				eLockButton.mLocked = m_lockButton;
			}
			
			if (eLockThemeImage != null)
			{
				eLockThemeImage.mLocked = m_lockThemeImage;
			}
			
			if (eObjectNotice != null)
			{
				eObjectNotice.SetActive(m_noticeBadge);
			}
			
			if (eObjectNumber != null)
			{
				eObjectNumber.SetActive(m_numberBadge);
			}
			
			if (eInfoButton != null)
			{
				eInfoButton.gameObject.SetActive(m_infoButton);
			}
		}

		/// <summary>
		/// Callers check eObjectNotice for null before calling. Recording activeSelf keeps
		/// m_noticeBadge equal to what Unlock will restore.
		/// </summary>
		private void setEnableNoticeBadge()
		{
			eObjectNotice.SetActive(true);
			
			m_noticeBadge = eObjectNotice.activeSelf;
		}
		
		private void setDisableNoticeBadge()
		{
			eObjectNotice.SetActive(false);
			
			m_noticeBadge = eObjectNotice.activeSelf;
		}

		/// <summary>
		/// Only texts and icon textures are reset here; slot and badge visibility is set again by
		/// the next Init.
		/// </summary>
		protected override void clear()
		{
			base.clear();

			if (eTextNotice != null)
			{
				eTextNotice.text = string.Empty;
			}
			
			if (eTextNumber != null)
			{
				eTextNumber.text = string.Empty;
			}
			
			if (eImageCostIcon != null)
			{
				for (int i = 0; i < eImageCostIcon.Length; i++)
				{
					if (eImageCostIcon[i] != null)
					{
						eImageCostIcon[i].texture = null;
					}
				}
			}
			
			if (eTextCostValue != null)
			{
				for (int i = 0; i < eTextCostValue.Length; i++)
				{
					if (eTextCostValue[i] != null)
					{
						eTextCostValue[i].text = string.Empty;
					}
				}
			}
			
			if (eTextCostOr != null)
			{
				eTextCostOr.text = string.Empty;
			}
		}
	}
}
