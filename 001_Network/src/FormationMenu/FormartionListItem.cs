/*
 * Drives one selectable entry in a formation list, where each entry is a Toggle that shows a
 * formation name. Awake caches the child label, the Toggle and a LabelToggle, and routes every
 * Toggle change to OnClick. InitParam binds the item to a formation index, its group and a
 * selection callback. OnClick recolours the label and reports the item only when it becomes
 * selected.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FormationMenu
{
    [RequireComponent(typeof(Toggle))]
    public class FormartionListItem : MonoBehaviour
    {
        public delegate void CallBackClick(FormartionListItem _item);

        private FormartionListItem.CallBackClick m_callback;

        private Toggle m_toggle;

        private LabelToggle m_labelToggle;

        private Text m_text;

        private int m_formartionID = -1;

        public int mFormartionID
        {
            get
            {
                return this.m_formartionID;
            }
        }

        private void Awake()
        {
            GameObject gameObject = base.transform.Find("Formation_Text").gameObject;
            if (gameObject)
            {
                this.m_text = gameObject.GetComponent<Text>();
            }
            this.m_toggle = base.gameObject.GetComponent<Toggle>();
            this.m_toggle.onValueChanged.AddListener(new UnityAction<bool>(this.OnClick));
            this.m_labelToggle = base.gameObject.GetComponent<LabelToggle>();
        }

        /// <summary>
        /// Ids outside 0 to 31 are ignored, so the item keeps id -1, no group and no callback. The
        /// callback is stored before isOn is set because a Toggle raises onValueChanged when isOn
        /// actually changes, so an item created with _init_on true can report itself through
        /// OnClick right away.
        /// </summary>
        public void InitParam(int _id, bool _init_on, ToggleGroup _group, FormartionListItem.CallBackClick _callback)
        {
            if (_id < 0 || _id >= 32)
            {
                return;
            }
            this.m_formartionID = _id;
            if (this.m_text)
            {
                this.m_text.text = Formation.mNames[this.m_formartionID];
            }
            this.m_toggle.group = _group;
            this.m_callback = _callback;
            this.m_toggle.isOn = _init_on;
            this.m_labelToggle.UpdateView();
        }

        /// <summary>
        /// Black text marks an unselected item and white a selected one. The callback runs only on
        /// the switch to on, so in a ToggleGroup just the newly selected item reports, not the one
        /// switched off.
        /// </summary>
        public void OnClick(bool _on)
        {
            if (this.m_text != null)
            {
                Color white = Color.black;
                if (_on)
                {
                    white = Color.white;
                }
                this.m_text.color = white;
            }
            if (_on && this.m_callback != null)
            {
                this.m_callback(this);
            }
            this.m_labelToggle.UpdateView();
        }
    }
}
