/*
 * Shows a deck name on a button and locks the button depending on the deck kind. It also lets the
 * user rename the deck through an input dialog, which writes the new name to the edit team and to
 * the deck switch label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FormationMenu
{
    public class DeckNameBtn : MonoBehaviour
    {
        public GameObject e_LockBG = null;
        public DeckSwitchBtn e_DeckSwitch = null;

        private Image m_btnImage = null;                // ボタン背景画像
        private Text m_btnText = null;                  // ボタンのテキスト
        private string m_name;

        /// <summary>
        /// Caches the child Text and the object's own Image once; SetDeckName and the rename
        /// callback both write to that Text.
        /// </summary>
        private void Awake()
        {
            m_btnText = this.gameObject.GetComponentInChildren<Text>();
            m_btnImage = this.gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// Acts only when a LockButton is present: a _type of Imaginary or Entry unlocks it, and
        /// any other value locks it, shows e_LockBG and hides the button image.
        /// </summary>
        public void Init(Type _type)
        {
            var _lockButton = this.gameObject.GetComponent<LockButton>();
            if (_lockButton != null)
            {
                bool _locked = true;
                if (_type == Type.Imaginary || _type == Type.Entry)
                {
                    _locked = false;
                }

                _lockButton.mLocked = _locked;

                if (e_LockBG != null)
                {
                    e_LockBG.SetActive(_locked);
                }

                if(m_btnImage != null)
                {
                    m_btnImage.enabled = (!_locked);
                }
            }
        }

        public void SetDeckName(string _name)
        {
            m_name = _name;
            m_btnText.text = FormatText("MSG_FORMATION_B_TEAM_NAME_01", _name);
        }

        public void OnClickDeckName()
        {
            Sound.PlayDecideSE();
            var tital = TextDataManager.Change("MSG_FORMATION_T_TEAM_NAME");
            var body = TextDataManager.Change("MSG_FORMATION_D_CHANGE_DECK_NAME_02");
            string name_format = TextDataManager.Change("MSG_FORMATION_D_CHANGE_DECK_NAME_01");

            // Only an Ok result with non-empty input changes anything; Close or an empty entry
            // keeps the old name. After a rename the label is formatted with name_format, not with
            // the MSG_FORMATION_B_TEAM_NAME_01 format that SetDeckName applies.
            DialogManager.mInstance.CallAppliDialogBaseInput(tital, string.Format(name_format, m_name), body, BaseDialog.ButtonType.OkClose, 16, (dialog, result) =>
            {
                if (result == (int)BaseDialog.Result.Ok)
                {
                    var _dialog = (BaseDialog)dialog;
                    var _input_text = _dialog.GetInputText();
                    if (_input_text != null && !_input_text.Equals(String.Empty))
                    {
                        m_name = _input_text;
                        m_btnText.text = string.Format(name_format, m_name);

                        var _edit_team = TeamManager.mInstance.mEditTeam;
                        _edit_team.SetDeckName(m_name);

                        if (e_DeckSwitch != null)
                        {
                            e_DeckSwitch.SetDeckLabel(m_name);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Looks up the format text by its tag and inserts the given string as its first argument.
        /// </summary>
        private string FormatText(string format_tag, string text)
        {
            return string.Format(TextDataManager.Change(format_tag), text);
        }
    }
}
