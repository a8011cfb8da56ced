/**
 * @file BelleVoReviewPrompt.cs
 * @brief SOCCER PRIDE 用のレビュー催促システム.レビュー前に登録.
 */
using UnityEngine;

/// <summary>
/// Builds the review-request dialog for each event kind and gates it through the overrides below.
/// It then records the player's button choice in SaveDataManager.Data and saves after every change.
/// </summary>
public class BelleVoReviewPrompt : ReviewPrompt<BelleVoReviewPrompt>
{
	public static int VERSION = 3 ;

	// 催促イベント種別
	public enum ReviewEventKind : int
	{
		AREA_END = 0, // エリア１クリア時 
		CUP_END,      // カップ戦入賞時 
		SCOUT_RESULT, // 選手スカウト結果確認時に★６が登場した時 
	}

	// 確認項目マスターデータ
	public enum ReviewTrigger : int
	{
		INVALID = 0,                       // 無効
		ENABLE_REVIEW_PROMPT_POINT_1 = 1,  // エリア１クリア時 
		ENABLE_REVIEW_PROMPT_POINT_2 = 2,  // 3位入賞
		ENABLE_REVIEW_PROMPT_POINT_3 = 3,  // 2位入賞
		ENABLE_REVIEW_PROMPT_POINT_4 = 4,  // スカウト結果に旧確、リミテッド含むキャラが出た時. 
	}

	private static int BUTTON_INDEX_DOREVIEW  = 0 ;
	private static int BUTTON_INDEX_SUPPORT   = 1 ;
	private static int BUTTON_INDEX_NEVERREVIEW = 2 ;

	private static int EXCELLENCE_AREA_ID = 4 ;   // 好敵手となるエリアID.( 5 の場合.エリアが変わったら変更入る.  )
	public static int TARGET_RARITY = 6 ;     // ターゲットとなるレアリティ（ 6 は、旧確 ）

	bool m_activeWindow = false;

	/// <summary>
	/// On each frame where a three-button dialog exists and this object opened one, the back-button
	/// handler is registered again so that back presses are swallowed.
	/// </summary>
	void Update()
	{
			
		if ( IsExistDialog && m_activeWindow == true )
		{
			backButtonDisabled();
		}
	}
	static BackButtonManager.Callback cdh;
	/// <summary>
	/// BackButtonを押した時動かないようにします
	/// </summary>
	private void backButtonDisabled()
	{
		// Registers an empty delegate for this object, so a back press runs nothing while the
		// prompt is open.
		BackButtonManager.Instance.BackButtonProc(
			this.gameObject,
			delegate ()
			{
			}
			);

	}

	/// <summary>
	/// Casts the kind to int for the base showDialog overload, which receives kind and val along
	/// with the resolved texts.
	/// </summary>
	void showReviewPrompt( ReviewEventKind kind, int val, string title, string msg, string btn1, string btn2, string btn3, bool tapWait )
	{
		showDialog( (int)kind, val, title, msg, btn1, btn2, btn3, tapWait );
	}

	/// <summary>
	/// Same as the overload below, with tapWait passed as false.
	/// </summary>
	public void ShowReviewPrompt( ReviewEventKind kind, int val, int exVal = -1 )
	{
		ShowReviewPrompt( kind, false, val, exVal );
	}

	/// <summary>
	/// Resolves the localized texts for the event and returns without showing anything when the
	/// event does not qualify. Only a case that reaches the end of the switch calls
	/// showReviewPrompt.
	/// </summary>
	public void ShowReviewPrompt( ReviewEventKind kind, bool tapWait, int val, int exVal = -1 )
	{
		string title = null ;
		string msg = null ;
		string btn1 = null ;
		string btn2 = null ;
		string btn3 = null ;

		switch ( kind )
		{
		case ReviewEventKind.AREA_END:
			title = TextDataManager.Change( "MSG_REVIEW_PROMPT_01" ) ;
			msg   = TextDataManager.Change( "MSG_REVIEW_PROMPT_06" );
			btn1  = TextDataManager.Change( "MSG_REVIEW_PROMPT_03" );
			btn2  = TextDataManager.Change( "MSG_REVIEW_PROMPT_04" );
			btn3  = TextDataManager.Change( "MSG_REVIEW_PROMPT_05" );
			break ;
		case ReviewEventKind.CUP_END:
			// Only val 4 or 5 together with exVal 2 continue. For example, val 4 with exVal 1
			// returns, and val 3 returns whatever exVal is.
			if ( val == 4 || val == 5 )
			{
				// カップ結果が３位、２位 
				if ( exVal != 2 )
				{
					// 女子大会ではないので、終了 
					return ;
				}
			}
			else
			{
				return ;
			}
			title = TextDataManager.Change( "MSG_REVIEW_PROMPT_01" ) ;
			if ( val == 4 )
			{
				//３位入賞
				msg = TextDataManager.Change("MSG_REVIEW_PROMPT_07");
			}else if (val == 5)
			{
				//２位入賞
				msg = TextDataManager.Change("MSG_REVIEW_PROMPT_08");
			}
			else
			{
				msg = TextDataManager.Change("MSG_REVIEW_PROMPT_02");
			}
			btn1 = TextDataManager.Change( "MSG_REVIEW_PROMPT_03" );
			btn2 = TextDataManager.Change( "MSG_REVIEW_PROMPT_04" );
			btn3 = TextDataManager.Change( "MSG_REVIEW_PROMPT_05" );
			break ;
		case ReviewEventKind.SCOUT_RESULT:
			// Here val is checked as a count of qualifying results, and exVal is reused as the
			// footballer id for the lookup below.
			if ( val <= 0 )
			{
				// ガチャ結果、★６無し
				return ;
			}
			// The saved rare-scout count must reach the constant REVIEW_PROMPT_SCOUT_NUM. With a
			// constant of 3 and a count of 2, no prompt appears.
			if ( SaveDataManager.Data.m_RarePlayerScoutNum < GameConstantDataManager.Get( "REVIEW_PROMPT_SCOUT_NUM" ).intValue )
			{
				// 必要回数以下
				return ;
			}
			int rarity_id = 0 ;
			string franchise_name = string.Empty ;
			string playerName = string.Empty ;
			string year = string.Empty ;
			PcFootballerData pcFbData = PcFootballerDataManager.Get( exVal ) ;
			// When the id is unknown, the message is still formatted, using rarity 0 and empty
			// strings.
			if ( pcFbData != null )
			{
				rarity_id = pcFbData.rarity_id ;
				// フランチャイズはプレイヤー名に足す
				franchise_name = PcFootballerSpecialtiesDataManager.Get(pcFbData.other_pc_footballers_specialty_id).name;
				if(string.IsNullOrEmpty(franchise_name) == false)
				{
					// A non-empty specialty name is wrapped in brackets, so X becomes [X]. An
					// empty name stays empty, so nothing extra appears before the player name.
					franchise_name = string.Format ("[{0}]", franchise_name);
				}
				playerName = pcFbData.name ;
				year = pcFbData.playing_year ;
			}

			title = TextDataManager.Change( "MSG_REVIEW_PROMPT_01" ) ;
			// The text template receives four arguments in this order: rarity, bracketed
			// specialty, player name, playing year.
			msg   = string.Format( TextDataManager.Change( "MSG_REVIEW_PROMPT_09" ), rarity_id, franchise_name, playerName, year );
			btn1  = TextDataManager.Change( "MSG_REVIEW_PROMPT_03" );
			btn2  = TextDataManager.Change( "MSG_REVIEW_PROMPT_04" );
			btn3  = TextDataManager.Change( "MSG_REVIEW_PROMPT_05" );
			break ;
		default:
			return ;
		}
		showReviewPrompt( kind, val, title, msg, btn1, btn2, btn3, tapWait );
	}


	public void CheckVersion()
	{
		checkVersion();
	}


	/// <summary>
	/// Any one of the three saved answers suppresses every later prompt until checkVersion clears
	/// them.
	/// </summary>
	protected override bool isReviewed()
	{
		if( SaveDataManager.Data.m_RejectedReview == true ){ return true ;} // 何もしなら選択したら、後のイベントは発生しない.
		if( SaveDataManager.Data.m_AlreadyReviewed == true ){ return true ;} // レビューをクリックした事がある.
		if( SaveDataManager.Data.m_SelectedSupport == true ){ return true ;} // サポートを呼んだ事がある。
		return false ;
	}

	/// <summary>
	/// Maps kind and val to a trigger: AREA_END needs val 4, CUP_END needs val 4 or 5, and
	/// SCOUT_RESULT accepts any val. Unmatched combinations stay INVALID and return false before
	/// any master-data lookup.
	/// </summary>
	protected override bool isExecutable( int kind, int val )
	{
		ReviewTrigger trigger = ReviewTrigger.INVALID ;

		switch (  kind )
		{
		case (int)ReviewEventKind.AREA_END:
			switch ( val )
			{
			case 4:
				trigger = ReviewTrigger.ENABLE_REVIEW_PROMPT_POINT_1 ;
				break ;
			} 
			break ;
		case (int)ReviewEventKind.CUP_END:
			switch ( val )
			{
			case 4:
				trigger = ReviewTrigger.ENABLE_REVIEW_PROMPT_POINT_2 ;
				break ;
			case 5:
				trigger = ReviewTrigger.ENABLE_REVIEW_PROMPT_POINT_3 ;
				break ;
			}
			break ;
		case (int)ReviewEventKind.SCOUT_RESULT:
			trigger = ReviewTrigger.ENABLE_REVIEW_PROMPT_POINT_4 ;
			break ;
		}
		if ( trigger == ReviewTrigger.INVALID ){ return false ;}

		return loadMasterData( trigger );
	}


	protected override void showDialog( string title, string msg, string btn1, string btn2, string btn3, bool tapWait )
	{
		// Set before the dialog is shown so that Update starts suppressing back presses; the
		// dialog callback clears it again.
		m_activeWindow = true;

		BackButtonManager.Instance.AddList(this.gameObject, false);

		ThreeButtonDialog.Show(new ThreeButtonDialog.stThreeButtonDialogParam(
			title, msg, btn1, btn2, btn3, tapWait,
			delegate (int idx)
			{
				// Runs the button action first, then ends back-button suppression and removes this
				// object from the back-button list it was added to above.
				close(idx);
				m_activeWindow = false;
				BackButtonManager.Instance.DeleteList(this.gameObject);
				return true;
			}
		));
	}

	public bool IsExistDialog
	{
		get
		{
			return ThreeButtonDialog.s_IsExistDialog;
		}
	}

	protected override void checkVersion ()
	{
		// When the saved version differs from 3, the three answer flags and the rare-scout count
		// are cleared. The new version is then saved once, so the player is asked again.
		if ( SaveDataManager.Data.m_ReviewVersion != 3 )	// Verが違うと、レビューで回答していない状態にする.
		{
			SaveDataManager.Data.m_AlreadyReviewed = false ;		// レビューをクリックした事がある.
			SaveDataManager.Data.m_RejectedReview = false ;		  // レビューお断り.
			SaveDataManager.Data.m_SelectedSupport = false ;		// サポートクリック
			SaveDataManager.Data.m_RarePlayerScoutNum = 0 ;		  // レアスカウントのリセット.
			SaveDataManager.Data.m_ReviewVersion = 3 ;	  // Version登録.
			updateExecLogData() ;
		}
	}

	protected override void updateExecLogData ()
	{
		// Every flag change goes through here, so each answer is written to storage immediately.
		SaveDataManager.Save() ;
	}

	protected override void openStorePage()
	{
		GameCommonManager.OpenUpdateURL() ;
		SaveDataManager.Data.m_AlreadyReviewed = true ;// レビューをクリックした事がある.
		updateExecLogData() ;
	}

	protected override void openSupportPage()
	{
		ZendeskManager<BelleVoZendeskManager>.Instance.CreateTicket(BelleVoZendeskManager.TicketType.REVIEW);
		SaveDataManager.Data.m_SelectedSupport = true ;		// サポートクリック
		updateExecLogData() ;
	}

	/**
	 * 各ボタンを押した時の処理.
	 */
	protected override void close( int index )
	{
		// Index 0 opens the store, 1 opens support and 2 refuses. Any other index does nothing, so
		// no flag is saved and later prompts can still appear.
		switch ( index )
		{
		case 0 :
		        // 良いねボタン
			openStorePage() ;
			break ;
		case 1 :
		        // 改善するよ
			openSupportPage() ;
			break ;
		case 2 :
		        // 二度と見ない
			onExecExtra() ;
			break ;
		default :
			break;
		}

	}
	protected override void onExecExtra()
	{
		SaveDataManager.Data.m_RejectedReview = true ;		    // 何もしなら選択したら、後のイベントは発生しない.
		updateExecLogData() ;
	}


	/**
	 * レビュー催促を促す見極めを実施するマスターデータから保存値を取得し実施可能かどうか確認する.
	 */
	private bool loadMasterData(ReviewTrigger val){
		// The trigger's enum name is used as the constant's key, for example
		// ENABLE_REVIEW_PROMPT_POINT_2. Only an int value of exactly 1 enables the trigger.
		int v = GameConstantDataManager.Get (val.ToString ()).intValue;
		return v == 1;
	}

	
}
