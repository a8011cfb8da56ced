/*
 * Sends an item id to the endpoint for ApiType.UseExpTicket, plus is_rewriting and is_forcing
 * flags when they are given. A reply with ITEM_NOT_USE_BEFORE_MAINTENANCE counts as handled and
 * stores maintenance_start_at. GetMaintenanceStartAt turns that value into a minute count.
 */
using System;
using System.Collections;

namespace Network
{
	public class MessageUseExpTicket : Core.NetworkMessage
	{
		private	int			m_itemId;
		private	System.Nullable<int>	m_rewriting;
		private	System.Nullable<int>	m_forcing;
		private	string		m_maintenanceStartAt;
		public MessageUseExpTicket(MessageCallback callback,int item_id,System.Nullable<int> rewriting=null,System.Nullable<int> forcing=null):base(Common.ApiType.UseExpTicket,callback,null,null,false,default(System.Nullable<int>))
		{
			this.m_itemId=item_id;
			this.m_rewriting=rewriting;
			this.m_forcing=forcing;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("item_id",this.m_itemId);
				if(this.m_rewriting!=null)
				{
					data.Add("is_rewriting",this.m_rewriting.Value);
				}
				if(this.m_forcing!=null)
				{
					data.Add("is_forcing",this.m_forcing.Value);
				}
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,StatusCode statusCode)
		{
			// This status is checked before success, so it yields true whenever
			// maintenance_start_at can be read, whatever the success flag says.
			if(statusCode==StatusCode.ITEM_NOT_USE_BEFORE_MAINTENANCE)
			{
				if(!GetPacketParam(data,"maintenance_start_at",out this.m_maintenanceStartAt))
				{
					return false;
				}
			}
			else
			{
				if(!success)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Only meaningful after the maintenance status was received; otherwise
		/// m_maintenanceStartAt is null and DateTime.Parse throws ArgumentNullException. The cast
		/// truncates toward zero, so 64.5 minutes gives 64 + 1 = 65.
		/// </summary>
		public int GetMaintenanceStartAt()
		{
			System.DateTime dateTime=System.DateTime.Parse(this.m_maintenanceStartAt);
			// TotalMinutes covers the whole TimeSpan, so a gap of 1 h 5 min gives 65
			// + 1 = 66.
			return (int)(dateTime-GameStateManager.GetTimeZoneTypeTime(0)).TotalMinutes+1;
		}
	}
}
