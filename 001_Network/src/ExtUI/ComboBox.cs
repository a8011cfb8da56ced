/*
 * A Unity UI combo box: a text field with a pull-down button that shows or hides a DropDownList of
 * string items. The items live in the DropDownList and the shown text in the Text component; this
 * component keeps the selected index, lays out the button, list, grid and scrollbar from
 * _ComboBoxSize and _DropDownListMax in refresh, and hides its list in LateUpdate whenever another
 * combo box was opened last. Setters for position, size, row count, font size and text call
 * refresh at once, while Add and Reset only raise a flag that LateUpdate acts on. GetPrefab
 * instantiates the prefab from Resources.
 */
namespace ExtUI
{
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections.Generic;

    [RequireComponent(typeof(UnityEngine.UI.Image))]
    [RequireComponent(typeof(UnityEngine.UI.Button))]
    public class ComboBox : MonoBehaviour
    {
        // プレハブのパス
        static readonly string _ComboBoxPrefabPath = "Common/ExtUI/ComboBox";

        public Text _Text = null; // 項目表示テキスト
        public Button _PullDownButton = null; // プルダウンボタン
        public DropDownList _DropDownList = null; // ドロップダウンリスト
        /// <summary>
        /// Readonly; only Spacing.y is used in layout, as the vertical gap between the box and the
        /// list.
        /// </summary>
        public readonly Vector2 _Spacing = new Vector2( 1f, 1f ); // スペーシング
        public Vector2 _ComboBoxSize = new Vector2( 160f, 30f ); // コンボボックスの大きさ
        /// <summary>
        /// Most rows the list shows at once; with more items the list height stays at this many
        /// rows and the scrollbar is turned on when the list is opened.
        /// </summary>
        public int _DropDownListMax = 5;  // リスト項目数
        /// <summary>
        /// Stays -1 until SetSelectIndex or ApplySelectItem stores an index; the index is not
        /// checked against the item count.
        /// </summary>
        private int m_selected = -1;
        /// <summary>
        /// Raised by Add and Reset and consumed once in the next LateUpdate.
        /// </summary>
        private bool m_req_update = false;

        // インスタンスＩＤ
        static private int m_instance_id = -1;

        private void Awake()
        {
            // The list and its scrollbar start hidden; OnClickPullDown is what shows them.
            if( _DropDownList )
            {
                if( _DropDownList._Scrollbar != null )
                {
                    _DropDownList._Scrollbar.gameObject.SetActive( false );
                }
                _DropDownList.gameObject.SetActive( false );
            }
            m_req_update = false;
        }

        // Use this for initialization
        void Start()
        {
            update();
        }

        // Update is called once per frame
        void LateUpdate()
        {
            // m_instance_id is static and shared by every combo box, holding the ID of the one
            // opened last, so opening one box hides the list of every other box on the next
            // LateUpdate.
            if( m_instance_id != GetInstanceID() )
            {
                _DropDownList.gameObject.SetActive( false );
            }
            if( m_req_update )
            {
                update();
                m_req_update = false;
            }
        }

        private void OnApplicationQuit()
        {
            Destroy(this);
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// OnValidate runs in the editor when inspector values change, so size and row-count edits
        /// are laid out immediately.
        /// </summary>
        private void OnValidate()
        {
            refresh();
        }

        // ボタンを押したとき
        public void OnClickPullDown()
        {
            bool is_active = true;

            m_instance_id = GetInstanceID();

            if( _DropDownList != null ){
                // Comparing activeSelf with true toggles the list: an open list closes and a
                // closed one opens.
                _DropDownList.gameObject.SetActive( _DropDownList.gameObject.activeSelf != is_active);
                // The scrollbar is shown only when the items outnumber _DropDownListMax, e.g. 8
                // items with a max of 5.
                _DropDownList._Scrollbar.gameObject.SetActive((_DropDownList.Count() > _DropDownListMax));
            }
        }

        // update
        private void update()
        {
        }

        // リフレッシュ
        private void refresh()
        {
            // コンボボックス
            RectTransform rect_trans = gameObject.GetComponent<RectTransform>();
            rect_trans.sizeDelta = _ComboBoxSize;

            float y;
            float w, h;
            float h_list = 0;

            // プルダウンボタンと調整
            if (_PullDownButton)
            {
                rect_trans = _PullDownButton.GetComponent<RectTransform>();
                if( rect_trans != null )
                {
                    rect_trans.anchorMin = new Vector2( 0.5f , 0.5f );
                    rect_trans.anchorMax = new Vector2( 0.5f , 0.5f );
                    rect_trans.pivot     = new Vector2( 0.5f , 0.5f );
                    // The button is a square as high as the box, pushed to the right end: with the
                    // default 160 by 30 size it is 30 by 30 at x = (160 - 30) / 2 = 65.
                    w = _ComboBoxSize.y;
                    rect_trans.sizeDelta = new Vector2(  w , _ComboBoxSize.y );

                    w = (_ComboBoxSize.x - w) / 2;
                    _PullDownButton.transform.localPosition = new Vector3(w,0,0);
                }
            }

            // リストと調整
            if( _DropDownList )
            {
                // ドロップダウンリスト
                rect_trans = _DropDownList.GetComponent<RectTransform>();
                if( rect_trans != null )
                {
                    rect_trans.anchorMin = new Vector2( 0.5f , 1f );
                    rect_trans.anchorMax = new Vector2( 0.5f , 1f );
                    rect_trans.pivot     = new Vector2( 0.5f , 0.5f );

                    int count;
                    // Visible rows are capped at _DropDownListMax, so with 30-high rows, a max of
                    // 5 and 8 items the list viewport is 150 high (kept in h_list); with 3 items
                    // it is 90.
                    if( _DropDownListMax < _DropDownList.Count() )
                    {
                        count = _DropDownListMax;
                    }
                    else
                    {
                        count = _DropDownList.Count();
                    }
                    h = _ComboBoxSize.y * count;
                    h_list = h;
                    rect_trans.sizeDelta = new Vector2( _ComboBoxSize.x ,  h );

                    // For the 150-high list, y = -((30 + 150) / 2 + 1) = -91, which puts the
                    // list's top edge Spacing.y below the box's bottom edge, measured from the
                    // box's vertical centre.
                    y = - (( _ComboBoxSize.y + rect_trans.sizeDelta.y ) / 2 + _Spacing.y );
                    _DropDownList.transform.localPosition = new Vector3(0,y,0);
                }

                // リスト項目の制御
                GridLayoutGroup gridGroup = _DropDownList._Layout;
                if( gridGroup != null )
                {
                    gridGroup.cellSize = _ComboBoxSize;
                    rect_trans = gridGroup.GetComponent<RectTransform>();
                    if( rect_trans != null )
                    {
                        rect_trans.anchorMin = new Vector2( 0.5f , 1f );
                        rect_trans.anchorMax = new Vector2( 0.5f , 1f );
                        rect_trans.pivot     = new Vector2( 0.5f , 0.5f );
                        // The grid holds every item, not just the visible ones, so with 8 items it
                        // is 240 high against a 150 viewport.
                        h = _ComboBoxSize.y * _DropDownList.Count() ;
                        rect_trans.sizeDelta = new Vector2( _ComboBoxSize.x , h ) ;

                        if( h_list < rect_trans.sizeDelta.y )
                        {
                            // A taller grid is shifted down by half the difference, here -(240 -
                            // 150) / 2 = -45, so its top row lines up with the top of the
                            // viewport; a grid that fits stays at 0.
                            y = -( ( rect_trans.sizeDelta.y - h_list ) / 2 );
                        }
                        else
                        {
                            y = 0;
                        }
                        gridGroup.transform.localPosition = new Vector3(0,y,0);
                    }
                }

                // スクロールバー
                Scrollbar _Scrollbar = _DropDownList._Scrollbar;
                if( _Scrollbar != null )
                {
                    rect_trans = _Scrollbar.GetComponent<RectTransform>();
                    float handle_w = 0;
                    if( rect_trans != null )
                    {
                        rect_trans.anchorMin = new Vector2( 0.5f , 0.5f );
                        rect_trans.anchorMax = new Vector2( 0.5f , 0.5f );
                        rect_trans.pivot     = new Vector2( 0.5f , 0.5f );
                        w = _ComboBoxSize.y;
                        // The scrollbar runs the full viewport height (h_list) and shares the
                        // pull-down button's width and right-hand x position.
                        rect_trans.sizeDelta = new Vector2(  w , h_list );
                        handle_w = rect_trans.sizeDelta.x;

                        w = (_ComboBoxSize.x - w) / 2;
                        _Scrollbar.transform.localPosition = new Vector3(w,0,0);

                        if (_DropDownList._SlidingArea != null )
                        {
                            rect_trans = _DropDownList._SlidingArea.GetComponent<RectTransform>();
                            if( rect_trans != null )
                            {
                                // Handle width becomes (scrollbar width + sliding-area
                                // sizeDelta.x) / 2, e.g. (30 + (-20)) / 2 = 5; without a sliding
                                // area it stays the full scrollbar width.
                                handle_w = (handle_w - (-rect_trans.sizeDelta.x)) / 2 ;
                            }
                        }

                        // ハンドル調整
                        Image _ScrollbarHandle = _DropDownList._ScrollbarHandle;
                        if (_ScrollbarHandle != null)
                        {
                            rect_trans = _ScrollbarHandle.gameObject.GetComponent<RectTransform> ();
                            if (rect_trans != null) {
                                // With stretched anchors, sizeDelta.x is added to the parent's
                                // width rather than being an absolute width.
                                rect_trans.anchorMin = new Vector2( 0f , 0f );
                                rect_trans.anchorMax = new Vector2( 1f , 1f );
                                rect_trans.pivot     = new Vector2( 0.5f , 0.5f );
                                rect_trans.sizeDelta = new Vector2(  handle_w , rect_trans.sizeDelta.y);
                            }
                            Vector3 pos = _ScrollbarHandle.transform.localPosition;
                            // Only x is reset to 0, so any vertical offset the handle already has
                            // is kept.
                            _ScrollbarHandle.transform.localPosition = new Vector3( 0 ,pos.y ,pos.z );
                        }

                    }
                }
            }
        }

        // ポジションセット
        public void SetPosition(Vector3 pos)
        {
            transform.localPosition = pos;
            refresh();
        }

        // サイズセット
        public void SetSize(Vector2 size)
        {
            _ComboBoxSize = size;
            refresh();
        }

        // 最大表示数セット
        public void SetMax(int max)
        {
            _DropDownListMax = max;
            refresh();
        }
        
        // text fontsizeセット
        public void SetTextFontSize(int fontSize)
        {
            if (_Text)
            {
                _Text.fontSize = fontSize;
            }
            refresh();
        }
        
        // テキストセット
        public void SetText(string text)
        {
            if( _Text )
            {
                // A null text is stored as an empty string.
                _Text.text = text ?? string.Empty;
            }
            refresh();
        }

        // テキスト取得
        public string GetText()
        {
            if( _Text )
            {
                return _Text.text;
            }
            return null;
        }

        // テキスト取得
        public string GetText( int  index )
        {
            if( _DropDownList )
            {
                return _DropDownList.GetText( index );
            }
            return null;
        }
        
        // 現在選択している項目にポインタ移動
        public void SetSelectIndex( int select)
        {
            m_selected = select;
            // The text is taken from the drop-down list, so without a list it becomes empty; the
            // index is stored either way.
            SetText(GetText(select));
        }

        // 選択しているものを返す
        public int GetSelectIndex()
        {
            return m_selected;
        }

        // リセット
        public void Reset()
        {
            if( _DropDownList != null )
            {
                _DropDownList.Reset();
                // Only the update flag is raised; refresh is not called, so list and grid heights
                // keep the old item count until a setter or OnValidate runs refresh.
                m_req_update = true;
            }
        }
        // 文字列追加
        public int Add( string text)
        {
            int ret = -1;
            if( _DropDownList != null )
            {
                ret = _DropDownList.Add(text);
                m_req_update = true;
            }
            return ret;
        }

        // 文字列リスト追加
        public void Add( string[] text)
        {
            if( _DropDownList != null && text != null)
            {
                // The flag is raised inside the loop, so an empty array leaves it unset; the index
                // returned by DropDownList.Add is discarded.
                for( int i=0;i<text.Length;i++ )
                {
                    _DropDownList.Add(text[i]);
                    m_req_update = true;
                }
            }
        }
        // 文字列リスト追加
        public void Add( List<string> text)
        {
            if( _DropDownList != null && text != null)
            {
                for( int i=0;i<text.Count;i++ )
                {
                    _DropDownList.Add(text[i]);
                    m_req_update = true;
                }
            }
        }

        // アイテムが選択された際の処理
        public void ApplySelectItem( int index)
        {
            if( _DropDownList != null && _Text != null )
            {
                m_selected = index;
                // Unlike SetSelectIndex, this changes nothing unless both the list and the Text
                // exist, and it does not call refresh.
                _Text.text = _DropDownList.GetText( index );
            }
        }

        //プレハブを返す
        public static GameObject GetPrefab( string text = default(string) )
        {
            // Each call instantiates a new copy of the Resources prefab; with the default null
            // text the copy keeps Unity's "(Clone)" name.
            GameObject prefab = Instantiate(Resources.Load(_ComboBoxPrefabPath)) as GameObject;
            if (text != null)
            {
                prefab.name = text;
            }
            return prefab;
        }
    }
}
