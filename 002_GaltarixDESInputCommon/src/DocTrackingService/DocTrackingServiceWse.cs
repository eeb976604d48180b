using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.DocTrackingService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="DocTrackingServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class DocTrackingServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public DocTrackingServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_DocTrackingService_DocTrackingService;
		}

		[SoapDocumentMethod("urn:trackDocument", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscDocTrackingResponse trackDocument([XmlElement(IsNullable=true)] WscDocTrackingRequest request)
		{
			object[] results = this.Invoke("trackDocument", new object[] {
						request});
			return ((WscDocTrackingResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscDocTrackingRequest
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string backendId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string dataStore;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string formType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string name;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string description;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string eventType;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string eventTime;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientIp;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string jobId;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string password;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string userName;

		public int pageCount;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool pageCountSpecified;

		public bool successful;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool successfulSpecified;
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscDocTrackingResponse : Galtarix.DES.Input.Common.WscCommon.WscResponseData
	{
	}
}
