/*
 * Builds a combo box's list rows from strings. Add keeps each text in m_texts and its cloned
 * prefab row in m_items at the same index. A row's button reports that index to the nearest
 * ComboBox and hides the list. Reset empties both lists together, so the next Add starts again at
 * 0.
 */
namespace ExtUI
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;

    /// <summary>
    /// ComboBox のドロップダウンリスト．One button row per string under the grid; choosing a row
    /// hands its index to the ComboBox above and closes the list.
    /// </summary>
    public class DropDownList : MonoBehaviour
    {
        public GridLayoutGroup _Layout = null;           // 項目を並べるグリッド
        public GameObject _ItemPrefab = null;            // 項目（Button と Text）
        public Scrollbar _Scrollbar = null;              // スクロールバー
        public GameObject _SlidingArea = null;           // スクロールバーの可動域
        public Image _ScrollbarHandle = null;            // スクロールバーのつまみ

        private List<string> m_texts = new List<string>();
        private List<GameObject> m_items = new List<GameObject>();

        // 項目数
        public int Count()
        {
            return m_texts.Count;
        }

        // 項目の文字列（範囲外は空）
        public string GetText( int index )
        {
            // An index such as -1 or Count gives string.Empty instead of throwing.
            if( index < 0 || index >= m_texts.Count )
            {
                return string.Empty;
            }
            return m_texts[index];
        }

        // 追加：追加した項目の番号を返す
        public int Add( string text )
        {
            // The index is read before the add, so the first text gets 0 and matches its row's
            // place in m_items.
            int index = m_texts.Count;
            m_texts.Add( text );

            GameObject item = Instantiate( _ItemPrefab ) as GameObject;
            // With false, the row keeps its prefab local layout and the grid positions it.
            item.transform.SetParent( _Layout.transform, false );
            item.SetActive( true );
            item.GetComponentInChildren<Text>( true ).text = text;
            Button button = item.GetComponent<Button>();
            if( button != null )
            {
                // Each lambda captures its own call's index, so a button keeps reporting its row
                // after later adds.
                button.onClick.AddListener( () => { onClickItem( index ); } );
            }
            m_items.Add( item );
            return index;
        }

        // リセット
        public void Reset()
        {
            foreach( GameObject item in m_items )
            {
                Destroy( item );
            }
            m_items.Clear();
            m_texts.Clear();
        }

        private void onClickItem( int index )
        {
            // The search starts at this object and goes upward. With no ComboBox, nothing is
            // reported but the list still closes.
            ComboBox combo_box = GetComponentInParent<ComboBox>();
            if( combo_box != null )
            {
                combo_box.ApplySelectItem( index );
            }
            gameObject.SetActive( false );
        }
    }
}
