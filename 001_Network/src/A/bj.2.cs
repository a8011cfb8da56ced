using UnityEngine;

namespace A
{
	public static partial class bj
	{
		/// <summary>
		/// The selected environment; the last one offered (buz) until one is selected.
		/// </summary>
		private static bi bwf()
		{
			if (bj.currentEnvironment == null)
			{
				bj.CurrentEnvironment = bj.bva.Length > 0 ? bj.bva[bj.bva.Length - 1] : bj.buz;
			}
			return bj.currentEnvironment;
		}

		/// <summary>Path root (the API root) of the selected environment.</summary>
		public static string bwg()
		{
			return bwf().pathRoot;
		}

		/// <summary>Action root path of the selected environment.</summary>
		public static string bwh()
		{
			return bwf().actionRootPath;
		}

		/// <summary>Action sub path of the selected environment.</summary>
		public static string bwi()
		{
			return bwf().actionSubPath;
		}

		/// <summary>Binary upload path of the selected environment.</summary>
		public static string bwj()
		{
			return bwf().binaryUploadPath;
		}

		/// <summary>Connect URL of the selected environment.</summary>
		public static string bwk()
		{
			return bwf().connectUrl;
		}

		/// <summary>
		/// Read/write timeout of a request in milliseconds (bvk, 30000).
		/// </summary>
		public static int bwl()
		{
			return bj.bvk;
		}

		/// <summary>
		/// Time limit of each of the send and receive phases in milliseconds (bvl, 10000).
		/// </summary>
		public static int bwm()
		{
			return bj.bvl;
		}

		/// <summary>
		/// Check before sending: false when the device has no network.
		/// </summary>
		public static bool bwn()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// Whether the master data is downloaded from the server's packs: not when the tables come
		/// from the bundled resources (DataDefine.IsUseLocal).
		/// </summary>
		public static bool bwo()
		{
			return !DataBase.DataDefine.IsUseLocal;
		}

		/// <summary>
		/// Filter of the offered environments: every named one is offered.
		/// </summary>
		private static bool bwq(bi environment)
		{
			return environment != null && !string.IsNullOrEmpty(environment.bsq);
		}
	}
}
