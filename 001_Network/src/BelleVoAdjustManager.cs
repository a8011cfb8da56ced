/*
 * Maps game tracking events onto Adjust events for one game and sends them through the
 * AdjustManager singleton. The protected overrides supply what the base Init reads to build its
 * AdjustConfig: the app token, the production environment, the Assert log level and no debug-log
 * change. Callers either pass a TrackingEvents value, which convertEvent turns into a
 * BelleVoAdjustEvents value, or call a TrackEvent helper that picks the value from a game number
 * such as a level, cup type or achievement id. Billing events carry a yen revenue amount, and a
 * NONE result is dropped before any AdjustEvent is built.
 */
using System.Collections.Generic;
using TrackingServices;
using com.adjust.sdk;

public class BelleVoAdjustManager : AdjustManager< BelleVoAdjustManager >
{

	public static string			APP_TOKEN;									// アプリトークン

	// イベントトークン保持用変数
	public static string			EVENT_TOKEN_CREATE_CLUB;					// ビッグクラブ作成
	public static string			EVENT_TOKEN_LICENCE_C;						// リーグ昇格Ｃランク
	public static string			EVENT_TOKEN_LICENCE_B;						// リーグ昇格Ｂランク
	public static string			EVENT_TOKEN_CUP_TUTORIAL;					// チュートリアルカップ終了
	public static string			EVENT_TOKEN_CUP_BEGINNER;					// 初心者カップ終了
	public static string 			EVENT_TOKEN_BILLING;						// 課金
	public static string			EVENT_TOKEN_BILLING_01;						// 自動課金¥100
	public static string			EVENT_TOKEN_BILLING_03;						// 自動課金¥300
	public static string			EVENT_TOKEN_BILLING_06;						// 自動課金¥600
	public static string			EVENT_TOKEN_BILLING_10;						// 自動課金¥1,000
	public static string			EVENT_TOKEN_BILLING_25;						// 自動課金¥2,500
	public static string			EVENT_TOKEN_BILLING_50;						// 自動課金¥5,000
	public static string			EVENT_TOKEN_BILLING_54;						// 自動課金¥5,400
	public static string			EVENT_TOKEN_LEVELUP_CLUB_10;				// 自クラブのレベル１０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_20;				// 自クラブのレベル２０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_30;				// 自クラブのレベル３０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_40;				// 自クラブのレベル４０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_50;				// 自クラブのレベル５０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_60;				// 自クラブのレベル６０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_70;				// 自クラブのレベル７０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_80;				// 自クラブのレベル８０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_90;				// 自クラブのレベル９０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_100;				// 自クラブのレベル１００到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_110;				// 自クラブのレベル１１０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_120;				// 自クラブのレベル１２０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_130;				// 自クラブのレベル１３０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_140;				// 自クラブのレベル１４０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_150;				// 自クラブのレベル１５０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_160;				// 自クラブのレベル１６０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_170;				// 自クラブのレベル１７０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_180;				// 自クラブのレベル１８０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_190;				// 自クラブのレベル１９０到達
	public static string			EVENT_TOKEN_LEVELUP_CLUB_200;				// 自クラブのレベル２００到達
	public static string			EVENT_TOKEN_SKIP_TUTORIAL_1;				// チュートリアルスキップ

	// protected methods-------------------------------------------------------------

	/// <summary>
	/// サーバのどのアプリと紐づけるか
	/// </summary>
	protected override string		getAppToken				( )
	{
		return "YOUR_ADJUST_APP_TOKEN";
	}

	/// <summary>
	/// Sandboxにするか、Productionにするか
	/// </summary>
	protected override AdjustEnvironment		getEnvironment		( )
	{
		// Init passes this together with the app token into the AdjustConfig constructor, so
		// tracked events go to the production environment rather than the sandbox.
		return AdjustEnvironment.Production;
	}

	/// <summary>
	/// ログレベル
	/// </summary>
	protected override AdjustLogLevel			getLogLevel				( )
	{
		// Init hands this to setLogLevel, so only Assert-level SDK logging is requested.
		return AdjustLogLevel.Assert;
	}

	/// <summary>
	/// デバッグログ
	/// </summary>
	protected override void setDebugLog	( ref AdjustConfig config )
	{
		// Leaves the config exactly as Init built it; the ref parameter lets an override replace
		// or change the config before adjustStart receives it.
		return;
	}

	//----------------------------------------------------------------

	/// <summary>
	/// どのイベントの場合、どう飛ばすかを定義する
	/// </summary>
	public override void TrackEvent	(TrackingEvents events, Dictionary<string, object> param = null )
	{
		// Values outside the convertEvent switch come back as NONE and end up dropped in the else
		// branch.
		BelleVoAdjustEvents	adjustEvent	= this.convertEvent( events );

		// All eight billing kinds take the revenue path; param must then be non-null and hold a
		// boxed int under "BILLING_PLICE", otherwise a null dictionary, a missing key or a boxed
		// long throws before any event is built.
		if(	adjustEvent == BelleVoAdjustEvents.BILLING || adjustEvent == BelleVoAdjustEvents.BILLING_01 ||
			adjustEvent == BelleVoAdjustEvents.BILLING_03 || adjustEvent == BelleVoAdjustEvents.BILLING_06 ||
			adjustEvent == BelleVoAdjustEvents.BILLING_10 || adjustEvent == BelleVoAdjustEvents.BILLING_25 ||
			adjustEvent == BelleVoAdjustEvents.BILLING_50 || adjustEvent == BelleVoAdjustEvents.BILLING_54	 )
		{
			// 課金額ベースのトラッキング
			int			billing			= (int)param[ "BILLING_PLICE" ];

			// 販売額ベース、通貨コード：JPN のトラッキングイベント作る。
			AdjustEvent	adjustEventObj	= new AdjustEvent( adjustEvent.GetLabel() );
			// The revenue is the price in yen tagged with the currency code JPY; for example a
			// price of 600 records 600 yen on this event.
			adjustEventObj.setRevenue( billing, "JPY" );	// 環境にもよるが、日本円でOK

			// 送信
			AdjustManager<BelleVoAdjustManager>.s_Instance.TrackEvent( adjustEventObj );
		}
		else
		{
			// Overload resolution picks TrackEvent(BelleVoAdjustEvents) here because adjustEvent
			// is the enum, so the NONE filter in that overload applies.
			TrackEvent( adjustEvent );
		}
	}

	/// <summary>
	/// events を Adjust 側の値に変換する
	/// </summary>
	private	BelleVoAdjustEvents	convertEvent	( TrackingEvents	events )
	{
		switch ( events )
		{
		// Billing kinds map one to one, with single-digit TrackingEvents names padded to two
		// digits on the Adjust side, for example BILLING_6 to BILLING_06.
		case TrackingEvents.BILLING:			return	BelleVoAdjustEvents.BILLING;
		case TrackingEvents.BILLING_1:			return	BelleVoAdjustEvents.BILLING_01;
		case TrackingEvents.BILLING_3:			return	BelleVoAdjustEvents.BILLING_03;
		case TrackingEvents.BILLING_6:			return	BelleVoAdjustEvents.BILLING_06;
		case TrackingEvents.BILLING_10:			return	BelleVoAdjustEvents.BILLING_10;
		case TrackingEvents.BILLING_25:			return	BelleVoAdjustEvents.BILLING_25;
		case TrackingEvents.BILLING_50:			return	BelleVoAdjustEvents.BILLING_50;
		case TrackingEvents.BILLING_54:			return	BelleVoAdjustEvents.BILLING_54;
		case TrackingEvents.CREATE_CLUB:		return	BelleVoAdjustEvents.CREATE_CLUB;
		case TrackingEvents.CUP_TUT:			return	BelleVoAdjustEvents.CUP_TUTORIAL;
		case TrackingEvents.CUP_BEG:			return	BelleVoAdjustEvents.CUP_BEGINNER;
		case TrackingEvents.LEVEL_C10:			return	BelleVoAdjustEvents.LEVELUP_CLUB_10;
		case TrackingEvents.LEVEL_C20:			return	BelleVoAdjustEvents.LEVELUP_CLUB_20;
		case TrackingEvents.LEVEL_C30:			return	BelleVoAdjustEvents.LEVELUP_CLUB_30;
		case TrackingEvents.LEVEL_C40:			return	BelleVoAdjustEvents.LEVELUP_CLUB_40;
		case TrackingEvents.LEVEL_C50:			return	BelleVoAdjustEvents.LEVELUP_CLUB_50;
		case TrackingEvents.LEVEL_C60:			return	BelleVoAdjustEvents.LEVELUP_CLUB_60;
		case TrackingEvents.LEVEL_C70:			return	BelleVoAdjustEvents.LEVELUP_CLUB_70;
		case TrackingEvents.LEVEL_C80:			return	BelleVoAdjustEvents.LEVELUP_CLUB_80;
		case TrackingEvents.LEVEL_C90:			return	BelleVoAdjustEvents.LEVELUP_CLUB_90;
		case TrackingEvents.LEVEL_C100:			return	BelleVoAdjustEvents.LEVELUP_CLUB_100;
		case TrackingEvents.LEVEL_C110:			return	BelleVoAdjustEvents.LEVELUP_CLUB_110;
		case TrackingEvents.LEVEL_C120:			return	BelleVoAdjustEvents.LEVELUP_CLUB_120;
		case TrackingEvents.LEVEL_C130:			return	BelleVoAdjustEvents.LEVELUP_CLUB_130;
		case TrackingEvents.LEVEL_C140:			return	BelleVoAdjustEvents.LEVELUP_CLUB_140;
		case TrackingEvents.LEVEL_C150:			return	BelleVoAdjustEvents.LEVELUP_CLUB_150;
		case TrackingEvents.LEVEL_C160:			return	BelleVoAdjustEvents.LEVELUP_CLUB_160;
		case TrackingEvents.LEVEL_C170:			return	BelleVoAdjustEvents.LEVELUP_CLUB_170;
		case TrackingEvents.LEVEL_C180:			return	BelleVoAdjustEvents.LEVELUP_CLUB_180;
		case TrackingEvents.LEVEL_C190:			return	BelleVoAdjustEvents.LEVELUP_CLUB_190;
		case TrackingEvents.LEVEL_C200:			return	BelleVoAdjustEvents.LEVELUP_CLUB_200;
		case TrackingEvents.LICENCE_B:			return	BelleVoAdjustEvents.LICENCE_B;
		case TrackingEvents.LICENCE_C:			return	BelleVoAdjustEvents.LICENCE_C;
		case TrackingEvents.TUT_SKIP_1:			return	BelleVoAdjustEvents.TUT_SKIP_1;
		// Any TrackingEvents value not listed above yields NONE, which every caller in this class
		// treats as nothing to send.
		default:								return	BelleVoAdjustEvents.NONE;
		}
	}

	/// <summary>
	/// イベントトラッキング
	/// </summary>
	/// <param name="evt">BelleVoAdjustEvents, NONE の場合、トラッキングは行われない</param>
	public void TrackEvent( BelleVoAdjustEvents evt )
	{
		// NONE means no mapping, so returning here keeps an event with the NONE label from being
		// built and sent.
		if ( evt == BelleVoAdjustEvents.NONE ) return;		// null チェック

		AdjustEvent adjustEvent = new AdjustEvent( evt.GetLabel() );
		// Sends through the singleton rather than this; if no singleton exists yet the getter
		// creates one, whose Adjust instance stays null until Init runs on it, and the base
		// TrackEvent then drops the event.
		AdjustManager< BelleVoAdjustManager >.s_Instance.TrackEvent( adjustEvent );
	}

	/// <summary>
	/// ビッグクラブ作成
	/// </summary>
	public void TrackEventCreateClub()
	{
		// Shorthand that sends CREATE_CLUB with no parameters through the NONE-checking overload.
		this.TrackEvent( BelleVoAdjustEvents.CREATE_CLUB );
	}

	/// <summary>
	/// パラメータ有りイベントトラッキング
	/// </summary>
	public void TrackEvent( BelleVoAdjustEvents evt, Dictionary<string, string> parameter )
	{
		// AdjustEvent インスタンス生成
		AdjustEvent adjustEvent = new AdjustEvent( evt.GetLabel() );

		// パラメータ設定
		foreach ( KeyValuePair<string, string> keyValue in parameter )
		{
			// Each dictionary entry becomes one partner parameter; parameter must be non-null or
			// the foreach throws, and an empty dictionary sends the bare event.
			adjustEvent.addPartnerParameter( keyValue.Key , keyValue.Value );
		}

		// 送信
		this.TrackEvent( adjustEvent );
	}

	/// <summary>
	/// リーグ昇格Ｃランク
	/// リーグ昇格Ｂランク
	/// </summary>
	public void TrackEventAchievement( int achievementId )
	{
		// 対象はＣランクとＢランク
		switch ( achievementId )
		{
			// Only these two achievement ids are tracked; any other id falls through the switch
			// and nothing is sent.
			case 20001:			// Ｃランク
				this.TrackEvent( BelleVoAdjustEvents.LICENCE_C );
				break;
			case 30001:			// B ランク
				this.TrackEvent( BelleVoAdjustEvents.LICENCE_B );
				break;
		}
	}

	/// <summary>
	/// チュートリアルカップ終了
	/// 初心者カップ終了
	/// </summary>
	/// <param name="cupType">Cup type.</param>
	public void TrackEventCupEnd( int cupType, int phase )
	{
		// Only phase 2 passes; for example (4, 1) returns here, while (4, 2) sends CUP_TUTORIAL
		// and (6, 2) matches no case and sends nothing.
		if ( 2 != phase )										return;
		// 終了時のみ実行

		switch ( cupType )
		{
			case 4:													// チュートリアルカップ
				this.TrackEvent( BelleVoAdjustEvents.CUP_TUTORIAL );	// チュートリアルカップ終了
				break;
			case 5:													// 初心者カップ
				this.TrackEvent( BelleVoAdjustEvents.CUP_BEGINNER );	// 初心者カップ終了
				break;
		}
	}

	/// <summary>
	/// 課金
	/// </summary>
	public void TrackEventBilling( int price )
	{
		// 課金額ベースのトラッキング
		AdjustEvent		adjustEvent	= new AdjustEvent( BelleVoAdjustEvents.BILLING.GetLabel() );

		// 販売額ベース、通貨コード：JPN のトラッキングイベント作る。
		adjustEvent.setRevenue( price, "JPY" );					// 環境にもよるが、日本円でOK

		// 送信
		AdjustManager<BelleVoAdjustManager>.s_Instance.TrackEvent( adjustEvent );
	}

	/// <summary>
	/// 自クラブのレベルアップ（レベル10から200まで10刻み）
	/// </summary>
	/// <param name="level">Level.</param>
	public void TrackEventClubLevelUp( int level )
	{
		// Starts as NONE so that any level not matched below stays NONE and is rejected by the
		// check after the switch.
		BelleVoAdjustEvents	eventId = BelleVoAdjustEvents.NONE;

		// Only exact multiples of ten from 10 to 200 match; for example 30 gives LEVELUP_CLUB_30,
		// while 35 or 210 leave NONE and send nothing.
		switch ( level )
		{
			case 10:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_10;
				break;
			case 20:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_20;
				break;
			case 30:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_30;
				break;
			case 40:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_40;
				break;
			case 50:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_50;
				break;
			case 60:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_60;
				break;
			case 70:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_70;
				break;
			case 80:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_80;
				break;
			case 90:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_90;
				break;
			case 100:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_100;
				break;
			case 110:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_110;
				break;
			case 120:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_120;
				break;
			case 130:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_130;
				break;
			case 140:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_140;
				break;
			case 150:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_150;
				break;
			case 160:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_160;
				break;
			case 170:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_170;
				break;
			case 180:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_180;
				break;
			case 190:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_190;
				break;
			case 200:
				eventId = BelleVoAdjustEvents.LEVELUP_CLUB_200;
				break;
		}

		// 対象レベル以外はトラッキングしない
		if ( BelleVoAdjustEvents.NONE == eventId ) return;

		// eventId is never NONE here, so TrackEvent(BelleVoAdjustEvents) builds the event from its
		// label and sends it through the singleton.
		this.TrackEvent( eventId );
	}
}
