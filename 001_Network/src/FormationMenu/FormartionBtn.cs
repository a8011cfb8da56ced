/*
 * Shows the team's current formation on a button and opens the formation list window when clicked.
 * The list calls back into ChangeLabel when the player picks a new formation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace FormationMenu
{
    public class FormartionBtn : MonoBehaviour
    {
        public FormartionList eList;
        public Text eFormationText;

        int m_currentSetID;

        /// <summary>
        /// The player team may not exist yet when this runs, so it waits one frame at a time until
        /// it does.
        /// </summary>
        IEnumerator Start()
        {
            TeamManager team_manager = TeamManager.mInstance;
            Team current_team = team_manager.mPlayerTeam;
            while (current_team == null)
            {
                yield return true;
                current_team = team_manager.mPlayerTeam;
            }
            ChangeLabel(current_team.mSelectedFormationID);
        }

        public void Init(FormartionList.CallBackEnd _callback)
        {
            // The list is found by its scene path, replacing any reference set in the inspector,
            // and is given this button and the callback so it can report selections back.
            GameObject list_obj = GameObject.Find("Formation/FormationMenu/CanvasFront(Clone)/FormationWindow");
            eList = list_obj.gameObject.GetComponent<FormartionList>();

            if ((bool)eList)
            {
                eList.Init(this, _callback);
            }
        }

        public void OnClickBtn()
        {
            if ((bool)eList)
            {
                eList.gameObject.SetActive(true);
                eList.Init();
            }
        }

        // ラベルをIDから変更する
        public void ChangeLabel(int _id = -1)
        {
            int change_label_id = _id;

            // 指定がなければリストによる選択を反映させる
            if (_id == -1)
            {
                // -1 means use the list's current selection, which must already be updated before
                // this is called.
                change_label_id = eList.mSelectLabelID;
            }

            // 選択されたか？
            if (change_label_id >= 0)
            {
                // A negative ID, such as the list's initial -1, leaves the label unchanged.
                m_currentSetID = change_label_id;
                eFormationText.text = StringUtility.Format(TextDataManager.Change("MSG_FORMATION_B_NOW_FORMATION"), new object[] { Formation.mNames[m_currentSetID] });
            }
        }

        // リスト表示を抜ける
        public void CloseFormationList()
        {
            if ((bool)eList)
            {
                eList.CloseWindow();
            }
        }
    }
}
