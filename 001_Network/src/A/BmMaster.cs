/*
 * Keeps program-wide flags, address strings, win and result lists, training-result lists and
 * access-token strings in static fields, plus a user id and a menu-type value on each instance.
 * The private constructor resets the shared statics: every address and access string becomes
 * empty, the shop index becomes 1 and each list is replaced by a new empty one. Building an
 * instance therefore wipes any values stored before it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A
{
	public class BmMaster
	{
		public static int flg_Local;

		/// <summary>
		/// The constructor does not reset this field, so it stays null until something assigns it.
		/// </summary>
		private static string m_tagBaseNo;

		/// <summary>
		/// These flags are public and static, so any code can set them. They start at 0, and the
		/// constructor leaves them untouched.
		/// </summary>
		public static int flg_NotDataCheck;
		public static int flg_QuestShow;
		public static int flg_DeckEdit;
		public static int flg_PlayerShow;
		public static int flg_TutorialList;
		public static int flg_AIRev;
		public static int flg_AIBat;
		public static int flg_FaceCheck;

		private static BmMaster m_Instance;

		// アドレス
		private static string m_strDataCheckUrl;
		private static string m_strDataDirectUrl;

		private static string m_strDataCheck;
		private static string m_strDataDirect;
		private static string m_strDataReserve1;
		private static string m_strDataReserve2;
		private static string m_strDataReserve3;

		// データ
		private static int m_ShopIndex = 1;

		// 勝敗
		private static List<int> m_vWin;
		private static List<int> m_vResult;

		// 個人
		private static List<IndividualTrainingResult> m_vTrainingResult;
		// 連携
		private static List<DailyTrainingResult> m_vDailyResult;
		// アクセス
		private static string m_strLocalAccessToken;
		private static string m_strSocialAccessToken;
		private static string m_strAccessReserve1;
		private static string m_strAccessReserve2;
		private static string m_strAccessReserve3;

		/// <summary>
		/// Per-instance field, unlike the statics above, so each instance starts with its own empty
		/// id.
		/// </summary>
		private string m_UserId = string.Empty;
		/// <summary>
		/// Starts as -1 cast to MiniGame.MenuType, which a cast enum can hold even without a matching named
		/// member.
		/// </summary>
		private MiniGame.MenuType isFacebook = (MiniGame.MenuType)(-1);

		/// <summary>
		/// The debugger steps over this constructor instead of stopping inside it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private BmMaster()
		{
			// The field initializer already sets 1. Setting it here restores 1 on each later
			// construction, after other code has changed it.
			m_ShopIndex = 1;
			m_strDataCheckUrl = string.Empty;
			m_strDataDirectUrl = string.Empty;
			m_strDataCheck = string.Empty;
			m_strDataDirect = string.Empty;
			m_strDataReserve1 = string.Empty;
			m_strDataReserve2 = string.Empty;
			m_strDataReserve3 = string.Empty;
			// New lists replace the old ones, so any reference taken to an earlier list no longer
			// sees later changes.
			m_vWin = new List<int>();
			m_vResult = new List<int>();
			m_vTrainingResult = new List<IndividualTrainingResult>();
			m_vDailyResult = new List<DailyTrainingResult>();
			m_strLocalAccessToken = string.Empty;
			m_strSocialAccessToken = string.Empty;
			m_strAccessReserve1 = string.Empty;
			m_strAccessReserve2 = string.Empty;
			m_strAccessReserve3 = string.Empty;
		}
	}
}
