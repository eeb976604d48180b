/*
 * Logs a user out through the user-logout web service and maps the reply to a plain
 * MfpServerResponse. It sends the user name and device id of an MfpUserLogoutRequest to logout2.
 * The proxy is created once with MTOM off, and Url and CommTimeoutSecs read and write it,
 * converting seconds to its millisecond Timeout.
 */
#pragma warning disable 1591

namespace Galtarix.DES.Input.Common.Messaging.WebServices {
    using System;
    using System.Threading;
    using Galtarix.DES.Input.Common;
    using Galtarix.DES.Input.Common.Messaging.Protocol;
    using Galtarix.DES.Input.Common.SendWithCoversheetService2;
    using Galtarix.DES.Input.Common.UserLogoutService;
    
    public class UserLogoutWSRequestSender : BaseWSRequestSender {

        // path after the last / of the URL
        private const String UserLogoutServicePath = "UserLogoutService";
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(UserLogoutWSRequestSender));

        /// <summary>
        /// Shared by all calls made through this sender.
        /// </summary>
        private UserLogoutServiceWse userLogoutService;

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        public UserLogoutWSRequestSender() {
            this.userLogoutService = new UserLogoutServiceWse();
            this.userLogoutService.RequireMtom = false;
        }

        protected override String Url {
            get {
                return this.userLogoutService.Url;
            }
            set {
                this.userLogoutService.Url = value;
            }
        }

        protected override int CommTimeoutSecs {
            get {
                // Integer division truncates, so 999 ms reads back as 0 seconds.
                return this.userLogoutService.Timeout / 1000;
            }
            set {
                this.userLogoutService.Timeout = value * 1000;
            }
        }

        protected override MfpServerResponse InvokeWebService(MfpRequest request) {
            // Any other request type throws InvalidCastException here.
            MfpUserLogoutRequest userLogoutRequest = (MfpUserLogoutRequest)request;
            WscUserLogoutResponse userLogoutResponse = this.userLogoutService.logout2(userLogoutRequest.UserName, userLogoutRequest.DeviceId);
            return this.GetResponse(userLogoutResponse);
        }

        /// <summary>
        ///  Gets the response to be returned by this class.
        /// </summary>
        /// <param name="logoutResponse">the logout2 response</param>
        /// <returns><c>MfpServerResponse</c> containing the fields returned by the logout2</returns>
        private MfpServerResponse GetResponse(WscUserLogoutResponse logoutResponse) {
            MfpServerResponse response = new MfpServerResponse();
            response.ResultCode = logoutResponse.resultCode;
            // No retry hint is taken from the logout reply, so RetryOk is always null.
            response.RetryOk = null;

            // An error is recorded and logged only for a nonzero result code that comes with a
            // message. A failure without a message returns just the code, and a message sent with
            // code 0 is ignored.
            if (logoutResponse.resultCode != 0 && logoutResponse.errorMessage != null) {
                response.ErrorMessage = logoutResponse.errorMessage;
                logger.Error("Error in logout WS: " + logoutResponse.errorMessage);
            }

            return response;
        }

        protected override String GetServicePath() {
            return UserLogoutServicePath;
        }

    }
}

#pragma warning restore 1591
