/*
 * Posts a uuid and a division id under the active division API and reports only success, since
 * nothing in the reply is read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
    public class MessageSaveUserActiveDivision : Core.NetworkMessage
    {
        public MessageSaveUserActiveDivision(MessageCallback callback, string uuid, int divisionId) : base(Common.ApiType.SaveUserActiveDivision, callback)
        {
            mUuid = uuid;
            mDivisionId = divisionId;
        }

        /// <summary>
        /// Public for reading but set only by the constructor, so a caller can later see which uuid
        /// and division this message carried.
        /// </summary>
        public string mUuid { get; private set; }

        public int mDivisionId { get; private set; }

        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = GetUrl(Api);
            data = GetCheckData();

            if (data != null)
            {
                data.Add("uuid", mUuid);
                data.Add("division_id", mDivisionId);
            }

            return true;
        }

        protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            return true;
        }
    }
}
