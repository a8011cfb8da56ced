using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Asks where the servers are. The reply gives the API, asset, web view and other URL roots,
	/// the environment name and the chat server, which the title scene hands to NetworkManager.
	/// </summary>
	public class MessageGetURLRedirect : Core.NetworkMessage
	{
		private int	m_isRelease;
		private int	m_regionId;

		public string	mApiUrl;
		public string	mAssetUrl;
		public string	mWebviewUrl;
		public string	mOtherUrl;
		public string	mEnv;
		public string	m_KonnectURL;

		public MessageGetURLRedirect(int isRelease, int regionId, MessageCallback callback)
			: base(Common.ApiType.GetUrlRedirect, callback)
		{
			m_isRelease = isRelease;
			m_regionId = regionId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("is_release", m_isRelease);
				data.Add("region_id", m_regionId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "api_url", out mApiUrl))
			{
				return false;
			}
			if (!GetPacketParam(data, "asset_url", out mAssetUrl))
			{
				return false;
			}
			if (!GetPacketParam(data, "webview_url", out mWebviewUrl))
			{
				return false;
			}
			if (!GetPacketParam(data, "other_url", out mOtherUrl))
			{
				return false;
			}
			if (!GetPacketParam(data, "env", out mEnv))
			{
				return false;
			}
			if (!GetPacketParam(data, "konnect_url", out m_KonnectURL))
			{
				return false;
			}
			return true;
		}
	}
}
