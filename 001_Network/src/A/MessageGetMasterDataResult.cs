/*
 * Sends six integer parameters, the client's master versions and a list of folder ids to the
 * endpoint for ApiType.GetMasterdataResult, and keeps the reply's message string in the public
 * mMessage. The constructor stores the values, SendContent writes them under fixed keys into the
 * GetCheckData() dictionary, and CallbackNetworkContent reads message only after a successful
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace A
{
	public class MessageGetMasterDataResult : Core.NetworkMessage
	{
		private	int				m_start;
		private	int				m_clusterId;
		private	int				m_groupId;
		private	int				m_attribute;
		private	int				m_x;
		private	int				m_y;
		private	System.Collections.Generic.List<MasterVersion>	m_masterVersions;
		private	System.Collections.Generic.List<int>	m_folders;
		public	string			mMessage;
		public MessageGetMasterDataResult(MessageCallback callback,int start,int clusterId,int groupId,int attribute,int x,int y,System.Collections.Generic.List<MasterVersion> masterVersions,System.Collections.Generic.List<int> folders):base(Common.ApiType.GetMasterdataResult,callback,null,null,false,default(System.Nullable<int>))
		{
			m_start=start;
			m_clusterId=clusterId;
			m_groupId=groupId;
			m_attribute=attribute;
			m_x=x;
			m_y=y;
			m_masterVersions=masterVersions;
			m_folders=folders;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("start",m_start);
				data.Add("cluster_id",m_clusterId);
				data.Add("group_id",m_groupId);
				data.Add("attribute",m_attribute);
				data.Add("x",m_x);
				data.Add("y",m_y);
				// Master versions are converted with _CreateObjectList, while the folder id list
				// is added as the raw List<int>.
				data.Add("master_versions",this._CreateObjectList<MasterVersion>(m_masterVersions));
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
			// Passed as an out argument, so mMessage can be assigned even when this check returns
			// false.
			if(!GetPacketParam(data,"message",out this.mMessage))
			{
				return false;
			}
			return true;
		}
	}
}
