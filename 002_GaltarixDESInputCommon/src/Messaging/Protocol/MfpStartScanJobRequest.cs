using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary>
	/// Message request to togLITE for starting the scanning process.
	/// </summary> 
	[Serializable] 
	public class MfpStartScanJobRequest : MfpQueryRequest 
	{
	}
}
