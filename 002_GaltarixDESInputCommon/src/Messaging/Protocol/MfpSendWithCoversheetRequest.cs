using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary>
	/// Message request to server to send images to devices with cover sheet.
	/// </summary>
	[Serializable] 
	public class MfpSendWithCoversheetRequest : MfpSubmitRequest 
	{
	}
}
