/*
 * Sends a document tracking event to the DocTrackingService web service and turns its reply into
 * an MfpServerResponse. InvokeWebService casts the generic request, copies its fields into the
 * generated WSE request type, calls trackDocument and copies back the result code, retry flag and
 * error message. The overrides give BaseWSRequestSender the service path, URL and timeout of the
 * one client created in the constructor.
 */
using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	public class DocTrackingWSRequestSender : BaseWSRequestSender
	{
		private static ILog logger = log4net.LogManager.GetLogger(typeof(DocTrackingWSRequestSender));

		private const string DocTrackingServicePath = "DocTrackingService";
		/// <summary>
		/// There is one generated client per sender instance; Url and CommTimeoutSecs read and
		/// write it directly, so their settings apply to every later call.
		/// </summary>
		private Galtarix.DES.Input.Common.DocTrackingService.DocTrackingServiceWse docTrackingService;

		public DocTrackingWSRequestSender()
		{
			docTrackingService = new Galtarix.DES.Input.Common.DocTrackingService.DocTrackingServiceWse();
			docTrackingService.RequireMtom = true;
		}

		protected override MfpServerResponse InvokeWebService(MfpRequest request)
		{
			// The cast throws InvalidCastException if any other MfpRequest subtype is passed.
			MfpDocTrackingRequest docTrackingRequest = (MfpDocTrackingRequest)request;

			Galtarix.DES.Input.Common.DocTrackingService.WscDocTrackingRequest trackingRequest = GetWSRequest(docTrackingRequest);
			Galtarix.DES.Input.Common.DocTrackingService.WscDocTrackingResponse wscResponse = docTrackingService.trackDocument(trackingRequest);
			Galtarix.DES.Input.Common.Messaging.Protocol.MfpServerResponse response = GetResponse(wscResponse);
			logger.Debug("Response result code = " + response.ResultCode);
			return response;
		}

		private MfpServerResponse GetResponse(Galtarix.DES.Input.Common.DocTrackingService.WscDocTrackingResponse docTrackingResponse)
		{
			MfpServerResponse response = new MfpServerResponse();

			response.ResultCode = docTrackingResponse.resultCode;
			response.RetryOk = docTrackingResponse.retryOk;
			response.ErrorMessage = docTrackingResponse.errorMessage;

			return response;
		}

		private Galtarix.DES.Input.Common.DocTrackingService.WscDocTrackingRequest GetWSRequest(MfpDocTrackingRequest request)
		{
			Galtarix.DES.Input.Common.DocTrackingService.WscDocTrackingRequest wscRequest = new Galtarix.DES.Input.Common.DocTrackingService.WscDocTrackingRequest();
			wscRequest.backendId = request.BackendId;
			wscRequest.dataStore = request.DataStoreName;
			wscRequest.formType = request.FormTypeId;
			wscRequest.name = request.Name;
			wscRequest.description = request.Description;
			wscRequest.eventType = request.EventType;
			wscRequest.pageCount = request.PageCount;
			// A PageCount of -1 or below leaves pageCount out of the message; 0 and up are sent.
			wscRequest.pageCountSpecified = (request.PageCount > -1);
			wscRequest.successful = request.Success;
			// The Specified flag follows the value, so successful is sent only when true and is
			// left out otherwise.
			wscRequest.successfulSpecified = request.Success;
			string dateFormat = "MM/dd/yyyy HH:mm:ss.fffzzz";
			// "zzz" yields the signed offset hours and minutes, such as -05:00, and dropping its
			// colon makes it -0500. A +05:30 zone is sent as +0530.
			string eventTime = request.EventTime.ToString(dateFormat);
			eventTime = eventTime.Remove(eventTime.Length - 3, 1);
			wscRequest.eventTime = eventTime;
			wscRequest.wscClientId = request.DeviceId;
			wscRequest.wscClientIp = request.DeviceIp;
			wscRequest.jobId = request.JobId;
			wscRequest.password = request.Password;
			wscRequest.userName = request.UserName;

			return wscRequest;
		}

		protected override string GetServicePath()
		{
			return DocTrackingServicePath;
		}

		protected override string Url
		{
			get { return docTrackingService.Url; }
			set { docTrackingService.Url = value; }
		}

		protected override int CommTimeoutSecs
		{
			// Timeout is held in milliseconds. Reading truncates, so 2500 ms reads as 2 seconds,
			// and setting 30 stores 30000.
			get { return docTrackingService.Timeout / 1000; }
			set { docTrackingService.Timeout = value * 1000; }
		}

	}
}
