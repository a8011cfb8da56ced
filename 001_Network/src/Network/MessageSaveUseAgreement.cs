using System.Collections;

namespace Network
{
    /// <summary>
    /// Records acceptance of the terms. It carries only the base data and ignores the response
    /// body.
    /// </summary>
    public class MessageSaveUseAgreement : MessageBase
    {
        public MessageSaveUseAgreement(Callback callback) :
            base(Network.API.SAVE_USE_AGREEMENT, callback)
        { }

        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = MakeUrl(api);
            data = CreateBaseData();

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
