using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.PingService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="PingServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class PingServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public PingServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_PingService_PingService;
		}

		[SoapDocumentMethod("urn:ping", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public object ping([XmlElement(IsNullable=true)] object obj)
		{
			object[] results = this.Invoke("ping", new object[] {
						obj});
			return ((object)(results[0]));
		}
	}
}
