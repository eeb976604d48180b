using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary>
	/// Message from DES Server doc tracker log response
	/// </summary>
	[Serializable]
	public class MfpDocTrackingResponse : MfpServerResponse
	{
	}
}
