using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.StartJobService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="StartJobServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class StartJobServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public StartJobServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_StartJobService_StartJobService;
		}

		[SoapDocumentMethod("urn:startJob", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscStartJobResponse startJob([XmlElement(IsNullable=true)] WscRequest wsRequest)
		{
			object[] results = this.Invoke("startJob", new object[] {
						wsRequest});
			return ((WscStartJobResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscRequest : Galtarix.DES.Input.Common.WscCommon.WscRequestData
	{
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscStartJobResponse : Galtarix.DES.Input.Common.WscCommon.WscResponseData
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;
	}
}
