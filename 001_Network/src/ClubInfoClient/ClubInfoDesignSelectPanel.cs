/*
 * Drives one option tile in the emblem, uniform or assistant picker. Init records the owning
 * window and the tile's index, looks up the item, and fills in its picture and caption by
 * category. OnClick_Panel later hands that index back to the window's Select. The window sets the
 * tile's highlight through Select, which switches the selection frame and the telop independently.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ClubInfoClient
{
	/// <summary>
	/// エンブレム・ユニフォーム選択肢パネル
	/// </summary>
	public class ClubInfoDesignSelectPanel : MonoBehaviour
	{
		/// <summary>
		/// 選択肢のタイトルテキスト
		/// </summary>
		public Text				eText						= null;
		/// <summary>
		/// 選択肢の選択中画像
		/// </summary>
		public Image			eSelect						= null;

		/// <summary>
		/// 選択肢のエンブレム画像
		/// </summary>
		public RawImage		eItemImage = null;

		/// <summary>
		/// 選択肢のアシスタント画像
		/// </summary>
		public RawImage		eSecretaryImage				= null;

		/// <summary>選択中のテロップ画像</summary>
		public Image		eTelop						= null;


		/// <summary>
		/// 親の画面
		/// </summary>
		private ClubInfoDesignSelectWindow	m_window	= null;

		/// <summary>
		/// 管理されているインデックス番号
		/// </summary>
		private int				m_index						= -1;


		protected virtual void OnDestroy()
		{
			// アシスタント読み込んでいるかもしれないので、返す
			if (eSecretaryImage != null)
			{
				// Drops the reference to the assistant texture that Init may have assigned;
				// nothing is unloaded here.
				eSecretaryImage.texture	= null;
			}
		}

		/// <summary>
		/// 選択時
		/// </summary>
		public void OnClick_Panel()
		{
			// Before Init runs, m_window is null, so a click on an uninitialised tile does
			// nothing, not even the sound.
			if (m_window != null)
			{
				Sound.PlayDecideSE();
				m_window.Select(m_index);
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public void Init(ClubInfoDesignSelectWindow window, int id, int item_id, bool selected = false)
		{
			m_window			= window;
			m_index				= id;

			// If no item matches item_id, the images and caption are left as they were and only
			// the selection visuals below are set.
			ItemData data		= DataBase.ManagerBase<ItemDataManager, ItemData>.Get(item_id);
			if ( data != null )
			{
				string itemName		= string.Empty;

				if ( data.category == ItemCategoryId.ASSISTANT )
				{
					// アイテム（エンブレム、ユニフォーム）の画像を非表示にする
					if(eItemImage != null)
					{
						eItemImage.gameObject.SetActive(false);
					}

					if ( eSecretaryImage != null )
					{
						eSecretaryImage.gameObject.SetActive(true);
						
						AssistantData secretaryData = AssistantDataManager.GetFromItemId(data.id);

						if(secretaryData != null)
						{
							// A nonzero asset bundle number loads the texture through
							// AssistantDataManager; zero loads it from the Resources folder by the
							// assistant's image name.
							if(secretaryData.assetbundle_no != 0)
							{
								eSecretaryImage.texture = AssistantDataManager.GetTextureFromItemId(data.id);
							}
							else
							{
								eSecretaryImage.texture = Resources.Load<Texture>(AssistantImage.RES_FOLDER + secretaryData.image);
							}
						}
					}

					itemName			= string.Format(TextDataManager.Change("MSG_CLUBINFO_T_SECRETARYNAME"), data.name);
				}
				else
				{
					if(eSecretaryImage != null)
					{
						eSecretaryImage.gameObject.SetActive(false);
					}

					if ( eItemImage != null )
					{
						eItemImage.gameObject.SetActive(true);
						eItemImage.texture	= (Texture) data.LoadIcon();
						// Turns the RawImage off when no icon could be loaded, so it is not drawn
						// without a texture.
						eItemImage.enabled	= eItemImage.texture != null;
					}

					// Any item that is neither an assistant nor an emblem gets the uniform
					// caption.
					if (data.category == ItemCategoryId.EMBLEM)	
					{
						itemName = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_EMBLEMNAME"), data.name);
					}
					else
					{
						itemName = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_UNIFORMNAME"), data.name);
					}
				}

				eText.text			= itemName;

			}

			// At Init the frame and the telop go on or off together; Select can set them apart.
			eSelect.gameObject.SetActive(selected);
			eTelop.gameObject.SetActive(selected);
			
		}

		/// <summary>
		/// 選択時の状態の変更
		/// </summary>
		public void Select(bool selecting = false, bool selected = false)
		{
			eSelect.gameObject.SetActive(selecting);
			eTelop.gameObject.SetActive(selected);
		}
	}
}
