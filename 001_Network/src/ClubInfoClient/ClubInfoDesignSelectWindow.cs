/*
 * Runs a selection window where the player picks one owned item for a club design slot: the
 * emblem, the secretary, or one piece of the field or keeper uniform. Init has to run first. It
 * finds where the currently equipped item sits in the given ItemStack list, builds one panel per
 * item through Add, scrolls the row so that item is in view, and copies the user's uniforms into
 * preview copies. Select moves the highlight, swaps the large image and edits the preview uniform.
 * It also raises a flag that Update consumes to rebuild the 3D footballer. ClickOK writes the
 * choice into the shared user data, refreshes the uniforms and sends a save message. On success
 * the callback closes the window through SetActive(false), which destroys the panels and refreshes
 * the top screen's secretary if it changed.
 */
using DataBase;
using Network;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ClubInfoClient
{
    public class ClubInfoDesignSelectWindow : MonoBehaviour
    {
        /// <summary>
        /// The int value of each mode indexes INFO_MSG_ID_TABLE, so the enum order and the table
        /// order must match. INVALID (-1) and NUM only mark the bounds and must never be used as an
        /// index.
        /// </summary>
        public enum Mode
        {
            INVALID = -1,

            EMBLEM = 0,       // エンブレム
            SECRETARY,        // 秘書

            FP_UNIFORM_SHIRT, // フィールドプレーヤーいシャツ
            FP_UNIFORM_PANTS, // フィールドプレーヤーいパンツ
            FP_UNIFORM_SOCKS, // フィールドプレーヤーいストッキング

            GK_UNIFORM_SHIRT, // キーパーいシャツ
            GK_UNIFORM_PANTS, // キーパーいパンツ
            GK_UNIFORM_SOCKS, // キーパーいストッキング

            NUM,
        };

        /// <summary>
        /// Holds one entry per mode from EMBLEM through GK_UNIFORM_SOCKS, read as
        /// INFO_MSG_ID_TABLE[(int)mode] in Init. All six uniform modes share the same info text.
        /// </summary>
        private static readonly string[] INFO_MSG_ID_TABLE = new string[]
        {
            "MSG_CLUBINFO_T_EMBLEMSELECT",            // エンブレム
            "MSG_CLUBINFO_T_SECRETARYSELECT",         // 秘書
            "MSG_CLUBINFO_T_UNIFORMSELECT",           // フィールドプレーヤーいシャツ
            "MSG_CLUBINFO_T_UNIFORMSELECT",           // フィールドプレーヤーいパンツ
            "MSG_CLUBINFO_T_UNIFORMSELECT",           // フィールドプレーヤーいストッキング
            "MSG_CLUBINFO_T_UNIFORMSELECT",           // キーパーいシャツ
            "MSG_CLUBINFO_T_UNIFORMSELECT",           // キーパーいパンツ
            "MSG_CLUBINFO_T_UNIFORMSELECT",           // キーパーいストッキング
        };

        /// <summary>ウインドウ</summary>
        public RawImage eItemImage = null;
        public RawImage ePlayerImage = null;
        public RawImage eSecretaryImage = null;
        public Image eWindowArea = null;
        public Button eBtnOk = null;
        public Button eBtnReset = null;
        public Image eArrowL = null;
        public Image eArrowR = null;
        public ScrollRect eScrollRect = null;
        public GridLayoutGroup eLayout = null;
        public GameObject eItemObject = null;
        /// <summary>
        /// Sets the degrees of avatar yaw per unit of horizontal flick movement. With 0.2, a
        /// 50-unit drag turns the avatar 10 degrees, in the opposite direction to the drag (see
        /// Update).
        /// </summary>
        public float eFlickMagnification = 0.2f;
        public GameObject eBgBlack = null;
        public Scout.Footballer ePreviewFootballer = null;
        public Flick eFlick = null;
        public RectTransform eRectPreviewAvater = null;
        public RectTransform eRectPreviewArea = null;

        public Text eTitleText = null;
        public Text eInfoText = null;
        public Text ePreviewText = null;
        public Text eBtnOkText = null;
        public Text eBtnResetText = null;

        /// <summary>
        /// Holds the slot being edited. It drives which user field is read, written and previewed.
        /// </summary>
        private Mode m_mode = Mode.INVALID;
        /// <summary>
        /// Holds the index in m_itemStack that is highlighted now and will be applied by ClickOK.
        /// It is -1 when nothing is highlighted.
        /// </summary>
        private int m_selecting = -1;
        /// <summary>
        /// Holds the index that was equipped when Init ran, which RESET returns to and which panels
        /// mark as the current item.
        /// </summary>
        private int m_selected = -1;
        /// <summary>
        /// Holds the index of the user's equipped item found by getSelectId. It stays -1 when that
        /// item is not in the list.
        /// </summary>
        private int m_initId = -1;
        /// <summary>
        /// Keeps the panels in creation order, so panel i stands for m_itemStack[i]. The list is
        /// destroyed and nulled when the window closes.
        /// </summary>
        private List<ClubInfoDesignSelectPanel> m_free_item = null;
        private RectTransform m_rect_scrollrect = null;
        private RectTransform m_rect_layout = null;
        private List<ItemStack> m_itemStack = null;
        /// <summary>
        /// Stores a snapshot of the secretary id taken in OnEnable. SetActive(false) compares
        /// against it to decide whether the top screen needs refreshing.
        /// </summary>
        private int m_assistant_item_id = -1;

        /// <summary>
        /// Working copies of the user's uniforms that Select edits for the preview. The real user
        /// data changes only in ClickOK.
        /// </summary>
        private FieldUniformItems m_previewFieldUniform = null;
        private KeeperUniformItems m_previewKeeperUniform = null;
        /// <summary>
        /// Select sets this for uniform modes. Update then rebuilds the preview footballer and
        /// clears it, and ClickOK reads it to mark a uniform change.
        /// </summary>
        private bool m_reset_preview = false;

		// ユニフォームが変更されたかどうかのフラグ
		public bool m_IsUniformChange{get; private set;}
		
		#region UnityEngind
		private void Awake()
		{
			// Only Awake and ClickOK write this flag, and ClickOK only sets it to true. Once a
			// uniform change is confirmed, it stays true for the life of this object, even across
			// reopening the window.
			m_IsUniformChange = false;
		}

        private void OnEnable()
        {
            localize();

            // Records the secretary at the time the window opens, so closing can tell whether OK
            // changed it.
            UserData user = GameStateManager.mUserData.mValue;
            if (user != null)
            {
                m_assistant_item_id = user.assistant_item_id;
            }
        }

        protected virtual void OnDestroy()
        {
            if(eSecretaryImage != null)
            {
                // Drops the reference to the secretary texture that Init or Select loaded, so the
                // image no longer holds it after this object is destroyed.
                eSecretaryImage.texture = null;
            }
        }
        #endregion

        /// <summary>
        /// Shows or hides the window. Hiding also tears down the panels, so the next Init starts
        /// with an empty row.
        /// </summary>
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
            if(!active)
            {
                if(m_free_item != null)
                {
                    for(int i=0;i<m_free_item.Count;i++)
                    {
                        Object.Destroy(m_free_item[i].gameObject);
                    }
                    m_free_item = null;
                }

                UserData user = GameStateManager.mUserData.mValue;
                // These refreshes run only when the secretary id differs from the OnEnable
                // snapshot. Each target is found by scene path and skipped if that object or its
                // component is absent.
                if (user != null && m_assistant_item_id != user.assistant_item_id)
                {   // 秘書が変更された
                    // 顔画像更新
                    GameObject go01 = GameObject.Find("Top/TopMain/Canvas/Secretary/Secretary_00");
                    if (go01 != null)
                    {
                        AssistantImage assistant = go01.GetComponent<AssistantImage>();
                        if (assistant != null)
                        {
                            assistant.SetImage();
                        }
                    }
                    
                    // メッセージ更新
                    GameObject go02 = GameObject.Find("Top/TopMain/Canvas/Secretary");
                    if (go02 != null)
                    {
                        SecretaryManager mgr = go02.GetComponent<SecretaryManager>();
                        if(mgr != null)
                        {
                            mgr.InitMessage();
                        }
                    }
                }

                if(eBgBlack != null)
                {
                    eBgBlack.SetActive(false);
                }
            }
        }

        private void Update()
        {
            // Both rects are null until Init finishes, so the arrows are not updated while a
            // rebuild is under way.
            if (m_rect_scrollrect != null && m_rect_layout != null)
            {
                // Init gives the row a left-center pivot anchored at the viewport center, so
                // localPosition.x is the row's left edge measured from the viewport center.
                Vector3 pos = m_rect_layout.localPosition;
                // The left arrow shows when the row's left edge is past the viewport's left edge
                // (pos.x < -viewport/2).
                if (pos.x + m_rect_scrollrect.sizeDelta.x / 2.0f < 0.0f)
                {
                    eArrowL.gameObject.SetActive(true);
                }
                else
                {
                    eArrowL.gameObject.SetActive(false);
                }

                // The right arrow shows when the row's right edge (x + width) is past the
                // viewport's right edge, rearranged here. Example with viewport 600, row 1000 and
                // x = -300: the left test gives 0 and no arrow; the right test gives 300 - 1000 =
                // -700 < -300, so the right arrow shows.
                if (m_rect_scrollrect.sizeDelta.x / 2.0f - m_rect_layout.sizeDelta.x < m_rect_layout.localPosition.x)
                {
                    eArrowR.gameObject.SetActive(true);
                }
                else
                {
                    eArrowR.gameObject.SetActive(false);
                }
            }

            if (ePreviewFootballer != null)
            {
                // The preview is rebuilt over two frames. This frame re-shows a hidden footballer;
                // on a later frame with the flag set, it reinitialises with the preview uniforms
                // and hides it again, so the next Update shows the new look.
                if (ePreviewFootballer.gameObject.activeSelf == false)
                {
                    ePreviewFootballer.gameObject.SetActive(true);
                }
                else if(m_reset_preview)
                {
                    ePreviewFootballer.Init(m_previewFieldUniform, m_previewKeeperUniform, getPreviewPlayerId(), isPreviewFieldPlayer());
                    ePreviewFootballer.gameObject.SetActive(false);
                    m_reset_preview = false;
                }
            }
            if(eRectPreviewArea != null)
            {
                Vector3 size = eFlick.GetCanvasSize();
                Vector3 pos = eRectPreviewArea.localPosition;
                Rect rect = eRectPreviewArea.rect;
                // Shifts the area's local rect by half the canvas size, turning coordinates
                // centered on the canvas into coordinates measured from its corner, before it is
                // passed to IsPickupBox.
                rect = new Rect(size.x / 2.0f + pos.x + rect.x, size.y / 2.0f + pos.y + rect.y, rect.width, rect.height);

                if(eRectPreviewAvater != null && eFlick.IsTouching() && eFlick.IsPickupBox(rect) && eFlick.IsFlicking())
                {
                    Vector3 delta  = eFlick.GetDeltaPosition();
                    // Only yaw changes: new yaw = current yaw - delta.x * eFlickMagnification.
                    // Example: yaw 180, delta.x 50 and 0.2 give 170. The delta vector is then
                    // reused as the Euler angles, with x and z zeroed.
                    float   rotate = -delta.x * eFlickMagnification + eRectPreviewAvater.localEulerAngles.y;
                    delta.y = rotate;
                    delta.x = 0.0f;
                    delta.z = 0.0f;
                    eRectPreviewAvater.localRotation = Quaternion.Euler(delta);
                }
            }
        }
        #region Event
        public void ClickOK()
        {
            Sound.PlayDecideSE();
            // Re-applies the current highlight before saving. In any uniform mode with a valid
            // index, this call sets m_reset_preview, so the check below marks a uniform change
            // even when the same item was kept.
            Select(m_selecting);
            // 決定して（本人セーブコールして）反映
			if(! m_IsUniformChange && m_reset_preview)
			{
				m_IsUniformChange = true;
			}
            // The choice must be written into the user data first, because UpdateUserUniform, the
            // team coroutine and the save message all read it from there.
            setItemIdToUserData(m_mode, m_itemStack, m_selecting);
            UserData user = GameStateManager.mUserData.mValue;
            GameStateManager.Instance.UpdateUserUniform(user);
            StartCoroutine(TeamManager.mInstance.UpdateTeamUniform());
			// The window stays open until CallbackMessage sees success.
			new MessageSaveUser(CallbackMessage,
                                user.club_name,
                                user.short_club_name,
                                user.emblem_item_id,
                                user.hometown_id,
                                user.nationality_id,
                                user.club_phrase_id,
                                user.nickname_id,
                                null,
                                user.game_status,
                                user.field_uniform_items,
                                user.keeper_uniform_items,
                                user.assistant_item_id, 
                                null).Send();
        }

        public void ClickRESET()
        {
            Sound.PlayDecideSE();
            // Goes back to the item equipped at open time. This only changes the highlight and
            // preview; nothing is saved until OK.
            Select(m_selected);
        }

		#endregion
        #region Main
        public void Init(Mode mode, List<ItemStack> list)
        {
            // Nulls these first so Update skips the arrow logic until the new row size and
            // position are set below.
            m_rect_scrollrect = null;
            m_rect_layout = null;
            m_itemStack = list;
            // Must be found before the panels are built, because Add marks panel i as selected
            // when i equals this index.
            m_initId = getSelectId(mode, list);
            // infoテキスト
            eInfoText.text = TextDataManager.Change(INFO_MSG_ID_TABLE[(int)mode]);
            eInfoText.gameObject.SetActive(true);

            // プレビューテキスト
            ePreviewText.gameObject.SetActive(false);

            if (eItemImage != null)
            {
                eItemImage.gameObject.SetActive(false);
            }
            if (ePlayerImage != null)
            {
                ePlayerImage.gameObject.SetActive(false);
            }

            if(eSecretaryImage != null)
            {
                eSecretaryImage.gameObject.SetActive(false);
            }
            eWindowArea.gameObject.SetActive(true);
            eBtnOk.gameObject.SetActive(true);
            eBtnReset.gameObject.SetActive(true);
            eArrowL.gameObject.SetActive(false);
            eArrowR.gameObject.SetActive(false);

            m_mode      = mode;
            m_selecting = m_initId;
            m_selected  = m_initId;
            // Starts a fresh list; Add creates it on the first call.
            m_free_item = null;

            if (m_itemStack != null)
            {
                for (int i = 0; i < m_itemStack.Count; i++)
                {
                    Add(m_itemStack[i].item_id, i == m_initId);
                }

                if (m_initId != -1 && m_itemStack.Count > m_initId)
                {
                    // Loads the large image for the initially equipped item. A secretary's texture
                    // comes from the asset bundle when assetbundle_no is nonzero, otherwise from
                    // the Resources folder; every other item uses its icon.
                    ItemData item = ItemDataManager.Get(m_itemStack[m_initId].item_id);
                    if (item != null)
                    {
                        if(item.category == ItemCategoryId.ASSISTANT)
                        {
                            if (eSecretaryImage != null)
                            {
                                AssistantData asistant = AssistantDataManager.GetFromItemId(item.id);
                                if (asistant != null)
                                {
                                    if (asistant.assetbundle_no != 0)
                                    {
                                        eSecretaryImage.texture = AssistantDataManager.GetTextureFromItemId(item.id);
                                    }
                                    else
                                    {
                                        eSecretaryImage.texture = Resources.Load<Texture>(AssistantImage.RES_FOLDER + asistant.image);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (eItemImage != null)
                            {
                                eItemImage.texture = item.LoadIcon();
                                eItemImage.enabled = (eItemImage.texture != null);
                            }
                        }
                    }
                }
            }

            // Counts panels that were actually created, which can be fewer than the list entries.
            int count = (m_free_item == null) ? 0 : m_free_item.Count;
            m_rect_scrollrect = eScrollRect.gameObject.GetComponent<RectTransform>();

            // The row width is cells plus the gaps between them. Example: cell 200, spacing 10 and
            // 4 items give 800 + 30 = 830.
            float width  = eLayout.cellSize.x * count;
            if(count > 1) width += eLayout.spacing.x * (count - 1);
            float height = eLayout.cellSize.y;

            // Places the highlighted cell's center at the viewport center, then clamps between
            // left (row starts at the viewport's left edge) and right (row ends at its right
            // edge). Spacing is not counted here. With viewport 600, cell 200 and width 830: index
            // 0 gives -100, clamped to -300; index 3 gives -700, clamped to -530.
            float pos_x = -(eLayout.cellSize.x * m_selecting + eLayout.cellSize.x / 2.0f);
            float left  = -m_rect_scrollrect.sizeDelta.x / 2.0f;
            float right = -width - left;
            pos_x = Mathf.Min(pos_x, left);
            // When the row is narrower than the viewport, right is larger than left and Max wins,
            // so the row's right edge lines up with the viewport's right edge.
            pos_x = Mathf.Max(pos_x, right);
            m_rect_layout = eLayout.gameObject.GetComponent<RectTransform>();
            // Update's arrow tests depend on this anchor and pivot, which make localPosition.x the
            // row's left edge relative to the viewport center.
            m_rect_layout.anchorMin = new Vector2(0.5f, 0.5f);  // 親要素の中央を起点に
            m_rect_layout.anchorMax = new Vector2(0.5f, 0.5f);
            m_rect_layout.pivot = new Vector2(0.0f, 0.5f);  // 回転の中心を中央左
            m_rect_layout.localPosition = new Vector3(pos_x, m_rect_layout.localPosition.y);
            m_rect_layout.sizeDelta = new Vector2(width, height);

            // Uniform modes show the footballer preview in place of the large item or secretary
            // image.
            bool preview = isVisiblePreview();
            if (preview)
            {
                if (eItemImage != null)
                {
                    eItemImage.gameObject.SetActive(false);
                }
                if (eSecretaryImage != null)
                {
                    eSecretaryImage.gameObject.SetActive(false);
                }

                if (eTitleText != null)
                {
                    eTitleText.text = TextDataManager.Change("MSG_CLUBINFO_T_UNIFORMSELECT_TITLE");
                }
            }
            else if(m_mode == Mode.SECRETARY)
            {
                if (eItemImage != null)
                {
                    eItemImage.gameObject.SetActive(false);
                }

                if (eSecretaryImage != null)
                {
                    eSecretaryImage.gameObject.SetActive(true);
                }

                if (eTitleText != null)
                {
                    eTitleText.text = TextDataManager.Change("MSG_CLUBINFO_T_SECRETARYSELECT_TITLE");
                }
            }
            else
            {
                if (eItemImage != null)
                {
                    eItemImage.gameObject.SetActive(true);
                }

                if (eSecretaryImage != null)
                {
                    eSecretaryImage.gameObject.SetActive(false);
                }

                if (eTitleText != null)
                {
                    eTitleText.text = TextDataManager.Change("MSG_CLUBINFO_T_EMBLEMSELECT_TITLE");
                }
            }


            // Uses new objects filled field by field, so Select can change the preview without
            // touching the user's uniforms before OK. If there is no user, the defaults are kept.
            m_previewFieldUniform  = new FieldUniformItems();
            m_previewKeeperUniform = new KeeperUniformItems();
            UserData user = GameStateManager.mUserData.mValue;
            if (user != null)
            {
                m_previewFieldUniform.shirt_item_id  = user.field_uniform_items.shirt_item_id;
                m_previewFieldUniform.pants_item_id  = user.field_uniform_items.pants_item_id;
                m_previewFieldUniform.socks_item_id  = user.field_uniform_items.socks_item_id;
                m_previewFieldUniform.shoes_item_id  = user.field_uniform_items.shoes_item_id;
                m_previewFieldUniform.gloves_item_id = user.field_uniform_items.gloves_item_id;

                m_previewKeeperUniform.shirt_item_id  = user.keeper_uniform_items.shirt_item_id;
                m_previewKeeperUniform.pants_item_id  = user.keeper_uniform_items.pants_item_id;
                m_previewKeeperUniform.socks_item_id  = user.keeper_uniform_items.socks_item_id;
                m_previewKeeperUniform.shoes_item_id  = user.keeper_uniform_items.shoes_item_id;
                m_previewKeeperUniform.gloves_item_id = user.keeper_uniform_items.gloves_item_id;
            }
            if(ePreviewFootballer != null)
            {
                ePreviewFootballer.Init(m_previewFieldUniform, m_previewKeeperUniform, getPreviewPlayerId(), isPreviewFieldPlayer());
                // Hidden right after Init so Update shows it on the next frame, as in the rebuild
                // path there.
                ePreviewFootballer.gameObject.SetActive(false);
            }
            m_reset_preview = false;
            if(ePlayerImage != null)
            {
                ePlayerImage.gameObject.SetActive(preview);
            }
            ePreviewText.gameObject.SetActive(preview);
            // The preview label also shows in secretary mode, even though no footballer preview is
            // shown there.
            if(m_mode == Mode.SECRETARY)
            {
                ePreviewText.gameObject.SetActive(true);
            }
            if (eRectPreviewAvater != null)
            {
                // Each opening resets the avatar to a yaw of 180 degrees, undoing any flick
                // rotation from an earlier session.
                Vector3 euler = new Vector3(0.0f, 180.0f, 0.0f);
                eRectPreviewAvater.localRotation = Quaternion.Euler(euler);
            }
        }

        /// <summary>
        /// Appends one panel for item_id. The panel's index is the current panel count, which
        /// matches the item's position in m_itemStack as long as every earlier add succeeded.
        /// </summary>
        public void Add(int item_id, bool selected = false)
        {

            if (m_free_item == null)
                m_free_item = new List<ClubInfoDesignSelectPanel>();

            GameObject obj = Instantiate(eItemObject);
            if (obj != null)
            {
                // SetParent keeps the world transform by default, so the scale and z are reset
                // below so the panel sits flat in the layout at its natural size.
                obj.transform.SetParent(eLayout.transform);
                RectTransform rect = obj.GetComponent<RectTransform>();
                if (rect != null)
                {
                    rect.localScale = Vector3.one;
                    rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0.0f);
                }

                obj.gameObject.SetActive(true);

                ClubInfoDesignSelectPanel panel = obj.GetComponent<ClubInfoDesignSelectPanel>();
                if (panel != null)
                {
                    // Gives the panel this window and its index, presumably so it can call Select
                    // with that index.
                    panel.Init(this, m_free_item.Count, item_id, selected);
                    m_free_item.Add(panel);
                }
            }
        }

        /// <summary>
        /// Moves the highlight to index id; -1 clears it. Nothing happens until panels exist.
        /// </summary>
        public void Select(int id = -1)
        {
            if (m_free_item != null)
            {
                m_selecting = id;
                for (int i = 0; i < m_free_item.Count; i++)
                {
                    // Each panel learns whether it is the current highlight and whether it is the
                    // item equipped at open time.
                    m_free_item[i].Select(m_selecting == i, m_selected == i);
                }

                // The image and preview update only for an index inside the item list.
                if(m_itemStack != null &&id != -1 && m_itemStack.Count > id)
                {
                    int item_id = m_itemStack[id].item_id;
                    ItemData item = ItemDataManager.Get(item_id);
                    if (item != null)
                    {
                        if(item.category == ItemCategoryId.ASSISTANT)
                        {
                            AssistantData asistant = AssistantDataManager.GetFromItemId(item.id);
                            if (asistant != null)
                            {
                                if (asistant.assetbundle_no != 0)
                                {
                                    eSecretaryImage.texture = AssistantDataManager.GetTextureFromItemId(item.id);
                                }
                                else
                                {
                                    eSecretaryImage.texture = Resources.Load<Texture>(AssistantImage.RES_FOLDER + asistant.image);
                                }
                            }
                        }
                        else
                        {
                            if (eItemImage != null)
                            {
                                eItemImage.texture = item.LoadIcon();
                                eItemImage.enabled = (eItemImage.texture != null);
                            }
                        }
                    }

                    // Only uniform modes change the preview copy and request a rebuild. Emblem and
                    // secretary just swap the large image above.
                    switch (m_mode)
                    {
                        case Mode.FP_UNIFORM_SHIRT:
                            m_previewFieldUniform.shirt_item_id = item_id;
                            m_reset_preview = true;
                            break;
                        case Mode.FP_UNIFORM_PANTS:
                            m_previewFieldUniform.pants_item_id = item_id;
                            m_reset_preview = true;
                            break;
                        case Mode.FP_UNIFORM_SOCKS:
                            m_previewFieldUniform.socks_item_id = item_id;
                            m_reset_preview = true;
                            break;
                        case Mode.GK_UNIFORM_SHIRT:
                            m_previewKeeperUniform.shirt_item_id = item_id;
                            m_reset_preview = true;
                            break;
                        case Mode.GK_UNIFORM_PANTS:
                            m_previewKeeperUniform.pants_item_id = item_id;
                            m_reset_preview = true;
                            break;
                        case Mode.GK_UNIFORM_SOCKS:
                            m_previewKeeperUniform.socks_item_id = item_id;
                            m_reset_preview = true;
                            break;
                    }
                }
            }
        }

        public int GetSelect()
        {
            return m_selecting;
        }

        public int GetSelected()
        {
            return m_selected;
        }
        #endregion
        #region Internal
        /// <summary>
        /// Fills the fixed labels. OnEnable calls this on every opening.
        /// </summary>
        private void localize()
        {
            ePreviewText.text = TextDataManager.Change("MSG_COMMON_T_PREVIEW");
            eBtnOkText.text = TextDataManager.Change("MSG_COMMON_B_OK");
            eBtnResetText.text = TextDataManager.Change("MSG_COMMON_B_RESET02");
        }

        /// <summary>
        /// Turns the list index into an item id and writes it to the user field for the mode.
        /// Nothing is written with no user, an empty list or an index of -1.
        /// </summary>
        private void setItemIdToUserData(Mode mode, List<ItemStack> list, int select)
        {
            UserData user = GameStateManager.mUserData.mValue;
            if (user != null && list != null && list.Count > 0 && select != -1)
            {
                int item_id = list[select].item_id;
                switch (mode)
                {
                    case Mode.EMBLEM:
                        user.emblem_item_id = item_id;
                        break;
                    case Mode.SECRETARY:
                        user.assistant_item_id = item_id;
                        break;
                    case Mode.FP_UNIFORM_SHIRT:
                        user.field_uniform_items.shirt_item_id = item_id;
                        break;
                    case Mode.FP_UNIFORM_PANTS:
                        user.field_uniform_items.pants_item_id = item_id;
                        break;
                    case Mode.FP_UNIFORM_SOCKS:
                        user.field_uniform_items.socks_item_id = item_id;
                        break;
                    case Mode.GK_UNIFORM_SHIRT:
                        user.keeper_uniform_items.shirt_item_id = item_id;
                        break;
                    case Mode.GK_UNIFORM_PANTS:
                        user.keeper_uniform_items.pants_item_id = item_id;
                        break;
                    case Mode.GK_UNIFORM_SOCKS:
                        user.keeper_uniform_items.socks_item_id = item_id;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the index of the first list entry whose item id equals the user's current id for
        /// this mode, or -1 when none matches or there is no user. If an id appears more than once,
        /// the first match wins.
        /// </summary>
        private int getSelectId(Mode mode, List<ItemStack> list)
        {
            int id = -1;

            UserData user = GameStateManager.mUserData.mValue;
            if (user != null)
            {
                int count = list.Count;
                switch (mode)
                {
                    case Mode.EMBLEM:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.emblem_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.SECRETARY:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.assistant_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.FP_UNIFORM_SHIRT:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.field_uniform_items.shirt_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.FP_UNIFORM_PANTS:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.field_uniform_items.pants_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.FP_UNIFORM_SOCKS:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.field_uniform_items.socks_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.GK_UNIFORM_SHIRT:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.keeper_uniform_items.shirt_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.GK_UNIFORM_PANTS:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.keeper_uniform_items.pants_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                    case Mode.GK_UNIFORM_SOCKS:
                        for (int i = 0; i < count; i++)
                        {
                            if (list[i].item_id == user.keeper_uniform_items.socks_item_id)
                            {
                                id = i;
                                break;
                            }
                        }
                        break;
                }
            }

            return id;
        }

        /// <summary>
        /// Every mode except EMBLEM and SECRETARY counts as a uniform preview.
        /// </summary>
        private bool isVisiblePreview()
        {
            return !(m_mode == Mode.EMBLEM || m_mode == Mode.SECRETARY);
        }

        /// <summary>
        /// The three FP modes preview on the field player; the other uniform modes preview on the
        /// keeper.
        /// </summary>
        private bool isPreviewFieldPlayer()
        {
            return (m_mode == Mode.FP_UNIFORM_SHIRT || m_mode == Mode.FP_UNIFORM_PANTS || m_mode == Mode.FP_UNIFORM_SOCKS);
        }
        /// <summary>
        /// Picks the footballer to dress from team 1: the footballer_id10 member for field modes,
        /// or the keeper member otherwise. A missing id becomes 0 through GetValueOrDefault. With
        /// no team data, 0 is returned.
        /// </summary>
        private int getPreviewPlayerId()
        {
            int player_id = 0;
            TeamData team_data = GameStateManager.GetTeamData(1);
            if (team_data != null)
            {
                if (isPreviewFieldPlayer())
                {
                    player_id = GameStateManager.mOwnedFootballerData.mValue[(long)(int)team_data.user_footballer_id10.GetValueOrDefault()].footballer_id;
                }
                else
                {
                    player_id = GameStateManager.mOwnedFootballerData.mValue[(long)(int)team_data.user_footballer_id_keeper.GetValueOrDefault()].footballer_id;
                }
            }

            return player_id;
        }
		
        /// <summary>
        /// On success the window closes. On USER_ITEM_NOT_FOUND an error dialog is shown and the
        /// window stays open. Any other status returns false.
        /// </summary>
        private bool CallbackMessage(Core.NetworkMessage message)
        {
            MessageSaveUser accessor = (MessageSaveUser)message;
			if(accessor.IsSuccess)
			{
				SetActive(false);
				return true;
			}
			else if(accessor.Status == StatusCode.USER_ITEM_NOT_FOUND)
			{
			    DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ERROR_11")
				                                           , BaseDialog.ButtonType.Ok, (dialog, result) => { }, true, null, false);
				return true;
			}
			return false;
        }
        #endregion
    }
}
