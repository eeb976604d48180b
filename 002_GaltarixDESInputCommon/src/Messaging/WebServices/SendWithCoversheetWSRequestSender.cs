/*
 * Uploads one part of a coversheet job. InvokeWebService maps the MfpSendWithCoversheetRequest
 * onto the proxy's request, takes the image bytes and encrypted checksum from the base class, and
 * passes all three to submitRequest. The reply's result code, retry flag and error message come
 * back as a plain MfpServerResponse. SendRequest in the base class runs CheckSettings before this,
 * setting the endpoint and timeout through the Url and CommTimeoutSecs overrides.
 */
using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;
using Galtarix.DES.Input.Common.SendWithCoversheetService2;
using Galtarix.DES.Input.Common.Util;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	/// <summary>
	/// Sender for sendWithCoversheet services.
	/// </summary>
	public class SendWithCoversheetWSRequestSender : BaseWSRequestSender
	{
		private SendWithCoversheetService2WseCustom sendWithCoversheetService;

		private static ILog logger = LogManager.GetLogger(
            typeof(SendWithCoversheetWSRequestSender)
            );

        private const string SendWithCoversheetServicePath = 
            "SendWithCoversheetService2";


		public SendWithCoversheetWSRequestSender()
		{
            sendWithCoversheetService = new SendWithCoversheetService2WseCustom();
            sendWithCoversheetService.RequireMtom = true;
		}

		protected override MfpServerResponse InvokeWebService(MfpRequest request)
		{
			// MTOM is set again before every submit, so the binary parts always go out with MTOM
			// whatever the proxy held before.
			sendWithCoversheetService.RequireMtom = true;
            // The proxy uses the application-wide cookie container, so cookies the server sets are
            // sent back on later calls that use the same container.
            sendWithCoversheetService.CookieContainer = ApplicationResources.Instance.CookieJar;
			MfpServerResponse result;
			MfpSendWithCoversheetRequest req = (MfpSendWithCoversheetRequest)request;
			WscSendWithCoversheetRequest wsRequest = GetWSRequest(req);

            // When no image file is attached (for example, a done, cancelled or aborted part),
            // this yields an empty image, and element 1 is still the encrypted checksum of those
            // bytes.
            byte[][] data = GetImageAndMetadata(req);
            byte[] image = data[0];
            byte[] encryptedChecksum = data[1];

            WscResponse wscResponse = sendWithCoversheetService.submitRequest(
                wsRequest, 
                image, 
                encryptedChecksum
                );

			result = GetResponse(wscResponse);
            logger.Debug("Response result code = " + result.ResultCode);
			return result;
		}

		private MfpServerResponse GetResponse(WscResponse sendWithCoversheetResponse){
			MfpServerResponse response = new MfpServerResponse();
			response.ResultCode = sendWithCoversheetResponse.resultCode;
			response.RetryOk = sendWithCoversheetResponse.retryOk;
			response.ErrorMessage = sendWithCoversheetResponse.errorMessage;
			return response;
		}

		private WscSendWithCoversheetRequest GetWSRequest(MfpSendWithCoversheetRequest request)
		{
			WscSendWithCoversheetRequest result = new WscSendWithCoversheetRequest();
			result.wscClientId = request.DeviceId;
			result.wscClientIp = request.DeviceIp;
			result.wscClientType = request.DeviceType;
			result.jobId = request.JobId;
			if (request.Password != null) 
			{
				result.encryptedPassword = encrypt(request.Password);
			}
			result.userName = request.UserName;
			// The image type and part number are always marked as specified, so they are
			// serialized even when zero.
			result.imageTypeSpecified = true;
			result.imageType = request.ImageType;
			result.partNumber = request.PartNumber;
			result.partNumberSpecified = true;
			result.done = request.IsDone;
			// The done, cancelled and aborted flags are marked specified only when true, so a
			// false flag is left out of the message.
			result.doneSpecified = request.IsDone;
			result.cancelled = request.Cancelled;
			result.cancelledSpecified = request.Cancelled;
			result.aborted = request.IsAborted;
			result.abortedSpecified = request.IsAborted;
			result.abortedReason = request.AbortedReason;
			logger.Debug("wsRequest.wscClientId=" + result.wscClientId);
			logger.Debug("wsRequest.wscClientIp=" + result.wscClientIp);
			logger.Debug("wsRequest.wscClientType=" + result.wscClientType);
			logger.Debug("wsRequest.jobId=" + result.jobId);
			// Only a mask is logged in place of the password.
			logger.Debug("wsRequest.password=******");
			logger.Debug("wsRequest.userName=" + result.userName);
			logger.Debug("wsRequest.imageTypeSpecified=" + result.imageTypeSpecified);
			logger.Debug("wsRequest.imageType=" + result.imageType);
			logger.Debug("wsRequest.partNumber=" + result.partNumber);
			logger.Debug("wsRequest.done=" + result.done);
			logger.Debug("wsRequest.cancelled=" + result.cancelled);
			logger.Debug("wsRequest.aborted=" + result.aborted);
			logger.Debug("wsRequest.abortedReason=" + result.abortedReason);
			return result;
		}

		protected override string GetServicePath()
		{
			return SendWithCoversheetServicePath;
		}

		protected override string Url
		{
			get { return sendWithCoversheetService.Url; }
			set { sendWithCoversheetService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			// The timeout converts between seconds and the proxy's milliseconds; for example, 60 s
			// is stored as 60000.
			get { return sendWithCoversheetService.Timeout / 1000; }
			set { sendWithCoversheetService.Timeout = value * 1000; }
		}
	}
}
