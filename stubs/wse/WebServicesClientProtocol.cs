// Stand-in for Microsoft.Web.Services3 (WSE 3.0), which no package registry serves.
// WebServicesClientProtocol over SoapHttpClientProtocol with the one member the proxies set (RequireMtom):
// messages go as plain SOAP 1.1 text/xml, binary parts inline as base64 instead of MTOM attachments.
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services3
{
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		public bool RequireMtom { get; set; }
	}
}

namespace Microsoft.Web.Services3.Messaging
{
}
