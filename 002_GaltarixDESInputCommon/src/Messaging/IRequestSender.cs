using Galtarix.DES.Input.Common.Messaging.Protocol;

namespace Galtarix.DES.Input.Common.Messaging
{
	/// <summary>
	/// Sends one request to the server and returns its response.
	/// </summary>
	public interface IRequestSender
	{
		MfpServerResponse Send(MfpRequest request);

		MfpServerResponse SendWithRetryOnFail(MfpRequest request);
	}
}
