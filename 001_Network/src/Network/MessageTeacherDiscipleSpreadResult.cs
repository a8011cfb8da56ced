/*
 * Sends a spread type to the endpoint for ApiType.TeacherDiscipleSpreadResult. On success, it
 * parses the reply into a SpreadTime and a list of AwardItem.
 */
using System;
using System.Collections;

namespace Network
{
	public class MessageTeacherDiscipleSpreadResult : Core.NetworkMessage
	{
		private	int			m_spreadType;
		public	SpreadTime	mSpreadTime;
		public	System.Collections.Generic.List<AwardItem>	mAwardItems;
		public MessageTeacherDiscipleSpreadResult(MessageCallback _callback,int spreadType):base(Common.ApiType.TeacherDiscipleSpreadResult,_callback,null,null,false,default(System.Nullable<int>))
		{
			m_spreadType=spreadType;
		}
		protected override bool SendContent(ref string _url,ref System.Collections.IDictionary _data)
		{
			_url=this.GetUrl(Api);
			_data=base.GetCheckData();
			if(_data!=null)
			{
				_data.Add("spread_type",m_spreadType);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,StatusCode statusCode)
		{
			if(!success)
			{
				return false;
			}
			else
			{
				// FromJson reads the nested spread_time object. A failure here ends parsing before
				// award_items is looked at.
				if(!JsonHelper.FromJson<SpreadTime>(data,out mSpreadTime,"spread_time"))
				{
					return false;
				}
				System.Collections.Generic.List<object> ditemAwardItemsJSON=null;
				if(!GetPacketParam(data,"award_items",out ditemAwardItemsJSON))
				{
					return false;
				}
				// A null award_items array leaves mAwardItems unset rather than empty.
				if(ditemAwardItemsJSON!=null)
				{
					this.mAwardItems=new System.Collections.Generic.List<AwardItem>();
					for(int i=0;i<ditemAwardItemsJSON.Count;i=i+1)
					{
						System.Collections.IDictionary data2=ditemAwardItemsJSON[i] as System.Collections.IDictionary;
						AwardItem item;
						if(!JsonHelper.FromJson<AwardItem>(data2,out item,null))
						{
							// Returning here leaves mAwardItems holding only the items parsed so
							// far.
							return false;
						}
						this.mAwardItems.Add(item);
					}
				}
			}
			return true;
		}
	}
}
