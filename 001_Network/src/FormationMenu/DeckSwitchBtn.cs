/*
 * Lets the player step between five team decks, wrapping at both ends, with one marker Animator
 * per deck showing which deck is current and a label showing that deck's name. The internal ID is
 * zero-based, while the deck numbers passed to GameStateManager, the editor and the dialogs are
 * one-based, so ID 2 is deck 3. Before moving, the click handlers check two conditions in turn:
 * unsaved edits in TeamManager's edit team, then a target deck with no stored data. Each condition
 * opens a dialog, and a positive answer saves, discards or creates, then calls the same handler
 * again to retry the move.
 */
using UnityEngine;
using UnityEngine.UI;

using FormationMenu;

namespace FormationMenu
{
    public class DeckSwitchBtn : MonoBehaviour
    {
        public Button eLeftBtn;
        public Button eRightBtn;
        public FormationEditMenu eEditor;
        public StartButton eStart;
        /// <summary>
        /// One marker object per deck; MarkerInit indexes the first five entries, so at least five
        /// are expected.
        /// </summary>
        public GameObject[] eMarker = new GameObject[5];
        public Text e_DeckLabel;

        /// <summary>
        /// Filled from eMarker in MarkerInit; the click handlers index into it, so MarkerInit must
        /// have run, on enable or in Init, before a click.
        /// </summary>
        Animator[] m_animator = new Animator[5];
        int m_currentID;
        static string MARKER_ON = "Fm_Deck_Switch_On";
        static string MARKER_OFF = "Fm_Deck_Switch_Off";
        /// <summary>
        /// When false, unsaved edits skip the save prompt and go straight to the discard
        /// confirmation.
        /// </summary>
        bool m_isCheckSave = true;

        public int mCurrentID
        {
            get { return m_currentID; }
            set { m_currentID = value; }
        }

        void OnEnable()
        {
            MarkerInit();
        }

        /// <summary>
        /// deck_num is one-based, and anything outside 1 to eMarker.Length falls back to the first
        /// deck: 3 selects ID 2, while 0 or 6 selects ID 0. Markers and label are then refreshed
        /// for the chosen ID.
        /// </summary>
        public void Init(int deck_num, bool is_check_save)
        {
            m_isCheckSave = is_check_save;
            int index = deck_num - 1;
            if (index < 0 || index >= eMarker.Length)
            {
                mCurrentID = 0;
            }
            else
            {
                mCurrentID = index;
            }

            MarkerInit();
            setDeckLabel();
        }

        void MarkerInit()
        {
            for (int i = 0; i < 5; ++i)
            {
                // Animators are fetched again on every call, so the array follows the current
                // marker objects.
                m_animator[i] = eMarker[i].GetComponent<Animator>();
                if (i == mCurrentID)
                {
                    m_animator[i].Play(MARKER_ON);
                }
                else
                {
                    m_animator[i].Play(MARKER_OFF);
                }
            }
        }

        /// <summary>
        /// Sets any given text, unlike setDeckLabel, which derives the name from stored team data.
        /// </summary>
        public void SetDeckLabel(string _name)
        {
            if (e_DeckLabel != null)
            {
                e_DeckLabel.text = _name;
            }
        }

        void setDeckLabel()
        {
            if (e_DeckLabel == null)
            {
                return;
            }

            // Stays empty when no team data exists for the deck, which clears the label.
            string deck_name = string.Empty;
            int deck = mCurrentID + 1;
            var team_data = GameStateManager.GetTeamData(deck);
            if (team_data != null)
            {
                deck_name = team_data.deck_name;
            }

            e_DeckLabel.text = deck_name;
        }
        
        public void OnClickDeckLeft()
        {
            Sound.PlayDecideSE();

            EditTeamData edit_team = TeamManager.mInstance.mEditTeam;
            // With unsaved edits the move goes through the save or discard dialogs, which re-enter
            // this handler afterwards.
            if (edit_team.m_IsEditing)
            {
                CheckDeckChange(true);
                return;
            }

            // Wraps from the first deck to the last: ID 0 becomes ID 4, which is deck 5.
            int left_num = mCurrentID - 1;
            if (left_num < 0)
            {
                left_num = 4;            
            }
            int left_deck = left_num + 1;
            // A deck without stored team data is not switched to; the player is offered to create
            // it, and the move is retried only if creation succeeds.
            if (GameStateManager.GetTeamData(left_deck) == null)
            {
                checkDeckCreate(left_deck, true);
                return;
            }

            m_animator[mCurrentID].Play(MARKER_OFF);
            // Advancing the Animator by a tiny step applies the newly played state right away
            // instead of on the next frame, so the old marker turns off before the new one turns
            // on.
            m_animator[mCurrentID].Update(0.0001f);

            // The ID changes before setDeckLabel and the editor call, because setDeckLabel reads
            // mCurrentID.
            mCurrentID = left_num;
            setDeckLabel();
            eEditor.DeckChange(left_deck);

            m_animator[mCurrentID].Play(MARKER_ON);
            m_animator[mCurrentID].Update(0.0001f);
        }

        public void OnClickDeckRight()
        {
            Sound.PlayDecideSE();

            EditTeamData edit_team = TeamManager.mInstance.mEditTeam;
            if (edit_team.m_IsEditing)
            {
                CheckDeckChange(false);
                return;
            }

            // Wraps past the last marker back to the first: with five markers, ID 4 becomes ID 0,
            // which is deck 1.
            int right_num = mCurrentID + 1;
            if (right_num > eMarker.Length - 1)
            {
                right_num = 0;
            }
            // Holds the one-based number of the deck to the right, despite its name.
            int left_deck = right_num + 1;
            if (GameStateManager.GetTeamData(left_deck) == null)
            {
                checkDeckCreate(left_deck, false);
                return;
            }

            m_animator[mCurrentID].Play(MARKER_OFF);
            m_animator[mCurrentID].Update(0.0001f);

            mCurrentID = right_num;
            setDeckLabel();
            eEditor.DeckChange(left_deck);

            m_animator[mCurrentID].Play(MARKER_ON);
            m_animator[mCurrentID].Update(0.0001f);
        }

        void CheckDeckChange(bool _left)
        {
            if (m_isCheckSave)
            {
                // Result 1 saves the edits and result 2 discards them; any other result keeps the
                // current deck.
                var dialog_text = "MSG_FORMATION_D_DECKCHECK_01";

                DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(dialog_text),
                    BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result)
                    {
                        if (result == 1)
                        {
                            // 編集保存
                            int edit_id = -1;
                            bool is_count_over;
                            // A failed regulation check stops here without switching; the save
                            // uses the count flag and edit ID produced by the check.
                            if (!eStart.CheckRegulationBeforeSaveTeam(out is_count_over, out edit_id))
                            {
                                return;
                            }
                            eStart.SaveTeam(is_count_over, edit_id, delegate(bool _result)
                            {
                                if (_result)
                                {
                                    // The handler runs again from the top, including the editing
                                    // check, now that the save has finished.
                                    if (_left) { OnClickDeckLeft(); }
                                    else { OnClickDeckRight(); }
                                }
                            });
                        }
                        else if (result == 2)
                        {
                            // 保存しない
                            comfirmDeleteDeck(_left);
                        }
                    }, true);
            }
            else
            {
                comfirmDeleteDeck(_left);
            }
        }

        /// <summary>
        /// Asks before throwing away the edits; only a Yes resets the edit team and retries the
        /// move.
        /// </summary>
        void comfirmDeleteDeck(bool _left)
        {
            var dialog_text = "MSG_FORMATION_D_DECKCHECK_06";

            DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(dialog_text),
                BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result)
                {
                    if (result == 1)
                    {
                        TeamManager.mInstance.mEditTeam.Reset();
                        if (_left) { OnClickDeckLeft(); }
                        else { OnClickDeckRight(); }
                    }
                }, true);
        }

        void checkDeckCreate(int deck_num, bool is_left)
        {
            // The one-based deck number is formatted into the prompt.
            var dialog_text = StringUtility.Format(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_COPY"), new object[] { deck_num });

            DialogManager.mInstance.CallAppliDialogBase(dialog_text,
                BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result)
                {
                    if (result == 1)
                    {
                        // デッキ作成
                        eStart.CreateTeam(deck_num, delegate(bool is_success)
                        {
                            if (is_success)
                            {
                                if (is_left) { OnClickDeckLeft(); }
                                else { OnClickDeckRight(); }
                            }
                        });
                    }
                }, true);
        }
    }
}
