/*
 * Requests guild item stacks, adding the category only when one was given, and turns the
 * response's items array into GuildItemStack objects. mItems stays null when the array is null.
 * Conversion stops with false at the first entry that fails, which can leave mItems partly filled.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetGuildItemStacks : Core.NetworkMessage
	{
		private int? m_category = null;

		public List<GuildItemStack>	mItems;

		public MessageGetGuildItemStacks( MessageCallback callback, int? category )
			: base( Common.ApiType.GetGuildItemStacks, callback )
		{
			m_category = category;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( null != data && m_category.HasValue )
			{
				data.Add( "category",	m_category.Value );
			}

			return	true;
		}

		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success )	return	false;

			List<object>	param = null;

			if ( !GetPacketParam( data, "items",	out param ) )					return	false;


			if ( null != param )
			{
				mItems = new List<GuildItemStack>();

				for ( int i = 0; i < param.Count; i++ )
				{
					IDictionary		iDictionary = param[i] as IDictionary;
					GuildItemStack	item;

					if ( !JsonHelper.FromJson<GuildItemStack>( iDictionary, out item ) )	return	false;

					mItems.Add( item );
				}
			}

			return	true;
		}
	}
}
