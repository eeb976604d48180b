/*
 * Sends a start-job request to the start job web service and turns its reply into an
 * MfpStartScanJobResponse. InvokeWebService first attaches the application-wide cookie container
 * to the proxy. GetWSRequest then copies the device ID, device IP, job ID, user name and an
 * encrypted password into a WscRequest, and GetResponse copies the job ID, result code, retry flag
 * and error message back. The endpoint URL, timeout and service path all map onto the single proxy
 * created in the constructor.
 */
using log4net;

using Galtarix.DES.Input.Common.Messaging.Protocol;

using Galtarix.DES.Input.Common.StartJobService;


namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    /// <summary>
    /// Supports sending start job request to web service.
    /// </summary>
    public class StartJobWSRequestSender : BaseWSRequestSender
    {
        private const string StartJobServicePath = "StartJobService";
        
        private static readonly ILog logger = LogManager.GetLogger(typeof(StartJobWSRequestSender));
        
        private StartJobServiceWse startJobService;

        public StartJobWSRequestSender()
        {
            startJobService = new StartJobServiceWse();
            startJobService.RequireMtom = true;
        }

        protected override MfpServerResponse InvokeWebService(MfpRequest request)
        {
            // Assigned on every call so the proxy sends and stores cookies in the shared jar from
            // ApplicationResources rather than in one of its own.
            startJobService.CookieContainer = ApplicationResources.Instance.CookieJar;
            
            WscRequest wscRequest = GetWSRequest(request);
            WscStartJobResponse startJobResponse = startJobService.startJob(wscRequest);
            
            MfpServerResponse response = GetResponse(startJobResponse);
            logger.Debug("Response result code = " + response.ResultCode);
            return response;
        }

        /// <summary>
        /// Copies the result code, retry flag, error message and job id.
        /// </summary>
        private MfpServerResponse GetResponse(WscStartJobResponse startJobResponse)
        {
            // Built as MfpStartScanJobResponse, which carries JobId in addition to the base
            // response fields.
            MfpStartScanJobResponse response = new MfpStartScanJobResponse();
            response.JobId = startJobResponse.jobId;
            response.ResultCode = startJobResponse.resultCode;
            response.RetryOk = startJobResponse.retryOk;
            response.ErrorMessage = startJobResponse.errorMessage;

            return response;
        }

        private WscRequest GetWSRequest(MfpRequest request)
        {
            WscRequest wscRequest = new WscRequest();
            wscRequest.wscClientId = request.DeviceId;
            wscRequest.wscClientIp = request.DeviceIp;
            wscRequest.jobId = request.JobId;

            // A null password leaves encryptedPassword unset; otherwise only the encrypted form
            // goes into the request.
            if (request.Password != null)
            {
                wscRequest.encryptedPassword = encrypt(request.Password);
            }

            wscRequest.userName = request.UserName;
            return wscRequest;
        }

        protected override string GetServicePath()
        {
            return StartJobServicePath;
        }

        protected override string Url
        {
            get
            {
                return startJobService.Url;
            }
            set
            {
                startJobService.Url = value;
            }
        }

        protected override int CommTimeoutSecs
        {
            get
            {
                // Timeout is in milliseconds and the getter truncates, so 1500 ms reads back as 1
                // second.
                return startJobService.Timeout/1000;
            }
            set
            {
                startJobService.Timeout = value*1000;
            }
        }
    }
}
