/*
 * Fetches a page of user names for a device from the retrieve-all-users web service and turns the
 * reply into an MfpGetAllUsersResponse. The request must be an MfpGetAllUsersRequest, and its
 * device id, the user to start after and the number limit go to getAllUsers2. Url and
 * CommTimeoutSecs map onto the single proxy built in the constructor, and the timeout is kept
 * there in milliseconds.
 */
using System;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.RetrieveAllUsersService;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    public class RetrieveAllUsersWSRequestSender : BaseWSRequestSender
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(RetrieveAllUsersWSRequestSender));

        // path after the last / of the URL
        private const String RetrieveAllUsersServicePath = "RetrieveAllUsersService";

        private RetrieveAllUsersService.RetrieveAllUsersService retrieveAllUsersService;

        public RetrieveAllUsersWSRequestSender()
        {
            retrieveAllUsersService = new RetrieveAllUsersService.RetrieveAllUsersService();
        }

        protected override String Url
        {
            get
            {
                return retrieveAllUsersService.Url;
            }
            set
            {
                retrieveAllUsersService.Url = value;
            }
        }

        protected override int CommTimeoutSecs
        {
            get
            {
                return retrieveAllUsersService.Timeout / 1000;
            }
            set
            {
                retrieveAllUsersService.Timeout = value * 1000;
            }
        }

        protected override MfpServerResponse InvokeWebService(MfpRequest request)
        {
            // Any other MfpRequest type throws InvalidCastException here.
            MfpGetAllUsersRequest getAllUsersRequest = (MfpGetAllUsersRequest)request;
            // The last argument is true only for a positive limit: NumberLimit 50 gives true,
            // while 0 or -1 gives false.
            var retrieveAllUsersResponse =
            retrieveAllUsersService.getAllUsers2(getAllUsersRequest.DeviceId,
                getAllUsersRequest.AfterThisUser,
                getAllUsersRequest.NumberLimit,
                (getAllUsersRequest.NumberLimit > 0));
            var response = new MfpGetAllUsersResponse();
            response.ResultCode = retrieveAllUsersResponse.resultCode;
            // The result code and RetryOk are copied on success and on failure alike.
            response.RetryOk = retrieveAllUsersResponse.retryOk;
            if (retrieveAllUsersResponse.resultCode == 0)
            {
                // A missing array becomes an empty one, so Users.Length is safe for callers and
                // for the log line below.
                response.Users = retrieveAllUsersResponse.usersArray != null ? retrieveAllUsersResponse.usersArray : new String[0];
                logger.Debug(String.Format("Retrieved users list length = {0}", Convert.ToString(response.Users.Length)));
            }
            else
            {
                // On a nonzero result code the message is never null, because a missing one
                // becomes an empty string.
                response.ErrorMessage = retrieveAllUsersResponse.errorMessage != null ? retrieveAllUsersResponse.errorMessage : "";
                logger.Error("Error in getAllUsers WS: " + response.ErrorMessage);
            }
            return response;
        }

        protected override String GetServicePath()
        {
            return RetrieveAllUsersServicePath;
        }
    }
}
