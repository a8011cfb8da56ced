/*
 * Runs the assistant character's speech window on the top screen. It builds a queue of navigation
 * messages from badge values, tutorial flags, cup and guild schedules and saved view times. It
 * then reveals each message a few characters per frame, keeping rich-text tags closed, and points
 * a footer-menu arrow at the related menu. InitMessage builds the list and calls SetMessage,
 * Update advances the typing and the arrow visibility every frame, and SetNextNaviMessage walks
 * the list, skipping entries whose badge has dropped to zero and playing the exit animation after
 * the last one. The shared state is the message index m_msgId, the visible-character count
 * m_textCnt and the page array; an m_msgId of -1 marks the end, and Update then hides the
 * character once the animation controller reports finished. With mIsDialog set, the same class
 * works as a paged dialog fed by SetMessage(title, msg), and Close reveals, pages and then
 * finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataBase;

//********************************************
// SecretaryManagerクラス
//********************************************
public class SecretaryManager : Dialog
{
	/// <summary>
	/// Typing state for the current page: WAIT lasts one Update, ONE_CHARA reveals text, and ALL
	/// means the whole page is shown.
	/// </summary>
	private enum STEP
	{
		WAIT,
		ONE_CHARA,
		ALL,
	};

    /// <summary>
    /// One queued navigation entry: its kind, which picks the footer arrow and the save slot
    /// stamped when shown; the text, already fetched; and, used only for UNION_BELONG, the schedule
    /// id to remember.
    /// </summary>
    public class NaviMsgInfo
    {
        public NAVI_MSG m_Type;
        public string m_Msg;
        public string m_SaveId;

        public NaviMsgInfo()
        {
            m_Type = NAVI_MSG.CUP_RESULT;
            m_Msg = null;
            m_SaveId = null;
        }

        public NaviMsgInfo(NAVI_MSG type, string msg, string save_id = null)
        {
            m_Type = type;
            m_Msg = msg;
            m_SaveId = save_id;
        }
    }

    public Image ePanel;
	public Text eSecretaryText;
	public Text eText;
	/// <summary>
	/// Text of the page being revealed; null means there is nothing to show, and Update then skips
	/// the typing step.
	/// </summary>
	private string m_messageStr = string.Empty;
	/// <summary>
	/// Pages produced by splitting on CODE_NEW_PAGE; stays null in navigation mode unless
	/// SetMessage(title, msg) has been called.
	/// </summary>
	private string[] m_messagesArray;
	private int m_page = 0;

	public GameObject eButtonDown;
	/// <summary>
	/// When true, setPage shows the down button no matter how many pages remain.
	/// </summary>
	private bool m_isDownEnable = false;

	public AnimationControler eSecretaryAnimCtrl = null;
	public Animator eSecretaryAnimator = null;
	public GameObject eSecretaryObj = null;
	public GameObject eWindowObj = null;

	/// <summary>
	/// State name passed to Animator.Play by SetNextNaviMessage after the last message.
	/// </summary>
	static readonly string SECRETARY_OUT_ANIM = "Secretary_out";
	/// <summary>
	/// Indexed by AnimTrigger, so the two must stay in the same order (IN gives "in", OUT gives
	/// "out").
	/// </summary>
	static readonly string[] m_animTriggerTbl =
	{
		"in",
		"out",
	};

	public enum AnimTrigger
	{
		IN,
		OUT,
		NUM,
	}

	private STEP m_step = STEP.WAIT;
	/// <summary>
	/// Count of characters already revealed; it is set to the text length plus one to mark the page
	/// as fully shown, which stops updateMessageWindow from rewriting the text and lets Close move
	/// on.
	/// </summary>
	private int m_textCnt = 0;
	/// <summary>
	/// One slot per ARROW_OBJ member below MAX (11 slots); setArrowObjReference overwrites slots
	/// TOP through OTHERS from the footer menu, and the other slots keep what was assigned to them.
	/// </summary>
	public GameObject[] eArrowObj = new GameObject[11];
	/// <summary>
	/// Slot of the arrow that should point at the current message's menu, or -1 when no arrow is
	/// wanted.
	/// </summary>
	private int m_ArrowActiveId = -1;
	/// <summary>
	/// Index into m_msgList of the message on screen; -1 after the list is used up, which IsEndMsg
	/// reports and Update uses to hide the character.
	/// </summary>
	private int m_msgId = 0;
	private System.Collections.Generic.List<NaviMsgInfo> m_msgList;
	/// <summary>
	/// Footer-menu targets; each numeric value is a slot in eArrowObj.
	/// </summary>
	public enum ARROW_OBJ
	{
		TOP,
		GAME,
		TRAINING,
		TEAM,
		SCOUT,
		COMMUNITY,
		OTHERS,
		NEWS,
		EVENT,
		PRESENT_BOX,
        ACHIEVEMENT,
		MAX,
	}
	/// <summary>
	/// Indexed by the NAVI_MSG value, with one entry per member in declaration order (14 each); a
	/// new NAVI_MSG member needs a matching entry here, or SetMessage indexes past the end.
	/// </summary>
	static readonly ARROW_OBJ[] NaviCursorTbl =
	{
		ARROW_OBJ.GAME,			// CUP_RESULT
		ARROW_OBJ.GAME,			// CHALLENGE_CUP_RESULT
		ARROW_OBJ.GAME,			// CUP_OPENING
		ARROW_OBJ.GAME,			// CUP_ENTRY
		ARROW_OBJ.COMMUNITY,	// UNION_BELONG
		ARROW_OBJ.GAME,			// UNION_OPENING
        ARROW_OBJ.TRAINING,     // CAMPAIGN_TRAINING
        ARROW_OBJ.GAME,         // CAREER_NEW_EVENT
        ARROW_OBJ.GAME,         // CAREER_NOT_CLEAR
        ARROW_OBJ.NEWS,         // NOTICE
        ARROW_OBJ.TRAINING,     // DAILY_TRAINING
        ARROW_OBJ.GAME,         // CAREER_RAID
        ARROW_OBJ.ACHIEVEMENT,  // ACHIEVEMENT_CLEAR
        ARROW_OBJ.ACHIEVEMENT,  // ACHIEVEMENT_NOT_CLEAR
	};
	/// <summary>
	/// Page separator; SetMessage(title, msg) splits on it, and each piece becomes one page.
	/// </summary>
	public static readonly string CODE_NEW_PAGE = "#%$p#";
	/// <summary>
	/// Visibility last applied to the active arrow, so updateArrowActive calls SetActive only when
	/// it changes.
	/// </summary>
	private bool m_isActiveArrow = false;
    /// <summary>
    /// Characters revealed per Update; refreshed from MessageLetterCount in Start and in
    /// SetMessage.
    /// </summary>
    private int m_msgCharaNum = 2;

	/// <summary>
	/// Selects dialog mode: Start runs the base dialog setup instead of showing the navigation
	/// queue, and Update routes the back button to Close.
	/// </summary>
	public bool mIsDialog = false;

	//------------------------------------------------------------------------
	// Monobehavior関数
	//------------------------------------------------------------------------
	public override void Start()
	{
         // Both modes first pick up the footer arrows and hide them; navigation mode then shows
         // the current queue entry, and while m_msgList is still null SetMessage hides the
         // character instead.
         m_msgCharaNum = MessageLetterCount;
		setArrowObjReference();
		ResetArrowActiveId();
		if( mIsDialog )
		{
			base.Start();
			updateMessageWindow();
			return;
		}
		SetMessage();
	}

	/// <summary>
	/// Refills slots 0 through 6 (TOP to OTHERS) from the footer menu on each call, so the
	/// references follow the footer's current objects; later slots are left untouched.
	/// </summary>
	private void setArrowObjReference()
	{
		for( int i=0; i<=(int)ARROW_OBJ.OTHERS; i++ )
		{
			eArrowObj[i] = MenuCommon.Instance.GetFooterMenuArrow( i );
		}
	}

	/// <summary>
	/// Returns the prefix of str that holds cnt visible characters. Tag text is not counted, and a
	/// tag that gets cut off receives its closing tag, so the partial text still renders. Tags are
	/// tracked one at a time: step is the index of the tag kind being handled, and tagStart and
	/// tagEnd hold its opening and closing positions. Example: str "ab&lt;b&gt;cd&lt;/b&gt;e" with
	/// cnt 3: 'a' and 'b' count as 1 and 2, "&lt;b&gt;" is copied without counting, and 'c' reaches
	/// 3. Since ret holds no "&lt;/b&gt;" yet, one is appended, giving "ab&lt;b&gt;c&lt;/b&gt;".
	/// </summary>
	public static string MessageTagCheck(string str, int cnt)
	{
		int tagStart = 0;
		int tagEnd = 0;
		int delNum = 0;

		int step = -1;
		string[] TAG_START = { "<color=", "<b>",  "<i>", "<size=" };
		string[] TAG_END = { "</color>", "</b>", "</i>", "</size>" };
		bool isTagSearch = false;
		bool isTagEndSearch = false;
		bool isInTagSearch = false;
		string ret = string.Empty;

		// A zero or negative count, or empty input, yields an empty string.
		if( cnt <= 0 || string.IsNullOrEmpty(str) )
			return ret;

		// The first kind in TAG_START order that occurs anywhere wins, not the leftmost tag; if
		// none occurs, step stays -1 and every character is counted as plain text.
		for( int i = 0; i < TAG_START.Length; i++ )
		{
			tagStart = str.IndexOf( TAG_START[i] );
			if( tagStart >= 0 )
			{
				step = i;
				break;
			}
		}

		if( step >= 0 )
		{
			tagEnd = str.IndexOf( TAG_END[step] );
		}

		int chrCnt = 0;
		// Each character is copied first and then counted or not, depending on whether it belongs
		// to tag text.
		for( int i = 0; i < str.Length; i++ )
		{
			ret += str[i];
			if( step == -1 )
			{
				chrCnt++;
				if( cnt <= chrCnt )
				{
					break;
				}
			}
			else if( i < tagStart )
			{
				chrCnt++;
				if( cnt <= chrCnt )
				{
					break;
				}
			}
			else
			{
				// At tagStart the opening tag begins; isInTagSearch stays true until its '>', so
				// the tag's characters are not counted.
				if( isTagSearch == false && isInTagSearch == false )
				{
					isTagSearch = true;
					isInTagSearch = true;
					isTagEndSearch = false;
				}

				// On reaching the closing tag, the one character just copied is replaced by the
				// whole closing tag and i jumps to its last character, so the closing tag is never
				// counted.
				if( i == tagEnd && isTagEndSearch == false )
				{
					isTagEndSearch = true;
					isInTagSearch = true;
					ret = ret.Substring( 0, ret.Length - 1 );
					ret += TAG_END[step];
					i += TAG_END[step].Length - 1;

					// Looks for another tag in the rest of the text; a position found in s is
					// shifted by i to become a position in str.
					string s = str.Substring( i );
					for (int j = 0; j < TAG_START.Length; j++)
					{
						tagStart = s.IndexOf(TAG_START[j]);
						if ( tagStart >= 0 )
						{
							tagStart += i;
							step = j;
							isInTagSearch = false;
							isTagSearch = false;
							break;
						}
					}
					// With no further tag, step -1 sends the remaining characters through the
					// plain counting branch.
					if( tagStart == -1 )
					{
						step = -1;
						tagEnd = -1;
						isTagEndSearch = true;
					}

					if( step >= 0 )
					{
						delNum = tagEnd + TAG_END[step].Length - 1;
						tagEnd = s.IndexOf( TAG_END[step] );
						tagEnd+=i;
					}
				}

				// Only characters outside tag text count towards cnt.
				if( isInTagSearch == false )
				{
					chrCnt++;
					if( cnt <= chrCnt )
					{
						// When counting stops inside a tagged span, the closing tag is appended
						// unless ret already holds one from delNum onward.
						if( isTagEndSearch == false )
						{
							string s = ret.Substring( delNum );
							if( s.IndexOf( TAG_END[step] ) < 0 )
							{
								ret += TAG_END[step];
							}
						}
						break;
					}
				}

				// The '>' that ends a tag returns counting to normal from the next character.
				if( isInTagSearch == true && str[i] == '>' )
				{
					isInTagSearch = false;
				}
			}
		}
		return ret;
	}

	void Update()
	{
		if( m_messageStr != null )
		{
			// Reveals m_msgCharaNum characters per frame. Example: a 10-character page at 2 per
			// frame goes 2, 4, 6, 8, 10, is then set to 11 with the full text shown, and the next
			// frame switches to ALL.
			switch( m_step )
			{
			case STEP.WAIT:
				m_step = STEP.ONE_CHARA;
				break;
			    
			case STEP.ONE_CHARA:
				if( m_textCnt < m_messageStr.Length )
				{
					m_textCnt += m_msgCharaNum;
	                
					if( m_textCnt >= m_messageStr.Length )
					{
						// Length plus one marks the page as complete for updateMessageWindow,
						// Close and OnWindowClick.
						m_textCnt = m_messageStr.Length + 1;
						eText.text = m_messageStr;
					}
				}
				else
				{
					m_step = STEP.ALL;
				}
				break;
			    
			case STEP.ALL:
				break;
			}
	                
			// Rewrites the visible prefix each frame through MessageTagCheck until the page is
			// complete.
			updateMessageWindow();
		}

        // Android
        if (mIsDialog)
        {
            // The back button runs Close, so it first completes the typing, then pages, and then
            // finishes the dialog.
            BackButtonManager.Instance.BackButtonProc(this.gameObject, Close);
        }

        // Runs after the exit animation started by SetNextNaviMessage: the flag is cleared so this
        // block does not repeat, and the arrows, character and window are hidden.
        if (eSecretaryAnimCtrl.m_IsFinish && m_msgId == -1)
        {
            ResetArrowActiveId();
            eSecretaryAnimCtrl.m_IsFinish = false;
            eSecretaryObj.SetActive( false );
            eWindowObj.SetActive( false );
        }

		// The arrow stays hidden while the top scene is inactive or the footer menu, a dialog, the
		// chat or the club information screen is open, and it shows again when they close.
		if( m_ArrowActiveId != -1 )
		{
			bool isActiveFlag = true;
			if( SceneChanger.Instance.IsActive( SceneChanger.SceneName.TOP ) == false ||
				MenuCommon.Instance.IsFooterMenuOpen() ||
				DialogManager.mInstance.IsExistDialogAll ||
				ChatWindow.IsChatOpen() ||
                ClubInformation.IsInstance )
			{
				isActiveFlag = false;
			}

			updateArrowActive( isActiveFlag );
		}
	}

	/// <summary>
	/// Rebuilds the navigation queue from the current state and shows its first entry; while the
	/// tutorial disables buttons it only hides the arrows.
	/// </summary>
	public void InitMessage()
	{
		ResetArrowActiveId();
		if( TutorialManager.mInstance.isButtonDisable() )
			return;

		// m_msgId must be reset before SetMessage, or an earlier -1 would make the new list look
		// finished.
		m_msgId = 0;
        m_msgList = makeMessageList();
		SetMessage();
	}

	/// <summary>
	/// Characters revealed per frame, scaled so the speed per second matches 2 characters per frame
	/// at 60 fps. With integer division, 30 fps gives 2*2=4, 20 fps gives 6 and 60 fps gives 2,
	/// while 120 fps gives 60/120=0, which is clamped up to 2. A target of 0 or below keeps 2.
	/// </summary>
	public static int MessageLetterCount
	{
		get
		{
			int count = 2;
			int fps = Application.targetFrameRate;
			if( fps > 0 )
				count = Mathf.Clamp(2 * (int)( 60 / fps ), 2, 120);
			return count;
		}
	}

	/// <summary>
	/// Shows m_msgList[m_msgId]: it hyphenates the text for eText, stamps the entry's save slot,
	/// picks the footer arrow for its kind and restarts the typing. A missing, empty or finished
	/// list hides the character instead.
	/// </summary>
	public void SetMessage()
	{
		if( ePanel == null || eText == null )
			return;

        m_msgCharaNum = MessageLetterCount;  // 高速モード時兼用

        // An m_msgId of -1 means the queue has ended, so even a non-empty list shows nothing.
        if( m_msgList == null || m_msgList.Count == 0 || m_msgId == -1 )
        {
            m_messageStr = null;
        }
        else
        {
		    m_messageStr = TextDataManager.HyphenationString( m_msgList[m_msgId].m_Msg, this.eText.gameObject );
            // The view is saved as soon as the entry is shown, so the IsOtherLoginDay checks in
            // makeMessageList compare against this time.
            saveNaviMsgData(m_msgList[m_msgId]);
            // The message kind goes through NaviCursorTbl to an ARROW_OBJ slot; for example,
            // NOTICE maps to NEWS, slot 7.
            setArrowActiveId((int)NaviCursorTbl[(int)m_msgList[m_msgId].m_Type]);
        }

		if( m_messageStr != null )
		{
            eSecretaryObj.SetActive( true );
            eWindowObj.SetActive( true );
            updateMessageWindow();

            eText.text = m_messageStr;

			// Restarts the reveal at zero characters; if m_messagesArray is non-null, its first
			// page replaces m_messageStr here.
			setPage( 0 );
		}
		else
		{
			eSecretaryObj.SetActive( false );
            eWindowObj.SetActive( false );
            ResetArrowActiveId();
		}
	}

	/// <summary>
	/// Moves to a page and restarts typing from zero characters. The down button shows only while
	/// further pages exist, unless m_isDownEnable forces it on; with no page array it is hidden.
	/// </summary>
	private void setPage( int page )
	{
		m_page = page;

		m_step = STEP.WAIT;
		m_textCnt = 0;

		if( m_messagesArray != null && eText != null )
		{
			m_messageStr = TextDataManager.HyphenationString( m_messagesArray[ m_page ], this.eText.gameObject );
			eText.text = m_messageStr;

			if( m_messagesArray.Length == 1  || m_page == ( m_messagesArray.Length -1 ) )
			{
				this.eButtonDown.SetActive( false );
			}
			else
			{
				this.eButtonDown.SetActive( true );
			}
		}
        else
        {
            this.eButtonDown.SetActive(false);
        }

        if (m_isDownEnable)
        {
            this.eButtonDown.SetActive(true);
        }
	}

	public void SetMessage( string title, string msg )
	{
		// Dialog-mode entry: msg is split into pages and the first page is shown, with the title
		// placed in eSecretaryText. A null msg leaves the current text and pages unchanged.
		if( msg != null )
			this.m_messagesArray = msg.Split( new string[] { CODE_NEW_PAGE }, StringSplitOptions.None );
		else //ADVERTISEのためにnull
			return;

		if( m_messagesArray == null )
			return;

		this.m_messageStr = this.m_messagesArray[ 0 ];

		if( this.eSecretaryText != null )
			this.eSecretaryText.text = title;

		this.setPage( 0 );
	}

	/// <summary>
	/// Writes the tag-safe prefix of m_textCnt characters; once m_textCnt exceeds the length, the
	/// full text already shown is left alone. Needs m_messageStr to be non-null.
	/// </summary>
	private void updateMessageWindow()
	{
		if( m_textCnt <= m_messageStr.Length )
		{
			eText.text = MessageTagCheck(m_messageStr, m_textCnt);
		}
	}

	/// <summary>
	/// Each call takes one step: it completes a page still typing, otherwise moves to the next
	/// page, and only on a fully shown last page calls Finish(0).
	/// </summary>
	public void Close()
	{
		// 全部表示されていなければ、全部表示する
		if( m_textCnt <= m_messageStr.Length )
		{
			m_textCnt = m_messageStr.Length + 1;
			eText.text = m_messageStr;
			return;
		}

		// 次のページ表示
		if( m_page < m_messagesArray.Length - 1 )
		{
			setPage( m_page + 1 );
			return;
		}

		// 終了
		Finish( 0 );
	}

	/// <summary>
	/// A click only completes the typing and never changes the page or message; it also stops the
	/// advertise-mode timer, which SetNextNaviMessage turns back on after the last message.
	/// </summary>
	public void OnWindowClick()
	{
		GameStateManager.m_advertiseModeTimerEnable = false;

		// 全部表示されていなければ、全部表示する
		if( m_textCnt <= m_messageStr.Length )
		{
			m_textCnt = m_messageStr.Length + 1;
			eText.text = m_messageStr;
			return;
		}
	}

	/// <summary>
	/// Advances the queue. Entries whose badge has dropped to zero since the list was built are
	/// skipped through recursion; past the end, m_msgId becomes -1, the exit animation plays and
	/// Update hides the window once it finishes. Calls made with no list, or after the end, do
	/// nothing.
	/// </summary>
	public void SetNextNaviMessage()
	{
		if( m_msgList != null && m_msgId >= 0 )
		{
			m_msgId++;
            if( ( m_msgList.Count > m_msgId ) )
			{
                if (IsValidBadgeAndNaviMsg())
                {
                    SetNextNaviMessage();
                }
                else
                {
				    SetMessage();
                }
			}
			else
			{
                m_msgId = -1;
				// Clearing the flag first makes Update wait for the controller to raise it again
				// before hiding the character.
				eSecretaryAnimCtrl.m_IsFinish = false;
				eSecretaryAnimator.Play( SECRETARY_OUT_ANIM );
				GameStateManager.m_advertiseModeTimerEnable = true;
			}
		}
	}

    /// <summary>
    /// True when the current entry is NOTICE, ACHIEVEMENT_CLEAR or ACHIEVEMENT_NOT_CLEAR and its
    /// matching badge value is now 0. It is checked only when advancing, so it does not filter the
    /// first entry shown by InitMessage.
    /// </summary>
    public bool IsValidBadgeAndNaviMsg()
    {
        bool ret = false;

        if ((GameStateManager.mUserBadge.user_notice_cnt == 0) && isSettingNaviMsg(NAVI_MSG.NOTICE))
        {
            ret = true;
        }
        else if ((GameStateManager.mUserBadge.achievement_cnt == 0) && isSettingNaviMsg(NAVI_MSG.ACHIEVEMENT_CLEAR))
        {
            ret = true;
        }
        else if ((GameStateManager.mUserBadge.is_active_achievement == 0) && isSettingNaviMsg(NAVI_MSG.ACHIEVEMENT_NOT_CLEAR))
        {
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// Bounds-checked test of the current entry's kind; false for a missing list or an index out of
    /// range.
    /// </summary>
    private bool isSettingNaviMsg(NAVI_MSG type)
    {
        bool ret = false;

        if (m_msgList != null && m_msgList.Count > m_msgId && m_msgId >= 0)
        {
            if (m_msgList[m_msgId].m_Type == type)
            {
                ret = true;
            }
        }

        return ret;
    }

	/// <summary>
	/// Values match the int passed to OnButtonClick: 0 moves down to the next page, and 1 moves up
	/// to the previous one.
	/// </summary>
	private enum ButtonType
	{
		DOWN,
		UP,
		NUM,
	}

	/// <summary>
	/// Changes the page only within range, and setPage restarts the typing on the new page; other
	/// values do nothing.
	/// </summary>
	public void OnButtonClick( int type )
	{
		ButtonType button_type = (ButtonType)type;
		switch( button_type )
		{
			case ButtonType.DOWN:
				if( m_messagesArray != null && m_page < m_messagesArray.Length - 1)
				{
					setPage( m_page + 1 );
				}
				break;
			case ButtonType.UP:
				if( m_messagesArray != null && m_page > 0 )
				{
					setPage( m_page - 1 );
				}
				break;
		}
	}

    /// <summary>
    /// The order must match NaviCursorTbl, which is indexed by these values.
    /// </summary>
    public enum NAVI_MSG
    {
        CUP_RESULT,
        CHALLENGE_CUP_RESULT,
        CUP_OPENING,
        CUP_ENTRY,
        UNION_BELONG,
        UNION_OPENING,
        CAMPAIGN_TRAINING,
        CAREER_NEW_EVENT,
        CAREER_NOT_CLEAR,
        NOTICE,
        DAILY_TRAINING,
        CAREER_RAID,
        ACHIEVEMENT_CLEAR,
        ACHIEVEMENT_NOT_CLEAR,
    }

    /// <summary>
    /// Builds the queue in display order. The first five checks form one if/else chain on tutorial
    /// progress, so at most one tutorial-stage message, or else the post-tutorial cup group, is
    /// added; each later block is independent. Entries gated by IsOtherLoginDay use
    /// m_SecretaryNaviLastViewed slots 0, 2, 3 and 4, which saveNaviMsgData stamps when the entry
    /// is shown; slot 1 holds the last guild cup schedule id reported.
    /// </summary>
    private System.Collections.Generic.List<NaviMsgInfo> makeMessageList()
    {
        System.Collections.Generic.List<NaviMsgInfo> list = new System.Collections.Generic.List<NaviMsgInfo>();

        NaviMsgInfo navi_data;
        string msg = System.String.Empty;
        int compulsory_tutorial_end_id = TutorialsDataManager.GetIdFromName( "TUTORIAL_STATUS_COMPULSORY_END" );
        int senior_area_tutorial_end_id = TutorialsDataManager.GetIdFromName( "TUTORIAL_STATUS_SENIOR_AREA_END" );
        int excellence_area_tutorial_end_id = TutorialsDataManager.GetIdFromName( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );

        bool is_get_challenge_start = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_START");
        bool is_get_challenge_end = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_PHASE_2_END");
        bool is_get_challenge_award = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_AWARD_RECEIVE");
        bool is_get_beginner_end = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END");
        bool is_tutorial_end = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPLETE");
        // tutorial_event_id is compared with ids looked up by name, so the stage ranges are
        // half-open: the senior-area guidance appears from the compulsory end id up to, but not
        // including, the senior end id.
        int tutorial_event_id = SaveDataManager.Data.m_TutorialEventData.GetSendEventId();

        // スカウトチュートリアル（上級エリアへの案内）
        if( compulsory_tutorial_end_id <= tutorial_event_id && tutorial_event_id < senior_area_tutorial_end_id )
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_SENIOR");
            navi_data = new NaviMsgInfo (NAVI_MSG.CAREER_NOT_CLEAR, msg);
            list.Add(navi_data);
        }
        // 上級スカウトチュートリアル（エキスパートエリアへの案内）
        else if (senior_area_tutorial_end_id <= tutorial_event_id && tutorial_event_id < excellence_area_tutorial_end_id)
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_EXCELLENCE");
            navi_data = new NaviMsgInfo(NAVI_MSG.CAREER_NOT_CLEAR, msg);
            list.Add(navi_data);
        }
        // 開催中のタイトル挑戦戦へのチュートリアル
        else if( is_get_challenge_start && !is_get_challenge_end )
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_TUTORIAL_NATIONAL");
            navi_data = new NaviMsgInfo (NAVI_MSG.CUP_OPENING, msg);
            list.Add(navi_data);
        }
        // タイトル挑戦戦終了後の報酬受け取りへのチュートリアル
        else if( is_get_challenge_award && !is_get_beginner_end )
        {
            if( GameStateManager.mUserBadge.is_challenge_cup_award == 1 )
            {
                // In this stage nothing is added unless the challenge cup award badge is 1.
                msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_CHALLENGE1");
                navi_data = new NaviMsgInfo (NAVI_MSG.CHALLENGE_CUP_RESULT, msg);
                list.Add(navi_data);
            }
        }
        // 全体チュートリアル終了後のみのナビ
        else if( is_tutorial_end )
        {
            // カップ結果
            if( GameStateManager.mUserBadge.is_cup_award == 1 || GameStateManager.mUserBadge.is_regulation_cup_award == 1 )
            {
                msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_NATIONAL1");
                navi_data = new NaviMsgInfo (NAVI_MSG.CUP_RESULT, msg);
                list.Add(navi_data);
            }
            // タイトル挑戦戦結果
            if( GameStateManager.mUserBadge.is_challenge_cup_award == 1 )
            {
                msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_CHALLENGE1");
                navi_data = new NaviMsgInfo (NAVI_MSG.CHALLENGE_CUP_RESULT, msg);
                list.Add(navi_data);
            }
            // カップ開催
            if( GameStateManager.IsOtherLoginDay(SaveDataManager.Data.m_SecretaryNaviLastViewed[0]) && isOpeningEntryCup() )
            {
                // Cup opening is reported only when IsOtherLoginDay accepts the time in slot 0 and
                // isOpeningEntryCup finds a running phase that differs from the saved one.
                msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_NATIONAL2");
                navi_data = new NaviMsgInfo(NAVI_MSG.CUP_OPENING, msg);
                list.Add(navi_data);
            }
            // エントリー中のミスカップ、レギュレーションカップがシナリオによって消えていたら、次にエントリーしていたカップの（再）エントリー中の報告をする
            clearEndCup();

            // カップエントリー
            bool is_miss_flag = false;
            // Entry guidance applies only when no entry type is saved and GetEntryCupData returns
            // nothing; each flag compares its badge with open_jdge, which is 1.
            bool is_regulation_flag = false;
            int open_jdge = 1;      //  ( 0:非開催中 1:開催中 2:開催後 )
            var cup_data_list = GameStateManager.GetEntryCupData();  // 非一時離脱カップデータ
            if( SaveDataManager.Data.m_EntryCupType == 0 )
            {
                if (cup_data_list == null || (cup_data_list != null && cup_data_list.Count == 0))
                {
                    //本人がエントリーできるかどうか
                    if (GameStateManager.mUserBadge.is_cup_entry_open == open_jdge)
                    {
                        is_miss_flag = true;
                    }
                    if (GameStateManager.mUserBadge.is_regulation_cup_entry_open == open_jdge)
                    {
                        is_regulation_flag = true;
                    }
                }
            }
            if( is_miss_flag || is_regulation_flag )
            {
                msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_NATIONAL3");
                navi_data = new NaviMsgInfo(NAVI_MSG.CUP_ENTRY, msg);
                list.Add(navi_data);
            }
        }

        // キャリアモード
        if( GameStateManager.mUserBadge.not_play_career_mode == 1 )
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_CAREER");
            navi_data = new NaviMsgInfo (NAVI_MSG.CAREER_NOT_CLEAR, msg);
            list.Add(navi_data);
        }

        // IADでない場合はギルドナビゲーションメッセージを追加
        if( !GameStateManager.IsDisableUnion )
        {
            // 自分のチームが所属しているギルド
            if( GameStateManager.mUserData.mValue.guild_id == 0 )
            {
                // Outside a guild, a guild cup schedule for the division is reported only when its
                // id differs from the id kept in slot 1, so each schedule is announced once.
                GuildCupSchedulesData cup_data = GuildCupSchedulesDataManager.GetBefore_7_2_Data(GameStateManager.mUserData.mValue.division_id);
                if (cup_data != null)
                {
                    string save_id = SaveDataManager.Data.m_SecretaryNaviLastViewed[1];

                    if (string.IsNullOrEmpty(save_id) == true || int.Parse(save_id) != cup_data.id)
                    {
                        msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_UNION1");
                        navi_data = new NaviMsgInfo(NAVI_MSG.UNION_BELONG, msg, cup_data.id.ToString());
                        list.Add(navi_data);
                    }
                }
            }
            // Inside a guild, a running guild cup is reported when start_dat_num is non-zero and
            // the last guild play date is missing or unparseable, or when GetDay maps it to a day
            // other than start_dat_num.
            if( GameStateManager.IsOtherLoginDay( SaveDataManager.Data.m_SecretaryNaviLastViewed[2] ) && GameStateManager.mUserData.mValue.guild_id != 0 )
            {
                // 開催中のカップがあれば報告追加
                int start_dat_num = 0;
                GuildCupSchedulesData today_data = GuildCupSchedulesDataManager.GetOpeningData(GameStateManager.mUserData.mValue.division_id, out start_dat_num);

                if (today_data != null)
                {
                    if( start_dat_num != 0 )
                    {
                        string play_date_str = SaveDataManager.Data.m_UnionLastPlayed;
                        bool is_reported_cup = true;

                        if( string.IsNullOrEmpty( play_date_str ) )
                        {
                            is_reported_cup = false;
                        }
                        else
                        {
                            DateTime play_date;
                            if( DateTime.TryParse( play_date_str, out play_date ) )
                            {
                                int play_dat_num = today_data.GetDay(play_date);
                                if( start_dat_num != play_dat_num )
                                {
                                    is_reported_cup = false;
                                }
                            }
                            else
                            {
                                is_reported_cup = false;
                            }
                        }

                        // 報告していない or プレイ日と開催開始日が違うなら報告
                        if( is_reported_cup == false )
                        {
                            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_UNION2");
                            navi_data = new NaviMsgInfo(NAVI_MSG.UNION_OPENING, msg);
                            list.Add(navi_data);
                        }
                    }
                }
            }
        }

        //　対象キャンペーン開催期間中
        if( GameStateManager.IsOtherLoginDay( SaveDataManager.Data.m_SecretaryNaviLastViewed[3] ) && CampaignSchedulesDataManager.IsOpeningTrainingCampaign() )
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_CAMPAIGN1");
            navi_data = new NaviMsgInfo(NAVI_MSG.CAMPAIGN_TRAINING, msg);
            list.Add(navi_data);
        }

        // スカウトナビゲーション
        {
            // イベントエリア開催中のチェック
            bool create_data = false;
            // The area and league tables are loaded on demand if empty; only an area table loaded
            // here is reset afterwards, so a table already loaded stays intact.
            if (CareerAreasDataManager.Count == 0)
            {
                CareerAreasDataManager.Instance.Load();
                create_data = true;
            }
            if (CareerLeaguesDataManager.Count == 0)
            {
                CareerLeaguesDataManager.Instance.Load();
            }

            // Each of the two scans adds at most one entry: the first event area with no date_str,
            // then the first event area not yet cleared; entries with id 0 are skipped.
            for( int i=0; i<SaveDataManager.Data.m_CareerClearData.Length; i++ )
            {
                if( SaveDataManager.Data.m_CareerClearData[i].id != 0 &&
                    SaveDataManager.Data.m_CareerClearData[i].date_str == null )
                {
                    var info = CareerAreasDataManager.Get( SaveDataManager.Data.m_CareerClearData[i].id );
                    if( info != null && info.IsEventArea() )
                    {
                        msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_EVENT1");
                        navi_data = new NaviMsgInfo(NAVI_MSG.CAREER_NEW_EVENT, msg);
                        list.Add(navi_data);
                        break;
                    }
                }
            }
            
            for (int i = 0; i < SaveDataManager.Data.m_CareerClearData.Length; i++)
            {
                if (SaveDataManager.Data.m_CareerClearData[i].id != 0 &&
                    !SaveDataManager.Data.m_CareerClearData[i].is_clear_1)
                {
                    var info = CareerAreasDataManager.Get(SaveDataManager.Data.m_CareerClearData[i].id);
                    if (info != null && info.IsEventArea())
                    {
                        msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_EVENT2");
                        navi_data = new NaviMsgInfo(NAVI_MSG.CAREER_NOT_CLEAR, msg);
                        list.Add(navi_data);
                        break;
                    }
                }
            }

            // 終了後にindex外参照しないように。
            if (create_data == true)
            {
                create_data = false;
                CareerAreasDataManager.Instance.Reset();
            }
        }

        // 通知ナビゲーション
        if( GameStateManager.mUserBadge.user_notice_cnt > 0 )
        {
            // Shown whenever the notice badge is above 0; SetNextNaviMessage skips it if the count
            // drops to 0 before it is reached.
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_NOTICE");
            navi_data = new NaviMsgInfo(NAVI_MSG.NOTICE, msg);
            list.Add(navi_data);
        }

        // 毎日トレーニング
        if(GameStateManager.IsOtherLoginDay(SaveDataManager.Data.m_DailyTrainingLastPlayed))
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_TRAINING");
            navi_data = new NaviMsgInfo(NAVI_MSG.DAILY_TRAINING, msg);
            list.Add(navi_data);
        }

        // スカウトレイド
        if(CareerRaidsDataManager.GetOpeningDataInside1Year() != null && GameStateManager.IsOtherLoginDay(SaveDataManager.Data.m_CareerLastPlayed))
        {
            // Raid guidance needs GetOpeningDataInside1Year to return data and IsOtherLoginDay to
            // accept m_CareerLastPlayed.
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_RAID1");
            navi_data = new NaviMsgInfo(NAVI_MSG.CAREER_RAID, msg);
            list.Add(navi_data);
        }

        // アチーブメント（クリア）
        if (GameStateManager.mUserBadge.achievement_cnt > 0)
        {
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_ACHIEVEMENT1");
            navi_data = new NaviMsgInfo(NAVI_MSG.ACHIEVEMENT_CLEAR, msg);
            list.Add(navi_data);
        }


        // アチーブメント（未クリア）
        if (GameStateManager.IsOtherLoginDay(SaveDataManager.Data.m_SecretaryNaviLastViewed[4]) && GameStateManager.mUserBadge.is_active_achievement == 1)
        {
            // Gated by slot 4, which is stamped when this entry is shown.
            msg = GameStateManager.GetAssistantMessage("MSG_TOP_S_ACHIEVEMENT2");
            navi_data = new NaviMsgInfo(NAVI_MSG.ACHIEVEMENT_NOT_CLEAR, msg);
            list.Add(navi_data);
        }

        return list;
    }

    /// <summary>
    /// Records that an entry was shown, for the kinds makeMessageList checks against saved data: a
    /// time string in slots 0, 2, 3 and 4, or the schedule id in slot 1, saved at once. Other kinds
    /// leave no record.
    /// </summary>
    private void saveNaviMsgData(NaviMsgInfo navi_data)
    {
        if (navi_data == null)
        {
            return;
        }

        switch (navi_data.m_Type)
        {
            case NAVI_MSG.CUP_OPENING: 
                SaveDataManager.Data.m_SecretaryNaviLastViewed[0] = GameStateManager.GetCurrentTime().ToString(); 
                SaveDataManager.Save(); 
                break;
            case NAVI_MSG.UNION_BELONG: 
                SaveDataManager.Data.m_SecretaryNaviLastViewed[1] = navi_data.m_SaveId; 
                SaveDataManager.Save(); 
                break;
            case NAVI_MSG.UNION_OPENING: 
                SaveDataManager.Data.m_SecretaryNaviLastViewed[2] = GameStateManager.GetCurrentTime().ToString(); 
                SaveDataManager.Save();
                break;
            case NAVI_MSG.CAMPAIGN_TRAINING: 
                SaveDataManager.Data.m_SecretaryNaviLastViewed[3] = GameStateManager.GetCurrentTime().ToString(); 
                SaveDataManager.Save();
                break;
            case NAVI_MSG.ACHIEVEMENT_NOT_CLEAR: 
                SaveDataManager.Data.m_SecretaryNaviLastViewed[4] = GameStateManager.GetCurrentTime().ToString(); 
                SaveDataManager.Save(); 
                break;
        }
    }
    
    /// <summary>
    /// True when the saved cup entry (type 1 is a cup, type 2 a regulation cup) has a phase running
    /// now whose id differs from m_CupLastPhaseId. For a cup, the search starts at the entered
    /// stage and follows GetNextCup: an in-country entry checks its own, the continental and the
    /// world phases, a continental entry checks continental and world, and a world entry checks
    /// only its own. Phases run from 1 to the stage's FINAL_PHASE constant. No saved entry returns
    /// false.
    /// </summary>
    private bool isOpeningEntryCup()
    {
        // タグの現在設定
        var entry_type = SaveDataManager.Data.m_EntryCupType;       //  最終確認エントリータイプ
        var entry_schedule_value = SaveDataManager.Data.m_EntryTargetScheduleValue;     //  最終確認エントリーID
        int phase_id = SaveDataManager.Data.m_CupLastPhaseId;

        if (entry_type != 0 && entry_schedule_value != 0)
        {
            // カップ情報
            if( entry_type == 1 )
            {          // カップ
                // 周期情報( 国内全・大陸全・世界全 )
                var schedule_parent = CupScheduleDataManager.Get( entry_schedule_value );
                if( schedule_parent != null )
                {
                    switch( ( CupScheduleData.WorldCupType )schedule_parent.world_cup_type )
                    {
                        // 国内全
                        case CupScheduleData.WorldCupType.IN_COUNTRY:
                        {
                            // 国内の全フェーズ
                            for ( int i = 0; i < CupScene.FINAL_PHASE_IN_COUNTRY; i++ )
                            {
                                // カップフェーズ情報
                                var phase_data = CupPhaseDataManager.GetData( entry_schedule_value, i + 1 );
                                if( phase_data != null )
                                {
                                    if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                                    {
                                        // A running phase equal to the saved one does not count,
                                        // and the loop keeps looking at later phases.
                                        if (phase_id != phase_data.id)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                            // 周期情報( 大陸 )
                            var schedule_continent = CupScheduleDataManager.GetNextCup( schedule_parent );
                            if( schedule_continent != null )
                            {
                                // 大陸の全フェーズ
                                for ( int i = 0; i < CupScene.FINAL_PHASE_CONTINENT; i++ )
                                {
                                    // カップフェーズ情報
                                    var phase_data = CupPhaseDataManager.GetData( schedule_continent.id, i + 1 );
                                    if( phase_data != null )
                                    {
                                        if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                                        {
                                            if (phase_id != phase_data.id)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }

                                var schedule_world = CupScheduleDataManager.GetNextCup( schedule_continent );
                                if( schedule_world != null )
                                {
                                    // 世界の全フェーズ
                                    for ( int i = 0; i < CupScene.FINAL_PHASE_WORLD; i++ )
                                    {
                                        // カップフェーズ情報
                                        var phase_data = CupPhaseDataManager.GetData( schedule_world.id, i + 1 );
                                        if( phase_data != null )
                                        {
                                            if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                                            {
                                                if (phase_id != phase_data.id)
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                        }
                        // 大陸全
                        case CupScheduleData.WorldCupType.CONTINENT:
                        {
                            // 大陸の全フェーズ
                            for ( int i = 0; i < CupScene.FINAL_PHASE_CONTINENT; i++ )
                            {
                                // カップフェーズ情報
                                var phase_data = CupPhaseDataManager.GetData( entry_schedule_value, i + 1 );
                                if( phase_data != null )
                                {
                                    if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                                    {
                                        if (phase_id != phase_data.id)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }

                            var schedule_world = CupScheduleDataManager.GetNextCup( schedule_parent );
                            if( schedule_world != null )
                            {
                                // 世界の全フェーズ
                                for ( int i = 0; i < CupScene.FINAL_PHASE_WORLD; i++ )
                                {
                                    // カップフェーズ情報
                                    var phase_data = CupPhaseDataManager.GetData( schedule_world.id, i + 1 );
                                    if( phase_data != null )
                                    {
                                        if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                                        {
                                            if (phase_id != phase_data.id)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                        }
                        // 世界
                        case CupScheduleData.WorldCupType.GLOBAL:
                        {
                            if( schedule_parent != null )
                            {
                                // 世界の全フェーズ
                                for ( int i = 0; i < CupScene.FINAL_PHASE_WORLD; i++ )
                                {
                                    // カップフェーズ情報
                                    var phase_data = CupPhaseDataManager.GetData( schedule_parent.id, i + 1 );
                                    if( phase_data != null )
                                    {
                                        if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                                        {
                                            if (phase_id != phase_data.id)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            } break;
                        }
                    }
                }
            }
            else if( entry_type == 2 )
            {    // レギュレーションカップ
                // A regulation cup has a single schedule, checked over phases 1 to
                // FINAL_PHASE_REGULATION.
                var schedule = RegulationCupScheduleDataManager.Get( entry_schedule_value );
                if( schedule != null )
                {
                    for ( int i = 0; i < CupScene.FINAL_PHASE_REGULATION; i++ )
                    {
                        var phase_data = RegulationCupPhaseDataManager.GetData( entry_schedule_value, i + 1 );
                        if( phase_data != null )
                        {
                            if( GameStateManager.IsWithinTheTime( phase_data.time_zone_type, phase_data.start_at, phase_data.end_at ) )
                            {
                                if (phase_id != phase_data.id)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Clears the saved cup entry once its final stage is over, meaning IsBeforeTime is false for
    /// the end time of the last world phase (reached through GetNextCup) or of the final regulation
    /// phase. An in-country or continental entry with no following world schedule is not cleared.
    /// For in-country entries, a finished in-country final phase also sets m_IsLostEntryCup to
    /// false, but this method calls Save only when the entry is cleared.
    /// </summary>
    private void clearEndCup()
    {
        bool is_open = false;

        // タグの現在設定
        var entry_type = SaveDataManager.Data.m_EntryCupType;       //  最終確認エントリータイプ
        var entry_schedule_value = SaveDataManager.Data.m_EntryTargetScheduleValue;     //  最終確認エントリーID
        if( entry_type != 0 && entry_schedule_value != 0 )
        {
            // カップ情報
            if( entry_type == 1 )
            {          // カップ
                // スケジュール情報
                var schedule_continent = CupScheduleDataManager.Get( entry_schedule_value );
                if( schedule_continent != null )
                {
                    switch( (CupScheduleData.WorldCupType)schedule_continent.world_cup_type )
                    {
                        //( 国内　大陸 世界 ) or ( 国内 大陸 )
                        case CupScheduleData.WorldCupType.IN_COUNTRY:
                            {
                                var schedule_next = CupScheduleDataManager.GetNextCup(schedule_continent);
                                if( schedule_next != null )
                                {
                                    var schedule_world = CupScheduleDataManager.GetNextCup(schedule_next);
                                    if( schedule_world != null )
                                    {
                                        // 世界の情報
                                        var phase_data_world_end = CupPhaseDataManager.GetData(schedule_world.id, CupScene.FINAL_PHASE_WORLD);
                                        if( phase_data_world_end != null )
                                        {
                                            if( !GameStateManager.IsBeforeTime( phase_data_world_end.time_zone_type, phase_data_world_end.end_at ) )
                                            {
                                                is_open = true;
                                            }
                                        }
                                    }
                                }

                                // 国内のフェーズ情報
                                var phase_data_in_country_end = CupPhaseDataManager.GetData(schedule_continent.id, CupScene.FINAL_PHASE_IN_COUNTRY);
                                if( phase_data_in_country_end != null )
                                {
                                    if( !GameStateManager.IsBeforeTime( phase_data_in_country_end.time_zone_type, phase_data_in_country_end.end_at ) )
                                    {
                                        SaveDataManager.Data.m_IsLostEntryCup = false;
                                    }
                                }
                                break;
                            }
                        //( 大陸 世界 ) or ( 大陸 ) 
                        case CupScheduleData.WorldCupType.CONTINENT:
                            {
                                var schedule_world = CupScheduleDataManager.GetNextCup(schedule_continent);
                                if( schedule_world != null )
                                {
                                    var phase_data_world_end = CupPhaseDataManager.GetData(schedule_world.id, CupScene.FINAL_PHASE_WORLD);
                                    if( phase_data_world_end != null )
                                    {
                                        if( !GameStateManager.IsBeforeTime( phase_data_world_end.time_zone_type, phase_data_world_end.end_at ) )
                                        {
                                            is_open = true;
                                        }
                                    }
                                }
                                break;
                            }
                        // ( 世界 )
                        case CupScheduleData.WorldCupType.GLOBAL:
                            {
                                if( schedule_continent != null )
                                {
                                    var phase_data_world_end = CupPhaseDataManager.GetData(schedule_continent.id, CupScene.FINAL_PHASE_WORLD);
                                    if( phase_data_world_end != null )
                                    {
                                        if( !GameStateManager.IsBeforeTime( phase_data_world_end.time_zone_type, phase_data_world_end.end_at ) )
                                        {
                                            is_open = true;
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            else if( entry_type == 2 )
            {    // レギュレーションカップ
                // スケジュール情報
                var schedule_world = RegulationCupScheduleDataManager.Get( entry_schedule_value );
                if( schedule_world != null )
                {
                    var phase_data_world_end = RegulationCupPhaseDataManager.GetData( entry_schedule_value, CupScene.FINAL_PHASE_REGULATION );
                    if( phase_data_world_end != null )
                    {
                        if( !GameStateManager.IsBeforeTime( phase_data_world_end.time_zone_type, phase_data_world_end.end_at ) )
                        {
                            is_open = true;
                        }
                    }
                }
            }
        }

        // 終了タグ登録
        if( is_open )
        {
            // Zeroing the type and schedule makes isOpeningEntryCup return false and lets the
            // cup-entry check in makeMessageList run again.
            SaveDataManager.Data.m_EntryCupType = 0;
            SaveDataManager.Data.m_EntryTargetScheduleValue = 0;
            SaveDataManager.Data.m_CupLastPhaseId = 0;
            SaveDataManager.Data.m_IsLostEntryCup = false;
            SaveDataManager.Save();
        }
    }

    /// <summary>
    /// True once SetNextNaviMessage has moved past the last queued message.
    /// </summary>
    public bool IsEndMsg()
	{
		return m_msgId == -1;
	}

	/// <summary>
	/// Hides every assigned arrow and forgets the active slot, so updateArrowActive has nothing to
	/// show.
	/// </summary>
	public void ResetArrowActiveId()
	{
		m_ArrowActiveId = -1;
		for( int i=0; i<eArrowObj.Length; i++ )
		{
			if( eArrowObj[i] != null )
			{
				eArrowObj[i].SetActive( false );
			}
		}
		m_isActiveArrow = false;
	}

	/// <summary>
	/// Records id as the active slot only if that slot holds an object after the footer references
	/// are refreshed; otherwise no arrow is used. Update shows the arrow later through
	/// updateArrowActive.
	/// </summary>
	private void setArrowActiveId( int id )
	{
		setArrowObjReference();
		ResetArrowActiveId();
		for( int i=0; i<eArrowObj.Length; i++ )
		{
			if( i == id )
			{
				if( eArrowObj[i] != null )
				{
					m_ArrowActiveId = id;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Applies visibility to the active arrow only when it differs from the last value applied, and
	/// ignores a slot that is out of range or empty.
	/// </summary>
	private void updateArrowActive( bool disp_flag )
	{
		if( 0<=m_ArrowActiveId && m_ArrowActiveId<eArrowObj.Length )
		{
			if( eArrowObj[m_ArrowActiveId] != null )
			{
				if( m_isActiveArrow != disp_flag )
				{
					m_isActiveArrow = disp_flag;
					eArrowObj[m_ArrowActiveId].SetActive( m_isActiveArrow );
				}
			}
		}
	}

	/// <summary>
	/// AnimTrigger.NUM has no entry in m_animTriggerTbl; only IN and OUT are valid.
	/// </summary>
	public void SetAnimationTrigger( AnimTrigger trg )
	{
		eSecretaryAnimator.SetTrigger( m_animTriggerTbl[(int)trg] );
	}

	public void SetAnimationControler( bool flag = false )
	{
		// This is the finish flag that Update checks, together with m_msgId -1, before hiding the
		// character.
		eSecretaryAnimCtrl.m_IsFinish = flag;
	}

	public bool GetAnimationControlerIsFinish()
	{
		return eSecretaryAnimCtrl.m_IsFinish;
	}

	public void SetIsDownEnable( bool flag )
	{
		// Takes effect at the next setPage call.
		m_isDownEnable = flag;
	}

    public static int DEFAULT_CHARA_NUM_60FPS;
    public static int DEFAULT_CHARA_NUM_30FPS;
    private static int LETTER_COUNT_BASE_FPS;
}
