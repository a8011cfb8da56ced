/*
 * Sends a chat room number and a user id under the friend chat API. The reply carries nothing this
 * class reads, so the callback only reports whether the request succeeded.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
    public class MessageSaveFriendChat : Core.NetworkMessage
    {
        public MessageSaveFriendChat(MessageCallback _callback, string friendChatRoomNo, int userId) :
            base(Common.ApiType.SaveFriendChat, _callback)
        {
            m_friendChatRoomNo = friendChatRoomNo;
            m_userId = userId;
        }

        protected override bool SendContent(ref string _url, ref IDictionary _data)
        {
            _url = GetUrl(Api);
            _data = GetCheckData();

            if (_data != null)
            {
                // Both values are always added; a null room number is still sent under its key.
                _data.Add("friend_chat_room_no", m_friendChatRoomNo);
                _data.Add("user_id", m_userId);
            }

            return true;
        }

        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            return true;
        }

        string m_friendChatRoomNo;
        int m_userId;
    }
}
