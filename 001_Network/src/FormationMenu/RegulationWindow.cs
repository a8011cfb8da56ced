/*
 * Shows a modal text window with a scrolling message, an OK button that runs a caller-supplied
 * callback and a back action that only closes. Awake takes the mask's size as the visible text
 * area. CallRegulationWindow sets the text, sizes it against that area and opens the window. While
 * the window is enabled it is registered with BackButtonManager, and Update polls that manager
 * each frame so the device back action reaches OnClickReturn. Close unregisters it and deactivates
 * it.
 */
using FormationMenu;
using UnityEngine;
using UnityEngine.UI;

namespace FormationMenu
{
    public class RegulationWindow : MonoBehaviour
    {
        public Text eMessage;

        public GameObject eScrollRect;

        public GameObject eMask;

        public GameObject eWindowScrollbar;

        private float m_textWidth;
        private float m_textHeight;

        private RegulationWindow.CallbackFunc m_cbb;
        
        public delegate void CallbackFunc();

        private void Awake()
        {
            // The mask's sizeDelta is read once, so later changes to the mask size are not seen by
            // adjustMessage.
            RectTransform component = this.eMask.GetComponent<RectTransform>();
            Vector2 sizeDelta = component.sizeDelta;
            this.m_textWidth = sizeDelta.x;
            this.m_textHeight = sizeDelta.y;
        }

        private void OnEnable()
        {
            BackButtonManager.Instance.AddList(base.gameObject, false);
        }

        /// <summary>
        /// A leading newline is added to the message. The callback replaces any earlier one and
        /// runs only on OK.
        /// </summary>
        public void CallRegulationWindow(string _str, CallbackFunc _cbb)
        {
            string text = "\n";
            text += _str;
            if (this.eMessage != null)
            {
                this.eMessage.text = text;
            }

            m_cbb = _cbb;
            this.adjustMessage();
            base.gameObject.SetActive(true);
        }

        /// <summary>
        /// The width is capped at the mask width and the height is set to the text's preferred
        /// height. Scrolling and the scrollbar are turned on only when that height exceeds the mask
        /// height. For example, with a mask 300 high and a preferred height of 450, the window
        /// scrolls. With a preferred height of 200 it does not.
        /// </summary>
        private void adjustMessage()
        {
            RectTransform component = this.eMessage.GetComponent<RectTransform>();
            Vector2 sizeDelta = component.sizeDelta;
            if (sizeDelta.x > this.m_textWidth)
            {
                sizeDelta.x = this.m_textWidth;
            }
            sizeDelta.y = this.eMessage.preferredHeight;
            component.sizeDelta = sizeDelta;
            ScrollRect component2 = this.eScrollRect.GetComponent<ScrollRect>();
            if (component2 != null && sizeDelta.y > this.m_textHeight)
            {
                component2.vertical = true;
                this.eWindowScrollbar.SetActive(true);
            }
            else
            {
                component2.vertical = false;
                this.eWindowScrollbar.SetActive(false);
            }
        }

        private void Update()
        {
            BackButtonManager.Instance.BackButtonProc(base.gameObject, new BackButtonManager.Callback(this.OnClickReturn));
        }

        /// <summary>
        /// The callback runs before the window closes, so it executes while the window is still
        /// active.
        /// </summary>
        public void OnClickOk()
        {
            Sound.PlayDecideSE();
            if (this.m_cbb != null)
            {
                this.m_cbb();
            }
            this.Close();
        }

        public void OnClickReturn()
        {
            Sound.PlayCancelSE();
            this.Close();
        }

        /// <summary>
        /// Removing the window from the back-button list before deactivating it stops Update's
        /// BackButtonProc from handling a window that is no longer shown.
        /// </summary>
        public void Close()
        {
            BackButtonManager.Instance.DeleteList(base.gameObject);
            base.gameObject.SetActive(false);
        }
    }
}
