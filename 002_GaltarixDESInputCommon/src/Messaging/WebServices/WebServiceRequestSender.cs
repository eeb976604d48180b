using System.Collections;

using Galtarix.DES.Input.Common.Messaging.Protocol;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    /// <summary>
    /// WebServices implementation of interface to Input Server.
    /// </summary>
    public class WebServiceRequestSender : BaseRequestSender
    {
        private Hashtable senders = new Hashtable();
        
        internal protected override MfpServerResponse SendRequest(MfpRequest request)
        {
            // Senders are cached by the simple type name, so one sender instance serves every
            // request of that type.
            IWSRequestSender sender = (IWSRequestSender) senders[request.GetType().Name];
            
            if (sender == null)
            {
                // synchronize when adding new senders to be thread-safe on hashtable...
                lock(senders)
                {
                    sender = WebServiceSenderFactory.Instance.NewWebServiceSender(request);
                    // A Hashtable allows reads alongside one writer, so only the insert is locked.
                    senders[request.GetType().Name] = sender;
                }
            }

            return CheckResponse(sender.SendRequest(request));
        }
    }
}
