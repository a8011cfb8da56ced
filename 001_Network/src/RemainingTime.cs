/*
 * Drives a countdown on the attached UI Text every frame. A timer is set either as an end time,
 * compared each frame with GameStateManager's clock for a time zone type, or as a fixed span from
 * SetTimeSpan that Update never counts down. getString picks a days, hours, minutes or full
 * hours-minutes-seconds form from REMANING_TABLE, and WARNING_TABLE decides when the text turns
 * red. Start loads from TextDataManager any format strings that SetString has not already given,
 * and the static GetString overloads produce the same text without an instance.
 */
using UnityEngine;
using UnityEngine.UI;   /// Textを扱うため

/// <summary>
/// 期間表示管理クラス 
/// </summary>
[RequireComponent(typeof(Text))]
public class RemainingTime : MonoBehaviour
{
	/// <summary>
	/// 残り時間表記エリア
	/// </summary>
	public enum RemainingType
	{
		ALWAYS = 0,     ///< 常時表示（00 時 00 分 00 秒 残り）
		DETAIL_DAY_2,   ///< 詳細な時間概念で、日２個以下（ 00 日 00 時 00 分 00 秒 残り ～ 2 日 0 時間 0 分 0 秒 残り ）
		ABOUT_TIME,     ///< 大まかな時間感覚で、時間（ 0 日 23 時間 残り ～ 0 分 0 秒 残り ）
		NUM,
	};

	/// <summary>
	/// 警告エリア
	/// </summary>
	public enum WarningType
	{
		NONE = 0,   ///< 警告なし
		MINUTE_1,   ///< 1 分以下
		MINUTE_3,   ///< 3 分以下
		HOUR_1,     ///< 60 分以下
		DAY_1,      ///< 24 時間以下
		ALWAYS,     ///< 常時警告
		NUM,
	};

	/// <summary>
	/// 表示タイプ
	/// 残り時間として、日時をどの程度返す計算をするか
	/// 第１項目： 0 日 0 時間 0 分 0 秒 の 日 に該当する数をもつ
	/// 第２項目： 0 日 0 時間 0 分 0 秒 の 時 に該当する数をもつ
	/// 上記のいずれかの数が０以上の時に、その値を文章に入れる
	/// すべて 0 以下の場合は無条件で一番詳細な文章を表示する
	/// </summary>
	private struct REMANING_TIME
	{
		public int days;
		public int hours;

		public REMANING_TIME( int _days, int _hours )
		{
			days = _days;
			hours = _hours;
		}
	};

	/// <summary>
	/// 残り時間表記エリアのテーブル
	/// </summary>
	private static REMANING_TIME[] REMANING_TABLE = new REMANING_TIME[]
	{
		new REMANING_TIME(  0,  0 ),    ///< ALWAYS
		new REMANING_TIME(  2,  0 ),    ///< DETAIL_DAY_2
		new REMANING_TIME(  1,  1 ),    ///< ABOUT_TIME
	};

	/// <summary>
	/// 警告エリアの列挙子
	/// 残り時間として、日時をどの程度返す計算をするか
	/// 第１項目： 0 日 0 時間 0 分 0 秒 の 日 に該当する数をもつ
	/// 第２項目： 0 日 0 時間 0 分 0 秒 の 時 に該当する数をもつ
	/// 第３項目： 0 日 0 時間 0 分 0 秒 の 分 に該当する数をもつ
	/// 上記のいずれかの数が０以上の時に、警告色を表示
	/// すべて 0 以下の場合は、無条件で警告色を表示
	/// </summary>
	private struct WARNING_TIME
	{
		public int days;
		public int hours;
		public int minutes;

		public WARNING_TIME( int _days, int _hours, int _minutes )
		{
			days = _days;
			hours = _hours;
			minutes = _minutes;
		}
	};

	/// <summary>
	/// 警告エリアのテーブル
	/// </summary>
	private static WARNING_TIME[] WARNING_TABLE = new WARNING_TIME[]
	{
		new WARNING_TIME( 0, 0, 0 ),    ///< NONE
		new WARNING_TIME( 0, 0, 1 ),    ///< MINUTE_1
		new WARNING_TIME( 0, 0, 3 ),    ///< MINUTE_3
		new WARNING_TIME( 0, 1, 0 ),    ///< HOUR_1
		new WARNING_TIME( 1, 0, 0 ),    ///< DAY_1
		new WARNING_TIME(-1,-1,-1 ),    ///< ALWAYS
	};

	private Text m_textObject;  ///< 残り時間表記オブジェクト

	private RemainingType m_remainingType;  ///< 残り時間表記エリア
	private WarningType m_warningType;      ///< 警告エリア

    private string m_baseText;  ///< 元となるテキスト
    private string m_timeText;  ///< 0時間 0分 0秒
    private string m_hoursText; ///< 0時間 0分 残り
    private string m_daysText;  ///< 0日 0時間 残り

	private int m_timeZoneType;         ///< タイムゾーン種類
	private System.DateTime m_endTime;  ///< 時間
	/// <summary>
	/// True after SetTimeSpan, when Update shows m_timeSpan as it is; false after SetTime or
	/// SetTimer, when Update measures against m_endTime.
	/// </summary>
	private bool m_remainingTime;       ///< 残り時間が直接設定されているか

	private System.TimeSpan m_timeSpan; ///< 残り時間
	private bool m_isEnd;               ///< 終了フラグ

	/// <summary>
	/// 終了フラグを返す。
	/// RemainingTimeのUpdateが止まっている場合は常にfalseを返す
	/// </summary>
	public bool mIsEnd
	{
		get
		{
			if( this.enabled == false )
			{
				return( false );
			}

			return( this.m_isEnd );
		}

		private set
		{
			this.m_isEnd = value;
		}
	}

	public readonly Color DEFAULT_TEXT_COLOR = Color.white;     ///< デフォルトの表示テキストカラー（白）
	public readonly Color WARNING_TEXT_COLOR = Color.red;       ///< 警告時の表示テキストカラー（赤）

	private Color m_defaultColor = Color.white;  ///< デフォルトの表示テキストカラー
	/// <summary>
	/// One second that the is_within option adds to new timers.
	/// </summary>
	private readonly System.TimeSpan m_isWithinAdjustSpan = new System.TimeSpan( 0, 0, 1 );


	void Start()
	{
		this.m_textObject = this.gameObject.GetComponent<Text>();

		if( this.m_timeText == null )
		{
			// The choice depends on m_remainingType at Start, so SetType must come before Start
			// for ABOUT_TIME to get the minutes format.
			if( this.m_remainingType == RemainingType.ABOUT_TIME )
			{
				this.m_timeText = TextDataManager.Change( "MSG_COMMON_MINUTESLEFT" );
			}
			else
			{
				this.m_timeText = TextDataManager.Change( "MSG_COMMON_TIMEDISPLAY" );
			}
		}

		if( this.m_hoursText == null )
		{
			this.m_hoursText = TextDataManager.Change( "MSG_COMMON_TIMESLEFT" );
		}

		if( this.m_daysText == null )
		{
			this.m_daysText = TextDataManager.Change( "MSG_COMMON_DAYSLEFT" );
		}

		if( this.m_textObject != null )
		{
			// The Text's own color overwrites any color that SetTypeAndColor gave before Start.
			this.m_defaultColor = m_textObject.color;
		}
	}



	void Update()
	{
		System.TimeSpan time_span;

		if( this.m_remainingTime == true )
		{
			// 直接設定なので差分計算なし
			time_span = this.m_timeSpan;
		}
		else
		{
			// 終了時間との差分計算
			time_span = this.m_endTime - GameStateManager.GetTimeZoneTypeTime( this.m_timeZoneType );
		}

		// 終了判定
		if( time_span.TotalSeconds < 0.0 )
		{
			// In fixed-span mode this happens only for a negative span, e.g. SetTimeSpan(-5),
			// since the span is never counted down.
			this.mIsEnd = true;		// 終了
			time_span = new System.TimeSpan( 0 );	// 0でリセット
		}

		// 時間の取得
		if( this.m_textObject != null )
		{
			string text = RemainingTime.getString( this.m_remainingType, time_span, this.m_timeText, this.m_hoursText, this.m_daysText );

            if (this.m_baseText != null)
            {
                // The time text is inserted as the first argument of the base text.
                m_textObject.text = StringUtility.Format ( m_baseText, new object[]{ text } );
            }
            else
            {
                this.m_textObject.text = text;
            }

			// 警告判定
			int type_index = (int)this.m_warningType;
			// A WarningType beyond the table leaves the color as it was.
			if( type_index < WARNING_TABLE.Length )
			{
				// Worked case for HOUR_1 (0,1,0): 59 minutes left gives TotalHours 0.98 < 1, so
				// the text is red; 61 minutes keeps the default color.
				if( ( WARNING_TABLE[ type_index ].days > 0 && time_span.TotalDays < (double)WARNING_TABLE[ type_index ].days ) ||
				    ( WARNING_TABLE[ type_index ].hours > 0 && time_span.TotalHours < (double)WARNING_TABLE[ type_index ].hours ) ||
				    ( WARNING_TABLE[ type_index ].minutes > 0 && time_span.TotalMinutes < (double)WARNING_TABLE[ type_index ].minutes ) ||
				    ( WARNING_TABLE[ type_index ].days < 0 && WARNING_TABLE[ type_index ].hours < 0 && WARNING_TABLE[ type_index ].minutes < 0 ) )
				{
					this.m_textObject.color = this.WARNING_TEXT_COLOR;
				}
				else
				{
					this.m_textObject.color = this.m_defaultColor;
				}
			}
		}
	}

	/// <summary>
	/// 表記設定
	/// </summary>
	public void SetType( RemainingType remaining_type = RemainingType.ALWAYS, WarningType warningType = WarningType.NONE )
	{
		this.m_remainingType = remaining_type;
		this.m_warningType = warningType;
	}

	/// <summary>
	/// 色と表記の設定
	/// </summary>
	public void SetTypeAndColor( Color color, RemainingType remaining_type = RemainingType.ALWAYS, WarningType warningType = WarningType.NONE )
	{
		this.m_defaultColor = color;
		this.m_remainingType = remaining_type;
		this.m_warningType = warningType;
	}

	/// <summary>
	/// 残り時間設定
	/// </summary>
	public void SetTime( int time_zone_type, string end_time, bool is_within = true )
	{
		this.m_remainingTime = false;
		this.m_timeZoneType = time_zone_type;
		// If parsing fails, the out argument leaves m_endTime at DateTime.MinValue and mIsEnd
		// untouched, so Update sees a large negative span and marks the timer ended.
		if(System.DateTime.TryParse(end_time, out m_endTime))
		{
			this.mIsEnd = false;
			// ０時区切りを考慮
			this.m_endTime = GameStateManager.GetTimeZoneTypeTime( 0, System.DateTime.Parse( end_time ) );
			// 設定時間が厳密には超えていないけど、まだ時間がある時に 00 : 00 : 00 が表示されるため、超えてしまうように調整
			if( is_within == true )
			{
				// E.g. an end 10 s away becomes 11 s, so the first frames show 10 seconds instead
				// of 9.
				this.m_endTime = this.m_endTime.Add( this.m_isWithinAdjustSpan );
			}
		}
	}

	/// <summary>
	/// 指定時刻設定
	/// </summary>
	public void SetTimer( System.DateTime remain_time, bool is_within = true )
	{
		this.m_remainingTime = false;
		this.m_timeZoneType = 0;
		// 時間が指定されているためここはこのままで
		this.m_endTime = remain_time;
		this.mIsEnd = false;
		// 設定時間が厳密には超えていないけど、まだ時間がある時に 00 : 00 : 00 が表示されるため、超えてしまうように調整
		if( is_within == true )
		{
			this.m_endTime = this.m_endTime.Add( this.m_isWithinAdjustSpan );
		}
	}

	/// <summary>
	/// 指定時間設定
	/// </summary>
	public void SetTimer( System.TimeSpan remain_time, bool is_within = true )
	{
		this.m_remainingTime = false;
		this.m_timeZoneType = 0;
		// ０時区切りに合わせて
		this.m_endTime = GameStateManager.GetTimeZoneTypeTime( this.m_timeZoneType ).Add( remain_time );
		this.mIsEnd = false;
		// 設定時間が厳密には超えていないけど、まだ時間がある時に 00 : 00 : 00 が表示されるため、超えてしまうように調整
		if( is_within == true && System.TimeSpan.Compare( remain_time, new System.TimeSpan(0) ) > 0 )
		{
			this.m_endTime = this.m_endTime.Add( this.m_isWithinAdjustSpan );
		}
	}

	/// <summary>
	/// 指定秒設定
	/// </summary>
	public void SetTimer( int seconds, bool is_within = true )
	{
		this.m_remainingTime = false;
		this.m_timeZoneType = 0;
		// ０時区切りに合わせて
		this.m_endTime = GameStateManager.GetTimeZoneTypeTime( this.m_timeZoneType ).AddSeconds( seconds );
		this.mIsEnd = false;
		// 設定時間が厳密には超えていないけど、まだ時間がある時に 00 : 00 : 00 が表示されるため、超えてしまうように調整
		if( is_within == true && seconds > 0 )
		{
			this.m_endTime = this.m_endTime.Add( this.m_isWithinAdjustSpan );
		}
	}

	/// <summary>
	/// 残り秒設定
	/// </summary>
	public void SetTimeSpan( int seconds, bool is_within = true )
	{
		this.m_remainingTime = true;
		// 時間が指定されているためここはこのままで
		this.m_timeSpan = System.TimeSpan.FromSeconds( seconds );
		this.mIsEnd = false;
		// 設定時間が厳密には超えていないけど、まだ時間がある時に 00 : 00 : 00 が表示されるため、超えてしまうように調整
		if( is_within == true && seconds > 0 )
		{
			this.m_timeSpan = this.m_timeSpan.Add( this.m_isWithinAdjustSpan );
		}
	}

	/// <summary>
	/// 文字列設定
	/// </summary>
	public void SetString( string base_text, string time_text, string hours_text, string days_text )
	{
        // Null strings fall back to the default formats inside getString; non-null ones stop Start
        // from loading its own.
        this.m_baseText = base_text;
		this.m_timeText = time_text;
		this.m_hoursText = hours_text;
		this.m_daysText = days_text;
	}

	/// <summary>
	/// 文字列取得
	/// </summary>
	public static string GetString( RemainingType remaining_type, int time_zone_type, string end_time, string time_text, string hours_text, string days_text )
	{
		// ０時区切りを考慮
		System.DateTime end = GameStateManager.GetTimeZoneTypeTime( 0, System.DateTime.Parse( end_time ) );
		System.TimeSpan time_span = end - GameStateManager.GetTimeZoneTypeTime( time_zone_type );

		return RemainingTime.getString( remaining_type, time_span, time_text, hours_text, days_text );
	}

	/// <summary>
	/// 文字列取得
	/// </summary>
	public static string GetString( RemainingType remaining_type, System.TimeSpan remain_time, string time_text, string hours_text, string days_text )
	{
		return RemainingTime.getString( remaining_type, remain_time, time_text, hours_text, days_text );
	}

	/// <summary>
	/// 文字列取得
	/// </summary>
	public static string GetString( RemainingType remaining_type, int seconds, string time_text, string hours_text, string days_text )
	{
		System.TimeSpan remain_time = System.TimeSpan.FromSeconds( seconds );

		return RemainingTime.getString( remaining_type, remain_time, time_text, hours_text, days_text );
	}

	/// <summary>
	/// 文字列作成
	/// </summary>
	private static string getString( RemainingType remaining_type, System.TimeSpan remain_time, string time_text, string hours_text, string days_text )
	{
		string text = null;
		int type_index = (int)remaining_type;

		// パラメータによって作成する文章を決める
		if( type_index < REMANING_TABLE.Length )
		{
			// Days form: the +1 rounds up, so 2 days 5 hours under DETAIL_DAY_2 shows 3, and
			// exactly 2 days also shows 3.
			if( REMANING_TABLE[ type_index ].days > 0 && remain_time.TotalDays >= (double)REMANING_TABLE[ type_index ].days )
			{
				// 余裕があるとき 日単位で表示
				int day = (int)( remain_time.TotalDays ) + 1;
				if( days_text != null )
				{
					text = StringUtility.Format( days_text , new object[]{ day } );
				}
				else
				{
					text = StringUtility.Format ( TextDataManager.Change( "MSG_COMMON_DAYSLEFT" ) , new object[]{ day } );
				}
			}
			else if( REMANING_TABLE[ type_index ].hours > 0 && remain_time.TotalHours >= (double)REMANING_TABLE[ type_index ].hours )
			{
				// 時間単位で表示
				if( hours_text != null )
				{
					text = StringUtility.Format ( hours_text , new object[]{ (int)( remain_time.TotalHours ) } );
				}
				else
				{
					text = StringUtility.Format ( TextDataManager.Change( "MSG_COMMON_TIMESLEFT" ) , new object[]{ (int)( remain_time.TotalHours ) } );
				}
			}
			else if( remaining_type == RemainingType.ABOUT_TIME )
			{
				// 分単位で表示
				if( time_text != null )
				{
					text = StringUtility.Format ( time_text , new object[]{ (int)( remain_time.TotalMinutes ) } );
				}
				else
				{
					text = StringUtility.Format ( TextDataManager.Change( "MSG_COMMON_MINUTESLEFT" ) , new object[]{ (int)( remain_time.TotalMinutes ) } );
				}
			}
		}

		// 分に満たない場合は必ず表示
		if( text == null )
		{
			// 00時間00分00秒
			if( time_text != null )
			{
				text = StringUtility.Format ( time_text , new object[]{ (int)( remain_time.TotalHours ), remain_time.Minutes, remain_time.Seconds } );
			}
			else
			{
				text = StringUtility.Format ( TextDataManager.Change( "MSG_COMMON_TIMEDISPLAY" ) , new object[]{ (int)( remain_time.TotalHours ), remain_time.Minutes, remain_time.Seconds } );
			}
		}

		return( text );
	}

	/// <summary>
	/// 残り時間を取得
	/// </summary>
	public System.TimeSpan GetRemainingTime()
	{
		// Always measured from m_endTime, so it turns negative after the end and does not follow
		// SetTimeSpan.
		System.TimeSpan timeSpan = this.m_endTime - GameStateManager.GetTimeZoneTypeTime( this.m_timeZoneType );
		return timeSpan;
	}

	/// <summary>
	/// 警告判定
	/// </summary>
	public bool IsWarning( WarningType _type )
	{
		// Same test as Update's color check, but on a span that is not clamped at zero; a past end
		// still warns for any positive threshold.
		System.TimeSpan time_span = this.m_endTime - GameStateManager.GetTimeZoneTypeTime( this.m_timeZoneType );
		int type_index = (int)_type;
		if( type_index < WARNING_TABLE.Length )
		{
			if( ( WARNING_TABLE[ type_index ].days > 0 && time_span.TotalDays < (double)WARNING_TABLE[ type_index ].days ) ||
			    ( WARNING_TABLE[ type_index ].hours > 0 && time_span.TotalHours < (double)WARNING_TABLE[ type_index ].hours ) ||
			    ( WARNING_TABLE[ type_index ].minutes > 0 && time_span.TotalMinutes < (double)WARNING_TABLE[ type_index ].minutes ) ||
			    ( WARNING_TABLE[ type_index ].days < 0 && WARNING_TABLE[ type_index ].hours < 0 && WARNING_TABLE[ type_index ].minutes < 0 ) )
			{
				return( true );
			}
			return( false );
		}
		return( false );

	}
}
