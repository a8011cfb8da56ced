namespace DataBase
{
	/// <summary>
	/// Settings of this client that the master data and the web view URLs depend on.
	/// </summary>
	public static class GraphicSettings
	{
		/// <summary>
		/// This client's type as a ClientType number: the value of the "&lt;client_type&gt;" URL
		/// placeholder, and the client that DataBasisOsType rows are checked against. The
		/// Android build's, as in WebViewUrlDataManager.
		/// </summary>
		public static int m_client_type = (int)ClientType.ANDROID;

		/// <summary>
		/// True when the staging server is used: the support page then opens its sta_url.
		/// </summary>
		public static bool UseStaRestAPI = false;

		/// <summary>
		/// Inserted right after "http://" or "https://" of every web view URL; empty leaves the
		/// URL as the table gives it.
		/// </summary>
		public static string m_server_https = string.Empty;
	}
}
