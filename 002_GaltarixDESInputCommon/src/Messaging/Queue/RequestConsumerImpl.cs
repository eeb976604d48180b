using Galtarix.DES.Input.Common.Messaging.Protocol;
using log4net;

namespace Galtarix.DES.Input.Common.Messaging.Queue
{
	/// <summary>
	/// Delivers queued requests through the application's request sender, retrying while the
	/// server is unreachable. A request the server refuses for good is dropped.
	/// </summary>
	public class RequestConsumerImpl : IRequestConsumer
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(RequestConsumerImpl));

		public void Consume(MfpRequest request)
		{
			MfpServerResponse response;
			try
			{
				response = ApplicationResources.Instance.RequestSender.SendWithRetryOnFail(request);
			}
			catch (DeviceNotLicensedException e)
			{
				throw new RequestConsumerException("Device not licensed, request dropped: " + e.Message);
			}
			if (response == null || response.isError())
			{
				throw new RequestConsumerException("Request refused by the server: " + (response == null ? "no response" : response.ErrorMessage));
			}
			logger.Debug("Delivered " + request.GetType().Name + " " + request.MessageId);
		}
	}
}
