/*
 * A scrolling picker for an integer in a range that reuses a fixed pool of cells instead of
 * creating one per number. init checks the range, hides unused cells, sizes the content and calls
 * refresh, which lays the pool out around the current number and writes the numbers into the cell
 * texts. As the content scrolls, OnScrollValueChanged moves cells from one end of the deque to the
 * other and renumbers them. When a jump passes the buffered cells, it falls back to
 * OnScrollLargeStep. The selection is kept as a string, and clicks report the new value through
 * mOnNumValueChange.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumSelectWindow : MonoBehaviour {
	public delegate void OnNumValueChange(int value);

	/// <summary>
	/// Pairs a pool cell's index into eCellTrans, eCellTexts and eToggles with its transform;
	/// m_cells keeps these pairs in top-to-bottom screen order.
	/// </summary>
	private class QueueCell
	{
		public int m_index;
		public RectTransform m_trans;

		public QueueCell( int index, RectTransform cellTrans )
		{
			m_index = index;
			m_trans = cellTrans;
		}
	}

	public RectTransform	eContentTrans;			// content要素
	public RectTransform	eToggleGroupTrans;		// contentにつけられているVerticalLayoutGroupをディスエーブルにしているのでContentのサイズが取得できないので用意している
	public int				eShowCellNum;			// 表示するセルの数
	public RectTransform[]	eCellTrans;				// セル
	public Text[]			eCellTexts;				// セルのテキスト
	public Toggle[]			eToggles;				// セルのトグル
	public LabelToggle[]	eLabelToggles;			// セルのラベルトグル
	public float			eCellSpacing;			// セル間の間隔
	public Scrollbar		eScrollbar;				// スクロールバー

	private Deque<QueueCell>	m_cells;				// セルのキュー配列(使用済みのセルを生成しない為)
	private int					m_startNum;				// スクロールができる数値の最小値
	private int					m_endNum;				// スクロールができる数値の最大値
	private int					m_totNum;				// スクロールできる最大の件数
	private int					m_currNum;				// 現在位置の数値
	private int					m_buffNum;				// 一つのセルの領域にある数値の上下のセルを生成しておく数(eCellTrans.LENGTHからeCellNumを引いて2分割した数)
	private float				m_winHeight;			// 表示できる領域の縦の長さ
	private float				m_cellHeight;			// 一つのセルの高さ
	private float				m_topY;					// 上に存在するセルの座標(数値を適用する)
	private float				m_bottomY;				// 下に存在するセルの座標(数値を適用する)
	private float				m_prevPosition;			// スクロール位置を判定する為の変数
	private int					m_availCellNum;			// 利用可能なセルの数(通常はeCellTrans.Length)
	private string				m_currSelNumStr;		// 現在指定されている数値（数値文字列で保持）
	private bool				m_isToggleUpdating;	// ：Toggle更新中フラグ

	public OnNumValueChange		mOnNumValueChange;

	/** 
	 * 初期化
	 */
	public bool init( int startNum, int endNum, int currNum )
	{
		if(m_cells == null){
			m_cells = new Deque<QueueCell>();
			m_isToggleUpdating = false;	
		}

		//引数チェック
		m_startNum				= startNum;
		m_endNum				= endNum;
		m_currNum				= currNum;
		m_availCellNum			= eCellTrans.Length;
		// Example: 9 cells, eShowCellNum 5, cell height 40 and spacing 10 give m_buffNum 2,
		// m_cellHeight 50 and m_winHeight 250. m_buffNum uses the full pool size even if cells are
		// hidden below.
		m_buffNum				= ( m_availCellNum - eShowCellNum ) / 2;
		m_cellHeight			= eCellTrans[0].sizeDelta.y + eCellSpacing;
		m_winHeight				= m_cellHeight * eShowCellNum;
		m_currSelNumStr			= m_currNum.ToString();

		if( eShowCellNum > eCellTrans.Length )
		{
			Debug.LogError( "ERROR : NumSelectWindow, セルの表示件数 > セルの生成数" );
			return false;
		}

		if( m_endNum < m_startNum )
		{
			Debug.LogError( "ERROR : NumSelectWindow, startNumはendNumと現在値以下にならない" );
			return false;
		}

		m_totNum = m_endNum - m_startNum + 1;

		if( currNum < startNum || currNum > endNum )
		{
			Debug.LogError( "ERROR : NumSelectWindow, currNumはstartNumとendNum以上にしてください" );
			return false;
		}

		for( int i=0; i<eCellTrans.Length; i++ )
		{
			eCellTrans[i].gameObject.SetActive(true);
		}
		// 表示可能なので、生成数より有効数値が小さい場合
		if( endNum - startNum + 1 < eCellTrans.Length )
		{
			// When the range holds fewer numbers than there are cells, the extra cells are hidden
			// and left out of m_availCellNum; for example, a range of 1 to 3 with 9 cells keeps 3
			// cells.
			for( int i=endNum-startNum+1; i<eCellTrans.Length; i++ )
			{
				eCellTrans[i].gameObject.SetActive(false);	// 表示しない
				m_availCellNum--;							// 有効セル数を減らす
			}
		}
		//使用可能セル数が表示件数以下の場合
		int showCellNum = eShowCellNum;
		if( showCellNum > m_availCellNum ){
			// Only a local copy is reduced, so a later init on a longer range uses the full
			// count.
			showCellNum = m_availCellNum;
		}

		// 最初から描画したら、自身に画面端で止まる対応ができないので、目的のセルが真ん中に描画されるように位置調整
		if( ( m_endNum - m_currNum + 1 ) < showCellNum )
		{
			// Pulls the start back so the window is filled up to the end of the range. For
			// example, with range 1 to 100, 5 cells shown and current 98, the start becomes 96.
			// The next check clamps it to startNum when the range is shorter than the window.
			m_currNum = m_endNum - showCellNum + 1;
		}
		if( m_currNum < m_startNum )
		{
			m_currNum = m_startNum;
		}

		//コンテンツサイズの決定
		float contentHeight = m_cellHeight * m_totNum;
		// Content and toggle-group heights are set together to one cell height per number, for
		// example 100 numbers × 50 = 5000.
		eToggleGroupTrans.sizeDelta = eContentTrans.sizeDelta = new Vector2( eContentTrans.sizeDelta.x, contentHeight );

		//------
		//現在値に合わせて生成
		refresh( m_currNum );

		return true;
	}

	/** 
	 * 更新
	 */
	public void refresh( int currNum, float offset = 0 )
	{
		m_currNum				= currNum;
		
		// The pool starts m_buffNum numbers above the current one, clamped to startNum. With the
		// init example and current 50: startNum is 48, content y is 49 × 50 = 2450, m_topY is 2350
		// and m_bottomY is 2800, and the cells sit at y −2350, −2400 and so on, showing 48 to 56.
		int startNum		= m_currNum - m_buffNum;
		if( startNum <= m_startNum )
		{
			startNum = m_startNum;
		}
		// Contentの位置を現在位置に移動する
		eContentTrans.localPosition = new Vector2( 0, ( m_currNum - m_startNum ) * m_cellHeight + offset );

		// Resetting this to 0 makes the next OnScrollValueChanged treat any positive content
		// position as downward movement.
		m_prevPosition		= 0;
		m_topY				= ( startNum - m_startNum ) * m_cellHeight;			// 表示される範囲の先位置がtopにあるセルのポジションに合わせる
		m_bottomY			= m_topY + m_cellHeight * m_availCellNum;

		// Pool cells are queued again in eCellTrans order, so after each refresh index i is the
		// i-th cell from the top.
		m_cells.Clear();		// 既に配置されていたものを中止する

		// セルの最初の値を作成する
		for( int i=0, n=startNum; i<m_availCellNum; i++, n++ )
		{
			// すでに配置されているセルは見えないようにするのでもう一度ポジションを取る必要はある
			eCellTrans[i].localPosition = new Vector2( 0, -m_topY - ( m_cellHeight * i ) );

			m_cells.AddBack( new QueueCell( i, eCellTrans[i] ) );

			// テキストも同時に更新
			eCellTexts[i].text = ( n ).ToString();
		}
		// 更新時には現在のトグルと一致する数値のトグルをオンにしておく
		UpdateToggle();
	}

	/** 
	 * ラージステップ単位のスクロールイベント
	 */
	public void OnScrollLargeStep( float value )
	{
		//-----------------------------------------
		//Contentの位置を現在位置に移動する
		//-----------------------------------------
		//	(コンテンツ総セル数の高さ - 表示可能高さ) * (スクロールバーの値) = スクロール量
		// Y位置から推定するスクロールの値は上から下にスクロールされるので、１減算する
		
		//スクロール量
		float scrollHeight = (1 - value) * (eContentTrans.sizeDelta.y - m_winHeight);

		//切り捨て値で、セル単位の値を求める
		int modulo = (int)Mathf.Floor( scrollHeight / m_cellHeight );	//小数点を返す為、整数にしてあげる

		//余りをY軸のオフセットに指定（例　スクロール量：4.3つまり 100.8 8が余り。これをY軸のスクロールのオフセットにするです。これで滑らかにスクロールできる）
		float contentY		= scrollHeight - modulo * m_cellHeight;

		//現在値を現在のセル単位で求める　( +　最小値から加算される
		int currNum = modulo + m_startNum;	

		// Scrollbar value 1 is the top and 0 is the bottom. With 5000 of content and a 250 window,
		// value 0.5 gives a scroll of 2375, modulo 47, contentY 25 and currNum 48 when startNum is
		// 1; refresh then puts the content at 47 × 50 + 25 = 2375.
		refresh( currNum, contentY );
	}

	/** 
	 * スロールしたときのイベント
	 */
	public void OnScrollValueChanged( float value )
	{
		// The argument is replaced by the scrollbar's current value, which is only used by the
		// large-step fallback.
		value = eScrollbar.value;
		float cPos = eContentTrans.localPosition.y;

		//---
		// コンテンツ上部先端からセルが下部に移動するまでの一致する境界の座標
		//　CONTENT上部 + (コンテンツ次元 - ウィンドウ次元 ) - 利用可能な余り縦幅＝　下部コンテンツの境界線位置
		//　例 CONTENT上部 + (550 - 100) - 50 = 境界線の数値

		//-------CONTENT上部----------		<<<< contentTransform上の座標
		//				|					
		//|------------450-1------------|	<<<< セルが上部に到達する境界線の座標めちゃんこ大事
		//|			| WINDOW 450|		|	<<<< WINDOWの高さ
		//|------------450-2------------|	<<<< セルがコンテントから完全に出る座標　これが可変値 CELLTOP + (コンテントの長さ 550) - (初期位置から取得した利用可能な縦幅) = 100
		//				|
		//-------CELLTOP--------------		<<<< CELL作成時、コンテンツの最上部に配置し、そこから利用可能区間を足した値が最下部の値になる。


		//下方向にスクロールしたとき
		if( cPos > m_prevPosition )
		{
			// Counts the whole spare cells below the window's bottom edge; a negative count means
			// the content moved past the buffer, so the pool is rebuilt by a large step. For
			// example, after refresh(50) a cPos of 2460 gives floor((2800 − 2460 − 250) / 50) = 1.
			int cellNum = (int)Mathf.Floor( ( m_bottomY - cPos - m_winHeight ) / m_cellHeight );

			if( cellNum < 0 ){
				OnScrollLargeStep( value ); //大きく移動する
				return;
			}

			// The last cell's text is the highest number shown, and each moved cell continues
			// counting up from it.
			int num	= int.Parse( eCellTexts[m_cells.Get( m_cells.Count - 1 ).m_index].text );

			// Moves enough front cells to the bottom to restore m_buffNum spare cells below, and
			// moves none once cellNum reaches m_buffNum. In the example, the cell showing 48 moves
			// to y −2800 as 57, and both edges shift by 50.
			for( int i=0; i<m_buffNum-cellNum; i++ )
			{
				//-----
				//生成済みセルを後ろから先に移動して再利用する
				//-----
				QueueCell removeCell	= m_cells.RemoveFront();
				removeCell.m_trans.localPosition = new Vector2( 0, -m_bottomY );
				eCellTexts[removeCell.m_index].text	= (++num).ToString();

				//-----
				//境界線更新
				//-----
				m_topY	+= m_cellHeight;
				m_bottomY += m_cellHeight;

				//後ろに格納
				m_cells.AddBack( removeCell );
			}
		}
		//上方向
		else if( cPos < m_prevPosition )
		{
			//---------
			//上方向へのスクロールを感知した時点で、最上部にあるcontentがセルの配置数
			//常に真ん中にセルがくるように設定する。
			//--------
			int cellNum = (int)Mathf.Floor( ( cPos - m_topY ) / m_cellHeight );

			// cellNum counts the whole spare cells above the window's top edge, and a negative
			// count again falls back to a large step.
			if( cellNum < 0 ){
				OnScrollLargeStep( value );
				return;
			}
			// The first cell holds the lowest number shown; moved cells count down from it and are
			// placed one cell above m_topY.
			int num	= int.Parse( eCellTexts[m_cells.Get( 0 ).m_index].text );

			for( int i=0; i<m_buffNum-cellNum; i++ )
			{
				//-----
				//生成済みセルを先から後に移動して再利用する
				//-----
				QueueCell removeCell	= m_cells.RemoveBack();
				removeCell.m_trans.localPosition = new Vector2( 0, -( m_topY - m_cellHeight ) );
				eCellTexts[removeCell.m_index].text	= (--num).ToString();

				//----
				//境界線の移動
				//----
				m_topY		-= m_cellHeight;
				m_bottomY	-= m_cellHeight;

				//先に格納
				m_cells.AddFront( removeCell );
			}
		}

		// 更新
		m_prevPosition		= cPos;

		// 更新時には現在のトグルと一致する数値のトグルをオンにしておく
		UpdateToggle();
	}

	/** 
    * 選択されている値を取得する
    */
	public int getSelectNum()
	{
		// Parses the stored string, so the result is the last clicked number, or the value given
		// to init if nothing has been clicked.
		return int.Parse( m_currSelNumStr );
	}

	/** 
	 * 現在の選択状態のチェックをつける
	 */
	private void UpdateToggle()
	{
		// The flag is set while the toggles are rewritten, so OnClickToggle returns at once if it
		// is invoked during this loop.
		m_isToggleUpdating = true;

		for( int i=0; i<eCellTexts.Length; i++ )
		{
			// Matching is done by text, so whichever recycled cell shows the selected number is
			// checked; the checked toggle is disabled so clicking it cannot uncheck it.
			if(eCellTexts[i].text == m_currSelNumStr)
			{
				eToggles[i].isOn = true;
				eToggles[i].enabled = false;
			}
			else
			{
				eToggles[i].isOn = false;
				eToggles[i].enabled = true;
			}
			eLabelToggles[i].UpdateView();
		}

		m_isToggleUpdating = false;
	}

	public void OnClickToggle(Text text)
	{
		if( m_isToggleUpdating ){
			return;
		}
		
		// The clicked cell's text is the number itself; clicking the same number again changes
		// nothing and fires no callback.
		string selStr = text.text;
		if( selStr == m_currSelNumStr )
		{
			//変化なしのため解除
			return;
		}
		
		// 選択が変わっていたら更新
		m_currSelNumStr = selStr;
		
		UpdateToggle();
		
		if(mOnNumValueChange != null){
			mOnNumValueChange( int.Parse( selStr ) );
		}
	}
}
