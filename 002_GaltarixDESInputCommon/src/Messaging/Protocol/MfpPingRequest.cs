using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary>
	/// Message request to DES Server for getting the result for handahking process
	/// </summary>
	[Serializable]
	public class MfpPingRequest : MfpRequest
	{
	}
}
