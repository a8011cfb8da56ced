/*
 * Shows a description panel for one formation, with name and explanation text looked up by
 * formation ID, and can slide it in and out with an Animator. A small state machine in Update
 * waits for AnimationControler to report that the In or Out animation has finished. After Out it
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FormationMenu
{
    public class FormartionExplain : MonoBehaviour
    {
        public Text m_formationLabel;
        public Text m_context;
        public Animator eAnim;
        public AnimationControler eAnimControl;

        int m_formartionID = -1;

        enum State : int
        {
            IN,
            WAIT,
            OUT,
        };
        State m_state;

        private static readonly string EXPLAIN_MSG = "MSG_FORMATION_T_INFOMATION_{0:D2}";

        public void Init(int _id, bool _anim = false)
        {
            // Only IDs 0 to 31 are accepted; anything else returns without changing text or state.
            if (_id < 0 || _id >= 32) { return; }
            m_formartionID = _id;

            // ラベル
            if ((bool)m_formationLabel)
            {
                m_formationLabel.text = StringUtility.Format(TextDataManager.Change("MSG_FORMATION_B_SET_FORMATION_INFO"), new object[] { Formation.mNames[m_formartionID] });

            }

            // 説明文
            if ((bool)m_context)
            {
                // The text key uses the one-based ID padded to two digits, so ID 4 reads the key
                // ending in _05.
                var format = StringUtility.Format(EXPLAIN_MSG, new object[] { m_formartionID + 1 });
                m_context.text = TextDataManager.Change(format);
            }

            //アニメーションさせる
            if (_anim)
            {
                // Without _anim only the texts change, which is how an open panel follows a new
                // list selection.
                this.gameObject.SetActive(true);

                // The finish flag is cleared before the trigger so a flag left from the previous
                // animation does not end this state at once.
                eAnimControl.m_IsFinish = false;
                eAnim.SetTrigger("In");
                m_state = State.IN;
            }
        }

        // アニメを開始させる
        public void Exit()
        {
            // An inactive panel plays no Out animation, so nothing happens.
            if(this.gameObject.activeSelf)
            {
                eAnimControl.m_IsFinish = false;
                eAnim.SetTrigger("Out");
                m_state = State.OUT;
            }
        }

        // すぐ終了
        public void ForceExit()
        {
            if (this.gameObject.activeSelf)
            {
                // Skips the Out animation and hides the panel in the same frame.
                m_state = State.WAIT;
                this.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            switch (m_state)
            {
                case State.IN:
                    if(eAnimControl.m_IsFinish)
                    {
                        m_state = State.WAIT;
                    }
                    break;
                case State.OUT:
                    if (eAnimControl.m_IsFinish)
                    {
                        m_state = State.WAIT;
                        this.gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }
}
