/*
 * Asks the license web service whether this device's ID is licensed and maps the answer onto an
 * MfpServerResponse: a valid license gives result code 0, anything else 5, with the
 * service-reported client IP and retry flag copied across. The base class drives the call through
 * InvokeWebService and configures the endpoint through GetServicePath, Url and CommTimeoutSecs,
 * which all delegate to the one proxy built in the constructor.
 */
using log4net;

using Galtarix.DES.Input.Common.LicenseCheckService;

using Galtarix.DES.Input.Common.Messaging.Protocol;


namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    /// <summary>
    /// Uses web service to communicate with Input Server a license key request.
    /// </summary>
    public class LicenseCheckWSRequestSender : BaseWSRequestSender
    {
        private const string LicenseCheckServicePath = "LicenseCheckService";
        
        private static readonly ILog logger = LogManager.GetLogger(typeof(LicenseCheckWSRequestSender));
        
        private LicenseCheckServiceWse licenseCheckService;

        public LicenseCheckWSRequestSender()
        {
            licenseCheckService = new LicenseCheckServiceWse();
            // MTOM is required on every request this proxy sends.
            licenseCheckService.RequireMtom = true;
        }

        protected override MfpServerResponse InvokeWebService(MfpRequest request)
        {
            MfpServerResponse response = null;

            response = new MfpServerResponse();
            response.ResultCode = 5;

            // The device ID comes from the shared ApplicationResources instance, not from the
            // request argument.
            string deviceId = ApplicationResources.Instance.DeviceId;
            logger.Debug("Device ID = " + deviceId);
            
            WscLicenseCheckResponse licenseCheckResponse = licenseCheckService.isLicenseValid(deviceId);

            response.DeviceIp = licenseCheckResponse.wscClientIp;
            logger.Debug("Response Device IP = " + response.DeviceIp);
            response.ResultCode = (licenseCheckResponse.licenseValid) ? 0
                                      : 5;

            logger.Debug("Response result code = " + response.ResultCode);
            
            response.RetryOk = (bool) licenseCheckResponse.retryOk;

            return response;
        }

        protected override string GetServicePath()
        {
            return LicenseCheckServicePath;
        }

        protected override string Url
        {
            get
            {
                return licenseCheckService.Url;
            }
            set
            {
                licenseCheckService.Url = value;
            }
        }

        protected override int CommTimeoutSecs
        {
            get
            {
                // The proxy holds its timeout in milliseconds and integer division truncates, so
                // 2500 ms reads back as 2 seconds.
                return licenseCheckService.Timeout/1000;
            }
            set
            {
                // Seconds are scaled to milliseconds, so 30 becomes 30000.
                licenseCheckService.Timeout = value*1000;
            }
        }
    }
}
