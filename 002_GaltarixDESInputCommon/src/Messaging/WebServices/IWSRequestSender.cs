using Galtarix.DES.Input.Common.Messaging.Protocol;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
	public interface IWSRequestSender
	{
		MfpServerResponse SendRequest(MfpRequest request);
	}

	/// <summary>Stored as an int setting: 0 = http, 1 = https.</summary>
	public enum TransportProtocol
	{
		http = 0,
		https = 1
	}
}
