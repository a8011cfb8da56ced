/*
 * Holds 71 public static string fields: 70 named achievement_ with a number suffix, plus
 * package_name. They have no initializers, so each starts as null and stays null until some code
 * assigns it. Nothing in this class sets or reads them. dev5 and champ declare the same names in
 * the same order, so a field renamed or added here must change in all three for one name to
 * resolve everywhere.
 */
using UnityEngine;

namespace com.sylavo
{
	public static class bfbchamphk
	{
		/// <summary>
		/// Fields are static and writable, so one assignment is visible to every reader in the
		/// process, and a read before assignment returns null.
		/// </summary>
		public static string achievement_3000;

		public static string achievement_40;

		public static string achievement_6500;

		public static string achievement_170;

		public static string achievement_100;

		public static string achievement_45;

		public static string achievement_175;

		public static string achievement_3500;

		public static string achievement_10000;

		public static string achievement_195;

		public static string achievement_80;

		public static string achievement_10;

		public static string achievement_140;

		public static string achievement_85;

		public static string achievement_15;

		public static string achievement_145;

		public static string achievement_7000;

		public static string achievement_1500;

		public static string achievement_90;

		public static string achievement_50;

		public static string achievement_500;

		public static string achievement_4000;

		public static string achievement_110;

		public static string achievement_7500;

		public static string achievement_55;

		public static string achievement_150;

		public static string achievement_115;

		public static string achievement_1000;

		public static string achievement_4500;

		public static string achievement_365;

		public static string achievement_65;

		public static string achievement_20;

		public static string achievement_6000;

		/// <summary>
		/// package_name sits among the achievement fields rather than at either end, and like them
		/// it starts as null.
		/// </summary>
		public static string package_name;

		public static string achievement_95;

		public static string achievement_25;

		public static string achievement_105;

		public static string achievement_155;

		public static string achievement_35;

		public static string achievement_8000;

		public static string achievement_900;

		public static string achievement_60;

		public static string achievement_190;

		public static string achievement_120;

		public static string achievement_5000;

		public static string achievement_8500;

		public static string achievement_125;

		/// <summary>
		/// Suffixes are not sorted: achievement_1 falls midway while achievement_10000 appears near
		/// the top, so find a field by name, not by position.
		/// </summary>
		public static string achievement_1;

		public static string achievement_300;

		public static string achievement_2000;

		public static string achievement_180;

		public static string achievement_5500;

		public static string achievement_9500;

		public static string achievement_30;

		public static string achievement_400;

		public static string achievement_160;

		public static string achievement_800;

		public static string achievement_2500;

		public static string achievement_165;

		public static string achievement_135;

		public static string achievement_185;

		public static string achievement_200;

		public static string achievement_70;

		public static string achievement_9000;

		public static string achievement_130;

		public static string achievement_730;

		public static string achievement_75;

		public static string achievement_600;

		public static string achievement_700;

		public static string achievement_3;

		public static string achievement_5;
	}
}
