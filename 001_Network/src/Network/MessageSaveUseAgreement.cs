/*
 * Posts only the check data from GetCheckData under the use-agreement API, with no fields of its
 * own, and treats any successful reply as done without reading its content.
 */
using System.Collections;

namespace Network
{
    public class MessageSaveUseAgreement : Core.NetworkMessage
    {
        public MessageSaveUseAgreement(MessageCallback callback) :
            base(Common.ApiType.SaveUseAgreement, callback)
        { }

        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = GetUrl(Api);
            data = GetCheckData();

            return true;
        }

        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if(!success)
            {
                return false;
            }

            return true;
        }
    }
}
