/*
 * Query request with no members of its own; it carries only the inherited MfpRequest fields.
 */
using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol{
	[Serializable]
	public class MfpValidateUserNameRequest:MfpQueryRequest
	{
	}
}
