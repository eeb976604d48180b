/*
 * Maps each request to a newly constructed web service sender according to the request's runtime
 * type, through a single shared instance reached via Instance. WebServiceRequestSender calls
 * NewWebServiceSender the first time it sees a request type name and caches the result. Each
 * sender is therefore normally built once per type per WebServiceRequestSender. Request types with
 * no branch raise an ArgumentException naming the type.
 */
using System;

using Galtarix.DES.Input.Common.Messaging.Protocol;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    /// <summary>
    /// Creates instances of various web service request senders.
    /// </summary>
    public class WebServiceSenderFactory
    {
        /// <summary>
        /// Created eagerly by the static initializer; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static readonly WebServiceSenderFactory theFactory = new WebServiceSenderFactory();

        private WebServiceSenderFactory()
        {
        }

        public static WebServiceSenderFactory Instance
        {
            get
            {
                return theFactory;
            }
        }

        public virtual IWSRequestSender NewWebServiceSender(MfpRequest request)
        {    
            // Branches are tried in order and the first is-test that matches decides the sender.
            // Because is also matches subclasses, a derived request type is served by whichever of
            // its base types appears first.
            if (request is MfpLicenseCheckRequest)
            {
                return new LicenseCheckWSRequestSender();
            }
            else if (request is MfpStartScanJobRequest)
            {
                return new StartJobWSRequestSender();
            }
            else if (request is MfpSendImagesRequest)
            {
                return new SendImagesWSRequestSender();
            }
            else if (request is MfpDocTrackingRequest)
            {
                return new DocTrackingWSRequestSender();
            }
            else if (request is MfpGetProfileRequest)
            {
                return new ProfileWSRequestSender();
            }
            else if (request is MfpGetIndexFieldsRequest)
            {
                return new GetIndexFieldsWSRequestSender();
            }
            else if (request is MfpPingRequest)
            {
                return new PingWSRequestSender();
            }
            else if (request is MfpGetAllUsersRequest)
            {
                return new RetrieveAllUsersWSRequestSender();
            }
            else if (request is MfpSendToMeRequest)
            {
                return new SendToKDEInboxWSRequestSender();
            }
            else if (request is MfpSendWithCoversheetRequest)
            {
                return new SendWithCoversheetWSRequestSender();
            }
            else if (request is MfpUserAuthRequest)
            {
                return new UserLoginWSRequestSender();
            }
            else if (request is MfpUserLogoutRequest)
            {
                return new UserLogoutWSRequestSender();
            }
            else if (request is MfpGetScanSettingsRequest)
            {
                return new RetrieveScanSettingsWSRequestSender();
            }
            else if (request is MfpValidateUserNameRequest)
            {
                return new ValidateUserWSRequestSender();
            }
            else
            {
                // Any request type without a branch above ends here, with its runtime type name
                // appended to the message.
                throw new ArgumentException("Cannot create web service sender for given request type: " 
                                    + request.GetType().Name);
            }
        }
    }
}
