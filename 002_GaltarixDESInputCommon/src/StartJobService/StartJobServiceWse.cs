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
	[WebServiceBinding(Name="StartJobServiceSOAP11Binding", Namespace="http://wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class StartJobServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public StartJobServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_StartJobService_StartJobService;
		}

		[SoapDocumentMethod("urn:startJob", RequestNamespace="http://wsc.des.galtarix.com", ResponseNamespace="http://wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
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
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsc.des.galtarix.com")]
	public partial class WscRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientIp;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userName;

		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] encryptedPassword;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://wsc.des.galtarix.com")]
	public partial class WscStartJobResponse
	{
		public int resultCode;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public bool? retryOk;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string errorMessage;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;
	}
}
