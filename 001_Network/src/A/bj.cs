/*
 * Builds a fixed table of environment descriptors of type bi, each made from strings returned by
 * c.aaq and a bh kind, along with shared settings such as two timeouts and some integer values.
 * The static constructor fills every readonly field, collects thirty-seven of the descriptors plus
 * buz into bva, and then narrows bva with the bwq predicate. The selected descriptor is held in
 * currentEnvironment. Assigning it through CurrentEnvironment also refreshes the cached name ibj
 * and its suffixed form ibk. The flag properties ibg, ibh, ibn and ibo all read the selected
 * descriptor, so it must be assigned before any of them is used.
 */
using System;
using System.Linq;
using UnityEngine;
namespace A
{
	public static partial class bj
	{
		public enum bk
		{
			[Label("password/password")]
			bwr
		}

		/// <summary>
		/// btb through btl are filled from c.aaq in the static constructor. btb, btd, bte, btf,
		/// btg, bth and bti are also passed as constructor arguments to some descriptors, and btm
		/// is set to string.Empty.
		/// </summary>
		public static readonly string btb;

		public static readonly string btc;

		public static readonly string btd;

		public static readonly string bte;

		public static readonly string btf;

		public static readonly string btg;

		public static readonly string bth;

		public static readonly string bti;

		public static readonly string btj;

		public static readonly string btk;

		public static readonly string btl;

		public static readonly string btm;

		/// <summary>
		/// environment00 is the only descriptor built with kind bso and the only one left out of
		/// bva, so inside bj it can be reached only through this field.
		/// </summary>
		private static readonly bi environment00;

		private static readonly bi environment01;

		private static readonly bi environment02;

		private static readonly bi environment03;

		private static readonly bi environment04;

		private static readonly bi environment05;

		private static readonly bi environment06;

		private static readonly bi environment07;

		private static readonly bi environment08;

		private static readonly bi environment09;

		private static readonly bi environment10;

		private static readonly bi environment11;

		private static readonly bi environment12;

		private static readonly bi environment13;

		private static readonly bi environment14;

		private static readonly bi environment15;

		private static readonly bi environment16;

		private static readonly bi environment17;

		private static readonly bi environment18;

		private static readonly bi environment19;

		private static readonly bi environment20;

		private static readonly bi environment21;

		private static readonly bi environment22;

		private static readonly bi environment23;

		private static readonly bi environment24;

		private static readonly bi environment25;

		private static readonly bi environment26;

		private static readonly bi environment27;

		private static readonly bi environment28;

		private static readonly bi environment29;

		private static readonly bi environment30;

		private static readonly bi environment31;

		private static readonly bi environment32;

		private static readonly bi environment33;

		private static readonly bi environment34;

		private static readonly bi environment35;

		private static readonly bi environment36;

		private static readonly bi environment37;

		/// <summary>
		/// Unlike the private descriptors, buz is public, and it is also the last entry placed in
		/// bva.
		/// </summary>
		public static readonly bi buz;

		/// <summary>
		/// Entries are listed in a hand-picked order rather than numeric order, and the final
		/// filter keeps that order.
		/// </summary>
		internal static readonly bi[] bva;

		public static readonly string bvb;

		/// <summary>
		/// bvc is set to two minutes and bvd to ten seconds in the static constructor.
		/// </summary>
		public static readonly TimeSpan bvc;

		public static readonly TimeSpan bvd;

		/// <summary>
		/// The static constructor never assigns this field, so it stays at its default until the
		/// CurrentEnvironment setter runs.
		/// </summary>
		private static bi currentEnvironment;

		private static string currentName;

		private static string currentSuffixedName;

		private static string extraText;

		public static string bsz;

		internal static bg bta;

		public static int bvh;

		/// <summary>
		/// Starts at 1, but every read of ibl overwrites it with 12.
		/// </summary>
		private static int versionNumber;

		/// <summary>
		/// Zero means the code has not been fetched yet, which is what lets ibm load it lazily.
		/// </summary>
		private static int appVersionCode;

		public static int bvk;

		public static int bvl;

		private static int spareCount1;

		private static int spareCount2;

		private static AndroidJavaObject androidObject;

		public static bool ibg
		{
			get
			{
				// ibg is true for every kind except bso, bsp and bss. For example, a descriptor
				// built with bh.bsq yields true, and environment00 (bso) yields false.
				bh kind = CurrentEnvironment.bsr;
				return kind != bh.bso && kind != bh.bsp && kind != bh.bss;
			}
		}

		public static bool ibh
		{
			get
			{
				// Both conditions must hold: ibg must be true and the selected kind must be
				// exactly bsw.
				return ibg && CurrentEnvironment.bsr == bh.bsw;
			}
		}

		private static bi CurrentEnvironment
		{
			get
			{
				return bj.currentEnvironment;
			}
			set
			{
				// The field is stored before the names are derived, and ibj is set before ibk
				// because ibk is built by appending the c.aaq(7297) string to ibj.
				bj.currentEnvironment = value;
				ibj = value.bsq;
				ibk = ibj + c.aaq(7297);
			}
		}

		public static string ibj
		{
			get
			{
				return currentName;
			}
			private set
			{
				currentName = value;
			}
		}

		public static string ibk
		{
			get
			{
				return bj.currentSuffixedName;
			}
			private set
			{
				currentSuffixedName = value;
			}
		}

		public static int ibl
		{
			get
			{
				// Every read writes 12 into the backing field and returns it, so the result is
				// always 12.
				bj.versionNumber = 12;
				return bj.versionNumber;
			}
		}

		public static int ibm
		{
			get
			{
				// The cached value is fetched from AppVersion only while it is still 0. If
				// GetAppVersionCode itself returns 0, the call is repeated on every read.
				if (bj.appVersionCode == 0)
				{
					bj.appVersionCode = AppVersion.GetAppVersionCode();
				}
				return bj.appVersionCode;
			}
		}

		public static bool ibn
		{
			get
			{
				return bj.CurrentEnvironment.ibf;
			}
		}

		internal static bh ibo
		{
			get
			{
				return CurrentEnvironment.bsr;
			}
		}

		/// <summary>
		/// Runs once before bj is first used. Each descriptor is built before bva gathers them, and
		/// the bwq filter runs last, after all other fields are set.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		static bj()
		{
			bj.btb = c.aaq(12202);
			bj.btc = c.aaq(12225);
			bj.btd = c.aaq(12246);
			bj.bte = c.aaq(12271);
			bj.btf = c.aaq(12296);
			bj.btg = c.aaq(12323);
			bj.bth = c.aaq(12378);
			bj.bti = c.aaq(12443);
			bj.btj = c.aaq(12504);
			bj.btk = c.aaq(12611);
			bj.btl = c.aaq(12718);
			// btm is the only one of these strings not taken from c.aaq.
			bj.btm = string.Empty;
			// The fourth and fifth arguments repeat the same c.aaq value here, and the sixth
			// argument is the same c.aaq(12861) string in every descriptor.
			bj.environment00 = new bi(bj.btg, bh.bso, c.aaq(12801), c.aaq(12808), c.aaq(12808), c.aaq(12861), bj.btb);
			bj.environment01 = new bi(c.aaq(12950), bh.bsq, c.aaq(13039), c.aaq(13056), c.aaq(13056), c.aaq(12861), c.aaq(13153));
			bj.environment02 = new bi(c.aaq(13188), bh.bsq, c.aaq(13241), c.aaq(13188), c.aaq(13188), c.aaq(12861), c.aaq(13256));
			bj.environment03 = new bi(c.aaq(13277), bh.bsq, c.aaq(13328), c.aaq(13277), c.aaq(13277), c.aaq(12861), c.aaq(13345));
			bj.environment04 = new bi(c.aaq(13370), bh.bsq, c.aaq(13421), c.aaq(13370), c.aaq(13370), c.aaq(12861), c.aaq(13438));
			bj.environment05 = new bi(c.aaq(13463), bh.bsq, c.aaq(13514), c.aaq(13463), c.aaq(13463), c.aaq(12861), c.aaq(13531));
			bj.environment06 = new bi(c.aaq(13556), bh.bsq, c.aaq(13607), c.aaq(13556), c.aaq(13556), c.aaq(12861), c.aaq(13624));
			bj.environment07 = new bi(c.aaq(13649), bh.bsq, c.aaq(13700), c.aaq(13649), c.aaq(13649), c.aaq(12861), c.aaq(13717));
			bj.environment08 = new bi(c.aaq(13742), bh.bsq, c.aaq(13793), c.aaq(13742), c.aaq(13742), c.aaq(12861), c.aaq(13810));
			bj.environment09 = new bi(c.aaq(13835), bh.bsq, c.aaq(13914), c.aaq(13835), c.aaq(13835), c.aaq(12861), c.aaq(13939));
			bj.environment10 = new bi(c.aaq(13972), bh.bsq, c.aaq(14051), c.aaq(13972), c.aaq(13972), c.aaq(12861), c.aaq(14078));
			bj.environment11 = new bi(c.aaq(14111), bh.bsq, c.aaq(14164), c.aaq(14111), c.aaq(14111), c.aaq(12861), c.aaq(14187));
			bj.environment12 = new bi(c.aaq(14214), bh.bsq, c.aaq(14265), c.aaq(14214), c.aaq(14214), c.aaq(12861), c.aaq(14284));
			bj.environment13 = new bi(c.aaq(14311), bh.bsq, c.aaq(14362), c.aaq(14311), c.aaq(14311), c.aaq(12861), c.aaq(14381));
			bj.environment14 = new bi(c.aaq(14408), bh.bsq, c.aaq(14461), c.aaq(14408), c.aaq(14408), c.aaq(12861), c.aaq(14480));
			bj.environment15 = new bi(c.aaq(14507), bh.bsq, c.aaq(14560), c.aaq(14507), c.aaq(14507), c.aaq(12861), c.aaq(14579));
			bj.environment16 = new bi(c.aaq(14606), bh.bsq, c.aaq(14657), c.aaq(14606), c.aaq(14606), c.aaq(12861), c.aaq(14676));
			bj.environment17 = new bi(c.aaq(14703), bh.bsq, c.aaq(14754), c.aaq(14703), c.aaq(14703), c.aaq(12861), c.aaq(14773));
			bj.environment18 = new bi(c.aaq(14800), bh.bsq, c.aaq(14853), c.aaq(14800), c.aaq(14800), c.aaq(12861), c.aaq(14872));
			bj.environment19 = new bi(c.aaq(14899), bh.bsq, c.aaq(14944), c.aaq(14899), c.aaq(14899), c.aaq(12861), c.aaq(14961));
			// environment20 and environment37 are the only descriptors of kind bss, so ibg is
			// false when either is selected. All the others, except environment00, use bsq.
			bj.environment20 = new bi(bj.bth, bh.bss, c.aaq(14990), c.aaq(15005), c.aaq(15082), c.aaq(12861), bj.btd);
			bj.environment21 = new bi(bj.bti, bh.bsq, c.aaq(15155), c.aaq(15170), c.aaq(15247), c.aaq(12861), bj.bte);
			bj.environment22 = new bi(c.aaq(15324), bh.bsq, c.aaq(15391), c.aaq(15406), c.aaq(15479), c.aaq(12861), bj.btf);
			bj.environment23 = new bi(c.aaq(15546), bh.bsq, c.aaq(15611), c.aaq(15622), c.aaq(15247), c.aaq(12861), c.aaq(15729));
			bj.environment24 = new bi(c.aaq(15760), bh.bsq, c.aaq(15825), c.aaq(15842), c.aaq(15247), c.aaq(12861), c.aaq(15949));
			bj.environment25 = new bi(c.aaq(15980), bh.bsq, c.aaq(16045), c.aaq(16062), c.aaq(15247), c.aaq(12861), c.aaq(16169));
			bj.environment26 = new bi(c.aaq(16200), bh.bsq, c.aaq(16265), c.aaq(16280), c.aaq(15247), c.aaq(12861), c.aaq(16387));
			bj.environment27 = new bi(c.aaq(16418), bh.bsq, c.aaq(16473), c.aaq(16480), c.aaq(15247), c.aaq(12861), c.aaq(16547));
			bj.environment28 = new bi(c.aaq(16586), bh.bsq, c.aaq(16645), c.aaq(16480), c.aaq(15247), c.aaq(12861), c.aaq(16547));
			bj.environment29 = new bi(c.aaq(16676), bh.bsq, c.aaq(16743), c.aaq(16480), c.aaq(15247), c.aaq(12861), c.aaq(16547));
			bj.environment30 = new bi(c.aaq(16776), bh.bsq, c.aaq(16847), c.aaq(16480), c.aaq(15247), c.aaq(12861), c.aaq(16547));
			bj.environment31 = new bi(c.aaq(16874), bh.bsq, c.aaq(16963), c.aaq(16990), c.aaq(15247), c.aaq(12861), c.aaq(17085));
			bj.environment32 = new bi(c.aaq(17130), bh.bsq, c.aaq(17207), c.aaq(16990), c.aaq(15247), c.aaq(12861), c.aaq(17085));
			bj.environment33 = new bi(c.aaq(17224), bh.bsq, c.aaq(17303), c.aaq(15170), c.aaq(15247), c.aaq(12861), c.aaq(17312));
			bj.environment34 = new bi(c.aaq(17335), bh.bsq, c.aaq(17396), c.aaq(15170), c.aaq(15247), c.aaq(12861), c.aaq(17403));
			bj.environment35 = new bi(c.aaq(17430), bh.bsq, c.aaq(17509), c.aaq(17534), c.aaq(17623), c.aaq(12861), c.aaq(17712));
			bj.environment36 = new bi(c.aaq(17745), bh.bsq, c.aaq(17810), c.aaq(15170), c.aaq(15247), c.aaq(12861), c.aaq(17825));
			bj.environment37 = new bi(c.aaq(17868), bh.bss, c.aaq(17953), c.aaq(15005), c.aaq(15082), c.aaq(12861), c.aaq(17978));
			bj.buz = new bi(c.aaq(18005), bh.bsq, c.aaq(18022), c.aaq(15005), c.aaq(15082), c.aaq(12861), c.aaq(18031));
			// The array holds environment01 through environment37 plus buz, 38 entries in all,
			// before filtering.
			bj.bva = new bi[]
			{
				bj.environment21,
				bj.environment20,
				bj.environment22,
				bj.environment01,
				bj.environment19,
				bj.environment02,
				bj.environment03,
				bj.environment04,
				bj.environment23,
				bj.environment24,
				bj.environment25,
				bj.environment26,
				bj.environment27,
				bj.environment28,
				bj.environment29,
				bj.environment30,
				bj.environment31,
				bj.environment05,
				bj.environment06,
				bj.environment07,
				bj.environment08,
				bj.environment09,
				bj.environment10,
				bj.environment11,
				bj.environment12,
				bj.environment13,
				bj.environment14,
				bj.environment15,
				bj.environment16,
				bj.environment17,
				bj.environment18,
				bj.environment32,
				bj.environment33,
				bj.environment35,
				bj.environment34,
				bj.environment36,
				bj.environment37,
				bj.buz
			};
			bj.bvb = c.aaq(18044);
			bj.bvc = new TimeSpan(0, 2, 0);
			bj.bvd = new TimeSpan(0, 0, 10);
			// bvh, bvk and bvl are public static fields, so code outside the constructor can still
			// change them after these starting values.
			bj.bvh = 2;
			bj.versionNumber = 1;
			bj.appVersionCode = 0;
			bj.bvk = 30000;
			bj.bvl = 10000;
			bj.spareCount1 = 0;
			bj.spareCount2 = 0;
			bj.androidObject = null;
			// Where keeps only the entries for which bwq returns true and ToArray replaces the
			// array, so bva may end up shorter than 38 entries, or even empty.
			bj.bva = bj.bva.Where(bwq).ToArray<bi>();
		}
	}
}
