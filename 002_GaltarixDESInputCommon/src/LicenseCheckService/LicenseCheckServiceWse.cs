using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services3;
namespace Galtarix.DES.Input.Common.LicenseCheckService
{
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[WebServiceBinding(Name="LicenseCheckServiceSOAP11Binding", Namespace="http://job.wsc.des.galtarix.com")]
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public class LicenseCheckServiceWse : Microsoft.Web.Services3.WebServicesClientProtocol
	{
		public LicenseCheckServiceWse() {
			this.Url = Galtarix.DES.Input.Common.Properties.Settings.Default.Common_LicenseCheckService_LicenseCheckService;
		}

		[SoapDocumentMethod("urn:isLicenseValid", RequestNamespace="http://job.wsc.des.galtarix.com", ResponseNamespace="http://job.wsc.des.galtarix.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: XmlElement("return", IsNullable=true)]
		public WscLicenseCheckResponse isLicenseValid([XmlElement(IsNullable=true)] string deviceId)
		{
			object[] results = this.Invoke("isLicenseValid", new object[] {
						deviceId});
			return ((WscLicenseCheckResponse)(results[0]));
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://job.wsc.des.galtarix.com")]
	public partial class WscLicenseCheckResponse
	{
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string wscClientIp;

		public bool licenseValid;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public bool? retryOk;
	}
}
