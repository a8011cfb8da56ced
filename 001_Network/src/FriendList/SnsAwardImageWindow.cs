/*
 * Fills one reward slot tied to a friend count. SetSnsAwardItemData picks a layout from the
 * award's target_type: either footballer data looked up by a substituted id, or an item with its
 * name and count. It then sets the received check mark and the friend-count text. Every UI
 * reference is optional and is skipped when unassigned. Icon textures can also be swapped from
 * outside through the RawImage getter and setter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FriendList {
	public class SnsAwardImageWindow : MonoBehaviour {
		public GameObject e_ItemIcon;
		public Text e_TextItemName;
		public Text e_TextItemNameSub;
		public GameObject e_ItemGetCheck;
		public Text e_TextItemHuman;
		public GameObject e_Position;
		public GameObject e_RareStar;

		private CanvasFriend m_canvasFriend;

		/// <summary>
		/// Only the first canvas passed in is kept; later calls are ignored.
		/// </summary>
		public void SetCanvasFriend(CanvasFriend canvas_friend) {
			if (m_canvasFriend == null) {
				m_canvasFriend = canvas_friend;
			}
		}

		public void DestroyTexture() {
			GameCommonManager.ImageDestroy(e_ItemIcon);
		}

		public void SetSnsAwardItemData(AwardItem sDat, int friend_count, bool flag) {
			updateSnsAwardDisp(sDat, friend_count, flag);
		}

		private void updateSnsAwardDisp(AwardItem sDat, int friend_count, bool flag) {
			// Target types other than 1 to 5 match no case, so only the check mark and friend
			// count below are updated.
			switch (sDat.target_type) {
			case 1://SnsAwardItemTypeCode.FOOTBALLER:
			case 3://SnsAwardItemTypeCode.NON_PLAYER:
				{
					CommonFootballerData footballerData = null;
					// The target value is mapped through SubstituteItemDataManager before the
					// footballer lookup. A failed lookup hides position and rarity and clears the
					// sub text.
					int playerId = SubstituteItemDataManager.Substitute(sDat.target_value, true);

					// プレイヤーデータの取得
					footballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(playerId);

					// 画像取得
					if (e_ItemIcon != null && footballerData != null) {
						GameCommonManager.SetNationalityImage(e_ItemIcon, footballerData.nationality_id);

					}

					// ポジション
					if (e_Position != null) {
						if (footballerData != null) {
							GameCommonManager.SetPositionImage(e_Position, footballerData.position_id);
							e_Position.SetActive(true);
						}
						else {
							e_Position.SetActive(false);
						}
					}

					// レアリティ
					if (e_RareStar != null) {
						if (footballerData != null) {
							GameCommonManager.SetRareStarImage(e_RareStar, footballerData.rarity_id);
							e_RareStar.SetActive(true);
						}
						else {
							e_RareStar.SetActive(false);
						}
					}

					if (e_TextItemName != null) {
						// The footballer layout shows its text only in the sub label, formatted
						// from name and playing_year.
						e_TextItemName.gameObject.SetActive(false);
					}


					// プレイヤー名称設定
					if (e_TextItemNameSub != null) {
						if (footballerData != null) {
							e_TextItemNameSub.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), footballerData.name, footballerData.playing_year);
						}
						else {
							e_TextItemNameSub.text = null;
						}
					}
				}
				break;
			case 2://SnsAwardItemTypeCode.ITEM:
			case 4://SnsAwardItemTypeCode.CARD_TICKET:
			case 5://SnsAwardItemTypeCode.GALAXY_MONEY:
				if (e_Position != null) {
					e_Position.SetActive(false);
				}
				if (e_RareStar != null) {
					e_RareStar.SetActive(false);
				}

				// 画像取得
				if (e_ItemIcon != null) {
					// SetItemImage's result decides whether the icon's RawImage is drawn; if there
					// is no RawImage, the whole icon object is hidden.
					bool isItemType = GameCommonManager.SetItemImage(e_ItemIcon, sDat.target_value);

					RawImage rawImage = e_ItemIcon.GetComponent<RawImage>();
					if (rawImage != null) {
						rawImage.enabled = isItemType;
					}
					else {
						e_ItemIcon.SetActive(false);
					}
				}

				// 名称設定
				if (e_TextItemName != null) {
					e_TextItemName.text = GameCommonManager.GetItemName(sDat.target_value);
				}

				// 個数
				if (e_TextItemNameSub != null) {
					// A cnt of 3 shows as "x 3".
					e_TextItemNameSub.text = "x " + sDat.cnt;
				}
				break;
			}

			// 受け取り済みの表示かどうか
			if (e_ItemGetCheck != null) {
				if (flag == true) {
					e_ItemGetCheck.SetActive(true);
				}
				else {
					e_ItemGetCheck.SetActive(false);
				}
			}

			// 友達人数表示
			if (e_TextItemHuman != null) {
				e_TextItemHuman.text = StringUtility.Format(TextDataManager.Change("MSG_SNS_FRIEND_HCOUNT"), friend_count);
			}
		}

		/// <summary>
		/// Expects e_ItemIcon to be assigned; returns null when the icon has no RawImage.
		/// </summary>
		public RawImage SnsAwardItemIconComponentGet() {
			RawImage rawImage;
			rawImage = e_ItemIcon.GetComponent<RawImage>();
			return rawImage;
		}

		public void SnsAwardItemIconComponentSet(WWW _sns_www, RawImage _rawImage) {
			_rawImage.texture = _sns_www.textureNonReadable;
		}

		private Texture loadItemTexture(ItemData data) {
			Texture tex = null;

			// Falls back to LoadTexture when the item has no icon.
			tex = data.LoadIcon();
			if (tex == null) {
				tex = data.LoadTexture();
			}

			return tex;
		}

		private void getItemTexture(GameObject obj, int itemid) {
			Texture tex = null;
			ItemData Item_DataBase = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(itemid);
			if (Item_DataBase != null) {
				tex = Item_DataBase.LoadIcon();
			}

			RawImage rawImage = obj.GetComponent<RawImage>();
			if (rawImage != null) {
				// A missing item or icon disables the image rather than drawing with the old
				// texture.
				rawImage.enabled = tex != null;
				if (tex != null) {
					// The previous texture's anisotropic level is carried over to the new texture,
					// or 0 is used when there was no previous texture.
					int anisoLevel = 0;
					if (rawImage.texture != null) {
						anisoLevel = rawImage.texture.anisoLevel;
					}
					rawImage.texture = tex;
					rawImage.texture.anisoLevel = anisoLevel;
				}
			}
		}
	}
}
