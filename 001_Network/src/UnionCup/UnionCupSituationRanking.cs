/*
 * Builds the member ranking list for a guild cup result. It resets the grid, sets the column
 * titles and shows a no-record message by default. It then sorts the result's members and adds one
 * UnionCupMemberPanel per ranked member to the scroll grid. The first ranked member switches the
 * view from the message to the record area. Finally, the scrollbar is shown only when the grid
 * content is taller than the scroll view.
 */
using A;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnionCup
{
	public class UnionCupSituationRanking : MonoBehaviour
	{
		// 編成中
		// 「ランク」の文言
		public Text eRankingTitleText;

		// 編成中
		// 「クラブ名」の文言
		public Text eClubNameTitleText;

		// 編成中
		// 「獲得ポイント」の文言
		public Text eAcquisitionTitleText;

		// 編成中
		// 「補正値」の文言
		public Text eCorrectionTitleText;

		// 編成中
		// 戦績を含むオブジェクト
		public GameObject eRecoad;

		// 編成中
		// 戦績をスクロールするオブジェクト
		public ScrollRect eScrollRect;

		// 編成中
		// スクロール中身
		public GridLayoutGroup eLayout;

		// 編成中
		// スクロールバー
		public Scrollbar eScrollbar;

		// 編成中
		// 未加入またはグループ戦不参加「連合戦記録はありません」文言
		public Text eNotRecoadText;

		/// <summary>
		/// 親クラス参照
		/// </summary>
		public UnionCupSituation eUnionCupSituation;

		// 編成中
		// ランキング表
		public GameObject eUnionCupMemberPanelPrefab;

		// 編成中
		// ギルドカップメンバータッチ対応グリッド
		public ScrollGridViewControl eGridView;

		/// <summary>
		/// history only picks which no-record message key is used. schedule_id is passed on to each
		/// panel for its correction value.
		/// </summary>
		public void Init(GuildCupResult result, int schedule_id, bool history)
		{
			//---初期化 - とりあえず残しておく---//
			clear();

			// Localize
			localize();

			if (eRecoad != null)
			{
				eRecoad.SetActive(false);
			}

			if (eNotRecoadText != null)
			{
				eNotRecoadText.gameObject.SetActive(true);

				string localize_text_str = history == true ? "MSG_GUILD_T_NO_JOIN_GAME" : "MSG_GUILD_T_NO_GAMEPLAY_DATA";
				eNotRecoadText.text = TextDataManager.Change(localize_text_str);
			}

			// ギルドポイントランキングを渡す
			if (result != null && result.guild_cup_members != null)
			{
				// This is the result's own list, so the Sort below reorders it for the caller as
				// well.
				List<GuildCupMember> guild_members = result.guild_cup_members;

				// ランク順に並び替えて渡す
				guild_members.Sort(new GuildCupMemberToSortAtInGuildRanking());

				// データがあればランキング表示を明示
				// ランキングを設定
				for (int i = 0; i < guild_members.Count; ++i)
				{
					// Members without an in-guild rank get no panel. If none has a rank, the
					// no-record message stays visible.
					if (guild_members[i] != null &&
						guild_members[i].in_guild_ranking != null)
					{
						if (eRecoad != null)
						{
							eRecoad.SetActive(true);
						}

						if (eNotRecoadText != null)
						{
							eNotRecoadText.gameObject.SetActive(false);
						}

						//---8月27日仕様追加---//
						if (eGridView != null)
						{
							// 生成
							GameObject go = Instantiate(eUnionCupMemberPanelPrefab);
							if (go != null)
							{
								UnionCupMemberPanel member_panel = go.GetComponent<UnionCupMemberPanel>();
								if (member_panel != null)
								{
									// Init runs before AddObject, so the panel's transform reset
									// and data are in place when the grid takes it.
									member_panel.Init(guild_members[i], schedule_id);
									eGridView.AddObject(member_panel.gameObject);
								}
							}
						}

					}
				}

				//---7月15日以前の仕様---//
				// 表示する個数が多い状態でスクロールバーがなかったらスクロールバーがあるものとして扱う
				if (eScrollbar != null && eScrollRect != null && eLayout != null)
				{
					RectTransform rect_transform = eScrollRect.GetComponent<RectTransform>();
					RectTransform grid_layout = eLayout.GetComponent<RectTransform>();
					if (rect_transform != null && grid_layout != null)
					{
						// Heights are compared. For example, a 400-high view with 600-high content
						// shows the scrollbar, while equal heights hide it.
						eScrollbar.gameObject.SetActive(rect_transform.sizeDelta.y < grid_layout.sizeDelta.y ? true : false);
					}
				}
			}
		}

		/// <summary>
		/// データ初期化
		/// </summary>
		private void clear()
		{
			// ---二度目のバグ対応---//
			if (eGridView != null)
			{
				// Reset runs before any new panel is added, so each Init starts from the grid's
				// reset state.
				eGridView.Reset();
			}
		}

		/// <summary>
		/// 文言設定
		/// </summary>
		private void localize()
		{
			if (eRankingTitleText != null)
			{
				eRankingTitleText.text = TextDataManager.Change("MSG_COMMON_T_RANK");
			}

			if (eClubNameTitleText != null)
			{
				eClubNameTitleText.text = TextDataManager.Change("MSG_COMMON_T_NAME");
			}

			if (eAcquisitionTitleText != null)
			{
				eAcquisitionTitleText.text = TextDataManager.Change("MSG_COMMON_T_POINT");
			}

			if (eCorrectionTitleText != null)
			{
				eCorrectionTitleText.text = TextDataManager.Change("MSG_COMMON_T_REVISIONSCORE");
			}
		}
	}
}
