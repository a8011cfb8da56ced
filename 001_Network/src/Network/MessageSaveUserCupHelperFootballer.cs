/*
 * Posts one footballer id under the cup helper footballer API and reports only whether the request
 * succeeded; the reply content is not read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
    public class MessageSaveUserCupHelperFootballer : Core.NetworkMessage
    {
        int m_cupHelperUserFootballerId;
        /// <summary>
        /// Unlike most messages here, the id comes before the callback in the parameter list, so
        /// arguments must be given in that order.
        /// </summary>
        public MessageSaveUserCupHelperFootballer(int cup_helper_user_footballer_id, MessageCallback callback) :
            base(Common.ApiType.SaveUserCupHelperFootballer, callback)
        {
            m_cupHelperUserFootballerId = cup_helper_user_footballer_id;
        }

        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = GetUrl(Api);
            data = GetCheckData();

            if (data != null)
            {
                data.Add("cup_helper_user_footballer_id", m_cupHelperUserFootballerId);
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
    }
}
