/*
 * Shows one footballer as a labelled card. Init fills the position, rarity, speciality, name and
 * level widgets from an OwnedFootballerData. It then instantiates a player panel from a template,
 * parents it under ePlayer, and gives its PlayerPanel a CupHelper built from that footballer plus
 * a copy of the current user's own profile. ClickPlayerPanel reads the player back from that
 * PlayerPanel to open a profile window, and the getters expose the panel and its helper. OnDestroy
 * clears the widgets, finalizes the PlayerPanel and PlayerFacePanel components and destroys the
 * instantiated copy.
 */
using Network.ProductApi.Data;
using UnityEngine;
using UnityEngine.UI;

namespace RentalPlayerSetting
{
	/// <summary>
	/// ラベルのある選手情報パネルのセッティング
	/// </summary>
	public class HelperPanel : MonoBehaviour
	{
		#region Field

		/// <summary>
		/// Rental settings handed to the spawned PlayerPanel; its mExclusion flag blocks a second
		/// profile window while one is open.
		/// </summary>
		public RentalPlayer				eRentalPlayer			= null;
		public RawImage					ePosition				= null;
		public RawImage					eRarity					= null;
		public RawImage 				eSpeciality				= null;		//レア特長
		public Text						eName					= null;
		public Text 					eLevel					= null;
		public GameObject				ePlayer					= null;
		public Image					eDisable				= null;
		/// <summary>
		/// Template that Init only uses as an Instantiate source; the copy is kept in m_panel.
		/// </summary>
		public GameObject				eRentalPlayerPanel 		= null;
		
		/// <summary>
		/// The instance created by Init and owned by this component; OnDestroy destroys it.
		/// </summary>
		private GameObject				m_panel 				= null;
		private PlayerFacePanel			m_face_panel			= null;
		private PlayerPanel				m_player_panel			= null;				//プレイヤーパネル

		/// <summary>
		/// Passed to ProfileWindow.Init on click; it stays RENTAL because nothing in this class
		/// assigns it.
		/// </summary>
		private ProfileWindow.Type		m_profileType			= ProfileWindow.Type.RENTAL;	//プロフィールカットイン種類

		#endregion

		#region MonoBehaviour functions

		void OnApplicationQuit()
		{
			// Destroying the component on quit runs OnDestroy, so the spawned panel and its
			// components get finalized.
			Destroy(this);
		}

		/// <summary>
		/// 破棄
		/// </summary>
		void OnDestroy()
		{
			if (null != ePosition)
			{
				ePosition.texture	= null;
			}

			if (null != eRarity)
			{
				eRarity.texture		= null;
			}

			if (null != eSpeciality)
			{
				eSpeciality.texture	= null;
			}

			if (null != eName)
			{
				eName.text			= string.Empty;
			}

			if (null != eLevel)
			{
				eLevel.text			= string.Empty;
			}

			if (null != m_player_panel)
			{
				// Both components are finalized before m_panel is destroyed, while their
				// GameObject still exists.
				m_player_panel.finalize();
				m_player_panel		= null;
			}

			if (null != m_face_panel)
			{
				m_face_panel.finalize();
				m_face_panel		= null;
			}

			if (null != m_panel)
			{
				Destroy(m_panel);
				m_panel				= null;
			}
		}
		#endregion

		#region Method

		/// <summary>
		/// 選手情報のタッチイベント
		/// </summary>
		public void ClickPlayerPanel()
		{
			// While a profile window is open the click is ignored entirely, including the decide
			// sound.
			if (eRentalPlayer.mExclusion == true) return;

			// mExclusion is set only when a window is actually opened, so it is always
			// cleared again by the close callback.
			if (m_player_panel != null)
			{
				Player player = m_player_panel.GetPlayer();
				if (player != null)
				{
					eRentalPlayer.mExclusion		= true;
					ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();
					// The close callback clears the flag and deletes the window, so a later click
					// can open another one.
					profileWindow.Init(player, (_player) =>
					{
						eRentalPlayer.mExclusion			= false;

						ProfileWindow.DeleteProfileWindow(profileWindow);
					}, m_profileType);
				}
			}

			// The sound plays even when no window opens because the panel or its player is
			// missing.
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 各フィールド表示更新
		/// </summary>
		public void Init(int index,OwnedFootballerData footballer)
		{
			//選手情報を表示
			if (footballer != null)
			{
				//選手データ
				if (footballer.pcData != null)
				{
					this.gameObject.name	= footballer.pcData.name;

					//ポジション
					if (ePosition != null)
					{
						GameCommonManager.SetPositionImage(ePosition.gameObject, footballer.pcData.position_id);
					}
					
					//星の数とレアの種類 ※Image共通のレアリティ＆星情報作成機能にて作成
					if (eRarity != null)
					{
						GameCommonManager.SetRareStarImage(eRarity.gameObject, footballer.pcData.rarity_id);
					}

					//レアの種類
					if (eSpeciality != null)
					{
						//クサいけど無いときはfalse返してくれるので、アクティブに。
						eSpeciality.gameObject.SetActive(GameCommonManager.SetRarityShortImage(eSpeciality.gameObject, footballer.pcData.other_pc_footballers_specialty_id));
					}

					//選手名
					if (eName != null)
					{
						eName.text = string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballer.pcData.name, footballer.pcData.playing_year);
					}
				}

				//選手レベルセット
				if (eLevel != null)
				{
					// The level text is written even when pcData is null, since it reads only
					// footballer.level.
					eLevel.text = string.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), footballer.level.ToString());
				}

				// Each call instantiates a fresh copy of the template, and the reference is kept
				// for OnDestroy.
				m_panel = MonoBehaviour.Instantiate(eRentalPlayerPanel);
				if (m_panel != null)
				{
					// Names the clone after the player only when pcData is present, as above.
					if (footballer.pcData != null)
					{
						m_panel.name	= footballer.pcData.name;
					}

					//プレイヤーパネル処理
					var comp	= m_panel.GetComponent<PlayerPanel>();
					if (comp != null)
					{
						//レンタル用の設定を送る
						comp.SetRentalPlayer(eRentalPlayer, false);
						// Index and helper are assigned before UpdateParam, so that refresh sees
						// them.
						comp.m_Index			= index;
						comp.m_Helper			= getCupHelper(footballer);
						comp.UpdateParam();

						m_player_panel			= comp;
					}

					//親にくっつける
					m_panel.transform.SetParent(ePlayer.transform, false);

					//PlayerFacePanel
					m_face_panel		= m_panel.GetComponent<PlayerFacePanel>() as PlayerFacePanel;
					if (null != m_face_panel)
					{
						// The face panel is given the Player that the PlayerPanel exposes as
						// mPlayer after its setup above.
						m_face_panel.SetPlayer(comp.mPlayer,
												PlayerPanelBase.Category.ScrollList,
												true);
					}

					//座標移動
					m_panel.GetComponent<RectTransform>().localPosition = new Vector3(64f, 64f);
				}
			}
		}

		/// <summary>
		/// PlayerPanelを取得
		/// </summary>
		public PlayerPanel GetPlayerPanel()
		{
			// Null until Init has created and configured the PlayerPanel.
			return m_player_panel;
		}

		/// <summary>
		/// CupHelper取得
		/// </summary>
		public CupHelper GetHelper()
		{
			// Needs Init to have run first: m_player_panel is null before that.
			return m_player_panel.m_Helper;
		}

		/// <summary>
		/// OwnedFootballer取得
		/// </summary>
		public OwnedFootballerData GetFootballer()
		{
			// Returns the same OwnedFootballerData object that Init received, reached through the
			// helper.
			return m_player_panel.m_Helper.user_footballer;
		}

		/// <summary>
		/// CupHelper取得
		/// </summary>
		/// <param name="footballer"></param>
		/// <returns></returns>
		private CupHelper getCupHelper(OwnedFootballerData footballer)
		{
			// The helper pairs the footballer with the local user's own profile and marks it as a
			// Pc footballer; footballer must be non-null, which Init checks before calling this.
			CupHelper helper				= new CupHelper();

			helper.other_user				= getOtherUser();
			helper.cup_result				= null;				//カップでは使用しない
			helper.user_footballer			= footballer;
			helper.footballer_type			= OwnedFootballerType.Pc;
			helper.footballer_id			= footballer.footballer_id;
			return helper;
		}

		/// <summary>
		/// OtherUser取得
		/// </summary>
		/// <returns></returns>
		private OtherUser getOtherUser()
		{
			//ユーザ情報取得
			OtherUser otherUser		= new OtherUser();
			// Each field is copied from the current user data into a new OtherUser. Both uniform
			// sets get newly created FieldUniformItems and KeeperUniformItems containers, so the
			// helper does not hold the user data's own containers.
			UserData tUserData		= GameStateManager.mUserData.mValue;
			otherUser.user_id		= tUserData.user_id;
			otherUser.division_id	= tUserData.division_id;
			otherUser.emblem_item_id
									= (int)tUserData.emblem_item_id;
			otherUser.club_name		= tUserData.club_name;
			otherUser.short_club_name
									= tUserData.short_club_name;
			otherUser.level			= tUserData.level;
			otherUser.nationality_id
									= (int)tUserData.nationality_id;
			otherUser.hometown_id	= tUserData.hometown_id;
			otherUser.club_phrase_id
									= (int)tUserData.club_phrase_id;
			otherUser.nickname_id	= (int)tUserData.nickname_id;
			otherUser.field_uniform_items
				= new FieldUniformItems();
			otherUser.field_uniform_items.shirt_item_id
				= tUserData.field_uniform_items.shirt_item_id;
			otherUser.field_uniform_items.pants_item_id
				= tUserData.field_uniform_items.pants_item_id;
			otherUser.field_uniform_items.socks_item_id
				= tUserData.field_uniform_items.socks_item_id;
			otherUser.field_uniform_items.shoes_item_id
				= tUserData.field_uniform_items.shoes_item_id;
			otherUser.field_uniform_items.gloves_item_id
				= tUserData.field_uniform_items.gloves_item_id;
			otherUser.keeper_uniform_items
				= new KeeperUniformItems();
			otherUser.keeper_uniform_items.shirt_item_id
				= tUserData.keeper_uniform_items.shirt_item_id;
			otherUser.keeper_uniform_items.pants_item_id
				= tUserData.keeper_uniform_items.pants_item_id;
			otherUser.keeper_uniform_items.socks_item_id
				= tUserData.keeper_uniform_items.socks_item_id;
			otherUser.keeper_uniform_items.shoes_item_id
				= tUserData.keeper_uniform_items.shoes_item_id;
			otherUser.keeper_uniform_items.gloves_item_id
				= tUserData.keeper_uniform_items.gloves_item_id;
			otherUser.friend_count	= tUserData.friend_count;
			otherUser.friend_inviting_count
									= tUserData.friend_inviting_count;
			otherUser.friend_invited_count
									= tUserData.friend_invited_count;
			otherUser.tutorial_status
									= tUserData.tutorial_status;
			return otherUser;
		}

		/// <summary>
		/// 選手レアリティの画像を変更する
		/// </summary>
		public void ImageRefresh()
		{
			// Does nothing before Init has created the player panel.
			if (m_player_panel != null)
			{
				m_player_panel.ImageRefresh();
			}
		}
		#endregion
	}
}
