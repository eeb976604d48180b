using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	/// <summary> 
	/// Message to DES Server for user logging in. 
	/// </summary> 
	[Serializable] 
	public class MfpUserAuthRequest : MfpQueryRequest 
	{		
	}
}
