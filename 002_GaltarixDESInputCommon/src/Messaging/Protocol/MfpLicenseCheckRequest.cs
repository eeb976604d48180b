/*
 * A serializable query request for the license check, adding no members of its own.
 */
using System;

namespace Galtarix.DES.Input.Common.Messaging.Protocol
{
	[Serializable]
	public class MfpLicenseCheckRequest : MfpQueryRequest
	{
	}
}
