namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary>
	/// Message request to DES Server for getting the result for handahking process
	/// </summary>
	public class MfpPingRequest : MfpRequest
	{
	}
}
