/*
 * Sends the client's master version number, its master version list and its folder ids to the
 * endpoint for ApiType.MasterdataRecovery. On success, it stores the reply's jump_url in the
 * public mJumpUrl.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace A
{
	public class MessageMasterDataRecovery : Core.NetworkMessage
	{
		private	int					m_clientMasterVersion;
		private	System.Collections.Generic.List<MasterVersion>	m_masterVersions;
		private	System.Collections.Generic.List<int>	m_folders;
		public	string				mJumpUrl;
		/// <summary>
		/// Forwards the optional options list to the base constructor, where the other messages
		/// here pass null; it defaults to null.
		/// </summary>
		public MessageMasterDataRecovery(MessageCallback callback,int clientMasterVersion,System.Collections.Generic.List<MasterVersion> masterVersions,System.Collections.Generic.List<int> folders,System.Collections.Generic.List<string> options=null):base(Common.ApiType.MasterdataRecovery,callback,null,options,false,default(System.Nullable<int>))
		{
			m_clientMasterVersion=clientMasterVersion;
			m_masterVersions=masterVersions;
			m_folders=folders;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("client_master_version",m_clientMasterVersion);
				data.Add("master_versions",this._CreateObjectList<MasterVersion>(m_masterVersions));
				// The folder ids are added as the List<int> itself, not through _CreateObjectList.
				data.Add("folders",m_folders);
			}
			return true;
		}
		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
		{
			if(!success)
			{
				return false;
			}
			if(!GetPacketParam(data,"jump_url",out mJumpUrl))
			{
				return false;
			}
			return true;
		}
	}
}
