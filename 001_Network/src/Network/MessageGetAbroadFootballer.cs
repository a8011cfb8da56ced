using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Brings a footballer back from one study-abroad slot. The reply gives the footballer, the
	/// slots, the item stacks and the campaign factor on the experience gained.
	/// </summary>
	public class MessageGetAbroadFootballer : Core.NetworkMessage
	{
		private int	m_abroadSlot;

		public OwnedFootballerData	mUserFootballer;
		public List<UserAbroad>	mUserAbroads;
		public List<ItemStack>	mUserItemStacks;
		public int	mFootballerExpCampaignCoefficient;

		public MessageGetAbroadFootballer(MessageCallback callback, int abroadSlot)
			: base(Common.ApiType.GetAbroadFootballer, callback)
		{
			m_abroadSlot = abroadSlot;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("abroad_slot", m_abroadSlot);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "user_footballer", out mUserFootballer))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_abroads", out mUserAbroads))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_item_stacks", out mUserItemStacks))
			{
				return false;
			}
			if (!GetPacketParam(data, "footballer_exp_campaign_coefficient", out mFootballerExpCampaignCoefficient))
			{
				return false;
			}
			return true;
		}
	}
}
