/*
 * Runs the formation selection window. It builds one toggle item per formation the player team
 * owns inside a scroll grid, tracks the picked formation, and pushes it to FormationEditMenu and
 * FormartionBtn, while driving the FormartionExplain panel. Opening goes through Init();
 * CloseWindow only marks the window for closing, and Update then hides the explanation,
 * deactivates the window and removes it from BackButtonManager. A callback given by
 * FormartionBtn.Init, when present, replaces the default close and is also run by the back button
 * and the sub-menu button. The chosen explanation visibility is kept in save data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace FormationMenu
{
    public class FormartionList : MonoBehaviour
    {
        public FormationEditMenu eEditMenu;
        public FormartionExplain eExplainWindow;
        public Toggle eExplainToggle;
        public ToggleGroup eToggleGroup;
        public ScrollGridViewControl eScrollViewControl;
        public Text eFormationText;
        public Text eFormationExplainBtnText;
        public GameObject e_SubMenuBtn;

        public delegate void CallBackEnd();

        FormartionBtn m_btn;
        enum State : int
        {
            IN,
            WAIT,
            OUT,
        };
        State m_state;

        /// <summary>
        /// ID shown in the formation label and used when the explanation is toggled on; -1 until a
        /// label has been set.
        /// </summary>
        int m_currentSetID = -1;
        /// <summary>
        /// ID the player last picked in the list; -1 until the first pick, which
        /// FormartionBtn.ChangeLabel treats as no selection.
        /// </summary>
        int m_selectLabelID = -1;
        public int mSelectLabelID
        { get { return m_selectLabelID; } }

        CallBackEnd m_callback;

        void Start()
        {
            // When no editor is assigned in the inspector, it and the window's buttons are found
            // by scene path and wired here; OnDestroy undoes the sub-menu registration.
            if (eEditMenu == null)
            {
                GameObject editor_obj = GameObject.Find("Formation/FormationMenu");
                eEditMenu = editor_obj.gameObject.GetComponent<FormationEditMenu>();

                GameObject sub_menu_btn_obj = GameObject.Find("Formation/FormationMenu/CanvasFront(Clone)/FormationWindow/MenuWindowGroup/Menu_Btn");
                Button sub_menu_btn = sub_menu_btn_obj.gameObject.GetComponent<Button>();
                sub_menu_btn.onClick.AddListener(() => { OnClickSubMenu(); });

                GameObject member_btn_obj = GameObject.Find("Formation/FormationMenu/CanvasFront(Clone)/FormationWindow/MenuWindowGroup/StartingMember_Btn");
                Button member_btn = member_btn_obj.gameObject.GetComponent<Button>();
                member_btn.onClick.AddListener(() => { eEditMenu.OnClickStartMemberBtn(); });

                eEditMenu.FormationListSubMenuBtn = e_SubMenuBtn.GetComponent<LockButton>();
            }

            // The list is built only when both an editor and a scroll view exist.
            if (eEditMenu != null && (bool)eScrollViewControl)
            {
                StartCoroutine(StartCheck());
            }
        }

        IEnumerator StartCheck()
        {
            yield return StartCoroutine(InitFormartionList());
        }

        public void Init(FormartionBtn _btn, CallBackEnd _callback)
        {
            m_btn = _btn;
            m_callback = _callback;

        }

        public void Init()
        {
            // The object is activated first so StartCoroutine can run on it.
            this.gameObject.SetActive(true);

            StartCoroutine(InitFormartionList());

            m_state = State.IN;

            // 説明表示スイッチ
            bool explain = SaveDataManager.Data.m_DispFormationExplain;
            eExplainWindow.gameObject.SetActive(explain);
            eExplainToggle.isOn = explain;
            // The toggle takes the saved value, and the explanation is opened explicitly when that
            // value is on.
            if (explain)
            {
                OnValueChangedExplain(explain);
            }
            // Registered so the back button can close this window; Update removes it again on
            // close.
            BackButtonManager.Instance.AddList(this.gameObject, false);
        }

        void MyCallBack()
        {
            if (m_callback != null)
            {
                m_callback();
            }
        }

        void Update()
        {
            // The back button is handled only while no dialog is open and the window is not
            // already closing.
            if (DialogManager.mInstance.IsExistDialogAll == false && m_state != State.OUT)
            {
                BackButtonManager.Instance.BackButtonProc(this.gameObject, MyCallBack);
            }

            switch (m_state)
            {
                // IN lasts one frame before settling in WAIT.
                case State.IN:
                    m_state = State.WAIT;
                    break;
                case State.OUT:
                    m_state = State.WAIT;
                    // The explanation is hidden at once here, even if its Out animation started by
                    // CloseWindow has not finished.
                    eExplainWindow.ForceExit();
                    this.gameObject.SetActive(false);
                    BackButtonManager.Instance.DeleteList(this.gameObject);
                    break;
            }
        }

        IEnumerator InitFormartionList()
        {
            // Waits frame by frame until the scroll view has finished its own setup.
            while (!eScrollViewControl.mInitialized)
            {
                yield return true;
            }

            // アイテムの情報取得
            GameObject item_obj = eScrollViewControl.eContentsPrefab;

            TeamManager team_manager = TeamManager.mInstance;
            Team current_team = team_manager.mPlayerTeam;
            if (current_team != null)
            {
                // 作られているフォーマット
                int current_formation = current_team.mSelectedFormationID;
                changeLabel(current_formation);
                eScrollViewControl.Reset();

                // チームが持っているフォーメーションをループさせリストを作成する
                foreach (int id in current_team.mFormationList)
                {
                    // Team formation list entries are one-based, while selected and label IDs are
                    // zero-based: with mSelectedFormationID 2, the entry 3 becomes list_id 2 and
                    // starts switched on.
                    int list_id = id - 1;

                    bool active = current_formation == list_id && true;

                    GameObject item = (GameObject)Object.Instantiate(item_obj);
                    FormartionListItem item_info = item.GetComponent<FormartionListItem>();
                    // Each item gets the shared toggle group and OnClickedList as its click
                    // handler.
                    item_info.InitParam(list_id, active, eToggleGroup, OnClickedList);
                    eScrollViewControl.AddObject(item);
                }

                yield return true;
            }
        }

        // 一覧リストクリック時の処理
        public void OnClickedList(FormartionListItem _item)
        {
            if (_item == null)
            { return; }

            // Picking the formation that is already selected does nothing, not even a sound.
            if (m_selectLabelID != _item.mFormartionID)
            {
                Sound.PlayDecideSE();
                // Labels are updated before the edit menu changes formation; the explanation then
                // gets the new ID without animation, so an open panel only swaps its text.
                changeSelectLabel(_item);
                changeFormartion();

                // 説明側も変更
                eExplainWindow.Init(mSelectLabelID);
            }
        }

        // 説明表示/非表示
        public void OnValueChangedExplain(bool _on)
        {
            // Runs both for user toggles and from Init when the saved setting is on, so opening
            // with the setting on also plays the sound.
            Sound.PlayDecideSE();
            if (_on)
            {
                // Opens with the formation currently shown in the label.
                eExplainWindow.Init(m_currentSetID, true);
            }
            else
            {
                eExplainWindow.Exit();
            }

            // スイッチされた表示
            if (eFormationExplainBtnText != null)
            {
                Text label = eFormationExplainBtnText;
                if (label != null)
                {
                    string key = _on ? "MSG_FORMATION_B_FORMATION_INFO_01" : "MSG_FORMATION_B_FORMATION_INFO_02";
                    label.text = TextDataManager.Change(key);

                    // White text when the explanation is on, black when it is off.
                    Color clr = _on ? Color.white : Color.black;
                    label.color = clr;
                }
            }

            // 設定保存
            SaveDataManager.Data.m_DispFormationExplain = _on;
        }

        public void OnClickSubMenu()
        {
            // The callback runs before the edit menu opens its sub menu.
            MyCallBack();
            if (eEditMenu != null)
            {
                eEditMenu.OnClickSubMenu();
            }
        }

        // 閉じるボタン
        public void OnClickClose()
        {
            Sound.PlayCancelSE();

            // コールバックが登録されているならこっちを呼ぶ
            if (m_callback != null)
            {
                // With a callback set, CloseWindow is not called here.
                m_callback();
            }
            // それ以外はこっちで終わり
            else
            {
                CloseWindow();
            }
        }

        public void CloseWindow()
        {
            if (eExplainWindow != null)
            {
                eExplainWindow.Exit();
            }

            // このウィンドウを解放する
            if (this.gameObject.activeSelf)
            {
                // Only marks the window; Update deactivates it on the next frame.
                m_state = State.OUT;
            }

            if ((bool)eToggleGroup)
            {
                // Transform.Find returns only the first child with this name, so textures are
                // unloaded for that one item and its Mark child.
                Transform trans = eToggleGroup.transform.Find("FormationItem(Clone)");
                GameObject obj = trans.gameObject;
                if ((bool)obj)
                {
                    Image img = obj.GetComponent<Image>();
                    if ((bool)img)
                    {
                        Resources.UnloadAsset(img.sprite.texture);
                    }
                    GameObject mark_object = obj.transform.Find("Mark").gameObject;
                    if ((bool)mark_object)
                    {
                        Image mark_img = mark_object.GetComponent<Image>();
                        if ((bool)mark_img)
                        {
                            Resources.UnloadAsset(mark_img.sprite.texture);
                        }
                    }
                }
            }
        }

        // 選択肢を変えたときの処理
        void changeSelectLabel(FormartionListItem _item)
        {
            // 行ったときのIDで更新
            m_selectLabelID = _item.mFormartionID;

            // フォーメーションラベル
            changeLabel(m_selectLabelID);

            // ボタン内のフォーメーション表示を切り替え
            if ((bool)m_btn)
            {
                // Called with no ID, so the button reads mSelectLabelID, which is why the field is
                // set first.
                m_btn.ChangeLabel();
            }
        }

        // ラベルを入力IDから変更する
        void changeLabel(int _id = -1)
        {
            int change_label_id = _id;

            // 指定がなければリストによる選択を反映させる
            if (_id == -1)
            {
                // -1 falls back to the list's current selection, and a negative result leaves the
                // label as it is.
                change_label_id = mSelectLabelID;
            }

            // 選択されたか？
            if (change_label_id >= 0)
            {
                m_currentSetID = change_label_id;
                eFormationText.text = StringUtility.Format(TextDataManager.Change("MSG_FORMATION_T_SET_FORMATION"), new object[] { Formation.mNames[m_currentSetID] });
            }
        }

        // 編集メニューのフォーメーションを変更
        void changeFormartion()
        {
            if (eEditMenu != null)
            {
                // The edit menu receives the zero-based ID of the picked formation.
                eEditMenu.ChangeFormation(m_selectLabelID, true);
            }
        }

        void OnDestroy()
        {
            if (eEditMenu != null)
            {
                // Clears the LockButton reference handed to the editor in Start.
                eEditMenu.FormationListSubMenuBtn = null;
            }
        }
    }
}
