using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	/// <summary> 
	/// Message to DES Server for user logging out.
	/// </summary> 
	[Serializable] 
	public class MfpUserLogoutRequest : MfpQueryRequest 
	{		
	}
}
