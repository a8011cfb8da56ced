namespace A
{
	/// <summary>
	/// One server environment: its name, its kind and the five connection values that
	/// NetworkManager takes as its protocol info (bj.bwg to bj.bwk, in the order of
	/// NetworkManager.SetProtocolInfo).
	/// </summary>
	public class bi
	{
		public readonly string bsq;

		public readonly bh bsr;

		public readonly string pathRoot;

		public readonly string actionRootPath;

		public readonly string actionSubPath;

		public readonly string binaryUploadPath;

		public readonly string connectUrl;

		public bi(string name, bh kind, string pathRoot, string actionRootPath, string actionSubPath, string binaryUploadPath, string connectUrl)
		{
			this.bsq = name;
			this.bsr = kind;
			this.pathRoot = pathRoot;
			this.actionRootPath = actionRootPath;
			this.actionSubPath = actionSubPath;
			this.binaryUploadPath = binaryUploadPath;
			this.connectUrl = connectUrl;
		}

		/// <summary>
		/// True when the environment names a connect value of its own.
		/// </summary>
		public bool ibf
		{
			get
			{
				return !string.IsNullOrEmpty(this.connectUrl);
			}
		}
	}
}
